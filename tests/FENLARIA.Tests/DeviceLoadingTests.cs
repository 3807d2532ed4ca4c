/*
 * Checks what starting on SC100 shows. The Device menu lists the one template found and checks it,
 * and the tree holds the template's categories. The grid's view shows only the selected category's
 * parameters, in template order and all Default. Selecting a sub-category refilters the grid and
 * shows that category's description.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class DeviceLoadingTests
	{
		static string[] Params(FENLARIADataGrid grid)
		{
			// DataSource is a DataView, so this returns only the rows the grid currently shows, in
			// view order.
			return ((DataView)grid.DataSource).Cast<DataRowView>().Select(r => (string)r["Param"]).ToArray();
		}

		[Fact]
		public void StartFindsTheTemplateAndLoadsTheNamedDevice()
		{
			using (FENLARIAForm form = Ui.Start())
			{
				MenuItem deviceMenu = Ui.Field<MenuItem>(form, "menuItemDevice");
				// There is one item per template found beside the exe; only SC100 appears, since
				// Other.sct is written only when Ui.Start gets a template.
				Assert.Equal(new[] { "SC100" }, deviceMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.True(deviceMenu.MenuItems[0].Checked);

				FENLARIATreeView tree = Ui.Field<FENLARIATreeView>(form, "m_treeView");
				FENLARIADataGrid grid = Ui.Grid(form);
				Assert.Equal("Device", tree.Nodes[0].Text);
				Assert.Equal("Scanning", tree.Nodes[0].Nodes[0].Text);
				Assert.Equal(new[] { "DeviceName", "SerialNumber", "Language", "ServerAddress", "AdminPassword", "AllowedHosts" }, Params(grid));
				Assert.All(((DataView)grid.DataSource).Cast<DataRowView>(), r => Assert.Equal("Default", r["Status"]));

				// Choosing the sub-category filters the grid to its parameters.
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Assert.Equal(new[] { "Symbologies", "ScanTimeout", "Volume", "Beep" }, Params(grid));
				// The box puts "Description:" and a CRLF before the category's text.
				Assert.Equal("Description:\r\nHow the scanner reads and reports bar codes.", Ui.Field<TextBox>(form, "m_descriptionBox").Text);
			}
		}
	}
}
