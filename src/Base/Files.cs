/*
 * Static helper that reports whether a file exists at a path.
 */
using System.Timers;
using System.IO;

namespace Base {
	public class Files {

		public static bool Exist(string Filename_str) {
			return File.Exists(Filename_str);
		}
	}
}
