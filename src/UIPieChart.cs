using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;
using System.Xml.Serialization;
using Renvaren.Drawing;

namespace Renvaren.UICharts
{
	/// <summary>
	/// This class represents draw item with series, value and angles.
	/// </summary>
	internal class DrawItem
	{
		public Series Series;

		public int TextWidth;
		public int TextHeight;
		public double Value;
		public string Text;

		/// <summary>
		/// Alpha is the start and Beta the end angle in radians, counterclockwise from 3 o'clock;
		/// Beta-Alpha has the sign of the chart direction. Arc is the unsigned sweep.
		/// </summary>
		public double Arc;
		public double Alpha;
		public double Beta;

		private Point[] m_point;
		private int m_x;
		private int m_y;
		private int m_R;
		private int m_R0;
		/// <summary>
		/// One outline point for about every 2 pixels of arc length.
		/// </summary>
		private static int Smoothness = 2;

		public DrawItem(Series series, double value)
		{
			Series = series;
			Value = value;
		}

		public double CenterAngle {get{return Alpha + (Beta-Alpha)/2;}}


		public Point[] GetArc(Point center, int R, int R0, int shift)
		{
			int x = center.X;
			int y = center.Y;

			if (shift > 0)
			{
				double angle = CenterAngle;

				x += (int)(shift * Math.Cos(angle) + 0.5);
				// Screen y grows downward, so the sine is subtracted.
				y -= (int)(shift * Math.Sin(angle) + 0.5);
			}

			// The polygon is cached and rebuilt only when the centre or radii change; the returned
			// array is that cache.
			if (m_point == null || m_x != x || m_y != y || m_R != R || m_R0 != R0)
			{
				int i = 1, j = 0;
				double delta, beta;
				// Outer point count: R 100 and a quarter turn give (int)157.08/2 + 1 = 79. It is
				// always at least 1.
				int len = (int)Math.Abs(R*(Beta-Alpha))/Smoothness + 1;
				
				if (R0 != 0)
				{
					j = (int)Math.Abs(R0*(Beta - Alpha))/Smoothness + 1;
					// Outer points 0..len, then the inner arc from Beta back to Alpha with j+2
					// points, or one centre point for a full wedge.
					m_point = new Point[len+j+3];
				}
				else
				{
					m_point = new Point[len+2];
				}

				m_x = x; m_y = y; m_R = R; m_R0 = R0;

				if (len > 0)
				{
					delta = (Beta - Alpha)/len;
					beta = Alpha;

					m_point[0] = new Point( x+(int)(R * Math.Cos(Alpha) + 0.5), y-(int)(R * Math.Sin(Alpha) + 0.5) );
					while (i < len)
					{
						beta += delta;
						m_point[i++] = new Point( x+(int)(R * Math.Cos(beta) + 0.5), y-(int)(R * Math.Sin(beta) + 0.5) );
					}
					// The last outer point uses Beta itself, so rounding in delta leaves no gap to
					// the next slice.
					m_point[i++] = new Point( x+(int)(R * Math.Cos(Beta) + 0.5), y-(int)(R * Math.Sin(Beta) + 0.5) );
				}


				if (j > 0)
				{
					delta = (Beta - Alpha)/j;
					beta = Beta;

					m_point[i++] = new Point( x+(int)(R0 * Math.Cos(Beta) + 0.5), y-(int)(R0 * Math.Sin(Beta) + 0.5) );
					for (int k = 0; k < j; k++)
					{
						beta -= delta;
						m_point[i++] = new Point( x+(int)(R0 * Math.Cos(beta) + 0.5), y-(int)(R0 * Math.Sin(beta) + 0.5) );
					}
					m_point[i++] = new Point( x+(int)(R0 * Math.Cos(Alpha) + 0.5), y-(int)(R0 * Math.Sin(Alpha) + 0.5) );
				}
				else
				{
					m_point[i] = new Point(x, y);
				}
			}

			return m_point;
		}
	}


	/// <summary>
	/// One ring of slices for one table row; the outermost ring also holds the inner rings.
	/// </summary>
	internal class PieItems:System.Collections.Generic.List<DrawItem>
	{
		public PieItems[]	m_isideCircles;
		public double		m_sum;
		public double		m_max;
		public int			m_maxIndex;

		private int			m_dataTableRow;
		private int			m_R;			
		private int			m_R0;		

