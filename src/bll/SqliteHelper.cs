/*
 * Builds the SQL text for each lookup the packager needs and returns an open data reader from
 * SqliteExec. Table names come from UC_GlobalInfos, which frmService.InitTableInfos fills from the
 * config, so that must run before any query here. Column names come from UC_ConfigItems, and
 * string values pass through EscapeSql. The callers shown dispose the returned reader with using.
 */
using System;
using System.Linq;
using ResourcePackage.db;
using ResourcePackage.common;
using System.Data;

namespace ResourcePackage.bll
{
    public class SqliteHelper
    {
        #region sqlLite=new SqliteExec
        private SqliteExec _sqlLite = new SqliteExec();
        private UC_GlobalInfos globalInfos = UC_GlobalInfos.Instance();
        #endregion 

        #region 执行sql查询
        /// <summary>
        /// 显示客户端用户的下载书籍集信息
        /// </summary>
        /// <returns></returns>
        public IDataReader getBookInfos(string userId)
        {
             
            // Joins the reference table to the book table on reference book_id = book
            // platform_book_pid, and returns the book columns of the rows whose reference user_id
            // equals userId.
            string sql = string.Format("select B.* from {0} as A,{1} as B where A.{2} = B.{3} and  A.{4} ='{5}'", 
                globalInfos.referenceTable,globalInfos.bookTable,
                UC_ConfigItems.f_referenceBookId,UC_ConfigItems.f_bookPpid,
                UC_ConfigItems.f_referenceUserId,EscapeSql(userId));
            return _sqlLite.ExceuteReaderSql(sql);
        }
        /// <summary>
        /// 获取客户端user信息
        /// </summary>
        public IDataReader getUserInfos()
        {

            // Every user row, with no filter.
            string sql = string.Format("select * from {0}", globalInfos.userTable);
            return _sqlLite.ExceuteReaderSql(sql);
        }
        /// <summary>
        /// 根据用户id（userId）来获取客户理的user信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IDataReader getUserInfo(string userId)
        {

            string sql = string.Format("select * from {0} where {1} ='{2}'", globalInfos.userTable,UC_ConfigItems.f_userPid,EscapeSql(userId));
            return _sqlLite.ExceuteReaderSql(sql);
        }


        /// <summary>
        ///获取书籍信息
        /// </summary>
        /// <param name="bookId">bookId</param>
        public IDataReader getBookInfo(string bookId)
        {
            // Matches books by platform_book_pid, the book id that every caller passes.
            string sql = string.Format("select * from {0} where {1} ='{2}'",globalInfos.bookTable,UC_ConfigItems.f_bookPpid,EscapeSql(bookId));
            return _sqlLite.ExceuteReaderSql(sql);
        }

        /// <summary>
        ///获取书籍下载的所有所有资源索引信息
        /// </summary>
        /// <param name="userId">user_id</param>
        /// <param name="bookId">book_id</param>
        /// <returns></returns>
        public IDataReader getBookRefInfo(string userId, string bookId)
        {
            // Joins resource rows S with document-reference rows BR on S.pid = BR.res_id. It keeps
            // pairs where the resource belongs to userId and the reference belongs to bookId. This
            // query returns the BR columns; getResourceInfo returns the S columns of the same
            // pairs.
            string sql = string.Format("select BR.* from {0} as S, {1} as BR where S.{2} = '{3}'  AND BR.{4} ='{5}' AND S.{6} = BR.{7}",
                globalInfos.resourceTable, globalInfos.documentRefTable,
                UC_ConfigItems.f_SourceUserId, EscapeSql(userId),
                UC_ConfigItems.f_BookRefBook_id, EscapeSql(bookId),
                UC_ConfigItems.f_SourcePid, UC_ConfigItems.f_BookRefRes_id);
            return _sqlLite.ExceuteReaderSql(sql);
        }


        /// <summary>
        /// 获取书籍下载的所有所有资源集
        /// </summary>
        /// <param name="userId">user_id</param>
        /// <param name="bookId">book_id</param>
        /// <returns></returns>
        public IDataReader getResourceInfo(string userId, string bookId)
        {
            string sql = string.Format("select S.* from {0} as S, {1} as BR where S.{2} = '{3}'  AND BR.{4} ='{5}' AND S.{6} = BR.{7}",
                globalInfos.resourceTable, globalInfos.documentRefTable,
                UC_ConfigItems.f_SourceUserId, EscapeSql(userId),
                UC_ConfigItems.f_BookRefBook_id, EscapeSql(bookId),
                UC_ConfigItems.f_SourcePid,UC_ConfigItems.f_BookRefRes_id);
            return _sqlLite.ExceuteReaderSql(sql);
        }

        /// <summary>
        /// 转义sql字符串值中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal, e.g. O'Neil
            // becomes O''Neil. A null stays null; string.Format then writes it as nothing, which
            // gives a comparison with ''.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
