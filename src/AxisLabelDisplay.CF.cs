namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the display of value labels
	/// </summary>
	public enum AxisLabelDisplay : int
	{
		/// <summary>
		/// The labels are not displayed but the space is reserved for the labels.
		/// </summary>
		Invisible = 0x00,
		/// <summary>
		/// The labels are displayed on the farther side of the chart area.
		/// </summary>
		FatherChartSide = 0x10,
		/// <summary>
		/// The labels are displayed on the near side of the chart area.
		/// </summary>
		NearChartSide = 0x20,
		/// <summary>
		/// The labels are displayed on the side 
		/// </summary>
		NextToAxis = 0x40,
	}
}