		public PieItems(UIPieChart chart, TableSeries series, int seriesRow)
		{
			int len = series.Columns;

			m_maxIndex = 0;

			if (len > 0)
			{
				double direction, startAngle = chart.StartingRadian, alpha = chart.StartingRadian;
				bool percentage = chart.NumericOptions.PercentFormat;
				int rows =series.Rows;
				// At most five rows are drawn: row 0 as the outer ring, rows 1 to 4 as inner
				// rings.
				int maxRows = 5;

				// A row past the end clamps to the last row; a table without rows gives no items.
				if (seriesRow >= rows)
				{
					seriesRow = rows - 1;
					if (seriesRow < 0)
						return;
				}
				else if (seriesRow < 0)
				{
					if (maxRows >= rows)
						maxRows = rows;
									
					if (maxRows > 1)
					{
						m_isideCircles = new PieItems[maxRows - 1];
						for (int seriesRowIncr = 1; seriesRowIncr < maxRows; seriesRowIncr++)
						{
							m_isideCircles[seriesRowIncr-1] = new PieItems(chart, series, seriesRowIncr);
						}
					}

					seriesRow = 0;
				}

				m_dataTableRow = seriesRow;

				// --------------------------
				// Get values
				// --------------------------
				for (int j = 0; j < len; j++)
				{
					Series column = series.Column[j];

					if (column != null && column.DisplayType == DisplayType.PrimaryData)
					{
						double val = column.ToDouble(seriesRow);

						// Only positive values become slices; zero and negative values count
						// toward neither sum nor maximum.
						if (val > 0)
						{
							Add(new DrawItem(series.Column[j], val));
							m_sum   += val;
							if (val > m_max)
							{
								m_max = val;
								// An index into the item list, not into the table columns.
								m_maxIndex = Count-1;
							}
						}
					}
				}

				len = Count;
				// Scales values to angles: each value unit spans (int)Direction*π/sum radians, so
				// the slices together take (int)Direction*π.
				direction = (int)chart.Direction*Math.PI;
				if (m_sum != 0) direction /= m_sum;

				// --------------------------
				// Compute angles.
				// --------------------------
				for (int i = 0; i < len; i++)
				{
					DrawItem it = this[i];
					double arc  = it.Value;
					arc *= direction;
					alpha += arc;

				    it.Alpha = startAngle;  startAngle= alpha;
					it.Beta  = alpha;
					it.Arc   = Math.Abs(arc);

					// Percent values become shares after the angles are taken from the raw values:
					// 1 of a sum of 4 becomes 0.25.
					if (percentage) it.Value /= m_sum;
				}
			}
		}


