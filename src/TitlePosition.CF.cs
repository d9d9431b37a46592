namespace Renvaren.UICharts
{
  /// <summary>
  /// Specifies the position of axis title.
  /// </summary>
	public enum TitlePosition : int
	{
		/// <summary>
		/// The axis title is aligned to the current position of the axis.
		/// </summary>
		AtAxis = 0,
		/// <summary>
		/// The axis title is displayed in the center of the end of the axis.
		/// </summary>
		/// <remarks>
		/// The end of axis is always where values are <code>more</code> statistically relevant. I.e. if the axis is left, the top end is assigned with large number series values (default view) the axis title is displayed in the berginging of the axis.
		/// <para>On the other hand, when the axis is left and inverted the top end is assigned to small number series values the axis title is displayed in the end of the axis.</para>
		/// </remarks>
		EndOfAxis = 1,
	}
}
