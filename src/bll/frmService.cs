/*
 * Drives the packaging steps of the application. It locates the client install, loads table names
 * and the connection string into UC_GlobalInfos, lists users and their books, and packages one
 * book. Packaging builds the index through IndexService and copies the book's resource folder into
 * a staging folder packagePath\packageName. UC_Package then zips that folder into
 * packagePath\res\packageName.res and deletes the staging folder. All shared settings live in the
 * UC_GlobalInfos singleton, so InitTableInfos must run before InitPathInfos, and setResPathName
 * before PackageBookResource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ResourcePackage.common;
using ResourcePackage.db;
using System.Data;

namespace ResourcePackage.bll
{
    public class frmService
    {
        UC_Directory ucDirectory =new UC_Directory();//目录操作
        UC_GlobalInfos globalInfos = UC_GlobalInfos.Instance();
        SqliteHelper sqlLite = new SqliteHelper();
        UC_ConfigOperate dbConfigOper = UC_ConfigOperate.Instance();
        UC_Package  ucPackage=new UC_Package();//打包压缩
        UC_Logger _logger = UC_Logger.Instance();
        #region 事务逻辑处理
        /// <summary>
        /// 检查客户端路径
        /// </summary>
        /// <param name="clientPath">客户端路径</param>
        /// <returns></returns>
        public bool CheckClientPath(string clientPath)
        {
            bool isCheck = false;
            // Case-insensitive substring test: any non-empty path containing "uc" anywhere, such
            // as "D:\Apps\UC", passes.
            if (!string.IsNullOrEmpty(clientPath) && clientPath.ToLower().Contains (UC_GlobalInfos.clientFlag.ToLower ()))
            {
                isCheck = true;
            }
            return isCheck;
        }
        /// <summary>
        /// 依据客户端安装路径，配置各相应目录路径
        /// </summary>
        /// <param name="parentDirPath"></param>
        /// <returns>是否成功</returns>
        public bool InitPathInfos(string parentDirPath)
        {
            // Searches under the given path, recursively, for a folder named db.
            return InitPathInfos(parentDirPath, UC_GlobalInfos.dbDir);
        }

        public bool PrepareCheck()
        {
            // Only checks that a file exists at the config path held by the UC_ConfigOperate
            // singleton; its content is not read.
            return UC_ConfigOperate.Instance().isConfigExists;
        }
        
        /// <summary>
        /// 依据客户端安装路径，配置各相应目录路径
        /// </summary>
        /// <param name="parentDirPath"></param>
        /// <param name="findDir">查找客户端安装的相应dir</param>
        /// <returns>是否成功</returns>
        public bool InitPathInfos(string parentDirPath, string findDir)
        {
            string directoryPath=string.Empty;
            // Passes true so that subfolders are searched too.
            bool isPathOk = ucDirectory.FindDirectory(parentDirPath, findDir, ref directoryPath, true);
            if (isPathOk)
            {
                globalInfos.ClientPath = parentDirPath;
                // Setting DbPath also derives the bin, users and lib paths and formats
                // connectionString with the bin path. connectionString must therefore already be
                // loaded by InitTableInfos; if it is still null, string.Format throws here and the
                // exception leaves this method.
                globalInfos.DbPath = directoryPath;
                _logger.Info("依据客户端安装路径，配置路径成功！");
            }
            else
            {
                _logger.Warn("依据客户端安装路径，配置路径失败！");
            }
            return isPathOk;
        }

        /// <summary>
        /// 初始化表信息
        /// </summary>
        public void InitTableInfos()
        {
            try
            {
                // These require the config file; a missing file or root node leaves them empty.
                globalInfos.db = dbConfigOper.getNodeText(UC_ConfigItems.DB);
                // The true flag reads the name from the Table element under DBConfig instead of
                // from DBConfig directly.
                globalInfos.userTable = dbConfigOper.getNodeText(UC_ConfigItems.User, true);
                globalInfos.referenceTable = dbConfigOper.getNodeText(UC_ConfigItems.Reference, true);
                globalInfos.bookTable = dbConfigOper.getNodeText(UC_ConfigItems.Book, true);
                globalInfos.documentRefTable = dbConfigOper.getNodeText(UC_ConfigItems.DocumentRef, true);
                globalInfos.resourceTable = dbConfigOper.getNodeText(UC_ConfigItems.Resource, true);
                globalInfos.connectionString = dbConfigOper.getNodeText(UC_ConfigItems.ConnectionString);
                _logger.Info("初始化数据库信息成功！"); 
            }
            catch (Exception ex)
            {
                _logger.Error("初始化数据库信息出错：" + ex.Message);
                // Rethrown with the same message, so the caller sees the failure as well as the
                // log.
                throw new Exception("初始化数据库信息出错：" + ex.Message);
            }
        }

        public bool setResPathName(string resPath,string resName)
        {
            bool isOk = true;
            try
            {
                // Both values are only stored here; PackageBookResource and Package2Res combine
                // them into the staging folder and the archive name.
                globalInfos.packagePath = resPath;
                globalInfos.packageName = resName;
                _logger.Info("设置资源包保存的路径、名称等信息成功！");
            }
            catch (Exception exp)
            {
                isOk = false;
                _logger.Error("设置资源包保存的路径、名称失败：" + exp.Message);
            }
            return isOk;
        }
        /// <summary>
        /// 默认资源包保存路径
        /// </summary>
        /// <returns></returns>
        public string getResDefalultPath()
        {
            // Besides returning it, this overwrites packagePath with the package folder next to
            // the executable.
            globalInfos.packagePath=Path.Combine(System.Windows.Forms.Application.StartupPath, UC_GlobalInfos.packageDir);
            return globalInfos.packagePath;
        }


        /// <summary>
        /// 获取客户端User下载的课本集信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Dictionary<string, string> getClientBookInfos(string userId)
        {
            Dictionary<string, string> bookInfos = new Dictionary<string, string>();
            try
            {
                using (IDataReader dataRead = sqlLite.getBookInfos(userId))
                {
                    while (dataRead.Read())
                    {
                        // Keyed by platform_book_pid. The value joins title and the publicsher
                        // column with a space, e.g. "Math" and "Sun Press" give "Math Sun Press".
                        // A repeated key makes Add throw, and the catch then returns the books
                        // read so far.
                        string key = dataRead[UC_ConfigItems.f_bookPpid].ToString();
                        string value = dataRead[UC_ConfigItems.f_bookTitle].ToString ()+" "+dataRead[UC_ConfigItems.f_bookPublisher].ToString();
                        bookInfos.Add(key, value);
                    }
                }
                _logger.Info("获取用户下载的书籍集成功！");
            }
            catch (Exception ex)
            {
                _logger.Error("获取用户下载的书籍集失败：" + ex.Message);
            }
            return bookInfos;
        }
        /// <summary>
        /// 获取客户端用户信息集
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> getClientUserInfos()
        {
            Dictionary<string, string> userInfos = new Dictionary<string, string>();
            try
            {
                using (IDataReader dataRead = sqlLite.getUserInfos())
                {
                    while (dataRead.Read())
                    {
                        // Keyed by pid, with the name as value; as with books, a repeated pid ends
                        // the read and returns what was collected.
                        string key = dataRead[UC_ConfigItems.f_userPid].ToString();
                        string value = dataRead[UC_ConfigItems.f_userName].ToString();
                        userInfos.Add(key, value);
                    }
                }
                _logger.Info("获取客户端用户集成功！");
            }
            catch (Exception ex)
            {
                _logger.Error("获取客户端用户集失败：" + ex.Message);
            }
            return userInfos;
        }

        /// <summary>
        /// 创建索引文件
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="bookId"></param>
        /// <returns></returns>
        private bool CreateIndexFile(string userId, string bookId)
        {
            bool isCreate = true;
            try
            {
                // A new IndexService each time gives a new UC_IndexInfos for this user and book.
                IndexService indexService = new IndexService();
                // The four steps run in this order. Their boolean and count results are not
                // checked, so this returns false only when an exception escapes them.
                indexService.setUserIdText(userId);
                indexService.setBookNodeAttributes(bookId);
                indexService.setBookRefChildNodes(userId,bookId);
                indexService.setSourceChildNodes(userId,bookId);
            }
            catch (Exception exp)
            {
                isCreate = false;
                _logger.Error("创建索引文档失败：" + exp.Message);
            }
            return isCreate;
        }

        /// <summary>
        /// 准备资源并打包
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="bookId"></param>
        /// <returns></returns>
        public bool PackageBookResource(string userId, string bookId)
        { 
            bool isPackage=false;
            try
            {
                if (CreateIndexFile(userId, bookId))
                {
                    string srcPath = Path.Combine(globalInfos.UserPath, userId, UC_GlobalInfos.resourcesDir, bookId);
                    string dstPath = Path.Combine(globalInfos.packagePath, globalInfos.packageName, UC_GlobalInfos.pUsersDir, userId, UC_GlobalInfos.resourcesDir, bookId);
                    // CopyFolder also reports success when the source folder does not exist;
                    // packaging then goes on without copied resources.
                    if (ucDirectory.CopyFolder(srcPath, dstPath))
                    {
                        isPackage = Package2Res();
                    }
                }
            }
            catch (Exception exp)
            {
                isPackage=false;
                _logger.Error("创建索引文件、拷贝资源，进而打包为res文件过程出错："+exp.Message );
            }
            return isPackage;
        }

        /// <summary>
        /// 前面步骤完成后，执行打包处理
        /// </summary>
        /// <returns></returns>
        private bool Package2Res()
        {
            bool isPackage = true;
            try
            {
                string pkgSrcPath = Path.Combine(globalInfos.packagePath, globalInfos.packageName);
                // The archive goes into a res folder beside the staging folder, not inside it, so
                // zipping the staging folder does not pick up the archive.
                string pkgDstPath = Path.Combine(globalInfos.packagePath, UC_GlobalInfos.pResDir);
                DirectoryInfo pkgDstDir = new DirectoryInfo(pkgDstPath);
                if (!pkgDstDir.Exists)
                {
                    pkgDstDir.Create();
                }
                // For example, packagePath "D:\out" and packageName "p1" give "D:\out\res\p1.res".
                string pkgDstFullName = Path.Combine(pkgDstPath ,globalInfos.packageName+UC_GlobalInfos.packageExt );
                // true asks UC_Package to delete the staging folder after the archive is saved.
                isPackage = ucPackage.Package(pkgSrcPath, pkgDstFullName, true);
            }
            catch (Exception exp)
            {
                isPackage = false;
                _logger.Error("打包为res文件失败：" + exp.Message);
            }
            return isPackage;
        }
        #endregion

    }
}
