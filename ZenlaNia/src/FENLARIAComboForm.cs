using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;

namespace ZenlaNia
{
	/// <summary>
	/// Summary description for FENLARIAComboForm.
	/// </summary>
	public class FENLARIAComboForm : System.Windows.Forms.Panel, ISCMControl
	{
		/// <summary>
		/// Placeholder shown until the first Text assignment; that first assignment replaces it, so
		/// the first text set becomes the value RegistryText treats as "nothing selected".
		/// </summary>
		protected string m_origText = "Select an Item";
		protected bool   m_bOrigText = true;

		private const int WM_COMMAND = 0x111;
		protected System.ComponentModel.Container components = null;
		protected string   m_unClipText;
		protected Bitmap   m_checkComboBmp;
		protected Label    m_label;
		protected PictureBox  m_pictureBox;
		protected Form     m_dropDown;
        protected ListDictionary m_itemDataList = new ListDictionary(); 


		#region Constructor/Destructor

		public FENLARIAComboForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			System.Reflection.Assembly executingAssem = System.Reflection.Assembly.GetExecutingAssembly();
			// The resource name must match the embedded bitmap's manifest name exactly, or the
			// stream is null and the Bitmap constructor throws.
			m_checkComboBmp = new Bitmap(executingAssem.GetManifestResourceStream("FENLARIA.CheckComboBox.bmp"));

			m_label = new Label();
			m_pictureBox = new PictureBox();

			m_label.BackColor = System.Drawing.SystemColors.Window;
			m_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			m_label.Dock = System.Windows.Forms.DockStyle.Fill;
			m_label.Location = new System.Drawing.Point(0, 0);
			m_label.Name = "m_label";
			m_label.Size = new System.Drawing.Size(200, 25);
			m_label.TabIndex = 0;
			m_label.Text = "label1";
			m_label.Click += new EventHandler(OnClick);

			m_pictureBox.Dock = System.Windows.Forms.DockStyle.Right;
			m_pictureBox.Image = m_checkComboBmp;
			m_pictureBox.Location = new System.Drawing.Point(184, 0);
			m_pictureBox.Name = "m_pictureBox";
			m_pictureBox.Size = new System.Drawing.Size(16, 20);
			m_pictureBox.TabIndex = 1;
			m_pictureBox.TabStop = false;
			m_pictureBox.Click += new EventHandler(OnClick);

			// The picture box is added before the label so that docking gives it the right edge
			// and the label fills what is left.
			this.Controls.Add(m_pictureBox);
			this.Controls.Add(m_label);


			m_dropDown = new Form();

			m_dropDown.Visible         = false;
			m_dropDown.FormBorderStyle = FormBorderStyle.None;
			m_dropDown.WindowState     = FormWindowState.Minimized;
			// Showing the form once while minimized and invisible, then hiding it, forces its
			// window handle to exist before the first drop-down, so the first click does not flash
			// it in the normal state. ShowInTaskbar is set first: changing it later recreates the
			// handle, which leaves a stray window on screen.
			m_dropDown.ShowInTaskbar = false;
			m_dropDown.Show();

			m_dropDown.Hide();
			m_dropDown.WindowState = FormWindowState.Normal;
			m_dropDown.TopMost       = true;
			m_dropDown.MaximizeBox   = false;
			m_dropDown.MinimizeBox   = false;
			m_dropDown.ControlBox    = false;
			// Any loss of activation, such as a click elsewhere, closes the drop-down.
			m_dropDown.Deactivate   += new EventHandler(DropDownDecativated);

			this.BorderStyle = BorderStyle.Fixed3D;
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
				// The drop-down is a top-level form of its own, so the control's disposal does
				// not reach it.
				m_dropDown.Dispose();
				m_checkComboBmp.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// The text associated with the control
		/// </summary>
		override public string Text
		{
			get 
			{
				m_label.Text = FitTextToControl(m_unClipText);
				return m_label.Text;
			}
			set 
			{
				// Only the first assignment is kept as the placeholder; later assignments leave
				// m_origText unchanged.
				if (m_bOrigText)
				{
					m_origText = value;
					m_bOrigText = false;
				}
				m_unClipText = value;
				m_label.Text = FitTextToControl(value);
				OnTextChanged(EventArgs.Empty);
			}
		}

        public string RegistryText
        {
            get
            {
                m_label.Text = FitTextToControl(m_unClipText);
                string selectedStr = m_label.Text;
                // The placeholder text maps to an empty string, so an untouched control reads as
                // having no value.
                if (m_unClipText == m_origText)
                {
                    selectedStr = "";
                }
                return selectedStr;
            }
        }
		#endregion

		#region Methods

		protected string FitTextToControl(string text)
		{
			return text;
		}

		protected void DropDownDecativated(object sender, EventArgs e)
		{
			m_dropDown.Hide();  
		}

		virtual protected void OnClick(object sender, System.EventArgs e)
		{
			((Control)sender).Focus();

			int width  = Bounds.Width;
			int height = Height;

			// Fixed at seven rows, so the drop-down height is always 7 * (label height - 3); with
			// a 25-pixel label that gives 154 pixels.
			int numRows     = 7;
			height = (numRows < 7) ? ((numRows * (m_label.Height-3))) : (7 * (m_label.Height-3));

			m_dropDown.Size     = new Size(width, height);
			// Placed in screen coordinates just under the label, overlapping it by 2 pixels so it
			// appears attached.
			m_dropDown.Location = this.PointToScreen(new Point(m_label.Left-2, m_label.Bottom-2));

			m_dropDown.Visible = true;
			m_dropDown.Focus();
		}
        
        virtual public void AddItem(string text)
        {

        }

        virtual public int GetSelectedIndex(string defaultVal)
        {
            return 0;
        }

        virtual public void AddItem(string text, string strVal)
        {

        }

        virtual public string GetDataString
        {
            get { return "";}
        }
        /// <summary>
        /// Writes nothing, so this control adds no record to the configuration file.
        /// </summary>
        virtual public void ToFile(BinaryWriter binWriter)
        {
        }

        virtual public void FromFile(BinaryReader binReader)
        {
        }
		
		#endregion
	}
}
