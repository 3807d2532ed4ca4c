/*
 * Passes the grid's CurrencyManager to value-change handlers so they can find the edited row.
 */
using System;
using System.Windows.Forms;

namespace ZenlaNia
{
	public class ValueChangeEventArgs : EventArgs
	{
		private CurrencyManager m_curManager;

		public ValueChangeEventArgs(CurrencyManager cm)
		{
			m_curManager = cm;
		}

		public CurrencyManager CurManager
		{
			get { return m_curManager; }
		}
	}
}
