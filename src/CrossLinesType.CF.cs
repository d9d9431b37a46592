namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines the visual appearance for the mouse tracking object in the <see cref="UICharts.UIBaseTimeScaleChart"/> derived charts.
	/// </summary>
	public enum CrossLinesType : int
	{
		/// <summary>
		/// Only horizontal line is shown, 
		/// </summary>
		HorizontalLine = 0,
		/// <summary>
		/// Only vertical line is shown, 
		/// </summary>
		VerticalLine = 1,
		/// <summary>
		/// Both vertical and horizontal lines are shown.
		/// </summary>
		CrossLine = 2,
	}
}
