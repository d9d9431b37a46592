namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the position when an value axis is displayed.
	/// </summary>
	public enum AxisDisplay : int
	{
		/// <summary>
		/// The axis is not displayed.
		/// </summary>
		Hidden = 0,
		/// <summary>
		/// The argument axis or secondary value axis is aligned to the zero value. The primary value axis is placed at the left or bottom side of the chart.
		/// </summary>
		OnZeroLevel = 1,
		/// <summary>
		/// The argument axis or secondary value axis is placed at the left or bottom side of the chart. 
		/// </summary>
		OnNearSide = 2,
		/// <summary>
		/// The argument axis or secondary value axis is placed at the right or upper side of the chart.
		/// </summary>
		OnFartherSide = 3,
	}
}
