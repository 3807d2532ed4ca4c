/*
 * Tests editing in the grid. Each edit marks its row Changed, and the status bar counts the
 * Changed rows; a reset from the context menu or from Restore brings the defaults back. It also
 * checks that a hex number keeps its base through a save and reopen, that reselecting the device
 * keeps the latest edit, that an editor left open during a reload gives no value to another row,
 * and that exiting with unsaved changes asks first.
 */
using System.Windows.Forms;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class EditingTests
	{
		/// <summary>
		/// Right-clicks the name of the grid's row, then chooses "Reset to default".
		/// </summary>
		static void ResetToDefault(FENLARIADataGrid grid, int row)
		{
			// Column 1 is the parameter name; the first item of the context menu a right-click
			// opens there resets the row.
			System.Drawing.Rectangle cell = grid.GetCellBounds(row, 1);
			// OnMouseDown is protected, so it is called by reflection; the 2-pixel offset keeps
			// the hit test inside the cell.
			Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
			grid.ContextMenu.MenuItems[0].PerformClick();
		}

		[Fact]
		public void EditsAreCountedAndResetsBringTheDefaultsBack()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "Dock7");
			Ui.Edit(form, "Volume", editor => ((NumericUpDown)editor).UpButton());
			Assert.Equal("Changed", Ui.Status(form, "DeviceName"));
			Assert.Equal("Changed", Ui.Status(form, "Volume"));
			// The panel text is ": " followed by the number of Changed rows.
			Assert.Equal(": 2", Ui.ChangedCount(form));

			FENLARIADataGrid grid = Ui.Grid(form);
			// The current row is Volume's, because the last Ui.Edit put the current cell there.
			ResetToDefault(grid, grid.CurrentRowIndex);
			Assert.Equal("Default", Ui.Status(form, "Volume"));
			// Volume goes back to its default of 5, and the count drops from 2 to 1.
			Assert.Equal("5", Ui.Row(form, "Volume")["Value"]);
			Assert.Equal(": 1", Ui.ChangedCount(form));

			// Restore resets every remaining Changed row.
			Ui.Menu(form, "menuItemRestore");
			Assert.Equal("Default", Ui.Status(form, "DeviceName"));
			Assert.Equal(": 0", Ui.ChangedCount(form));

			// A text row reset once its editor has closed gets the default's value back too.
			Ui.Edit(form, "DeviceName", "Dock8");
			// Opening Language's editor closes DeviceName's, so the reset that follows acts on a
			// row with no open editor.
			Ui.Edit(form, "Language", editor => { });
			ResetToDefault(grid, 0);
			// SC100 is DeviceName's default in the template.
			Assert.Equal("SC100", Ui.Row(form, "DeviceName")["Value"]);
			Ui.Close(form);
		}

		[Fact]
		public void AHexNumberKeepsItsBaseThroughSignKeysAndASavedFile()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "ScanTimeout", editor =>
			{
				// Switches the editor to hex display, so the default 30 shows as 0x1e.
				Ui.Call(editor, "OnHexDisplay", null, System.EventArgs.Empty);
				// A plus key leaves the hex text as it was.
				Ui.Call(editor, "OnKeyPress", new KeyPressEventArgs('+'));
				Assert.Equal("0x1e", editor.Text);
				editor.Text = "0x";
				// A minus key on the bare prefix is refused as well.
				Ui.Call(editor, "OnKeyPress", new KeyPressEventArgs('-'));
				Assert.Equal("0x", editor.Text);
				// 0x2d (45) is the value saved to the .scd file and expected back after reopening.
				editor.Text = "0x2d";
			});
			string scd = Ui.NewFile("changes.scd");
			Ui.Menu(form, "menuItemSave", scd);
			Ui.Close(form);

			form = Ui.Start();
			Ui.Menu(form, "menuItemOpenConfig", scd);
			FENLARIANumericBox box = (FENLARIANumericBox)Ui.Row(form, "ScanTimeout")["Control"];
			Assert.Equal("0x2d", box.Text);
			// The hex choice is saved along with the value, so the reopened editor has its hex
			// menu item checked.
			Assert.True(Ui.Field<MenuItem>(box, "m_miHexDisplay").Checked);
			Ui.Close(form);
		}

		[Fact]
		public void EditorsMatchWholeItemsAndTakeBackspaceInHex()
		{
			FENLARIAComboBox combo = new FENLARIAComboBox("string");
			combo.AddItem("10", "10");
			combo.AddItem("1", "1");
			// Items are matched as whole texts, so "1" finds the second item and is not taken as a
			// prefix of "10".
			Assert.Equal(1, combo.GetSelectedIndex("1"));

			KeyPressEventArgs backspace = new KeyPressEventArgs('\b');
			Ui.Call(new FENLARIAPasswordBox("hex"), "OnKeyPress", backspace);
			// Not handled means the backspace key passes through to the box in hex mode.
			Assert.False(backspace.Handled);
		}

		[Fact]
		public void ChoosingTheDeviceAgainCarriesTheLatestEdit()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "S");
			Ui.Edit(form, "DeviceName", "Scanner9");
			// Clicking the already-checked device item reloads the device.
			Ui.Field<MenuItem>(form, "menuItemDevice").MenuItems[0].PerformClick();

			Assert.Equal("Scanner9", Ui.Row(form, "DeviceName")["Value"]);
			Assert.Equal("Default", Ui.Status(form, "Language"));
			// The all-values export also carries the last typed value, not the earlier "S".
			Assert.Contains("\"DeviceName\"=\"Scanner9\"", ExportTests.Export(form, "menuItemCreateAllRegFile", "all.reg"));
			Ui.Close(form);
		}

		[Fact]
		public void AnEditorOpenWhileTheGridReloadsGivesNoOtherRowItsValue()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "Language", editor => { });
			// The reload happens while Language's editor is still open.
			Ui.Field<MenuItem>(form, "menuItemDevice").MenuItems[0].PerformClick();
			Ui.Edit(form, "ServerAddress", editor => { });

			Assert.Equal("Default", Ui.Status(form, "DeviceName"));
			Assert.Equal(": 0", Ui.ChangedCount(form));
			// The changes-only export is empty, so no row was counted as changed.
			Assert.Equal("", ExportTests.Export(form, "menuItemCreateRegFile", "none.reg"));
			Ui.Close(form);
		}

		[Fact]
		public void ExitWithUnsavedChangesAsksFirstAndCancelStays()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "Dock7");

			// Cancel at the save question keeps the form open.
			var boxes = Ui.Answering(DialogResult.Cancel, () => Ui.Field<MenuItem>(form, "menuItemExit").PerformClick());
			Assert.Equal(new[] { "Before Proceeding Save Changes?" }, boxes);
			Assert.True(form.Visible);

			// Yes, then a cancelled save dialog, stays too; so does Cancel at the title-bar close box.
			boxes = Ui.Answering(DialogResult.Yes, () => Ui.Field<MenuItem>(form, "menuItemExit").PerformClick());
			// Yes leads to the save dialog, which is cancelled because no file name is given, so
			// the form stays.
			Assert.Equal(new[] { "Before Proceeding Save Changes?", "Save FENLARIA Configuration Changes As" }, boxes);
			Assert.True(form.Visible);
			bool closed = false;
			form.Closed += delegate { closed = true; };
			boxes = Ui.Answering(DialogResult.Cancel, () => form.Close());
			Assert.Equal(new[] { "Before Proceeding Save Changes?" }, boxes);
			Assert.False(closed);

			// No discards the changes and lets the exit go ahead.
			Ui.Answering(DialogResult.No, () => Ui.Field<MenuItem>(form, "menuItemExit").PerformClick());
			Assert.False(form.Visible);
			form.Dispose();
		}
	}
}
