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

		#region Events
		/// <summary>Occurs when a splitter between two charts is painted; a handler that returns true has painted it itself.</summary>
		public event UIChartPanelSplitterPaintEventArgsHandler SplitterPaint;
		#endregion

		#region Properties
		/// <summary>Gets the charts of the panel, stacked top to bottom.</summary>
		public UIChartCollection Charts
		{
			get { return m_charts; }
		}

		/// <summary>Gets or sets the chart whose argument axis drives the others; the first chart unless set.</summary>
		public UIChart PrimaryChart
		{
			get { return m_primaryChart; }
			set
			{
				if (value != m_primaryChart && m_charts.Contains(value))
				{
					SetPrimaryChart(value, m_primaryChart.AxisX);
					Invalidate();
				}
			}
		}

		/// <summary>Gets the splitter between the charts.</summary>
		public UIChartPanelSplitter Splitter
		{
			get { return m_splitter; }
		}
		#endregion

		#region Methods
		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.AllowCapture | ElementInternalFlags.Valid;
		}

		/// <summary>
		/// Makes the chart the primary one: its argument axis takes over the display and the flags (zoom to fit...) of <paramref name="formerAxisX"/>,
		/// and the other charts share it.
		/// </summary>
		private void SetPrimaryChart(UIChart chart, UIAxis formerAxisX)
		{
			chart.AxisX.m_displayType = formerAxisX.m_displayType;
			chart.AxisX.m_flags = formerAxisX.m_flags;
			m_primaryChart = chart;

			foreach (UIChart c in m_charts)
			{
				if (c.ChartPanel == this)
					c.SetChartPanelAxisX(chart.AxisX, c == chart);
			}
		}

		internal void OnChartAdded(UIElementEventArgs e)
		{
			UIChart chart = (UIChart)e.Element;

			if (m_primaryChart == null)
				m_primaryChart = chart;
			chart.SetChartPanelAxisX(m_primaryChart.AxisX, chart == m_primaryChart);
			RearrangeCharts();
		}

		internal void OnChartRemoved(UIElementEventArgs e)
		{
			UIChart chart = (UIChart)e.Element;
			UIAxis primaryAxisX = m_primaryChart.AxisX;

			// on its own the chart shows its argument axis again
			chart.SetDefaultPanelAxisX();
			chart.AxisX.m_displayType = primaryAxisX.m_displayType;

			if (chart == m_primaryChart)
			{
				m_primaryChart = null;
				foreach (UIChart c in m_charts)
				{
					if (c.ChartPanel == this)
					{
						SetPrimaryChart(c, primaryAxisX);
						break;
					}
				}
			}
			RearrangeCharts();
		}

		/// <summary>Stacks the charts top to bottom in the content rectangle, with a splitter between two charts, in proportion to their relative heights.</summary>
		internal void RearrangeCharts()
		{
			Rectangle content = ContentRectangle;
			int splitterHeight = m_splitter.Height;
			int available = Math.Max(content.Height - (m_charts.Count - 1) * splitterHeight, 0);
			float total = 0;
			float sum = 0;
			int top = content.Y;

			foreach (UIChart chart in m_charts)
				total += chart.InPanelOptions.m_relativeHeight;

			for (int i = 0; i < m_charts.Count; i++)
			{
				sum += m_charts[i].InPanelOptions.m_relativeHeight;
				int bottom = content.Y + i * splitterHeight + (int)(available * sum / total);
				m_charts[i].Bounds = new Rectangle(content.X, top, content.Width, bottom - top);
				top = bottom + splitterHeight;
			}
			Invalidate();
		}

		/// <summary>Every chart follows the primary chart's visible arguments.</summary>
		internal void SetVisibleArguments(ValueRange range)
		{
			foreach (UIChart chart in m_charts)
			{
				if (chart.Arguments.IsEmpty)
					chart.Arguments.OnVisibleArgumentRangeChanged(range);
				chart.Table.OnVisibleArgumentRangeChanged(range);
				chart.OnVisibleArgumentRangeChanged();
			}
			Invalidate();
		}

		/// <summary>Restacks the charts.</summary>
		protected override void OnResize(Size newSize)
		{
			base.OnResize(newSize);
			RearrangeCharts();
		}

		/// <summary>
		/// Prepares the primary chart's argument axis for the charts' common width, lines up the chart areas on the widest left and right offsets
		/// of the charts, hands the axis on to every chart, then paints the charts and the splitters between them.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics g = e.Graphics;
			UIChart first = m_charts[0];

			if (first != null)
			{
				UIAxis axisX = m_primaryChart.AxisX;
				Offsets offsets = m_hAxisOffset;

				// a second pass when the offsets changed the width of the chart areas
				for (int pass = 0; pass < 2; pass++)
				{
					m_hAxisOffset = offsets;
					axisX.RecalculateVisibleRange(first.Width - offsets.Total);
					axisX.OnPreparePaintX(g);
					axisX.RefreshStartPosition(rect.X + first.Bounds.X + offsets.Near);

					offsets = Offsets.Empty;
					foreach (UIChart chart in m_charts)
					{
						chart.AxisX.Copy(axisX);
						chart.CalculatePanelsHOffsets(g, chart.Height, ref offsets);
					}
					if (offsets == m_hAxisOffset)
						break;
				}
			}

			base.OnPaint(e, rect);

			for (int i = 1; i < m_charts.Count; i++)
			{
				Rectangle above = m_charts[i - 1].Bounds;
				Rectangle r = Rectangle.FromLTRB(above.Left, above.Bottom, above.Right, m_charts[i].Bounds.Top);
				bool bSelected = m_splitter.m_selectedIndex == i - 1;

				r.Offset(rect.Location);
				if (SplitterPaint == null || !SplitterPaint(this, e, r, bSelected))
					g.FillRectangle(bSelected ? SystemBrushes.Highlight : SystemBrushes.ControlDark, r);
			}
		}

		/// <summary>Starts a splitter drag, which a chart hands on to the panel when the button goes down near its boundary with another chart.</summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_splitter.OnMouseDown(e);
		}

		/// <summary>Drags the splitter.</summary>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			base.OnMouseMove(e);
			m_splitter.OnMouseMove(e);
		}

		/// <summary>Ends the splitter drag.</summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_splitter.OnMouseUp();
		}
		#endregion
	}
}
