using System;

namespace Renvaren.UICharts
{
	///<summary>
	///InPanelOptions are the settings a chart panel reads of each of its charts.
	///</summary>
	public class InPanelOptions
	{
		#region Fields
		internal UIChart m_chart;
		#endregion

		#region Constructors
		internal InPanelOptions(UIChart chart)
		{
			m_chart = chart;
		}
		#endregion
	}
}
