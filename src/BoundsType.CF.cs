namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the possible bounds <see cref="Series.GetBounds"/> calculates for series.
	/// </summary>
	public enum BoundsType : int
	{
		/// <summary>
		/// A rectangle covering all points of the series is used. 
		/// </summary>
		PointArea = 0,
		/// <summary>
		/// A rectangle covering all points of the series and their widths is used. 
		/// </summary>
		ItemArea = 1,
	}
}
