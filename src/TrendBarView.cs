using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///Series view that draws each value as a bar from the bottom of the chart area up to the value.
	///</summary>
	public class TrendBarView : ColumnView
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of TrendBarView.
		/// </summary>
		public TrendBarView(Series series) : base(series)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Draws the bars with their bottom on the bottom of the chart area, whatever the sign of the values.
		/// </summary>
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			Point[] points = Points;
			if (points == null || points.Length == 0)
			{
				return;
			}
			// Halves the bar width, dropping any fraction. For example, width 7 gives a shift of 3
			// and width 8 gives 4. Each bar starts that far left of its point.
			m_barWidth = BarWidth;
			m_xBarShift = (int)((m_barWidth + 0.5) / 2.0);
			// Every bar's height runs from its point down to the area's bottom. A point below the
			// bottom gives a negative height.
			m_y0 = chartArea.Bottom;
			// The delegate depends on the visible range of the value axis that the table set for
			// this series.
			DrawBarFunc = GetDelegate(e.AxisY.VisibleRange);
			int idxSelection = GetViewSelection();
			for (int i = 0; i < points.Length; i++)
			{
				// When the whole series is selected, every bar is drawn as selected.
				DrawBarFunc(e, points[i].X - m_xBarShift, points[i].Y, m_y0 - points[i].Y, m_series.IsSelected || idxSelection == i);
			}
		}
		#endregion
	}
}
