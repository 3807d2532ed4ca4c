/*
 * Tests the exports: .reg and XML provisioning files holding either the changed values or all
 * values, .cpf cabinets that pack the matching XML, and a masked password written out as typed.
 * Each export goes to a fresh file, typed into the save dialog by Ui.Menu, and is read back as
 * text.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class ExportTests
	{
		/// <summary>
		/// Section headers as the .reg exports write them, brackets included.
		/// </summary>
		const string DeviceKey = "[HKEY_LOCAL_MACHINE\\Software\\Corvane\\SC100]";
		const string ScanningKey = "[HKEY_LOCAL_MACHINE\\Software\\Corvane\\SC100\\Scanning]";

		internal static string Export(FENLARIAForm form, string menuItem, string name)
		{
			string file = Ui.NewFile(name);
			Ui.Menu(form, menuItem, file);
			return File.ReadAllText(file);
		}

		[Fact]
		public void RegExportsWriteAllOrOnlyTheChangedKeys()
		{
			FENLARIAForm form = Ui.Start();
			// With nothing changed, the changes-only export writes an empty file.
			Assert.Equal("", Export(form, "menuItemCreateRegFile", "none.reg"));

			Ui.Edit(form, "DeviceName", "Dock7");
			Ui.Edit(form, "Volume", editor => ((NumericUpDown)editor).UpButton());

			// Volume has no value of its own, so the whole ScanSettings binary it belongs to is
			// written as a continued hex: line; each section ends with a blank line.
			Assert.Equal(string.Join("\n", new[] {
				DeviceKey,
				"\"DeviceName\"=\"Dock7\"",
				"",
				ScanningKey,
				"\"ScanSettings\"=hex:\\",
				"      06,00,00,00,01,00,00,00",
				"", "" }), Export(form, "menuItemCreateRegFile", "changes.reg"), ignoreLineEndingDifferences: true);

			// The all-values export writes every value of each key, unchanged ones included.
			Assert.Equal(string.Join("\n", new[] {
				DeviceKey,
				"\"DeviceName\"=\"Dock7\"",
				"\"SerialNumber\"=\"0000000001\"",
				"\"Language\"=\"en-US\"",
				"\"ServerAddress\"=\"127.0.0.1\"",
				"\"AdminPassword\"=\"\"",
				"\"AllowedHosts\"=\"\"",
				"",
				ScanningKey,
				"\"Symbologies\"=dword:00000003",
				"\"ScanTimeout\"=dword:0000001e",
				"\"ScanSettings\"=hex:\\",
				"      06,00,00,00,01,00,00,00",
				"", "" }), Export(form, "menuItemCreateAllRegFile", "all.reg"), ignoreLineEndingDifferences: true);

			Ui.Edit(form, "DeviceName", "C:\\Dock \"7\"");
			// Backslashes and quotes are escaped with a backslash: C:\Dock "7" becomes "C:\\Dock
			// \"7\"".
			Assert.Contains("\"DeviceName\"=\"C:\\\\Dock \\\"7\\\"\"", Export(form, "menuItemCreateRegFile", "quoted.reg"));
			Ui.Close(form);
		}

		[Fact]
		public void XmlExportsWriteAllOrOnlyTheChangedKeys()
		{
			FENLARIAForm form = Ui.Start();
			Assert.Equal("", Export(form, "menuItemCreateXmlFile", "none.xml"));

			Ui.Edit(form, "Symbologies", editor => ((FENLARIAComboCheckBox)editor).CheckItems("EAN-13"));

			XmlDocument delta = new XmlDocument();
			delta.LoadXml(Export(form, "menuItemCreateXmlFile", "changes.xml"));
			// The delta holds only the Scanning key, with Symbologies at 7 where the all-values
			// export shows the default 3.
			Assert.Equal("<wap-provisioningdoc><characteristic type=\"registry\"><characteristic type=\"HKLM\\Software\\Corvane\\SC100\\Scanning\">"
				+ "<parm name=\"Symbologies\" value=\"7\" datatype=\"integer\" /></characteristic></characteristic></wap-provisioningdoc>", delta.OuterXml);

			XmlDocument all = new XmlDocument();
			all.LoadXml(Export(form, "menuItemCreateAllXmlFile", "all.xml"));
			Assert.Equal(2, all.SelectNodes("/wap-provisioningdoc/characteristic/characteristic").Count);
			// Nine parameters under two keys, the same values the all-values .reg export lists.
			Assert.Equal(9, all.SelectNodes("//parm").Count);
			Assert.Equal("SC100", ((XmlElement)all.SelectSingleNode("//parm[@name='DeviceName']")).GetAttribute("value"));
			XmlElement settings = (XmlElement)all.SelectSingleNode("//parm[@name='ScanSettings']");
			Assert.Equal("binary", settings.GetAttribute("datatype"));
			// In XML, binary values are written as base64, where .reg uses hex bytes.
			Assert.Equal("BQAAAAEAAAA=", settings.GetAttribute("value"));
			Ui.Close(form);
		}

		[Fact]
		public void CpfExportsPackTheMatchingXml()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "Dock7");

			// Each pair is a .cpf command and the XML command whose output it should contain.
			foreach (string[] kind in new[] { new[] { "menuItemCreateCpfFile", "menuItemCreateXmlFile" }, new[] { "menuItemCreateAllCpfFile", "menuItemCreateAllXmlFile" } })
			{
				string cpf = Ui.NewFile("export.cpf");
				Ui.Menu(form, kind[0], cpf);
				var files = Ui.Unpack(cpf);
				Assert.Equal(new[] { "_setup.xml" }, files.Keys);
				// The packed _setup.xml must equal an XML export of the same kind made just after.
				Assert.Equal(Export(form, kind[1], "export.xml"), files["_setup.xml"]);
			}
			Ui.Close(form);
		}

		[Fact]
		public void APasswordIsExportedAsTypedOnceMasked()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "AdminPassword", editor =>
			{
				editor.Text = "s3cret";
				// Losing focus twice in a row must still leave the typed text as the value, as the
				// export below checks.
				Ui.Call(editor, "OnLostFocus", System.EventArgs.Empty);
				Ui.Call(editor, "OnLostFocus", System.EventArgs.Empty);
			});
			// The editor shows one bullet (U+2022) per character typed.
			Assert.Equal("\u2022\u2022\u2022\u2022\u2022\u2022", ((Control)Ui.Row(form, "AdminPassword")["Control"]).Text);

			Assert.Contains("\"AdminPassword\"=\"s3cret\"", Export(form, "menuItemCreateRegFile", "changes.reg"));
			string scd = Ui.NewFile("changes.scd");
			Ui.Menu(form, "menuItemSave", scd);
			Ui.Close(form);

			// Opened again, and the rows refreshed from their editors by showing the category.
			form = Ui.Start();
			Ui.Menu(form, "menuItemOpenConfig", scd);
			// After the file is opened, a focus loss on the masked editor must keep the password
			// that was loaded.
			Ui.Edit(form, "AdminPassword", editor => Ui.Call(editor, "OnLostFocus", System.EventArgs.Empty));
			Assert.Contains("\"AdminPassword\"=\"s3cret\"", Export(form, "menuItemCreateRegFile", "opened.reg"));
			Ui.Close(form);
		}
	}
}
