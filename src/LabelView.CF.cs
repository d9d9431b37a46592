namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines the visual appearance the chart uses to display data point labels.
	/// </summary>
	public enum LabelView : int
	{
		/// <summary>
		/// Labels are drawn according to the type of the chart: pie or XY charts.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Labels are drawn as text with no paddings and no borders.
		/// </summary>
		/// <remarks>This label type is the performance label type as there is no label box.</remarks>
		SimpleValue,

		/// <summary>
		/// Labels are drawn in rectangle boxes. 
		/// </summary>
		/// <remarks>This type is allowed only for pie charts otherwise that default value is used.</remarks>
		ValueWithLink,
	}
}
