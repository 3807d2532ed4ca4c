using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;

namespace ZenlaNia
{
	/// <summary>
	/// Summary description for FENLARIAComboBox.
	/// </summary>
	public class FENLARIAComboBox : ComboBox, ISCMControl
	{
        #region Variables
		private System.ComponentModel.Container components = null;
        private string m_dataType = "";
        /// <summary>
        /// Keyed by display text, so adding a duplicate text throws ArgumentException.
        /// </summary>
        protected ListDictionary m_itemDataList = new ListDictionary(); 
        #endregion

        #region Constructor/Destructor
        public FENLARIAComboBox(System.ComponentModel.IContainer container)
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

        public FENLARIAComboBox(string dataType)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_dataType = dataType;
        }

		// clean up any resources being used.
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

        public void AddItem(string text)
        {
            // An item added without a value stores "0".
            this.AddItem(text, "0");
        }

        public void AddItem(string text, string strVal)
        {
            m_itemDataList.Add(text, strVal);
            this.Items.Add(text);
        }

        public string GetDataString
        {
            get 
            {
                string tmpTxt = "";
                switch (m_dataType)
                {
                    case "index":
                        tmpTxt = Convert.ToString(this.SelectedIndex);
                        break;

                    case "string":
                    case "hex":
                    case "integer":
                        // Looks up the value by the displayed text; text that is not a key gives
                        // null.
                        tmpTxt = (string)m_itemDataList[Text];
                        break;
                }
                return tmpTxt;
            }
        }

        public int GetSelectedIndex(string defaultVal)
        {
            int retVal;

            switch (m_dataType)
            {
                case "index":
                    //The configured value represents the index
                    //.
                    try
                    {
                        retVal = Convert.ToInt32(defaultVal);
                    }
                    catch
                    {
                        retVal = -1;
                    }
                    break;

                case "string":
                case "integer":
                    //Find text value in list of items
                    //.
                    retVal = FindStringExact(defaultVal);
                    break;

                case "hex":
                    //Find hex value in list of item data
                    //.
                    foreach (string k in m_itemDataList.Keys)
                    {
                        // Maps a stored value back to its display text. The first match wins, and
                        // an unmatched value is searched as text instead.
                        if ((string)m_itemDataList[k] == defaultVal)
                        {
                            // Found match
                            defaultVal = k;
                            break;
                        }
                    }
                    //Find the item in the combo box that matches
                    retVal = FindStringExact(defaultVal);       // Find the item index within combobox
                    if (retVal < 0)
                    {
                        // Unlike the other types, a miss falls back to the first item.
                        retVal = 0; // couldn't find the item
                    }
                    break;
                default:
                    retVal = 0;
                    break;
            }
            return retVal;
        }

        public void ToFile(BinaryWriter binWriter)
        {
            binWriter.Write("FENLARIAComboBox");
            binWriter.Write(m_dataType);
            // Only the item data is saved; FromFile rebuilds the Items collection from its keys.
            binWriter.Write(Text);

            binWriter.Write(m_itemDataList.Count);      // int
            foreach (DictionaryEntry de in m_itemDataList)
            {
                binWriter.Write((string)de.Key);        // string
                binWriter.Write((string)de.Value);      // string
            }
        }

        public void FromFile(BinaryReader binReader)
        {
            try
            {
                // Cleared before reading, so if reading fails partway the list stays partly
                // filled.
                m_itemDataList.Clear();
                Items.Clear();

                m_dataType = binReader.ReadString();
                string tempTxt = binReader.ReadString();

                int cnt = binReader.ReadInt32();            // int
                string key;
                string val;
                for (int i=0; i<cnt; i++)
                {
                    key = binReader.ReadString();           // string
                    val = binReader.ReadString();           // string
                    m_itemDataList.Add(key, val);
                    Items.Add(key);
                }
                // Text is restored last, after the item data has been rebuilt.
                Text = tempTxt;
            }
            catch (IndexOutOfRangeException)
            {
                return;
            }
        }

        #endregion

    }
}