		public void Draw(UIPaintEventArgs e, TableSeries dataTable, Point center, Pen borderPen, int R, int R0, int selectionShift, PieDrawLabels drawLabels, PointDisplayType labelDisplay)
		{
			Graphics gr = e.Graphics;
			bool circleSelected = m_dataTableRow == dataTable.SelectedIndex;
			bool hasSelected = dataTable.HasSelectedSeries;
			int len = Count;
			int skipIndex = -1;
			int circleLabelsOffset = 0;
			int R0AllowedDrawByCircle = R0; // serves to actual value of R0 which is affect by circle label offset 
			m_R = R;
			m_R0 = R0;

			if (m_isideCircles != null)
			{
				// ------------------------
				// Compute and set R0 to leave a little space for label
				// ------------------------
				int remain = R - R0;
				// Each ring gets an equal width, at least 10 pixels. R 100 with four inner rings
				// gives 20 each; R 40 gives 8, raised to 10, so only four rings fit and no inner
				// edge goes below 0.
				int minLabelsOffset = m_isideCircles.Length + 1;
				selectionShift = 0; // no need to shift hanging circle and distructs whole pie when selected
				circleLabelsOffset = remain / (m_isideCircles.Length + 1);

				if (circleLabelsOffset < 10)
				{
					circleLabelsOffset = 10;
					minLabelsOffset = remain / circleLabelsOffset;
				}

				R0AllowedDrawByCircle = R - minLabelsOffset*circleLabelsOffset;

				m_R0 = m_R - circleLabelsOffset;
			}


			// If this circle occupies more than 25% of pie, then draw it first using special optimization.
			if (m_R0 == 0 && ShouldOptimize && !hasSelected)
			{
				// The largest slice is filled as a whole circle and skipped below; the other
				// slices are drawn over it. Only a solid pie without inner rings and without
				// selection qualifies.
				R = m_R - 1;
				int d = 2*R;
				skipIndex = m_maxIndex;
				using (SolidBrush br = new SolidBrush(this[m_maxIndex].Series.Color))
					gr.FillEllipse(br, center.X - R, center.Y - R, d, d);

				if (borderPen != null)
					gr.DrawEllipse(borderPen, center.X - R, center.Y - R, d, d);
			}

			for (int i = 0; i < len; i++)
			{
				DrawItem it = this[i];

				if (it.Value <= 0 || i == skipIndex)
					continue;

				// A slice is selected when its row, its series at this row, or its whole series is
				// selected.
				bool selected = circleSelected || it.Series.SelectedIndex == m_dataTableRow || it.Series.IsSelected;
				int shift = selected ? selectionShift : 0;
				Point[] points = it.GetArc(center, m_R, m_R0, shift);
	
				using (SolidBrush br = new SolidBrush(selected ? it.Series.SelectedColor : it.Series.Color))
					gr.FillPolygon(br, points);

				if (borderPen != null)
					gr.DrawPolygon(borderPen, points);
			}

			// Labels are painted after all slices so no slice covers them.
			if (drawLabels != null)
			{
				bool drawAllLabels = (labelDisplay == PointDisplayType.VisibleForAllPoints);

				for (int i = 0; i < len; i++)
				{
					DrawItem it = this[i];

					if(it.Value <= 0)
						continue;

					bool selected = circleSelected || it.Series.SelectedIndex == m_dataTableRow || it.Series.IsSelected;
				
					if (selected || drawAllLabels)
					{
						int labelsShift = selected ? selectionShift : 0;
						drawLabels.PaintLabel(e, it, center.X, center.Y, m_R, m_R0, labelsShift);						
					}
				}
			}

			if (m_isideCircles != null)
			{
				int sideCirclesCount = m_isideCircles.Length;
				int sideCircleIndex = 0;
				// Inner rings start at this ring's inner edge and get the selection shift, which
				// is 0 here.
				R = m_R0;

				// decrease side circles radious until just if fits the space allowed by setting circle's label offset
				do
				{
					R0 = R - circleLabelsOffset;

					// Rings that are not drawn keep radius 0 and so never match in HitTest.
					if (R0 < R0AllowedDrawByCircle)
						break;

					m_isideCircles[sideCircleIndex++].Draw(e, dataTable, center, borderPen, R, R0, selectionShift, drawLabels, labelDisplay);
					R = R0; 
				} while (sideCircleIndex < sideCirclesCount);
			}
			
		}

		public bool ShouldOptimize
		{
			get { return (m_isideCircles == null && m_max > m_sum/4); }
		}


		public int Circles
		{
			get { return (m_isideCircles == null)? 1: m_isideCircles.Length + 1; }
		}
		public PieItems GetCircle(int index)
		{
		   return (index == 0) ? this : m_isideCircles[index-1];
		}


		public int HitTest(UIPieChart chart, Point p, out Series selectedSeries, Point center)
		{
			// Radii come from the last Draw; before that both are 0 and nothing matches.
			if (Count > 0 && m_R - m_R0 > 0)
			{
				double arc0 = 0, arcP;
				int x, y, i;

				// Calculate the angle.
				x = p.X - center.X;
				y = p.Y - center.Y;

				double rad = Math.Sqrt(x*x + y*y);

				if (rad < m_R && rad >= m_R0 && rad != 0)
				{
					// Angle counterclockwise from 3 o'clock in [0, 2π); y is positive below the
					// centre, hence 2π minus acos.
					double arc = (y > 0)? (2*Math.PI - Math.Acos(x / rad)) : Math.Acos(x / rad);
				
					// Measured from the starting angle in the slices' direction and wrapped into
					// [0, 2π).
					arcP = chart.Direction == PieDirection.Clockwise? (chart.StartingRadian - arc) : (arc - chart.StartingRadian);
					if (arcP < 0) arcP += 2 * Math.PI;


					// Enumarate arcs.
					for (i = 0; arc0 <= arcP && i < Count; i++)
					{
						arc0 += this[i].Arc;
					}
					i--;
				
					selectedSeries = this[i].Series;

					return m_dataTableRow;
				}

				// Inner rings are tried only when the point is outside this ring's band.
				if (m_isideCircles != null)
				{
					for (int j = 0; j < m_isideCircles.Length; j++)
					{
						i = m_isideCircles[j].HitTest(chart, p, out selectedSeries, center);
						if (i >= 0) 
							return i;
					}
				}
			}

			selectedSeries = null;
			return -1;
		}


	}

