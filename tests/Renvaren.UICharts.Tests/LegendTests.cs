/*
 * Checks the chart legend. The tests cover its items for the two series of CreateChart, selection
 * by clicking items, placement by Align and the two alignments, and leaving out series without the
 * ShowInLegend flag. m_itemRects are relative to the legend, so ItemRect shifts them by the
 * legend's location to get host pixels. Bounds and rectangles are read only after a paint.
 */
using System.Drawing;
using Renvaren.UIElements;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class LegendTests
	{
		private static UIChart CreateChart(out NumericSeries visitors, out NumericSeries orders)
		{
			UIChart chart = new UIChart();
			// Both series are given Color.Empty, so the test compares against each series' Color
			// read back after painting rather than a fixed colour.
			visitors = new NumericSeries(Color.Empty, "Visitors", new double[] { 12, 18, 15, 24 });
			orders = new NumericSeries(Color.Empty, "Orders", new double[] { 5, 9, 7, 12 });
			chart.Series.Add(visitors);
			chart.Series.Add(orders);
			return chart;
		}

		/// <summary>The item's rectangle in the host.</summary>
		private static Rectangle ItemRect(UILegend legend, int index)
		{
			Rectangle r = legend.m_itemRects[index];
			r.Offset(legend.Bounds.Location);
			return r;
		}

		[Fact]
		public void LegendShowsSeriesAndClickTogglesSelection()
		{
			NumericSeries visitors, orders;
			UIChart chart = CreateChart(out visitors, out orders);
			UILegend legend = chart.Legend;
			using (TestHost host = new TestHost(chart))
			using (Bitmap bitmap = host.Paint())
			{
				// The legend's right edge is 2 pixels inside the 400-pixel-wide host.
				Assert.Equal(400 - 2, legend.Bounds.Right);
				Assert.Equal(2, legend.m_itemRects.Length);
				Series[] series = { visitors, orders };
				for (int i = 0; i < 2; i++)
				{
					Rectangle r = ItemRect(legend, i);
					// the colour mark, then the text in the fore colour
					Assert.Equal(series[i].Color.ToArgb(), bitmap.GetPixel(r.X + r.Height / 2, r.Y + r.Height / 2).ToArgb());
					// The colour mark is a square as wide as the item is tall. Pixels right of it
					// with brightness below 0.5 count as text, and more than 20 are needed.
					int dark = 0;
					for (int x = r.X + r.Height; x < r.Right; x++)
					{
						for (int y = r.Y; y < r.Bottom; y++)
						{
							dark += bitmap.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
						}
					}
					Assert.True(dark > 20, "text of item " + i);
				}

				// A click on the legend's corner hits no item and selects nothing.
				host.Click(legend.Bounds.X + 1, legend.Bounds.Y + 1);
				Assert.False(visitors.IsSelected || orders.IsSelected);
				Rectangle second = ItemRect(legend, 1);
				host.Click(second.X + second.Width / 2, second.Y + second.Height / 2);
				Assert.True(orders.IsSelected);
				Assert.False(visitors.IsSelected);
				// A second click on the same item deselects it, so clicks toggle the selection.
				host.Click(second.X + second.Width / 2, second.Y + second.Height / 2);
				Assert.False(orders.IsSelected);
			}
		}

		/// <summary>Expected start of a legend of length <paramref name="self"/> placed near, far or in the middle of a span.</summary>
		private static int Place(int start, int length, int self, bool near, bool far)
		{
			// With neither near nor far, the legend is centred, e.g. start 0, length 400 and self
			// 100 give 150.
			return near ? start : far ? start + length - self : start + (length - self) / 2;
		}

		/// <summary>
		/// Stretch counts as neither near nor far in Place.
		/// </summary>
		[Theory]
		[InlineData(LegendAlign.OverTheChartControl, HAlignment.Right, VAlignment.Stretch)]
		[InlineData(LegendAlign.OverTheChartControl, HAlignment.Left, VAlignment.Top)]
		[InlineData(LegendAlign.OverTheChartControl, HAlignment.Center, VAlignment.Bottom)]
		[InlineData(LegendAlign.OverTheChartArea, HAlignment.Right, VAlignment.Top)]
		[InlineData(LegendAlign.OverTheChartArea, HAlignment.Stretch, VAlignment.Center)]
		[InlineData(LegendAlign.OutOfChartArea, HAlignment.Right, VAlignment.Stretch)]
		[InlineData(LegendAlign.OutOfChartArea, HAlignment.Left, VAlignment.Center)]
		[InlineData(LegendAlign.OutOfChartArea, HAlignment.Center, VAlignment.Top)]
		[InlineData(LegendAlign.OutOfChartArea, HAlignment.Right, VAlignment.Bottom)]
		public void LegendIsPlacedByAlignmentsAndTakesRoomOnlyOutOfChartArea(LegendAlign align, HAlignment h, VAlignment v)
		{
			NumericSeries visitors, orders;
			UIChart chart = CreateChart(out visitors, out orders);
			UILegend legend = chart.Legend;
			// The first paint, with the legend hidden, records the chart area without a legend.
			legend.Visible = false;
			using (TestHost host = new TestHost(chart))
			{
				host.Paint().Dispose();
				Rectangle fullArea = chart.ChartArea;
				legend.Visible = true;
				legend.Align = align;
				legend.HorizontalAlignment = h;
				legend.VerticalAlignment = v;
				host.Paint().Dispose();

				Rectangle area = chart.ChartArea;
				Rectangle b = legend.Bounds;
				// Over the chart area the legend must lie inside the area; otherwise it must lie
				// inside the whole 400 by 300 host. Both bounds are inset by 2 pixels, and each
				// expected position may be off by one.
				Rectangle within = align == LegendAlign.OverTheChartArea ? area : new Rectangle(0, 0, 400, 300);
				within.Inflate(-2, -2);
				Assert.True(within.Contains(b), b + " in " + within);
				Assert.InRange(b.X - Place(within.X, within.Width, b.Width, h == HAlignment.Left, h == HAlignment.Right), -1, 1);
				Assert.InRange(b.Y - Place(within.Y, within.Height, b.Height, v == VAlignment.Top, v == VAlignment.Bottom), -1, 1);
				// Only OutOfChartArea shrinks the chart area and keeps the legend off it; the
				// other modes leave the area as it was without a legend.
				if (align == LegendAlign.OutOfChartArea)
				{
					Assert.False(area.IntersectsWith(b), area + " and " + b);
					Assert.True(area.Width < fullArea.Width || area.Height < fullArea.Height);
				}
				else
				{
					Assert.Equal(fullArea, area);
				}
			}
		}

		[Fact]
		public void SeriesHiddenFromLegendHasNoItem()
		{
			NumericSeries visitors, orders;
			UIChart chart = CreateChart(out visitors, out orders);
			// The nameless third series has no item either, and neither has visitors once its
			// ShowInLegend flag is cleared, so only orders remains.
			chart.Series.Add(new NumericSeries(Color.Empty, null, new double[] { 1, 2, 3, 4 }));
			visitors.m_flags &= ~SeriesInternalFlags.ShowInLegend;
			UILegend legend = chart.Legend;
			using (TestHost host = new TestHost(chart))
			{
				host.Paint().Dispose();
				Assert.Single(legend.m_items);
				Assert.Same(orders, legend.HitTest(Point.Add(legend.m_itemRects[0].Location, new Size(1, 1))));
				// The legend's height ends 3 pixels below its only item.
				Assert.Equal(legend.m_itemRects[0].Bottom + 3, legend.Height);
			}
		}
	}
}
