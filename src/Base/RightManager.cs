/*
 * Lazily builds one shared rights object from the add-in tree path /Workspace/Rights, which Init,
 * Login and RightInfo all read through the same static field.
 */
using System;
using ICSharpCode.Core;
namespace Base
{
	public static class RightManager
	{
		#region static methos
		public static IRight Init()
		{
			// Only a non-null build is cached, so a null result is rebuilt on the next call.
			if(items == null)
			{
				items = AddInTree.BuildItem("/Workspace/Rights", null);
			}
			if (items is IRight)
				return items as IRight;
			return null;
		}

		public static IRight Login(string userId, string userName, string password)
		{
			Init();
			if(items == null) 
			{
				throw new System.NullReferenceException("初始化权限管理对象错误！请与技术支持人员或管理员联系！");
			}
			if (items is IRight)
			{
				(items as IRight).Login(userId, userName, password);
				return items as IRight;
			}
			return null;
		}
		#endregion
		#region static propertys
		//加载权限信息对象，该对象在主应用中赋值
		private static object items = null;
		public static IRight RightInfo
		{
			get{ return items as IRight;}
		}
		#endregion
	}
}
