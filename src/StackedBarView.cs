using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;

using Renvaren.UIElements;

namespace Renvaren.UICharts
{
/// <summary>
/// Series view that draws the series of a group as stacked columns.
/// </summary>
public class StackedBarView : ColumnView {
	/// <summary>
	/// Initializes an instance of a StackedBarView.
	/// </summary>
	public StackedBarView(Series series) : base(series) {
		// Columns of a stack do not share the space around a point.
		m_bSharePointSpace = false;
	}


	/// <summary>
	/// Every view in the group must be a ColumnView. Each width is set before GetDelegate, which
	/// reads it. Delegates are stored in group order.
	/// </summary>
	internal bool InitBrushes(UIChartPaintEventArgs e, List<Series> seriesGroup, int barWidth) {
		int cnt = seriesGroup.Count;
		if (m_barFunctions == null) {
			m_barFunctions = new DrawBarDelegate[cnt];
		} else if (m_barFunctions.Length != cnt) {
			ArrayEx.Resize<ColumnView.DrawBarDelegate>(ref m_barFunctions, cnt);
		}

		for (int i = 0; i < cnt; ++i) {
			ColumnView sv = seriesGroup[i].View as ColumnView;
			sv.m_barWidth = barWidth;
			m_barFunctions[i] = sv.GetDelegate(e.AxisY.VisibleRange);
		}
		return true;
	}

	/// <summary>
	/// Returns bounding rectangle of selected area.
	/// </summary>
	/// <param name="chart">
	/// UIChart that contains column chart.
	/// </param>
	/// <param name="idx">
	/// An index for a point.
	/// </param>
	/// <param name="type">
	/// The type of the area for which the bounding rectangle will be returned.
	/// </param>
	/// <returns>
	/// The bounding rectangle of selected item area.
	/// </returns>
	public override Rectangle Bounds(UIChart chart, int idx, BoundsType type) {
		int y, height, x;
		Rectangle chartArea = chart.ChartArea;
		y = chartArea.Top;
		height = chart.ChartArea.Height;
		SetX(chart.AxisX);
		x = ArgumentByIndexToPixelX(idx) - m_xBarShift;
		return new Rectangle(x, y, m_barWidth, height);
	}

	/// <summary>
	/// Check whether point belongs to the column chart or not.
	/// </summary>
	/// <param name="p">
	/// The point for checking.
	/// </param>
	/// <returns>
	/// Negative number if point does not belong to the column series
	/// or the index of selected point if it is.
	/// </returns>
	public override int HitTest(System.Drawing.Point p) {
		System.Drawing.Point[] points = Points;
		int x = p.X;
		int length, i = 0, xs;
		int origin_x = m_origin.X;
		if (points == null || ((length = points.Length) == 0)) {
			return (-1);
		}
		do {
			xs = points[i].X - m_xBarShift;
			xs -= origin_x;
			if (xs > x) {
				return (-1);
			}
			if (x >= xs && x <= (xs + m_barWidth)) {
				// The stack fills the whole column, so any Y within the bar's span counts as a
				// hit.
				return YFirstSeriesIndex + i;
			}
			++i;
		} while (i < length);
		return (-1);
	}

	/// <summary>
	/// All the chart tries to paint itself.
	/// </summary>
	protected internal virtual void OnPaint(UIChartPaintEventArgs e, List<Series> seriesGroup, Rectangle chartArea) {
		Rectangle clipRect = e.Clip.Rectangle;
		int groupSize = seriesGroup.Count;
		int maxY = chartArea.Bottom;
		int Left = clipRect.Left;
		int Right = clipRect.Right;
		int x = Left;
		int idxSelection = GetViewSelection();

		// The baseline is the zero pixel, clamped to the bottom of the chart area.
		maxY = m_Y.ToPixelPosition(0.0);
		if (maxY > chartArea.Bottom) {
			maxY = chartArea.Bottom;
		}

		m_barWidth = BarWidth;
		m_xBarShift = (int)((m_barWidth + 0.5) / 2.0);

		InitBrushes(e, seriesGroup, m_barWidth);


		// Only as many columns as the shortest series has visible values, so every index is valid
		// in each series.
		int XCount = m_arguments.VisibleCount;
		m_index = m_arguments.FirstVisibleIndex;
		for (int i = 0; i < groupSize; ++i) {
			int count = seriesGroup[i].VisibleCount;
			if (XCount > count) {
				XCount = count;
			}
		}

		try {
			for (int i = 0; i < XCount && x < Right; ++i) {
				double sum = 0, scale = 1;
				bool bSelected = idxSelection == i;
				// For FullStackedBar each column is scaled to total 100. Absolute values 30 and 10
				// give scale 2.5, with tops at 75 and 100.
				for (int j = 0; j < groupSize && m_series.m_viewType == ViewType.FullStackedBar; ++j)
					sum += Math.Abs(seriesGroup[j].ToDouble(m_index));
				if (sum > 0)
					scale = 100 / sum;
				sum = 0;
				x = ArgumentByIndexToPixelX(m_index) - m_xBarShift;
				m_y0 = maxY;

				for (int j = 0; j < groupSize; ++j)
				{
					double d = seriesGroup[j].ToDouble(m_index);
					// Absolute values are stacked, so negative values also add height upward.
					sum += d < 0 ? -d : d;
					int y = m_Y.ToPixelPosition(sum * scale);
					// A segment is drawn only if it rises above the current top. Its top then
					// becomes the next segment's base.
					if (y < m_y0) {
						m_barFunctions[j].Invoke(e, x, y, m_y0 - y, bSelected);
						m_y0 = y;
					}
				}
				m_index++;
			}
		} catch (Exception) {
			//just prevent it from crashing when no data is there
		}
	}

	internal DrawBarDelegate[] m_barFunctions;
	private int m_index;
}
}
