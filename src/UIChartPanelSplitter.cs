using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///UIChartPanelSplitter is the boundary between two charts of a panel, dragged to resize them.
	///</summary>
	public class UIChartPanelSplitter
	{
		#region Fields
		internal UIChartPanel m_panel;
		private int m_height = Constants.DPIScaleX(4);
		private int m_mouseReactionDelta = Constants.DPIScaleX(3);
		internal int m_selectedIndex = -1;	// index of the chart above the dragged splitter, -1 when none is dragged
		private int m_mouseDownHeight;		// height of that chart when the drag began
		#endregion

		#region Constructors
		internal UIChartPanelSplitter(UIChartPanel panel)
		{
			m_panel = panel;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets how near to the boundary, in pixels, the mouse starts a drag.</summary>
		public int MouseReactionDelta
		{
			get { return m_mouseReactionDelta; }
			set { m_mouseReactionDelta = value; }
		}

		/// <summary>Gets or sets the height, in pixels, of the splitter between two charts.</summary>
		public int Height
		{
			get { return m_height; }
			set
			{
				if (m_height != value)
				{
					m_height = value;
					m_panel.RearrangeCharts();
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>Starts dragging the splitter whose boundary the button went down at (panel coordinates).</summary>
		internal void OnMouseDown(UIMouseEventArgs e)
		{
			UIChartCollection charts = m_panel.Charts;
			int y = e.MouseDownLocation.Y;

			for (int i = 0; i < charts.Count - 1; i++)
			{
				UIChart above = charts[i];
				UIChart below = charts[i + 1];
				if (y >= above.Bounds.Y + above.ContentRectangle.Bottom - m_mouseReactionDelta && y <= below.Bounds.Y + below.ContentRectangle.Top + m_mouseReactionDelta)
				{
					m_selectedIndex = i;
					m_mouseDownHeight = above.Height;
					e.TouchCapture = true;
					m_panel.Invalidate();
					return;
				}
			}
		}

		/// <summary>Moves the dragged boundary: the two charts keep their joint height and share it out anew.</summary>
		internal void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_selectedIndex < 0)
				return;

			UIChart above = m_panel.Charts[m_selectedIndex];
			UIChart below = m_panel.Charts[m_selectedIndex + 1];
			int height = above.Height + below.Height;

			if (height > 0)
			{
				int aboveHeight = Math.Min(Math.Max(m_mouseDownHeight + e.Location.Y - e.MouseDownLocation.Y, 0), height);
				float relativeHeight = above.InPanelOptions.m_relativeHeight + below.InPanelOptions.m_relativeHeight;

				above.InPanelOptions.m_relativeHeight = relativeHeight * aboveHeight / height;
				below.InPanelOptions.m_relativeHeight = relativeHeight - above.InPanelOptions.m_relativeHeight;
				m_panel.RearrangeCharts();
			}
		}

		/// <summary>Ends the drag.</summary>
		internal void OnMouseUp()
		{
			if (m_selectedIndex >= 0)
			{
				m_selectedIndex = -1;
				m_panel.Invalidate();
			}
		}
		#endregion
	}
}
