/*
 * Process-wide state for the upgrade tool: the settings object, the database connection info, the
 * update mode and the distribution install info. Connection info and install info are filled
 * lazily on first read, the first from Config.Sys and the second from the registry under
 * HKLM\SOFTWARE\evnotia. ConfigSysSite pairs a site name with its web path, and it shows as its
 * name wherever an item is displayed by ToString.
 */
#region
using System;
using EVRATRA.Common;
using Microsoft.Win32;
using System.Data;

#endregion

namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
    /// <summary>
    /// 分部点设置类
    /// </summary>
    public class ConfigSysSite
    {
        private string siteComment = null;
        private string sitePath = null;
        public ConfigSysSite()
        {

        }

        /// <summary>
        /// 分部点名称
        /// </summary>
        public string SiteComment
        {
            get { return siteComment; }
            set { siteComment = value; }
        }

        /// <summary>
        /// 分部点Web
        /// </summary>
        public string SitePath
        {
            get { return sitePath; }
            set { sitePath = value; }
        }

        /// <summary>
        /// 重载给系统使用
        /// </summary>
        /// <returns>分部点名称</returns>
        public override string ToString()
        {
            return this.SiteComment;
        }
    }
    /// <summary>
    /// 全局变量定义类
    /// </summary>
    public class Global
    {
        /// <summary>
        /// 配置类
        /// </summary>
        public static Config Config = new Config();

        //数据库连接
        private static EVRATRA.Data.DBCommon.SqlConInfo _SqlInfo = new EVRATRA.Data.DBCommon.SqlConInfo();

        /// <summary>
        /// Chooses the folder that Config.Folder gives. Under 自动 it is LocalPath plus TempFolder
        /// (C:\Up and V2 give C:\Up\V2\); under 手动 it is LocalPathManu alone (D:\Manual\).
        /// </summary>
        public static UpdateType UpType = UpdateType.自动;
        public static bool IsNoForm = false;
        public static int AutoRun = 0;
        public static bool IsCheckVersion = true;
        /// <summary>
        /// 数据库连接 返回 SqlConInfo,可以直接用于连接
        /// </summary>
        public static EVRATRA.Data.DBCommon.SqlConInfo SqlInfo
        {
            get
            {
                // Fills the shared item from Config.Sys only while its server is null or empty;
                // once a server is set, later reads return the item as it stands.
                if (String.IsNullOrEmpty(Global._SqlInfo.ConItem.DBServer))
                {
                    Global._SqlInfo.ConItem.DBServer = Config.Sys.DBServer;
                    Global._SqlInfo.ConItem.UserID = Config.Sys.DBUid;
                    Global._SqlInfo.ConItem.PassWord = Config.Sys.DBPwd;
                }
                return _SqlInfo;
            }
            set { _SqlInfo = value; }
        }
        static DRPRegisterInfo m_DRPRegister = null;
        /// <summary>
        /// 分销资料信息
        /// </summary>
        public static DRPRegisterInfo DRPRegister
        {
            get
            {
                // Built and read from the registry on first access; InitDRPRegister reads it
                // again.
                if (Global.m_DRPRegister == null)
                {
                    Global.m_DRPRegister = new DRPRegisterInfo();
                    // If InitValue throws, the field already holds the new instance, so later
                    // reads return it with InstallDir null instead of reading again.
                    Global.m_DRPRegister.InitValue();
                }
                return m_DRPRegister;
            }
            // Setting null makes the next read build and fill a new instance.
            set { m_DRPRegister = value; }
        }
        /// <summary>
        /// 重新初始化值
        /// </summary>
        public static void InitDRPRegister()
        {
            // Like the DRPRegister getter, the new instance is read from the registry.
            Global.m_DRPRegister = new DRPRegisterInfo();
            // The new instance is stored before InitValue runs; when InitValue throws, the
            // exception reaches the caller and DRPRegister keeps returning the half-filled
            // instance.
            Global.m_DRPRegister.InitValue();
        }

    }

    /// <summary>
    /// 描述：分销信息类
    /// </summary>
    public class DRPRegisterInfo
    {
        /// <summary>
        /// InitValue fills only InstallDir; the other four fields keep null unless their setters
        /// are called.
        /// </summary>
        private string m_DBDIR = null;
        private string m_InstallDB = null;
        private string m_InstallDir = null;
        private string m_InstallType = null;
        private string m_InstallWeb = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DRPRegisterInfo()
        {

        }

        /// <summary>
        /// 分销安装路径
        /// </summary>
        public string DBDIR
        {
            get { return m_DBDIR; }
            set { m_DBDIR = value; }
        }

        /// <summary>
        /// 分销数据库安装盘
        /// </summary>
        public string InstallDB
        {
            get { return m_InstallDB; }
            set { m_InstallDB = value; }
        }

        /// <summary>
        /// 分销客户端安装路径
        /// </summary>
        public string InstallDir
        {
            get { return m_InstallDir; }
            set { m_InstallDir = value; }
        }

        /// <summary>
        /// 分销安装类型商店/客户端
        /// </summary>
        public string InstallType
        {
            get { return m_InstallType; }
            set { m_InstallType = value; }
        }

        /// <summary>
        /// 分销商店Web安装路径
        /// </summary>
        public string InstallWeb
        {
            get { return m_InstallWeb; }
            set { m_InstallWeb = value; }
        }

        /// <summary>
        /// 初始化分销注册表信息
        /// </summary>
        public void InitValue()
        {
            try
            {
                // Walks HKLM\SOFTWARE\evnotia, then the first subkey name that GetSubKeyNames
                // returns at each of the next two levels, and reads InstallDir there. With
                // SOFTWARE\evnotia\DRP\8.0 holding InstallDir = C:\DRP, InstallDir becomes C:\DRP.
                string[] s = null;
                RegistryKey hklml = Registry.LocalMachine;
                RegistryKey hkSoftware = hklml.OpenSubKey("SOFTWARE");
                RegistryKey subKeyU8 = hkSoftware.OpenSubKey("evnotia");
                s = subKeyU8.GetSubKeyNames();
                RegistryKey subKeyU8_Sub = subKeyU8.OpenSubKey(s[0]);
                s = subKeyU8_Sub.GetSubKeyNames();
                RegistryKey ufkeyProductInfo = subKeyU8_Sub.OpenSubKey(s[0]);
                this.InstallDir = ufkeyProductInfo.GetValue("InstallDir").ToString();
            }
            catch (Exception ex)
            {
                // Any failure on the way ends here: a missing key or value leads to a
                // NullReferenceException, and a key without subkeys to an
                // IndexOutOfRangeException. Only the caught exception's message text is kept,
                // behind a fixed prefix.
                throw new APException(null, "从注册表取分销安装信息出错：" + ex.Message);
            }
        }

    }
}
