/*
 * Main window whose 系统 menu runs two menu commands, each given the workbench as owner before it
 * runs. Login asks for a user and, on success, stores the rights object that RightManager returns.
 * A cancelled or refused sign-in leaves the earlier rights in place, which are null before any
 * success.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace Base
{
	/// <summary>
	/// 主窗口，菜单运行插件命令
	/// </summary>
	public class Workbench : Form
	{
		#region private fields
		private static Workbench _instance = null;
		private IRight _rightInfo = null;
		#endregion

		#region constructor
		public Workbench()
		{
			// Each new workbench replaces the one that Instance returns.
			_instance = this;
			Text = "工作台";
			Size = new System.Drawing.Size(640, 480);
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem system = new ToolStripMenuItem("系统");
			system.DropDownItems.Add("用户注销", null, delegate { RunCommand(new UserLoginCommand()); });
			system.DropDownItems.Add("关于", null, delegate { RunCommand(new InfoCommand()); });
			menu.Items.Add(system);
			MainMenuStrip = menu;
			Controls.Add(menu);
		}
		#endregion

		#region methods
		private void RunCommand(AbstractMenuCommand command)
		{
			command.Owner = this;
			command.Run();
		}

		/// <summary>
		/// 用户登录，成功后窗口标题显示用户
		/// </summary>
		public void Login()
		{
			// The dialog is prefilled with the current user's id, or empty before the first
			// sign-in.
			string userId = _rightInfo == null ? "" : _rightInfo.UserId;
			string password = "";
			if (LoginService.Login(ref userId, ref password, false))
			{
				// The id is passed as both id and name, so the title shows the id, e.g. 工作台 -
				// zhang.
				_rightInfo = RightManager.Login(userId, userId, password);
				Text = "工作台 - " + _rightInfo.UserName;
			}
		}
		#endregion

		#region propertys
		public static Workbench Instance
		{
			get { return _instance; }
		}

		public IRight RightInfo
		{
			get { return _rightInfo; }
		}
		#endregion
	}
}
