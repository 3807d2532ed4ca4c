/*
 * Builds the conversion wizard sheet, enables visual styles and runs it as the main form.
 */
using System;
using System.Windows.Forms;

namespace RegFileConversionWizard
{
	public class Program
	{
		[STAThread]
		static void Main() 
		{
            ConversionWizardSheet wiz = new ConversionWizardSheet();
            Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(wiz);
		}
	}
}
