/*
 * Holds the upgrade section: server addresses, local folders, special-file names and four on/off
 * switches, persisted as attributes of an Upgrade element in the XML settings file. Write loads
 * the file through the base helpers, finds or creates that element, sets eight attributes and
 * saves; Read loads the same eight back. The getters of WebAddress, LocalPath and LocalPathManu
 * normalise the stored text, while WebAddressConfig exposes the raw address. LocalSPFile and
 * LocalSPFileList are kept only in memory.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
    /// <summary>
    /// Configuration 的摘要说明。
    /// </summary>
    public class ConfigUpg : ConfigBase
    {

        //升级路径
        private string webAddress = null;

        //本机路径
        private string localPath = null;

        //非自动更新地址
        private string webAddressManu = null;

        //升级特殊文件
        private string localSPFile = null;

        //升级特殊文件,可以多个文件
        private string[] localSPFileList = null;

        /// <summary>
        /// 不是自动更新的本机路径
        /// </summary>
        private string localPathManu = null;


        //是否写日志
        private bool isWriteLog = true;
        
        //是否升级企业Web
        private bool isUpCom = true;

        //是否升级数据库
        private bool isUpDB = true;

        //是否升级分部点Web
        private bool isUpWebFile = true;

        public ConfigUpg(string xmlFile)
            : base(xmlFile)
        {
        }

        /// <summary>
        /// 升级路径
        /// </summary>
        public string WebAddress
        {
            get
            {
                // Stored text gains a slash and then AutoUpdate.asmx unless it already ends with
                // that name in any case: svc gives svc/AutoUpdate.asmx, while svc/AUTOUPDATE.ASMX
                // is returned unchanged. An empty string, which Read stores when the attribute is
                // missing, gives /AutoUpdate.asmx; only null returns null.
                if (webAddress != null)
                {
                    string webadd = webAddress;
                    if (!webAddress.EndsWith("/")) webadd = webadd + "/";
                    if (!webAddress.ToUpper().EndsWith("AUTOUPDATE.ASMX")) return webadd + "AutoUpdate.asmx"; else return webAddress;
                }
                return null;

            }
            set
            {
                webAddress = value;
            }
        }

        /// <summary>
        /// 升级路径
        /// </summary>
        public string WebAddressConfig
        {
            get
            {
                // Returns the address as stored, without the suffix WebAddress adds; Write saves
                // this raw form, so the suffix is never written twice.
                return webAddress;
            }
        }

        /// <summary>
        /// 本机路径
        /// </summary>
        public string LocalPath
        {
            get
            {
                // Adds a trailing backslash when missing, so C:\Up reads as C:\Up\; an empty
                // string reads as a lone backslash and null stays null.
                if (localPath != null)
                {

                    if (!localPath.EndsWith("\\")) return localPath + "\\"; else return localPath;
                }
                else
                    return localPath;
            }
            set
            {
                localPath = value;
            }
        }

        /// <summary>
        /// 非自动更新地址
        /// </summary>
        public string WebAddressManu
        {
            get
            {
                return webAddressManu;
            }
            set
            {
                webAddressManu = value;
            }
        }


        /// <summary>
        /// 升级特殊文件
        /// </summary>
        public string LocalSPFile
        {
            get
            {
                return localSPFile;
            }
            set
            {
                localSPFile = value;
            }
        }

        /// <summary>
        /// 升级特殊文件
        /// </summary>
        public string[] LocalSPFileList
        {
            get
            {
                return localSPFileList;
            }
            set
            {
                localSPFileList = value;
            }
        }

        /// <summary>
        /// 不是自动更新的本机路径
        /// </summary>
        public string LocalPathManu
        {
            get
            {
                // Same trailing-backslash rule as LocalPath; Config.Folder returns this value as
                // is outside automatic mode.
                if (localPathManu != null)
                {

                    if (!localPathManu.EndsWith("\\")) return localPathManu + "\\"; else return localPathManu;
                }
                else
                    return localPathManu;
            }
            set
            {
                localPathManu = value;
            }
        }

        /// <summary>
        /// 是否写日志
        /// </summary>
        public bool IsWriteLog
        {
            get
            {
                return isWriteLog;
            }
            set
            {
                isWriteLog = value;
            }
        }

        /// <summary>
        /// 是否升级企业Web
        /// </summary>
        public bool IsUpCom
        {
            get
            {
                return isUpCom;
            }
            set
            {
                isUpCom = value;
            }
        }
        /// <summary>
        /// 是否升级数据库
        /// </summary>
        public bool IsUpDB
        {
            get
            {
                return isUpDB;
            }
            set
            {
                isUpDB = value;
            }
        }
        /// <summary>
        /// 是否升级分部点Web
        /// </summary>
        public bool IsUpWebFile
        {
            get
            {
                return isUpWebFile;
            }
            set
            {
                isUpWebFile = value;
            }
        }

        public override void Write()
        {
            // GetXmlDoc falls back to an empty Root document, so this works even when the file
            // does not exist yet.
            XmlDocument xmld = this.GetXmlDoc();
            // Root//Upgrade matches an Upgrade element at any depth below Root and takes the
            // first; a new one is appended directly under the document element.
            XmlNode xn = this.GetNode(xmld, "Root//Upgrade");
            XmlAttribute xa = null;

            if (xn == null)
            {
                xn = this.AddNode(xmld, "Upgrade", xmld.DocumentElement);
            }

            // Fields, not getters, are written so the saved paths and address keep their raw form;
            // AddAttribute replaces an attribute of the same name, so rewriting the file does not
            // duplicate them.
            xa = this.AddAttribute(xmld, xn, "LocalPath");
            this.SetAttributeValue(xa, this.localPath);


            xa = this.AddAttribute(xmld, xn, "WebAddress");
            this.SetAttributeValue(xa, this.webAddress);

            xa = this.AddAttribute(xmld, xn, "IsUpCom");
            this.SetAttributeValue(xa, GetBool(this.IsUpCom));

            xa = this.AddAttribute(xmld, xn, "IsUpDB");
            this.SetAttributeValue(xa, GetBool(this.IsUpDB));

            xa = this.AddAttribute(xmld, xn, "IsUpWebFile");
            this.SetAttributeValue(xa, GetBool(this.isUpWebFile));

            xa = this.AddAttribute(xmld, xn, "IsWriteLog");
            this.SetAttributeValue(xa, GetBool(this.IsWriteLog));

            xa = this.AddAttribute(xmld, xn, "LocalPathManu");
            this.SetAttributeValue(xa, this.localPathManu);


            xa = this.AddAttribute(xmld, xn, "WebAddressManu");
            this.SetAttributeValue(xa, this.webAddressManu);


            this.SaveXml(xmld);
        }

        /// <summary>
        /// Produces True or False, which Convert.ToBoolean in Read parses back.
        /// </summary>
        private string GetBool(bool b)
        {
            string str = "True";
            if (!b) str = "False";
            return str;
        }

        public override void Read()
        {
            XmlDocument xmld = this.GetXmlDoc();
            XmlNode xn = this.GetNode(xmld, "Root//Upgrade");

            // With no Upgrade element, all fields keep their defaults: strings null and the four
            // switches true.
            if (xn == null)
            {
            }
            else
            {
                
                // Everything Write saves is read back.
                this.LocalPath          = this.GetXmlAttributeValue(xn, "LocalPath");
                this.WebAddress         = this.GetXmlAttributeValue(xn, "WebAddress");
                // Convert.ToBoolean accepts True or False in any case; a missing switch attribute
                // reads as an empty string and throws FormatException, leaving the later
                // properties unset.
                this.IsUpCom            = Convert.ToBoolean(this.GetXmlAttributeValue(xn, "IsUpCom"));
                this.IsUpDB             = Convert.ToBoolean(this.GetXmlAttributeValue(xn, "IsUpDB"));
                this.IsUpWebFile        = Convert.ToBoolean(this.GetXmlAttributeValue(xn, "IsUpWebFile"));
                this.IsWriteLog         = Convert.ToBoolean(this.GetXmlAttributeValue(xn, "IsWriteLog"));
                this.WebAddressManu = this.GetXmlAttributeValue(xn, "WebAddressManu");
                this.LocalPathManu      = this.GetXmlAttributeValue(xn, "LocalPathManu");
                
            }
        }

    }
}
