using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	///<summary>
	///InPanelOptions are the settings a chart panel reads of each of its charts.
	///</summary>
	public class InPanelOptions
	{
		#region Fields
		internal UIChart m_chart;
		internal float m_relativeHeight = 1;
		#endregion

		#region Constructors
		internal InPanelOptions(UIChart chart)
		{
			m_chart = chart;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the height of the chart relative to the other charts of its panel: the panel shares its height out in proportion to these values.
		/// </summary>
		[XmlAttribute, DefaultValue(1f)]
		public float RelativeHeight
		{
			get { return m_relativeHeight; }
			set
			{
				if (m_relativeHeight != value)
				{
					m_relativeHeight = value;
					if (m_chart.ChartPanel != null)
						m_chart.ChartPanel.RearrangeCharts();
				}
			}
		}
		#endregion
	}
}
