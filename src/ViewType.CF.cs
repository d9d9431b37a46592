namespace Renvaren.UICharts
{

	/// <summary>
	/// Specifies the visual appearance of series.
	/// </summary>
	public enum ViewType : int
	{
		/// <summary>
		/// The series is hidden, but series data are still active on axis, legend, and series item selection.
		/// </summary>
		Empty,
		/// <summary>
		/// The series are drawn usings simple lines (chronological time series data).
		/// </summary>
		Line,
		/// <summary>
		/// The series are drawn with simple lines where the lenght of lines is scaled with X axis points values.
		/// </summary>
		StepLine,
		/// <summary>
		/// The series are drawn using rectangle column bars.
		/// </summary>
		Column,
		/// <summary>
		/// The series are drawn using bars defined with the bottom and the top.
		/// </summary>
		TrendBar,
		/// <summary>
		/// The series are drawn using rectangle column bars grouped to form one series bar item.
		/// </summary>
		StackedBar,
		/// <summary>
		/// The series are drawn using rectangle column bars grouped to form 100% of a series bar item.
		/// </summary>
		FullStackedBar,
		/// <summary>
		/// The series are drawn as candleslicks that are show open, high, low and close data of series.
		/// </summary>
		Candlesticks,
		/// <summary>
		/// The series are drawn as financial bars that are show open, high, low and close data of series.
		/// </summary>
		FinancialBars,
		/// <summary>
		/// The series are drawn as financial line charts that are show open, high, low and close data of series.
		/// </summary>
		FinancialLine,
		/// <summary>
		/// The series are drawn as cumulative candlesticks that show open, high, low and close data of series.
		/// </summary>
		HeikenAshi,
		/// <summary>
		/// The series is a custom defined series. The drawing is done using callback methods or class implementation.
		/// </summary>
		Custom,
	}
}
