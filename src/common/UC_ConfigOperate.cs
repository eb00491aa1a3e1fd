/*
 * Loads the database config XML once and returns the text of elements for
 * frmService.InitTableInfos. The default file is db\config\SqlLiteDB.xml under the executable's
 * folder; a path given to the constructor is used only if that file exists. Instance returns a
 * shared object. The constructor also stores itself as that shared object, so the most recently
 * constructed instance is the one Instance returns afterwards.
 */
using System.Xml;
using System.IO;
using System.Windows.Forms;
namespace ResourcePackage.common
{
    /// <summary>
    /// 实现Xml文件的操作
    /// </summary>
    public class UC_ConfigOperate
    {
        private string m_configPath = Path.Combine(Application.StartupPath, "db", "config", "SqlLiteDB.xml");//DB配置信息路径
        private XmlDocument xmlDoc;
        private bool isLoaded;

        private static object _lock = new object();
        private static volatile UC_ConfigOperate xmlOperate = null;
        
        public static UC_ConfigOperate Instance()
        {
            if (xmlOperate == null)
            {
                lock (_lock)
                {
                    if (xmlOperate == null)
                    {
                        xmlOperate = new UC_ConfigOperate(null);
                    }
                }
            }
            return xmlOperate;
        }
        public UC_ConfigOperate(string xmlPath)
        {
            if (!string.IsNullOrEmpty(xmlPath) && File.Exists(xmlPath))
            {
                m_configPath = xmlPath;
            }

            xmlDoc=new XmlDocument();
            // Any direct construction replaces the object that Instance hands out.
            xmlOperate = this;
        }

        /// <summary>
        /// 配置文件路径
        /// </summary>
        public string ConfigPath
        {
            get { return m_configPath; }
        }   
        /// <summary>
        /// 配置文件是否存在
        /// </summary>
        public bool isConfigExists
        {
            get { return  File.Exists(m_configPath);}
        }
        /// <summary>
        /// 加载xml文档
        /// </summary>
        /// <returns></returns>
        public bool LoadConfig()
        {
            if (!isLoaded)
            {
                // A missing file leaves isLoaded false, so a later call tries again; an XML parse
                // error from Load reaches the caller.
                if (isConfigExists)
                {
                    xmlDoc.Load(m_configPath);
                    isLoaded = true;
                    // Records the loaded path in the global settings.
                    UC_GlobalInfos.Instance ().dbConfigPath = m_configPath;
                }
            }
            return isLoaded;
        }

        /// <summary>
        /// Looks up DBConfig/&lt;nodeName&gt;, or DBConfig/Table/&lt;nodeName&gt; when isTable is
        /// true, and returns its inner text. For example, getNodeText("User", true) returns the
        /// text of DBConfig/Table/User. A missing element at any level, or a config that could not
        /// be loaded, gives an empty string.
        /// </summary>
        public string getNodeText(string nodeName, bool isTable=false)
        {
            if (!isLoaded)
            {
                LoadConfig();
            }
            string value = string.Empty;
            if (xmlDoc != null)
            {
                // If the root DBConfig node is missing, this returns an empty string.
                XmlNode eNode = xmlDoc.SelectSingleNode(UC_ConfigItems.DBConfig);
                if (isTable && eNode != null)
                {
                  eNode = eNode.SelectSingleNode(UC_ConfigItems.Table);
                }
                if (eNode != null)
                {
                    XmlNode  node = eNode.SelectSingleNode(nodeName);
                    if (node != null)
                    {
                        value = node.InnerText;                    
                    }
                }
            }
            return value;
        }

    }
}
