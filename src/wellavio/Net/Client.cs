/*
 * Runs a named engine on a remote server by sending
 * <Engine><EngName>…</EngName><Input>…</Input></Engine> plus an end marker over TCP and returning
 * the reply text. myClient picks a mode from the server name: a fixed set of names uses one
 * process-wide long connection, and any other name uses service.run, which opens a socket per
 * call. RunEngine serialises every call with a static mutex and checks the reply for a server
 * error. The static Server and Port must be set before the constructor without arguments runs.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace wellavio.Net
{
	internal class myClient{
		/// <summary>
		/// Static, so calls from all instances and threads in the process run one at a time.
		/// </summary>
		private static Mutex mut=new Mutex(false);
		
		public static string Server="";
		/// <summary>
		/// Defaults read by the constructor without arguments; Service.run sets both before each
		/// call.
		/// </summary>
		public static int Port = 6678;

		[DllImport("DEBUGCLIENT.dll",EntryPoint="send_msg")]
		public static extern int send_msg (string msg);

		/// <summary>
		/// Marker that ends each request and reply; RunEngine removes it from the result.
		/// </summary>
		private string endflag="@ascmend";
		public string debug="";
		private delegate string RunMethod(string EngName,string Param);

		//定义长连接和短连接定义
		private RunMethod run;
		/// <summary>
		/// Shared by every instance: the first long-mode client opens it and later ones reuse it
		/// until Close.
		/// </summary>
		private static ZalbetoConnection conn = null;

		/// <summary>
		/// Compares the static Server against a fixed list; a match selects the shared long
		/// connection, otherwise the target is copied into service's static fields.
		/// </summary>
		public myClient()
		{
			//判断使用的方式
			if(Server.Equals("10.135.33.50x") ||//测试平台2
				Server.Equals("10.135.33.49x") ||//测试平台
				Server.Equals("10.25.31.221") ||
				Server.Equals("10.25.30.241") ||//MES
				Server.Equals("203.0.113.10") ||
				Server.Equals("203.0.113.11") ||
				Server.Equals("10.135.33.56")//生产上机台上位机
				)
			{	//长连接和短连接方式使用
				// Created once and kept until Close; a broken connection stays in place and later
				// calls fail on it.
				if(conn == null)
					conn = new ZalbetoConnection(Server,Port);
                run=new RunMethod(runLong);
			}
			else
			{
				service.Server = Server;
				service.Port = Port;
				run=new RunMethod(service.run);
			}
		}

		/// <summary>
		/// The server and port arguments choose the mode and the target, as the static ones do for
		/// the constructor without arguments.
		/// </summary>
		public myClient(string server,string port)
		{
			//判断使用的方式
			if(server.Equals("10.135.33.50x") ||
				server.Equals("10.135.33.49x") ||
				server.Equals("10.135.33.56") ||
				server.Equals("10.25.31.221") ||
				server.Equals("10.25.30.241") )
			{	//长连接方式使用
				if(conn == null)
					conn = new ZalbetoConnection(server,Int32.Parse(port));
				run=new RunMethod(runLong);
			}
			else
			{	//短连接方式使用
				service.Server = server;
				// Int32.Parse throws FormatException if port is not a number.
				service.Port = Int32.Parse(port);
				run=new RunMethod(service.run);
			}
		}
		public string RunEngine(string EngName,string Input)
		{
			string _result = "";
			// Held across the whole request and reply, so replies on the shared connection cannot
			// interleave.
			mut.WaitOne();
			try
			{
				_result=run(EngName,Input);
			}
			catch(Exception exp)
			{
				throw exp;
			}
			finally
			{
				mut.ReleaseMutex();
			}
			// A null reply becomes an empty string; a reply containing "ZalbetoServer Error:" is
			// raised as an exception with the reply as its message.
			if (_result==null)
				return "";
			else
			{
				//判断是否有异常
				if (_result.IndexOf("ZalbetoServer Error:")>=0)
					throw new Exception(_result);
				// Repairs a reply where zalbeto_ok follows an empty Result element, then removes the
				// end marker.
				return _result.Replace("<Result></Result>zalbeto_ok","<Result>zalbeto_ok</Result>").Replace(endflag,"");
			}
		}

		/// <summary>
		/// 以短连接（tcp）方式运行Engine
		/// </summary>
		/// <param name="EngName"></param>
		/// <param name="Param"></param>
		/// <returns></returns>
		private string runShort(string EngName,string Param)
		{
			send_msg(Server+":"+Port+" S= "+EngName+" : "+Param);
			debug="";

			TcpClient tcpc=new TcpClient(Server,Port);
			tcpc.ReceiveTimeout=300000;
			NetworkStream tcps=tcpc.GetStream();
			try
			{
				StreamReader reader=new StreamReader(tcps,Encoding.Unicode);
				StreamWriter writer=new StreamWriter(tcps,Encoding.Unicode);
				string content = "<Engine><EngName>"+EngName+"</EngName><Input>"+Param+"</Input></Engine>"+endflag;
				writer.Write(content);
				writer.Flush();
				return reader.ReadToEnd();
			}
			catch(Exception exp)
			{
				// 对网络进行异常处理目前对所有类型的异常进行不用的分支处理
				throw exp;
			}
			finally
			{
				tcps.Close();
				tcpc.Close();
				tcpc=null;
			}
		}

		/// <summary>
		/// 以长连接(socket)方式运行Engine
		/// </summary>
		/// <param name="EngName"></param>
		/// <param name="Param"></param>
		/// <returns></returns>
		private string runLong(string EngName,string Param)
		{
			try
			{
				DateTime startTime=DateTime.Now;
				send_msg(DateTime.Now.ToLongTimeString()+" : "+Server+" : "+Port+" L= "+EngName+" : "+Param);
				string result = "";
				
				// Sends the request on the shared connection and blocks until a reply ending in
				// the end marker has arrived; the elapsed seconds are logged afterwards.
				conn.Call(EngName,Param);
				result = Encoding.Unicode.GetString(conn.Recv());
				TimeSpan span = DateTime.Now-startTime;
				send_msg("\t"+span.TotalSeconds+" : "+EngName+" : ok!");
				return result;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}
	
		public void Close()
		{
			// Clearing the static connection makes the next long-mode constructor open a new one.
			if(conn != null)
			{
				conn.Close();
				conn = null;
			}
		}

	}


	internal class service{
		public static string Server;
		public static int Port;

		[DllImport("DEBUGCLIENT.dll",EntryPoint="send_msg")]
		public static extern int send_msg (string msg);

		private static void Debug(string debugString)
		{	
			send_msg(""+debugString);
		}

		/// <summary>
		/// Opens a new TCP connection for each call, with 10-second send and receive timeouts, and
		/// reads until the text ends with the end marker.
		/// </summary>
		public static string run(string EngName,string Param)
		{
			try
			{
				string endflag="@ascmend";
				TcpClient tcpc=new TcpClient(Server,Port);
				tcpc.ReceiveTimeout=10000;
				tcpc.SendTimeout=10000;
				tcpc.SendBufferSize=655360;
				// A 409,600-byte read buffer; the char buffer has the same length, more than a
				// UTF-16 decode of one read can produce.
				Byte[] buff = new Byte[4 *1024 *100];
				StringBuilder sb = new StringBuilder();
				// One decoder for the whole reply keeps a character that two reads split.
				Decoder decoder = Encoding.Unicode.GetDecoder();
				char[] chars = new char[buff.Length];
		
				DateTime startTime=DateTime.Now;
				try
				{	
					bool readOK=false;
					string reading="";
					NetworkStream tcps=tcpc.GetStream();
					if(tcps.CanWrite)
					{
						string EngString="<Engine><EngName>"+EngName+"</EngName><Input>"+Param+"</Input></Engine>"+endflag;
						
						Debug(startTime.ToLongTimeString()+": "+Server+": : "+EngName+" : "+Param);

						Byte[] byteString=Encoding.Unicode.GetBytes(EngString);
						tcps.Write(byteString,0,byteString.Length);
						// Each failed or empty read counts; the 31st failure rethrows, so a closed
						// connection is read 31 times before the call fails.
						int failures=0;
						int numBytesRead=0;
						while(!readOK)
						{
							try
							{
								numBytesRead = tcps.Read(buff,0,buff.Length);

								if(numBytesRead==0)
									throw new Exception("服务断已断开连接！");
								reading=new string(chars,0,decoder.GetChars(buff,0,numBytesRead,chars,0));
								sb.Append(reading);
								// Done only when the accumulated text ends with the marker, so a
								// marker split across reads is still found.
								if(sb.Length>=endflag.Length)
								{
									string check=sb.ToString(sb.Length-endflag.Length,endflag.Length);
									if(check.Equals(endflag))
										readOK=true;
								}
							}
							catch(Exception exp)
							{
								failures++;
								numBytesRead=0;
								if(failures>30)
									throw exp;
							}
						}
					}
					buff=null;
					tcpc.Close();
					tcpc=null;
					string _result = sb.ToString();
					//判断是否有异常
					if (_result.IndexOf("ZalbetoServer Error:")>=0)
						throw new Exception(_result);
					// A reply must begin with "<" or contain "@zalbeto ok;"; anything else is
					// raised as an error.
					if(_result.Substring(0,1).Equals("<")==false && _result.IndexOf("@zalbeto ok;")<0)
						throw new Exception(_result);
					TimeSpan span = DateTime.Now-startTime;
					Debug("\t"+span.TotalSeconds+" : "+EngName+" : ok!");

					return _result.Replace(endflag,"");
				}
				catch(Exception exp)
				{
					if(tcpc!=null)
					{
						buff=null;
						tcpc.Close();
						tcpc=null;
					}
					// 对网络进行异常处理目前对所有类型的异常进行不用的分支处理
					throw exp;
				}
			}
			catch(Exception exp)
			{
				// Every failure, the checks above included, leaves as a plain Exception whose
				// message is "TcpClient" plus the original message.
				throw new Exception("TcpClient"+exp.Message);
			}
		}
	}

}
