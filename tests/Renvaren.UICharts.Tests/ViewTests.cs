/*
 * Tests of series views that paint a chart through TestHost and then check pixels at or near the
 * Points each view computed. Has here looks at the square of side 2d + 1 around one pixel, so d =
 * 0 tests a single pixel. SquaresView shows a custom view: a SeriesView subclass that paints
 * orange squares at the Points the chart gives it. Other tests cover step line styles, thinning of
 * more points than pixel columns, point labels after missing values, trend bars, and marker hits
 * and display.
 */
using System;
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class ViewTests
	{
		private class SquaresView : SeriesView
		{
			public SquaresView(Series series) : base(series)
			{
			}

			/// <summary>
			/// Each square is 7 pixels wide, from p - 3 to p + 3, centred on its point.
			/// </summary>
			protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
			{
				foreach (Point p in Points)
					e.Graphics.FillRectangle(Brushes.Orange, p.X - 3, p.Y - 3, 7, 7);
			}
		}

		private static NumericSeries Add(UIChart chart, Color color, ViewType view, params double[] values)
		{
			NumericSeries series = new NumericSeries(color, color.Name, values);
			series.ViewType = view;
			chart.Series.Add(series);
			return series;
		}

		// whether the colour is painted within d pixels of (x, y)
		private static bool Has(Bitmap bitmap, Color color, int x, int y, int d = 1)
		{
			for (int i = x - d; i <= x + d; i++)
				for (int j = y - d; j <= y + d; j++)
					if (bitmap.GetPixel(i, j).ToArgb() == color.ToArgb())
						return true;
			return false;
		}

		[Fact]
		public void LineJoinsStepLineStepsEmptyOnlyScalesCustomDrawsItsView()
		{
			UIChart chart = new UIChart();
			NumericSeries line = Add(chart, Color.Red, ViewType.Line, 10, 30, 20);
			StepLineView step = (StepLineView)Add(chart, Color.Blue, ViewType.StepLine, 60, 90, 70).View;
			// The Empty view series sits at 120, above all the others.
			Add(chart, Color.Lime, ViewType.Empty, 120, 120, 120);
			NumericSeries custom = Add(chart, Color.Black, ViewType.Line, 40, 40, 40);
			// Replacing View with a SeriesView subclass makes the series report ViewType.Custom.
			custom.View = new SquaresView(custom);
			TestHost host = new TestHost(chart);
			Bitmap bitmap = host.Paint();
			Point[] l = line.View.Points, s = step.Points;
			Transformation y = chart.AxisY.m_transformation;

			Assert.True(Has(bitmap, Color.Red, (l[0].X + l[1].X) / 2, (l[0].Y + l[1].Y) / 2));
			Assert.True(Has(bitmap, Color.Red, (l[1].X + l[2].X) / 2, (l[1].Y + l[2].Y) / 2));
			// The step runs level at the first point's height up to the next point's X.
			Assert.True(Has(bitmap, Color.Blue, (s[0].X + s[1].X) / 2, s[0].Y));
			// Then it rises at s[1].X: 75 lies between 60 and 90.
			Assert.True(Has(bitmap, Color.Blue, s[1].X, y.ToPixelPosition(75)));
			// No diagonal is drawn within 3 pixels of the midpoint between the two points.
			Assert.False(Has(bitmap, Color.Blue, (s[0].X + s[1].X) / 2, (s[0].Y + s[1].Y) / 2, 3));
			Assert.True(chart.AxisY.VisibleRange.Contains(120));
			// The Empty view widens the axis to take in 120 but paints nothing there.
			Assert.False(Has(bitmap, Color.Lime, l[1].X, y.ToPixelPosition(120), 3));
			Assert.Equal(ViewType.Custom, custom.ViewType);
			// d = 0 works here because the squares are centred on the points.
			Assert.True(Has(bitmap, Color.Orange, l[1].X, y.ToPixelPosition(40), 0));

			// NoVerticalLines keeps the level segments but drops the rise at s[1].X.
			step.Style = StepLineStyle.NoVerticalLines;
			bitmap = host.Paint();
			Assert.True(Has(bitmap, Color.Blue, (s[1].X + s[2].X) / 2, s[1].Y));
			Assert.False(Has(bitmap, Color.Blue, s[1].X, y.ToPixelPosition(75), 0));
		}

		[Fact]
		public void MorePointsThanPixelsMakeOnePointInEachPixelColumn()
		{
			UIChart chart = new UIChart();
			double[] values = new double[3000];
			for (int i = 0; i < values.Length; i++)
				values[i] = i;
			NumericSeries line = Add(chart, Color.Red, ViewType.Line, values);
			new TestHost(chart).Paint();
			// 3000 arguments are more than the pixel columns of the chart area, so the view has to
			// scale its points along X.
			Assert.True(line.View.m_bXDataScaleNeeded);
			Transformation x = chart.AxisX.m_transformation, y = chart.AxisY.m_transformation;
			Point[] points = line.View.Points;

			// each column of arguments has its point, at the lowest (here the first) of their values
			int j = -1;
			// Walking the arguments in order, each new pixel column must bring the next point, so
			// points are consecutive and one per column.
			for (int i = 0; i < values.Length; i++)
			{
				if (j < 0 || points[j].X != x.ToPixelPosition(i))
					Assert.Equal(new Point(x.ToPixelPosition(i), y.ToPixelPosition(i)), points[++j]);
			}
			// Every point has been matched by some argument.
			Assert.Equal(points.Length - 1, j);
		}

		[Fact]
		public void PointLabelsBelongToTheirPointsAfterLeadingMissingValues()
		{
			UIChart chart = new UIChart();
			NumericSeries line = Add(chart, Color.Red, ViewType.Line, double.NaN, 10, 20);
			line.Labels.DisplayType = PointDisplayType.VisibleForAllPoints;
			System.Collections.Generic.List<double> labelled = new System.Collections.Generic.List<double>();
			// Replaces the label text source so the test records which values get a label.
			line.m_GetValueLabel = (value, format) => { labelled.Add(value); return value.ToString(); };
			new TestHost(chart).Paint();
			// Only 10 and 20 are labelled, in that order: the leading NaN gets no label and does
			// not shift the others.
			Assert.Equal(new double[] { 10, 20 }, labelled);
		}

		[Fact]
		public void TrendBarSpansFromTheBottomOfTheChartAreaToItsValue()
		{
			UIChart chart = new UIChart();
			NumericSeries bars = Add(chart, Color.Blue, ViewType.TrendBar, -20, -10, 40);
			Bitmap bitmap = new TestHost(chart).Paint();
			Point[] p = bars.View.Points;
			int bottom = chart.ChartArea.Bottom;

			// a column would hang from zero down to -10; the trend bar rises from the bottom (-20) to -10
			Assert.True(Has(bitmap, Color.Blue, p[1].X, bottom - 3, 0));
			// Blue just below point 1 and none above it, so the bar ends at its value.
			Assert.True(Has(bitmap, Color.Blue, p[1].X, p[1].Y + 2, 0));
			Assert.False(Has(bitmap, Color.Blue, p[1].X, p[1].Y - 3, 0));
			// The bar of 40 also rises from the bottom.
			Assert.True(Has(bitmap, Color.Blue, p[2].X, bottom - 3, 0));
			Assert.True(Has(bitmap, Color.Blue, p[2].X, p[2].Y + 2, 0));
		}

		[Fact]
		public void ClickOnAMarkerSelectsThePointAndMarkersShowAsDisplayTypeSays()
		{
			UIChart chart = new UIChart();
			NumericSeries line = Add(chart, Color.Red, ViewType.Line, 10, 30, 20);
			TestHost host = new TestHost(chart);
			host.Paint();
			Point[] p = line.View.Points;

			// A click 2 pixels off point 1 still counts as a hit on it.
			host.Click(p[1].X + 2, p[1].Y + 2);
			Assert.Equal(1, line.SelectedIndex);
			Bitmap bitmap = host.Paint();
			// The selected point shows a marker in SelectedColor reaching 3 pixels below its
			// centre.
			Assert.True(Has(bitmap, line.SelectedColor, p[1].X, p[1].Y + 3, 0));
			// By default no marker is drawn at the unselected point 2, and the line has no pixel
			// to its right.
			Assert.False(Has(bitmap, Color.Red, p[2].X + 3, p[2].Y, 0));

			// between the points the line is not hit
			host.Click((p[0].X + p[1].X) / 2, (p[0].Y + p[1].Y) / 2);
			Assert.Equal(-1, line.SelectedIndex);

			// Showing circle markers for all points puts red around point 2 as well.
			line.Markers.DisplayType = PointDisplayType.VisibleForAllPoints;
			line.Markers.MarkerType = MarkerType.Circle;
			bitmap = host.Paint();
			Assert.True(Has(bitmap, Color.Red, p[2].X + 3, p[2].Y, 0));
			Assert.True(Has(bitmap, Color.Red, p[2].X, p[2].Y + 3, 0));
		}
	}
}
