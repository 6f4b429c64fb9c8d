using System;
using System.Reflection;
using System.Windows.Forms;

namespace Base
{
	/// <summary>
	/// 关于对话框
	/// </summary>
	public class frmAbout : Form
	{
		public frmAbout()
		{
			Assembly ass = typeof(frmAbout).Assembly;
			Label lblProduct = new Label();
			Button btnClose = new Button();
			Text = "关于";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(280, 90);
			lblProduct.Name = "lblProduct";
			lblProduct.SetBounds(10, 10, 260, 40);
			// Needs an AssemblyProductAttribute on the assembly; without one the cast gives null
			// and reading Product throws.
			lblProduct.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(ass, typeof(AssemblyProductAttribute))).Product
				+ "\n版本 " + ass.GetName().Version;
			btnClose.Name = "btnClose";
			btnClose.Text = "关闭";
			btnClose.SetBounds(195, 58, 75, 23);
			btnClose.DialogResult = DialogResult.OK;
			Controls.Add(lblProduct);
			Controls.Add(btnClose);
			AcceptButton = btnClose;
			CancelButton = btnClose;
		}
	}
}
