/*
 * Static front end for logging. Log passes a debug-line toggle, an optional Socket and an optional
 * RichTextBox to one shared LoggerEventHandler, and reads file names back from it. That handler
 * holds a message queue and a worker thread. LoggerMessage carries one entry's level, component,
 * text, timestamp, color and flags. The shorter AddLine overloads set the level to Ok.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.Remoting;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;

namespace Base {
	public partial class Log {
		// Class Variables
		static private LoggerEventHandler _loggerEventHandler;
		static private bool _debugEnable = false;

		/// <summary>
		/// Every static member here uses _loggerEventHandler directly, so each one throws
		/// NullReferenceException until that field is assigned.
		/// </summary>
		static public string Filename {
			get { return _loggerEventHandler.Filename; }
		}

		// Show debug line
		static public bool IsShowDebugLine {
			set { _loggerEventHandler.IsShowDebugLine = value; }
		}

		static public string DebugFilename {
			get { return _loggerEventHandler.DebugFilename; }
		}

		// Send debug line via Socket
		static public Socket Socket {
			set { _loggerEventHandler.Socket = value; }
		}

		static public RichTextBox TextBox {
			set { _loggerEventHandler.TextBox = value; }
		}

		static public void AddLine(string Component, string Message) {
			AddLine(Component, Message, Define.ErrorType.Ok);
		}

		static public void AddLine(string Component, string Message, Color Color) {
			AddLine(Component, Message, Define.ErrorType.Ok, Color);
		}

		static public void Shutdown() {
			_loggerEventHandler.Shutdown();
		}
	}

	internal partial class LoggerEventHandler {
		private bool _runThread = false;
		private Queue _queue = new Queue();
		private Thread _thread = null;
		private string _filename;
		private string _debugFilename;
		private Socket _socket = null;
		private RichTextBox _textBox = null;
		private bool _isShowDebugLine;

		// 是否显示调试行
		internal bool IsShowDebugLine {
			get { return _isShowDebugLine; }
			set { _isShowDebugLine = value; }
		}

		internal string Filename {
			get { return _filename; }
		}

		internal string DebugFilename {
			get { return _debugFilename; }
		}

		/// <summary>
		/// Set-only, like TextBox: the socket and text box can be given to the handler but not read
		/// back through these properties.
		/// </summary>
		internal Socket Socket {
			set { _socket = value; }
		}

		internal RichTextBox TextBox {
			set { _textBox = value; }
		}
	}

	/// <summary>
	/// Each field has only a getter, so code outside this class cannot change an entry through
	/// these properties.
	/// </summary>
	internal class LoggerMessage {
		private Define.ErrorType _errorType;
		private string _component;
		private string _message;
		private DateTime _time;
		private bool _isLocal;
		private bool _isDebug;
		private bool _isRawLine;
		private Color _color;

		internal string Message {
			get { return _message; }
		}

		internal string Component {
			get { return _component; }
		}

		internal DateTime Time {
			get { return _time; }
		}

		internal Define.ErrorType ErrorType {
			get { return _errorType; }
		}

		internal bool IsLocal {
			get { return _isLocal; }
		}

		internal bool IsDebug {
			get { return _isDebug; }
		}

		internal bool IsRawLine {
			get { return _isRawLine; }
		}

		internal Color Color {
			get { return _color; }
		}
	}
}
