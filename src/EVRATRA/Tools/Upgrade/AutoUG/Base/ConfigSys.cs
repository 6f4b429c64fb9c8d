/*
 * Keeps the database, web login and site settings in the local machine registry rather than in the
 * XML file it is given. Write opens or creates each key down to ProductInfo under HKLM\SOFTWARE,
 * stores seven string values with the two passwords Base64-encoded, then pushes the database
 * settings into Global.SqlInfo.ConItem. Read opens ProductInfo and fills the properties back,
 * decoding the passwords; if the key is missing, every property stays null.
 */
using System;
using EVRATRA.Common;
using Microsoft.Win32;

namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
    /// <summary>
    /// Configuration 的摘要说明。
    /// </summary>
    public class ConfigSys : ConfigBase
    {


        //数据库
        private string dBServer = null;
        private string dBUid = null;
        private string dBPwd = null;

        //连接企业Web
        private string comUid = null;
        private string comPwd = null;

        //分部点设置
        private string siteName = null;
        private string sitePath = null;

        public ConfigSys(string xmlFile)
            : base(xmlFile)
        {
        }

        /// <summary>
        /// 数据库地址
        /// </summary>
        public string DBServer
        {
            get
            {
                return dBServer;
            }
            set
            {
                dBServer = value;
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string DBUid
        {
            get
            {
                return dBUid;
            }
            set
            {
                dBUid = value;
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string DBPwd
        {
            get
            {
                return dBPwd;
            }
            set
            {
                dBPwd = value;
            }
        }

        /// <summary>
        /// 企业Web
        /// </summary>
        public string ComUid
        {
            get
            {
                return comUid;
            }
            set
            {
                comUid = value;
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string ComPwd
        {
            get
            {
                return comPwd;
            }
            set
            {
                comPwd = value;
            }
        }

        /// <summary>
        /// 分部点名称
        /// </summary>
        public string SiteName
        {
            get
            {
                return siteName;
            }
            set
            {
                siteName = value;
            }
        }

        /// <summary>
        /// 分部点路径
        /// </summary>
        public string SitePath
        {
            get
            {
                return sitePath;
            }
            set
            {
                sitePath = value;
            }
        }

        public override void Write()
        {
            //HKEY_LOCAL_MACHINE\SOFTWARE
            RegistryKey rkSoftware = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE", true);

            RegistryKey rkUFIDA = rkSoftware.OpenSubKey("UFIDA", true);

            if (rkUFIDA == null)
            {
                rkUFIDA = rkSoftware.CreateSubKey("UFIDA", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            RegistryKey rkEVRATRA = rkUFIDA.OpenSubKey("EVRATRA", true);
            if (rkEVRATRA == null)
            {
                rkEVRATRA = rkUFIDA.CreateSubKey("EVRATRA", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            RegistryKey rkAutoUG = rkEVRATRA.OpenSubKey("AutoUpgrade", true);
            if (rkAutoUG == null)
            {
                rkAutoUG = rkEVRATRA.CreateSubKey("AutoUpgrade", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            RegistryKey rkConfig = rkAutoUG.OpenSubKey("Config", true);
            if (rkConfig == null)
            {
                rkConfig = rkAutoUG.CreateSubKey("Config", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            RegistryKey rkProductInfo = rkConfig.OpenSubKey("ProductInfo", true);
            if (rkProductInfo == null)
            {
                rkProductInfo = rkConfig.CreateSubKey("ProductInfo", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            // RegistryKey.SetValue rejects null, so the five plain values must be set before
            // Write; null passwords still work because Get64String turns them into an empty
            // string.
            rkProductInfo.SetValue("DBServer", this.dBServer, RegistryValueKind.String);
            rkProductInfo.SetValue("DBUid", this.DBUid, RegistryValueKind.String);
            rkProductInfo.SetValue("DBPwd", this.Get64String( this.DBPwd), RegistryValueKind.String);
            rkProductInfo.SetValue("ComUid", this.ComUid, RegistryValueKind.String);
            rkProductInfo.SetValue("ComPwd", this.Get64String(this.ComPwd), RegistryValueKind.String);
            rkProductInfo.SetValue("SiteName", this.SiteName, RegistryValueKind.String);
            rkProductInfo.SetValue("SitePath", this.SitePath, RegistryValueKind.String);

            // All six handles are closed here, whether they were opened or created above.
            rkSoftware.Close();
            rkUFIDA.Close();            
            rkEVRATRA.Close();
            rkAutoUG.Close();
            rkConfig.Close();
            rkProductInfo.Close();
            // Values are read through Global.Config.Sys, not this instance, so they match what was
            // just written only when this object is that cached section.
            Global.SqlInfo.ConItem.DBServer = Global.Config.Sys.DBServer;
            Global.SqlInfo.ConItem.UserID = Global.Config.Sys.DBUid;
            Global.SqlInfo.ConItem.PassWord = Global.Config.Sys.DBPwd;

        }

        /// <summary>
        /// Encodes the UTF-8 bytes as Base64, e.g. abc becomes bytes 61 62 63 and then YWJj; a null
        /// input makes GetBytes throw, which is caught and returns an empty string.
        /// </summary>
        private string Get64String(string str)
        {
            try
            {
                byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(str);
                return Convert.ToBase64String(encbuff);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Inverse of Get64String: text that is not valid Base64 throws FormatException inside and
        /// comes back as an empty string, and an empty input decodes to an empty string.
        /// </summary>
        private string GetStringFrom64(string str64)
        {
            try
            {
                byte[] decbuff = Convert.FromBase64String(str64);
                return System.Text.Encoding.UTF8.GetString(decbuff);
            }
            catch
            {
                return "";
            }
        }

        public override void Read()
        {
            // Opens the full ProductInfo path in one call; a null result leaves every property as
            // it was.
            RegistryKey rkProductInfo = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\UFIDA\\EVRATRA\\AutoUpgrade\\Config\\ProductInfo", true);

            if (rkProductInfo == null)
            {
 
            }
            else
            {
                // A value absent from the key reads as its empty-string default, so after a
                // successful open no property is null.
                this.DBServer = rkProductInfo.GetValue("DBServer","").ToString();
                this.DBUid = rkProductInfo.GetValue("DBUid","").ToString();
                this.DBPwd =this.GetStringFrom64( rkProductInfo.GetValue("DBPwd", "").ToString());
                this.ComUid = rkProductInfo.GetValue("ComUid","").ToString();
                this.ComPwd =this.GetStringFrom64( rkProductInfo.GetValue("ComPwd", "").ToString());
                this.SiteName = rkProductInfo.GetValue("SiteName","").ToString();
                this.SitePath = rkProductInfo.GetValue("SitePath","").ToString();
                rkProductInfo.Close();
            }
        }
    }

}
