using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///Data for painting the series of a chart against its axes.
	///</summary>
	public class UIChartPaintEventArgs : UIPaintEventArgs
	{
		#region Fields
		private UIChart m_chart;
		internal UIAxis m_axisX;
		internal UIAxis m_axisY;
		#endregion

		#region Constructors
		/// <summary>Initializes the data from the chart's paint data.</summary>
		public UIChartPaintEventArgs(UIPaintEventArgs e, Rectangle clip, UIChart chart, UIAxis axisY) : base(e.Graphics, clip)
		{
			m_chart = chart;
			m_axisX = chart.AxisX;
			m_axisY = axisY;
		}
		#endregion

		#region Properties
		/// <summary>Gets the chart.</summary>
		public UIChart Chart
		{
			get { return m_chart; }
		}

		/// <summary>Gets the argument axis.</summary>
		public UIAxis AxisX
		{
			get { return m_axisX; }
		}

		/// <summary>Gets the value axis.</summary>
		public UIAxis AxisY
		{
			get { return m_axisY; }
		}
		#endregion
	}
}
