using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia
{
	/// <summary>
	/// Password text box that shows mask characters once it loses focus.
	/// </summary>
	public class FENLARIAPasswordBox : FENLARIATextBox
	{
        #region Private Variables
		private System.ComponentModel.Container components;
        private string m_encryptText;
        private char m_maskChar;
        private System.Reflection.MethodInfo m_encryptMethod;
        private System.Collections.Specialized.ListDictionary m_controlVariables;
        #endregion
        
        #region Constructor
        public FENLARIAPasswordBox( System.ComponentModel.IContainer container ) : base( "" )
		{
            /// Required to support the Windows.Forms Class Composition Designer
			/// Add the following lines to support the Windows Forms Designer under Visual Studio .NET 
			container.Add(this);
			InitializeComponent();
            m_maskChar = '\u2022';
            m_encryptMethod = null;
        }

        public FENLARIAPasswordBox( string dataType ) : base( dataType )
        {
            #region Component Initialization
           InitializeComponent();
            #endregion

            #region Member Initialization
            m_maskChar      = '\u2022';
            m_encryptMethod = null;
            m_controlVariables = null;
            #endregion
        }

        #endregion

        public System.Collections.Specialized.ListDictionary ControlVariables
        {
            get
            {
                return m_controlVariables;
            }
            set
            {
                m_controlVariables = value;
            }
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
            this.components = new System.ComponentModel.Container();
        }
       
		#endregion

        /// <summary>
        /// For "hex" and "hexstring" only digits, letters up to 'f' in either case and control keys
        /// such as backspace are let through. Every other character is marked handled before the
        /// base class sees it. Letters outside ASCII compare above 'f' and are rejected too.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            switch (m_dataType)
            {
                case "hex":
                case "hexstring":
                    {
                        if (!Char.IsDigit(e.KeyChar))
                        {
                            if (Char.IsLetter(e.KeyChar))
                            {
                                if (Char.ToLower(e.KeyChar) > 'f')
                                    e.Handled = true;
                            }
                            else if (!Char.IsControl(e.KeyChar))
                                e.Handled = true;
                        }
                    }
                    break;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// The typed password, also once Text shows only its mask.
        /// </summary>
        public override string GetDataString
        {
            get
            {
                return (Text.IndexOf(m_maskChar) != -1) ? m_encryptText : Text;
            }
        }

        public System.Reflection.MethodInfo EncryptDllMethod
        {
            get
            {
                return m_encryptMethod;
            }
            set
            {
                m_encryptMethod = value;
            }
        }

        private void	InvokeEncryptMethod()
        {
        }
 
 
        /// <summary>
        /// Selecting everything on entry means the first keystroke replaces the whole value,
        /// including a masked one.
        /// </summary>
        protected override void OnGotFocus( EventArgs e )
        {
            SelectAll();
            base.OnGotFocus( e );
        }

        /// <summary>
        /// The typed text is kept in m_encryptText, and Text is rebuilt with one mask character per
        /// typed character. For example, "1a2b" becomes four copies of m_maskChar. From then on,
        /// Text holds only the mask, and GetDataString gives the typed text.
        /// </summary>
        protected override void OnLostFocus( EventArgs e )
        {
            // This must be read before Text is cleared, or the typed value is lost. Text that is
            // already the mask keeps the password typed before.
            m_encryptText = GetDataString;
            Text = "";
            foreach( char tempchar in m_encryptText )
                Text += m_maskChar;
            base.OnLostFocus( e );
        }

        public char MaskChar
        {
            get
            {
                return m_maskChar;
            }
            set
            {
                m_maskChar = value;
            }
        }


        /// <summary>
        /// If the text still holds a mask character, a click selects all of it. The masked text is
        /// then replaced as a whole rather than edited in place.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if( Text.IndexOf( m_maskChar ) != -1 )
                SelectAll();
            base.OnMouseUp(e);
        }

    }
}
