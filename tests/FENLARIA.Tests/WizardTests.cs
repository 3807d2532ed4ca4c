using System.Windows.Forms;
using RegFileConversionWizard;
using Xunit;

namespace FENLARIA.Tests
{
	public class WizardTests
	{
		[Fact]
		public void NextRefusesAnEmptyRegFilePath()
		{
			using (ConversionWizardSheet wizard = new ConversionWizardSheet())
			{
				wizard.Show();
				Assert.Empty(Ui.Answering(DialogResult.OK, () => Ui.Button(wizard, "&Next >").PerformClick()));
				Assert.NotNull(Ui.Find<SelectRegFilePage>(wizard));

				var boxes = Ui.Answering(DialogResult.OK, () => Ui.Button(wizard, "&Next >").PerformClick());

				Assert.Equal(new[] { "Select the .reg file" }, boxes);
				Assert.NotNull(Ui.Find<SelectRegFilePage>(wizard));
			}
		}
	}
}
