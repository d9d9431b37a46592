/*
 * Paints pie charts in a TestHost and checks slice colours at polar points, selection by clicks,
 * angle wrapping, percent labels, rings for several rows and the room taken by outside labels. At
 * turns an angle in degrees and a radius into a pixel. The angle counts anticlockwise from 3
 * o'clock, and y is flipped because pixel rows grow downward. ClickAt does the same for a click.
 * Each series gives one value per row, and each row forms one circle of slices.
 */
using System;
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class PieChartTests
	{
		/// <summary>
		/// Three distinct colours let each series' slices be told apart by exact ARGB.
		/// </summary>
		static readonly Color A = Color.FromArgb(255, 0, 0), B = Color.FromArgb(0, 160, 0), C = Color.FromArgb(0, 0, 255);

		// Host 400x300, padding 5: the pie's center is (200,150) and its radius 145 less the selection shift (8).
		static UIPieChart Pie(double[] a, double[] b, double[] c)
		{
			UIPieChart chart = new UIPieChart();
			chart.Series.Add(new NumericSeries(A, "a", a));
			chart.Series.Add(new NumericSeries(B, "b", b));
			chart.Series.Add(new NumericSeries(C, "c", c));
			return chart;
		}

		static Color At(Bitmap bmp, double angle, int r, int cx = 200, int cy = 150)
		{
			angle *= Math.PI / 180;
			// The int cast truncates, e.g. radius 100 at 45 degrees gives (200 + 70, 150 - 70) =
			// (270, 80).
			return bmp.GetPixel(cx + (int)(r * Math.Cos(angle)), cy - (int)(r * Math.Sin(angle)));
		}

		[Fact]
		public void PaintsSlicesFromStartingAngleInDirectionAndClickSelects()
		{
			// Values 1, 1 and 2 make slices of a quarter, a quarter and a half.
			UIPieChart chart = Pie(new double[] { 1 }, new double[] { 1 }, new double[] { 2 });
			using (TestHost host = new TestHost(chart))
			{
				using (Bitmap bmp = host.Paint())
				{
					// Clockwise from 12 o'clock: a to 3, b to 6, c over the left half.
					Assert.Equal(A.ToArgb(), At(bmp, 45, 100).ToArgb());
					Assert.Equal(B.ToArgb(), At(bmp, -45, 100).ToArgb());
					// Every second pixel within radius 130 is sampled. Blue pixels right of x 202
					// go to inC[1], and all others, including columns 200 to 202, go to inC[0].
					int[] inC = new int[2];
					int all = 0;
					for (int y = 20; y < 280; y += 2)
						for (int x = 70; x < 330; x += 2)
							if ((x - 200) * (x - 200) + (y - 150) * (y - 150) < 130 * 130)
							{
								all++;
								if (bmp.GetPixel(x, y).ToArgb() == C.ToArgb())
									inC[x < 200 ? 0 : x > 202 ? 1 : 0]++;
							}
					// No part of c lies on the right, and c covers 46 to 52 percent of the sampled
					// disc.
					Assert.Equal(0, inC[1]);
					Assert.InRange(inC[0], all * 46 / 100, all * 52 / 100);
				}

				// Going anticlockwise from 3 o'clock, a spans 0 to 90 degrees, b 90 to 180 and c
				// 180 to 360.
				chart.Direction = PieDirection.Anticlockwise;
				chart.StartingAngle = 0;
				using (Bitmap bmp = host.Paint())
				{
					Assert.Equal(A.ToArgb(), At(bmp, 45, 100).ToArgb());
					Assert.Equal(B.ToArgb(), At(bmp, 135, 100).ToArgb());
					Assert.Equal(C.ToArgb(), At(bmp, -90, 100).ToArgb());
				}

				// (270, 80) lies at 45 degrees, about 99 pixels out, inside slice a.
				host.Click(200 + 70, 150 - 70);
				Assert.Equal(new[] { 0, -1, -1 }, new[] { chart.Series[0].SelectedIndex, chart.Series[1].SelectedIndex, chart.Series[2].SelectedIndex });
				using (Bitmap bmp = host.Paint())
				{
					// Radius 140 is beyond the unshifted radius 145 - 8 = 137, so only a slice
					// shifted by selection can colour it.
					Assert.Equal(chart.Series[0].SelectedColor.ToArgb(), At(bmp, 45, 140).ToArgb());
					Assert.Equal(B.ToArgb(), At(bmp, 135, 100).ToArgb());
				}

				// A click in the corner, outside the pie, clears the selection.
				host.Click(5, 5);
				Assert.Equal(-1, chart.Series[0].SelectedIndex);
			}
		}

		// North 10, East 20, South 30, West 40 clockwise: West is over a quarter of the pie
		static UIPieChart Compass()
		{
			// The total is 100, so North spans 36 degrees, East 72, South 108 and West 144.
			UIPieChart chart = Pie(new double[] { 10 }, new double[] { 20 }, new double[] { 30 });
			chart.Series.Add(new NumericSeries(Color.Gold, "West", new double[] { 40 }));
			return chart;
		}

		static void ClickAt(TestHost host, double angle, int r)
		{
			angle *= Math.PI / 180;
			host.Click(200 + (int)(r * Math.Cos(angle)), 150 - (int)(r * Math.Sin(angle)));
		}

		[Fact]
		public void AClickedSliceShiftsEvenTheLargestAndLeavesBackgroundBehind()
		{
			UIPieChart chart = Compass();
			using (TestHost host = new TestHost(chart))
			{
				host.Paint().Dispose();
				// West spans 216 to 360 degrees clockwise from 12 o'clock: its middle is at 162 degrees
				ClickAt(host, 162, 100);
				Assert.Equal(0, chart.Series[3].SelectedIndex);
				using (Bitmap bmp = host.Paint())
					Assert.Equal(chart.Series[3].SelectedColor.ToArgb(), At(bmp, 162, 140).ToArgb());

				// East spans 36 to 108 degrees: its middle is at 18 degrees
				ClickAt(host, 18, 100);
				Assert.Equal(0, chart.Series[1].SelectedIndex);
				using (Bitmap bmp = host.Paint())
					Assert.Equal(bmp.GetPixel(10, 150).ToArgb(), At(bmp, 18, 4).ToArgb());
			}
		}

		[Theory]
		[InlineData(450)]
		[InlineData(-90)]
		public void AStartingAngleOutOfOneTurnIsKeptWithinIt(double startingAngle)
		{
			UIPieChart chart = Compass();
			chart.StartingAngle = startingAngle;
			using (TestHost host = new TestHost(chart))
			{
				host.Paint().Dispose();
				// North's middle is 18 degrees clockwise from the start, West's 288
				double start = chart.StartingAngle;
				// A point clockwise from the start is at start minus that angle in At's
				// anticlockwise terms.
				ClickAt(host, start - 18, 100);
				Assert.Equal(0, chart.Series[0].SelectedIndex);
				ClickAt(host, start - 288, 100);
				Assert.Equal(0, chart.Series[3].SelectedIndex);
			}
		}

		[Fact]
		public void PercentFormatLabelsShowShares()
		{
			UIPieChart chart = Pie(new double[] { 1 }, new double[] { 1 }, new double[] { 2 });
			chart.Labels.DisplayType = PointDisplayType.VisibleForAllPoints;
			using (TestHost host = new TestHost(chart))
			{
				host.Paint().Dispose();
				// Without PercentFormat, c's label is its raw value 2.
				Assert.Equal("2", chart.m_items[2].Text);

				chart.NumericOptions.PercentFormat = true;
				host.Paint().Dispose();
				// With PercentFormat the items hold shares: c is 2 / 4 = 0.5, and a's label is
				// 0.25 formatted with P0.
				Assert.Equal(0.5, chart.m_items[2].Value);
				Assert.Equal((0.25).ToString("P0"), chart.m_items[0].Text);
			}
		}

		[Fact]
		public void SeveralRowsAreRingsAndValuesNotAboveZeroAreSkipped()
		{
			// row 0: a and b half each (c is 0); row 1: a a quarter, b the rest (c is negative)
			UIPieChart chart = Pie(new double[] { 1, 1 }, new double[] { 1, 3 }, new double[] { 0, -1 });
			using (TestHost host = new TestHost(chart))
			{
				using (Bitmap bmp = host.Paint())
				{
					// Row 0 makes one circle and row 1 another. Circle 1 has two slices because
					// c's -1 gets none.
					Assert.Equal(2, chart.m_items.Circles);
					Assert.Equal(2, chart.m_items.Count);
					Assert.Equal(2, chart.m_items.GetCircle(1).Count);
					// In row 0 a takes the right half; in row 1 a takes only the top-right
					// quarter. At -45 degrees the outer ring (radius 110) shows a and the inner
					// ring (radius 40) shows b, so row 0 is outer.
					Assert.Equal(A.ToArgb(), At(bmp, -45, 110).ToArgb());
					Assert.Equal(B.ToArgb(), At(bmp, -45, 40).ToArgb());
					Assert.Equal(A.ToArgb(), At(bmp, 45, 40).ToArgb());
				}

				// (228, 178) lies at -45 degrees, about 39.6 pixels out, in the inner ring's b
				// slice, so b's point 1 is selected.
				host.Click(200 + 28, 150 + 28);
				Assert.Equal(new[] { -1, 1 }, new[] { chart.Series[0].SelectedIndex, chart.Series[1].SelectedIndex });
			}
		}

		[Fact]
		public void OutsideLabelsShrinkTheRadius()
		{
			// Host 200x200: center (100,100), radius 87; c's label at the left does not fit beside the pie.
			UIPieChart chart = Pie(new double[] { 1 }, new double[] { 1 }, new double[] { 2 });
			chart.Labels.DisplayType = PointDisplayType.VisibleForAllPoints;
			using (TestHost host = new TestHost(chart, 200, 200))
			{
				using (Bitmap bmp = host.Paint())
					Assert.Equal(C.ToArgb(), At(bmp, 170, 84, 100, 100).ToArgb());

				chart.Labels.Position = PieLabelPosition.Outside;
				using (Bitmap bmp = host.Paint())
				{
					// With labels outside, the pie shrinks so that radius 84 is off c, while
					// radius 50 is still on it.
					Assert.NotEqual(C.ToArgb(), At(bmp, 170, 84, 100, 100).ToArgb());
					Assert.Equal(C.ToArgb(), At(bmp, 170, 50, 100, 100).ToArgb());
				}
			}
		}
	}
}
