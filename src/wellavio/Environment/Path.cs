using System;
using System.Collections.Generic;

namespace wellavio.Environment
{
    public abstract class Path
    {
        private static string AppExectablePath;
        /// <summary>
        /// 获得程序主目录
        /// 返回目录末没有\\
        /// </summary>
        /// <returns>程序主目录</returns>
        public static string getHomePath()
        {
            AppExectablePath = AppDomain.CurrentDomain.BaseDirectory;
            // Throws when BaseDirectory is empty, since Substring needs one character.
            if(AppExectablePath.Substring(AppExectablePath.Length -1, 1).Equals("\\"))
            {
                AppExectablePath = AppExectablePath.Remove(AppExectablePath.Length -1, 1);
            }
            // Only a folder named bin is taken out, not a folder whose name begins with bin.
            AppExectablePath = System.Text.RegularExpressions.Regex.Replace(AppExectablePath, @"\\bin(?=\\|$)", "");
            return AppExectablePath;
        }

        /// <summary>
        /// Sub-folders start and end with a backslash because the home path has none at the end.
        /// </summary>
        private static string config="\\etc\\";
        /// <summary>
        /// 获得程序etc目录
        /// </summary>
        /// <returns></returns>
        public static string getConfigPath()
        {
            return getHomePath() + config;
        }

        private static string report="\\report\\";
        /// <summary>
        /// 返回打印报表的目录报表地址
        /// </summary>
        /// <returns>报表地址</returns>
        public static string getReportPath()
        {
            return getHomePath()+report;
        }

        private static string image="\\image\\";
        /// <summary>
        /// 获取图片目录
        /// </summary>
        /// <returns></returns>
        public static string getImagePath()
        {
            return getHomePath() + image;
        }

        private static string mp3="\\mp3\\";
        /// <summary>
        /// 获取MP3目录
        /// </summary>
        /// <returns></returns>
        public static string getMP3Path()
        {
            return getHomePath() + mp3;
        }

        private static string data="\\data\\";
        /// <summary>
        /// 获取数据目录
        /// </summary>
        /// <returns></returns>
        public static string getDataPath()
        {
            return getHomePath() + data;
        }

        private static string temp="\\temp\\";
        /// <summary>
        /// 获取临时目录
        /// </summary>
        /// <returns></returns>
        public static string getTempPath()
        {
            return getHomePath() + temp;
        }
    }

}
