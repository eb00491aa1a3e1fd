/*
 * Builds the index document for one user's book from the local SQLite data; the set* methods write
 * it into the UC_IndexInfos object that this instance owns. Each get* method reads rows through
 * SqliteHelper and turns them into string dictionaries keyed by column name. Most of them log read
 * errors and return whatever was collected. Each set* method either reuses a get* result or
 * repeats the read and hands every row to indexInfos, so all the data of one index ends up in the
 * same object. frmService.CreateIndexFile calls setUserIdText, setBookNodeAttributes,
 * setBookRefChildNodes and setSourceChildNodes in that order on a new instance.
 */
using System.Collections.Generic;
using System.Data;
using ResourcePackage.common;
using System.Xml;
namespace ResourcePackage.bll
{
    /// <summary>
    /// 处理索引文档
    /// </summary>
    public class IndexService
    {
        SqliteHelper sqlLite = new SqliteHelper();
        /// <summary>
        /// Created once per IndexService, so a new service starts with a new UC_IndexInfos, and
        /// every set* call below writes into this same object.
        /// </summary>
        UC_IndexInfos indexInfos=new UC_IndexInfos(null);
        UC_Logger _logger = UC_Logger.Instance();

        /// <summary>
        /// 根据userId获取用户的平台id
        /// </summary>
        /// <param name="userId">userId</param>
        /// <returns>平台id</returns>
        public string getUserPlatformId(string userId)
        {
            // The userId is matched against the pid column of the user table, and the platform_pid
            // of the first matching row is returned. With no matching row the result stays the
            // empty string. Unlike the other readers here, query errors are not caught and reach
            // the caller.
            string userPId = string.Empty;
            using (IDataReader dataRead = sqlLite.getUserInfo(userId))
            {
                if (dataRead.Read())
                {
                    userPId=dataRead[UC_ConfigItems.f_platformId].ToString();                
                }
            }
            return userPId;        
        }
        public bool setUserIdText(string userId)
        {
            string userPId=getUserPlatformId(userId);
            // The platform id that was looked up, possibly empty, goes into the index, not the
            // local userId passed in.
            return indexInfos.SetUserIdText(userPId); 
        }

