using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace ZenlaNia
{
    /// <summary>
    /// Summary description for FENLARIATextBox.
    /// </summary>
    public class FENLARIATextBox : TextBox, ISCMControl
    {
        #region Variables

        protected string m_dataType = "";

        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors, Destructors

        public FENLARIATextBox(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public FENLARIATextBox(string dataType)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_dataType = dataType;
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

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Methods

        virtual public void AddItem(string text)
        {

        }

        virtual public void AddItem(string text, string strVal)
        {
        }

        virtual public string GetDataString
        {
            get { return Text; }
        }

        virtual public int GetSelectedIndex(string defaultVal)
        {
            return 0;
        }

        virtual public void ToFile(BinaryWriter binWriter)
        {
            // FromFile skips the tag, so the caller must read it first to choose which control to
            // build.
            binWriter.Write("FENLARIATextBox");
            binWriter.Write(m_dataType);

            // The data string, so a password box saves the password and not its mask.
            binWriter.Write(GetDataString);
        }

        virtual public void FromFile(BinaryReader binReader)
        {
            try
            {
                m_dataType = binReader.ReadString();
                Text = binReader.ReadString();
            }
            catch (IndexOutOfRangeException)
            {
                return;
            }
        }
        #endregion
    }
}
