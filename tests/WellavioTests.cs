/*
 * Exercises the wellavio client library with xUnit. Service and ZalbetoConnection talk either to a
 * freshly started ZalbetoServer or to a raw loopback listener that splits a UTF-16 reply
 * mid-character. HttpService talks to a one-shot HttpListener, while Persistent, File, error,
 * Audio and UserInfoClass are checked directly. The Service tests write the static Service.Server
 * and Service.Port before each call, so those settings are shared state. Each helper binds or
 * probes a free port and returns it, so no test depends on a fixed port.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.Text;
using System.Threading;
using wellavio;
using wellavio.Environment;
using wellavio.Net;
using Xunit;

public class WellavioTests
{
	/// <summary>
	/// Port 0 lets the engine server pick a free port, which callers read back through Port after
	/// Start.
	/// </summary>
	static ZalbetoServer.EngineServer StartServer()
	{
		ZalbetoServer.EngineServer server = new ZalbetoServer.EngineServer(0);
		server.Start();
		return server;
	}

	/// <summary>
	/// Answers one request with reply, sent in two writes split after byte 9, inside a character.
	/// </summary>
	static int ReplySplit(string reply)
	{
		System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// A background thread cannot keep the test process alive if no client ever connects.
		new Thread(delegate ()
		{
			using (System.Net.Sockets.TcpClient client = listener.AcceptTcpClient())
			{
				System.Net.Sockets.NetworkStream stream = client.GetStream();
				// The request is read once and ignored; only the reply matters here.
				stream.Read(new byte[65536], 0, 65536);
				byte[] bytes = Encoding.Unicode.GetBytes(reply);
				// Encoding.Unicode uses two bytes per character, so a 9-byte first write ends
				// halfway through the fifth character (4.5 characters). The reader must join
				// partial writes before decoding.
				stream.Write(bytes, 0, 9);
				// The pause makes it likely that the two halves arrive as separate reads.
				Thread.Sleep(200);
				stream.Write(bytes, 9, bytes.Length - 9);
				Thread.Sleep(200);
			}
			listener.Stop();
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	[Fact]
	public void ServiceRunCallsTheEngineOnServiceServerAndPort()
	{
		Service.Server = "127.0.0.1";
		Service.Port = StartServer().Port;

		Assert.Equal("<Result><a>1</a></Result>", Service.run("Echo", "<a>1</a>"));
		// The split reply ends in the @ascmend marker, and the expected result shows that run
		// strips it after reassembling the Chinese text.
		Service.Port = ReplySplit("<Result>中文</Result>@ascmend");
		Assert.Equal("<Result>中文</Result>", Service.run("Echo", "x"));
	}

	[Fact]
	public void ServerErrorReplyRaisesAnException()
	{
		Service.Server = "127.0.0.1";
		Service.Port = StartServer().Port;

		// An empty method name makes the server answer with an error, which run turns into an
		// Exception carrying the server error prefix.
		Exception e = Assert.Throws<Exception>(() => Service.run("", "x"));
		Assert.Contains("ZalbetoServer Error:", e.Message);
	}

	[Fact]
	public void LongConnectionCarriesTwoCallsInTurn()
	{
		ZalbetoConnection conn = new ZalbetoConnection("127.0.0.1", StartServer().Port);
		try
		{
			conn.Call("First", "1");
			// Unlike Service.run, Recv returns the raw UTF-16 bytes with the @ascmend terminator
			// still attached.
			Assert.Equal("<Result>1</Result>@ascmend", Encoding.Unicode.GetString(conn.Recv()));
			conn.Call("Second", "2");
			Assert.Equal("<Result>2</Result>@ascmend", Encoding.Unicode.GetString(conn.Recv()));
		}
		finally
		{
			conn.Close();
		}
		ZalbetoConnection split = new ZalbetoConnection("127.0.0.1", ReplySplit("<Result>中文</Result>@ascmend"));
		split.Call("Split", "");
		Assert.Equal("<Result>中文</Result>@ascmend", Encoding.Unicode.GetString(split.Recv()));
		split.Close();
		// The 16-byte reply consists only of the terminator, and the split at byte 9 falls inside
		// it.
		ZalbetoConnection marker = new ZalbetoConnection("127.0.0.1", ReplySplit("@ascmend"));
		marker.Call("Marker", "");
		Assert.Equal("@ascmend", Encoding.Unicode.GetString(marker.Recv()));
		marker.Close();
	}

	[Fact]
	public void OpenDataSetReadsRowsFromTheConfiguredConnection()
	{
		// Uses the connection configured as BaseTest. generate_series is a PostgreSQL function, so
		// that connection must reach PostgreSQL.
		DataSet ds = Service.OpenDataSet("select n from generate_series(1, 3) as n order by n", "BaseTest");

		Assert.Equal(3, ds.Tables[0].Rows.Count);
		Assert.Equal(3, Convert.ToInt32(ds.Tables[0].Rows[2]["n"]));
	}

	static string Serve(Func<HttpListenerRequest, string> answer, Func<string, string> call)
	{
		// The port is bound only to learn a free number and then released, because the
		// HttpListener prefix needs an explicit port.
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		// The thread answers exactly one request, so each Serve call supports a single HTTP
		// exchange.
		Thread t = new Thread(delegate ()
		{
			HttpListenerContext ctx = listener.GetContext();
			byte[] body = Encoding.UTF8.GetBytes(answer(ctx.Request));
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		});
		t.Start();
		try
		{
			return call("http://127.0.0.1:" + port + "/data");
		}
		finally
		{
			// The timeout keeps a failed call from hanging the test.
			t.Join(5000);
			listener.Close();
		}
	}

	[Fact]
	public void HttpGetReturnsTheBody()
	{
		string result = Serve(r => r.HttpMethod + " 数据", url => new HttpService().getData(url));

		Assert.Equal("GET 数据", result);
		Assert.Equal("GET 数据", Serve(r => r.HttpMethod + " 数据", url => new HttpService().getData(url, HttpService.HTTP_METHOD_GET, new Hashtable())));
	}

	[Fact]
	public void HttpPostSendsTheParametersAsAForm()
	{
		Hashtable p = new Hashtable();
		p["user"] = "zhang&li=1+2%";
		string result = Serve(r => r.HttpMethod + " " + r.ContentType + " " + new System.IO.StreamReader(r.InputStream).ReadToEnd(),
			url => new HttpService().getData(url, p));

		// The expected body shows each reserved character escaped: & as %26, = as %3D, + as %2B
		// and % as %25.
		Assert.Equal("POST application/x-www-form-urlencoded;charset=UTF-8 user=zhang%26li%3D1%2B2%25", result);
	}

	[Fact]
	public void PersistentSavesAndLoadsUnderTheDataFolder()
	{
		Assert.True(Persistent.Save(this, "round", "值 1"));

		// The file name is the owner's class name, then the key, then .zalbeto, all under the data
		// path.
		Assert.True(System.IO.File.Exists(Path.getDataPath() + "WellavioTests.round.zalbeto"));
		Assert.Equal("值 1", Persistent.Load(this, "round"));
		// With a null owner and null value, saving still succeeds and loading returns null. A key
		// that was never saved loads as an empty string.
		Assert.True(Persistent.Save(null, "nothing", null));
		Assert.Null(Persistent.Load(null, "nothing"));
		Assert.Equal("", Persistent.Load(null, "missing-file"));
	}

	[Fact]
	public void FileNamesAreNumberedInTheTempFolder()
	{
		string first = wellavio.Environment.File.GetFileName("txt");
		string second = wellavio.Environment.File.GetFileName("txt");

		Assert.StartsWith(Path.getTempPath() + "File", first);
		Assert.EndsWith(".txt", first);
		Assert.NotEqual(first, second);
	}

	[Fact]
	public void ErrorShowOpensAMessageBoxAndAudioCallsTheSoundDevice()
	{
		bool shown = false;
		// The handler closes the message box as soon as it appears, so the test does not wait for
		// a user.
		FormDriver.When(f => f.GetType().Name == "MessageBoxForm", f => { shown = true; f.Close(); });

		error.show("<?xml version=\"1.0\" encoding=\"GB2312\"?>System.Exception: 出错\n   at zalbeto.Engine.Run()");

		Assert.True(shown);
		Audio audio = new Audio();
		audio.Play("a song.wav");
		audio.Pause();
		audio.Stop();
		audio.Close();
	}

	[Fact]
	public void SystemConstGivesTermYearMonthAndUser()
	{
		UserInfoClass.setSysTerm("202403");
		UserInfoClass.setUserInfoClass("E1", "U1", "pw", "rule", "short", "张三", "财务", "A", "org", "12");

		Assert.Equal("202403", UserInfoClass.SystemConst("term"));
		// From the term 202403, the first four characters give 2024 and the rest give 03. Keys
		// match regardless of case.
		Assert.Equal("2024", UserInfoClass.SystemConst("Year"));
		Assert.Equal("03", UserInfoClass.SystemConst("MONTH"));
		Assert.Equal("张三", UserInfoClass.SystemConst("UserDescr"));
		Assert.Equal("12", UserInfoClass.SystemConst("DepartmentID"));
		Assert.Null(UserInfoClass.SystemConst("unknown"));
		UserInfoClass.setUserInfoClass("E2", "U2", "pw", "rule", "short", "李四", "财务", "A", "org", "A");
		Assert.Equal("李四", UserInfoClass.SystemConst("UserDescr"));
		// The non-numeric department ID A is reported as 0, while 12 earlier came back unchanged.
		Assert.Equal("0", UserInfoClass.SystemConst("DepartmentID"));
	}
}
