/*
 * Checks scrolling and zooming of a chart's argument axis. The tests cover dragging the area, the
 * scroll bar's thumb and track, auto-scroll, ScrollToArgument limits, growing data, zoom steps and
 * cross lines that follow a pressed mouse. NewChart builds 100 points cycling 0 to 9 and sets
 * ZoomFactor 1 so that only part of them is visible. It paints once, so the layout and visible
 * range exist before each test acts.
 */
using System.Drawing;
using Renvaren.UIElements;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class ScrollTests
	{
		/// <summary>A chart of 100 points that shows only part of them, painted once in a host.</summary>
		private static UIChart NewChart(out TestHost host)
		{
			double[] values = new double[100];
			for (int i = 0; i < values.Length; i++)
				values[i] = i % 10;
			UIChart chart = new UIChart();
			chart.Series.Add(new NumericSeries(Color.Empty, "values", values));
			chart.AxisX.ZoomFactor = 1;
			host = new TestHost(chart);
			host.Paint();
			return chart;
		}

		[Fact]
		public void DraggingTheChartAreaScrollsTheArguments()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			ValueRange before = chart.VisibleArguments;
			Assert.True(before.Range > 0 && before.Range < chart.ArgumentRange.Range);
			int raised = 0;
			chart.VisibleArgumentRangeChanged += (s, e) => raised++;

			Rectangle area = chart.ChartArea;
			int y = area.Y + area.Height / 2, x = area.X + area.Width - 20;
			host.Drag(x, y, x - 150, y);
			host.Paint();

			ValueRange after = chart.VisibleArguments;
			// A drag of 150 pixels moves by 150 / ActualPointSpacing points, each worth
			// MeasurementUnit, e.g. spacing 10 and unit 1 give 15. One unit of slack allows for
			// rounding.
			double expected = before.m_min + 150 / chart.AxisX.ActualPointSpacing * chart.AxisX.MeasurementUnit;
			Assert.InRange(after.m_min, expected - chart.AxisX.MeasurementUnit, expected + chart.AxisX.MeasurementUnit);
			// The width of the visible range stays the same to six decimals.
			Assert.Equal(before.Range, after.Range, 6);
			Assert.True(raised > 0);
			// After the drag ends, no mouse action is pending.
			Assert.Equal(MouseAction.None, chart.MouseAction);
		}

		[Fact]
		public void TheScrollBarThumbAndTrackScrollTheAxis()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			Assert.True(chart.AxisX.ScrollerIsVisible);
			Rectangle bar = chart.AxisX.Scroller.Bounds;
			int y = bar.Y + bar.Height / 2;
			double page = chart.VisibleArguments.Range;

			// the thumb starts at the left end: drag it past the right end
			host.Drag(bar.X + 3, y, bar.Right + 50, y);
			host.Paint();
			// The thumb stops at the end, where the visible maximum equals the range maximum.
			Assert.Equal(chart.ArgumentRange.m_max, chart.VisibleArguments.m_max);
			double end = chart.VisibleArguments.m_min;

			// a click on the track before the thumb goes back by a page
			host.Click(bar.X + 3, y);
			host.Paint();
			// A track click moves back by about one visible width, allowing 2 less or 1 more.
			Assert.InRange(end - chart.VisibleArguments.m_min, page - 2, page + 1);
		}

		[Fact]
		public void AfterATrackClickAutoScrollFollowsAppendedData()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			Rectangle bar = chart.AxisX.Scroller.Bounds;
			// The click near the track's right end scrolls toward the end. With AutoScroll on, the
			// visible maximum then follows the 150 values to index 149.
			host.Click(bar.Right - 3, bar.Y + bar.Height / 2);
			host.Paint();
			chart.AutoScroll = true;
			((NumericSeries)chart.Series[0]).Values = new double[150];
			host.Paint();
			Assert.Equal(149, chart.VisibleArguments.m_max);
		}

		[Fact]
		public void ScrollToArgumentStaysInTheTotalRange()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			int raised = 0;
			chart.ArgumentRangeChanged += (s, e) => raised++;
			// Setting ArgumentRange raises ArgumentRangeChanged once.
			chart.ArgumentRange = new ValueRange(0, 80);
			Assert.Equal(1, raised);
			// -50 is clamped to the range start and 1e6 to its end. The visible width is kept, so
			// the minimum stays above the start.
			chart.ScrollToArgument(-50);
			host.Paint();
			Assert.Equal(chart.ArgumentRange.m_min, chart.VisibleArguments.m_min);
			chart.ScrollToArgument(1e6);
			host.Paint();
			Assert.Equal(chart.ArgumentRange.m_max, chart.VisibleArguments.m_max, 6);
			Assert.True(chart.VisibleArguments.m_min > chart.ArgumentRange.m_min);
		}

		[Fact]
		public void MoreDataKeepTheScrollPosition()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			chart.ScrollToArgument(10);
			host.Paint();
			ValueRange before = chart.VisibleArguments;
			((NumericSeries)chart.Series[0]).Values = new double[200];
			// Growing the data to 200 values extends the range to index 199 but keeps the scrolled
			// minimum.
			host.Paint();
			Assert.Equal(199, chart.ArgumentRange.m_max);
			Assert.Equal(before.m_min, chart.VisibleArguments.m_min);
		}

		[Fact]
		public void ZoomChangesTheVisibleRange()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			int zoomed = 0;
			chart.AxisX.ZoomChanged += (s, e) => zoomed++;
			double range = chart.VisibleArguments.Range;

			chart.AxisX.ZoomIn();
			host.Paint();
			Assert.True(chart.VisibleArguments.Range < range);
			range = chart.VisibleArguments.Range;

			chart.AxisX.ZoomOut();
			host.Paint();
			Assert.True(chart.VisibleArguments.Range > range);

			chart.AxisX.ZoomToFit = true;
			host.Paint();
			Assert.Equal(chart.ArgumentRange, chart.VisibleArguments);
			// ZoomIn, ZoomOut and ZoomToFit each raise ZoomChanged once.
			Assert.Equal(3, zoomed);

			// MaxPointSpacing 0 sets no limit: the spacing stays, and zooming in goes past 30 pixels a point
			int spacing = chart.AxisX.PointSpacing;
			chart.AxisX.MaxPointSpacing = 0;
			Assert.Equal(spacing, chart.AxisX.PointSpacing);
			// With no limit, a ZoomFactor of 2.5 gives more than 30 pixels per point.
			chart.AxisX.ZoomFactor = 2.5;
			host.Paint();
			Assert.True(chart.AxisX.ActualPointSpacing > 30);
		}

		[Fact]
		public void CrossLinesFollowTheMouseWhileTheButtonIsDown()
		{
			TestHost host;
			UIChart chart = NewChart(out host);
			chart.CrossLines.DisplayType = CrossLinesDisplayType.VisibleOnMouseDown;
			chart.CrossLines.Color = Color.Red;
			Rectangle area = chart.ChartArea;
			int x = area.X + area.Width / 2, y = area.Y + area.Height / 2;

			host.Down(x, y);
			// The cross lines show as soon as the button goes down, before any paint.
			Assert.True(chart.CrossLines.IsVisible);
			host.Move(x + 60, y + 20);
			Bitmap bitmap = host.Paint();
			Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(x + 60, area.Y + 5).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(area.X + 5, y + 20).ToArgb());
			UIAxis axisX = chart.AxisX;
			// The expected value is the visible minimum plus the pixels from the area's left edge,
			// divided by the spacing and multiplied by the unit, with 1 of slack.
			double value = axisX.VisibleRange.m_min + (x + 60 - area.X) / axisX.ActualPointSpacing * axisX.MeasurementUnit;
			Assert.InRange(axisX.CrossLineValue, value - 1, value + 1);
			// The highlight position is the mouse x while the lines show, and -1 once they are
			// hidden.
			Assert.Equal(x + 60, axisX.CrossValueHighlightPos());

			host.Up(x + 60, y + 20);
			Assert.False(chart.CrossLines.IsVisible);
			bitmap = host.Paint();
			Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(x + 60, area.Y + 5).ToArgb());
			Assert.Equal(-1, axisX.CrossValueHighlightPos());
		}
	}
}
