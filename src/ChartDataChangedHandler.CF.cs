namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines a method that will handle a ChartDataChangedEventArgs-type event.
	/// </summary>
	public delegate void ChartDataChangedHandler(object sender, ChartDataChangedEventArgs e);
}
