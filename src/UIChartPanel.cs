using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///UIChartPanel stacks several charts on one argument axis.
	///</summary>
	public class UIChartPanel : UIControl
	{
		#region Fields
		internal Offsets m_hAxisOffset = Offsets.Empty;
		private UIChartCollection m_charts;
		private UIChart m_primaryChart;
		private UIChartPanelSplitter m_splitter;
		#endregion

		#region Constructors
		/// <summary>Initializes an empty panel.</summary>
		public UIChartPanel()
		{
			m_charts = new UIChartCollection(this);
			m_splitter = new UIChartPanelSplitter(this);
		}
		#endregion

		#region Properties
		/// <summary>Gets the charts of the panel.</summary>
		public UIChartCollection Charts
		{
			get { return m_charts; }
		}

		/// <summary>Gets or sets the chart whose argument axis drives the others.</summary>
		public UIChart PrimaryChart
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>Gets the splitter between the charts.</summary>
		public UIChartPanelSplitter Splitter
		{
			get { return m_splitter; }
		}
		#endregion

		#region Methods
		internal void OnChartAdded(UIElementEventArgs e)
		{
			throw new NotImplementedException();
		}

		internal void OnChartRemoved(UIElementEventArgs e)
		{
			throw new NotImplementedException();
		}

		internal void RearrangeCharts()
		{
			throw new NotImplementedException();
		}

		internal void SetVisibleArguments(ValueRange range)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
