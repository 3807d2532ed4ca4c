/*
 * Wraps NumericUpDown in the same control interface as the other input boxes, so it can be read
 * and saved in the same way. The item methods do nothing, and GetSelectedIndex always returns 0.
 * GetDataString returns the displayed text. ToFile writes a type name and the data type, then
 * Increment, Maximum, Minimum and Value as decimals. FromFile reads those fields back in the same
 * order, starting after the type name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;

namespace ZenlaNia
{
    /// <summary>
    /// Summary description for FENLARIANumericUpDwn.
    /// </summary>
    public class FENLARIANumericUpDwn : NumericUpDown, ISCMControl
    {
        private System.ComponentModel.Container components;
        private string m_dataType = "";
        protected ListDictionary m_itemDataList = new ListDictionary(); 

        #region Constructor/Destructor

        public FENLARIANumericUpDwn(System.ComponentModel.IContainer container)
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

        public FENLARIANumericUpDwn(string dataType)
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
        protected override void Dispose(bool disposing)
        {
            if (disposing)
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

        public void AddItem(string text)
        {
        }

        public void AddItem(string text, string strVal)
        {
        }

        public string GetDataString
        {
            // The displayed text is what the control shows, not the Value decimal itself.
            get { return Text; }
        }

        public int GetSelectedIndex(string defaultVal)
        {
            return 0;
        }

        public void ToFile(BinaryWriter binWriter)
        {
            binWriter.Write("FENLARIANumericUpDwn");
            binWriter.Write(m_dataType);

            // Each Decimal is written as 16 bytes and must be read back with ReadDecimal in this
            // same order.
            binWriter.Write(Increment);         // Decimal
            binWriter.Write(Maximum);           // Decimal
            binWriter.Write(Minimum);           // Decimal
            binWriter.Write(Value);             // Decimal
        }

        public void FromFile(BinaryReader binReader)
        {
            try
            {
                m_dataType  = binReader.ReadString();
                // Maximum and Minimum are restored before Value, so the value is checked against
                // the saved range rather than the old one; NumericUpDown throws
                // ArgumentOutOfRangeException for a value outside its range.
                Increment   = binReader.ReadDecimal();
                Maximum     = binReader.ReadDecimal();
                Minimum     = binReader.ReadDecimal();
                Value       = binReader.ReadDecimal();
            }
            catch (IndexOutOfRangeException)
            {
                return;
            }
        }
        #endregion

    }
}
