using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///PointMarkers draws a marker at each point of a series.
	///</summary>
	public class PointMarkers : PointObject
	{
		#region Fields
		private MarkerType m_type = MarkerType.Square;
		private int m_size = Constants.DPIScaleX(7);
		private SolidBrush m_brush = new SolidBrush(Color.Empty);
		private Pen m_pen = new Pen(Color.Empty, 2);
		#endregion

		#region Constructors
		/// <summary>Initializes the markers of a series.</summary>
		public PointMarkers(Series series) : base(series)
		{
		}

		/// <summary>
		/// Releases the brush and the pen of the markers.
		/// </summary>
		public override void Dispose()
		{
			m_brush.Dispose();
			m_pen.Dispose();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the shape of the markers.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(MarkerType.Square)]
		public MarkerType MarkerType
		{
			get
			{
				return m_type;
			}
			set
			{
				if (m_type != value)
				{
					m_type = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "MarkerType");
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the index of the point whose marker is under the point, or -1.
		/// The point is relative to the view's origin, as the chart hands it to Series.Select.
		/// </summary>
		internal int HitTest(SeriesView view, Point point)
		{
			Point[] points = view.Points;
			if (points == null)
			{
				return -1;
			}
			int x = point.X + view.m_origin.X;
			int y = point.Y + view.m_origin.Y;
			int delta = Math.Max(m_size / 2, view.m_hitDelta);
			for (int i = 0; i < points.Length; i++)
			{
				if (Math.Abs(points[i].X - x) <= delta && Math.Abs(points[i].Y - y) <= delta)
				{
					return view.YFirstSeriesIndex + i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Draws the markers of the view's points as DisplayType says: all of them, or the selected one only
		/// (all of them when the whole series is selected). The selected ones take the selected colour.
		/// </summary>
		internal void OnPaint(UIChartPaintEventArgs e, SeriesView view)
		{
			PointDisplayType displayType = DisplayType;
			if (displayType == PointDisplayType.Invisible)
			{
				return;
			}
			Point[] points = view.Points;
			if (points == null)
			{
				return;
			}
			bool seriesSelected = m_series.IsSelected;
			bool all = seriesSelected || displayType == PointDisplayType.VisibleForAllPoints;
			int selection = m_series.m_selectedIndex - view.YFirstSeriesIndex;
			for (int i = 0; i < points.Length; i++)
			{
				bool selected = seriesSelected || i == selection;
				if (all || selected)
				{
					DrawMarker(e.Graphics, points[i], selected ? m_series.SelectedColor : m_series.Color);
				}
			}
		}

		private void DrawMarker(Graphics g, Point p, Color color)
		{
			int r = m_size / 2;
			int x = p.X;
			int y = p.Y;
			m_brush.Color = color;
			m_pen.Color = color;
			switch (m_type)
			{
				case MarkerType.Plus:
					g.DrawLine(m_pen, x - r, y - r, x + r, y + r);
					g.DrawLine(m_pen, x - r, y + r, x + r, y - r);
					goto case MarkerType.Cross;
				case MarkerType.Cross:
					g.DrawLine(m_pen, x - r, y, x + r, y);
					g.DrawLine(m_pen, x, y - r, x, y + r);
					break;
				case MarkerType.Square:
					g.FillRectangle(m_brush, x - r, y - r, m_size, m_size);
					break;
				case MarkerType.Diamond:
					g.FillPolygon(m_brush, new Point[] { new Point(x, y - r), new Point(x + r, y), new Point(x, y + r), new Point(x - r, y) });
					break;
				case MarkerType.Triangle:
					g.FillPolygon(m_brush, new Point[] { new Point(x, y - r), new Point(x + r, y + r), new Point(x - r, y + r) });
					break;
				case MarkerType.InvertedTriangle:
					g.FillPolygon(m_brush, new Point[] { new Point(x, y + r), new Point(x + r, y - r), new Point(x - r, y - r) });
					break;
				case MarkerType.Circle:
					g.FillEllipse(m_brush, x - r, y - r, m_size, m_size);
					break;
			}
		}

		/// <summary>
		/// Scales the size of the markers.
		/// </summary>
		protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			m_size = (int)(m_size * factor.Width);
		}
		#endregion
	}
}
