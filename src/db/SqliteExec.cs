/*
 * Runs SQL against the SQLite database named by the global connection string, opening a new
 * connection for each call. FormatSelectSql builds select statements. Its parameterised overload
 * rewrites {0}, {1}… into @p0, @p1…, and ExceuteReaderSql binds the same argument list to those
 * names. Failures do not throw: they are logged, and the caller gets null, an empty string or 0.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using ResourcePackage.common;

namespace ResourcePackage.db
{
    /// <summary>
    /// 调用该类的构造函数会得到一个包装的SQLiteConnection连接对象,可执行自定义Sql语句。
    /// </summary>
    public class SqliteExec
    {
        /// <summary>
        /// 查询参数名前缀，FormatSelectSql写入的@p0、@p1…与ExceuteReaderSql绑定的参数名须一致
        /// </summary>
        private const string ParameterPrefix = "@p";
        /// <summary>
        /// 新建数据库连接
        /// </summary>
        /// <returns></returns>
        protected SQLiteConnection CreateConnection()
        {
            try
            {
                // A failed connection is logged and reported as null, and each caller then skips
                // its work.
                return SqliteConn.CreateConnection(UC_GlobalInfos.Instance().connectionString);
            }
            catch (Exception ex)
            {
                UC_Logger.Instance().Error("SQLite连接错误:" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 执行查询语句
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="args">查询参数，依次对应语句中的@p0、@p1…</param>
        /// <returns></returns>
        public IDataReader ExceuteReaderSql(string sql, params object[] args)
        {
            IDataReader result = null;
            SQLiteConnection conn = CreateConnection();
            if (conn != null)
            {
                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sql;
                        // Argument i is bound as @p{i}, so the order of args must match the
                        // placeholder numbers written by FormatSelectSql.
                        for (int i = 0; i < args.Length; i++)
                        {
                            cmd.Parameters.AddWithValue(ParameterPrefix + i, args[i]);
                        }
                        cmd.Prepare();
                        // The connection is not closed here, so the returned reader can still be
                        // read by the caller.
                        result = cmd.ExecuteReader();
                    }
                }
                catch (Exception ex)
                {
                    // A null result means either that the connection or the query failed.
                    result = null;
                    UC_Logger.Instance().Error("ExceuteReaderSql错误:" + ex.Message);
                }
            }
            return result;
        }
        /// <summary>
        /// 拼接并组合查询语句
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public string FormatSelectSql(string table, string condition)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(table))
            {
                // condition is inserted as written. For example ("book", "where id=1") gives
                // "select * from book where id=1;". An empty table gives "".
                result = string.Format("select * from {0} {1};", table, condition);
            }
            return result;
        }
        /// <summary>
        /// 拼接并组合查询语句
        /// </summary>
        /// <param name="table">查询表名</param>
        /// <param name="whereString">带入参的查询条件语句</param>
        /// <param name="args">查询条件参数，null表示“字段名 is null”</param>
        /// <returns></returns>
        /// <remarks>此部分参数有可能为空，则" = {0}"替换为" is null"
        /// 因此字段名之后的查询条件最好写成"= {0}"的形式，如"packageName = {0}";
        /// 参数中的null、Empty均表示用"is null".
        /// 参数值不拼入语句，{0}、{1}…替换为@p0、@p1…，同样的args须传给ExceuteReaderSql.
        /// </remarks>
        public string FormatSelectSql(string table, string whereString, params object[] args)
        {
            string result = string.Empty;
            // Returns "" when table or whereString is empty or args is null.
            if (!string.IsNullOrEmpty(table) && !string.IsNullOrEmpty(whereString) && args != null)
            {
                result = string.Format("select * from {0} {1};", table, whereString);
                object[] names = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    names[i] = ParameterPrefix + i;
                    // Both a null value and a value whose ToString is empty count as "is null".
                    // Only the exact text " = {i}", with single spaces, is replaced. Any other
                    // spacing keeps the placeholder, which then becomes a bound parameter.
                    if (args[i] == null || string.IsNullOrEmpty(args[i].ToString()))
                    {
                        //将参数为空的部分转换为 is null 形式
                        result = result.Replace(" = {" + i + "}", " is null ");
                    }
                }
                // For example, with whereString "where packageName = {0} and ver = {1}" and args
                // {null, 3}, the {0} test becomes "packageName is null" and the result ends with
                // "and ver = @p1;". The same args are then passed to ExceuteReaderSql.
                result = string.Format(result, names);
            }
            return result;
        }
        /// <summary>
        /// 执行非查询语句
        /// </summary>
        /// <param name="sql">非查询语句</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql)
        {
            // Returns the affected row count. It also returns 0 when the connection or the
            // statement fails, so 0 alone does not mean success.
            int result = 0;
            SQLiteConnection conn = CreateConnection();
            if (conn != null)
            {
                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sql;
                        cmd.Prepare();
                        result = cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    result = 0;
                    UC_Logger.Instance().Error("ExecuteNonQuery错误:" + ex.Message);
                }
            }
            return result;
        }
    }
}
