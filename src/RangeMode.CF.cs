namespace Renvaren.UICharts
{
	/// <summary>
	/// Describes the way the axis range is calculated.
	/// </summary>
	public enum RangeMode : int
	{
		/// <summary>
		/// The range of axis is taken unchanged, as defined in the <see cref="ValueRange.MinValue">MinValue</see> and <see cref="ValueRange.MaxValue">MaxValue</see> properties of <see cref="UIValueScale.RangeSettings">RangeSettings</see> class.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If you are using FixedRange mode, you need to ensure that your series are sorted in the same order as you are using dates on <see cref="UIValueScale.RangeSettings">RangeSettings</see> class.
		/// </para>
		/// </remarks>
		FixedRange = 0x01,
		/// <summary>
		/// The axis range is calculated for all data and <see cref="UIValueScale.RangeSettings">RangeSettings</see> are recalculated for displayed data.
		/// </summary>
		AutoRange = 0x02,
		/// <summary>
		/// The axis range is calculated for all data. Overhang are calculated as percentage of the <see cref="UIValueScale.RangeOverhang">Range overhang</see> value.
		/// </summary>
		AutoRangeWithOverhang = 0x04,
		/// <summary>
		/// Only data that are displayed in the chart (are in the viewport) are considered as parameters in the calculation of the range, where the <see cref="McrValueRange.From">"From"</see> and <see cref="McrValueRange.To">"To"</see> values are always centered on zero.
		/// </summary>
		AutoRangeWithZeroAndOverhang = AutoRangeWithOverhang | 0x10,
		/// <summary>
		/// Only data that are displayed in the chart are considered as parameters in the calculation of the range, where the <see cref="McrValueRange.From">"From"</see> and <see cref="McrValueRange.To">"To"</see> values are always centered on zero.
		/// </summary>
		AutoRangeWithCenteredZeroAndOverhang = AutoRangeWithOverhang | 0x20
	}
}
