/*
 * Builds a client folder for the tests under a new temporary root whose name contains "db". It
 * copies stubs/UC there, points the config reader at the test output's SqlLiteDB.xml, reads table
 * info and sets the client paths, then runs the folder's client.sql to create the database.
 * Dispose deletes the whole root.
 */
using System;
using System.IO;
using ResourcePackage.bll;
using ResourcePackage.common;
using ResourcePackage.db;

namespace ResourcePackage.Tests
{
    /// <summary>
    /// 把 stubs/UC 的客户端替身复制到临时目录（目录名中含有db字样，如用户目录名那样），
    /// 按主窗体的顺序读取配置、选择客户端目录，再由脚本生成客户端数据库。
    /// </summary>
    public class StandInClientFixture : IDisposable
    {
        /// <summary>
        /// The tick count gives each run its own root folder.
        /// </summary>
        public readonly string RootPath = Path.Combine(Path.GetTempPath(), "ResourcePackageTests_mydb" + DateTime.Now.Ticks);
        public readonly string ClientPath;
        public readonly frmService Service;

        public StandInClientFixture()
        {
            ClientPath = Path.Combine(RootPath, "UC");
            string repoPath = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output directory to the first parent that holds a stubs
            // folder.
            while (!Directory.Exists(Path.Combine(repoPath, "stubs")))
            {
                repoPath = Path.GetDirectoryName(repoPath.TrimEnd(Path.DirectorySeparatorChar));
            }
            new UC_Directory().CopyFolder(Path.Combine(repoPath, "stubs", "UC"), ClientPath);

            // 测试宿主的 Application.StartupPath 不是测试输出目录，配置文件路径由此指定
            new UC_ConfigOperate(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db", "config", "SqlLiteDB.xml"));
            Service = new frmService();
            // The order matters: table info first, then client paths. The script then runs against
            // the connection that InitPathInfos just set.
            Service.InitTableInfos();
            Service.InitPathInfos(ClientPath);
            new SqliteExec().ExecuteNonQuery(File.ReadAllText(Path.Combine(ClientPath, "db", "client.sql")));
        }

        public void Dispose()
        {
            // Deleting recursively removes the copied client, its database and any packages the
            // tests wrote.
            Directory.Delete(RootPath, true);
        }
    }
}
