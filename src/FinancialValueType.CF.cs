namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the value of a financial series point.
	/// </summary>
	public enum FinancialValueType : int
	{
		/// <summary>
		/// The open value.
		/// </summary>
		Open = 0,
		/// <summary>
		/// The low value.
		/// </summary>
		Low = 1,
		/// <summary>
		/// The high value.
		/// </summary>
		High = 2,
		/// <summary>
		/// The close value.
		/// </summary>
		Close = 3,
		/// <summary>
		/// The close and open values.
		/// </summary>
		CloseOpen = 4,
		/// <summary>
		/// The high and low values.
		/// </summary>
		HighLow = 5,
		/// <summary>
		/// The volume.
		/// </summary>
		Volume = 6,
	}
}
