namespace Renvaren.UICharts
{
	/// <summary>
	/// Callback methed that is used to get series argument values.
	/// </summary>
	public delegate double SeriesValueDelegate(int idx);
}
