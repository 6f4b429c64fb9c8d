/*
 * Holds the proxy settings for a network connection and saves them to or loads them from a Net
 * element under Root in the XML file given to the constructor. Write gets the document from the
 * base helpers and finds or creates the Net node. It always stores the enable flag, stores host,
 * port, user and password only when the proxy is enabled, then saves. Read does the reverse: a
 * missing node means the proxy is off, and otherwise the four details are read only when the flag
 * is true.
 */
using System;

namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
    /// <summary>
    /// 网络配置信息类
    /// </summary>
    public class ConfigNet : ConfigBase
    {
        #region 成员定义
        /// <summary>
        /// 启用代理
        /// </summary>
        private bool isEnableProxy = false;

        /// <summary>
        /// 代理服务器
        /// </summary>
        private string proxyHost = null;

        /// <summary>
        /// 代理端口
        /// </summary>
        private int proxyPort = 0;

        /// <summary>
        /// 代理服务器用户名
        /// </summary>
        private string proxyUid = null;

        /// <summary>
        /// 代理服务器密码
        /// </summary>
        private string proxyPwd = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// Only forwards the file path to the base constructor; nothing is loaded until Read is
        /// called.
        /// </summary>
        public ConfigNet(string xmlFile)
            : base(xmlFile)
        {
        }
        #endregion

        #region 属性定义
        /// <summary>
        /// 启用代理
        /// </summary>
        public bool IsEnableProxy
        {
            get { return isEnableProxy; }
            set { isEnableProxy = value; }
        }

        /// <summary>
        /// 代理服务器
        /// </summary>
        public string ProxyHost
        {
            get { return proxyHost; }
            set { proxyHost = value; }
        }

        /// <summary>
        /// 代理端口
        /// </summary>
        public int ProxyPort
        {
            get { return proxyPort; }
            set { proxyPort = value; }
        }

        /// <summary>
        /// 代理服务器用户名
        /// </summary>
        public string ProxyUid
        {
            get { return proxyUid; }
            set { proxyUid = value; }
        }

        /// <summary>
        /// 代理服务器密码
        /// </summary>
        public string ProxyPwd
        {
            get { return proxyPwd; }
            set { proxyPwd = value; }
        }
        #endregion

        #region 方法定义
        /// <summary>
        /// 写
        /// </summary>
        public override void Write()
        {
            System.Xml.XmlDocument doc = GetXmlDoc();
            System.Xml.XmlNode node = GetNode(doc, "Root//Net");
            // When no Net element exists yet, one is appended to the document element so the
            // attributes below have a home.
            if (node == null)
            {
                node = AddNode(doc, "Net", doc.DocumentElement);
            }
            System.Xml.XmlAttribute xAttr = null;
            xAttr = AddAttribute(doc, node,"IsEnableProxy");
            // The flag is stored as the text True or False, which Convert.ToBoolean in Read parses
            // back.
            string value = "True";
            if (!IsEnableProxy)
                value = "False";
            SetAttributeValue(xAttr, value);
            // When the proxy is disabled, this method writes no proxy attributes and leaves any
            // already on the node untouched.
            if (IsEnableProxy)
            {
                xAttr = AddAttribute(doc, node, "ProxyHost");
                SetAttributeValue(xAttr, ProxyHost);

                xAttr = AddAttribute(doc,node, "ProxyPort");
                SetAttributeValue(xAttr, ProxyPort.ToString());

                xAttr = AddAttribute(doc,node, "ProxyUid");
                SetAttributeValue(xAttr, ProxyUid);

                xAttr = AddAttribute(doc,node, "ProxyPwd");
                SetAttributeValue(xAttr, ProxyPwd);
            }
            // Nothing reaches the file until this save runs.
            SaveXml(doc);
        }

        /// <summary>
        /// 读
        /// </summary>
        public override void Read()
        {
            System.Xml.XmlDocument doc = GetXmlDoc();
            System.Xml.XmlNode node = GetNode(doc, "Root//Net");
            if (node == null)
            {
                // With no Net section, only the flag is reset; the other proxy properties keep
                // their current values.
                IsEnableProxy = false;
                return;
            }
            // Convert.ToBoolean returns false for null and throws FormatException for text other
            // than true or false in any letter case.
            IsEnableProxy = Convert.ToBoolean(GetXmlAttributeValue(node, "IsEnableProxy"));
            if (IsEnableProxy)
            {
                ProxyHost = GetXmlAttributeValue(node, "ProxyHost");
                // Convert.ToInt32 gives 0 for null and throws FormatException for non-numeric
                // text.
                ProxyPort = Convert.ToInt32(GetXmlAttributeValue(node, "ProxyPort"));
                ProxyUid = GetXmlAttributeValue(node, "ProxyUid");
                ProxyPwd = GetXmlAttributeValue(node, "ProxyPwd");
            }
        }
        #endregion
    }

}
