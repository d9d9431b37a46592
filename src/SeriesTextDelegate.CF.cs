namespace Renvaren.UICharts
{
	/// <summary>
	/// Callback methed that is used to get series item's labels.
	/// </summary>
	public delegate string SeriesTextDelegate(double value, string format);
}
