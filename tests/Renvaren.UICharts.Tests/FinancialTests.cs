/*
 * Checks the financial series with four open-high-low-close points. They are painted as candles or
 * as a line of closes. The tests also cover the Heiken Ashi values from CandlestickView.GetValues,
 * the argument unit set by a time frame, and the value range the series reports. The paint tests
 * find their pixels through the view's Points and its Y axis' ToPixelPosition, so the expected
 * positions use the same value-to-pixel mapping the view drew with.
 */
using System;
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class FinancialTests
	{
		// two rising (close above open) and two falling points
		private static readonly double[] Open = { 10, 14, 8, 12 }, High = { 16, 15, 14, 18 }, Low = { 8, 6, 7, 9 }, Close = { 14, 8, 12, 10 };

		private static FinancialSeries NewSeries()
		{
			FinancialSeries series = new FinancialSeries("prices");
			series.SetDataSource(Open, High, Low, Close);
			return series;
		}

		[Fact]
		public void CandlesPaintBodiesAndWicksInTheRisingAndFallingColours()
		{
			UIChart chart = new UIChart();
			FinancialSeries series = NewSeries();
			chart.Series.Add(series);
			using (TestHost host = new TestHost(chart))
			{
				Bitmap bitmap = host.Paint();
				CandlestickView view = (CandlestickView)series.View;
				Point[] points = view.Points;
				Assert.Equal(4, points.Length);
				Assert.True(view.m_barWidth > 6);
				for (int i = 0; i < 4; i++)
				{
					// Rising candles are expected in forest green and falling ones in crimson.
					int color = (Close[i] > Open[i] ? Color.ForestGreen : Color.Crimson).ToArgb();
					int x = points[i].X;
					int yOpen = view.Y.ToPixelPosition(Open[i]), yClose = view.Y.ToPixelPosition(Close[i]);
					int yHigh = view.Y.ToPixelPosition(High[i]), yLow = view.Y.ToPixelPosition(Low[i]);
					// Pixel y grows downward, so Math.Min picks the body end nearer the high and
					// Math.Max the end nearer the low. The wick and tail samples sit halfway
					// between those ends and the high and low.
					int yBody = (yOpen + yClose) / 2, yWick = (yHigh + Math.Min(yOpen, yClose)) / 2, yTail = (yLow + Math.Max(yOpen, yClose)) / 2;
					// the body across the bar width, the wick only in the middle, nothing beyond high and low
					Assert.Equal(color, bitmap.GetPixel(x - view.m_barWidth / 3, yBody).ToArgb());
					Assert.Equal(color, bitmap.GetPixel(x, yWick).ToArgb());
					Assert.Equal(color, bitmap.GetPixel(x, yTail).ToArgb());
					// A third of the bar width left of centre at wick height must not have the
					// candle colour, and neither may the points 3 pixels beyond the high and the
					// low.
					Assert.NotEqual(color, bitmap.GetPixel(x - view.m_barWidth / 3, yWick).ToArgb());
					Assert.NotEqual(color, bitmap.GetPixel(x, yHigh - 3).ToArgb());
					Assert.NotEqual(color, bitmap.GetPixel(x, yLow + 3).ToArgb());
				}

				// a click on the wick of the second candle selects it
				host.Click(points[1].X, view.Y.ToPixelPosition(7));
				Assert.Equal(1, series.SelectedIndex);
				// 11 is inside candle 1's body, which runs from 8 to 14, and the selected falling
				// body is expected in dark red.
				int yBody1 = view.Y.ToPixelPosition(11);
				Assert.Equal(Color.DarkRed.ToArgb(), host.Paint().GetPixel(points[1].X - view.m_barWidth / 3, yBody1).ToArgb());
			}
		}

		[Fact]
		public void FinancialLineJoinsTheCloses()
		{
			UIChart chart = new UIChart();
			FinancialSeries series = NewSeries();
			series.ViewType = ViewType.FinancialLine;
			chart.Series.Add(series);
			using (TestHost host = new TestHost(chart))
			{
				Bitmap bitmap = host.Paint();
				CandlestickView view = (CandlestickView)series.View;
				for (int i = 0; i < 4; i++)
				{
					int x = view.Points[i].X, yClose = view.Y.ToPixelPosition(Close[i]), yMiddle = view.Y.ToPixelPosition((High[i] + Low[i]) / 2);
					// At each point's x the line passes through the close but not through the
					// middle of its high and low, e.g. point 0 has close 14 and middle 12.
					Assert.Equal(Color.ForestGreen.ToArgb(), bitmap.GetPixel(x, yClose).ToArgb());
					Assert.NotEqual(Color.ForestGreen.ToArgb(), bitmap.GetPixel(x, yMiddle).ToArgb());
				}
			}
		}

		[Fact]
		public void HeikenAshiValuesAverageTheirInputs()
		{
			// With true, the call returns open, high, low and close arrays for the three points
			// starting at 0.
			double[][] ha = CandlestickView.GetValues(NewSeries(), 0, 3, true);
			// open, high, low, close of each point
			double close0 = (10 + 16 + 8 + 14) / 4.0, open0 = (10 + 14) / 2.0;
			double close1 = (14 + 15 + 6 + 8) / 4.0, open1 = (open0 + close0) / 2;
			double close2 = (8 + 14 + 7 + 12) / 4.0, open2 = (open1 + close1) / 2;
			Assert.Equal(new[] { open0, open1, open2 }, ha[0]);
			// Every averaged open and close stays inside its raw high and low here, so highs and
			// lows come out unchanged.
			Assert.Equal(new[] { 16, 15, 14.0 }, ha[1]);
			Assert.Equal(new[] { 8, 6, 7.0 }, ha[2]);
			Assert.Equal(new[] { close0, close1, close2 }, ha[3]);

			// the averaged open can pass the high and the low of its point
			FinancialSeries jump = new FinancialSeries();
			jump.SetDataSource(new[] { 10.0, 30 }, new[] { 12.0, 32 }, new[] { 9.0, 29 }, new[] { 11.0, 31 });
			// Point 1's open is (10.5 + 10.5) / 2 = 10.5, far below its low of 29. The low drops
			// to 10.5, and the high stays 32.
			ha = CandlestickView.GetValues(jump, 0, 2, true);
			Assert.Equal((10.5 + 10.5) / 2, ha[0][1]);
			Assert.Equal(32, ha[1][1]);
			Assert.Equal(10.5, ha[2][1]);
		}

		[Fact]
		public void TimeFrameSetsTheMeasurementUnitOfTheArgumentAxis()
		{
			UIChart chart = new UIChart();
			FinancialSeries times = new FinancialSeries();
			times.TimeFrame = TimeFrame.Hour4;
			DateTime start = new DateTime(2024, 3, 1);
			times.SetDataSource(new[] { start, start.AddHours(4), start.AddHours(8) }, -1);
			chart.Series.Add(times);
			chart.Series.Add(NewSeries());
			// DisplayType.Arguments makes this series the chart's argument source, as
			// chart.Arguments confirms.
			times.DisplayType = DisplayType.Arguments;

			Assert.Same(times, chart.Arguments);
			// Hour4 gives a unit of 4 * 3600 = 14400 seconds. The argument range starts at the
			// first time in seconds, that is its ticks divided by TicksPerSecond.
			Assert.Equal((DateTimeMeasurementUnit)(4 * 3600), chart.AxisX.DateTimeOptions.MeasurementUnit);
			Assert.Equal(ScaleType.DateTime, times.ActualScaleType);
			Assert.Equal(start.Ticks / TimeSpan.TicksPerSecond, chart.ArgumentRange.m_min);
		}

		[Fact]
		public void TotalRangeSpansLowsToHighsOrTheChosenValues()
		{
			FinancialSeries series = NewSeries();
			// By default the range runs from the lowest low, 6, to the highest high, 18.
			Assert.Equal(new ValueRange(6, 18), series.TotalRange);
			Assert.Equal(12, series.ToDouble(0));

			series.ValueType = FinancialValueType.CloseOpen;
			Assert.Equal(new ValueRange(8, 14), series.TotalRange);
			series.ValueType = FinancialValueType.Close;
			Assert.Equal(new ValueRange(8, 14), series.TotalRange);
			Assert.Equal(10, series.ToDouble(3));

			// the value axis of a chart covers the wicks
			UIChart chart = new UIChart();
			chart.Series.Add(NewSeries());
			using (TestHost host = new TestHost(chart))
			{
				host.Paint();
				// The painted value axis includes both 6 and 18, the full span of the wicks.
				Assert.True(chart.AxisY.VisibleRange.m_min <= 6 && chart.AxisY.VisibleRange.m_max >= 18);
			}
		}
	}
}
