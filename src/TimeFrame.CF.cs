namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the predefined time frames
	/// </summary>
	/// <remarks>
	/// Time frames are predefined scrolling and zoom levels in a financial chart. They are used when a zoom-in or scroll operation is performed on a chart. Time frames allow more interactivity in the chart as the user can use the menu or context menu to apply a selected time frame.
	/// </remarks>
	public enum TimeFrame : int
	{
		/// <summary>
		/// Not a valid time frame, used as return value when no time frame is found.
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// 1-minute time frame
		/// </summary>
		Min1 = 1,
		/// <summary>
		/// 5-minute time frame
		/// </summary>
		Min5 = 5,
		/// <summary>
		/// 15-minute time frame
		/// </summary>
		Min15 = 15,
		/// <summary>
		/// 30-minute time frame
		/// </summary>
		Min30 = 30,
		/// <summary>
		/// 1-hour time frame
		/// </summary>
		Hour1 = 60,
		/// <summary>
		/// 4-hour time frame
		/// </summary>
		Hour4 = 4 * Hour1,
		/// <summary>
		/// 1-day time frame
		/// </summary>
		Day = 24 * Hour1,
		/// <summary>
		/// 1-week time frame
		/// </summary>
		Week = 7*Day,
	}
}
