namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the position of labels relative to marks
	/// </summary>
	public enum AxisLabelPosition : int
	{
		/// <summary>
		/// The center of the text of the label is aligned with the center of the 
		/// tickmark.
		/// </summary>
		OnTickmarkCenter = 0,
		/// <summary>
		/// The start of the text of the label is aligned with the beginning of the tickmark.
		/// </summary>
		OnTickmarkBegining = 0x11, 
		/// <summary>
		/// The center of the text of the label is displayed between two tickmarks.
		/// </summary>
		BetweenTickmarks = 0x12, 
	}
}
