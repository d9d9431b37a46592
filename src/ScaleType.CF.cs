namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the scale type for axis.
	/// </summary>
	public enum ScaleType : int
	{
		/// <summary>
		/// The axis scale type is automatically calculated from series type connected to this axis.
		/// </summary>
		Auto = 0,
		/// <summary>
		/// The axis scale is a common type on all axis types, where data are shown as a list of names on the axis. Mostly used on argument axis and rarely on angular axis for the <see cref="UICharts.UIPieChart">UIPieChart</see> display of data.
		/// </summary>
		String,
		/// <summary>
		/// The axis scale is a value dependent axis type where axis is showing numeric ranges of the specific type.
		/// </summary>
		Numeric,
		/// <summary>
		/// The axis scale is a <see cref="DateTime">datetime</see> value dependent axis type where axis is showing specific time units and ranges.
		/// </summary>
		/// <remarks>
		/// The usage of the date time series is of special importance in the scrolling and zooming scenarios. In order to allow the user to use precise manipulation of the chart view it is important to allow predefined view intervals. For this reason, we have defined a new concept: <i>time frames</i>.
		/// <para>When the user zooms in the chart an automatically selected time frame is applied to render the chart in an optimal way and the predefined intervals are used to calculate the point's positions within the view window. Additionally time frames allow more interactivity in the chart as the user can use the menu or context menu to apply a selected time frame.</para></remarks>
		DateTime,
	}
}
