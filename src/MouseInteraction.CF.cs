namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the type of mouse actions performed <see cref="UIChart">UIChart</see> object.
	/// </summary>
	public enum MouseAction : int
	{
		/// <summary>
		/// No mouse actions are performed.
		/// </summary>
		None = 0,
		/// <summary>
		/// Scrolling is performed.
		/// </summary>
		Scrolling,
		/// <summary>
		/// Zooming is performed.
		/// </summary>
		Zooming,
		/// <summary>
		/// Cross tracking is performed.
		/// </summary>
		CrossMoving,
		/// <summary>
		/// Selection is performed.
		/// </summary>
		Selecting
	}
}
