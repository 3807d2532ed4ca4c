/*
 * Tests that drive a FENLARIAForm through the Ui helpers. Changes are saved to a .scd file, then
 * reopened in a fresh form, and the test checks each row's Value, its Status, its editor control's
 * text and the status-bar counters. One test writes a .scd file by hand with BinaryWriter, so it
 * can hold a device, parameters and a combo list that the picked template doesn't know.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class ConfigFileTests
	{
		/// <summary>
		/// Edits one parameter, saves through menuItemSave into a new changes.scd and requires that
		/// save to yield exactly the one expected string; the form is closed so each caller reopens
		/// the file in a fresh start.
		/// </summary>
		static string SaveWith(string param, string text)
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, param, text);
			string scd = Ui.NewFile("changes.scd");
			Assert.Equal(new[] { "Save FENLARIA Configuration Changes As" }, Ui.Menu(form, "menuItemSave", scd));
			Ui.Close(form);
			return scd;
		}

		[Fact]
		public void SavedChangesOpenInANewStart()
		{
			string scd = SaveWith("DeviceName", "Dock7");

			FENLARIAForm form = Ui.Start();
			Ui.Menu(form, "menuItemOpenConfig", scd);
			Assert.Equal("Changed", Ui.Status(form, "DeviceName"));
			Assert.Equal("Dock7", Ui.Row(form, "DeviceName")["Value"]);
			Assert.Equal("Dock7", ((System.Windows.Forms.Control)Ui.Row(form, "DeviceName")["Control"]).Text);
			// One edited parameter, so the changed-count panel reads ": 1".
			Assert.Equal(": 1", Ui.ChangedCount(form));

			// Choosing the device again carries the opened change, not the row as it was before.
			Ui.Field<System.Windows.Forms.MenuItem>(form, "menuItemDevice").MenuItems[0].PerformClick();
			Assert.Equal("Dock7", Ui.Row(form, "DeviceName")["Value"]);
			// The export also carries Dock7, showing the reopened change survives reselecting the
			// device.
			Assert.Contains("\"DeviceName\"=\"Dock7\"", ExportTests.Export(form, "menuItemCreateRegFile", "changes.reg"));
			Ui.Close(form);
		}

		[Fact]
		public void AParameterWithoutDescriptionOrEditorIsShownEditedAndSaved()
		{
			FENLARIAForm form = Ui.Start("SC101", Ui.SC101);
			FENLARIATreeView tree = Ui.Field<FENLARIATreeView>(form, "m_treeView");
			tree.SelectedNode = tree.Nodes[0].Nodes[0];
			tree.SelectedNode = tree.Nodes[0];
			Ui.Edit(form, "Note", "memo");
			Assert.Equal("Changed", Ui.Status(form, "Note"));
			string scd = Ui.NewFile("changes.scd");
			Assert.Equal(new[] { "Save FENLARIA Configuration Changes As" }, Ui.Menu(form, "menuItemSave", scd));
			Ui.Close(form);

			form = Ui.Start("SC101", Ui.SC101);
			Ui.Menu(form, "menuItemOpenConfig", scd);
			Assert.Equal("memo", Ui.Row(form, "Note")["Value"]);
			Ui.Close(form);
		}

		[Fact]
		public void AnOpenedComboChangeLandsOnTheComboRowOnly()
		{
			string scd = SaveWith("Language", "German");

			FENLARIAForm form = Ui.Start();
			Ui.Menu(form, "menuItemOpenConfig", scd);
			// The combo was set by its shown text "German" but the row stores "de-DE", so the
			// reopened change lands as the value, not the text.
			Assert.Equal("de-DE", Ui.Row(form, "Language")["Value"]);
			Assert.Equal("Changed", Ui.Status(form, "Language"));
			// DeviceName keeps "SC100" and "Default": opening the file changed only the Language
			// row.
			Assert.Equal("SC100", Ui.Row(form, "DeviceName")["Value"]);
			Assert.Equal("Default", Ui.Status(form, "DeviceName"));
			Ui.Close(form);
		}

		[Fact]
		public void AFileForAnotherDeviceOpensInThePickedTemplate()
		{
			// Saved for a device and version no template has, with one parameter the template lacks.
			string scd = Ui.NewFile("other.scd");
			// Layout as written: two strings, then seven length-prefixed strings per parameter;
			// the combo adds an int count and that many string pairs.
			using (BinaryWriter w = new BinaryWriter(File.Create(scd)))
			{
				w.Write("XX200");
				w.Write("9.9");
				foreach (string[] p in new[] { new[] { "DeviceName|Device", "Dock7" }, new[] { "Brightness|Display", "3" } })
				{
					w.Write(p[0]);
					w.Write(p[1]);
					w.Write("");
					w.Write("A saved parameter.");
					w.Write("FENLARIATextBox");
					w.Write("string");
					w.Write(p[1]);
				}
				// An unsupported combo box, its list saved with it.
				foreach (string text in new[] { "Region|Display", "West", "", "A saved combo.", "FENLARIAComboBox", "string", "West" })
					w.Write(text);
				w.Write(2);
				foreach (string text in new[] { "East", "e", "West", "w" })
					w.Write(text);
			}

			FENLARIAForm form = Ui.Start();
			var boxes = Ui.Menu(form, "menuItemOpenConfig", scd);
			// The trailing space in the second string is part of what must match.
			Assert.Equal(new[] { "Select A System Configuration Document To Open", "Unsupported Saved Configuration " }, boxes);
			Assert.Equal("Dock7", Ui.Row(form, "DeviceName")["Value"]);
			Assert.Equal("Changed", Ui.Status(form, "DeviceName"));
			// Brightness and Region are both counted, while DeviceName is matched to the template
			// row and marked Changed.
			Assert.Equal(": 2", Ui.Field<System.Windows.Forms.StatusBarPanel>(form, "m_unsupportParams").Text);
			// The combo is reached through the grid's private m_paramLineage2Row map, keyed by the
			// "Name|Group" string; its items are the first string of each saved pair, in file
			// order.
			System.Windows.Forms.ComboBox region = (System.Windows.Forms.ComboBox)((System.Data.DataRow)Ui.Field<System.Collections.Specialized.ListDictionary>(Ui.Grid(form), "m_paramLineage2Row")["Region|Display"])["Control"];
			Assert.Equal(new object[] { "East", "West" }, region.Items.Cast<object>());
			Ui.Close(form);
		}
	}
}
