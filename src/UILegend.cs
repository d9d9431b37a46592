using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///UILegend shows a colour mark and a text for each series of a chart.
	///</summary>
	public class UILegend : UIElement
	{
		#region Fields
		internal LegendAlign m_align;
		#endregion

		#region Properties
		/// <summary>Gets whether the legend lies over the chart area or takes room out of it.</summary>
		public LegendAlign Align
		{
			get { return m_align; }
		}
		#endregion

		#region Methods
		internal Point CalculatePosition(Rectangle rect)
		{
			throw new NotImplementedException();
		}

		/// <summary>Returns the series of the item at the point, in legend coordinates, or null.</summary>
		public Series HitTest(Point point)
		{
			throw new NotImplementedException();
		}

		internal new void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
		}
		#endregion
	}
}
