namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the display of marks (tickmarks) along an axis
	/// </summary>
	public enum MarksDisplay : int
	{
		/// <summary>
		/// No tickmarks are displayed.
		/// </summary>
		Hidden = 0,
		/// <summary>
		/// Only major tickmarks are displayed.
		/// </summary>
		MajorOnly = 1,
		/// <summary>
		/// Both major and minor tickmarks are displayed.
		/// </summary>
		MajorAndMinors = 2,
	}
}
