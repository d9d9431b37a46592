namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines a method that will handle a ChartPropertyChangedEventArgs-type event.
	/// </summary>
	public delegate void ChartPropertyChangedHandler(object sender, ChartPropertyChangedEventArgs e);
}
