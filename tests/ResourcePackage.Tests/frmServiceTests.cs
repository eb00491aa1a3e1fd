/*
 * Walks the main form's workflow through frmService against the fixture's client. It covers
 * reading the config, checking and resolving the client folder, listing users and a user's books,
 * selecting rows with values kept outside the SQL, and packaging one book into a res zip with an
 * index.xml. xUnit shares one fixture across the class. The service's calls update the object that
 * UC_GlobalInfos.Instance() returns, so that object and the config path carry over from one test
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Ionic.Zip;
using ResourcePackage.bll;
using ResourcePackage.common;
using ResourcePackage.db;
using Xunit;

namespace ResourcePackage.Tests
{
    /// <summary>
    /// 经由 frmService，按主窗体的用法在客户端替身上走一遍各项工作
    /// </summary>
    public class frmServiceTests : IClassFixture<StandInClientFixture>
    {
        private readonly StandInClientFixture client;
        /// <summary>
        /// Read after service calls to check the values those calls set.
        /// </summary>
        private readonly UC_GlobalInfos globalInfos = UC_GlobalInfos.Instance();

        public frmServiceTests(StandInClientFixture client)
        {
            this.client = client;
        }

        [Fact]
        public void ReadsTheSettingsFile()
        {
            Assert.True(client.Service.PrepareCheck());
            Assert.Equal("client.db", globalInfos.db);
            Assert.Equal(new[] { "user", "reference", "book", "document_ref", "resource" },
                new[] { globalInfos.userTable, globalInfos.referenceTable, globalInfos.bookTable, globalInfos.documentRefTable, globalInfos.resourceTable });

            // 缺少DBConfig根结点的配置文件，表名读为空
            string otherConfigPath = Path.Combine(client.RootPath, "other.xml");
            File.WriteAllText(otherConfigPath, "<Other />");
            string configPath = UC_ConfigOperate.Instance().ConfigPath;
            Assert.Equal("", new UC_ConfigOperate(otherConfigPath).getNodeText(UC_ConfigItems.User, true));
            new UC_ConfigOperate(configPath);
        }

        [Fact]
        public void ChoosesTheClientFolder()
        {
            Assert.False(client.Service.CheckClientPath(""));
            Assert.False(client.Service.CheckClientPath(client.RootPath));
            Assert.True(client.Service.CheckClientPath(client.ClientPath));
            // InitPathInfos fails for a folder that does not exist.
            Assert.False(client.Service.InitPathInfos(Path.Combine(client.RootPath, "missing", "UC")));

            // 选择客户端目录本身，或其下的db目录，得到同样的路径
            foreach (string chosenPath in new[] { client.ClientPath, Path.Combine(client.ClientPath, "db") })
            {
                Assert.True(client.Service.InitPathInfos(chosenPath));
                Assert.Equal(Path.Combine(client.ClientPath, "db"), globalInfos.DbPath);
                Assert.Equal(Path.Combine(client.ClientPath, "users"), globalInfos.UserPath);
                Assert.Equal("Data Source=" + client.ClientPath + "/db/client.db", globalInfos.connectionString);
            }
        }

        [Fact]
        public void ListsTheClientUsers()
        {
            // Keys are the users' local pids and values are their names.
            Assert.Equal(new Dictionary<string, string> { { "1", "张老师" }, { "2", "李老师" } },
                client.Service.getClientUserInfos());
        }

        [Fact]
        public void ListsOneUsersBooksByPlatformBookId()
        {
            // Keys are platform book ids. Each value joins subject, grade, volume and publisher
            // with spaces.
            Assert.Equal(new Dictionary<string, string> {
                    { "B2001", "语文 一年级 上册 人民教育出版社" },
                    { "B2002", "数学 一年级 上册 人民教育出版社" } },
                client.Service.getClientBookInfos("1"));
            // 单引号留在值内，不会改变查询条件
            Assert.Empty(client.Service.getClientBookInfos("1' or '1'='1"));
        }

        [Fact]
        public void SelectsRowsByValuesKeptOutOfTheSql()
        {
            SqliteExec sqlExec = new SqliteExec();
            object[] args = { "张老师' or '1'='1", null };
            // The {0} and {1} placeholders stand for args. The args are handed to ExceuteReaderSql
            // separately, and the quote inside the first value must not widen the where clause, so
            // no row comes back.
            string sql = sqlExec.FormatSelectSql(globalInfos.userTable, "where name = {0} or platform_pid = {1}", args);
            using (IDataReader dataRead = sqlExec.ExceuteReaderSql(sql, args))
            {
                Assert.False(dataRead.Read());
            }
            // The same array is reused with a real name, which finds the second user, whose
            // platform pid is P1002.
            args[0] = "李老师";
            using (IDataReader dataRead = sqlExec.ExceuteReaderSql(sqlExec.FormatSelectSql(globalInfos.userTable, "where name = {0}", args), args))
            {
                Assert.True(dataRead.Read());
                Assert.Equal("P1002", dataRead["platform_pid"].ToString());
            }
        }

        [Fact]
        public void PackagesOneBookIntoARes()
        {
            string packagePath = Path.Combine(client.RootPath, "package");
            // 资源包路径是一个文件时，索引文件建不成，打包失败
            string filePath = Path.Combine(client.RootPath, "package.txt");
            File.WriteAllText(filePath, "");
            client.Service.setResPathName(filePath, "语文一上");
            // With a file as the package folder, the index file cannot be created and packaging
            // returns false.
            Assert.False(client.Service.PackageBookResource("1", "B2001"));

            client.Service.setResPathName(packagePath, "语文一上");

            Assert.True(client.Service.PackageBookResource("1", "B2001"));

            // After success, no folder named after the package is left beside res.
            Assert.False(Directory.Exists(Path.Combine(packagePath, "语文一上")));
            using (ZipFile zip = ZipFile.Read(Path.Combine(packagePath, "res", "语文一上.res"),
                new ReadOptions { Encoding = Encoding.GetEncoding("GBK") }))
            {
                // Only files are kept, sorted by ordinal order so the comparison is stable.
                // index.xml sits at the root, and the book's files sit under
                // users/<pid>/resources/<bookId>/.
                string[] files = zip.Entries.Where(entry => !entry.IsDirectory).Select(entry => entry.FileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
                Assert.Equal(new[] { "index.xml",
                    "users/1/resources/B2001/audio/lesson1.txt",
                    "users/1/resources/B2001/contents.txt",
                    "users/1/resources/B2001/第一课 课件.txt" }, files);

                XmlDocument index = new XmlDocument();
                using (MemoryStream stream = new MemoryStream())
                {
                    zip["index.xml"].Extract(stream);
                    // The stream is rewound after extracting, because Load reads from the current
                    // position.
                    stream.Position = 0;
                    index.Load(stream);
                }
                // The index stores the user's platform id P1001, not the local pid "1".
                Assert.Equal("P1001", index.SelectSingleNode("xml/User/userId").InnerText);
                XmlElement book = (XmlElement)index.SelectSingleNode("xml/Book");
                Assert.Equal("9787107000011", book.GetAttribute("isbn"));
                Assert.Equal("B2001", book.GetAttribute("ppid"));
                Assert.Equal("语文一年级上册", book.GetAttribute("name"));
                // Paths inside index.xml use backslashes, unlike the zip entry names. Source urls
                // are relative to the user's folder.
                Assert.Equal(new[] { "目录", "第一单元\\第一课", "第一单元\\第一课\\朗读" },
                    book.SelectNodes("BookRef/Item").Cast<XmlElement>().Select(item => item.GetAttribute("path")).OrderBy(path => path, StringComparer.Ordinal));
                Assert.Equal(new[] { "resources\\B2001\\audio\\lesson1.txt", "resources\\B2001\\contents.txt", "resources\\B2001\\第一课 课件.txt" },
                    book.SelectNodes("Source/Item").Cast<XmlElement>().Select(item => item.GetAttribute("url")).OrderBy(url => url, StringComparer.Ordinal));
            }

            // 读过用户、书籍信息后不再占用客户端数据库，客户端可写入
            IndexService indexService = new IndexService();
            Assert.Equal("P1001", indexService.getUserPlatformId("1"));
            Assert.Equal("B2001", indexService.getBookNodeAttributes("B2001")[UC_ConfigItems.x_ppid]);
            // With Default Timeout=1, a lock still held on the database makes the update fail
            // quickly instead of waiting. Affecting one row shows that the client can write.
            using (SQLiteConnection conn = new SQLiteConnection(globalInfos.connectionString + ";Default Timeout=1"))
            {
                conn.Open();
                Assert.Equal(1, new SQLiteCommand("update user set name = name where pid = 1", conn).ExecuteNonQuery());
            }
        }
    }
}
