/*
 * Tests of the upgrade tool's settings. Network and upgrade settings round-trip through the XML
 * file at Config.XmlFile, and system settings are kept in the registry. Other tests cover the
 * folder chosen by update mode, the install directory read from the registry, and the empty
 * document given for a missing or broken file. Each test writes with one object and checks through
 * a fresh one, so values must really pass through the file or the registry.
 */
using System;
using System.IO;
using EVRATRA.Common;
using EVRATRA.Tools.Upgrade.AutoUG.Base;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The settings live under the Personal folder, which test.runsettings points at a test folder
/// (HOME under Mono), and in the registry; each test starts with neither.
/// </summary>
public class AutoUGTests : IDisposable
{
	/// <summary>
	/// Backslashes become slashes first so that GetDirectoryName splits the path under Mono as well
	/// as on Windows.
	/// </summary>
	readonly string m_folder = Path.GetDirectoryName(Global.Config.XmlFile.Replace('\\', '/'));

	public AutoUGTests()
	{
		// Clearing first also removes whatever an earlier, interrupted run left behind.
		Dispose();
		// Present on every Windows machine; Mono's registry starts empty.
		Registry.LocalMachine.CreateSubKey("SOFTWARE").Close();
	}

	public void Dispose()
	{
		if (File.Exists(Global.Config.XmlFile))
			File.Delete(Global.Config.XmlFile);
		// With false, DeleteSubKeyTree returns quietly when the key is absent.
		Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\UFIDA", false);
		Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\evnotia", false);
	}

	[Fact]
	public void ConfigNetKeepsTheProxyInTheConfigFile()
	{
		string file = Global.Config.XmlFile;
		// Checks that the file lies in the test home, so no real profile is written.
		Assert.StartsWith("/tmp/base-tests-home/", file.Replace('\\', '/'));
		ConfigNet net = new ConfigNet(file);
		net.IsEnableProxy = true;
		net.ProxyHost = "proxy.local";
		net.ProxyPort = 8080;
		net.ProxyUid = "u";
		net.ProxyPwd = "p";
		net.Write();

		ConfigNet on = new ConfigNet(file);
		on.Read();
		Assert.True(on.IsEnableProxy);
		Assert.Equal("proxy.local", on.ProxyHost);
		Assert.Equal(8080, on.ProxyPort);
		Assert.Equal("u", on.ProxyUid);
		Assert.Equal("p", on.ProxyPwd);

		// Once the proxy is off, the written file no longer gives back the host: a fresh reader
		// gets null.
		net.IsEnableProxy = false;
		net.Write();
		ConfigNet off = new ConfigNet(file);
		off.Read();
		Assert.False(off.IsEnableProxy);
		Assert.Null(off.ProxyHost);
	}

	[Fact]
	public void ConfigUpgReadsBackEverySavedField()
	{
		ConfigUpg upg = new ConfigUpg(Global.Config.XmlFile);
		upg.LocalPath = "C:\\Up";
		upg.WebAddress = "http://upgrade.local/svc";
		upg.IsUpCom = false;
		upg.IsUpDB = false;
		upg.IsUpWebFile = false;
		upg.IsWriteLog = false;
		upg.LocalPathManu = "D:\\Manual";
		upg.WebAddressManu = "http://manual.local/";
		upg.Write();

		ConfigUpg read = new ConfigUpg(Global.Config.XmlFile);
		read.Read();
		// Paths come back with a trailing backslash. WebAddress adds the service page to the saved
		// base address, so .../svc becomes .../svc/AutoUpdate.asmx.
		Assert.Equal("C:\\Up\\", read.LocalPath);
		Assert.Equal("http://upgrade.local/svc", read.WebAddressConfig);
		Assert.Equal("http://upgrade.local/svc/AutoUpdate.asmx", read.WebAddress);
		Assert.False(read.IsUpCom);
		Assert.False(read.IsUpDB);
		Assert.False(read.IsUpWebFile);
		Assert.False(read.IsWriteLog);
		Assert.Equal("D:\\Manual\\", read.LocalPathManu);
		Assert.Equal("http://manual.local/", read.WebAddressManu);
	}

