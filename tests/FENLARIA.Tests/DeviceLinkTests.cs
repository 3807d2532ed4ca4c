/*
 * Tests how the program exchanges data with a device through the RAPI_DEVICE environment variable.
 * That variable names a folder holding a registry.txt of tab-separated lines, each giving a key, a
 * value name, a type and the data. The first test reads defaults from that registry into the grid,
 * including a hex dword and binary structures split into members. The second fetches a status
 * category on a worker thread, pumps messages until the result shows, and then returns to the
 * template. The third points at a missing folder and expects both device commands to fail quickly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class DeviceLinkTests
	{
		/// <summary>
		/// Key for the SC100 template's Device category; sub-keys such as \Scanning are appended to
		/// it.
		/// </summary>
		const string Key = "HKEY_LOCAL_MACHINE\\Software\\Corvane\\SC100";

		/// <summary>
		/// A device folder for the device-link stand-in, named by RAPI_DEVICE.
		/// </summary>
		static string Device(params string[] registry)
		{
			// Ui.NewFile makes a fresh folder on each call, so every device folder is the test's
			// own; only the folder part of the path is kept.
			string device = Path.GetDirectoryName(Ui.NewFile("registry.txt"));
			File.WriteAllLines(Path.Combine(device, "registry.txt"), registry);
			// The variable is process-wide, so it holds for every later form until the next call
			// replaces it.
			Environment.SetEnvironmentVariable("RAPI_DEVICE", device);
			return device;
		}

		static string StatusText(FENLARIAForm form)
		{
			return Ui.Field<StatusBarPanel>(form, "m_statusBarPanel").Text;
		}

		[Fact]
		public void DefaultsComeFromTheDeviceRegistry()
		{
			// A multi value lists its items with semicolons, and a dword takes hex, so 0x2d is
			// read as 45.
			Device(Key + "\tDeviceName\tstring\tDock 12",
				Key + "\tLanguage\tstring\tde-DE",
				Key + "\tAllowedHosts\tmulti\thostA;hostB",
				Key + "\\Scanning\tScanTimeout\tdword\t0x2d",
				Key + "\\Scanning\tScanSettings\tbinary\t0700000000000000");
			FENLARIAForm form = Ui.Start();

			// Empty means the command raised no modal box.
			Assert.Empty(Ui.Menu(form, "menuItemDefaultsFromDevice"));

			Assert.Equal("Ready.", StatusText(form));
			Assert.Equal("Dock 12", Ui.Row(form, "DeviceName")["Default"]);
			// The Default column shows the language's display name, while Value keeps the culture
			// code.
			Assert.Equal("German", Ui.Row(form, "Language")["Default"]);
			Assert.Equal("de-DE", Ui.Row(form, "Language")["Value"]);
			// The items come back each ended by a NUL, plus a closing NUL: hostA;hostB becomes
			// "hostA\0hostB\0\0".
			Assert.Equal("hostA\0hostB\0\0", Ui.Row(form, "AllowedHosts")["Default"]);
			Assert.Equal("45", Ui.Row(form, "ScanTimeout")["Default"]);
			// Volume and Beep have no registry line of their own, so their defaults come from the
			// ScanSettings binary value.
			Assert.Equal("7", Ui.Row(form, "Volume")["Default"]);
			Assert.Equal("Off", Ui.Row(form, "Beep")["Default"]);
			// SerialNumber has no line in the device registry, so it keeps the template's default.
			Assert.Equal("0000000001", Ui.Row(form, "SerialNumber")["Default"]);
			// Values read from the device still count as Default, not as Changed.
			Assert.Equal("Default", Ui.Status(form, "DeviceName"));
			Ui.Close(form);

			// Past a parameter with no editor, a structure's string member takes two bytes a
			// character, and the members after it start behind it.
			const string Key101 = "HKEY_LOCAL_MACHINE\\Software\\Corvane\\SC101";
			Device(Key101 + "\tNote\tstring\tmemo", Key101 + "\tModel\tstring\tSC101B",
				Key101 + "\\Label\tLabel\tbinary\t410062006300000003000000");
			// Ui.Start writes the SC101 template beside the exe as Other.sct, and Ui.Close deletes
			// it again.
			form = Ui.Start("SC101", Ui.SC101);
			Ui.Menu(form, "menuItemDefaultsFromDevice");
			Assert.Equal("memo", Ui.Row(form, "Note")["Default"]);
			Assert.Equal("Abc", Ui.Row(form, "Owner")["Default"]);
			Assert.Equal("3", Ui.Row(form, "Copies")["Default"]);
			Ui.Close(form);
		}

		/// <summary>
		/// Pumps the window's messages until the worker thread's callback has shown its result.
		/// </summary>
		static void Await(Func<bool> shown)
		{
			// The 20-second cap makes a callback that never comes end the wait, so the asserts
			// after it fail instead of the run hanging.
			Stopwatch wait = Stopwatch.StartNew();
			while (!shown() && wait.Elapsed.TotalSeconds < 20)
				Application.DoEvents();
		}

		[Fact]
		public void StatusIsFetchedFromTheDeviceAndConfigurationComesBack()
		{
			string device = Device();
			// status.xml in the device folder supplies the status tree, in the same scmconfigfile
			// form as a template.
			File.WriteAllText(Path.Combine(device, "status.xml"), "<scmconfigfile><ConfigCategory type=\"Status\">"
				+ "<ConfigCategory type=\"Battery\"><ConfigParam name=\"Charge\" default=\"50 %\" datatype=\"string\">"
				+ "<Description string=\"Charge left.\" /><Control type=\"ReadOnlyBox\" /></ConfigParam></ConfigCategory>"
				+ "</ConfigCategory></scmconfigfile>");
			FENLARIAForm form = Ui.Start();

			Ui.Menu(form, "menuItemViewStatus");
			// The device panel reads STATUS once the worker's callback has loaded the status tree.
			Await(() => Ui.Field<StatusBarPanel>(form, "m_curDevicePanel").Text == "STATUS");

			FENLARIATreeView tree = Ui.Field<FENLARIATreeView>(form, "m_treeView");
			Assert.Equal("Battery", tree.Nodes[0].Nodes[0].Text);
			Assert.Equal("50 %", Ui.Row(form, "Charge")["Value"]);
			// Open Config stays disabled while the status view is shown and comes back with the
			// template.
			Assert.False(Ui.Field<MenuItem>(form, "menuItemOpenConfig").Enabled);
			// Nothing is left behind in the device's temp folder after the fetch.
			Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(device, "temp")));

			Ui.Menu(form, "menuItemViewTemplate");
			Assert.Equal("SC100", Ui.Field<StatusBarPanel>(form, "m_curDevicePanel").Text);
			Assert.True(Ui.Field<MenuItem>(form, "menuItemOpenConfig").Enabled);

			// With the status DLL missing beside the exe, the device's copy stays as it was.
			string dll = Path.Combine(Application.StartupPath, "FENLARIAGetStatus.dll");
			// Marker content that the failed fetch must not overwrite.
			File.WriteAllText(Path.Combine(device, "temp", "FENLARIAGetStatus.dll"), "kept");
			// The DLL is renamed rather than deleted, so the finally block can put it back for
			// later tests.
			File.Move(dll, dll + ".away");
			try
			{
				Ui.Menu(form, "menuItemViewStatus");
				Await(() => StatusText(form) == "Error getting status from device.");
				Assert.Equal("kept", File.ReadAllText(Path.Combine(device, "temp", "FENLARIAGetStatus.dll")));
			}
			finally
			{
				File.Move(dll + ".away", dll);
			}
			Ui.Close(form);
		}

		[Fact]
		public void WithoutTheDeviceBothFailAtOnce()
		{
			// This folder is never created, so every device call fails.
			Environment.SetEnvironmentVariable("RAPI_DEVICE", Path.Combine(Path.GetTempPath(), "fenlaria-tests", "no-device"));
			FENLARIAForm form = Ui.Start();

			Stopwatch took = Stopwatch.StartNew();
			Ui.Menu(form, "menuItemDefaultsFromDevice");
			// Defaults finish within the menu click itself; the 5-second bound checks that the
			// call does not wait out a long timeout.
			Assert.True(took.Elapsed.TotalSeconds < 5);
			Assert.Equal("Error getting defaults from device.", StatusText(form));
			// The File menu is enabled again after the failure, so the form is not left locked.
			Assert.True(Ui.Field<MenuItem>(form, "menuItemFile").Enabled);

			Ui.Menu(form, "menuItemViewStatus");
			Await(() => StatusText(form) == "Error getting status from device.");
			// The same stopwatch is used, so the status failure must also arrive within 10 seconds
			// of the first command.
			Assert.True(took.Elapsed.TotalSeconds < 10);
			Assert.Equal("Error getting status from device.", StatusText(form));
			Assert.True(Ui.Field<MenuItem>(form, "menuItemFile").Enabled);
			Ui.Close(form);
		}
	}
}
