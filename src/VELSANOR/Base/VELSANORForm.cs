/*
 * Base form that opens centered, has no maximize box and handles shortcuts at form level: F11
 * toggles maximized and normal, Alt+Q closes.
 */
using System.Windows.Forms;

namespace VELSANOR.Base
{
	/// <summary>
	/// Win窗体的扩展
	/// </summary>
	public class VELSANORForm : System.Windows.Forms.Form
	{
		public VELSANORForm()
		{
			// Lets the form see key presses before the focused control.
			KeyPreview = true;
			StartPosition= FormStartPosition.CenterScreen;
			//窗体不能放大
			MaximizeBox = false;
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp (e);

			switch(e.KeyCode)
			{
				//// F11 是全屏切换
				case Keys.F11:
					if(WindowState == FormWindowState.Normal)
						WindowState = FormWindowState.Maximized;
					else
						WindowState = FormWindowState.Normal;
				break;

				case Keys.Q:
					//ALT  + Q 退出系统
					if(e.Modifiers == Keys.Alt )
						Close();
				break;

			}//switch
		}
	}//VELSANORForm
}
