using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///Helper holds the date and colour computations of the charts.
	///</summary>
	internal static class Helper
	{
		internal static double AlignByYears(double seconds)
		{
			throw new NotImplementedException();
		}

		internal static double AlignByMonths(double seconds)
		{
			throw new NotImplementedException();
		}

		internal static double AlignByWeeks(DayOfWeek startWeekDay, double seconds)
		{
			throw new NotImplementedException();
		}

		internal static string CalculateDateTimeFormat(double seconds)
		{
			throw new NotImplementedException();
		}

		internal static Color FromTextAlpha(int alpha, Color color)
		{
			throw new NotImplementedException();
		}

		internal static Color GradientColor(Color color, int depth)
		{
			throw new NotImplementedException();
		}
	}
}
