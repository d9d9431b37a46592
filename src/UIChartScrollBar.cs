using System;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///UIChartScrollBar scrolls an axis when only part of its range is visible.
	///</summary>
	public class UIChartScrollBar : UIBaseScroller
	{
		#region Fields
		internal UIAxis m_axis;
		#endregion

		#region Constructors
		/// <summary>Initializes the scroll bar of an axis.</summary>
		public UIChartScrollBar(UIAxis axis)
		{
			m_axis = axis;
		}
		#endregion
	}
}
