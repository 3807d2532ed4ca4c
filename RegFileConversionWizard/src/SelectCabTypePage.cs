/*
 * Lets the user choose between the .cpf and .cab radio buttons, with .cpf checked at start. When
 * the user clicks Next, the choice is written into the hosting ConversionWizardSheet's CreateCpf.
 * SelectSaveFilePage later reads that value for its browse filter and to pick the conversion.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace RegFileConversionWizard
{
	/// <summary>
	/// Chooses the package to build: a .cpf provisioning package or a .cab package.
	/// </summary>
	public class SelectCabTypePage : WizardPage
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.RadioButton cpfRadioButton;
		private System.Windows.Forms.RadioButton cabRadioButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SelectCabTypePage()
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
				// The designer code here never assigns components, so it stays null; base.Dispose
				// is what disposes the child controls.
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
			this.cpfRadioButton = new System.Windows.Forms.RadioButton();
			this.cabRadioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(16, 16);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(392, 16);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Select the package type";
			// 
			// cpfRadioButton
			// 
			this.cpfRadioButton.Checked = true;
			this.cpfRadioButton.Location = new System.Drawing.Point(32, 56);
			this.cpfRadioButton.Name = "cpfRadioButton";
			this.cpfRadioButton.Size = new System.Drawing.Size(360, 24);
			this.cpfRadioButton.TabIndex = 1;
			this.cpfRadioButton.TabStop = true;
			this.cpfRadioButton.Text = ".cpf provisioning package";
			// 
			// cabRadioButton
			// 
			this.cabRadioButton.Location = new System.Drawing.Point(32, 88);
			this.cabRadioButton.Name = "cabRadioButton";
			this.cabRadioButton.Size = new System.Drawing.Size(360, 24);
			this.cabRadioButton.TabIndex = 2;
			this.cabRadioButton.Text = ".cab package";
			// 
			// SelectCabTypePage
			// 
			this.Controls.Add(this.cabRadioButton);
			this.Controls.Add(this.cpfRadioButton);
			this.Controls.Add(this.titleLabel);
			this.Name = "SelectCabTypePage";
			this.Size = new System.Drawing.Size(424, 320);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.SelectCabTypePage_SetActive);
			this.WizardNext += new System.ComponentModel.CancelEventHandler(this.SelectCabTypePage_WizardNext);
			this.ResumeLayout(false);

		}
		#endregion

		private void SelectCabTypePage_SetActive(object sender, CancelEventArgs e)
		{
			SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
		}

		/// <summary>
		/// Only the .cpf button is read, so any state where it is unchecked counts as .cab. The
		/// cast requires the page to be hosted in a ConversionWizardSheet.
		/// </summary>
		private void SelectCabTypePage_WizardNext(object sender, CancelEventArgs e)
		{
			((ConversionWizardSheet)ParentForm).CreateCpf = cpfRadioButton.Checked;
		}
	}
}
