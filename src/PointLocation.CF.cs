namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the position of series points on argument value axis.
	/// </summary>
	public enum PointLocation : int
	{
		/// <summary>
		/// The points are displayed using <see cref="ViewType">View type</see> definition.
		/// </summary>
		Default = 0,
		/// <summary>
		/// The points are aligned to axis tickmarks.
		/// </summary>
		OnTickmark,
		/// <summary>
		/// The points are displayed between axis tickmarks.
		/// </summary>
		BetweenTickmarks,
	}
}