        /// <summary>
        /// 获取书籍的基本信息
        /// </summary>
        /// <param name="bookId">书籍userid</param>
        /// <returns>字典</returns>
        public Dictionary<string, string> getBookInfo(string bookId)
        {
            Dictionary<string, string> bookInfo = new Dictionary<string, string>();
            try
            {
                using (IDataReader dataRead = sqlLite.getBookInfo(bookId))
                {
                    if (dataRead.Read())
                    {
                        int count = dataRead.FieldCount;
                        for (int i = 0; i < count; i++)
                        {
                            // Every column of the first matching book row becomes an entry keyed
                            // by its column name; later rows are not read. Add throws on a
                            // repeated column name, and the catch below turns that into a log
                            // entry and a partly filled result.
                            bookInfo.Add(dataRead.GetName(i), dataRead.GetValue(i).ToString());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error("获取书籍信息出错：" + ex.Message);
            }
            return bookInfo;
        }

        /// <summary>
        /// 根据书籍的信息，来设置book结点的属性及属性值
        /// </summary>
        /// <param name="bookId">书籍userId</param>
        /// <returns>属性字典集</returns>
        public Dictionary<string, string> getBookNodeAttributes(string bookId)
        {
            Dictionary<string, string> bookAttributes = new Dictionary<string, string>();
            try
            {
                using (IDataReader dataRead = sqlLite.getBookInfo(bookId))
                {
                    if (dataRead.Read())
                    {
                        int count = dataRead.FieldCount;
                        for (int i = 0; i < count; i++)
                        {
                            string key = dataRead.GetName(i);
                            string value = dataRead.GetValue(i).ToString();
                            // Only three columns are kept, under the index attribute names: isbn
                            // stays isbn, platform_book_pid becomes ppid and name stays name. For
                            // example, a row with isbn, platform_book_pid, name and title yields
                            // three attributes and drops title.
                            switch (key)
                            {
                                case UC_ConfigItems.f_isbn:
                                    key = UC_ConfigItems.x_isbn;
                                    bookAttributes.Add(key, value);
                                    break;
                                case UC_ConfigItems.f_bookPpid:
                                    key = UC_ConfigItems.x_ppid; 
                                    bookAttributes.Add(key, value);
                                    break;
                                case UC_ConfigItems.f_bookName:
                                    key = UC_ConfigItems.x_name; 
                                    bookAttributes.Add(key, value);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error("获取book结点属性集出错："+ex.Message);
            }
            return bookAttributes;
        }
        public bool setBookNodeAttributes(string bookId)
        {
            // An empty dictionary, from a missing book or a read error, is still passed on to
            // indexInfos.
            Dictionary<string, string> bookAttributes = getBookNodeAttributes(bookId);
            return indexInfos.SetBookNodeAttributes(bookAttributes);
        }

        /// <summary>
        /// 获取书籍的引用资源信息集
        /// </summary>
        /// <param name="userid">user_id</param>
        /// <param name="bookId">book_id</param>
        /// <returns>资源信息集</returns>
        public List<Dictionary<string, string>> getBookRefInfos(string userid, string bookId)
        {
            List<Dictionary<string, string>> bookRefInfos = new List<Dictionary<string, string>>();
            Dictionary<string, string> bookRefInfo = new Dictionary<string, string>();
            try
            {
                using (IDataReader dataRead = sqlLite.getBookRefInfo(userid, bookId))
                {
                    while (dataRead.Read())
                    {
                        // One dictionary is reused for every row and cleared here; the copy made
                        // below is what goes into the list, so later rows do not overwrite earlier
                        // entries.
                        bookRefInfo.Clear();
                        int count = dataRead.FieldCount;
                        for (int i = 0; i < count; i++)
                        {
                            string key = dataRead.GetName(i);
                            string value = dataRead.GetValue(i).ToString();
                            switch (key)
                            {
                                case UC_ConfigItems.f_BookRefPath:
                                    // Forward slashes in the stored path become backslashes, e.g.
                                    // "a/b/c.pdf" becomes "a\b\c.pdf"; other columns pass through
                                    // unchanged.
                                    value = value.Replace('/', '\\');
                                    break;
                                default:
                                    break;
                            }
                            bookRefInfo.Add(key, value);
                        }
                        // The copy is needed because bookRefInfo is cleared at the start of the
                        // next row.
                        bookRefInfos.Add(new Dictionary<string, string>(bookRefInfo));
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error("获取书籍映射资源信息集出错：" + ex.Message);
            }
            return bookRefInfos;

        }
        /// <summary>
        /// Repeats the read of getBookRefInfos, but turns each row into an Item element appended to
        /// the BookRef part of indexInfos instead of collecting it. Returns how many rows were
        /// appended. If a row fails, the rows before it stay appended and are the only ones
        /// counted.
        /// </summary>
        public int setBookRefChildNodes(string userid, string bookId)
        {
            Dictionary<string, string> bookRefInfo = new Dictionary<string, string>();
            int bookRefCounts = 0;
            try
            {
                using (IDataReader dataRead = sqlLite.getBookRefInfo(userid, bookId))
                {
                    while (dataRead.Read())
                    {
                        bookRefInfo.Clear();
                        int count = dataRead.FieldCount;
                        for (int i = 0; i < count; i++)
                        {
                            string key = dataRead.GetName(i);
                            string value = dataRead.GetValue(i).ToString();
                            switch (key)
                            {
                                case UC_ConfigItems.f_BookRefPath:
                                    value = value.Replace('/', '\\');
                                    break;
                                default:
                                    break;
                            }
                            bookRefInfo.Add(key, value);
                        }
                        // The same dictionary instance is passed for every row, cleared and
                        // refilled each time.
                        XmlElement itemNode = indexInfos.CreateItemElement(bookRefInfo);
                        indexInfos.BookRefNodeAppend(itemNode);
                        bookRefCounts++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error("设置书籍映射结点的所有子结点出错：" + ex.Message);
            }
            return bookRefCounts;
        }

        /// <summary>
        /// 获取书籍的资源信息集
        /// </summary>
        /// <param name="userid">user_id</param>
        /// <param name="bookId">book_id</param>
        /// <returns>资源信息集</returns>
        public List<Dictionary<string,string>> getSourceInfos(string userid, string bookId)
        {
            List<Dictionary<string, string>> sourceInfos = new List<Dictionary<string, string>>();
            Dictionary<string, string> sourceInfo = new Dictionary<string, string>();
            try
            {
                using (IDataReader dataRead = sqlLite.getResourceInfo(userid, bookId))
                {
                    while (dataRead.Read())
                    {
                        sourceInfo.Clear();
                        int count = dataRead.FieldCount;
                        for (int i = 0; i < count; i++)
                        {
                            string key = dataRead.GetName(i);
                            string value = dataRead.GetValue(i).ToString();
                            switch (key)
                            {
                                case UC_ConfigItems.f_SourceURL:
                                    // Resource URLs get the same slash-to-backslash conversion as
                                    // book reference paths.
                                    value = value.Replace('/', '\\');
                                    break;
                                default:
                                    break;
                            }
                            sourceInfo.Add(key, value);
                        }
                        sourceInfos.Add(new Dictionary<string, string>(sourceInfo));
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error("获取书籍资源信息集出错：" + ex.Message);
            }
            return sourceInfos;
        }
        /// <summary>
        /// Same row handling as getSourceInfos, but each row is appended as an Item under the
        /// Source part of indexInfos. Returns the number of rows appended before any error.
        /// </summary>
        public int setSourceChildNodes(string userid, string bookId)
        {
            Dictionary<string, string> sourceInfo = new Dictionary<string, string>();
            int sourceCounts = 0;
            try
            {
                using (IDataReader dataRead = sqlLite.getResourceInfo(userid, bookId))
                {
                    while (dataRead.Read())
                    {
                        sourceInfo.Clear();
                        int count = dataRead.FieldCount;
                        for (int i = 0; i < count; i++)
                        {
                            string key = dataRead.GetName(i);
                            string value = dataRead.GetValue(i).ToString();
                            switch (key)
                            {
                                case UC_ConfigItems.f_SourceURL:
                                    value = value.Replace('/', '\\');
                                    break;
                                default:
                                    break;
                            }
                            sourceInfo.Add(key, value);
                        }
                        XmlElement itemNode = indexInfos.CreateItemElement(sourceInfo);
                        indexInfos.SourceNodeAppend(itemNode);
                        sourceCounts++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error("设置书籍资源结点的所有子结点出错：" + ex.Message);
            }
            return sourceCounts;
        }
        /// <summary>
        /// 根据书籍的信息，来设置book结点的属性及属性值
        /// </summary>
        /// <param name="bookId">书籍userId</param>
        /// <returns>是否成功</returns>
        public bool setBookRefNode(string bookId)
        {
            // Does the same work as setBookNodeAttributes: it reads the book row, keeps the three
            // renamed attributes and hands them to indexInfos.
            Dictionary<string, string> bookAttributes = getBookNodeAttributes(bookId);
            return indexInfos.SetBookNodeAttributes(bookAttributes);
        }



    }
}
