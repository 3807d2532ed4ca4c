using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia
{
	/// <summary>
	/// Read-only text column for the parameter names; its cells never open an editor.
	/// </summary>
	public class DataGridPrivateColumn : DataGridTextBoxColumn
	{
		public DataGridPrivateColumn()
		{
		}

		// No text box is put over the cell, so the name can be neither edited nor selected.
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}
	}
}
