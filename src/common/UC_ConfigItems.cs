/*
 * Holds the string constants shared by the config reader, the SQL builders and the index builder.
 * They are the element names of the database config file, the element and attribute names of the
 * index document, and the column names of the SQLite tables. Several values repeat across groups,
 * such as pid for users and resources, or book_id in two tables. Changing a constant changes every
 * query or lookup that uses it.
 */
namespace ResourcePackage.common
{
    public class UC_ConfigItems
    {
        //配置文件
        public const string vertion = "1.0";
        public const string encoding = "utf-8";
        public const string standalone = "no";
        
        /// <summary>
        /// The config is read as DBConfig/DB and DBConfig/ConnectionString, and table names as
        /// DBConfig/Table/&lt;name&gt; with the five names below.
        /// </summary>
        public const string DBConfig = "DBConfig";//根结点
        public const string DB = "DB";
        public const string ConnectionString = "ConnectionString";

        public const string Table = "Table";
        public const string User = "User";
        public const string Reference = "Reference";
        public const string Book = "Book";
        public const string DocumentRef = "DocumentRef";
        public const string Resource = "Resource";

        //索引文档
        public const string xml = "xml";
        public const string xUser = "User";
        public const string xUserId = "userId"; 
        public const string xBook = "Book";
        public const string xBookRef = "BookRef";
        public const string xSource ="Source";
        public const string xItem = "Item";

        //book 属性集
        public const string x_isbn = "isbn";
        /// <summary>
        /// These attribute names replace the columns isbn, platform_book_pid and name on the book
        /// node.
        /// </summary>
        public const string x_ppid = "ppid";
        public const string x_name = "name";


        //表字段名
        //User
        public const string f_platformId = "platform_pid";
        public const string f_userPid = "pid";
        public const string f_userName = "name";

        //Book
        public const string f_isbn = "isbn";
        public const string f_bookPpid = "platform_book_pid";
        public const string f_bookName = "name";
        public const string f_bookTitle = "title";
        /// <summary>
        /// frmService looks up the book list column by this exact spelling, so the reader's column
        /// must be named the same.
        /// </summary>
        public const string f_bookPublisher = "publicsher";

        //Reference
        public const string f_referenceBookId = "book_id";
        public const string f_referenceUserId = "user_id";
        //DocumentRef
        public const string f_BookRefPath = "path";
        public const string f_BookRefRes_id = "res_id";
        public const string f_BookRefBook_id = "book_id";
        
        //Resource
        public const string f_SourceURL = "url";
        public const string f_SourceUserId = "user_id";
        public const string f_SourcePid = "pid";
        public const string f_SourcePlatform_res_pid = "platform_res_pid";
        
    
    }
}
