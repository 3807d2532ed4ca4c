using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace ZenlaNia
{
	/// <summary>
	/// Shows one icon per row chosen by the cell's status string.
	/// </summary>
	public class DataGridStatusColumn : DataGridPrivateColumn
	{
		Bitmap m_defaultBmp;
		Bitmap m_changedBmp;
		Bitmap m_unsupportBmp;

		public DataGridStatusColumn()
		{
			// load the images from resource
			Assembly thisExe;
			thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			// The resource names must match the embedded resource names exactly; a missing one
			// gives a null stream and the Bitmap constructor throws.
			m_defaultBmp = new Bitmap(thisExe.GetManifestResourceStream("FENLARIA.Default.bmp"));
			m_changedBmp = new Bitmap(thisExe.GetManifestResourceStream("FENLARIA.Changed.bmp"));
			m_unsupportBmp = new Bitmap(thisExe.GetManifestResourceStream("FENLARIA.Unsupported.bmp"));
		}

		// override this to draw the status bitmaps
		protected override void Paint(Graphics g, Rectangle bounds, 
			CurrencyManager source, int rowNum, 
			Brush backBrush, Brush foreBrush,
			bool alignToRight)
		{
			// get the cell value, this is what we displayed (DBNull on a row past the end gives null)
			string status = GetColumnValueAtRow(source, rowNum) as string;

			// select a bitmap
			Bitmap theImage = null;
			// Matching is exact and case sensitive; any other string, or null, paints nothing and
			// leaves the cell background unpainted.
			switch(status)
			{
				case "Default":
					theImage = m_defaultBmp;
					break;
				case "Changed":
					theImage = m_changedBmp;
					break;
				case "Unsupported":
					theImage = m_unsupportBmp;
					break;
			}

			// paint the image
			if (theImage != null)
			{
				g.DrawImage(theImage, bounds);
			}
		}

		// let the width and height the same as those of the bitmap size
		protected override Size GetPreferredSize(Graphics g, object value)
		{
			// 20 by 22 pixels, the size the status bitmaps are expected to have; DrawImage
			// stretches them to the cell bounds anyway.
			return new Size(20, 22);
		}
	}
}
