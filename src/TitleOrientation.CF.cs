namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the orientation of axis title.
	/// </summary>
	public enum TitleOrientation : int
	{
		/// <summary>
		/// Normal horizontal label orientation.
		/// </summary>
		Vertical = 0,
		/// <summary>
		/// Label is rotated by 90 degrees, the labels are read from the top to the bottom with the letters oriented to the right.
		/// </summary>
		Horizontal = 0x01,
	}
}
