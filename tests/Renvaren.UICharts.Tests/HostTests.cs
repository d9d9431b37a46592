/*
 * Paints an empty chart in a TestHost without a title and again with one, and compares the two
 * bitmaps. DarkPixels counts pixels of brightness below 0.3. The band in the middle third of the
 * area's top, one font height plus 6 pixels tall, must hold no dark pixel before the title and
 * more than ten after.
 */
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class HostTests
	{
		private static int DarkPixels(Bitmap bitmap, Rectangle rect)
		{
			int count = 0;
			for (int y = rect.Top; y < rect.Bottom; y++)
				for (int x = rect.Left; x < rect.Right; x++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.3f)
						count++;
			return count;
		}

		[Fact]
		public void ChartPaintsAreaBackgroundAndTitle()
		{
			UIChart chart = new UIChart();
			chart.ChartAreaBackground.Color = Color.FromArgb(255, 200, 230, 255);
			using (TestHost host = new TestHost(chart))
			{
				Bitmap untitled = host.Paint();
				chart.Text = "Sales";
				Bitmap titled = host.Paint();

				Rectangle area = chart.ChartArea;
				Assert.True(area.Width > 100 && area.Height > 100);
				Assert.Equal(Color.FromArgb(255, 200, 230, 255), titled.GetPixel(area.Left + area.Width / 3, area.Top + area.Height / 3));

				// the title lies inside the chart area, at its top middle
				Rectangle titleBand = new Rectangle(area.Left + area.Width / 3, area.Top, area.Width / 3, chart.FontHeight + 6);
				Assert.Equal(0, DarkPixels(untitled, titleBand));
				Assert.True(DarkPixels(titled, titleBand) > 10);
			}
		}
	}
}
