/*
 * Tests of the base helpers: CommonBase's text conversions and new ids, the BaseRight rights
 * object, Files.Exist, enum lists bound to combo boxes, and trace output sent as UDP datagrams
 * through UDPTraceListener.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Base;
using Xunit;

public class BaseTests
{
	[Fact]
	public void CommonBaseConvertsBothWays()
	{
		DateTime dt = new DateTime(2024, 3, 5, 14, 5, 9);

		Assert.Equal("T", CommonBase.BoolToStr(true));
		Assert.Equal("F", CommonBase.BoolToStr(false));
		Assert.True(CommonBase.StrToBool("T"));
		// Only an upper-case T counts as true; lower case and null give false.
		Assert.False(CommonBase.StrToBool("t"));
		Assert.False(CommonBase.StrToBool(null));
		// Dates use yyyyMMdd, times use HHmmss, and both are joined by one space, so 5 March 2024
		// 14:05:09 gives 20240305 140509.
		Assert.Equal("20240305", CommonBase.DateToStr(dt));
		Assert.Equal(dt.Date, CommonBase.StrToDate("20240305"));
		Assert.Equal("140509", CommonBase.TimeToStr(dt));
		Assert.Equal(dt.TimeOfDay, CommonBase.StrToTime("140509").TimeOfDay);
		Assert.Equal("20240305 140509", CommonBase.DTToStr(dt));
		Assert.Equal(dt, CommonBase.StrToDT("20240305 140509"));
		// Parsing accepts only that exact layout; a hyphenated date throws FormatException.
		Assert.Throws<FormatException>(() => CommonBase.StrToDate("2024-03-05"));
	}

	[Fact]
	public void NewIDIsANewGuidOnEachRead()
	{
		string id = CommonBase.NewID;

		// 36 characters is the hyphenated Guid text, and parsing and printing it again must give
		// the same text.
		Assert.Equal(36, id.Length);
		Assert.Equal(new Guid(id).ToString(), id);
		Assert.NotEqual(id, CommonBase.NewID);
	}

	[Fact]
	public void BaseRightGrantsEveryRightAndTakesTheLogin()
	{
		IRight right = new BaseRight();
		Assert.Equal("admin", right.UserId);

		right.Login("zhang", "张三", "pw");

		// All three HasRight overloads answer with the empty string for every code given here.
		Assert.Equal("", right.HasRight("01", "程序", "M1", "模块", "O1", "操作"));
		Assert.Equal("", right.HasRight("M1", "模块", "O1", "操作"));
		Assert.Equal("", right.HasRight("M1", "模块"));
		Assert.Equal("zhang", right.UserId);
		Assert.Equal("张三", right.UserName);
		Assert.Equal("pw", right.Password);
	}

	[Fact]
	public void FilesExistTellsWhetherAFileIsThere()
	{
		Assert.True(Files.Exist(typeof(Files).Assembly.Location));
		Assert.False(Files.Exist(typeof(Files).Assembly.Location + ".missing"));
		Assert.False(Files.Exist(null));
	}

	/// <summary>
	/// The values are not 0, 1, 2, so list position and enum value differ, which tells the two
	/// collections apart.
	/// </summary>
	enum Shift { Day = 1, Night = 2, Rest = 5 }

	[Fact]
	public void EnumCollectionsBindAComboBox()
	{
		using (Form form = new Form())
		{
			ComboBox byName = new ComboBox();
			ComboBox byValue = new ComboBox();
			form.Controls.Add(byName);
			form.Controls.Add(byValue);
			byName.DisplayMember = byValue.DisplayMember = "Display";
			byName.ValueMember = byValue.ValueMember = "Value";
			byName.DataSource = new EnumCollection(typeof(Shift));
			byValue.DataSource = new EnumValueCollection(typeof(Shift));
			// Showing the form gives the boxes a binding context, so their data sources fill the
			// item lists.
			form.Show();

			// Index 2 is Rest, whose value is the enum member itself. On the value list, the
			// integer 2 selects Night at index 1.
			byName.SelectedIndex = 2;
			byValue.SelectedValue = 2;

			Assert.Equal(3, byName.Items.Count);
			Assert.Equal(Shift.Rest, byName.SelectedValue);
			Assert.Equal("Rest", byName.Text);
			Assert.Equal(1, byValue.SelectedIndex);
			Assert.Equal("Night", byValue.Text);
			Assert.Equal(typeof(Shift).ToString(), ((System.ComponentModel.ITypedList)byName.DataSource).GetListName(null));
		}
	}

	[Fact]
	public void TraceBaseSendsItsBatchThroughUDPTraceListener()
	{
		using (UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			receiver.Client.ReceiveTimeout = 5000;
			UDPTraceListener listener = new UDPTraceListener("127.0.0.1:" + ((IPEndPoint)receiver.Client.LocalEndPoint).Port);
			Trace.Listeners.Add(listener);
			TraceLevel level = TraceBase.m_ts.Level;
			// At Warning level an Info entry is refused (WriteTrace returns false) and an Error
			// entry is accepted.
			TraceBase.m_ts.Level = TraceLevel.Warning;
			try
			{
				TraceBase trace = new TraceBase();
				Assert.False(trace.WriteTrace("Cls", "Fn", "info", TraceLevel.Info));
				Assert.True(trace.WriteTrace("Cls", "Fn", "失败", TraceLevel.Error));
				string id = trace.m_TraceId;
				// Disposing sends the batch as separate UTF-16 datagrams: a BEGIN line, each
				// accepted entry as Level:id Class.Function:message, then an END line.
				trace.Dispose();

				IPEndPoint from = null;
				Assert.StartsWith("BEGIN " + id + " ", Encoding.Unicode.GetString(receiver.Receive(ref from)));
				Assert.Equal("Error:" + id + " Cls.Fn:失败\n", Encoding.Unicode.GetString(receiver.Receive(ref from)));
				Assert.StartsWith("END " + id + " ", Encoding.Unicode.GetString(receiver.Receive(ref from)));
			}
			finally
			{
				TraceBase.m_ts.Level = level;
				Trace.Listeners.Remove(listener);
				listener.Close();
			}
		}
	}

	[Fact]
	public void UDPTraceListenerRefusesAnAddressWithoutHost()
	{
		// An address needs a host before the colon and a numeric port after it. The listener made
		// without an address sends nothing and does not throw.
		Assert.Throws<ArgumentNullException>(() => new UDPTraceListener(":1234"));
		Assert.Throws<ArgumentNullException>(() => new UDPTraceListener("localhost"));
		Assert.Throws<FormatException>(() => new UDPTraceListener("localhost:port"));
		UDPTraceListener none = new UDPTraceListener();
		none.WriteLine("no address, nothing sent");
		none.Close();
	}
}
