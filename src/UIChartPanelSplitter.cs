using System;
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
		#endregion

		#region Constructors
		internal UIChartPanelSplitter(UIChartPanel panel)
		{
			m_panel = panel;
		}
		#endregion

		#region Properties
		/// <summary>Gets how near to the boundary, in pixels, the mouse starts a drag.</summary>
		public int MouseReactionDelta
		{
			get { throw new NotImplementedException(); }
		}
		#endregion
	}
}
