using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia
{
	/// <summary>
	/// Column whose cell value is a Control; editing hosts that control over the cell inside the
	/// grid, painting draws its Text when hidden.
	/// </summary>
	public class DataGridControlColumn : DataGridColumnStyle
	{
		/// <summary>
		/// Raised on every text change while editing and once more on commit; handlers read the row
		/// through the CurrencyManager in the args.
		/// </summary>
		public delegate void ChangeEventHandler(object sender, ValueChangeEventArgs evtArgs);
		public event ChangeEventHandler ValueChanged;

		private Control m_control;
		private bool m_bEditing;
		private FENLARIADataGrid m_grid;
		private CurrencyManager m_dataSource;

		public DataGridControlColumn()
		{
		}

		// when the user presses the Esc key, stop editing and hide the control
		protected override void Abort(int rowNum)
		{
			// Clearing the flag makes a later Commit return early without raising ValueChanged.
			// The grid may abort before any Edit, while there is no control yet.
			m_bEditing = false;
			if (m_control != null)
			{
				m_control.Visible = false;
				m_control.TextChanged -= new EventHandler(TextChanged);
			}
			Invalidate();
		}
		
		// this will called when user navigate out of the target cell, need to update the 
		// cell value here as we need. 
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			// The control is detached on every commit, even when no edit was active, so a stale
			// control never stays on the grid. The grid may commit before any Edit, while there
			// is no control yet.
			if (m_control != null && m_control.Parent != null)
			{
				m_control.Parent.Controls.Remove(m_control);
			}

			if (!m_bEditing)
				return true;
			
			m_bEditing = false;

			try
			{
				// set the value of the cell here
				ValueChangeEventArgs args = new ValueChangeEventArgs(dataSource);
				// Throws NullReferenceException when no handler is attached; the general catch
				// below turns that into an abort and a failed commit.
				ValueChanged(this, args);
			}
			catch(System.IndexOutOfRangeException) 
			{
				// this happen when the user delete a row, nevermind
			}
			catch(System.Exception)
			{
				// Any other handler failure cancels the edit and returns false, so the grid keeps
				// the cell in edit.
				Abort(rowNum);
				return false;
			}

			m_control.Visible = false;

			// remove the delegate as we already call it above
			m_control.TextChanged -= new EventHandler(TextChanged);
			Invalidate();
			
			return true;
		}
		
		// this will called when user edit the cell
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			// in this case, the cell value is the control itself
			m_control = (Control) GetColumnValueAtRow(source, rowNum);

			// use changed event to update the data
			m_control.TextChanged += new EventHandler(this.TextChanged);

			// save the source 
			m_dataSource = source;

			// set this so that we can force updating the data when navigating
			m_bEditing = true;

			// remove the control from its previous parent
			if (m_control.Parent != null && m_control.Parent != m_grid)
			{
				// A control can have only one parent, so it is taken off its previous parent
				// before the grid adopts it. One the grid already holds stays, so that it keeps
				// the focus when the grid edits it again.
				m_control.Parent.Controls.Remove(m_control);
			}

			// need to add the control to the DataGrid so that it get the input focus
			if (m_grid != null)
			{
				// add the control to the datagrid
				m_grid.Controls.Add(m_control);
			}

			// When the cell is scrolled out of view the control is parented but left hidden and
			// unpositioned.
			if (cellIsVisible)
			{
				//
				// cell is visible, so edit on spot
				//

				// position the input control in the cell
				m_control.Bounds = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 1, bounds.Height - 1);
			
				// show the control in the cell
				m_control.Visible = true;
				
				// invalidate the cell
				DataGridTableStyle.DataGrid.Invalidate(bounds);

				// set the input focus to this control, so that the DataGrid would not paint this cell again
				m_control.Focus();
			}
		}

		// this will give the parent DataGrid handle, so that the control can be added to it
		protected override void SetDataGridInColumn(DataGrid grid)
		{
			base.SetDataGridInColumn(grid);
			// The cast throws InvalidCastException if the column is placed in a grid that is not
			// an FENLARIADataGrid.
			m_grid = (FENLARIADataGrid) grid;
		}

		// return the control, so that caller can set the bounds and anchor for this control
		// it's better to take an index so that we can category the control created and get the
		// correct control, but for simplify, the interface is simple for our demo purpose
		public Control Control
		{
			// Null until the first Edit; afterwards it is the control of the row edited last.
			get { return m_control; }
		}

		// these three methods just return some defult value. Don't ask why I have to override
		// these methods, it's a little strange to have to do this, but these methods is what controls
		// the painting of the column cells. 

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			// Fixed 180 by 22 pixels, matching the 22 pixel row height below.
			return new Size(180, 22);
		}
		
		protected override int GetMinimumHeight()
		{
			return 22;
		}
		
		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return 22;
		}

		// when the control visible property set to false, then it's using these methods to
		// paint the cell. 

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g, bounds, source, rowNum, false);
		}
		
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			Paint(g, bounds, source, rowNum, Brushes.Red, Brushes.Blue, alignToRight);
		}
		
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			// get the control value (DBNull on a row past the end gives null)
			Control crtl = GetColumnValueAtRow(source, rowNum) as Control; 

			// real draw bounds
			Rectangle rectReal = bounds;
			
			// The whole cell is filled first; the text then goes into a rectangle moved down 1
			// pixel and 1 pixel shorter, e.g. 22 high at y=40 gives 21 high at y=41.
			g.FillRectangle(backBrush, rectReal);

			rectReal.Offset(0, 1);
			rectReal.Height -= 1;

			if (crtl != null)
			{
				if (crtl.Visible == false)
				{
					// A hidden control is kept at the cell bounds so it is already in place when
					// Edit shows it.
					crtl.Bounds = bounds;
				}

				// by using the text property to get the value, user has responsibility
				// to maintain the format of the string for each cell
				g.DrawString(crtl.Text, DataGridTableStyle.DataGrid.Font, foreBrush, rectReal);
			}
			else
			{
				// A row with no control shows the column's NullText.
				g.DrawString(NullText, DataGridTableStyle.DataGrid.Font, foreBrush, rectReal);
			}
		}

		// this will be called when the text of the cell control changed, we need to update the 
		// cell value here
		private void TextChanged(object sender, EventArgs e)
		{
			// Text can change before any Edit has stored a data source; nothing is raised then.
			if (m_dataSource != null)
			{
				ValueChangeEventArgs args = new ValueChangeEventArgs(m_dataSource);
				ValueChanged(this, args);
			}
		}
	}
}
