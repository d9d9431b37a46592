using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///Series view that joins the points of a series with lines.
	///</summary>
	public class LineView : SeriesView
	{
		#region Fields
		internal Pen m_pen = new Pen(Color.Empty, 2);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of LineView.
		/// </summary>
		public LineView(Series series) : base(series)
		{
		}

		/// <summary>
		/// Releases the pen of the view.
		/// </summary>
		public override void Dispose()
		{
			m_pen.Dispose();
			base.Dispose();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Draws the series: the line in the series colour, or in the selected colour when the series is selected.
		/// The selected point is shown by the point markers.
		/// </summary>
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			Point[] points = Points;
			if (points == null || points.Length == 0)
			{
				return;
			}
			Graphics g = e.Graphics;
			m_pen.Color = m_series.IsSelected ? m_series.SelectedColor : m_series.Color;
			int[] dataRanges = DataRanges;
			if (dataRanges != null)
			{
				// more values fall to one pixel column: draw their span
				for (int i = 0; i < points.Length; i++)
				{
					g.DrawLine(m_pen, points[i].X, points[i].Y, points[i].X, points[i].Y - dataRanges[i]);
				}
			}
			DrawLines(g, points);
		}

		/// <summary>
		/// Joins the points.
		/// </summary>
		protected virtual void DrawLines(Graphics g, Point[] points)
		{
			if (points.Length > 1)
			{
				g.DrawLines(m_pen, points);
			}
		}
		#endregion
	}
}
