using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	///<summary>
	///CrossLines are the vertical and horizontal lines that follow a position in the chart area.
	///</summary>
	///<remarks>
	///The lines go through <see cref="Position"/>, or through the value that a caller gave to an axis' <see cref="UIAxis.CrossLineValue"/>;
	///the axes highlight the values at the lines.
	///</remarks>
	public class CrossLines
	{
		#region Fields
		internal UIChart m_chart;
		internal bool bUsePrimaryYValue = true;

		private CrossLinesType m_type = CrossLinesType.CrossLine;
		private CrossLinesDisplayType m_displayType = CrossLinesDisplayType.Hidden;
		private Color m_color = Color.Gray;
		private Pen m_linePen;
		private Point m_position;
		private bool m_mouseDown;
		private int m_x = -1;	// vertical line, in the paint's coordinates (-1: none)
		private int m_y = -1;	// horizontal line
		#endregion

		#region Constructors
		internal CrossLines(UIChart chart)
		{
			m_chart = chart;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets which lines are shown.</summary>
		[XmlAttribute, DefaultValue(CrossLinesType.CrossLine)]
		public CrossLinesType Type
		{
			get { return m_type; }
			set
			{
				if (m_type != value)
				{
					m_type = value;
					Invalidate();
				}
			}
		}

		/// <summary>Gets or sets when the lines are shown.</summary>
		[XmlAttribute, DefaultValue(CrossLinesDisplayType.Hidden)]
		public CrossLinesDisplayType DisplayType
		{
			get { return m_displayType; }
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					Invalidate();
				}
			}
		}

		/// <summary>Gets or sets the colour of the lines; the axes' highlight takes it when theirs is transparent.</summary>
		public Color Color
		{
			get { return m_color; }
			set
			{
				if (m_color != value)
				{
					m_color = value;
					if (m_linePen != null)
					{
						m_linePen.Dispose();
						m_linePen = null;
					}
					Invalidate();
				}
			}
		}

		internal Pen LinePen
		{
			get
			{
				if (m_linePen == null)
					m_linePen = new Pen(m_color);
				return m_linePen;
			}
		}

		/// <summary>Gets the position of the lines in the chart's coordinates, or sets it from a point in the host's coordinates.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point Position
		{
			get { return m_position; }
			set
			{
				Point offset = m_chart.HostOffset;
				SetPosition(new Point(value.X - offset.X, value.Y - offset.Y));
			}
		}

		/// <summary>Gets whether the lines are shown now.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVisible
		{
			get { return IsAlwaysVisible || (m_mouseDown && IsVisibleOnMouseEvent); }
		}

		/// <summary>Gets whether the lines are always shown.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsAlwaysVisible
		{
			get { return m_displayType == CrossLinesDisplayType.Visible; }
		}

		/// <summary>Gets whether the lines are shown while the mouse button is down.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVisibleOnMouseEvent
		{
			get { return m_displayType == CrossLinesDisplayType.VisibleOnMouseDown; }
		}
		#endregion

		#region Methods
		/// <summary>Releases the lines' resources.</summary>
		public void Dispose()
		{
			if (m_linePen != null)
			{
				m_linePen.Dispose();
				m_linePen = null;
			}
		}

		/// <summary>Repaints the lines.</summary>
		public void Invalidate()
		{
			if (m_chart.ChartPanel != null)
				m_chart.ChartPanel.Invalidate();
			else
				m_chart.Invalidate();
		}

		/// <summary>
		/// Places the lines before the axes are painted, and gives the axes the values at the lines.
		/// </summary>
		/// <param name="rect">The chart's rectangle in the paint.</param>
		/// <param name="chartArea">The chart area in the paint.</param>
		internal void Calculate(Rectangle rect, Rectangle chartArea)
		{
			bool visible = IsVisible;
			m_x = CalculateAxis(m_chart.AxisX, visible && m_type != CrossLinesType.HorizontalLine, rect.X + m_position.X, chartArea.Left, chartArea.Right - 1);
			UIAxis axisY = bUsePrimaryYValue ? m_chart.AxisY : m_chart.AxisSecondaryY;
			(bUsePrimaryYValue ? m_chart.AxisSecondaryY : m_chart.AxisY).m_crossMousePosition = -1;
			m_y = CalculateAxis(axisY, visible && m_type != CrossLinesType.VerticalLine, rect.Y + m_position.Y, chartArea.Top, chartArea.Bottom - 1);
		}

		/// <summary>
		/// Returns the pixel of a line along the axis (-1 when it is not shown): the axis' cross value when a caller set one,
		/// else the position; the axis gets the line's pixel and its relative position.
		/// </summary>
		private static int CalculateAxis(UIAxis axis, bool visible, int position, int min, int max)
		{
			if (visible && (axis.m_defaultFlags & AxisInternalFlags.PreferCrossVal) != 0)
			{
				position = axis.CrossPosition;
				visible = position >= min && position <= max;
			}
			else if (visible)
			{
				position = Math.Max(min, Math.Min(max, position));
				ValueRange range = axis.VisibleRange;
				if (range.Range > 0)
					axis.m_crossLineRelativePosition = (float)((axis.m_transformation.FromPixelPosition(position) - range.m_min) / range.Range);
			}
			axis.m_crossMousePosition = visible ? position : -1;
			return axis.m_crossMousePosition;
		}

		/// <summary>
		/// Draws the lines placed by <see cref="Calculate"/>.
		/// </summary>
		internal void Draw(Graphics g, Rectangle rect, Rectangle chartArea)
		{
			if (m_x >= 0)
				g.DrawLine(LinePen, m_x, chartArea.Top, m_x, chartArea.Bottom - 1);
			if (m_y >= 0)
				g.DrawLine(LinePen, chartArea.Left, m_y, chartArea.Right - 1, m_y);
		}

		/// <summary>
		/// Moves the lines with the mouse; the lines shown on a mouse event hide when the button goes up.
		/// </summary>
		/// <param name="position">The mouse, in the chart's coordinates.</param>
		/// <param name="bMouseUp">Whether the button went up.</param>
		internal void OnMouseChanged(Point position, bool bMouseUp)
		{
			m_mouseDown = !bMouseUp;
			SetPosition(position);
		}

		// the position in the chart's coordinates; the lines follow it, not the values set to the axes
		private void SetPosition(Point position)
		{
			m_position = position;
			m_chart.AxisX.m_defaultFlags &= ~AxisInternalFlags.PreferCrossVal;
			m_chart.AxisY.m_defaultFlags &= ~AxisInternalFlags.PreferCrossVal;
			m_chart.AxisSecondaryY.m_defaultFlags &= ~AxisInternalFlags.PreferCrossVal;
			Invalidate();
		}
		#endregion
	}
}
