/*
 * Paints charts through a TestHost into bitmaps, then checks pixel colours against the axes' own
 * grid state (grid values, positions and labels), the chart area and the axis value-to-pixel
 * transformations. Most tests build a line chart of eleven evenly spaced values, paint it once and
 * look up where grids, tickmarks, strips and levels should fall before counting colours there. The
 * date test checks the alignment helpers directly, without painting.
 */
using System;
using System.Drawing;
using System.Linq;
using Renvaren.UIElements;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class AxisTests
	{
		/// <summary>
		/// The tests expect grids in light gray and axis lines, tickmarks and levels in dark gray.
		/// Colours are compared by ARGB because Color equality also compares names, so a named
		/// colour would not equal the same unnamed one.
		/// </summary>
		private static readonly int GridColor = Color.LightGray.ToArgb(), AxisColor = Color.DarkGray.ToArgb();

		private static UIChart LineChart(double max)
		{
			UIChart chart = new UIChart();
			// Value i is i * max / 10, so max 100 gives 0, 10, …, 100.
			NumericSeries series = new NumericSeries(Color.Empty, "Values", Enumerable.Range(0, 11).Select(i => i * max / 10).ToArray());
			series.ViewType = ViewType.Line;
			chart.Series.Add(series);
			return chart;
		}

		private static Bitmap Paint(UIChart chart, int width = 400)
		{
			// The host is disposed after painting, but the bitmap belongs to the caller, which
			// disposes it.
			using (TestHost host = new TestHost(chart, width))
				return host.Paint();
		}

		// pixels of the colour in the row y (or column x when vertical) from a to b
		private static int Count(Bitmap bitmap, int line, int a, int b, Func<Color, bool> match, bool vertical = false)
		{
			// Counts indexes from a up to b, with b excluded; when vertical, x is fixed and y
			// runs.
			return Enumerable.Range(a, b - a).Count(i => match(vertical ? bitmap.GetPixel(line, i) : bitmap.GetPixel(i, line)));
		}

		private static bool Dark(Color c)
		{
			// A pixel counts as text when every channel is below 100.
			return c.R < 100 && c.G < 100 && c.B < 100;
		}

		private static double Seconds(int year, int month, int day, int hour = 0)
		{
			return new DateTime(year, month, day, hour, 0, 0).Ticks / TimeSpan.TicksPerSecond;
		}

		[Fact]
		public void ChartPaintsGridsTickmarksAndLabelsAtTheGridValues()
		{
			UIChart chart = LineChart(100);
			using (Bitmap bitmap = Paint(chart))
			{
				UIAxis y = chart.AxisY;
				Rectangle area = chart.ChartArea;
				// The filter drops any grid the helper holds outside the data range 0 to 100.
				GridHelper[] grids = y.m_axisGridHelper.m_gridHelper.Where(g => g.Value >= 0 && g.Value <= 100).ToArray();
				Assert.Equal(new[] { "0", "25", "50", "75", "100" }, grids.Select(g => g.Label));
				// Pixel rows grow downward while values grow upward, so gap is positive. The
				// tickmark column is 3 pixels left of the axis.
				int gap = grids[0].Position - grids[1].Position, tick = y.m_axisPosition - 3;
				foreach (int p in grids.Skip(1).Select(g => g.Position))
				{
					Assert.True(Count(bitmap, p, area.X, area.Right, c => c.ToArgb() == GridColor) > area.Width / 2);
					// A row half-way between grids must be mostly free of grid colour.
					Assert.True(Count(bitmap, p + gap / 2, area.X, area.Right, c => c.ToArgb() == GridColor) < area.Width / 4);
					Assert.Equal(AxisColor, bitmap.GetPixel(tick, p).ToArgb());
					Assert.NotEqual(AxisColor, bitmap.GetPixel(tick, p + gap / 2).ToArgb());
					// the label's text left of its tickmark, centred on the grid value
					Assert.Contains(Enumerable.Range(p - 3, 7), row => Count(bitmap, row, 0, tick - 2, Dark) > 0);
					// Half-way rows must have no dark pixels left of the tickmarks, so each label
					// sits only within 3 rows of its grid.
					Assert.Equal(0, Enumerable.Range(p + gap / 2 - 3, 7).Sum(row => Count(bitmap, row, 0, tick - 2, Dark)));
				}
			}

			// date-time arguments 1.5 days apart get a grid at every midnight, labelled with the date
			UIChart dates = new UIChart();
			Series arguments = new Series("Dates");
			// The first value is 1 March 06:00, so the first grid falls at the midnight before it.
			// Every later grid is exactly 86400 s on.
			arguments.SetDataSource(Enumerable.Range(0, 10).Select(i => new DateTime(2024, 3, 1, 6, 0, 0).AddDays(1.5 * i)).ToArray(), -1);
			dates.Series.Add(arguments);
			dates.Series.Add(new NumericSeries(Color.Empty, "Values", Enumerable.Range(0, 10).Select(i => (double)i).ToArray()));
			Paint(dates, 500).Dispose();
			GridHelper[] days = dates.AxisX.m_axisGridHelper.m_gridHelper;
			Assert.Equal(Seconds(2024, 3, 1), days[0].Value);
			for (int i = 0; i < days.Length; i++)
			{
				Assert.Equal(days[0].Value + i * 86400.0, days[i].Value);
				Assert.Equal(new DateTime((long)days[i].Value * TimeSpan.TicksPerSecond).ToString("dd.MM.yyyy"), days[i].Label);
			}
		}

		[Theory]
		[InlineData(false, null, "F2")]
		[InlineData(true, null, "P2")]
		[InlineData(true, "0.0#", "0.0#")]
		public void LabelFormatsFollowTheGridPrecisionThePercentAndTheFixedFormat(bool percent, string fixedFormat, string format)
		{
			// Values 0 to 1 get grids every 0.25, whose precision is two decimals: F2 plainly, P2
			// as percent. A fixed format is used as given.
			UIChart chart = LineChart(1);
			chart.AxisY.NumericOptions.PercentFormat = percent;
			chart.AxisY.Labels.StringFormat = fixedFormat;
			Paint(chart).Dispose();
			GridHelper[] grids = chart.AxisY.m_axisGridHelper.m_gridHelper;
			Assert.Contains(grids, g => g.Value == 0.25);
			Assert.All(grids, g => Assert.Equal(g.Value.ToString(format), g.Label));
		}

		[Fact]
		public void DatesAlignToWeeksMonthsAndYears()
		{
			// weeks start at midnight of the start day, before the value
			Assert.Equal(Seconds(2024, 3, 11), Helper.AlignByWeeks(DayOfWeek.Monday, Seconds(2024, 3, 13, 15)));
			// With Sunday as the start day, Saturday 16 March 23:00 aligns back to Sunday 10
			// March.
			Assert.Equal(Seconds(2024, 3, 10), Helper.AlignByWeeks(DayOfWeek.Sunday, Seconds(2024, 3, 16, 23)));
			// months and years go to the nearest start, so that stepping by a mean month or year walks the calendar
			double month = Seconds(2023, 11, 1), year = Seconds(2019, 1, 1);
			for (int i = 1; i <= 16; i++)
			{
				// Trace: from 1 Nov 2023, adding one mean month and aligning gives 1 Dec 2023,
				// which is what (2023 + 11 / 12, 11 % 12 + 1) expects when i = 1.
				month = Helper.AlignByMonths(month + (double)DateTimeMeasurementUnit.Month);
				year = Helper.AlignByYears(year + (double)DateTimeMeasurementUnit.Year);
				Assert.Equal(Seconds(2023 + (10 + i) / 12, (10 + i) % 12 + 1, 1), month);
				Assert.Equal(Seconds(2019 + i, 1, 1), year);
			}
		}

		[Fact]
		public void StripsAreClippedToTheVisibleRangeAndLevelsAreDrawn()
		{
			UIChart chart = LineChart(100);
			// Both strips start below the visible range, so they must be cut at the chart area's
			// bottom edge and left edge.
			chart.AxisY.Strips.Add(-50, 40, Color.Red);
			chart.AxisX.Strips.Add(-5, 3, Color.Blue);
			chart.AxisY.Levels.Add(60, Color.Lime);
			Level thick = new Level(20);
			chart.AxisY.Levels.Add(thick);
			// The thickness is set after the level is added, so painting must read it at paint
			// time.
			thick.Thickness = 5;
			using (Bitmap bitmap = Paint(chart))
			{
				Rectangle area = chart.ChartArea;
				Func<Color, Color, bool> same = (a, b) => a.ToArgb() == b.ToArgb();
				int x = chart.AxisX.Transformation.ToPixelPosition(5.5), y = chart.AxisY.Transformation.ToPixelPosition(80);
				int[] red = Enumerable.Range(0, bitmap.Height).Where(i => same(bitmap.GetPixel(x, i), Color.Red)).ToArray();
				int[] blue = Enumerable.Range(0, bitmap.Width).Where(i => same(bitmap.GetPixel(i, y), Color.Blue)).ToArray();
				// The red strip's top must be within one pixel below value 40, and its bottom at
				// the area's bottom rather than at -50.
				Assert.InRange(red.Min() - chart.AxisY.Transformation.ToPixelPosition(40), 0, 1);
				Assert.InRange(red.Max(), area.Bottom - 3, area.Bottom - 1);
				Assert.InRange(blue.Min(), area.X, area.X + 1);
				Assert.InRange(blue.Max() - chart.AxisX.Transformation.ToPixelPosition(3), -1, 0);
				Assert.True(Count(bitmap, chart.AxisY.Transformation.ToPixelPosition(60), area.X, area.Right, c => same(c, Color.Lime)) > area.Width / 2);
				// a level with its own thickness and no colour of its own: the levels' colour, five pixels thick
				int level = chart.AxisY.Transformation.ToPixelPosition(20);
				// The column 5 pixels inside the area must show at least five axis-coloured pixels
				// across the 7 rows around the level.
				Assert.True(Count(bitmap, area.X + 5, level - 3, level + 4, c => c.ToArgb() == AxisColor, true) >= 5);
			}
		}

		[Fact]
		public void InsideTickmarksOfAFarAxisWithAScrollerStandAtTheFarEdgeOfTheChartArea()
		{
			UIChart chart = LineChart(100);
			chart.AxisY.DisplayType = AxisDisplay.OnFartherSide;
			chart.AxisY.Tickmarks.Type = MarksType.Inside;
			// Showing half of the data range makes the axis show a scroller.
			chart.AxisY.VisibleRange = new ValueRange(0, 50);
			using (Bitmap bitmap = Paint(chart))
			{
				Assert.True(chart.AxisY.ScrollerIsVisible);
				Rectangle area = chart.ChartArea;
				int grid = chart.AxisY.m_axisGridHelper.m_gridHelper.Select(g => g.Position).First(p => p > area.Y + 5 && p < area.Bottom - 5);
				// At least 4 of the last 5 pixels in a grid row must be tickmark colour, at the
				// area's right edge.
				Assert.True(Count(bitmap, grid, area.Right - 5, area.Right, c => c.ToArgb() == AxisColor) >= 4);
			}
		}

		[Fact]
		public void InterlacedBandsFillEveryOtherGridSpaceAndHiddenGridsDrawNothing()
		{
			UIChart chart = LineChart(100);
			chart.AxisY.Grids.InterlacedBrush = new UIBrush(Color.Yellow);
			Func<Bitmap, int, bool> yellow = (b, value) => b.GetPixel(chart.ChartArea.Right - 5, chart.AxisY.Transformation.ToPixelPosition(value)).ToArgb() == Color.Yellow.ToArgb();
			using (Bitmap bitmap = Paint(chart))
			{
				// Values 10 and 40 lie in neighbouring grid spaces (0–25 and 25–50), so exactly
				// one of them is banded. Values 60 and 90 lie two spaces further on, so they match
				// 10 and 40.
				Assert.NotEqual(yellow(bitmap, 10), yellow(bitmap, 40));
				Assert.Equal(yellow(bitmap, 10), yellow(bitmap, 60));
				Assert.Equal(yellow(bitmap, 40), yellow(bitmap, 90));
			}

			chart.DisplayGrids = MarksDisplay.Hidden;
			using (Bitmap bitmap = Paint(chart))
			{
				Rectangle area = chart.ChartArea;
				Func<Color, bool> grid = c => c.ToArgb() == GridColor || c.ToArgb() == Color.Yellow.ToArgb();
				// The counted area skips its left column and its bottom row.
				Assert.Equal(0, Enumerable.Range(area.Y, area.Height - 1).Sum(row => Count(bitmap, row, area.X + 1, area.Right, grid)));
			}
		}
	}
}
