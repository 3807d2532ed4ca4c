/*
 * Fixed-size dialog showing the application name from Globals.AppName and a version line built
 * from three numbers given by the caller. OK is the accept button and carries DialogResult.OK, so
 * both a click and Enter close the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia
{
	/// <summary>
	/// Help > About: the application name and version.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_nameLabel;
		private System.Windows.Forms.Label m_versionLabel;
		private System.Windows.Forms.Button okButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The texts are set after InitializeComponent because the labels don't exist until it
		/// creates them.
		/// </summary>
		public AboutBox(int major, int minor, int build)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = "About " + Globals.AppName;
			m_nameLabel.Text = Globals.AppName;
			// For example (2, 1, 340) gives "Version 2.1.340"; the numbers are printed without
			// padding.
			m_versionLabel.Text = string.Format("Version {0}.{1}.{2}", major, minor, build);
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
			this.m_nameLabel = new System.Windows.Forms.Label();
			this.m_versionLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_nameLabel
			// 
			this.m_nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_nameLabel.Location = new System.Drawing.Point(16, 16);
			this.m_nameLabel.Name = "m_nameLabel";
			this.m_nameLabel.Size = new System.Drawing.Size(264, 24);
			this.m_nameLabel.TabIndex = 0;
			// 
			// m_versionLabel
			// 
			this.m_versionLabel.Location = new System.Drawing.Point(16, 48);
			this.m_versionLabel.Name = "m_versionLabel";
			this.m_versionLabel.Size = new System.Drawing.Size(264, 16);
			this.m_versionLabel.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(112, 80);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 117);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.m_versionLabel);
			this.Controls.Add(this.m_nameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
