using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///Helper holds the date and colour computations of the charts.
	///</summary>
	/// <remarks>
	/// Date-time values are seconds: <see cref="DateTime.Ticks"/> divided by <see cref="TimeSpan.TicksPerSecond"/>.
	/// </remarks>
	internal static class Helper
	{
		#region Dates

		/// <summary>
		/// Returns the start of the year nearest to the value.
		/// </summary>
		/// <param name="seconds">The date-time value in seconds.</param>
		internal static double AlignByYears(double seconds)
		{
			DateTime date = ToDate(seconds);
			DateTime start = new DateTime(date.Year, 1, 1);
			return Nearest(date, start, start.AddYears(1));
		}

		/// <summary>
		/// Returns the start of the month nearest to the value.
		/// </summary>
		/// <param name="seconds">The date-time value in seconds.</param>
		internal static double AlignByMonths(double seconds)
		{
			DateTime date = ToDate(seconds);
			DateTime start = new DateTime(date.Year, date.Month, 1);
			return Nearest(date, start, start.AddMonths(1));
		}

		/// <summary>
		/// Returns the start (midnight of the first week day) of the week that holds the value.
		/// </summary>
		/// <param name="startWeekDay">The first day of a week.</param>
		/// <param name="seconds">The date-time value in seconds.</param>
		internal static double AlignByWeeks(DayOfWeek startWeekDay, double seconds)
		{
			DateTime date = ToDate(seconds).Date;
			// This is the number of days back to the start weekday: Wednesday (3) with Monday (1)
			// gives (3 - 1 + 7) % 7 = 2, and Sunday (0) with Monday gives 6.
			return ToSeconds(date.AddDays(-(((int)date.DayOfWeek - (int)startWeekDay + 7) % 7)));
		}

		/// <summary>
		/// Returns a date-time format that fits labels of a span of time.
		/// </summary>
		/// <param name="seconds">The span in seconds.</param>
		internal static string CalculateDateTimeFormat(double seconds)
		{
			// Thresholds are tested from the longest down, so the first span reached picks the
			// format.
			if (seconds >= 5 * (double)DateTimeMeasurementUnit.Year)
				return "yyyy";
			if (seconds >= (double)DateTimeMeasurementUnit.Year)
				return "MM.yyyy";
			if (seconds >= 2 * (double)DateTimeMeasurementUnit.Day)
				return "dd.MM.yyyy";
			if (seconds >= (double)DateTimeMeasurementUnit.Hour)
				return "HH:mm";
			return "HH:mm:ss";
		}

		private static DateTime ToDate(double seconds)
		{
			// The cast to ticks drops any fraction below one tick.
			return new DateTime((long)(seconds * TimeSpan.TicksPerSecond));
		}

		private static double ToSeconds(DateTime date)
		{
			// Integer division drops fractional seconds before the result becomes a double.
			return date.Ticks / TimeSpan.TicksPerSecond;
		}

		private static double Nearest(DateTime date, DateTime start, DateTime next)
		{
			// On an exact tie the later boundary wins, because the comparison is strict.
			return ToSeconds(date - start < next - date ? start : next);
		}

		#endregion

		#region Colours

		/// <summary>
		/// Returns the colour darkened by a percentage, for text drawn in a series colour.
		/// </summary>
		/// <param name="alpha">The percentage of darkness (0 keeps the colour, 100 gives black).</param>
		/// <param name="color">The colour.</param>
		internal static Color FromTextAlpha(int alpha, Color color)
		{
			return Blend(color, Color.Black, alpha);
		}

		/// <summary>
		/// Returns the colour lightened by a percentage, the other end of a gradient of the colour.
		/// </summary>
		/// <param name="color">The colour.</param>
		/// <param name="depth">The percentage of lightness (0 keeps the colour, 100 gives white).</param>
		internal static Color GradientColor(Color color, int depth)
		{
			return Blend(color, Color.White, depth);
		}

		private static Color Blend(Color color, Color to, int percent)
		{
			// Each channel moves percent of the way toward the target, and alpha is kept; R 200
			// toward black at 25 % gives 200 - 200 * 25 / 100 = 150. Outside 0 to 100 a channel
			// can leave 0 to 255, and FromArgb then throws.
			return Color.FromArgb(color.A, color.R + (to.R - color.R) * percent / 100,
				color.G + (to.G - color.G) * percent / 100, color.B + (to.B - color.B) * percent / 100);
		}

		#endregion
	}
}
