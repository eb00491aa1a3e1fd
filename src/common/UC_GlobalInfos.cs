/*
 * Keeps application-wide settings in one shared object. Fixed folder and file names are constants.
 * Paths, package settings, table names and the connection string are mutable fields that
 * frmService fills and SqliteHelper and the packaging steps read. Setting DbPath derives the bin,
 * users and lib paths and completes the connection string, so both its value and when it is set
 * matter to everything that uses them.
 */
using System;
using System.Windows.Forms;
namespace ResourcePackage.common
{
    public class UC_GlobalInfos
    {
        public const string clientFlag = "UC";
        public const string dbDir = "db";
        public const string usersDir = "users";
        public const string binDir = "bin";
        public const string libDir = "lib";
        public const string resourcesDir = "resources";
        /// <summary>
        /// The same relative location that UC_ConfigOperate uses for its default config path.
        /// </summary>
        public const string dbConfigRelativePath = @"db\config\SqlLiteDB.xml";

        public const string packageDir = "package";
        public const string pUsersDir = "users";
        public const string pIndexFile = "index.xml";
        public const string packageExt = ".res";
        public const string pResDir = "res";
        private string _clientPath;
        private string _usersPath;
        private string _dbPath;
        private string _binPath;
        private string _libPath;

        public string dbConfigPath;
        /// <summary>
        /// Set by setResPathName or getResDefalultPath, and read when the package is staged and
        /// named.
        /// </summary>
        public string packagePath;
        public string packageName;
        public string db;
        public string connectionString;
        public string userTable;
        public string referenceTable;
        public string bookTable;
        public string documentRefTable;
        public string resourceTable;

        private static object _lock = new object();
        private static volatile UC_GlobalInfos globalInfos = null;
        /// <summary>
        /// Creates the shared object on first use with a double-checked lock; every later call
        /// returns the same one.
        /// </summary>
        public static UC_GlobalInfos Instance()
        {
            if (globalInfos == null)
            {
                lock (_lock)
                {
                    if (globalInfos == null)
                    {
                        globalInfos = new UC_GlobalInfos();
                    }
                }
            }
            return globalInfos;
        }

        public string ClientPath
        {
            get
            {
                return _clientPath;
            }
            set
            {
                _clientPath = value;
            }

        }
        public string DbPath
        {
            get
            {
                return _dbPath;
            }
            set
            {
                _dbPath = value;
                if (!string.IsNullOrEmpty(_dbPath))
                {
                    // Only the last folder, the db folder itself, is replaced.
                    _binPath = _dbPath.Substring(0, _dbPath.Length - dbDir.Length);
                    _usersPath = _binPath + usersDir;
                    _libPath = _binPath + libDir;
                    // Fills the {0} placeholder of the loaded connection string with the bin path.
                    // A null connectionString makes string.Format throw, and a string with no
                    // placeholder is left unchanged.
                    connectionString = string.Format(connectionString, _binPath);
                }
            }
        }
        public string UserPath
        {
            get
            {
                return _usersPath;
            }
            set
            {
                _usersPath = value;
            }
        }
        public string BinPath
        {
            get
            {
                return _binPath;
            }
            set
            {
                _binPath = value;
            }
        }
        public string LibPath
        {
            get
            {
                return _libPath;
            }
            set
            {
                _libPath = value;
            }
        }
    }
}
