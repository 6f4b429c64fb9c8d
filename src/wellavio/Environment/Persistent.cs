/*
 * Stores one string per key as a small binary file in the data directory and reads it back. Save
 * writes a fixed header, a tag byte and the string, and Load skips the header and reads according
 * to the tag, so both must keep the same layout.
 */
using System;
using System.Text;
using System.IO;
namespace wellavio.Environment
{
    public class Persistent
    {
        public Persistent()
        {
                        
        }
        /// <summary>
        /// Builds data path + the sender's text up to its first comma + "." + vfileName +
        /// ".zalbeto"; with a null sender that prefix is left out.
        /// </summary>
        private static string getLocalfilename(object sender, string vfileName) 
    {
        string result=Path.getDataPath();
        if(sender !=null)
        {
            string sname = sender.ToString();
            if(sname.IndexOf(",")>0)
                sname=sname.Substring(0,sname.IndexOf(","));
            result=result+sname+".";
        }

        result=result+vfileName+".zalbeto";
        return result;
    }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender">表示对象</param>
        /// <param name="vfileName">文件名</param>
        /// <param name="saveData">保存数据内容</param>
        /// <returns>是否保存成功</returns>
    public static bool Save(object sender, string vfileName, string saveData) 
    {
        string fname=getLocalfilename(sender, vfileName);
        Stream stream = null;
try{

            stream = System.IO.File.Open(fname,FileMode.OpenOrCreate);
            BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
            // Header of one byte and four Int32 values, 17 bytes in all, which Load skips.
            writer.Write((byte)0);
            writer.Write(1);
            writer.Write(-1);
            writer.Write(1);
            writer.Write(0);
            // Tag 10 marks a null string; tag 6 is followed by an Int32 and the string with its
            // length prefix.
            if(saveData==null)
                writer.Write((byte)10);
            else
            {
                writer.Write((byte)6);
                writer.Write(1);
                writer.Write(saveData);
            }
            writer.Write((byte)11);
            writer.Close();
            return true;
        }
        catch
        {
            // A failed write closes the file too, so it is not left locked.
            if (stream != null)
                stream.Close();
            return false;
        }
    }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="sender">表示对象</param>
        /// <param name="vfileName">读文件名</param>
        /// <returns>读取对象</returns>
    public static string Load(object sender, string vfileName) 
    {
        string fname=getLocalfilename(sender, vfileName);
        try{
            Stream stream = System.IO.File.Open(fname,FileMode.Open,FileAccess.Read);
            BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
            string returnstring = null;
            try
            {
                // Skips the 17-byte header that Save writes (1 + 4 × 4).
                reader.ReadBytes(17);
                byte record = reader.ReadByte();
                // Tag 6 yields the string, tag 10 yields null and any other tag throws, which the
                // outer catch turns into an empty string.
                if(record==6)
                {
                    reader.ReadInt32();
                    returnstring = reader.ReadString();
                }
                else if(record!=10)
                    throw new InvalidDataException();
            }
            finally
            {
                stream.Close();
            }
            return returnstring;
        }
        catch 
        {
            // A missing file or bad data gives an empty string, unlike a saved null, which gives
            // null.
            return "";
        }
    }
    }

}
