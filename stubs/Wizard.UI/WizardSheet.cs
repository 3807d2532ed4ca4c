// Stand-in for the Wizard.UI library (WizardSheet, the wizard pages and WizardButtons) that the
// conversion wizard is built on. No package registry serves it, so this is written from the
// wizard's own calls: only the members its sheet and pages use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
	/// <summary>
	/// The buttons a page can offer; Finish takes the place of Next.
	/// </summary>
	[Flags]
	public enum WizardButtons
	{
		None = 0,
		Back = 1,
		Next = 2,
		Finish = 4
	}

	/// <summary>
	/// A form that shows its Pages one at a time above a row of Back, Next, Finish and Cancel
	/// buttons.
	/// </summary>
	public class WizardSheet : Form
	{
		private List<WizardPage> m_pages = new List<WizardPage>();
		private int m_current = -1;
		private Panel m_pagePanel;
		private Panel m_buttonPanel;
		private Button m_backButton;
		private Button m_nextButton;
		private Button m_finishButton;
		private Button m_cancelButton;

		public WizardSheet()
		{
			InitializeComponent();
		}

		#region Designer-style layout
		private void InitializeComponent()
		{
			this.m_pagePanel = new System.Windows.Forms.Panel();
			this.m_buttonPanel = new System.Windows.Forms.Panel();
			this.m_backButton = new System.Windows.Forms.Button();
			this.m_nextButton = new System.Windows.Forms.Button();
			this.m_finishButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pagePanel
			// 
			this.m_pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pagePanel.Name = "m_pagePanel";
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Controls.Add(this.m_backButton);
			this.m_buttonPanel.Controls.Add(this.m_nextButton);
			this.m_buttonPanel.Controls.Add(this.m_finishButton);
			this.m_buttonPanel.Controls.Add(this.m_cancelButton);
			this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_buttonPanel.Name = "m_buttonPanel";
			this.m_buttonPanel.Size = new System.Drawing.Size(424, 44);
			// 
			// m_backButton
			// 
			this.m_backButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_backButton.Location = new System.Drawing.Point(100, 10);
			this.m_backButton.Name = "m_backButton";
			this.m_backButton.Size = new System.Drawing.Size(75, 23);
			this.m_backButton.Text = "< &Back";
			this.m_backButton.Click += new System.EventHandler(this.OnBack);
			// 
			// m_nextButton
			// 
			this.m_nextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_nextButton.Location = new System.Drawing.Point(175, 10);
			this.m_nextButton.Name = "m_nextButton";
			this.m_nextButton.Size = new System.Drawing.Size(75, 23);
			this.m_nextButton.Text = "&Next >";
			this.m_nextButton.Click += new System.EventHandler(this.OnNext);
			// 
			// m_finishButton
			// 
			this.m_finishButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_finishButton.Location = new System.Drawing.Point(175, 10);
			this.m_finishButton.Name = "m_finishButton";
			this.m_finishButton.Size = new System.Drawing.Size(75, 23);
			this.m_finishButton.Text = "&Finish";
			this.m_finishButton.Visible = false;
			this.m_finishButton.Click += new System.EventHandler(this.OnFinish);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(338, 10);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.Click += new System.EventHandler(this.OnCancel);
			// 
			// WizardSheet
			// 
			this.CancelButton = this.m_cancelButton;
			this.Controls.Add(this.m_pagePanel);
			this.Controls.Add(this.m_buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public List<WizardPage> Pages
		{
			get { return m_pages; }
		}

		/// <summary>
		/// Sizes the sheet to its largest page and shows the first one.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			Size pageSize = Size.Empty;
			foreach (WizardPage page in m_pages)
				pageSize = new Size(Math.Max(pageSize.Width, page.Width), Math.Max(pageSize.Height, page.Height));
			ClientSize = new Size(pageSize.Width, pageSize.Height + m_buttonPanel.Height);
			base.OnLoad(e);
			if (m_pages.Count > 0)
				ActivatePage(0);
		}

		private void ActivatePage(int index)
		{
			m_pagePanel.Controls.Clear();
			m_current = index;
			WizardPage page = m_pages[index];
			page.Dock = DockStyle.Fill;
			m_pagePanel.Controls.Add(page);
			page.RaiseSetActive();
		}

		/// <summary>
		/// Called by the active page to choose which buttons are enabled.
		/// </summary>
		internal void SetWizardButtons(WizardButtons buttons)
		{
			bool finish = (buttons & WizardButtons.Finish) != 0;
			m_backButton.Enabled = (buttons & WizardButtons.Back) != 0;
			m_nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
			m_nextButton.Visible = !finish;
			m_finishButton.Visible = finish;
		}

		private void OnBack(object sender, EventArgs e)
		{
			if (m_current > 0)
				ActivatePage(m_current - 1);
		}

		private void OnNext(object sender, EventArgs e)
		{
			// The page may refuse to move on, for example when its input is missing.
			if (m_pages[m_current].RaiseWizardNext() && m_current < m_pages.Count - 1)
				ActivatePage(m_current + 1);
		}

		private void OnFinish(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnCancel(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}

	/// <summary>
	/// Base of every page: raises SetActive when shown and WizardNext when the user clicks Next.
	/// </summary>
	public class WizardPage : UserControl
	{
		public event CancelEventHandler SetActive;
		public event CancelEventHandler WizardNext;

		protected void SetWizardButtons(WizardButtons buttons)
		{
			((WizardSheet)ParentForm).SetWizardButtons(buttons);
		}

		internal void RaiseSetActive()
		{
			if (SetActive != null)
				SetActive(this, new CancelEventArgs());
		}

		/// <summary>
		/// Returns false when a handler cancelled the move to the next page.
		/// </summary>
		internal bool RaiseWizardNext()
		{
			CancelEventArgs e = new CancelEventArgs();
			if (WizardNext != null)
				WizardNext(this, e);
			return !e.Cancel;
		}
	}

	/// <summary>
	/// A welcome or completion page, with the sidebar image along its left edge.
	/// </summary>
	public class ExternalWizardPage : WizardPage
	{
		protected Panel Sidebar;

		public ExternalWizardPage()
		{
			this.Sidebar = new System.Windows.Forms.Panel();
			this.Sidebar.BackColor = System.Drawing.SystemColors.Window;
			this.Sidebar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Sidebar.Dock = System.Windows.Forms.DockStyle.Left;
			this.Sidebar.Size = new System.Drawing.Size(145, 290);
			this.Controls.Add(this.Sidebar);
		}
	}
}
