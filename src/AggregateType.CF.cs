namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the aggregation method that is used when combining point to pixel.
	/// </summary>
	public enum AggregateType : int
	{
		/// <summary>
		/// The average values of all points aggregated to pixel is taken.
		/// </summary>
		Average,
		/// <summary>
		/// The sum of all points aggregated to pixel is taken.
		/// </summary>
		Sum,
		/// <summary>
		/// The minimal value of all points aggregated to pixel is taken.
		/// </summary>
		Min,
		/// <summary>
		/// The maximal value of all points aggregated to pixel is taken.
		/// </summary>
		Max,
		/// <summary>
		/// The minimal and maximal values of all points aggregated to pixel are taken.
		/// </summary>
		Range
	};
}
