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
		#region The job

		[Fact]
		public void AxisSettingsComeBackInAnotherChart()
		{
			UIAxis axis = new UIChart().AxisY;
			axis.NumericOptions.Precision = 2;
			axis.NumericOptions.PercentFormat = true;
			axis.DisplayType = AxisDisplay.OnFartherSide;
			axis.Levels.Add(3.5);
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
			Assert.Equal(Color.Red.ToArgb(), copy.Levels[1].Color.ToArgb());
			Assert.Equal(DashStyle.Dash, copy.Levels[1].Style);
		}

		#endregion

		#region The rules

		[Fact]
		public void DefaultValuesAreNotWritten()
		{
			NumericOptions options = new NumericOptions();
			options.Precision = 0;
			Assert.Equal("<NumericOptions />", Write(w => options.WriteXml(w, "NumericOptions")));

			Level level = new Level(0);
			Assert.DoesNotContain("Value=", Write(w => level.WriteXml(w, "Level")));
		}

		[Fact]
		public void ShouldSerializeDecidesWhatIsWritten()
		{
			// UIAxis.RangeMode has no [DefaultValue]: its private ShouldSerializeRangeMode() decides
			UIAxis axis = new UIChart().AxisY;
			Assert.DoesNotContain("RangeMode=", Write(w => axis.WriteXml(w, "AxisY")));

			axis.RangeMode = RangeMode.AutoRange;
			string xml = Write(w => axis.WriteXml(w, "AxisY"));
			Assert.Contains("RangeMode=\"AutoRange\"", xml);
			UIAxis copy = new UIChart().AxisY;
			Read(xml, r => copy.ReadXml(r));
			Assert.Equal(RangeMode.AutoRange, copy.RangeMode);
		}

		[Fact]
		public void SeriesCollectionComesBackWithItsItemTypes()
		{
			UIChart chart = new UIChart();
			NumericSeries series = new NumericSeries(Color.Red, "a", new double[] { 1, 2 });
			series.ViewType = ViewType.Line;
			chart.Series.Add(series);

			string xml = Write(w => chart.Series.WriteXml(w, "Series"));
			UIChart copy = new UIChart();
			Read(xml, copy.Series.ReadXml);

			Assert.Equal(1, copy.Series.Count);
			NumericSeries read = Assert.IsType<NumericSeries>(copy.Series[0]);
			Assert.Equal(Color.Red.ToArgb(), read.Color.ToArgb());
			Assert.Equal(ViewType.Line, read.ViewType);
		}

		#endregion

		#region Helpers

		private static string Write(Action<UIWriter> write)
		{
			StringWriter text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				write(new UIWriter(writer));
			}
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
