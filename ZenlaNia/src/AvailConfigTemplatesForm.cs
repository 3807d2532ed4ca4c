/*
 * Shows a dialog saying that no installed template matches a saved configuration, and lets the
 * user pick a device from a list built from the dictionary passed to the constructor. The
 * constructor fills the description with the device, the file version and the file name. Load adds
 * one row per dictionary entry and selects the first row. OK or a double-click records the
 * selected row's device name and closes with DialogResult.OK, and Cancel closes with
 * DialogResult.Cancel. Callers read SelectedDeviceName once the dialog has closed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace ZenlaNia
{
    /// <summary>
    /// Summary description for AvailConfigTemplatesForm.
    /// </summary>
    public class AvailConfigTemplatesForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label m_DescriptLabel;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Keys are cast to string and values to ConfigFileInfo in Load, so entries of other types
        /// throw there; it is read only when the form loads.
        /// </summary>
        private ListDictionary m_dev2Version;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// Holds the first row's text after Load and is replaced by the selected row's text on OK.
        /// </summary>
        private string m_selDeviceName;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public AvailConfigTemplatesForm(string devName, string fileVers, string path, ListDictionary dev2Version)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_dev2Version = dev2Version;

            string fileName = GetFileNameFromPath(path);

            // The \n escapes break the label into a header line, a blank line and one line each
            // for device, version and file.
            m_DescriptLabel.Text = string.Format("No installed Corvane Config Template supports the saved config:\n\nDevice = {0}\nFile Vers = {1}\nFile: {2}", devName, fileVers, fileName);
            Update();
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
            this.m_DescriptLabel = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_DescriptLabel
            // 
            this.m_DescriptLabel.Location = new System.Drawing.Point(8, 8);
            this.m_DescriptLabel.Name = "m_DescriptLabel";
            this.m_DescriptLabel.Size = new System.Drawing.Size(336, 80);
            this.m_DescriptLabel.TabIndex = 0;
            this.m_DescriptLabel.Text = "label1";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 128);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(352, 160);
            this.listView1.TabIndex = 1;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.okButton_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Device";
            this.columnHeader1.Width = 257;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "File Version";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 91;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(344, 40);
            this.label2.TabIndex = 2;
            this.label2.Text = "Some of the saved configuration parameters might not be supported";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(80, 344);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(184, 344);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(336, 32);
            this.label3.TabIndex = 5;
            this.label3.Text = "Select a Corvane Configuration Template from the following list to open the saved c" +
                "onfiguration";
            // 
            // AvailConfigTemplatesForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(352, 373);
            this.ControlBox = false;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.m_DescriptLabel);
            this.MinimizeBox = false;
            this.Name = "AvailConfigTemplatesForm";
            this.Text = "Unsupported Saved Configuration ";
            this.Load += new System.EventHandler(this.AvailConfigTemplatesForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        public string SelectedDeviceName
        {
            get { return m_selDeviceName; }
            set { m_selDeviceName = value; }
        }

        public string GetFileNameFromPath(string path)
        {
            char[] delimiter = { '\\' };  
            string[] split = path.Split(delimiter);
            return split[split.GetLength(0)-1];
        }
        private void AvailConfigTemplatesForm_Load(object sender, System.EventArgs e)
        {
            foreach (DictionaryEntry de in m_dev2Version)
            {
                ListViewItem lvItem = new ListViewItem((string)de.Key);
                lvItem.SubItems.Add(((ConfigFileInfo)de.Value).Version);
                listView1.Items.Add(lvItem);
            }

            // Preselecting the first row means OK without any click still yields a device name.
            listView1.Items[0].Selected = true;
            m_selDeviceName = listView1.Items[0].Text;
        }

        /// <summary>
        /// Also wired to the list's DoubleClick, so double-clicking a row accepts it.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // With no row selected, the name stored by Load is kept.
            if (listView1.SelectedItems.Count > 0)
            {
                m_selDeviceName = listView1.SelectedItems[0].Text;
            }
            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
