namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines the visibility of specific item of a <see cref="UICharts.UIPieChart">UIPieChart</see> pie.
	/// </summary>
	public enum DisplayType : int
	{
		/// <summary>
		/// The specified series element is not visible.
		/// </summary>
		Hidden = 0,
		/// <summary>
		/// The item's series arguments is displayed over item.
		/// </summary>
		Arguments = 1,
		/// <summary>
		/// The item's series data value is displayed over item.
		/// </summary>
		PrimaryData = 2,
		/// <summary>
		/// The item's second series data value is displayed over item.
		/// </summary>
		SecondaryData = 3,
	}
}
