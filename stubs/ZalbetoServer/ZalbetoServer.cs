// Stand-in for the engine server that wellavio.Net talks to (outside code, not served).
// It reads UTF-16LE text up to "@ascmend" and answers each
// <Engine><EngName>N</EngName><Input>I</Input></Engine> with <Result>I</Result>@ascmend,
// keeping the connection open for further requests until the client closes it.
// Start: mono ZalbetoServer.exe [port]   (default 6678, on 127.0.0.1)
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ZalbetoServer
{
	public class EngineServer
	{
		public const string EndFlag = "@ascmend";
		private TcpListener m_listener;

		public EngineServer(int port)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
		}

		/// <summary>
		/// The port listened on, also when 0 asked the system for a free one.
		/// </summary>
		public int Port
		{
			get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
		}

		public void Start()
		{
			m_listener.Start();
			Thread accept = new Thread(Accept);
			accept.IsBackground = true;
			accept.Start();
		}

		private void Accept()
		{
			while (true)
			{
				TcpClient client = m_listener.AcceptTcpClient();
				Thread serve = new Thread(delegate () { Serve(client); });
				serve.IsBackground = true;
				serve.Start();
			}
		}

		private static void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				Decoder decoder = Encoding.Unicode.GetDecoder();
				StringBuilder text = new StringBuilder();
				byte[] buffer = new byte[65536];
				char[] chars = new char[buffer.Length];
				int n;
				while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					text.Append(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
					int end;
					while ((end = text.ToString().IndexOf(EndFlag, StringComparison.Ordinal)) >= 0)
					{
						string request = text.ToString(0, end);
						text.Remove(0, end + EndFlag.Length);
						byte[] reply = Encoding.Unicode.GetBytes(Answer(request));
						stream.Write(reply, 0, reply.Length);
					}
				}
			}
		}

		/// <summary>
		/// Echoes the request's Input as the engine's Result; anything but an Engine element or one
		/// with no engine name is an error.
		/// </summary>
		private static string Answer(string request)
		{
			string name = request.StartsWith("<Engine>", StringComparison.Ordinal) ? Between(request, "<EngName>", "</EngName>") : null;
			if (string.IsNullOrEmpty(name))
				return "ZalbetoServer Error: no engine request" + EndFlag;
			return "<Result>" + Between(request, "<Input>", "</Input>") + "</Result>" + EndFlag;
		}

		private static string Between(string text, string open, string close)
		{
			int begin = text.IndexOf(open, StringComparison.Ordinal);
			int end = text.LastIndexOf(close, StringComparison.Ordinal);
			if (begin < 0 || end < begin + open.Length)
				return null;
			return text.Substring(begin + open.Length, end - begin - open.Length);
		}

		public static void Main(string[] args)
		{
			EngineServer server = new EngineServer(args.Length > 0 ? int.Parse(args[0]) : 6678);
			server.Start();
			Console.WriteLine("ZalbetoServer listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
