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
	static ZalbetoServer.EngineServer StartServer()
	{
		ZalbetoServer.EngineServer server = new ZalbetoServer.EngineServer(0);
		server.Start();
		return server;
	}

	[Fact]
	public void ServiceRunCallsTheEngineOnServiceServerAndPort()
	{
		Service.Server = "127.0.0.1";
		Service.Port = StartServer().Port;

		Assert.Equal("<Result><a>1</a></Result>", Service.run("Echo", "<a>1</a>"));
	}

	[Fact]
	public void ServerErrorReplyRaisesAnException()
	{
		Service.Server = "127.0.0.1";
		Service.Port = StartServer().Port;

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
			Assert.Equal("<Result>1</Result>@ascmend", Encoding.Unicode.GetString(conn.Recv()));
			conn.Call("Second", "2");
			Assert.Equal("<Result>2</Result>@ascmend", Encoding.Unicode.GetString(conn.Recv()));
		}
		finally
		{
			conn.Close();
		}
	}

	[Fact]
	public void OpenDataSetReadsRowsFromTheConfiguredConnection()
	{
		DataSet ds = Service.OpenDataSet("select n from generate_series(1, 3) as n order by n", "BaseTest");

		Assert.Equal(3, ds.Tables[0].Rows.Count);
		Assert.Equal(3, Convert.ToInt32(ds.Tables[0].Rows[2]["n"]));
	}

	static string Serve(Func<HttpListenerRequest, string> answer, Func<string, string> call)
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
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
			t.Join(5000);
			listener.Close();
		}
	}

	[Fact]
	public void HttpGetReturnsTheBody()
	{
		string result = Serve(r => r.HttpMethod + " 数据", url => new HttpService().getData(url));

		Assert.Equal("GET 数据", result);
	}

	[Fact]
	public void HttpPostSendsTheParametersAsAForm()
	{
		Hashtable p = new Hashtable();
		p["user"] = "zhang";
		string result = Serve(r => r.HttpMethod + " " + r.ContentType + " " + new System.IO.StreamReader(r.InputStream).ReadToEnd(),
			url => new HttpService().getData(url, p));

		Assert.Equal("POST application/x-www-form-urlencoded;charset=UTF-8 user=zhang", result);
	}

	[Fact]
	public void PersistentSavesAndLoadsUnderTheDataFolder()
	{
		Assert.True(Persistent.Save(this, "round", "值 1"));

		Assert.True(System.IO.File.Exists(Path.getDataPath() + "WellavioTests.round.zalbeto"));
		Assert.Equal("值 1", Persistent.Load(this, "round"));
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
		Assert.Equal("2024", UserInfoClass.SystemConst("Year"));
		Assert.Equal("03", UserInfoClass.SystemConst("MONTH"));
		Assert.Equal("张三", UserInfoClass.SystemConst("UserDescr"));
		Assert.Equal("12", UserInfoClass.SystemConst("DepartmentID"));
		Assert.Null(UserInfoClass.SystemConst("unknown"));
	}
}
