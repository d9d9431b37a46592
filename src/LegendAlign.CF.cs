namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the alignment of the legend within the chart control.
	/// </summary>
	public enum LegendAlign : int
	{
		/// <summary>
		/// The legend is placed over the chart area.
		/// </summary>
		OverTheChartControl = 0,
		/// <summary>
		/// The legend is placed within the chart area.
		/// </summary>
		OverTheChartArea,
		/// <summary>
		/// The legend is placed outside the chart area.
		/// </summary>
		OutOfChartArea,
	}
}
