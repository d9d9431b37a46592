using System;
using System.Drawing;
using Xunit;

namespace Renvaren.UICharts.Tests
{
	public class AxisTests
	{
		private static double Seconds(int year, int month, int day, int hour = 0)
		{
			return new DateTime(year, month, day, hour, 0, 0).Ticks / TimeSpan.TicksPerSecond;
		}

		[Fact]
		public void DatesAlignToWeeksMonthsAndYears()
		{
			// weeks start at midnight of the start day, before the value
			Assert.Equal(Seconds(2024, 3, 11), Helper.AlignByWeeks(DayOfWeek.Monday, Seconds(2024, 3, 13, 15)));
			Assert.Equal(Seconds(2024, 3, 10), Helper.AlignByWeeks(DayOfWeek.Sunday, Seconds(2024, 3, 16, 23)));
			// months and years go to the nearest start, so that stepping by a mean month or year walks the calendar
			double month = Seconds(2023, 11, 1), year = Seconds(2019, 1, 1);
			for (int i = 1; i <= 16; i++)
			{
				month = Helper.AlignByMonths(month + (double)DateTimeMeasurementUnit.Month);
				year = Helper.AlignByYears(year + (double)DateTimeMeasurementUnit.Year);
				Assert.Equal(Seconds(2023 + (10 + i) / 12, (10 + i) % 12 + 1, 1), month);
				Assert.Equal(Seconds(2019 + i, 1, 1), year);
			}
		}
	}
}
