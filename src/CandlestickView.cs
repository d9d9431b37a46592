using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	///<summary>
	///Series view that draws the open, high, low and close values of a <see cref="FinancialSeries"/> as candlesticks, financial bars,
	///a line, a step line or Heiken-Ashi candles. Rising points (close not below open) take the series colour, falling ones
	///the falling colour of the series (see <see cref="FinancialSeries"/>).
	///</summary>
	public class CandlestickView : ColumnView
	{
		#region Fields
		private CandlestickType m_type;
		private DrawCandelstick m_drawCandlestick;
		/// <summary>
		/// One pen and one brush are reused for all points; their colour is set before each point
		/// is drawn.
		/// </summary>
		private Pen m_pen = new Pen(Color.Empty);
		private SolidBrush m_brush = new SolidBrush(Color.Empty);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of CandlestickView drawing the points as the type says; point labels stand at their points.
		/// </summary>
		public CandlestickView(Series series, CandlestickType type) : base(series)
		{
			m_type = type;
			ValueLabelsOutsideBar = true;
		}

		/// <summary>
		/// Releases the pen and the brush of the view.
		/// </summary>
		public override void Dispose()
		{
			m_pen.Dispose();
			m_brush.Dispose();
			base.Dispose();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets how the points are drawn.
		/// </summary>
		[XmlAttribute]
		public CandlestickType CandlestickType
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
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "CandlestickType");
				}
			}
		}

		/// <summary>
		/// Gets or sets the method that draws each candle or bar in place of the view; null lets the view draw them.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DrawCandelstick DrawCandlestick
		{
			get
			{
				return m_drawCandlestick;
			}
			set
			{
				// Setting raises a change even when the same delegate is set again.
				m_drawCandlestick = value;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "DrawCandlestick");
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the open, high, low and close values (in this order) of the points from first to count - 1; for Heiken-Ashi
		/// candles of all points up to count: close = (open + high + low + close) / 4, open = (previous open + previous close) / 2
		/// (of the first point: (open + close) / 2), high and low = the extremes of high, low and these open and close.
		/// </summary>
		internal static double[][] GetValues(FinancialSeries series, int first, int count, bool bHeikenAshi)
		{
			// The arrays have count entries and are indexed by series index, so slots below first
			// stay 0; for example, first 10 and end 15 give arrays of 15 with 10 to 14 filled.
			double[][] values = { new double[count], new double[count], new double[count], new double[count] };
			// Heiken-Ashi starts at point 0, because each open needs the previous candle, so
			// earlier, unseen points are computed too.
			for (int i = bHeikenAshi ? 0 : first; i < count; i++)
			{
				double open = series.GetValue(i, FinancialValueType.Open);
				double high = series.GetValue(i, FinancialValueType.High);
				double low = series.GetValue(i, FinancialValueType.Low);
				double close = series.GetValue(i, FinancialValueType.Close);
				if (bHeikenAshi)
				{
					// The average uses the raw values, so it is taken before open is replaced.
					double averaged = (open + high + low + close) / 4;
					// For example, a previous open of 10 and close of 14 give an open of 12.
					open = i == 0 ? (open + close) / 2 : (values[0][i - 1] + values[3][i - 1]) / 2;
					close = averaged;
					// High and low are widened to the new open and close, so the body never leaves
					// the wick.
					high = Math.Max(high, Math.Max(open, close));
					low = Math.Min(low, Math.Min(open, close));
				}
				values[0][i] = open;
				values[1][i] = high;
				values[2][i] = low;
				values[3][i] = close;
			}
			return values;
		}

		private double[][] GetValues(FinancialSeries series, int pointCount)
		{
			// The third argument is an end index, not a count: YFirstSeriesIndex + pointCount.
			return GetValues(series, YFirstSeriesIndex, YFirstSeriesIndex + pointCount, m_type == CandlestickType.HeikenAshi);
		}

		// candles and bars are drawn point by point; lines, and points more than one in a pixel column, are joined
		private bool IsLine
		{
			// DataRanges is set when points share pixel columns; then even candle types are drawn
			// as a line.
			get { return m_type == CandlestickType.Line || m_type == CandlestickType.StepLine || DataRanges != null; }
		}

		/// <summary>
		/// Returns the index of the candle or bar under the point (relative to the chart area), from its high to its low; on lines
		/// the index of the point marker under it; -1 for none.
		/// </summary>
		public override int HitTest(Point p)
		{
			Point[] points = Points;
			FinancialSeries series = m_series as FinancialSeries;
			if (IsLine || series == null || points == null)
			{
				return m_series.Markers.HitTest(this, p);
			}
			// p is relative to the chart area; m_origin moves it into the pixel space of Points.
			int x = p.X + m_origin.X, y = p.Y + m_origin.Y;
			int first = YFirstSeriesIndex;
			double[][] values = GetValues(series, points.Length);
			for (int i = 0; i < points.Length; i++)
			{
				int left = points[i].X - m_xBarShift;
				int yHigh = m_Y.ToPixelPosition(values[1][first + i]);
				int yLow = m_Y.ToPixelPosition(values[2][first + i]);
				// The hit box is the bar's width by its high-to-low span, widened by m_hitDelta;
				// Min and Max keep it valid whichever way pixel y runs.
				if (x >= left && x <= left + m_barWidth && y >= Math.Min(yHigh, yLow) - m_hitDelta && y <= Math.Max(yHigh, yLow) + m_hitDelta)
				{
					// The result is a series index, not an index into points.
					return first + i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Draws the points: candles (a body from open to close, a wick from high to low), bars (a line from high to low, the open
		/// ticked on the left, the close on the right) or Heiken-Ashi candles in the rising or falling colour, selected ones in
		/// the selected colours; or the line of the points in the series colour.
		/// </summary>
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			Point[] points = Points;
			FinancialSeries series = m_series as FinancialSeries;
			if (points == null || points.Length == 0 || series == null)
			{
				return;
			}
			Graphics g = e.Graphics;
			SeriesColor colors = m_series.m_colors;
			m_barWidth = BarWidth;
			// This is half the bar width, rounded down for odd widths: width 7 gives (7.5) / 2 =
			// 3.75, so 3.
			m_xBarShift = (int)((m_barWidth + 0.5) / 2.0);
			if (IsLine)
			{
				m_pen.Color = m_series.IsSelected ? colors.SelectedColor : colors.Color;
				DrawLines(g, series, points);
				return;
			}
			int first = YFirstSeriesIndex;
			int selection = GetViewSelection();
			double[][] values = GetValues(series, points.Length);
			for (int i = 0; i < points.Length; i++)
			{
				int idx = first + i;
				// The view selection is compared with the view-relative index i, not with idx.
				bool bSelected = m_series.IsSelected || selection == i;
				Color color = bSelected ? colors.m_selectedBorderColor : colors.m_borderColor;
				// Rising points, and all points when no falling (border) colour is set (alpha 0),
				// take the series colour.
				if (values[3][idx] >= values[0][idx] || color.A == 0)
				{
					color = bSelected ? colors.SelectedColor : colors.Color;
				}
				m_pen.Color = m_brush.Color = color;
				int x = points[i].X;
				int yOpen = m_Y.ToPixelPosition(values[0][idx]);
				int yHigh = m_Y.ToPixelPosition(values[1][idx]);
				int yLow = m_Y.ToPixelPosition(values[2][idx]);
				int yClose = m_Y.ToPixelPosition(values[3][idx]);
				if (m_drawCandlestick != null)
				{
					// A custom drawer receives pixel positions and the bar width, and nothing else
					// is drawn for that point.
					m_drawCandlestick(g, x, yHigh, yLow, yOpen, yClose, m_barWidth);
				}
				else if (m_type == CandlestickType.OHLC_Bars)
				{
					g.DrawLine(m_pen, x, yHigh, x, yLow);
					// The open tick runs left from the centre line; the close tick runs right to
					// the bar's right edge.
					g.DrawLine(m_pen, x - m_xBarShift, yOpen, x, yOpen);
					g.DrawLine(m_pen, x, yClose, x - m_xBarShift + m_barWidth, yClose);
				}
				else
				{
					g.DrawLine(m_pen, x, yHigh, x, yLow);
					// The +1 keeps a one-pixel body when open and close fall on the same pixel.
					g.FillRectangle(m_brush, x - m_xBarShift, Math.Min(yOpen, yClose), m_barWidth, Math.Abs(yOpen - yClose) + 1);
				}
			}
		}

		// the line joins the closes of the points; the step line goes from the open to the close of a point, then across to the next point
		// and up or down to its open; points more than one in a pixel column show their span
		private void DrawLines(Graphics g, FinancialSeries series, Point[] points)
		{
			int[] dataRanges = DataRanges;
			int first = YFirstSeriesIndex;
			if (dataRanges == null && m_type == CandlestickType.StepLine)
			{
				// Each point adds an open and a close vertex, and each gap adds one joining
				// vertex: 3n - 1, so 4 points need 11.
				Point[] steps = new Point[3 * points.Length - 1];
				for (int i = 0, k = 0; i < points.Length; i++)
				{
					int x = points[i].X;
					if (i > 0)
					{
						// A horizontal segment runs at the previous close's height to this point's
						// x.
						steps[k] = new Point(x, steps[k - 1].Y);
						k++;
					}
					steps[k++] = new Point(x, m_Y.ToPixelPosition(series.GetValue(first + i, FinancialValueType.Open)));
					steps[k++] = new Point(x, m_Y.ToPixelPosition(series.GetValue(first + i, FinancialValueType.Close)));
				}
				points = steps;
			}
			else if (dataRanges == null)
			{
				Point[] closes = new Point[points.Length];
				for (int i = 0; i < points.Length; i++)
				{
					closes[i] = new Point(points[i].X, m_Y.ToPixelPosition(series.GetValue(first + i, FinancialValueType.Close)));
				}
				points = closes;
			}
			// With data ranges the points are kept as given, and each also gets a vertical stroke
			// dataRanges[i] pixels upward.
			for (int i = 0; dataRanges != null && i < points.Length; i++)
			{
				g.DrawLine(m_pen, points[i].X, points[i].Y, points[i].X, points[i].Y - dataRanges[i]);
			}
			// DrawLines needs at least two points, so a single point draws no line.
			if (points.Length > 1)
			{
				g.DrawLines(m_pen, points);
			}
		}
		#endregion
	}
}