	///<summary>
	///UIPieChart shows each series as a slice of a pie, several rows as rings.
	///</summary>
	public class UIPieChart : UIChartBase
	{
		#region Fields
		private PieDirection m_direction = PieDirection.Clockwise;
		private double m_startingAngle = 90;
		private NumericOptions m_numericOptions = new NumericOptions();
		private PieChartLabels m_labels;
		private Color m_borderColor = Color.Empty;
		private int m_selectionShift = 8;
		internal PieItems m_items;		// items of the last painting
		private Point m_center;			// center of the last painting, in the chart's coordinates
		#endregion

		#region Constructors
		///<summary>
		///Initializes a new instance of the UIPieChart class.
		///</summary>
		public UIPieChart()
		{
			m_labels = new PieChartLabels(m_dataTable);
			m_labels.OnSeriesColorChanged(new SeriesColor(ActualDrawObjects.ForeBrush.Color));	// the table has no colour of its own
			m_numericOptions.PropertyChanged += OnOptionsPropertyChanged;
		}

		/// <seealso cref="UIChartBase.Dispose(bool)"/>
		protected override void Dispose(bool disposing)
		{
			// Checking m_labels makes a second Dispose skip the release.
			if (disposing && m_labels != null)
			{
				m_numericOptions.PropertyChanged -= OnOptionsPropertyChanged;
				m_labels.Dispose();
				m_labels = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets the direction the slices follow.</summary>
		[XmlAttribute, DefaultValue(PieDirection.Clockwise)]
		public PieDirection Direction
		{
			get { return m_direction; }
			set
			{
				if (m_direction != value)
				{
					m_direction = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "Direction");
				}
			}
		}

		/// <summary>Gets or sets the angle where the first slice starts, in degrees counterclockwise from the 3 o'clock position, kept within one turn.</summary>
		[XmlAttribute, DefaultValue(90.0)]
		public double StartingAngle
		{
			get { return m_startingAngle; }
			set
			{
				// The C# remainder keeps the sign: -30 gives -30, moved to 330; 450 gives 90.
				value %= 360;
				if (value < 0)
					value += 360;
				if (m_startingAngle != value)
				{
					m_startingAngle = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "StartingAngle");
				}
			}
		}

		/// <summary>Gets the <see cref="StartingAngle"/> in radians.</summary>
		public double StartingRadian
		{
			get { return m_startingAngle * Math.PI / 180; }
		}

		/// <summary>Gets the options of the values; PercentFormat shows each value as its share of the circle.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NumericOptions NumericOptions
		{
			get { return m_numericOptions; }
		}

		/// <summary>Gets the labels of the slices.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PieChartLabels Labels
		{
			get { return m_labels; }
		}

		/// <summary>Gets or sets the colour of the slices' border; an empty colour draws no border.</summary>
		[XmlAttribute]
		public Color BorderColor
		{
			get { return m_borderColor; }
			set
			{
				if (m_borderColor != value)
				{
					m_borderColor = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "BorderColor");
				}
			}
		}

