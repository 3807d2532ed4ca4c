/*
 * Provides an integer text box that works in decimal or hex, with a context menu for editing and
 * for switching bases. The base lives in m_nBase and is mirrored by the Hex Display check mark;
 * key filtering, text handling and conversion all consult one or the other, so both are changed
 * together. Key presses are limited to digits and hex letters, and the sign keys rewrite the whole
 * value. Leaving the control checks the value against MinValue and MaxValue. GetDataString gives
 * decimal or 0x-prefixed text according to the data type. ToFile and FromFile write and read the
 * data type, text, base, minimum and maximum in one fixed order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace ZenlaNia
{
    /// <summary>
    /// Summary description for FENLARIANumericBox.
    /// </summary>
    public class FENLARIANumericBox : FENLARIATextBox
    {
        #region Variables

        #region Private

        private System.ComponentModel.Container components = null;
        private ContextMenu m_popUp;
        private MenuItem m_miUndo;
        private MenuItem m_miCut;
        private MenuItem m_miCopy;
        private MenuItem m_miPaste;
        private MenuItem m_miDelete;
        private MenuItem m_miSelectAll;
        /// <summary>
        /// Its Checked state is the hex flag read by OnKeyPress and OnTextChanged; BaseType,
        /// OnHexDisplay and FromFile keep it in step with m_nBase.
        /// </summary>
        private MenuItem m_miHexDisplay;

        /// <summary>
        /// Radix handed to Convert.ToInt32 and Convert.ToString; the code here sets only 10 or 16.
        /// </summary>
        private int m_nBase = 10;
        /// <summary>
        /// The bounds start at the full int range, so OnLostFocus accepts any parsable value until
        /// MinValue or MaxValue is set.
        /// </summary>
        private int m_nMin  = Int32.MinValue;
        private int m_nMax  = Int32.MaxValue;

        #endregion

        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// The designer constructor passes an empty data type to the base, so GetDataString returns
        /// "" until a data type is set.
        /// </summary>
        public FENLARIANumericBox(System.ComponentModel.IContainer container) : base("")
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Creates the menu items that BaseType, OnKeyPress, OnTextChanged and OnHexDisplay
            // read, so each constructor calls it before the control is used.
            InitContextMenu();
        }

        public FENLARIANumericBox(string dataType) : base(dataType)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            InitContextMenu();
        }

        public string BaseType
        {
            // The getter derives the data type from the base and stores it, so after a Hex Display
            // toggle reading BaseType turns "integer" into "hex"; any other type, such as
            // "string", becomes "integer" at base 10.
            get
            {
                switch (m_nBase)
                {
                    case 10:
                        m_dataType = "integer";
                        break;
                    case 16:
                        m_dataType = "hex";
                        break;
                }
                return m_dataType;
            }

            set
            {
                m_dataType = value;

                // Any value other than "hex" leaves the box in decimal, though m_dataType keeps
                // the string as given.
                switch (value)
                {
                    case "integer":
                        m_nBase = 10;
                        m_miHexDisplay.Checked = false;
                        break;

                    case "hex":
                        m_nBase = 16;
                        m_miHexDisplay.Checked = true;
                        break;

                    default:
                        m_nBase = 10;
                        m_miHexDisplay.Checked = false;
                        break;
                }
            }
        }

        public int Base
        {
            get {return m_nBase;}
        }

        private void InitContextMenu()
        {
            // Create the context menu
            m_popUp         = new ContextMenu();
            // OnPopup recomputes which items are enabled each time the menu opens.
            m_popUp.Popup  += new EventHandler(OnPopup);

            m_miUndo        = new MenuItem("Undo",        new EventHandler(OnUndo));
            m_miCut         = new MenuItem("Cut",         new EventHandler(OnCut));
            m_miCopy        = new MenuItem("Copy",        new EventHandler(OnCopy));
            m_miPaste       = new MenuItem("Paste",       new EventHandler(OnPaste));
            m_miDelete      = new MenuItem("Delete",      new EventHandler(OnDelete));
            m_miSelectAll   = new MenuItem("Select All",  new EventHandler(OnSelectAll));
            m_miHexDisplay  = new MenuItem("Hex Display", new EventHandler(OnHexDisplay));

            m_popUp.MenuItems.Add(m_miUndo);
            // A "-" caption makes a separator line between groups of items.
            m_popUp.MenuItems.Add(new MenuItem("-"));
            m_popUp.MenuItems.Add(m_miCut);
            m_popUp.MenuItems.Add(m_miCopy);
            m_popUp.MenuItems.Add(m_miPaste);
            m_popUp.MenuItems.Add(m_miDelete);
            m_popUp.MenuItems.Add(new MenuItem("-"));
            m_popUp.MenuItems.Add(m_miSelectAll);
            m_popUp.MenuItems.Add(new MenuItem("-"));
            m_popUp.MenuItems.Add(m_miHexDisplay);

            // Replaces the TextBox's built-in context menu with this one.
            ContextMenu = m_popUp;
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

        #region Properties
        /// <summary>
        /// Property: MaxValue
        /// 
        /// Sets/Gets the maximum integer value accepted be the control.
        /// </summary>
        public int MaxValue
        {
            // OnLostFocus compares the parsed value against this bound.
            get {return m_nMax;}
            set
            {
                if (value < Int32.MaxValue)
                {
                    m_nMax = value;
                }
                else
                {
                    m_nMax = Int32.MaxValue;
                }
            }
        }

        /// <summary>
        /// Property: MinValue
        /// 
        /// Sets/Gets the minimum integer value accepted be the control.
        /// </summary>
        public int MinValue
        {
            get {return m_nMin;}
            set
            {
                if (value > Int32.MinValue)
                {
                    m_nMin = value;
                }
                else
                {
                    m_nMin = Int32.MinValue;
                }
            }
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

        /// <summary>
        /// Filters typed characters before the base class inserts them; setting e.Handled drops the
        /// character.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char key = e.KeyChar;

            if (Char.IsControl(key))
            {
                // Backspace is blocked whenever hex is on and the text is two characters long,
                // whatever the caret position, so "0x" cannot be erased.
                if (key == 8)  // backspace
                {
                    if (m_miHexDisplay.Checked && Text.Length == 2)
                    {
                        // don't delete the 0x
                        e.Handled = true;
                    }
                }
            }
            else
            {
                // The sign and caret handling below applies only when there is text that is more
                // than a bare sign.
                string tempTxt = Text;
                bool isSignDigit = (tempTxt == "-" || tempTxt == "+");

                if (tempTxt.Length > 0 && !isSignDigit)
                {
                    int selStart = SelectionStart;

                    int val;
                    
                    try
                    {
                        // val is used only to decide whether the caret must shift for a sign
                        // change; unparsable text counts as MinValue.
                        val = Convert.ToInt32(tempTxt, m_nBase);
                    }
                    catch 
                    {
                        //This attempt to convert to a number not in 0..n+ or 0..-n range
                        val = m_nMin;
                    }

                    // Process negative values
                    if (key == '-')
                    {
                        // A '-' put in front of a positive number pushes the digits right by one,
                        // e.g. "25" with the caret at 2 becomes "-25" with the caret at 3.
                        if (val > 0)
                        {
                            selStart++;
                        }
                        // The sign keys re-parse the text; unparsable text (such as "0x" alone) is
                        // left as it is. The result is written in the current base; for example
                        // "0x1f" in base 16 becomes "0xffffffe1", which is -31.
                        try
                        {
                            // Math.Abs throws an OverflowException for Int32.MinValue, so that
                            // value is left as it is.
                            val = -Math.Abs(Convert.ToInt32(tempTxt, m_nBase));
                            Text = (m_nBase == 16) ? "0x" + Convert.ToString(val, 16) : val.ToString();
                        }
                        catch (Exception)
                        {
                        }
                        // The sign key has already been applied to the text, so the character
                        // itself is not inserted.
                        e.Handled = true;
                    }
                        // Process positive values
                    else if (key == '+')
                    {
                        // Dropping a leading '-' moves the digits left by one, so the caret moves
                        // back with them.
                        if (val < 0)
                        {
                            selStart--;
                        }
                        try
                        {
                            val = Math.Abs(Convert.ToInt32(tempTxt, m_nBase));
                            Text = (m_nBase == 16) ? "0x" + Convert.ToString(val, 16) : val.ToString();
                        }
                        catch (Exception)
                        {
                        }
                        // As with '-', the '+' character is consumed and not typed.
                        e.Handled = true;
                    }
                        // Only process numbers
                    else if (!Char.IsDigit(key))
                    {
                        // In hex mode, letters beyond 'f' or 'F' are rejected; in decimal mode
                        // every non-digit is rejected.
                        if (m_miHexDisplay.Checked)
                        {
                            if (Char.IsLetter(key))
                            {
                                if (Char.ToLower(key) > 'f')
                                {
                                    // Only process letters A-F
                                    e.Handled = true;
                                }
                            }
                        }
                        else
                        {
                            // Only accept letters in Hex mode
                            e.Handled = true;
                        }
                    }
                    // Assigning Text moves the caret, so the position taken before the edit,
                    // shifted for a sign change, is put back.
                    SelectionStart = selStart;
                }
                    //Only process numbers
                else if (!Char.IsDigit(key))
                {
                    // For empty text or a bare sign, the same digit and hex-letter filter applies,
                    // and '-' and '+' get no special handling.
                    if (m_miHexDisplay.Checked)
                    {
                        if (Char.IsLetter(key))
                        {
                            if (Char.ToLower(key) > 'f')
                            {
                                // Only process letters A-F
                                e.Handled = true;
                            }
                        }
                    }
                    else
                    {
                        // Only accept letters in Hex mode
                        e.Handled = true;
                    }
                }
            }
            // Raises KeyPress for listeners; a character marked as handled is still not inserted.
            base.OnKeyPress(e);
        }

        #region Context Menu Handlers
        private void OnUndo(object sender, EventArgs e)
        {
            Undo();
        }

        private void OnCut(object sender, EventArgs e)
        {
            Cut();
        }

        private void OnCopy(object sender, EventArgs e)
        {
            Copy();
        }

        private void OnPaste(object sender, EventArgs e)
        {
            Paste();
        }

        private void OnDelete(object sender, EventArgs e)
        {
            Clear();
        }

        private void OnSelectAll(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Switches the base and rewrites the text in the new base, e.g. "255" becomes "0xff" and
        /// "0xffffffff" becomes "-1".
        /// </summary>
        private void OnHexDisplay(object sender, EventArgs e)
        {
            bool chkd = !m_miHexDisplay.Checked;
            m_miHexDisplay.Checked = chkd;

            string txt;
            int val;
            if (chkd)
            {
                try
                {
                    // m_nBase is set before parsing, so the base changes even when the conversion
                    // fails.
                    m_nBase = 16;
                    val = Convert.ToInt32(Text, 10);
                    txt = "0x" + Convert.ToString(val, 16);
                }
                catch (Exception)
                {
                    // Text that is not decimal, including empty text, becomes a bare "0x" prefix.
                    txt = "0x";
                }
            }
            else
            {
                try
                {
                    m_nBase = 10;
                    val = Convert.ToInt32(Text, 16);
                    txt = Convert.ToString(val, 10);
                }
                catch (Exception)
                {
                    // Text that is not hex, such as a lone "0x", becomes "0".
                    txt = "0";
                }
            }
            // Assigned last so that OnTextChanged sees the new base and check mark.
            Text = txt;
        }

        private void OnPopup(object sender, EventArgs e)
        {
            // -------- Process the Undo menu --------
            if (CanUndo)
            {
                m_miUndo.Enabled = true;
            }
            else
            {
                m_miUndo.Enabled = false;
            }

            // -------- Process the Cut, Copy and Delete menus --------
            bool isSelection = false;

            // Cut, Copy and Delete act on the selection, so they are enabled only when something
            // is selected.
            if (SelectionLength > 0)
            {
                isSelection = true;
            }

            m_miCut.Enabled  = isSelection;
            m_miCopy.Enabled = isSelection;
            m_miDelete.Enabled = isSelection;

            // -------- Process the Paste menu --------
            IDataObject dataObj = Clipboard.GetDataObject();

            bool enablePaste = false;

            // Paste is enabled when the clipboard holds text.
            if (dataObj.GetDataPresent(DataFormats.Text))
            {
                enablePaste = true;
            }
            m_miPaste.Enabled = enablePaste;
        }

        #endregion

        #region Get/Set Registry Data Methods

        /// <summary>
        /// Parses the text in the current base and rewrites it in decimal, e.g. "0x1f" at base 16
        /// gives "31"; text that does not parse is returned unchanged.
        /// </summary>
        public string GetIntegerString()
        {
            string txt = Text;

            try
            {
                int val = Convert.ToInt32(txt, m_nBase);
                txt = Convert.ToString(val, 10);
            }
            catch (Exception)
            {
            }
            return txt;
        }

        /// <summary>
        /// Rewrites the text as 0x-prefixed hex, e.g. "31" at base 10 gives "0x1f" and "-1" gives
        /// "0xffffffff"; text that does not parse is returned unchanged.
        /// </summary>
        public string GetHexString()
        {
            string txt = Text;

            try
            {
                int val = Convert.ToInt32(txt, m_nBase);
                txt = "0x" + Convert.ToString(val, 16);
            }
            catch (Exception)
            {
            }
            return txt;
        }
        #endregion

        #region TextBox Overrides
        override public string Text
        {
            get 
            {
                // Not fully validated yet, let the Wizard class do the final validation
                return(base.Text);
            }

            set
            {
                base.Text = value;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            string tempStr = Text;

            // Only empty text is acted on here.
            if (tempStr.Length > 0)
            {
                try
                {
                    Convert.ToInt32(Text, m_nBase);
                }
                catch (Exception)
                {
                }
            }
            else if (m_miHexDisplay.Checked)
            {
                // Setting Text calls this handler again with "0x", which is not empty, so there is
                // only one extra pass; the caret is then put after the prefix.
                Text = "0x";
                SelectionStart = Text.Length;
            }
            base.OnTextChanged(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            int val;
            string txt = Text;

            // Empty text skips the range check.
            if (txt.Length > 0)
            {
                try
                {
                    val = Convert.ToInt32(Text, m_nBase);
                }
                catch (Exception)
                {
                    //This attempt to convert to a number not in 0..n+ or 0..-n range
                    val = m_nMin;
                }

                // Unparsable text was given the value MinValue, so it is not reported as long as
                // MinValue does not exceed MaxValue.
                if (val > m_nMax || val < m_nMin)
                {
                    string errBoxMsg;
                    if (m_nBase == 16)
                    {
                        // {0:X} prints uppercase hex with no padding; negative numbers appear in
                        // two's complement, e.g. -1 as 0xFFFFFFFF.
                        errBoxMsg = string.Format("The current value (0x{0:X}) is not between the minimum (0x{1:X}) and maximum (0x{2:X}) values." + 
                                                  "\nPlease enter a valid value.", val, m_nMin, m_nMax);
                    }
                    else
                    {
                        errBoxMsg = string.Format("The current value ({0}) is not between the minimum ({1}) and maximum ({2}) values." +
                                                  "\nPlease enter a valid value.", val, m_nMin, m_nMax);
                    }
                    MessageBox.Show(errBoxMsg, "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Focus is taken back and base.OnLostFocus is skipped, so LostFocus is not
                    // raised while the value is out of range.
                    this.Focus();
                }
                else
                {
                    base.OnLostFocus (e);
                }
            }
            else
            {
                base.OnLostFocus (e);
            }
        }
        #endregion

        /// <summary>
        /// Uses m_dataType as stored by the constructor, the BaseType property or FromFile; the
        /// base alone does not change it. An unknown data type returns "".
        /// </summary>
        public override string GetDataString
        {
            get 
            {
                string tmpTxt = "";

                switch (m_dataType)
                {
                    case "string":
                        tmpTxt = GetIntegerString();
                        break;
                    case "integer":
                        tmpTxt = GetIntegerString();
                        try
                        {
                            // For "integer", text that does not parse falls back to "0", e.g.
                            // "abc" yields "0".
                            Convert.ToInt32(tmpTxt);
                        }
                        catch
                        {
                            tmpTxt = "0";
                        }

                        break;
                    case "hex":
                        tmpTxt = GetHexString();
                        break;
                }
                return tmpTxt;
            }
        }

        /// <summary>
        /// FromFile reads these fields in the same order but starts at the data type, so the type
        /// name has to be read before FromFile is called.
        /// </summary>
        public override void ToFile(BinaryWriter binWriter)
        {
            binWriter.Write("FENLARIANumericBox");
            binWriter.Write(m_dataType);

            binWriter.Write(Text);
            binWriter.Write(m_nBase);  // int
            binWriter.Write(m_nMin);   // int
            binWriter.Write(m_nMax);   // int

        }

        public override void FromFile(BinaryReader binReader)
        {
            try
            {
                m_dataType  = binReader.ReadString();
                // Text is assigned while the previous base is still in effect; the menu check
                // mark follows the restored base.
                Text        = binReader.ReadString();
                m_nBase     = binReader.ReadInt32();            // int
                // The bounds are assigned directly, without going through the MinValue and
                // MaxValue setters.
                m_nMin      = binReader.ReadInt32();
                m_nMax      = binReader.ReadInt32();
                m_miHexDisplay.Checked = (m_nBase == 16);
            }
            catch (IndexOutOfRangeException)
            {
                return;
            }

        }
        #endregion

    }
}
