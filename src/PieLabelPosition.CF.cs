namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the display of value labels inside/outside of pie series item.
	/// </summary>
	public enum PieLabelPosition : int
	{
		/// <summary>
		/// The position of labels is automatically resolved to suit values.
		/// </summary>
		Default = 0,
		/// <summary>
		/// The label is displayed outside the item of a pie with a straight line.
		/// </summary>
		Outside = 1,
		/// <summary>
		/// The label is displayed inside the item, at the height defined by the distance of label from item's center.
		/// </summary>
		Inside = 2,
		/// <summary>
		/// The label is displayed inside the item, centered on the middle of its radial length.
		/// </summary>
		InsideCentered = 3
	}
}