	[Fact]
	public void ConfigSysKeepsTheSettingsInTheRegistryAndSqlInfoFollowsWrite()
	{
		ConfigSys sys = Global.Config.Sys;
		sys.DBServer = "db.local";
		sys.DBUid = "sa";
		sys.DBPwd = "abc";
		sys.ComUid = "com";
		sys.ComPwd = "密码";
		sys.SiteName = "总部";
		sys.SitePath = "http://site.local/";
		sys.Write();

		Assert.Equal("db.local", Global.SqlInfo.ConItem.DBServer);
		Assert.Equal("sa", Global.SqlInfo.ConItem.UserID);
		Assert.Equal("abc", Global.SqlInfo.ConItem.PassWord);
		using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\UFIDA\\EVRATRA\\AutoUpgrade\\Config\\ProductInfo"))
			Assert.Equal("YWJj", key.GetValue("DBPwd"));
		// A ConfigSys made on the XML file still gets these values back, non-ASCII text included.
		ConfigSys read = new ConfigSys(Global.Config.XmlFile);
		read.Read();
		Assert.Equal("db.local", read.DBServer);
		Assert.Equal("abc", read.DBPwd);
		Assert.Equal("密码", read.ComPwd);
		Assert.Equal("总部", read.SiteName);
		Assert.Equal("http://site.local/", read.SitePath);
	}

	[Fact]
	public void FolderFollowsTheUpdateType()
	{
		ConfigUpg upg = new ConfigUpg(Global.Config.XmlFile);
		upg.LocalPath = "C:\\Up";
		upg.LocalPathManu = "D:\\Manual";
		Global.Config.Upgrade = upg;
		Global.Config.TempFolder = "V2";
		try
		{
			Global.UpType = UpdateType.自动;
			Assert.Equal("C:\\Up\\V2\\", Global.Config.Folder);
			Global.UpType = UpdateType.手动;
			Assert.Equal("D:\\Manual\\", Global.Config.Folder);
		}
		finally
		{
			// Global is shared by all tests, so the mode and upgrade settings are put back even
			// when an assertion fails.
			Global.UpType = UpdateType.自动;
			Global.Config.Upgrade = null;
		}
	}

	[Fact]
	public void DRPRegisterReadsInstallDirFromTheRegistry()
	{
		// Builds the three levels that InitValue walks: evnotia, then one subkey at each of the
		// next two levels.
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\evnotia\\DRP\\8.0"))
			key.SetValue("InstallDir", "C:\\DRP");

		DRPRegisterInfo info = new DRPRegisterInfo();
		info.InitValue();
		Assert.Equal("C:\\DRP", info.InstallDir);
		Global.InitDRPRegister();
		Assert.Equal("C:\\DRP", Global.DRPRegister.InstallDir);
	}

	[Fact]
	public void DRPRegisterWithoutItsKeysRaisesAPException()
	{
		APException e = Assert.Throws<APException>(() => new DRPRegisterInfo().InitValue());

		Assert.StartsWith("从注册表取分销安装信息出错：", e.Message);
		Assert.Throws<APException>(() => Global.InitDRPRegister());
	}

	[Fact]
	public void ConfigBaseGivesAnEmptyRootForAMissingOrMalformedFile()
	{
		string file = Path.Combine(m_folder, "bad.config");
		Assert.Equal("<Root />", new ConfigBase(file).GetXmlDoc().OuterXml);
		File.WriteAllText(file, "<Root><Net");
		Assert.Equal("<Root />", new ConfigBase(file).GetXmlDoc().OuterXml);

		ConfigNet net = new ConfigNet(file);
		net.Read();
		Assert.False(net.IsEnableProxy);
	}
}
