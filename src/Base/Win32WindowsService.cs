/*
 * Reads the AllowSkin and SkinFile static properties by reflection from a type in the assembly
 * that AssemblyHelper loads. InfoCommand shows the about form as a modal dialog.
 */
using ICSharpCode.Core;
using System;
using System.Windows.Forms;
namespace Base
{
    internal class SkinHelper
    {
        static System.Reflection.Assembly rightAss;
        static System.Type skinType = null;
        static SkinHelper()
        {
            rightAss = AssemblyHelper.rightAss;
            if (null == skinType)
            {
                skinType = rightAss.GetType("LZ.SkinHelper", false, false);
            }
        }
        public static bool AllowSkin
        {
            get
            {
                return (bool)skinType.GetProperty("AllowSkin").GetValue(null, null);
            }
        }
        public static string SkinFile
        {
            get
            {
                return (string)skinType.GetProperty("SkinFile").GetValue(null, null);
            }
        }
    }
    public class InfoCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // A form shown with ShowDialog is not disposed on close, so the using block disposes
            // it after the dialog returns.
            using (frmAbout fa = new frmAbout())
            {
                // If Owner is not an IWin32Window, the cast yields null and the dialog opens
                // without an owner window.
                fa.ShowDialog(this.Owner as IWin32Window);
            }
        }
    }
}
