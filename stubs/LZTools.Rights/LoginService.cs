// Plain stand-in for the sign-in module that Base loads by path (LZTools.Rights.dll).
// It asks for a user id and a password and checks no password.
using System.Windows.Forms;

namespace LZ.Forms
{
	public static class LoginService
	{
		/// <summary>
		/// Shows the login dialog with userId prefilled; true on OK with a non-empty user id.
		/// </summary>
		public static bool Login(ref string userId, ref string password, bool dsMode)
		{
			using (Form dlg = new Form())
			{
				TextBox txtUserId = new TextBox();
				TextBox txtPassword = new TextBox();
				Button btnOK = new Button();
				Button btnCancel = new Button();
				dlg.Text = "登录";
				dlg.Name = "frmLogin";
				dlg.ClientSize = new System.Drawing.Size(240, 100);
				txtUserId.Name = "txtUserId";
				txtUserId.SetBounds(10, 10, 220, 20);
				txtUserId.Text = userId;
				txtPassword.Name = "txtPassword";
				txtPassword.SetBounds(10, 40, 220, 20);
				txtPassword.PasswordChar = '*';
				btnOK.Name = "btnOK";
				btnOK.Text = "确定";
				btnOK.SetBounds(70, 70, 75, 23);
				btnOK.DialogResult = DialogResult.OK;
				btnCancel.Name = "btnCancel";
				btnCancel.Text = "取消";
				btnCancel.SetBounds(155, 70, 75, 23);
				btnCancel.DialogResult = DialogResult.Cancel;
				dlg.Controls.AddRange(new Control[] { txtUserId, txtPassword, btnOK, btnCancel });
				dlg.AcceptButton = btnOK;
				dlg.CancelButton = btnCancel;
				if (dlg.ShowDialog() != DialogResult.OK || txtUserId.Text.Length == 0)
					return false;
				userId = txtUserId.Text;
				password = txtPassword.Text;
				return true;
			}
		}

		public static void ChangePassword(string userId, string password)
		{
			// The stand-in keeps no passwords, so there is nothing to change.
		}
	}
}

namespace LZ
{
	public static class SkinHelper
	{
		public static bool AllowSkin
		{
			get { return false; }
		}

		public static string SkinFile
		{
			get { return ""; }
		}
	}
}
