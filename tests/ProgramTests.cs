/*
 * Drives the program's windows end to end: Main, the sign-in dialog, and the two workbench menu
 * commands. Each dialog answer is queued through FormDriver before the call that blocks on that
 * dialog, because only FormDriver's timer acts inside the dialog's message loop.
 */
using System;
using System.Windows.Forms;
using Base;
using ICSharpCode.Core;
using Xunit;

public class ProgramTests
{
	static Workbench LoggedIn(string userId)
	{
		AddInTree.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.ADDIN_FILE));
		Workbench wb = new Workbench();
		// Queued before wb.Login, because Login blocks in the dialog until it closes.
		FormDriver.Login(userId, "pw");
		wb.Login();
		return wb;
	}

	static void ClickMenu(Workbench wb, string text)
	{
		foreach (ToolStripItem item in ((ToolStripMenuItem)wb.MainMenuStrip.Items[0]).DropDownItems)
			if (item.Text == text)
				item.PerformClick();
	}

	[Fact]
	public void MainLogsInAndShowsTheWorkbenchWithTheUser()
	{
		string title = null;
		FormDriver.Login("zhang", "secret");
		// Closing the workbench ends Application.Run, so Main returns and the title can be
		// checked.
		FormDriver.When(f => f is Workbench, f => { title = f.Text; f.Close(); });

		Program.Main();

		Assert.Equal("工作台 - zhang", title);
		Assert.Equal("zhang", Workbench.Instance.RightInfo.UserId);
		Assert.Equal("secret", Workbench.Instance.RightInfo.Password);
	}

	[Fact]
	public void RightsObjectComesFromTheAddInFile()
	{
		AddInTree.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.ADDIN_FILE));

		Assert.IsType<BaseRight>(RightManager.Init());
		Assert.Null(AddInTree.BuildItem("/Workspace/Missing", null));
	}

	[Fact]
	public void UserLoginCommandLogsInAgainAsAnotherUser()
	{
		using (Workbench wb = LoggedIn("zhang"))
		{
			Func<string> prefilled = FormDriver.Login("li", "pw2");
			ClickMenu(wb, "用户注销");

			// The sign-in dialog opened by the menu was prefilled with the previous user.
			Assert.Equal("zhang", prefilled());
			Assert.Equal("li", wb.RightInfo.UserId);
			Assert.Same(RightManager.RightInfo, wb.RightInfo);
			Assert.Equal("工作台 - li", wb.Text);
		}
	}

	[Fact]
	public void LoginWithAnEmptyUserIdIsRefused()
	{
		using (Workbench wb = LoggedIn("zhang"))
		{
			// An empty user id fails sign-in, so the earlier rights and title stay.
			FormDriver.Login("", "pw");
			wb.Login();

			Assert.Equal("zhang", wb.RightInfo.UserId);
			Assert.Equal("工作台 - zhang", wb.Text);
		}
	}

	[Fact]
	public void InfoCommandOpensTheAboutDialogOverTheWorkbench()
	{
		using (Workbench wb = LoggedIn("zhang"))
		{
			wb.Show();
			Form owner = null;
			string product = null;
			FormDriver.When(f => f is frmAbout, f =>
			{
				owner = f.Owner;
				product = f.Controls.Find("lblProduct", true)[0].Text;
				((Button)f.Controls.Find("btnClose", true)[0]).PerformClick();
			});
			ClickMenu(wb, "关于");

			Assert.Same(wb, owner);
			// The product name and version come from the Base assembly.
			Assert.Equal("Base\n版本 1.0.0.0", product);
		}
	}
}
