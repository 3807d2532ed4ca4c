/*
 * Places a ProgressBar over an owner-drawn status bar panel. Once ParentDrawItemHandler is
 * attached to the parent's DrawItem event, it adds the bar to the parent once and sizes it to this
 * panel.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaNia
{
	public class StatusBarProgressPanel : StatusBarPanel
	{
		[Category("Progress")]
		public ProgressBar ProgressBar { get{ return progressBar;} }
		private ProgressBar progressBar = new ProgressBar();

		private bool isAdded = false;


		public StatusBarProgressPanel() : base()
		{
			// OwnerDraw makes the parent raise DrawItem for this panel, which is what positions
			// the bar.
			Style = StatusBarPanelStyle.OwnerDraw;
		}

		public void ParentDrawItemHandler(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			if( ! isAdded )
			{
				Parent.Controls.Add( progressBar );
				isAdded = true;
			}

			if( sbdevent.Panel == this )
			{
				progressBar.Bounds = sbdevent.Bounds;
			}

		}
	}
}
