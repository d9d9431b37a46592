using System;

namespace Renvaren.UICharts
{
	///<summary>
	///Data of the DataSourceChanged event of a series.
	///</summary>
	public class ChartDataChangedEventArgs : EventArgs
	{
	}
}
