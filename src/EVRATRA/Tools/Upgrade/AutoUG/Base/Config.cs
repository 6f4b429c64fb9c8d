/*
 * Gathers the upgrade tool's settings behind one object: fixed archive and folder names, the path
 * of the XML settings file, the working folder, and three sections loaded on demand. Net, Sys and
 * Upgrade each build their section from XmlFile and call Read on first access, then cache it, so
 * later reads see the same object until a setter replaces it. Folder combines the cached Upgrade
 * section with TempFolder, so TempFolder must be set before Folder is used in automatic mode.
 */
using System;
using System.IO;
using EVRATRA.Common;
using System.Windows.Forms;

namespace EVRATRA.Tools.Upgrade.AutoUG.Base
{
    /// <summary>
    /// Configuration 的摘要说明。
    /// </summary>
    public class Config
    {
        public const string ComZipFileName = "Com.Zip";
        public const string WebZipFileName = "Web.Zip";
        public const string DataBaseZipFileName = "DataBase.Zip";
        public const string ComFolderName = "Com";
        public const string WebFolderName = "Web";
        public const string DataBaseFolderName = "DataBase";
        public const string FileFolderName = "File";
        

        public Config()
        {
        }

        /// <summary>
        /// XML文件路径
        /// </summary>
        public string XmlFile
        {
            get
            {
                // Built under the current user's documents folder; the directory is created on
                // every read when missing, so callers can save to the returned file without
                // checking first.
                string strPathFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\UFIDA\\EVRATRA\\AutoUpgrade\\Config";
                if (!Directory.Exists(strPathFile))
                    Directory.CreateDirectory(strPathFile);

                return strPathFile + "\\Config.Config";
            }
        }

        /// <summary>
        /// 升级文件夹
        /// </summary>
        private string tempFolder = null;
        /// <summary>
        /// 升级文件夹
        /// </summary>
        public string TempFolder
        {
            get
            {
                return tempFolder;
            }
            set
            {
                tempFolder = value;
            }
        }

        /// <summary>
        /// 升级文件夹
        /// </summary>
        public string Folder
        {
            get
            {
                // Automatic mode joins the upgrade section's LocalPath, which ends in a backslash
                // once set, with TempFolder: LocalPath C:\Up\ and TempFolder T1 give C:\Up\T1\.
                // Any other mode returns LocalPathManu unchanged.
                if(Global.UpType== UpdateType.自动)
                    return Upgrade.LocalPath + TempFolder + "\\";

                return Upgrade.LocalPathManu;
            }
        }

        private ConfigNet net = null;

        /// <summary>
        /// 网络
        /// </summary>
        public ConfigNet Net
        {
            get
            {
                // Assigning null through the setter makes the next read build and load a fresh
                // section.
                if (net == null)
                {
                    net = new ConfigNet(this.XmlFile);
                    net.Read();
                }

                return net;
            }
            set
            {
                net = value;
            }
        }

        private ConfigSys sys = null;

        /// <summary>
        /// 系统设置
        /// </summary>
        public ConfigSys Sys
        {
            get
            {
                if (sys == null)
                {
                    sys = new ConfigSys(this.XmlFile);
                    sys.Read();
                }


                return sys;
            }
            set
            {
                sys = value;
            }
        }

        private ConfigUpg upgrade = null;

        /// <summary>
        /// 系统
        /// </summary>
        public ConfigUpg Upgrade
        {
            get
            {
                if (upgrade == null)
                {
                    upgrade = new ConfigUpg(this.XmlFile);
                    upgrade.Read();
                }

                return upgrade;
            }
            set
            {
                upgrade = value;
            }
        }
    }
}
