/*
 * Tests of numeric series that build a UIChart, add series with the Add helper, paint through
 * TestHost into a bitmap and then look for each series' colour at pixel positions taken from the
 * axis transformations. Has scans a rectangle for an exact ARGB match, and X maps an argument to
 * its pixel column, so most assertions check that a value was painted where its axis puts it.
 * Other tests call the series and table directly to check value ranges, visible indexes, in-place
 * sorting, selection by click and handing the argument axis to a series.
 */
using System;
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class SeriesTests
	{
		/// <summary>
		/// Names each series after its colour, so the bitmap checks can find it by that colour; the
		/// series is returned so a test can later change its role or read its view.
		/// </summary>
		private static NumericSeries Add(UIChart chart, Color color, ViewType view, DisplayType role, params double[] values)
		{
			NumericSeries series = new NumericSeries(color, color.Name, values);
			series.ViewType = view;
			series.DisplayType = role;
			chart.Series.Add(series);
			return series;
		}

		// whether the colour is painted in the rectangle
		private static bool Has(Bitmap bitmap, Color color, int left, int top, int right, int bottom)
		{
			// Start coordinates are clamped to zero and the loops stop at the bitmap edge, so a
			// rectangle partly outside the bitmap is scanned only where it overlaps. Bounds are
			// inclusive, so equal left and right scan a single column. Colours are compared
			// through ToArgb.
			for (int x = Math.Max(left, 0); x <= right && x < bitmap.Width; x++)
				for (int y = Math.Max(top, 0); y <= bottom && y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						return true;
			return false;
		}

		private static int X(UIChart chart, double argument)
		{
			// The tests use X(i) to X(i + 1) as the horizontal span in which to look for what is
			// painted for point i.
			return chart.AxisX.m_transformation.ToPixelPosition(argument);
		}

		[Fact]
		public void LineAndColumnsArePaintedWhereTheirValuesLie()
		{
			UIChart chart = new UIChart();
			Add(chart, Color.Red, ViewType.Line, DisplayType.PrimaryData, 10, 20, 30, 40, 50);
			Add(chart, Color.Blue, ViewType.Column, DisplayType.PrimaryData, 30, 30, 30, 30, 30);
			Add(chart, Color.Lime, ViewType.Column, DisplayType.SecondaryData, 1000, 2000, 3000, 4000, 5000);
			TestHost host = new TestHost(chart);
			Bitmap bitmap = host.Paint();

			// The secondary values reach 5000 on their own axis while the primary axis stops below
			// 1000, so the lime series is scaled apart from the red and blue ones.
			Assert.True(chart.AxisSecondaryY.VisibleRange.Contains(5000) && !chart.AxisY.VisibleRange.Contains(1000));
			Transformation y = chart.AxisY.m_transformation, y2 = chart.AxisSecondaryY.m_transformation;
			// Only indexes 1 to 3, so both x and next stay inside the five arguments.
			for (int i = 1; i < 4; i++)
			{
				int x = X(chart, i), next = X(chart, i + 1);
				// Index i holds 10 + 10 * i, e.g. 30 at i = 2; the red line must pass within 2
				// pixels of that value.
				Assert.True(Has(bitmap, Color.Red, x - 2, y.ToPixelPosition(10 + 10 * i) - 2, x + 2, y.ToPixelPosition(10 + 10 * i) + 2));
				// Blue columns of 30 must be painted at 28, just below their top, and not at 33,
				// above it; searching the whole row from x to next makes this hold wherever the
				// column sits in that span.
				Assert.True(Has(bitmap, Color.Blue, x, y.ToPixelPosition(28), next, y.ToPixelPosition(28)));
				Assert.False(Has(bitmap, Color.Blue, x, y.ToPixelPosition(33), next, y.ToPixelPosition(33)));
				// Lime index i holds 1000 * (i + 1), e.g. 3000 at i = 2, mapped on the secondary
				// axis; pixel Y grows downwards, so top + 3 lies inside the column and top - 3
				// above it.
				int top = y2.ToPixelPosition(1000 * (i + 1));
				Assert.True(Has(bitmap, Color.Lime, x, top + 3, next, top + 3));
				Assert.False(Has(bitmap, Color.Lime, x, top - 3, next, top - 3));
			}

			// columns of negative values only hang from zero, the top of the chart area
			UIChart negative = new UIChart();
			Add(negative, Color.Blue, ViewType.Column, DisplayType.PrimaryData, -10, -20, -30);
			// Fixing the range at -40 to 0 puts zero on the top edge of the chart area.
			negative.AxisY.TotalRange = new ValueRange(-40, 0);
			bitmap = new TestHost(negative).Paint();
			y = negative.AxisY.m_transformation;
			// -5 lies between zero and each of the values -10, -20 and -30, so it falls inside the
			// columns in this span.
			Assert.True(Has(bitmap, Color.Blue, X(negative, 1), y.ToPixelPosition(-5), X(negative, 2), y.ToPixelPosition(-5)));
			Assert.False(Has(bitmap, Color.Blue, X(negative, 1), y.ToPixelPosition(-25), X(negative, 2), y.ToPixelPosition(-25)));
		}

		[Fact]
		public void ColumnsDivideThePointWidthAndAStackedGroupTakesOneShare()
		{
			UIChart chart = new UIChart();
			NumericSeries a = Add(chart, Color.Red, ViewType.Column, DisplayType.PrimaryData, 10, 20);
			NumericSeries b = Add(chart, Color.Blue, ViewType.Column, DisplayType.PrimaryData, 20, 10);
			TestHost host = new TestHost(chart);
			host.Paint();
			// A chart holding one column series alone gives the reference point width and
			// positions.
			UIChart single = new UIChart();
			NumericSeries alone = Add(single, Color.Red, ViewType.Column, DisplayType.PrimaryData, 10, 20);
			new TestHost(single).Paint();

			// with b hidden, a takes the whole point width where a column alone stands
			b.DisplayType = DisplayType.Hidden;
			host.Paint();
			// The hidden series takes no share, so a gets the same width and the same point
			// positions as the lone series.
			Assert.Equal(alone.View.PointWidth, a.View.PointWidth);
			Assert.Equal(alone.View.Points, a.View.Points);

			// The two stacked bars share the point space, so they count as one share beside a.
			NumericSeries c = Add(chart, Color.Lime, ViewType.StackedBar, DisplayType.PrimaryData, 5, 5);
			NumericSeries d = Add(chart, Color.Yellow, ViewType.StackedBar, DisplayType.PrimaryData, 5, 5);
			((ColumnView)c.View).SharePointSpace = ((ColumnView)d.View).SharePointSpace = true;
			host.Paint();
			// Two shares now: a and the stacked group each get half the lone width.
			Assert.Equal(alone.View.PointWidth / 2, a.View.PointWidth);
			Assert.Equal(alone.View.PointWidth / 2, c.View.PointWidth);
			// Both stacked bars use the same offset from the point centre, so they occupy the same
			// horizontal slot.
			Assert.Equal(c.View.PointSpacingCenterOffsetX, d.View.PointSpacingCenterOffsetX);
		}

		/// <summary>
		/// Subclass that only makes OnSortValues callable from the test.
		/// </summary>
		private class SortableSeries : NumericSeries
		{
			public void Sort()
			{
				OnSortValues();
			}
		}

		[Fact]
		public void ValuesOfAnyNumericListSort()
		{
			// An int array and then a List<double> are given to the same series; the asserts look
			// at those original objects, so sorting must happen in place in each kind of list.
			SortableSeries series = new SortableSeries();
			int[] integers = { 3, 1, 2 };
			series.ValueList = integers;
			series.Sort();
			Assert.Equal(new[] { 1, 2, 3 }, integers);

			System.Collections.Generic.List<double> list = new System.Collections.Generic.List<double> { 2.5, -1, 0 };
			series.ValueList = list;
			series.Sort();
			Assert.Equal(new[] { -1, 0, 2.5 }, list);
		}

		[Fact]
		public void RangesSkipNaNAndFollowTheVisibleArguments()
		{
			UIChart chart = new UIChart();
			NumericSeries series = Add(chart, Color.Red, ViewType.Line, DisplayType.PrimaryData, 1, double.NaN, 5, 3);
			// NaN at index 1 is skipped, leaving the minimum 1 and maximum 5 of the other values.
			Assert.Equal(new ValueRange(1, 5), series.TotalRange);
			Assert.Equal(new ValueRange(1, 5), chart.Table.CalculateVisibleRange(DisplayType.PrimaryData, new ValueRange(0, 3)));
			// Arguments 1.5 to 9 keep indexes 2 and 3, values 5 and 3, so the range is 3 to 5.
			Assert.Equal(new ValueRange(3, 5), chart.Table.CalculateVisibleRange(DisplayType.PrimaryData, new ValueRange(1.5, 9)));
			// No series has the secondary role, so the range is ValueRange.NULL.
			Assert.Equal(ValueRange.NULL, chart.Table.CalculateVisibleRange(DisplayType.SecondaryData, new ValueRange(0, 3)));

			// Arguments 0.5 to 2 take in indexes 1 and 2, which count as two visible even though
			// index 1 is NaN.
			chart.Arguments.OnVisibleArgumentRangeChanged(new ValueRange(0.5, 2));
			Assert.Equal(1, series.FirstVisibleIndex);
			Assert.Equal(2, series.LastVisibleIndex);
			Assert.Equal(2, series.VisibleCount);
			// A range past the last index, 3, leaves no value visible.
			chart.Arguments.OnVisibleArgumentRangeChanged(new ValueRange(7, 9));
			Assert.Equal(0, series.VisibleCount);
		}

		[Fact]
		public void StackedGroupsSumAndFullStackedGroupsFillAHundred()
		{
			UIChart chart = new UIChart();
			NumericSeries a = Add(chart, Color.Red, ViewType.StackedBar, DisplayType.PrimaryData, 1, 2);
			NumericSeries b = Add(chart, Color.Blue, ViewType.StackedBar, DisplayType.PrimaryData, 3, -4);
			Add(chart, Color.Lime, ViewType.Column, DisplayType.SecondaryData, 50, 50);
			// The expected 0 to 6 matches sums of absolute values, 1 + 3 = 4 at index 0 and 2 + 4
			// = 6 at index 1; the secondary column of 50 is not counted.
			Assert.Equal(new ValueRange(0, 6), chart.Table.CalculateVisibleRange(DisplayType.PrimaryData, new ValueRange(0, 1)));

			a.ViewType = b.ViewType = ViewType.FullStackedBar;
			// Once both series are full stacked, the range is 0 to 100 whatever the values.
			Assert.Equal(new ValueRange(0, 100), chart.Table.CalculateVisibleRange(DisplayType.PrimaryData, new ValueRange(0, 1)));
			Bitmap bitmap = new TestHost(chart).Paint();
			Transformation y = chart.AxisY.m_transformation;
			int x = X(chart, 0), next = X(chart, 1);
			// index 0: a is 25 %, b the 75 % above it
			Assert.True(Has(bitmap, Color.Red, x, y.ToPixelPosition(20), next, y.ToPixelPosition(20)));
			Assert.True(Has(bitmap, Color.Blue, x, y.ToPixelPosition(30), next, y.ToPixelPosition(30)));
			Assert.True(Has(bitmap, Color.Blue, x, y.ToPixelPosition(95), next, y.ToPixelPosition(95)));
			Assert.False(Has(bitmap, Color.Red, x, y.ToPixelPosition(30), next, y.ToPixelPosition(30)));
		}

		[Fact]
		public void ASeriesWithNoVisibleValueLeavesTheOthersPainted()
		{
			UIChart chart = new UIChart();
			double[] values = new double[700];
			for (int i = 0; i < values.Length; i++)
				values[i] = i % 10;
			Add(chart, Color.Red, ViewType.Line, DisplayType.PrimaryData, values);
			// All zeros and only 500 long, so this series ends before the arguments the view is
			// scrolled to.
			Add(chart, Color.Blue, ViewType.Line, DisplayType.PrimaryData, new double[500]);
			chart.AxisX.ZoomFactor = 1;
			TestHost host = new TestHost(chart);
			host.Paint();
			chart.ScrollToArgument(600);
			Bitmap bitmap = host.Paint();

			Rectangle area = chart.ChartArea;
			// The first visible argument lies past index 499, so the blue series has nothing
			// visible while the red one still does.
			Assert.True(chart.VisibleArguments.m_min > 500);
			Assert.True(Has(bitmap, Color.Red, area.Left, area.Top, area.Right, area.Bottom));
			Assert.False(Has(bitmap, Color.Blue, area.Left, area.Top, area.Right, area.Bottom));
		}

		[Fact]
		public void ClickSelectsThePointUnderItAndAClickOutsideClearsIt()
		{
			UIChart chart = new UIChart();
			NumericSeries series = Add(chart, Color.Blue, ViewType.Column, DisplayType.PrimaryData, 10, 20, 30);
			TestHost host = new TestHost(chart);
			host.Paint();
			// Midway between arguments 1 and 2, at 15, inside the column of value 20 at index 1.
			int x = (X(chart, 1) + X(chart, 2)) / 2, y = chart.AxisY.m_transformation.ToPixelPosition(15);

			host.Click(x, y);
			Assert.Equal(1, series.SelectedIndex);
			// The selected point is repainted in SelectedColor at the clicked pixel.
			Assert.True(Has(host.Paint(), series.SelectedColor, x, y, x, y));
			// 25 lies above the column of 20, so this click hits nothing and clears the selection.
			host.Click(x, chart.AxisY.m_transformation.ToPixelPosition(25));
			Assert.Equal(-1, series.SelectedIndex);
			host.Click(x, y);
			// After selecting again, a click left of the chart area also clears it.
			host.Click(chart.ChartArea.Left - 5, y);
			Assert.Equal(-1, series.SelectedIndex);
		}

		[Fact]
		public void ArgumentRoleSwitchesTheArgumentAxisToTheSeries()
		{
			UIChart chart = new UIChart();
			Series days = new Series("Days");
			days.SetDataSource(new DateTime[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 2), new DateTime(2024, 3, 4) }, -1);
			days.DisplayType = DisplayType.Hidden;
			chart.Series.Add(days);
			NumericSeries values = Add(chart, Color.Red, ViewType.Line, DisplayType.PrimaryData, 1, 2, 3);
			// While the date series is hidden, the chart has no argument series.
			Assert.True(chart.Arguments.IsEmpty);

			// The Arguments role makes this series the chart's argument source, shared with the
			// value series, and switches the X axis to a DateTime scale.
			days.DisplayType = DisplayType.Arguments;
			Assert.Same(days, chart.Arguments);
			Assert.Same(days, values.m_arguments);
			Assert.Equal(ScaleType.DateTime, chart.AxisX.ScaleType);
			// The first and last dates lie three days apart, measured in seconds.
			Assert.Equal(3 * 86400, days.TotalRange.Range);
			Assert.Equal("02.03.2024", days.GetText(days.ToDouble(1), "dd.MM.yyyy"));
			// Bounding the visible range by the values of indexes 1 and 2 makes exactly those
			// indexes visible in the value series.
			days.OnVisibleArgumentRangeChanged(new ValueRange(days.ToDouble(1), days.ToDouble(2)));
			Assert.Equal(1, values.FirstVisibleIndex);
			Assert.Equal(2, values.LastVisibleIndex);

			// Hiding the series again empties the arguments and returns the X axis to a String
			// scale.
			days.DisplayType = DisplayType.Hidden;
			Assert.True(chart.Arguments.IsEmpty);
			Assert.Equal(ScaleType.String, chart.AxisX.ScaleType);

			Series names = new Series("Names");
			// A string series reports a String scale by itself, and GetText turns the value of
			// index 1 back into its text.
			names.SetDataSource(new string[] { "a", "b", "c" }, -1);
			Assert.Equal(ScaleType.String, names.ActualScaleType);
			Assert.Equal("b", names.GetText(names.ToDouble(1), "0"));
		}
	}
}
