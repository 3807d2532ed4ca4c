using System.Windows.Forms;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class EditingTests
	{
		[Fact]
		public void EditsAreCountedAndResetsBringTheDefaultsBack()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "Dock7");
			Ui.Edit(form, "Volume", editor => ((NumericUpDown)editor).UpButton());
			Assert.Equal("Changed", Ui.Status(form, "DeviceName"));
			Assert.Equal("Changed", Ui.Status(form, "Volume"));
			Assert.Equal(": 2", Ui.ChangedCount(form));

			// Right-click on the row's name, then "Reset to default".
			FENLARIADataGrid grid = Ui.Grid(form);
			System.Drawing.Rectangle cell = grid.GetCellBounds(grid.CurrentRowIndex, 1);
			Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
			grid.ContextMenu.MenuItems[0].PerformClick();
			Assert.Equal("Default", Ui.Status(form, "Volume"));
			Assert.Equal("5", Ui.Row(form, "Volume")["Value"]);
			Assert.Equal(": 1", Ui.ChangedCount(form));

			Ui.Menu(form, "menuItemRestore");
			Assert.Equal("Default", Ui.Status(form, "DeviceName"));
			Assert.Equal(": 0", Ui.ChangedCount(form));
			Ui.Close(form);
		}

		[Fact]
		public void ChoosingTheDeviceAgainCarriesTheLatestEdit()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "S");
			Ui.Edit(form, "DeviceName", "Scanner9");
			Ui.Field<MenuItem>(form, "menuItemDevice").MenuItems[0].PerformClick();

			Assert.Equal("Scanner9", Ui.Row(form, "DeviceName")["Value"]);
			Assert.Equal("Default", Ui.Status(form, "Language"));
			Assert.Contains("\"DeviceName\"=\"Scanner9\"", ExportTests.Export(form, "menuItemCreateAllRegFile", "all.reg"));
			Ui.Close(form);
		}

		[Fact]
		public void AnEditorOpenWhileTheGridReloadsGivesNoOtherRowItsValue()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "Language", editor => { });
			Ui.Field<MenuItem>(form, "menuItemDevice").MenuItems[0].PerformClick();
			Ui.Edit(form, "ServerAddress", editor => { });

			Assert.Equal("Default", Ui.Status(form, "DeviceName"));
			Assert.Equal(": 0", Ui.ChangedCount(form));
			Assert.Equal("", ExportTests.Export(form, "menuItemCreateRegFile", "none.reg"));
			Ui.Close(form);
		}

		[Fact]
		public void ExitWithUnsavedChangesAsksFirstAndCancelStays()
		{
			FENLARIAForm form = Ui.Start();
			Ui.Edit(form, "DeviceName", "Dock7");

			var boxes = Ui.Answering(DialogResult.Cancel, () => Ui.Field<MenuItem>(form, "menuItemExit").PerformClick());
			Assert.Equal(new[] { "Before Proceeding Save Changes?" }, boxes);
			Assert.True(form.Visible);

			Ui.Answering(DialogResult.No, () => Ui.Field<MenuItem>(form, "menuItemExit").PerformClick());
			Assert.False(form.Visible);
			form.Dispose();
		}
	}
}
