/*
 * Substring test via IndexOf(string), which compares by the current culture.
 */
namespace Renvaren.UICharts
{
	internal static class StringEx
	{
		public static bool Contains(string s, string value)
		{
			return s.IndexOf(value) >= 0;
		}
	}
}
