/*
 * Loads a rights assembly whose path comes from the "LoginModule" app setting, or a default file
 * name, and calls its login and password routines by reflection. A relative path is resolved
 * against this assembly's own directory. LoginService's static constructor reads
 * AssemblyHelper.rightAss, so AssemblyHelper's static constructor runs first and the assembly is
 * loaded before any login call. UserLoginCommand hands the login off to its owning Workbench.
 */
using System;
using System.Reflection;
using ICSharpCode.Core;
namespace Base
{
    /// <summary>
    /// DLL 自己加载时，必须保证033的DLL能硬指向本目录
    /// </summary>
    class AssemblyHelper
    {
        const string LOGIN_MODULE_DLL = "LZTools.Rights.dll";
        public static System.Reflection.Assembly rightAss = null;
        static AssemblyHelper()
        {
            Init(true);
        }
        static private void Init(bool strongInit)
        {
            // A true flag, as the static constructor passes, always reloads; false skips the load
            // once an assembly is present.
            if (!strongInit && null != rightAss) return;
            string dll = System.Configuration.ConfigurationManager.AppSettings["LoginModule"];
            if (null == dll) dll = LOGIN_MODULE_DLL;
            if (!System.IO.Path.IsPathRooted(dll))
            {
				// Assembly.LoadFile needs an absolute path, so the file is looked for beside this
				// assembly, not in the working directory.
				dll = System.IO.Path.GetDirectoryName(typeof(LoginService).Assembly.Location) + "\\" + dll;
            }
            rightAss = System.Reflection.Assembly.LoadFile(dll);
        }
    }
    class LoginService
    {
        const string LOGIN_SERVICE_CLASS = "LZ.Forms.LoginService";
        const string LOGIN_METHOD = "Login";
        const string CHANGE_PASSWORD_METHOD = "ChangePassword";
        static System.Reflection.Assembly rightAss;
        static System.Type loginType = null;
        static LoginService()
        {
            rightAss = AssemblyHelper.rightAss;
            if (null == loginType)
            {
                // With throwOnError false, a missing type leaves loginType null, so Login returns
                // false and ChangePassword does nothing.
                loginType = rightAss.GetType(LOGIN_SERVICE_CLASS, false, false);
            }
        }
        /// <summary>
        /// 用户密码验证
        /// </summary>
        /// <param name="userId">用户名称</param>
        /// <param name="password">用户密码</param>
        /// <param name="dsMode"></param>
        /// <returns>成功/失败</returns>
        public static bool Login(ref string userId, ref string password, bool dsMode)
        {
            if (null != loginType)
            {
                MethodInfo mi = loginType.GetMethod(LOGIN_METHOD, BindingFlags.Public | BindingFlags.Static);
                // Reflection writes by-ref outputs back into this array, which is why the values
                // are copied back into userId and password afterwards.
                object[] args = { userId, password, dsMode };
                bool ret = (bool)mi.Invoke(null, args);
                userId = args[0] as string;
                password = args[1] as string;
                return ret;
            }
            else return false;
        }
        public static void ChangePassword()
        {
            if (null != loginType)
            {
                MethodInfo mi = loginType.GetMethod(CHANGE_PASSWORD_METHOD, BindingFlags.Public | BindingFlags.Static);
                // The signed-in user's id and password are taken from the Workbench's RightInfo.
                object[] args = { Workbench.Instance.RightInfo.UserId, Workbench.Instance.RightInfo.Password };
                mi.Invoke(null, args);
            }
        }
    }
    /// <summary>
    /// 用户注销
    /// </summary>
    public class UserLoginCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            Workbench wb = (Workbench)this.Owner;
            wb.Login();
        }
    }
}
