/*
 * Checks the Tools and Help menu items: signing runs without raising an error box, Convert opens
 * the .reg conversion wizard, and About shows the program name and version.
 */
using System.Windows.Forms;
using RegFileConversionWizard;
using Xunit;
using ZenlaNia;

namespace FENLARIA.Tests
{
	public class MenuTests
	{
		[Fact]
		public void ToolsAndHelpOpenTheirDialogs()
		{
			FENLARIAForm form = Ui.Start();

			// The signing tool's stand-in runs and returns, with no error box.
			Assert.Empty(Ui.Menu(form, "menuItemSigncpf"));

			// Dialogs closes each modal box with Cancel and returns the boxes, so the wizard can
			// be checked by its type.
			var wizard = Ui.Dialogs(DialogResult.Cancel, () => Ui.Field<MenuItem>(form, "menuItemConvertReg2Cab").PerformClick());
			Assert.IsType<ConversionWizardSheet>(Assert.Single(wizard));

			var about = Ui.Dialogs(DialogResult.OK, () => Ui.Field<MenuItem>(form, "menuItemAbout").PerformClick());
			Assert.Equal("About " + Globals.AppName, Assert.Single(about).Text);
			Assert.Contains("Version 2.1.0", Texts(about[0]));
			Ui.Close(form);
		}

		/// <summary>
		/// Joins the texts of the direct child controls with newlines, so the version line can be
		/// searched for.
		/// </summary>
		static string Texts(Control parent)
		{
			string texts = "";
			foreach (Control child in parent.Controls)
				texts += child.Text + "\n";
			return texts;
		}
	}
}
