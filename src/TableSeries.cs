using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
	///<summary>
	///TableSeries holds the chart's series as its columns.
	///</summary>
	public class TableSeries : Series
	{
		#region Fields
		private SeriesCollection m_columns;
		/// <summary>
		/// Caches UpdateGroups. Only adding or removing a column and ResetCache clear it, so a
		/// change to a column's view type or role needs ResetCache.
		/// </summary>
		private bool m_groupsValid;
		#endregion

		#region Constructors
		/// <summary>Initializes the table of a chart.</summary>
		public TableSeries(UIChartBase owner) : base(ScaleType.Auto, null, ViewType.Empty, DisplayType.Hidden, null, false)
		{
			m_chart = owner;
			m_columns = new SeriesCollection(this);
		}

		/// <summary>Releases the table and its columns.</summary>
		public override void Dispose()
		{
			m_columns.Dispose();
			base.Dispose();
		}
		#endregion

		#region Properties
		/// <summary>Gets the series of the table.</summary>
		public SeriesCollection Column
		{
			get { return m_columns; }
		}

		/// <summary>Gets the count of columns.</summary>
		public int Columns
		{
			get { return m_columns.Count; }
		}

		/// <summary>Gets the count of rows.</summary>
		public int Rows
		{
			get { return m_columns.MaxDataIndex; }
		}

		/// <summary>Gets whether a series of the table, a value of a series or a row of the table is selected.</summary>
		public bool HasSelectedSeries
		{
			get
			{
				foreach (Series series in m_columns)
				{
					if (series.IsSelected || series.m_selectedIndex >= 0)
						return true;
				}
				return m_selectedIndex >= 0;
			}
		}
		#endregion

		#region Methods
		private static bool IsDrawn(Series series)
		{
			return series.m_displayType == DisplayType.PrimaryData || series.m_displayType == DisplayType.SecondaryData;
		}

		// neighbouring drawn series of one stacked ViewType and one role form a group (Series.m_group)
		private void UpdateGroups()
		{
			// Groups are built once per invalidation. Each group lists its series in column order,
			// so m_group[0] is the group's first series.
			if (m_groupsValid)
				return;
			Series last = null;
			foreach (Series series in m_columns)
			{
				// A column that is not drawn keeps its old m_group and does not update last.
				// Stacked columns on either side of it can therefore join one group.
				if (!IsDrawn(series))
					continue;
				// Cleared first, so a column that is no longer stacked drops the group it had
				// before.
				series.m_group = null;
				if (series.m_viewType == ViewType.StackedBar || series.m_viewType == ViewType.FullStackedBar)
				{
					// A drawn column that is not stacked leaves last.m_group null and starts a new
					// group. For example, StackedBar, StackedBar, Line, StackedBar gives groups
					// {1,2} and {4}. View type and role must both match.
					if (last != null && last.m_group != null && last.m_viewType == series.m_viewType && last.m_displayType == series.m_displayType)
						series.m_group = last.m_group;
					else
						series.m_group = new List<Series>();
					series.m_group.Add(series);
				}
				last = series;
			}
			m_groupsValid = true;
		}

		internal void OnColumnAdded(Series series)
		{
			m_groupsValid = false;
			m_chart.OnSeriesAdded(series);
		}

		internal void OnColumnRemoved(Series series)
		{
			m_groupsValid = false;
			// Only the removed column is detached here. The other columns are regrouped on the
			// next UpdateGroups.
			series.m_group = null;
			m_chart.OnSeriesRemoved(series);
		}

		internal void ResetCache()
		{
			m_groupsValid = false;
		}

		internal override void OnVisibleArgumentRangeChanged(ValueRange range)
		{
			base.OnVisibleArgumentRangeChanged(range);
			foreach (Series series in m_columns)
				series.OnVisibleArgumentRangeChanged(range);
		}

		/// <summary>
		/// NaN fails both comparisons, so it never widens the range.
		/// </summary>
		internal static void Include(double value, ref double min, ref double max)
		{
			if (value < min)
				min = value;
			if (value > max)
				max = value;
		}

		/// <summary>
		/// Returns the union of the ranges of the values (NaN skipped) of the columns of the role whose arguments lie in the range:
		/// a stacked group gives 0 to its greatest sum, a full stacked group 0 to 100.
		/// </summary>
		internal ValueRange CalculateVisibleRange(DisplayType displayType, ValueRange argumentRange)
		{
			UpdateGroups();
			// The bounds start inverted, so the first included value sets both. If nothing is
			// included, min stays above max and the result is NULL.
			double min = double.MaxValue, max = double.MinValue;
			foreach (Series series in m_columns)
			{
				// Columns of a group after the first are skipped, because the group's first series
				// accounts for the whole group.
				if (series.m_displayType != displayType || (series.m_group != null && series.m_group[0] != series))
					continue;
				int first, last;
				series.GetVisibleIndices(argumentRange, out first, out last);
				if (series.m_group == null)
				{
					series.IncludeRange(first, last, ref min, ref max);
				}
				else if (first <= last)
				{
					// A stacked range always holds 0. A full stacked group is fixed to 0..100, and
					// the loop below runs only for StackedBar.
					Include(0, ref min, ref max);
					if (series.m_viewType == ViewType.FullStackedBar)
						Include(100, ref min, ref max);
					for (int i = first; i <= last && series.m_viewType == ViewType.StackedBar; i++)
					{
						double sum = 0;
						foreach (Series item in series.m_group)
						{
							// Members shorter than the row count as NaN and add nothing. Absolute
							// values are summed, so values 3, -2 and NaN give a sum of 5 and a
							// range of 0..5.
							double value = i < item.m_count ? item.ToDouble(i) : double.NaN;
							if (!double.IsNaN(value))
								sum += Math.Abs(value);
						}
						Include(sum, ref min, ref max);
					}
				}
			}
			return min <= max ? new ValueRange(min, max) : ValueRange.NULL;
		}

		/// <summary>
		/// Paints the drawn columns against their value axes: the views of the columns (a stacked group through the view of its first series),
		/// then the point labels and point markers. Columns whose views share the point space divide the point width, a stacked group taking one share.
		/// </summary>
		internal void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
		{
			UIChart chart = e.Chart;
			UpdateGroups();
			// Counts the slots of the point width. A stacked group counts as one slot.
			int shared = 0;
			foreach (Series series in m_columns)
			{
				if (IsDrawn(series) && series.View.m_bSharePointSpace && (series.m_group == null || series.m_group[0] == series))
					shared++;
			}
			// Integer division drops the remainder. For example, point width 30 with 4 slots gives
			// 7 pixels each, and 2 pixels stay unused.
			int width = shared > 1 ? pointWidth / shared : pointWidth;
			int k = 0;
			foreach (Series series in m_columns)
			{
				if (!IsDrawn(series))
					continue;
				SeriesView view = series.View;
				// Views read the value axis from e, so it is set for every column before its view
				// is initialised.
				e.m_axisY = series.IsSecondary ? chart.AxisSecondaryY : chart.AxisY;
				if (view.m_bSharePointSpace)
				{
					// Steps back to the slot of the group's first series. The k++ below then
					// restores the count.
					if (series.m_group != null && series.m_group[0] != series)
						k--;	// the group paints once, in the share of its first series
					// Places the centre of slot k about pointShift. For example, 3 slots of width
					// 10 give offsets -10, 0 and +10. With a single slot the offset is 0.
					view.Initialize(e, pointShift + (2 * k++ + 1 - shared) * width / 2, width);
				}
				else
					view.Initialize(e, pointShift, pointWidth);
				view.m_origin = chartArea.Location;
				if (series.m_group == null)
					view.OnPaint(e, chartArea);
				else if (series.m_group[0] == series)
					((StackedBarView)view).OnPaint(e, series.m_group, chartArea);
			}
			// Labels and markers are drawn in a second pass so that they lie over the bars of
			// every column.
			foreach (Series series in m_columns)
			{
				if (!IsDrawn(series))
					continue;
				e.m_axisY = series.IsSecondary ? chart.AxisSecondaryY : chart.AxisY;
				if (series.Labels.DisplayType != PointDisplayType.Invisible)
					series.View.OnPaintPointLabels(e, chartArea, series.m_labels);
				series.Markers.OnPaint(e, series.View);
			}
			// Restores the primary value axis, so painting after this method sees AxisY.
			e.m_axisY = chart.AxisY;
		}

		internal void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			foreach (Series series in m_columns)
			{
				series.View.ScaleElement(factor, specified);
				// Labels and markers are scaled only when they already exist.
				if (series.m_labels != null)
					series.m_labels.ScaleElement(factor, specified);
				if (series.m_markers != null)
					series.m_markers.ScaleElement(factor, specified);
			}
		}
		#endregion
	}
}
