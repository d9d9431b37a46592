namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines the type of visibility of the cross lines markers in the <see cref="UICharts.UIBaseTimeScaleChart"/> derived charts.
	/// </summary>
	public enum CrossLinesDisplayType : int
	{
		/// <summary>
		/// The cross lines are hidden.
		/// </summary>
		Hidden = 0,
		/// <summary>
		/// The cross lines are always visible.
		/// </summary>
		Visible, 
		/// <summary>
		/// The cross lines are visible only when a mouse button is down.
		/// </summary>
		VisibleOnMouseDown,
	}
}
