namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the way the space will be left at the ends of axis (Overhangs represent the extra space at the end of the value axis).
	/// </summary>
	public enum OverhangType : int
	{
		/// <summary>
		/// No overhang is applied an axis range for is leave exactly for data.
		/// </summary>
		NoOverhang = 0,
		/// <summary>
		/// Percentage of the range are subtracted from the minimal value and added to the maximal value. Value are defined in <see cref="UIValueScale.RangeOverhang"/> property.
		/// </summary>
		PercentageOfRange = 1,
		/// <summary>
		/// The fixed <see cref="UIValueScale.RangeOverhang"/> value are subtracted from the minimal value and added to the maximal value.
		/// </summary>
		FixedValue = 2,
		/// <summary>
		/// Overhang is projected in minimal and maximal values to round values defined by the <see cref="ValuationGrid"/> settings.
		/// </summary>
		AlignedToGrid = 3,
	}
}
