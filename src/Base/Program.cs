/*
 * Starts the desktop program: it reads the add-in file from the executable's folder, builds the
 * workbench, shows the sign-in dialog, and runs the workbench's message loop after a successful
 * sign-in.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace Base
{
	public static class Program
	{
		public const string ADDIN_FILE = "Base.addin";

		/// <summary>
		/// 加载插件文件，创建工作台，登录后运行
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			AddInTree.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ADDIN_FILE));
			Workbench wb = new Workbench();
			wb.Login();
			//取消登录则退出
			if (wb.RightInfo == null)
				return;
			Application.Run(wb);
		}
	}
}
