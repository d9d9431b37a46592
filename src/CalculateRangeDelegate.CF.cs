namespace Renvaren.UICharts
{
	/// <summary>
	/// Callback method, which returns the extremes for a given range of a series.
	/// This callback is called when you call <see cref="Series.GetRange"/> or when the axis needs to calculate value axis range.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Callback <see cref="Series.m_CalculateRange"/> for chart defined series is called only during the axis recalculation (when the 
	/// properties of the chart are changed) and not during scrolling or zooming!
	/// If you need to return ranges for scroll or zoom bar, calculate values for these values in axis recalculation
	/// and latter just collect these values (otherwise your charts will run very slowly).
	/// </para>
	/// </remarks>
	/// <param name="startIdx">The index of the first series point for which you need to calculate the range.</param>
	/// <param name="count">The number of series points for which you need to calculate the range.</param>
	public delegate ValueRange CalculateRangeDelegate(int startIdx, int count);
}
