/*
 * Final page of the wizard. The constructor builds three fixed labels in InitializeComponent. On
 * load, the inherited sidebar gets a bitmap read from this assembly's embedded resources. Each
 * time the page becomes active, only the Back and Finish buttons are enabled.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace RegFileConversionWizard
{
	public class CompletePage : ExternalWizardPage
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label introductionLabel;
		private System.Windows.Forms.Label promptLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CompletePage()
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
			this.introductionLabel = new System.Windows.Forms.Label();
			this.promptLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Sidebar
			// 
			this.Sidebar.Name = "Sidebar";
			this.Sidebar.Size = new System.Drawing.Size(145, 290);
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(165, 16);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(288, 28);
			this.titleLabel.TabIndex = 1;
			this.titleLabel.Text = "Completing to the Conversion Wizard";
			// 
			// introductionLabel
			// 
			this.introductionLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.introductionLabel.Location = new System.Drawing.Point(165, 56);
			this.introductionLabel.Name = "introductionLabel";
			this.introductionLabel.Size = new System.Drawing.Size(288, 44);
			this.introductionLabel.TabIndex = 2;
			this.introductionLabel.Text = "You have successfully completed the Convertion Wizard.";
			// 
			// promptLabel
			// 
			this.promptLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.promptLabel.Location = new System.Drawing.Point(165, 256);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(288, 16);
			this.promptLabel.TabIndex = 3;
			this.promptLabel.Text = "To close the wizard, click Finish.";
			// 
			// CompletePage
			// 
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.introductionLabel);
			this.Controls.Add(this.titleLabel);
			this.Name = "CompletePage";
			this.Size = new System.Drawing.Size(424, 320);
			this.Load += new System.EventHandler(this.CompletePage_Load);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.CompletePage_SetActive);
			this.Controls.SetChildIndex(this.titleLabel, 0);
			this.Controls.SetChildIndex(this.introductionLabel, 0);
			this.Controls.SetChildIndex(this.promptLabel, 0);
			this.Controls.SetChildIndex(this.Sidebar, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void CompletePage_SetActive(object sender, CancelEventArgs e)
		{
			SetWizardButtons(WizardButtons.Back | WizardButtons.Finish);
		}

		private void CompletePage_Load(object sender, System.EventArgs e)
		{
			Assembly myAsm = Assembly.GetExecutingAssembly();
			// The resource must exist under exactly this manifest name: GetManifestResourceStream
			// returns null otherwise, and the Bitmap constructor then throws.
			Sidebar.BackgroundImage = new Bitmap(myAsm.GetManifestResourceStream("RegFileConversionWizard.wizSidebar.bmp"));
		}
	}
}
