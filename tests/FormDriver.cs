using System;
using System.Windows.Forms;
using Xunit;

// WinForms tests share the one X display and the program's static state, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Acts on a window that a blocking call (ShowDialog, Application.Run) opens, from inside its
/// message loop.
/// </summary>
static class FormDriver
{
	public static void When(Func<Form, bool> match, Action<Form> act)
	{
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f.Visible && match(f))
				{
					timer.Dispose();
					act(f);
					return;
				}
			}
		};
		timer.Start();
	}

	/// <summary>
	/// Fills the sign-in module's dialog and presses OK; returns the user id it was prefilled with.
	/// </summary>
	public static Func<string> Login(string userId, string password)
	{
		string prefilled = null;
		When(f => f.Name == "frmLogin", f =>
		{
			TextBox user = (TextBox)f.Controls.Find("txtUserId", true)[0];
			prefilled = user.Text;
			user.Text = userId;
			f.Controls.Find("txtPassword", true)[0].Text = password;
			((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
		});
		return () => prefilled;
	}
}
