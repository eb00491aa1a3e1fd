/*
 * Hands out one shared SQLite connection, opening a new one under a lock when none exists or the
 * last one is closed. Every caller gets the same connection object. If opening fails, the error is
 * logged, the shared field is cleared and null is returned, so the next call tries again.
 */
using System;
using System.Data.SQLite;
using ResourcePackage.common;
using System.Data;
namespace ResourcePackage.db
{
    /// <summary>
    /// 线程安全的静态单例类，提供SQLiteConnection对像
    /// </summary>
    public static class SqliteConn
    {
        //支持并发多线程
        private static SQLiteConnection _conn = null;
        private static object _objLocked = new object();
        public static SQLiteConnection CreateConnection(string connectionString)
        {
            try
            {
                lock (_objLocked)
                {
                    // Only a null or Closed connection is replaced; an open one is returned as it
                    // is, even if a different connection string is passed.
                    if (_conn == null || _conn.State == ConnectionState.Closed)
                    {
                        _conn = new SQLiteConnection();
                        _conn.ConnectionString = connectionString;
                        _conn.Open();
                    }
                }
            }
            catch (Exception exp)
            {
                _conn = null;
                UC_Logger.Instance().Error("SQLite连接错误:" + exp.Message);
            }

            return _conn;
        }
    }
}
