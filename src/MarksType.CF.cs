namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the position of tickmark relative to the axis.
	/// </summary>
	public enum MarksType : int
	{
		/// <summary>
		/// The tickmarks are displayed outside of the axis.
		/// </summary>
		Outside = 0x00,
		/// <summary>
		/// The tickmarks are displayed inside the axis.
		/// </summary>
		Inside = 0x01,
		/// <summary>
		/// The tickmarks are drawn across the axis.
		/// </summary>
		Cross = 0x02,
	}
}
