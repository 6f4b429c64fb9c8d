using System;
using System.IO;
using System.Net;
using System.Text;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace wellavio.Net
{
	/// <summary>
	/// Wraps a socket with one reusable receive buffer; each Read returns whatever a single Receive
	/// delivered, not a full message.
	/// </summary>
	class BufferedReader{
		private Socket s;
		private byte[] buffer = new byte[4096*1024-128];
		private int buffEnd = 0;

		[DllImport("DEBUGCLIENT.dll",EntryPoint="send_msg")]
		public static extern int send_msg (string msg);

		public BufferedReader(Socket s){
			this.s=s;
		}

		private bool Fill(){
			// Receive blocks until some data arrives; 0 means the peer closed its side.
			buffEnd=s.Receive(buffer);
			send_msg("\t\t\t\t\t\t\t\t\tsocket.Receive"+buffEnd);
			return buffEnd>0;
		}

		/// <summary>
		/// The caller's array must be at least as long as the bytes received, or Array.Copy throws.
		/// </summary>
		public int Read(byte[] buffer){
			if(Fill()){
				Array.Copy(this.buffer,buffer,buffEnd);
				return buffEnd;
			}
			return 0;
		}

	}

	/// <summary>
	/// 网络连接类
	/// </summary>
	public class Connection{
		//输入数据缓冲区
		private BufferedReader reader;
		
		private Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

		[DllImport("DEBUGCLIENT.dll",EntryPoint="send_msg")]
		public static extern int send_msg (string msg);
		//构造函数
		public Connection(IPEndPoint server){
			send_msg("Socket Connecting"+server.ToString());
			try { sock.Connect(server); } catch { sock.Close(); throw; }
			send_msg("Socket Connected");
			reader=new BufferedReader(sock);
		}

		//发送所有的数据
		private void SendAll(byte[] data){
			int posi=0;
			while(posi<data.Length){
				posi+=sock.Send(data,posi,data.Length-posi,SocketFlags.None);
			}
		}

		//发送数据块
		public void Send(byte[] data){
			if(data!=null){
				SendAll(data);
			}
		}

		/// <summary>
		/// Reads until the accumulated text ends with the end marker. One UTF-16 decoder serves the
		/// whole reply, so a chunk ending on an odd byte keeps that byte for the next chunk.
		/// </summary>
		private byte[] RecvBlock(){
			string flag="@ascmend";
			int len;
			StringBuilder _sb=new StringBuilder();
			bool readOK=false;
			Decoder decoder=Encoding.Unicode.GetDecoder();

			while(readOK==false){
				//receive
				byte[] retBuff = new byte[4096*1024-128];
				//read
				len=reader.Read(retBuff);
				// A closed stream before the marker arrives is reported as a format error.
				if(len==0)
					throw new FormatException("流已经到达结尾，但是无法读取足够的数据");
				char[] chars=new char[len];
				string string_block=new string(chars,0,decoder.GetChars(retBuff,0,len,chars,0));
				_sb.Append(string_block);
				// The marker is only checked at the very end of the text, so a reply with data
				// after the marker keeps reading.
				if(_sb.Length>=flag.Length){
					string check=_sb.ToString(_sb.Length-flag.Length,flag.Length);
					if(check.Equals(flag))readOK=true;
				}
			}
			// The reply is re-encoded as UTF-16 bytes, marker included; callers strip it.
			return Encoding.Unicode.GetBytes(_sb.ToString());
		}

		//接收一个数据块
		public byte[] Recv(){
			return RecvBlock();
		} 

		//关闭连接
		public void Close(){
			send_msg("Socket Close");
			try { sock.Shutdown(SocketShutdown.Both); } finally { sock.Close(); }
		}
	};

	/// <summary>
	/// 异常定义
	/// </summary>
	public class ZalbetoConnectionException:Exception{
		public ZalbetoConnectionException():base("发生错误"){}
	}

	/// <summary>
	/// 连接对象
	/// </summary>
	public class ZalbetoConnection
	{
		private Connection conn;
		private string endflag="@ascmend";
		/// <summary>
		/// 建立连接
		/// </summary>
		/// <param name="server">服务器IP / 上位机域名</param>
		/// <param name="port">端口</param>
		public ZalbetoConnection(string server,int port)
		{
			// Takes the first resolved address only; Dns.Resolve is the older API kept for host
			// names or dotted IPs.
			IPAddress ipHost=Dns.Resolve(server).AddressList[0];
			IPEndPoint ep=new IPEndPoint(ipHost,port);
			conn=new Connection(ep);
		}

		/// <summary>
		/// 调用Engine
		/// </summary>
		public void Call(string method,string param)
		{
			// Method and param are inserted unescaped, so param is expected to be ready-made XML.
			string EngineString=
				"<Engine>"+
				"<EngName>"+method+"</EngName>"+
				"<Input>"+param+"</Input>"+
				"</Engine>"+endflag;
			if(EngineString!=null)
			{
				MemoryStream stream=new MemoryStream();
				// UTF-16 without a byte-order mark, as the short connection sends it.
				StreamWriter writer=new StreamWriter(stream,new UnicodeEncoding(false,false));
				writer.Write(EngineString);
				writer.Flush();
				// ToArray returns only the written bytes.
				conn.Send(stream.ToArray());
			}
		}

		public byte[] Recv()
		{
			return conn.Recv();
		}

		public void Close(){
			conn.Close();
		}
	}
}
