/*
 * Asks for the package path and runs the conversion when the user clicks Next. The browse filter
 * and the conversion method both follow the sheet's CreateCpf, and the input comes from its
 * RegFileName. Both values are set by earlier pages' Next handlers, so those pages must come
 * before this one. An empty path is refused with a warning, and the wizard stays on the page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace RegFileConversionWizard
{
	/// <summary>
	/// Asks where to write the package, then converts the chosen .reg file on Next.
	/// </summary>
	public class SelectSaveFilePage : WizardPage
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label fileLabel;
		private System.Windows.Forms.TextBox fileTextBox;
		private System.Windows.Forms.Button browseButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SelectSaveFilePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.fileLabel = new System.Windows.Forms.Label();
			this.fileTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(16, 16);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(392, 16);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Select the output file";
			// 
			// fileLabel
			// 
			this.fileLabel.Location = new System.Drawing.Point(16, 56);
			this.fileLabel.Name = "fileLabel";
			this.fileLabel.Size = new System.Drawing.Size(392, 16);
			this.fileLabel.TabIndex = 1;
			this.fileLabel.Text = "Type or browse to the package to create, then click Next:";
			// 
			// fileTextBox
			// 
			this.fileTextBox.Location = new System.Drawing.Point(16, 80);
			this.fileTextBox.Name = "fileTextBox";
			this.fileTextBox.Size = new System.Drawing.Size(304, 20);
			this.fileTextBox.TabIndex = 2;
			this.fileTextBox.Text = "";
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(332, 78);
			this.browseButton.Name = "browseButton";
			this.browseButton.TabIndex = 3;
			this.browseButton.Text = "Browse...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// SelectSaveFilePage
			// 
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.fileTextBox);
			this.Controls.Add(this.fileLabel);
			this.Controls.Add(this.titleLabel);
			this.Name = "SelectSaveFilePage";
			this.Size = new System.Drawing.Size(424, 320);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.SelectSaveFilePage_SetActive);
			this.WizardNext += new System.ComponentModel.CancelEventHandler(this.SelectSaveFilePage_WizardNext);
			this.ResumeLayout(false);

		}
		#endregion

		private void SelectSaveFilePage_SetActive(object sender, CancelEventArgs e)
		{
			SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlgSaveAs = new SaveFileDialog();
			// The filter is chosen each time Browse is clicked, so going Back and switching the
			// package type changes it on the next click.
			if (((ConversionWizardSheet)ParentForm).CreateCpf)
				dlgSaveAs.Filter = ".cpf Files (*.cpf)|*.cpf";
			else
				dlgSaveAs.Filter = ".cab Files (*.cab)|*.cab";
			dlgSaveAs.Title = "Create Package As";
			if (dlgSaveAs.ShowDialog() == DialogResult.OK)
				fileTextBox.Text = dlgSaveAs.FileName;
		}

		private void SelectSaveFilePage_WizardNext(object sender, CancelEventArgs e)
		{
			string outFile = fileTextBox.Text.Trim();
			// Only emptiness is checked here: unlike the .reg page, the output path need not exist
			// yet.
			if (outFile.Length == 0)
			{
				MessageBox.Show("Please choose the package file to create.", "Select the output file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
				return;
			}
			ConversionWizardSheet sheet = (ConversionWizardSheet)ParentForm;
			// The conversion runs inside the Next handler with Cancel left false, so the sheet
			// moves on only after ConvertReg2Cpf or ConvertReg2Cab returns.
			Conversion conversion = new Conversion();
			if (sheet.CreateCpf)
				conversion.ConvertReg2Cpf(sheet.RegFileName, outFile);
			else
				conversion.ConvertReg2Cab(sheet.RegFileName, outFile);
		}
	}
}
