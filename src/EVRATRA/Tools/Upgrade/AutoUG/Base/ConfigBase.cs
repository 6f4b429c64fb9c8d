/*
 * Shared base for the settings sections: holds the settings file path and wraps XmlDocument calls
 * for loading, finding, creating and saving nodes and attributes. Subclasses override Read and
 * Write, which do nothing here.
 */
using System.Xml;
using System.Windows.Forms;

namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
	/// <summary>
	/// Configuration 的摘要说明。
	/// </summary>
	public class ConfigBase
	{
        public string XmlFile = null;

		public ConfigBase(string xmlFile)
		{
            XmlFile = xmlFile;

		}

        #region XML操作

        /// <summary>
        /// 取XML数据
        /// </summary>
        public XmlDocument GetXmlDoc()
        {
            // Any load failure, such as a missing or malformed file, yields an empty <Root/>
            // document instead, so callers always get a document element named Root; a null
            // XmlResolver keeps external resources from being resolved.
            XmlDocument xmld = new XmlDocument();
            xmld.XmlResolver = null;
            try
            {
                xmld.Load(this.XmlFile);
            }
            catch
            {
                xmld.LoadXml("<Root/>");
            }

            return xmld;
        }

        /// <summary>
        /// 加节点
        /// </summary>
        public XmlNode AddNode(XmlDocument doc, string nodeName, XmlNode xn)
        {
            XmlNode xnd = doc.CreateElement(nodeName);

            xn.AppendChild(xnd);

            return xnd;
        }

        /// <summary>
        /// 加属性
        /// </summary>
        public XmlAttribute AddAttribute(XmlDocument doc, XmlNode xn, string attName)
        {
            XmlAttribute xa = doc.CreateAttribute(attName);

            // XmlAttributeCollection.Append drops an existing attribute of the same name, so
            // repeated writes replace values instead of duplicating them.
            xn.Attributes.Append(xa);

            return xa;
        }

        /// <summary>
        /// 设置属性值
        /// </summary>
        public void SetAttributeValue(XmlAttribute xa, string attValue)
        {
            xa.Value = attValue;
        }

        /// <summary>
        /// 取得节点
        /// </summary>
        public XmlNode GetNode(XmlDocument doc, string path)
        {
            // XPath query that returns the first match or null.
            return doc.SelectSingleNode(path);
        }

        /// <summary>
        /// 取得属性
        /// </summary>
        public XmlAttribute GetXmlAttribute(XmlNode xn, string attName)
        {
            return xn.Attributes[attName];
        }

        /// <summary>
        /// 取得属性值
        /// </summary>
        public string GetXmlAttributeValue(XmlNode xn, string attName)
        {
            // A missing attribute reads as an empty string, never null.
            if (xn.Attributes[attName] == null)
                return "";
            else
                return xn.Attributes[attName].Value;
        }

        /// <summary>
        /// 保存xml
        /// </summary>
        public void SaveXml(XmlDocument doc)
        {
            doc.Save(this.XmlFile);
        }
        
        #endregion

        public virtual void Write()
		{

		}

		public virtual void Read()
		{

		}
	}
}
