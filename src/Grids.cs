using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///Grids are the lines and interlaced bands across the chart area at an axis' grid values.
	///</summary>
	public class Grids : IUISerializable
	{
		#region Fields
		internal UIAxis m_axis;
		internal MarksDisplay m_defaultDisplayType;
		internal MarksDisplay m_displayType;
		private Pen m_pen = new Pen(Color.LightGray);
		private Pen m_minorPen = new Pen(Color.LightGray);
		private UIBrush m_interlacedBrush;
		#endregion

		#region Constructors
		internal Grids(UIAxis axis, MarksDisplay defaultDisplayType)
		{
			m_axis = axis;
			m_defaultDisplayType = m_displayType = defaultDisplayType;
			m_minorPen.DashStyle = DashStyle.Dot;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets which grid lines are drawn; Hidden draws neither lines nor interlaced bands.</summary>
		[XmlAttribute]
		public MarksDisplay DisplayType
		{
			get { return m_displayType; }
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.DisplayType");
				}
			}
		}

		/// <summary>Gets or sets the colour of the grid lines (minor lines are dotted).</summary>
		[XmlAttribute]
		public Color Color
		{
			get { return m_pen.Color; }
			set
			{
				if (m_pen.Color != value)
				{
					m_pen.Color = m_minorPen.Color = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.Color");
				}
			}
		}

		/// <summary>Gets or sets the brush of the interlaced bands, every other space between two grid lines; null draws none.</summary>
		public UIBrush InterlacedBrush
		{
			get { return m_interlacedBrush; }
			set
			{
				if (m_interlacedBrush != value)
				{
					m_interlacedBrush = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.InterlacedBrush");
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>Releases the grids' resources.</summary>
		public void Dispose()
		{
			if (m_pen != null)
				m_pen.Dispose();
			if (m_minorPen != null)
				m_minorPen.Dispose();
			m_pen = m_minorPen = null;
		}

		internal void DrawHGrids(Graphics g, int left, int top, int right, int bottom)
		{
			DrawGrids(g, left, top, right, bottom, true);
		}

		internal void DrawVGrids(Graphics g, int left, int top, int right, int bottom)
		{
			DrawGrids(g, left, top, right, bottom, false);
		}

		internal void DrawHInterlaced(UIPaintEventArgs e, int left, int top, int right, int bottom)
		{
			DrawInterlaced(e, left, top, right, bottom, true);
		}

		internal void DrawVInterlaced(UIPaintEventArgs e, int left, int top, int right, int bottom)
		{
			DrawInterlaced(e, left, top, right, bottom, false);
		}

		/// <summary>
		/// Draws the lines at the axis' grid values: vertical lines for a horizontal axis, horizontal ones for a vertical axis.
		/// </summary>
		private void DrawGrids(Graphics g, int left, int top, int right, int bottom, bool bHorizontal)
		{
			if (m_displayType == MarksDisplay.Hidden)
				return;
			DrawLines(g, m_pen, m_axis.Tickmarks.Positions(false), left, top, right, bottom, bHorizontal);
			if (m_displayType == MarksDisplay.MajorAndMinors)
				DrawLines(g, m_minorPen, m_axis.Tickmarks.Positions(true), left, top, right, bottom, bHorizontal);
		}

		private static void DrawLines(Graphics g, Pen pen, int[] positions, int left, int top, int right, int bottom, bool bHorizontal)
		{
			foreach (int p in positions)
			{
				if (bHorizontal && p >= left && p <= right)
					g.DrawLine(pen, p, top, p, bottom);
				else if (!bHorizontal && p >= top && p <= bottom)
					g.DrawLine(pen, left, p, right, p);
			}
		}

		/// <summary>
		/// Fills every other space between two grid lines, counted from the first grid value of the axis so that the bands move with scrolling.
		/// </summary>
		private void DrawInterlaced(UIPaintEventArgs e, int left, int top, int right, int bottom, bool bHorizontal)
		{
			if (m_displayType == MarksDisplay.Hidden || m_interlacedBrush == null)
				return;
			int[] positions = m_axis.Tickmarks.Positions(false);
			for (int i = (m_axis.m_axisGridHelper.m_firstGridIdx & 1); i + 1 < positions.Length; i += 2)
			{
				int a = Math.Min(positions[i], positions[i + 1]), b = Math.Max(positions[i], positions[i + 1]);
				Rectangle band = bHorizontal ? Rectangle.FromLTRB(Math.Max(a, left), top, Math.Min(b, right), bottom + 1)
					: Rectangle.FromLTRB(left, Math.Max(a, top), right + 1, Math.Min(b, bottom));
				if (band.Width > 0 && band.Height > 0)
					m_interlacedBrush.Fill(e, band);
			}
		}

		/// <summary>Saves the grids.</summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>Loads the grids.</summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}
		#endregion
	}
}