		/// <summary>Gets or sets how far a selected slice is shifted out of the pie, in pixels.</summary>
		[XmlAttribute, DefaultValue(8)]
		public int SelectionShift
		{
			get { return m_selectionShift; }
			set
			{
				if (m_selectionShift != value)
				{
					m_selectionShift = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "SelectionShift");
				}
			}
		}
		#endregion

		#region Painting
		/// <summary>Paints the title, the pie with its labels and the legend.</summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics g = e.Graphics;
			Rectangle area = m_padding.ToRectangle(rect);
			Offsets vertical = Offsets.Empty, horizontal = Offsets.Empty;
			string text = Text;

			if (!string.IsNullOrEmpty(text))
			{
				GraphicsEx.DrawAlignedString(g, text, Font, ActualDrawObjects.ForeBrush, ActualDrawObjects.ShadowForeBrush, m_titlePadding.ToRectangle(area), TextAlignment, DrawStringOptions.EllipsisEnd);
				// Farther is the top offset, as it moves the area's Y; Near is the bottom. Title
				// space is reserved on the title's own side.
				if (TextAlignment >= Alignment.BottomLeft)
					vertical.Near += FontHeight + m_titlePadding.Vertical;
				else
					vertical.Farther += FontHeight + m_titlePadding.Vertical;
			}
			AddLegendOffset(ref vertical, ref horizontal);
			m_chartArea = new Rectangle(area.X + horizontal.Near, area.Y + vertical.Farther, area.Width - horizontal.Total, area.Height - vertical.Total);

			// Cleared first so HitTest falls back to the base when nothing is drawn.
			m_items = null;
			if (m_dataTable.Rows > 0 && m_chartArea.Width > 0 && m_chartArea.Height > 0)
			{
				PieItems items = new PieItems(this, m_dataTable, -1);
				PointDisplayType labelDisplay = m_labels.DisplayType;
				// The radius leaves room for a selected slice to shift out.
				int R = Math.Min(m_chartArea.Width, m_chartArea.Height) / 2 - m_selectionShift;
				// Relative to the chart area for SetLabels, which may shrink R; moved to control
				// coordinates afterwards.
				Point center = new Point(m_chartArea.Width / 2, m_chartArea.Height / 2);
				PieDrawLabels drawLabels = null;

				if (labelDisplay != PointDisplayType.Invisible)
				{
					drawLabels = new PieDrawLabels(this, m_labels, R);
					R = drawLabels.SetLabels(g, m_chartArea, items, center.X, center.Y, R, m_selectionShift);
				}
				center.Offset(m_chartArea.Location);
				if (R > 0)
				{
					// No pen for a transparent border; using accepts null.
					using (Pen borderPen = m_borderColor.A > 0 ? new Pen(m_borderColor) : null)
						items.Draw(e, m_dataTable, center, borderPen, R, 0, m_selectionShift, drawLabels, labelDisplay);
					m_items = items;
					m_center = new Point(center.X - rect.X, center.Y - rect.Y);
				}
			}

			if (m_legend != null && m_legend.Visible)
				m_legend.DrawElement(e, m_legend.CalculatePosition(m_legend.Align == LegendAlign.OverTheChartArea ? m_chartArea : area));

			m_chartArea.Offset(-rect.X, -rect.Y);
		}
		#endregion

		#region Mouse
		/// <summary>Returns the row of the slice under the point (-1 if none) and its series.</summary>
		protected override int HitTest(Point p, out Series selectedSeries)
		{
			if (m_items == null)
				return base.HitTest(p, out selectedSeries);
			return m_items.HitTest(this, p, out selectedSeries, m_center);
		}

		/// <summary>Selects the slice under the mouse: its series gets the slice's row, the other series none.</summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			Series selected;
			int row = HitTest(e.ContentLocation, out selected);

			foreach (Series series in m_series)
				series.SelectedIndex = series == selected ? row : -1;
			base.OnClick(e);
		}
		#endregion

		#region Legend
		/// <summary>Returns one legend item for each series that is a slice.</summary>
		public override List<LegendItem> GetLegentItems()
		{
			List<LegendItem> items = new List<LegendItem>();

			foreach (Series series in m_series)
			{
				if (series.DisplayType == DisplayType.PrimaryData && series.ShowInLegend && !string.IsNullOrEmpty(series.LegendText))
					items.Add(new LegendItem(series, series.LegendText, series.Color));
			}
			// Null, not an empty list, when no series qualifies.
			return items.Count > 0 ? items : null;
		}
		#endregion

		#region Notification
		/// <summary>Registers the chart for the changes of an added series.</summary>
		protected internal override void OnSeriesAdded(Series series)
		{
			base.OnSeriesAdded(series);
			series.PropertyChanged += OnSeriesPropertyChanged;
			series.DataSourceChanged += OnDataSourceChanged;
			OnPropertyChanged(PropertyChangedFlags.LegendChange, "SeriesAdded");
		}

		/// <summary>Unregisters the chart from the changes of a removed series.</summary>
		protected internal override void OnSeriesRemoved(Series series)
		{
			base.OnSeriesRemoved(series);
			series.PropertyChanged -= OnSeriesPropertyChanged;
			series.DataSourceChanged -= OnDataSourceChanged;
			OnPropertyChanged(PropertyChangedFlags.LegendChange, "SeriesRemoved");
		}

		/// <summary>Repaints the chart, and sizes the legend anew when it changed.</summary>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			base.OnPropertyChanged(change, propertyName);
			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange && m_legend != null)
				m_legend.SetAutoSizeInvalid();
			Invalidate();
		}

		/// <summary>Repaints the chart when a series or the labels change.</summary>
		protected override void OnSeriesPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
		{
			if ((e.Flags & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange && m_legend != null)
				m_legend.SetAutoSizeInvalid();
			Invalidate();
		}

		/// <summary>Repaints the chart when the data of a series change.</summary>
		protected override void OnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
		{
			Invalidate();
		}

		private void OnOptionsPropertyChanged(object sender, ChartPropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.Flags, e.PropertyName);
		}
		#endregion
	}
}
