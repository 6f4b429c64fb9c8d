/*
 * Builds numbered file names in the temp directory from a shared counter.
 */
using System;

namespace wellavio.Environment
{
    public abstract class File    
    {
        private static int i=0;
        public static string GetFileName(string ExtName)
        {
            i+=1;
            string _FileName =  "000000"+ i;
            // Keeps the last four digits, so i=7 gives File0007.
            _FileName = _FileName.Substring(_FileName.Length-4, 4);
            return Path.getTempPath()+"File"+ _FileName + "."+ExtName; 
        }
    }
}
