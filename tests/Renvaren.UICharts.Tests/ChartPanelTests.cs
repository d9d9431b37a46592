/*
 * Checks a panel that stacks two charts over one shared argument axis. NewPanel builds a top chart
 * of small values and a bottom chart of values near 100000. Each test paints the panel in a
 * TestHost and then reads bounds, pixels or axis state, so ChartArea and Bounds are only read
 * after a Paint. The charts are driven only through the host's paint, click and drag calls and
 * their public members.
 */
using System;
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class ChartPanelTests
	{
		/// <summary>
		/// Each series has 100 points: the small values cycle 1 to 5, and the large ones run 100000
		/// to 130000 in steps of 5000, so the bottom chart's value labels are much wider. The top
		/// chart is added first, and the primary-chart test relies on that order.
		/// </summary>
		private static UIChartPanel NewPanel(out UIChart top, out UIChart bottom)
		{
			double[] small = new double[100];
			double[] large = new double[100];
			for (int i = 0; i < 100; i++)
			{
				small[i] = 1 + i % 5;
				large[i] = 100000 + 5000 * (i % 7);
			}
			top = new UIChart();
			top.Series.Add(new NumericSeries(Color.Red, "small", small));
			bottom = new UIChart();
			bottom.Series.Add(new NumericSeries(Color.Blue, "large", large));

			UIChartPanel panel = new UIChartPanel();
			panel.Charts.Add(top);
			panel.Charts.Add(bottom);
			return panel;
		}

		/// <summary>
		/// Scans columns Left to Right-1 and rows Top to Bottom-1; an empty rectangle gives 0.
		/// </summary>
		private static int Count(Rectangle r, Func<int, int, bool> match)
		{
			int n = 0;
			for (int x = r.Left; x < r.Right; x++)
				for (int y = r.Top; y < r.Bottom; y++)
					if (match(x, y))
						n++;
			return n;
		}

		[Fact]
		public void ChartsAreStackedOnOneArgumentAxis()
		{
			UIChart top, bottom;
			UIChartPanel panel = NewPanel(out top, out bottom);
			// Fills the splitter rectangle with lime so the splitter row can be found by its
			// colour.
			panel.SplitterPaint += (sender, e, r, selected) => { e.Graphics.FillRectangle(Brushes.Lime, r); return true; };
			top.AxisX.ZoomFactor = 1;
			using (TestHost host = new TestHost(panel, 400, 400))
			using (Bitmap before = host.Paint())
			{
				// Both charts get more than 100 of the 400 rows, and the top one ends above the
				// bottom one's top.
				Assert.True(top.Height > 100 && bottom.Height > 100 && top.Bounds.Bottom < bottom.Bounds.Top);
				Assert.True(Count(top.Bounds, (x, y) => before.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) > 100);
				Assert.True(Count(bottom.Bounds, (x, y) => before.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb()) > 100);
				// No blue pixel falls inside the top chart, so each series is drawn only in its
				// own chart.
				Assert.Equal(0, Count(top.Bounds, (x, y) => before.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb()));
				// The row just below the top chart is lime in all 400 columns, so the splitter
				// spans the full width and starts at top.Bounds.Bottom.
				Assert.Equal(400, Count(new Rectangle(0, top.Bounds.Bottom, 400, 1), (x, y) => before.GetPixel(x, y).ToArgb() == Color.Lime.ToArgb()));

				// the chart areas line up on the wide labels of the large values
				Assert.Equal(top.ChartArea.Left, bottom.ChartArea.Left);
				Assert.Equal(top.ChartArea.Right, bottom.ChartArea.Right);
				// The top chart area starts right of top.AxisY.m_sizes.Offsets.Near, so its left
				// edge follows the bottom chart's wider layout.
				Assert.True(top.ChartArea.Left > top.AxisY.m_sizes.Offsets.Near);

				// dragging the top chart's area scrolls both charts
				ValueRange visible = top.VisibleArguments;
				Assert.True(visible.Range < top.ArgumentRange.Range);
				// Dragging left by 150 pixels at mid-height of the top area is expected to raise
				// the minimum visible argument.
				int y0 = top.ChartArea.Y + top.ChartArea.Height / 2;
				host.Drag(300, y0, 150, y0);
				using (Bitmap after = host.Paint())
				{
					Assert.True(top.VisibleArguments.m_min > visible.m_min);
					// The bottom chart's axis takes the exact visible range of the top chart.
					Assert.Equal(top.VisibleArguments, bottom.AxisX.VisibleRange);
					Rectangle area = bottom.ChartArea;
					// ChartArea is offset by the chart's location before the bitmap pixels, which
					// are in host coordinates, are compared.
					area.Offset(bottom.Bounds.Location);
					// More than 100 changed pixels in the bottom area show that the bottom chart
					// repainted with the scrolled range.
					Assert.True(Count(area, (x, y) => after.GetPixel(x, y) != before.GetPixel(x, y)) > 100);
				}
			}
		}

		[Fact]
		public void PrimaryChartSwitchHandsOverTheArgumentAxis()
		{
			UIChart top, bottom;
			UIChartPanel panel = NewPanel(out top, out bottom);
			// The chart added first is the primary one.
			Assert.Same(top, panel.PrimaryChart);

			top.AxisX.ZoomFactor = 1;
			using (TestHost host = new TestHost(panel, 400, 400))
			{
				host.Paint().Dispose();
				top.ScrollToArgument(15);
				host.Paint().Dispose();
				ValueRange visible = top.VisibleArguments;

				// Setting IsPrimaryChart on the bottom chart takes the role from the top chart.
				// The top chart's argument axis is then hidden, the bottom one's is shown, and the
				// range scrolled to 15 is kept.
				bottom.IsPrimaryChart = true;
				host.Paint().Dispose();
				Assert.Same(bottom, panel.PrimaryChart);
				Assert.False(top.IsPrimaryChart);
				Assert.Equal(AxisDisplay.Hidden, top.AxisX.m_displayType);
				Assert.NotEqual(AxisDisplay.Hidden, bottom.AxisX.m_displayType);
				Assert.Equal(visible, bottom.VisibleArguments);

				bottom.ScrollToArgument(30);
				host.Paint().Dispose();
				// Scrolling through the new primary chart moves the top chart's axis too, so its
				// range starts at 30.
				Assert.Equal(30, top.AxisX.VisibleRange.m_min);
				Assert.Equal(bottom.VisibleArguments, top.VisibleArguments);
			}
		}

		[Fact]
		public void EveryChartOfThePanelRaisesVisibleArgumentRangeChanged()
		{
			UIChart top, bottom;
			UIChartPanel panel = NewPanel(out top, out bottom);
			top.AxisX.ZoomFactor = 1;
			int raisedTop = 0, raisedBottom = 0;
			top.VisibleArgumentRangeChanged += (s, e) => raisedTop++;
			bottom.VisibleArgumentRangeChanged += (s, e) => raisedBottom++;
			using (TestHost host = new TestHost(panel, 400, 400))
			{
				host.Paint().Dispose();
				// The counters are reset after the first paint so that only the scroll counts;
				// each chart must raise the event once, though only the top chart was scrolled.
				raisedTop = raisedBottom = 0;
				top.ScrollToArgument(30);
				host.Paint().Dispose();
				Assert.Equal(1, raisedTop);
				Assert.Equal(1, raisedBottom);
			}
		}

		[Fact]
		public void CrossLinesOfALowerChartStandAtTheClick()
		{
			UIChart top, bottom;
			UIChartPanel panel = NewPanel(out top, out bottom);
			bottom.CrossLines.DisplayType = CrossLinesDisplayType.Visible;
			bottom.CrossLines.Color = Color.Lime;
			using (TestHost host = new TestHost(panel, 400, 400))
			{
				host.Paint().Dispose();
				Rectangle area = bottom.ChartArea;
				area.Offset(bottom.Bounds.Location);
				// The click point is in host coordinates, at the middle of the bottom area and a
				// third of the way down.
				int x = area.X + area.Width / 2, y = area.Y + area.Height / 3;
				host.Click(x, y);
				using (Bitmap bitmap = host.Paint())
				{
					// Position is relative to the bottom chart, so it is the click point minus the
					// chart's location.
					Assert.Equal(new Point(x - bottom.Bounds.X, y - bottom.Bounds.Y), bottom.CrossLines.Position);
					// The pixel 5 pixels into the area on the click row lies on the horizontal
					// cross line.
					Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(area.X + 5, y).ToArgb());
				}
			}
		}

		/// <summary>
		/// The test runs once removing the top chart and once removing the bottom one.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void RemovedChartStandsAlone(int index)
		{
			UIChart top, bottom;
			UIChartPanel panel = NewPanel(out top, out bottom);
			using (TestHost host = new TestHost(panel, 400, 400))
			{
				host.Paint().Dispose();
				UIChart removed = panel.Charts[index];
				UIChart kept = panel.Charts[1 - index];
				panel.Charts.Remove(removed);

				// Whichever chart is removed, the kept one becomes primary and fills the panel's
				// content rectangle.
				Assert.Same(kept, panel.PrimaryChart);
				Assert.Equal(panel.ContentRectangle, kept.Bounds);
				Assert.Null(removed.ChartPanel);
				// The removed chart shows its own argument axis again, and AxisX returns its own
				// m_axisX.
				Assert.NotEqual(AxisDisplay.Hidden, removed.AxisX.m_displayType);
				Assert.Same(removed.AxisX, removed.m_axisX);
				Assert.Same(kept.AxisX, kept.m_axisX);

				kept.AxisX.ZoomFactor = 1;
				host.Paint().Dispose();
				// Zooming the kept chart no longer changes the removed chart's visible arguments.
				Assert.NotEqual(kept.VisibleArguments, removed.VisibleArguments);
			}
		}

		[Fact]
		public void SplitterDragMovesTheBoundary()
		{
			UIChart top, bottom;
			UIChartPanel panel = NewPanel(out top, out bottom);
			using (TestHost host = new TestHost(panel, 400, 400))
			{
				host.Paint().Dispose();
				int topHeight = top.Height;
				int height = top.Height + bottom.Height;

				// from inside the top chart near its bottom, and from the splitter itself
				host.Drag(200, top.Bounds.Bottom - 6, 200, top.Bounds.Bottom + 34);
				Assert.InRange(top.Height, topHeight + 39, topHeight + 41);
				// This drag starts on the splitter row and goes up 60, so the net change is 40 -
				// 60 = -20.
				host.Drag(200, top.Bounds.Bottom + 1, 200, top.Bounds.Bottom - 59);
				Assert.InRange(top.Height, topHeight - 21, topHeight - 19);
				// The sum of the two heights stays the same, and the bottom chart starts right
				// after the splitter.
				Assert.Equal(height, top.Height + bottom.Height);
				Assert.Equal(top.Bounds.Bottom + panel.Splitter.Height, bottom.Bounds.Top);

				// not near the boundary: no change
				host.Drag(200, top.Bounds.Bottom - 40, 200, top.Bounds.Bottom);
				Assert.InRange(top.Height, topHeight - 21, topHeight - 19);
			}
		}
	}
}
