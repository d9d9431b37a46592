namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the direction of series items
	/// </summary>
	public enum PieDirection : int
	{
		/// <summary>
		/// The direction of the data points clockwise as for analog clock.
		/// </summary>
		Clockwise = -2,
		/// <summary>
		/// The direction of the data points angular to the clockwise.
		/// </summary>
		Anticlockwise = 2,
	}
}
