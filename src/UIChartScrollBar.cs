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

		#region Properties
		/// <summary>Gets the points visible on the axis: the page of the scroll bar.</summary>
		public override int LargeChange
		{
			get
			{
				return Math.Max(1, m_axis.ActualRangeInPoints);
			}
		}
		#endregion
	}
}
