/*
 * Keeps one XML index file for the resource package and adds user and book entries to it. Its path
 * is packagePath/packageName joined with the global index file name, unless another path is given
 * to the constructor. The constructor deletes any existing file and writes a fresh skeleton. The
 * skeleton has a root element, a User element holding UserId, and a Book element holding BookRef
 * and Source. Each public edit first calls LoadIndex, then changes the in-memory xmlDoc and saves
 * the whole file at once. The static accessor and the constructor share one static instance field,
 * so the last instance built is the one Instance returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ResourcePackage.common
{
    /// <summary>
    /// 这是一个单例类
    /// Indexinfos保存资源包里的索引信息
    /// 包含：用户(User节点)、书(Book节点)
    /// User节点用来保存Xml中登录用户的账户信息，暂时只有userid子节点包含账号信息
    /// Book节点包含BookRef、Source两个子节点，用来保存文件信息。每添加一个文件信息，都需要在这三个节点中添加对应的元素。
    /// </summary>
    public class UC_IndexInfos
    {
        /// <summary>
        /// Uses double-checked locking: the outer test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the outer test from building it twice.
        /// The first call builds with a null path, which deletes and recreates the default index
        /// file.
        /// </summary>
        public static UC_IndexInfos Instance()
        {
            if (indexInfos == null)
            {
                lock (_lock)
                {
                    if (indexInfos == null)
                    {
                        indexInfos = new UC_IndexInfos(null);
                    }
                }
            }
            return indexInfos;
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this default is already set when
        /// the constructor decides whether to override it.
        /// </summary>
        private string _indexPath = Path.Combine(UC_GlobalInfos.Instance().packagePath, UC_GlobalInfos.Instance().packageName, UC_GlobalInfos.pIndexFile);
        private bool isLoaded = false;
        private XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// A null or empty xmlPath keeps the default path. Any existing file at the chosen path is
        /// deleted, so earlier index contents are lost. Assigning indexInfos here makes Instance
        /// return this object from now on, even when a caller builds it directly.
        /// </summary>
        public UC_IndexInfos(string xmlPath)
        {
            if (!string.IsNullOrEmpty(xmlPath))
                _indexPath = xmlPath;
            if (isIndexExists)
            {
                File.Delete(_indexPath);
            }
            CreateIndexXml();
            indexInfos = this;
        }
        public string IndexPath
        {
            get
            { return _indexPath; }
        }
        /// <summary>
        /// 判断xml文件是否存在
        /// </summary>
        public bool isIndexExists
        {
            get { return File.Exists(_indexPath); }
        }
        /// <summary>
        /// If the file is missing, it is rebuilt as an empty skeleton, which also sets isLoaded.
        /// Otherwise the file is read from disk only once. After that the in-memory document is
        /// used and later changes on disk are not re-read.
        /// </summary>
        public bool LoadIndex()
        {
            if (!isIndexExists)
            {
                CreateIndexXml();
            }
            if (!isLoaded)
            {
                xmlDoc.Load(_indexPath);
                isLoaded = true;
            }
            return isLoaded;
        }
        /// <summary>
        /// 创建index.xml文件,
        /// 以PackagePath_PackageName路径为基目录
        /// </summary>
        private void CreateIndexXml()
        {
            // This folder always comes from the global package settings, even when the constructor
            // was given another xmlPath.
            string folderPath = Path.Combine(UC_GlobalInfos.Instance().packagePath, UC_GlobalInfos.Instance().packageName);
            DirectoryInfo folderInfo = new DirectoryInfo(folderPath);
            if (!folderInfo.Exists)
            {
                folderInfo.Create();
            }
            // Clears the document so a rebuild does not add a second declaration or a second root.
            xmlDoc.RemoveAll();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration(UC_ConfigItems.vertion, UC_ConfigItems.encoding, UC_ConfigItems.standalone));
            XmlElement xml = xmlDoc.CreateElement(UC_ConfigItems.xml);
            xmlDoc.AppendChild(xml);
            //创建User节点
            XmlElement user = xmlDoc.CreateElement(UC_ConfigItems.xUser);
            xml.AppendChild(user);
            //创建Book节点
            XmlElement book = xmlDoc.CreateElement(UC_ConfigItems.xBook);
            xml.AppendChild(book);
            XmlElement userId = xmlDoc.CreateElement(UC_ConfigItems.xUserId);
            user.AppendChild(userId);
            XmlElement bookRef = xmlDoc.CreateElement(UC_ConfigItems.xBookRef);
            book.AppendChild(bookRef);
            XmlElement source = xmlDoc.CreateElement(UC_ConfigItems.xSource);
            book.AppendChild(source);
            xmlDoc.Save(_indexPath);
            // The document in memory already matches the saved file, so LoadIndex need not read it
            // back.
            isLoaded = true;
        }
        /// <summary>
        /// 添加一个节点到User节点
        /// </summary>
        /// <param name="xNode"></param>
        /// <returns></returns>
        public bool UserNodeAppend(XmlNode xNode)
        {
            bool result = false;
            LoadIndex();
            // The lookup uses the root element's name. If the loaded file has a different root,
            // nothing is appended and false is returned. xNode must come from this same xmlDoc
            // (for example from CreateItemElement), because AppendChild rejects nodes that belong
            // to another document.
            XmlNode xml = xmlDoc.SelectSingleNode(UC_ConfigItems.xml);
            if (xml != null)
            {
                XmlNode user = xml.SelectSingleNode(UC_ConfigItems.xUser);
                user.AppendChild(xNode);
                xmlDoc.Save(_indexPath);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 添加一个节点到BookRef节点
        /// </summary>
        /// <param name="xNode"></param>
        /// <returns></returns>
        public bool BookRefNodeAppend(XmlNode xNode)
        {
            bool result = false;
            LoadIndex();
            XmlNode xml = xmlDoc.SelectSingleNode(UC_ConfigItems.xml);
            if (xml != null)
            {
                XmlNode book = xml.SelectSingleNode(UC_ConfigItems.xBook);
                XmlNode bookRef = book.SelectSingleNode(UC_ConfigItems.xBookRef);
                bookRef.AppendChild(xNode);
                xmlDoc.Save(_indexPath);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 添加一个节点到Source节点
        /// </summary>
        /// <param name="xNode"></param>
        /// <returns></returns>
        public bool SourceNodeAppend(XmlNode xNode)
        {
            bool result = false;
            LoadIndex();
            XmlNode xml = xmlDoc.SelectSingleNode(UC_ConfigItems.xml);
            if (xml != null)
            {
                XmlNode book = xml.SelectSingleNode(UC_ConfigItems.xBook);
                XmlNode source = book.SelectSingleNode(UC_ConfigItems.xSource);
                source.AppendChild(xNode);
                xmlDoc.Save(_indexPath);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 设置Book节点属性
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public bool SetBookNodeAttributes(Dictionary<string, string> attributes)
        {
            bool result = false;
            LoadIndex();
            XmlNode xml = xmlDoc.SelectSingleNode(UC_ConfigItems.xml);
            if (xml != null)
            {
                XmlElement book = xml[UC_ConfigItems.xBook];
                result = SetElementAtributes(book, attributes);
            }
            return result;
        }

        /// <summary>
        /// 为元素添加属性值，当属性存在，则赋值，不存在，则添加
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public bool SetElementAtributes(XmlElement ele, Dictionary<string, string> attributes)
        {
            bool result = false;
            if (ele != null)
            {
                foreach (var key in attributes.Keys)
                {
                    // SetAttribute overwrites a value that already exists and adds the attribute
                    // otherwise. If a key repeats in later calls, the last value wins.
                    ele.SetAttribute(key, attributes[key]);
                }
                // Saves the whole document on every call, even when ele is not yet in the tree.
                xmlDoc.Save(_indexPath);
                result = true;
            }
            return result;
        }

        public XmlElement CreateItemElement(Dictionary<string, string> attributes)
        {
            // Creating the element through xmlDoc lets it be passed later to UserNodeAppend,
            // BookRefNodeAppend or SourceNodeAppend. Creating it does not insert it anywhere.
            XmlElement ele = xmlDoc.CreateElement(UC_ConfigItems.xItem);
            SetElementAtributes(ele, attributes);
            return ele;
        }

        public bool SetUserIdText(string text)
        {
            bool result = false;
            LoadIndex();
            XmlNode xml = xmlDoc.SelectSingleNode(UC_ConfigItems.xml);
            if (xml != null)
            {
                XmlNode user = xml.SelectSingleNode(UC_ConfigItems.xUser);
                XmlNode userId = user.SelectSingleNode(UC_ConfigItems.xUserId);
                // Setting InnerText replaces any existing text or child nodes of UserId.
                userId.InnerText = text;
                xmlDoc.Save(_indexPath);
                result = true;
            }
            return result;
        }

        private static Object _lock = new Object();
        /// <summary>
        /// Marked volatile so that a thread reading it outside the lock sees a fully built
        /// instance.
        /// </summary>
        private static volatile UC_IndexInfos indexInfos = null;
    }
}
