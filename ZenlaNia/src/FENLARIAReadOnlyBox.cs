using System;
using System.Windows.Forms;

namespace ZenlaNia
{
    /// <summary>
    /// The "ReadOnlyBox" editor: a FENLARIATextBox that shows its value but can't be changed.
    /// </summary>
    public class FENLARIAReadOnlyBox : FENLARIATextBox
    {
        #region Constructors

        public FENLARIAReadOnlyBox(string dataType) : base(dataType)
        {
            ReadOnly = true;
        }

        #endregion
    }
}
