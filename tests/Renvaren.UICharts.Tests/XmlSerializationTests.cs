/*
 * Writes chart objects through UIWriter into a string and reads them back through UIReader into
 * objects of a fresh chart, then compares property by property and, in one test, pixel by pixel.
 * Write builds an XmlWriter over a StringWriter without an XML declaration, so a test can compare
 * or search the written text; Read feeds such text to a UIReader. Other tests check what is left
 * out: values equal to their default and properties whose ShouldSerialize method says no.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;
using Renvaren.UIElements;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	///<summary>
	///Chart settings written with UIWriter and read back with UIReader.
	///</summary>
	public class XmlSerializationTests
	{
		#region Round trips

		[Fact]
		public void AxisSettingsComeBackInAnotherChart()
		{
			UIAxis axis = new UIChart().AxisY;
			axis.NumericOptions.Precision = 2;
			axis.NumericOptions.PercentFormat = true;
			axis.DisplayType = AxisDisplay.OnFartherSide;
			axis.Levels.Add(3.5);
			// One level from a bare value and one with colour and dash style, to check that both
			// come back in order.
			axis.Levels.Add(new Level(7, Color.Red) { Style = DashStyle.Dash });

			string axisXml = Write(w => axis.WriteXml(w, "AxisY"));
			UIAxis copy = new UIChart().AxisY;
			Read(axisXml, copy.ReadXml);

			Assert.Equal(2, copy.NumericOptions.Precision);
			Assert.True(copy.NumericOptions.PercentFormat);
			Assert.Equal(AxisDisplay.OnFartherSide, copy.DisplayType);
			Assert.Equal(2, copy.Levels.Count);
			Assert.Equal(3.5, copy.Levels[0].Value);
			Assert.Equal(7, copy.Levels[1].Value);
			// Colours are compared as ARGB, since Color equality also looks at whether a colour is
			// named.
			Assert.Equal(Color.Red.ToArgb(), copy.Levels[1].Color.ToArgb());
			Assert.Equal(DashStyle.Dash, copy.Levels[1].Style);
		}

		[Fact]
		public void AxisTitleLabelsTickmarksGridsRangeAndStripsComeBackAndPaintTheSame()
		{
			UIChart chart = LineChart();
			UIAxis axis = chart.AxisY;
			axis.Title.Text = "Amount (EUR)";
			axis.Labels.StringFormat = "0.0";
			axis.Labels.Step = 2;
			axis.Tickmarks.DisplayType = MarksDisplay.MajorAndMinors;
			axis.Tickmarks.MinorCount = 5;
			axis.Grids.Color = Color.Silver;
			axis.Grids.InterlacedBrush = new UIBrush(Color.LightYellow);
			axis.TotalRange = new ValueRange(0, 90);
			Strip strip = new Strip(20, 40, Color.LightBlue);
			strip.Brush.BorderColor = Color.Blue;
			strip.Brush.BorderThickness = 2;
			axis.Strips.Add(strip);
			// Painted before writing, so the copy's picture can be compared with it.
			Bitmap picture = Paint(chart);

			string xml = Write(w => axis.WriteXml(w, "AxisY"));
			Assert.DoesNotContain(" ForeColor=", xml);
			UIChart copyChart = LineChart();
			UIAxis copy = copyChart.AxisY;
			Read(xml, copy.ReadXml);

			Assert.Equal("Amount (EUR)", copy.Title.Text);
			Assert.Equal("0.0", copy.Labels.StringFormat);
			Assert.Equal(2, copy.Labels.Step);
			Assert.Equal(5, copy.Tickmarks.MinorCount);
			Assert.Equal(Color.Silver.ToArgb(), copy.Grids.Color.ToArgb());
			Assert.Equal(Color.LightYellow.ToArgb(), copy.Grids.InterlacedBrush.Color.ToArgb());
			// RangeMode was never set on the original, yet the copy must read FixedRange after
			// TotalRange was set.
			Assert.Equal(RangeMode.FixedRange, copy.RangeMode);
			Assert.Equal(new ValueRange(0, 90), copy.TotalRange);
			UIBrush brush = copy.Strips[0].Brush;
			Assert.Equal(Color.LightBlue.ToArgb(), brush.Color.ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), brush.BorderColor.ToArgb());
			Assert.Equal(2, brush.BorderThickness);
			AssertSamePicture(picture, Paint(copyChart));
		}

		#endregion

		#region What is written

		[Fact]
		public void DefaultValuesAreNotWritten()
		{
			NumericOptions options = new NumericOptions();
			// A precision of 0 still writes nothing, so 0 is its default.
			options.Precision = 0;
			Assert.Equal("<NumericOptions />", Write(w => options.WriteXml(w, "NumericOptions")));

			Level level = new Level(0);
			// A level of value 0 writes no Value attribute.
			Assert.DoesNotContain("Value=", Write(w => level.WriteXml(w, "Level")));
			Assert.Equal("<PointObject />", Write(w => new PointObject().WriteXml(w, "PointObject")));
		}

		[Fact]
		public void ShouldSerializeDecidesWhatIsWritten()
		{
			// UIAxis.RangeMode has no [DefaultValue]: its private ShouldSerializeRangeMode() decides
			UIAxis axis = new UIChart().AxisY;
			Assert.DoesNotContain("RangeMode=", Write(w => axis.WriteXml(w, "AxisY")));

			// A value other than the default is written under its enum name and read back.
			axis.RangeMode = RangeMode.AutoRange;
			string xml = Write(w => axis.WriteXml(w, "AxisY"));
			Assert.Contains("RangeMode=\"AutoRange\"", xml);
			UIAxis copy = new UIChart().AxisY;
			Read(xml, r => copy.ReadXml(r));
			Assert.Equal(RangeMode.AutoRange, copy.RangeMode);
		}

		[Fact]
		public void SeriesCollectionComesBackWithItsItemTypesAndNames()
		{
			UIChart chart = new UIChart();
			NumericSeries series = new NumericSeries(Color.Red, "a", new double[] { 1, 2 });
			series.ViewType = ViewType.Line;
			series.Markers.DisplayType = PointDisplayType.Invisible;
			chart.Series.Add(series);
			chart.Series.Add(new NumericSeries(Color.Blue, "b", new double[] { 2, 1 }));

			string xml = Write(w => chart.Series.WriteXml(w, "Series"));
			UIChart copy = new UIChart();
			Read(xml, copy.Series.ReadXml);

			Assert.Equal(2, copy.Series.Count);
			// The series must come back as NumericSeries, not as its base Series.
			NumericSeries read = Assert.IsType<NumericSeries>(copy.Series[0]);
			Assert.Equal(Color.Red.ToArgb(), read.Color.ToArgb());
			Assert.Equal(ViewType.Line, read.ViewType);
			Assert.Equal("a", read.LegendText);
			Assert.Equal(PointDisplayType.Invisible, read.Markers.DisplayType);
			// The second series kept its default markers, VisibleForSelectedPoint, which come back
			// even though they were not set.
			Assert.Equal(PointDisplayType.VisibleForSelectedPoint, copy.Series[1].Markers.DisplayType);
			Assert.Equal("b", copy.Series[1].LegendText);
		}

		#endregion

		#region Helpers

		private static UIChart LineChart()
		{
			UIChart chart = new UIChart();
			NumericSeries series = new NumericSeries(Color.Red, "Values", new double[] { 10, 60, 30, 80, 50 });
			series.ViewType = ViewType.Line;
			chart.Series.Add(series);
			return chart;
		}

		private static Bitmap Paint(UIChart chart)
		{
			// The bitmap is filled by DrawToBitmap, so it stays usable after the host is disposed.
			using (TestHost host = new TestHost(chart))
				return host.Paint();
		}

		private static void AssertSamePicture(Bitmap expected, Bitmap actual)
		{
			// Both pictures come from TestHost's default size, so the bounds of expected also
			// cover actual.
			int different = 0;
			for (int x = 0; x < expected.Width; x++)
				for (int y = 0; y < expected.Height; y++)
					if (expected.GetPixel(x, y) != actual.GetPixel(x, y))
						different++;
			Assert.Equal(0, different);
		}

		private static string Write(Action<UIWriter> write)
		{
			StringWriter text = new StringWriter();
			// With no declaration the text holds only the written element, e.g. "<NumericOptions
			// />".
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				write(new UIWriter(writer));
			}
			// Read only after the writer is disposed, which flushes its output into text.
			return text.ToString();
		}

		private static void Read(string xml, Action<UIReader> read)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
			{
				read(new UIReader(reader));
			}
		}

		#endregion
	}
}
