/*
 * Wraps a configuration file whose values are handled as strings, with typed accessors that
 * convert to and from int, uint and double. IsNetworkConfig tells a network-format file apart by
 * an 8-byte marker at its start. ReloadConfigFile simply runs Parse again.
 */
using System;
using System.IO;

namespace Base {
	public partial class Config {
		private string m_strFilename;
		private string m_strNetworkCode;

		public string Filename {
			get { return this.m_strFilename; }
		}

		public bool IsNetworkConfig {
			get {
				try {
					byte[] bytesRead = new byte[8];
					if(File.Exists(this.Filename) == false)
						return false;
					FileStream objFileStream = new FileStream(this.Filename, FileMode.Open, FileAccess.Read);
					BinaryReader objReader = new BinaryReader(objFileStream);
					// Reads the first 8 bytes to match the 8-character Define.ConfigNetworkStream.
					// A missing file, a shorter read or any exception makes the property false.
					bytesRead = objReader.ReadBytes(8);
					string strData = System.Text.Encoding.Default.GetString(bytesRead);
					objReader.Close();
					objFileStream.Close();
					if(strData == Define.ConfigNetworkStream)
						return true;
					else
						return false;
				} catch {
					return false;
				}
			}
		}

		public int GetIntValue(string Key_str) {
			// Convert.ToInt32 throws on text that is not numeric or is out of range, such as
			// "3000000000".
			return Convert.ToInt32(this.GetStringValue(Key_str));
		}

		public void SetIntValue(string Key_str, int Value_int) {
			this.SetStringValue(Key_str, Value_int.ToString());
		}

		public uint GetUIntValue(string Key_str) {
			return Convert.ToUInt32(this.GetStringValue(Key_str));
		}

		public double GetDoubleValue(string Key_str) {
			return Convert.ToDouble(this.GetStringValue(Key_str));
		}

		public void SetUIntValue(string Key_str, uint Value_uint) {
			this.SetStringValue(Key_str, Value_uint.ToString());
		}

		public void SetDoubleValue(string Key_str, double Value_dbl) {
			this.SetStringValue(Key_str, Value_dbl.ToString());
		}
		/// ReloadConfigFile
		/// <summary>Reload Config file</summary>
		public void ReloadConfigFile() {
			this.Parse();
		}
	}
}
