namespace Renvaren.UICharts
{
	/// <summary>
	/// Decribes diffent candlestick types that are displayed on an <see cref="UICharts.UIFinancialChart">UIFinancialChart</see>.
	/// </summary>
	public enum CandlestickType : int
	{
		/// <summary>
		/// Standard OHLC candle
		/// </summary>
		Candlesticks,
		/// <summary>
		/// OHLC bar
		/// </summary>
		OHLC_Bars,
		/// <summary>
		/// Simple line connecting <c>close</c> points of bars.
		/// </summary>
		Line,
		/// <summary>
		/// Combination of <c>Line</c> and vertical and horizontal line showing the <c>close</c> of one point and an <c>open</c> of the next point.
		/// </summary>
		StepLine,
		/// <summary>
		/// Special type of <see cref="ViewType.Candlesticks"/> type with recalculated <c>open</c> and <c>high</c> values.
		/// </summary>
		HeikenAshi,
	}
}
