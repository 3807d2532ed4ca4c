/*
 * Drives the .reg conversion wizard page by page. An empty .reg path is refused with a message
 * box. A .reg file with plain, escaped, dword, hex and continued hex(7) values becomes either a
 * .cpf holding _setup.xml provisioning XML or a .cab holding an .inf.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RegFileConversionWizard;
using Xunit;

namespace FENLARIA.Tests
{
	public class WizardTests
	{
		/// <summary>
		/// Covers each value form converted: escaped backslashes and quotes, a dword, hex bytes,
		/// and a hex(7) line continued with a backslash, under two hives.
		/// </summary>
		const string Reg = "REGEDIT4\r\n\r\n"
			+ "[HKEY_LOCAL_MACHINE\\Software\\Corvane\\SC100]\r\n"
			+ "\"DeviceName\"=\"Dock 7\"\r\n"
			+ "\"Path\"=\"C:\\\\Temp\\\\a \\\"b\\\"\"\r\n"
			+ "\"Timeout\"=dword:0000001e\r\n"
			+ "\"Blob\"=hex:01,02,ff\r\n\r\n"
			+ "[HKEY_CURRENT_USER\\Software\\Corvane\\Long]\r\n"
			+ "\"Multi\"=hex(7):41,00,42,00,\\\r\n"
			+ "  43,00,00,00\r\n";

		static void Next(ConversionWizardSheet wizard)
		{
			// No step may raise a box; one would be answered OK and fail the assert.
			Assert.Empty(Ui.Answering(DialogResult.OK, () => Ui.Button(wizard, "&Next >").PerformClick()));
		}

		/// <summary>
		/// Walks the wizard from its welcome page to its completion page and finishes it.
		/// </summary>
		static void Convert(string regFile, bool cpf, string package)
		{
			using (ConversionWizardSheet wizard = new ConversionWizardSheet())
			{
				wizard.Show();
				Next(wizard);
				// The first TextBox on the page is the path field.
				Ui.Find<TextBox>(Ui.Find<SelectRegFilePage>(wizard)).Text = regFile;
				Next(wizard);
				((RadioButton)Ui.Find<SelectCabTypePage>(wizard).Controls[cpf ? "cpfRadioButton" : "cabRadioButton"]).Checked = true;
				Next(wizard);
				Ui.Find<TextBox>(Ui.Find<SelectSaveFilePage>(wizard)).Text = package;
				Next(wizard);
				Assert.NotNull(Ui.Find<CompletePage>(wizard));
				Ui.Button(wizard, "&Finish").PerformClick();
				// Finish closes the wizard with OK.
				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}
		}

		[Fact]
		public void NextRefusesAnEmptyRegFilePath()
		{
			using (ConversionWizardSheet wizard = new ConversionWizardSheet())
			{
				wizard.Show();
				Next(wizard);
				Assert.NotNull(Ui.Find<SelectRegFilePage>(wizard));

				// The message box is answered OK, and the wizard stays on the same page.
				var boxes = Ui.Answering(DialogResult.OK, () => Ui.Button(wizard, "&Next >").PerformClick());

				Assert.Equal(new[] { "Select the .reg file" }, boxes);
				Assert.NotNull(Ui.Find<SelectRegFilePage>(wizard));
			}
		}

		[Fact]
		public void RegFileBecomesACpfHoldingTheProvisioningXml()
		{
			string regFile = Ui.NewFile("settings.reg");
			File.WriteAllText(regFile, Reg);
			// A file of the same name beside the exe is written first, to check that the wizard
			// leaves it untouched.
			string setupXml = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "_setup.xml");
			File.WriteAllText(setupXml, "<kept/>");
			string cpf = Ui.NewFile("settings.cpf");

			Convert(regFile, true, cpf);

			Assert.Equal("<kept/>", File.ReadAllText(setupXml));
			Dictionary<string, string> files = Ui.Unpack(cpf);
			Assert.Equal(new[] { "_setup.xml" }, files.Keys);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(files["_setup.xml"]);
			// The hives shorten to HKLM and HKCU, the dword 0x1e becomes 30, and both the hex and
			// hex(7) values become base64 binary.
			Assert.Equal("<wap-provisioningdoc><characteristic type=\"registry\">"
				+ "<characteristic type=\"HKLM\\Software\\Corvane\\SC100\">"
				+ "<parm name=\"DeviceName\" value=\"Dock 7\" datatype=\"string\" />"
				+ "<parm name=\"Path\" value=\"C:\\Temp\\a &quot;b&quot;\" datatype=\"string\" />"
				+ "<parm name=\"Timeout\" value=\"30\" datatype=\"integer\" />"
				+ "<parm name=\"Blob\" value=\"AQL/\" datatype=\"binary\" /></characteristic>"
				+ "<characteristic type=\"HKCU\\Software\\Corvane\\Long\">"
				+ "<parm name=\"Multi\" value=\"QQBCAEMAAAA=\" datatype=\"binary\" /></characteristic>"
				+ "</characteristic></wap-provisioningdoc>", doc.DocumentElement.OuterXml);
			File.Delete(setupXml);
		}

		[Fact]
		public void RegFileBecomesACabHoldingTheInf()
		{
			string regFile = Ui.NewFile("settings.reg");
			File.WriteAllText(regFile, Reg);
			string cab = Ui.NewFile("settings.cab");

			Convert(regFile, false, cab);

			Dictionary<string, string> files = Ui.Unpack(cab);
			Assert.Equal(new[] { "_fenlaria.inf" }, files.Keys);
			// CRLF is normalized so the comparison does not depend on line endings.
			string inf = files["_fenlaria.inf"].Replace("\r\n", "\n");
			// Strings double any embedded quotes, the flags column gives the type (0x00010001
			// dword, 0x00000001 binary, 0x00010000 multi-string), and hex bytes keep their
			// backslash continuation.
			Assert.EndsWith("[RegSettings]\n"
				+ "HKLM,Software\\Corvane\\SC100,DeviceName,0x00000000,\"Dock 7\"\n"
				+ "HKLM,Software\\Corvane\\SC100,Path,0x00000000,\"C:\\Temp\\a \"\"b\"\"\"\n"
				+ "HKLM,Software\\Corvane\\SC100,Timeout,0x00010001,30\n"
				+ "HKLM,Software\\Corvane\\SC100,Blob,0x00000001,01,02,ff\n"
				+ "HKCU,Software\\Corvane\\Long,Multi,0x00010000,41,00,42,00,\\\n"
				+ "43,00,00,00\n", inf);
		}
	}
}
