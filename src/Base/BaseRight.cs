/*
 * A default IRight that starts with fixed admin credentials, lets Login overwrite them, and
 * answers every HasRight overload with an empty string regardless of arguments.
 */
namespace Base
{
	public class BaseRight : IRight 
	{
		#region private fields
		/// <summary>
		/// These defaults hold until Login is called, and the properties below return whatever was
		/// stored last.
		/// </summary>
		private string _userId = "admin";
		private string _password = "admin";
		private string _userName = "管理员";
		#endregion

		#region constructor
		public BaseRight()
		{
		}
		#endregion

		#region methods
		//判断用户的权限，该方法由子应用 使用
		public string HasRight(string progCode, string progName, string moduleCode, string moduleName, string opCode, string opName)
		{
			return "";	//总是返回有权限
		}

		//判断用户的权限，该方法由子应用 使用，程序代码,程序名称取自权限管理子系统的配置文件中
		public string HasRight(string moduleCode, string moduleName,
			string opCode, string opName)
		{
			return "";	//总是返回有权限
		}

		public string HasRight(string moduleCode, string moduleName)
		{
			return "";	//总是返回有权限
		}

		#endregion
		#region propertys
		public string UserId
		{
			get{ return _userId; }
		}
		public string UserName
		{
			get{ return _userName; }
		}
		public string Password
		{
			get{ return _password; }
		}

		#endregion
		#region interface implement
		/// <summary>
		/// Overwrites all three values without checks, so a null argument becomes what the matching
		/// property returns.
		/// </summary>
		public void Login(string userId, string userName, string password)
		{
			_userId = userId;
			_password = password;
			_userName = userName;
		}
		#endregion
	}
}
