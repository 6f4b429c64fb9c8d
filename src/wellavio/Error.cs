/*
 * Shows an error text in a message box after trimming it.
 */
using System;
using System.Windows.Forms;

namespace wellavio
{
    public class error
    {
        public error()
        {
        }

        /// <summary>
        /// Removes the XML declaration, then if "at zalbeto." occurs past the start, cuts the text
        /// there and drops "System.Exception".
        /// </summary>
        public static void show(string ErrString)
        {
            ErrString = ErrString.Replace("<?xml version=\"1.0\" encoding=\"GB2312\"?>","");
            string _err= ErrString;
            int _Pos = _err.IndexOf("at zalbeto.");
            if (_Pos>0)
                _err=_err.Substring(0,_Pos).Replace("System.Exception","");
            MessageBox.Show("错误信息:\n" + _err);
        }
        public static void show(Exception Err)
        {
            show(Err.Message);
        }

    }
}
