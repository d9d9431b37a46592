using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///LegendItem is one entry of the legend: a series, its text and its colour.
	///</summary>
	public class LegendItem
	{
		#region Fields
		internal Series m_series;
		internal string m_text;
		internal Color m_color;
		#endregion

		#region Constructors
		/// <summary>Initializes a legend item.</summary>
		public LegendItem(Series series, string text, Color color)
		{
			m_series = series;
			m_text = text;
			m_color = color;
		}
		#endregion
	}
}
