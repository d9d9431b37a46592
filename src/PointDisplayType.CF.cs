namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the visibility of series points.
	/// </summary>
	public enum PointDisplayType : int
	{
		/// <summary>
		/// Display of points is disabled.
		/// </summary>
		Invisible = 0,
		/// <summary>
		/// Display of points for all series is enabled.
		/// </summary>
		VisibleForAllPoints,
		/// <summary>
		/// Display of points for selected series only is enabled.
		/// </summary>
		VisibleForSelectedPoint,
	}
}
