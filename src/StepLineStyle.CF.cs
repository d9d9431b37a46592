namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the display of step series.
	/// </summary>
	public enum StepLineStyle : int
	{
		/// <summary>
		/// Starts step line from midle of the point.
		/// </summary>
		Default=0x00,
		/// <summary>
		/// Moddle step line style.
		/// </summary>
		DotVerticalLines=0x01,
		/// <summary>
		/// High step line style.
		/// </summary>
		NoVerticalLines=0x02,
	}
}
