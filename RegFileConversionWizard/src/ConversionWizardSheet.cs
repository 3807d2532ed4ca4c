using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace RegFileConversionWizard
{
	public class ConversionWizardSheet : WizardSheet
	{
		private System.ComponentModel.IContainer components;

		// Chosen on the .reg file and package type pages; the output file page converts with them.
		public string RegFileName = "";
		public bool CreateCpf = true;

		public ConversionWizardSheet()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Pages are added in step order: welcome, .reg file choice, package type, output file,
			// then completion.
			Pages.Add(new WelcomePage());
			Pages.Add(new SelectRegFilePage());
			Pages.Add(new SelectCabTypePage());
			Pages.Add(new SelectSaveFilePage());
			Pages.Add(new CompletePage());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 141);
			this.Name = ".reg to .cpf conversion wizard";
			this.Load += new System.EventHandler(this.ConversionWizardSheet_Load);

		}
		#endregion

		private void ConversionWizardSheet_Load(object sender, System.EventArgs e)
		{

		}

	}
}
