/*
 * Holds shared constants: the levels attached to log entries and the marker that identifies a
 * network configuration file. It also has the separator for string arrays stored in one config
 * value and the format strings for log lines, timestamps and file names.
 */
using System.Net.Sockets;

namespace Base {
	public class Define {
		public enum ErrorType {
			Ok,
			Error,
			Warning
		}

		public static readonly string ConfigNetworkStream = "7XNetCfg";

		// The following char is used to split a string array
		public static readonly char ConfigStringArraySeparator = '\n';

		public static readonly string LogLineFormat = "{0} [{1}] {2}";
		public static readonly string LogDebugLineFormat = "{0} [{1}] ({2}) {3}";
		public static readonly string LogTimeFormat = "d/M/yyyy H:m:s";
		public static readonly string LogDebug = "DEBUG";
		/// <summary>
		/// "-" and "1" are not date specifiers, so they are copied literally. A day becomes eight
		/// digits followed by "-1".
		/// </summary>
		public static readonly string LogFileNameFormat = "yyyyMMdd-1";
		public static readonly string LogDebugFileNameFormat = "yyyyMMdd-1-Debug";
		public static readonly string ReportFileNameFormat = "yyyyMMdd-1-Report";

		public static readonly string NetworkCommunicationCode99 = "99";
		public static readonly string NetworkCommunicationCode98 = "98";
	}
}
