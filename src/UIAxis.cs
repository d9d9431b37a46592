using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a chart axis, which displays a variable's value along a line.
	/// </summary>
	[Renvaren.UIElements.Design.FilterElementAttribute("Renvaren.UIElements.Design.FilterElement")] 
	public class UIAxis : IUISerializable, IDisposable	
	{
		internal int				m_axisPosition;
		/// <summary>
		/// Zero-level position used as the starting point when drawing at the zero level.
		/// </summary>
		internal int				m_axisPosition0;

		internal SizeHelper			m_sizes = SizeHelper.Empty;
		internal AxisGridHelper		m_axisGridHelper;

		private Transformation		m_lastTransformation = Transformation.Empty;
		private int					m_sign = 1; //for axis placement
		private string				m_labelFormat;
		/// <summary>
		/// Total range the current measurement unit was computed for; a mismatch marks the unit as
		/// stale.
		/// </summary>
		private ValueRange			m_measurementUsedTotalRange = ValueRange.NULL;

		internal double			m_measurementUnit;
		internal int			m_defaultRangeMax = 20;

		internal UIChart		m_chart;
		internal Transformation	m_transformation = Transformation.Empty;
		internal StripCollection m_strips;
		internal LevelCollection m_levels;

		internal Series			m_series;
		internal AxisInternalFlags m_defaultFlags = AxisInternalFlags.ShowCrossValue;
		/// <summary>
		/// −1 sizes the axis automatically, 0 hides it, and a positive value fixes the size and
		/// clips to it.
		/// </summary>
		private int				m_axisSize = -1;
		private int				m_padding;

		internal Pen			m_linePen = new Pen(Color.DarkGray);
		internal AxisDisplay	m_displayType = AxisDisplay.OnNearSide;

		protected DateTimeOptions m_dateTimeOptions;
		protected NumericOptions m_numericOptions;
		protected Tickmarks		m_tickmarks; 
		protected AxisLabels	m_labels	= null;
		protected AxisTitle		m_title		= null;
		protected Grids			m_grids		= null;
		internal AxisInternalFlags	m_flags;
		protected ValueRange	m_visibleRange;
		private UIChartScrollBar m_scroller;

		protected RangeMode		m_rangeMode;
		protected ValueRange	m_totalRange;
		private double	m_gridSpacing;
		internal int	m_pointSpacing;
		internal double m_actualGridSpacing;
		private double	m_tickmarkSpacing;

		//zoom factors
		private double	m_zoomStep = 0.1;
		/// <summary>
		/// −1 means not yet computed, or zoom-to-fit.
		/// </summary>
		private double	m_zoomFactor = -1;
		private double	m_minZoomOutFactor = 0.001;
		private double	m_maxZoomInFactor = 1000;

		//overhanging feature
		private double		m_autoRangeOverhang = 5.0;
		
		protected OverhangType m_overhangType = OverhangType.AlignedToGrid;

		private int		m_maxPointSpacing = 30;
		/// <summary>
		/// −1 means the cross line is not anchored by the mouse.
		/// </summary>
		internal int	m_crossMousePosition = -1;
		/// <summary>
		/// NaN means no explicit cross value.
		/// </summary>
		internal double m_crossValue = double.NaN;
		internal float	m_crossLineRelativePosition = 0.5f;

		internal UIAxis(UIChart chart, UIStyle style, bool bArgumentAxis, bool bSecondaryY)
		{
			m_chart = chart;

			m_labels = new AxisLabels(this);
			m_title = new AxisTitle(this, !bArgumentAxis);
			
			m_numericOptions = new NumericOptions();
			m_numericOptions.PropertyChanged += new Renvaren.UICharts.ChartPropertyChangedHandler(OnChartPropertyChangedEvent);
			m_dateTimeOptions = new DateTimeOptions(this);

			m_visibleRange = m_totalRange;
			m_flags |= AxisInternalFlags.ZoomToFit;

			if (bArgumentAxis)
			{//X axis settings
				m_sign = 1;
				m_defaultRangeMax = 20;
				m_pointSpacing = 15;

				m_tickmarks = new Tickmarks(this, 1);
				m_grids = new Grids(this, MarksDisplay.MajorOnly);
				m_overhangType = OverhangType.NoOverhang;
				m_rangeMode = RangeMode.AutoRange;

				m_defaultFlags =  AxisInternalFlags.EnableScrolling | AxisInternalFlags.EnableZooming 
					| AxisInternalFlags.IsArgumentAxis | AxisInternalFlags.IsHorizontal
					| AxisInternalFlags.ZoomToFit | AxisInternalFlags.ShowCrossValue;
			}
			else
			{//Y axis settings
				// Value axes use m_sign −1, so values grow upward from the bottom pixel.
				m_sign = -1;
				m_tickmarks = new Tickmarks(this, 4);

				// A secondary Y axis starts hidden, without grid lines and without scrolling.
				if (bSecondaryY)
				{
					m_defaultFlags = AxisInternalFlags.ZoomToFit 
						| AxisInternalFlags.IsSecondary;

					m_displayType = AxisDisplay.Hidden;
					m_grids = new Grids(this, MarksDisplay.Hidden);
				}
				else
				{
					m_defaultFlags = AxisInternalFlags.EnableScrolling | AxisInternalFlags.ZoomToFit 
						| AxisInternalFlags.ShowCrossValue;
					m_grids = new Grids(this, MarksDisplay.MajorOnly);
				}

				m_defaultRangeMax = 100;
				m_pointSpacing = 1;
				m_overhangType = OverhangType.AlignedToGrid;
				m_rangeMode = RangeMode.AutoRangeWithOverhang;
			}

			// The defaults become the live flags. The ShouldSerialize methods compare the two to
			// decide what is written.
			m_flags = m_defaultFlags;

			// Starts with 0..m_defaultRangeMax until data or a fixed range replaces it.
			m_totalRange = new ValueRange(0, m_defaultRangeMax);
		}

		/// <summary>
		/// Releases all resources used by the <see cref="UIAxis"/>.
		/// </summary>
		public virtual void Dispose()
		{
			// Handlers are removed before disposal, so disposed parts cannot call back into this
			// axis.
			if (m_numericOptions != null)
				m_numericOptions.PropertyChanged -= new Renvaren.UICharts.ChartPropertyChangedHandler(OnChartPropertyChangedEvent);
			if (m_linePen != null)
				m_linePen.Dispose();
			m_linePen = null;
			if (m_tickmarks != null)
				m_tickmarks.Dispose();
			m_tickmarks = null;

			if (m_labels != null)
				m_labels.Dispose();
			m_labels = null;
			m_title = null;

			if (m_grids != null)
				m_grids.Dispose();
			m_grids = null;

			if (m_levels != null)
				m_levels.Dispose();
			m_levels = null;

			if (m_strips != null)
				m_strips.Dispose();
			m_strips = null;

			if (m_scroller != null)
			{
				// The scroller exists only when the Scroller getter created it.
				m_scroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
				m_scroller.Dispose();
			}
			m_scroller = null;
		}

		internal SolidBrush DefaultForeBrush()
		{
			if (m_chart != null)
				return m_chart.ActualDrawObjects.ForeBrush;
			return m_defaultForeBrush;
		}

		/// <summary>
		/// Gets the title of the axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisTitle Title
		{
			get
			{
				return m_title;
			}
		}

		/// <summary>
		/// Resets the axis title to its initial state.
		/// </summary>
		public void ResetTitle()
		{
			m_title.Reset();
			m_chart.Invalidate();
		}

		internal void OnFontChanged()
		{
			m_labels.m_fontHeight = m_title.m_fontHeight = 0;
			OnPropertyChanged(PropertyChangedFlags.SizeChange, "Font");
		}

		internal void RefreshStartPosition(int startPixel)
		{
			// The scale is pixels per data value. It is negative on a value axis (m_sign −1), so
			// values grow upward from the bottom pixel. The offset puts the visible minimum at
			// startPixel: point spacing 15, zoom 1, unit 1, min 10 and start 50 give scale 15 and
			// offset 50 − 150 + 0.5 = −99.5.
			double actualScale = m_sign * ActualPointSpacing / m_measurementUnit;
			m_transformation.Set(startPixel - (int)(m_visibleRange.m_min * actualScale) + 0.5, actualScale, m_measurementUnit);
		}
		internal void SetTransformation(double visibleMin, int startPixel)
		{
			// Reads MeasurementUnit, which computes the unit when it is not yet known.
			double actualScale = m_sign * ActualPointSpacing / MeasurementUnit;
			m_transformation.Set(startPixel - (int)(visibleMin * actualScale) + 0.5, actualScale, m_measurementUnit);
		}
		internal void OnPreparePaintX(Graphics g)
		{
			int startPixel = (m_sign == 1) ? m_chart.ChartArea.X : m_chart.ChartArea.Width - 1;
			SetTransformation(m_visibleRange.m_min, startPixel);
			CalculateVisualization(g);

			// Sizes are computed against the crossing Y axis's visible range, which decides
			// whether an OnZeroLevel axis can stay at zero.
			m_sizes.Set(this, m_chart.AxisY.m_visibleRange);
			m_lastTransformation = m_transformation;
		}

		internal void OnPreparePaintY(Graphics g, int size)
		{
			// Unless the range is fixed, the total range is rebuilt from the data on every paint.
			if (m_rangeMode != RangeMode.FixedRange)
			{//update total range
				ValueRange range = ValueRange.NULL;
				// The length is set first because ValidateTotalRange reaches GetActualZoom through
				// the grid calculation, and GetActualZoom reads m_sizes.Length.
				m_sizes.Length = size - 1;

				if (m_series == null)
					m_series = m_chart.m_series.GetDataSeries((m_flags & AxisInternalFlags.IsSecondary) == 0);
				if (m_series != null)
				{
					range = m_chart.CalculateVisibleRange(m_series);

					// An empty or flat data range leaves the previous total range in place.
					if (range.Range > 0)
					{
						ValidateTotalRange(ref range);
						// A changed range drops the grid spacing and shows the whole new range.
						if (m_totalRange != range)
						{
							m_actualGridSpacing = 0;
							m_totalRange = m_visibleRange = range;
							m_measurementUsedTotalRange = m_totalRange;
							OnTotalRangeChanged(m_totalRange);
						}
					}
				}
			}

			// The value axis starts at the bottom pixel because m_sign is −1.
			int startPixel = (m_sign == 1) ? m_chart.ChartArea.Y : m_chart.ChartArea.Bottom - 1;
			RecalculateVisibleRange(size);
			SetTransformation(m_visibleRange.m_min, startPixel);
			CalculateVisualization(g);

			// Sizes are computed against the crossing X axis's visible range.
			m_sizes.Set(this, m_chart.AxisX.m_visibleRange);
			m_lastTransformation = m_transformation;
		}

		internal double EndVisibleMinValue
		{
			get
			{
				// Start value at which the last whole unit fitting in the pixel length shows the
				// total maximum. Example: 299 px, 15 px per unit, unit 1, max 100: 19 units fit,
				// so the start is 100 − 18 = 82.
				int visibleLenIndex = (int)(m_sizes.Length / ActualPointSpacing);
				double visibleLength = visibleLenIndex * m_measurementUnit;

				// An argument axis with a FixedValue overhang keeps that many units free at the
				// end: with overhang 5 the example gives 14 units and start 87.
				if (m_overhangType == OverhangType.FixedValue && m_autoRangeOverhang > 0 && IsArgumentAxis)
					visibleLength -= m_autoRangeOverhang * m_measurementUnit;
				return m_totalRange.m_max - (visibleLength - 1 * m_measurementUnit);
			}
		}
		/// <summary>
		/// Rebuilds the visible range from the pixel length, the zoom factor and the total range.
		/// The measurement unit is settled first because unit counts and ActualPointSpacing depend
		/// on it.
		/// </summary>
		internal void RecalculateVisibleRange(int chartSize)
		{
			ValueRange editedRange = m_visibleRange;
			bool bArgumentAxis = IsArgumentAxis;
			m_sizes.Length = chartSize - 1;

			// ZoomToFit discards any stored factor on every layout, so the whole total range is
			// shown.
			if ((m_flags & AxisInternalFlags.ZoomToFit) != 0)
				m_zoomFactor = -1;

			// The unit is recomputed when it is unknown or was computed for a different total
			// range.
			if (m_measurementUnit <= 0 || m_measurementUsedTotalRange != m_totalRange)
				CalculateMeasurementUnit();

			if (m_zoomFactor <= 0)
			{
				//new values - reset visible range
				editedRange = m_totalRange;
				m_zoomFactor = GetActualZoom(m_totalRange);
			}
			else
			{
				double visibleMin = m_visibleRange.m_min;
				double actualSize;
				bool bDraggingScroller = false;

				// Number of measurement units that fit in the pixel length.
				actualSize = m_sizes.Length/ActualPointSpacing;
				if ((m_flags & AxisInternalFlags.EnableScrolling) != 0)
				{//update visible range if user is dragging the axis scroller
					if (m_chart.MouseAction == MouseAction.Scrolling)
						bDraggingScroller = true;
					else if (m_chart.ElementContainer.MouseTarget == m_scroller)
					    bDraggingScroller = true;
				}
				// For non-numeric scales the count is truncated to whole units: 19.93 gives 19.
				if (ScaleType != ScaleType.Numeric)
				{
					ulong fullGridSpaces = (ulong)(actualSize * m_measurementUnit);
					fullGridSpaces /= (ulong)m_measurementUnit;
					actualSize = fullGridSpaces;
				}
				else
				{
					// A numeric count is rounded up unless the fraction is below 0.001: 19.2 gives
					// 20, while 19.0005 gives 19.
					actualSize = (uint)(actualSize + 0.999);
				}

				// While the scroller is being dragged, the start chosen by the user is kept
				// without clamping or alignment, so the view follows the thumb.
				if (bDraggingScroller)
				{
					double visibleMax = visibleMin + actualSize * m_measurementUnit;
					editedRange = new ValueRange(visibleMin, visibleMax);
				}
				else
				{
					if(visibleMin < m_totalRange.m_min)
						visibleMin = m_totalRange.m_min;
					// AutoScroll pins the argument axis to the end of the data unless the user is
					// scrolling.
					if (bArgumentAxis && m_chart.AutoScroll && m_chart.MouseAction != MouseAction.Scrolling)
					{

						editedRange = new ValueRange(EndVisibleMinValue, m_totalRange.m_max);
					}
					else
					{
						double visibleLength = actualSize * m_measurementUnit;
						double visibleMax = visibleMin + visibleLength;

						// A view running past the maximum is moved back to end on it. It first
						// moves to EndVisibleMinValue, then further back if it is still too long,
						// but never before the total minimum.
						if (visibleMax > m_totalRange.m_max)
						{
							visibleMin = EndVisibleMinValue;
							if (visibleMin + visibleLength > m_totalRange.m_max)
								visibleMin = m_totalRange.m_max - visibleLength;
							else
							if (visibleMin < m_totalRange.m_min)
								visibleMin = m_totalRange.m_min;
							editedRange = new ValueRange(visibleMin, m_totalRange.m_max);
						}
						else
						{
							editedRange = new ValueRange(visibleMin, visibleMax);
						}
					}
					editedRange.Validate(m_totalRange, m_measurementUnit);
				}
			}

			// Listeners and linked charts are told only when the range really changed.
			if (editedRange != m_visibleRange)
			{
				m_visibleRange = editedRange;
				OnVisibleRangeChanged(m_visibleRange);

				if (bArgumentAxis)
				{
					// Inside a panel, the panel distributes the arguments. A standalone chart
					// updates its argument list (only while it is empty), its table and itself.
					if (m_chart.ChartPanel != null)
						m_chart.ChartPanel.SetVisibleArguments(editedRange);
					else
					{
						if (m_chart.Arguments.IsEmpty)
							m_chart.Arguments.OnVisibleArgumentRangeChanged(editedRange);
						m_chart.Table.OnVisibleArgumentRangeChanged(editedRange);
						m_chart.OnVisibleArgumentRangeChanged();
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the grid spacing when the pixel spacing changed, rebuilds the grid helper, and
		/// keeps the scroller in step with the visible range.
		/// </summary>
		private void CalculateVisualization(Graphics g)
		{
			if (m_tickmarkSpacing != ActualPointSpacing)
				m_actualGridSpacing = CalculateActualGridSpacing(m_totalRange);

			m_axisGridHelper = new AxisGridHelper(g, this, m_sizes.Length);

			//adjust visible range
			if (m_visibleRange.Range > 0 && m_visibleRange.Range < m_totalRange.Range)
			{
				double measurementUnit = m_measurementUnit;
				int totalMinIndex = (int)(m_totalRange.m_min/measurementUnit);
				int visibleMinIndex = (int)(m_visibleRange.m_min/measurementUnit);
				int visibleMaxIndex = (int)(EndVisibleMinValue/measurementUnit);
				// Axes without IsHorizontal mirror the scroll position. OnScrollPositionChanged
				// undoes this with Maximum − pos, so the two must change together.
				if ((m_defaultFlags & AxisInternalFlags.IsHorizontal) == 0)
					visibleMinIndex = visibleMaxIndex - visibleMinIndex;
				// The Scroller getter creates the scroller on first use.
				Scroller.SetScrollPos(visibleMinIndex, totalMinIndex, visibleMaxIndex);
				m_sizes.ScrollerSize = (m_scroller.Visible) ? m_scroller.ScrollSize : 0;
			}
			else
			{
				// A fully visible range empties an existing scroller and gives it no space,
				// without creating one.
				if (m_scroller != null)
				{
					m_scroller.m_maximum = 0;
					m_scroller.SetScrollPos(0);
				}
				m_sizes.ScrollerSize = 0;
			}
		}
		/// <summary>
		/// Takes the range, scale, format and grid state of the given X axis, so this axis draws in
		/// step with it.
		/// </summary>
		internal void Copy(UIAxis primaryAxisX)
		{
			if (this == primaryAxisX) return;

			ValueRange oldRange = m_visibleRange;

			m_tickmarks.m_minorCount = primaryAxisX.m_tickmarks.m_minorCount;
			m_series = primaryAxisX.m_series;
			m_gridSpacing = primaryAxisX.m_gridSpacing;

			m_totalRange = primaryAxisX.TotalRange;
			m_measurementUnit = primaryAxisX.MeasurementUnit;
			m_measurementUsedTotalRange = primaryAxisX.m_measurementUsedTotalRange;
			m_actualGridSpacing = primaryAxisX.ActualGridSpacing;
			m_zoomFactor = primaryAxisX.m_zoomFactor;
			m_visibleRange = primaryAxisX.m_visibleRange;
			m_labelFormat = primaryAxisX.LabelFormat;

			m_axisGridHelper = primaryAxisX.m_axisGridHelper;

			// The SizeHelper copy keeps only Length; display type, offsets and scroller size start
			// out empty.
			m_sizes = new SizeHelper(ref primaryAxisX.m_sizes);
			m_transformation.Copy(primaryAxisX.m_transformation);

			// VisibleRangeChanged is raised only when the copied range differs.
			if (oldRange != m_visibleRange)
				OnVisibleRangeChanged(m_visibleRange);
		}

		protected internal string LabelFormat
		{
			get
			{
				// Precedence: explicit label format, then the cached format, then the series
				// estimate, then the date span of a string series, then the scale default.
				// ResetActualFormat clears the cache.
				string format = m_labels.StringFormat;
				if (format != null)
					return format;

				if (m_labelFormat != null)
					return m_labelFormat;
				
				// Grid spacing is computed first; the numeric grid calculation also sets
				// m_numericOptions.m_gridPrecision.
				if(m_actualGridSpacing <= 0)
					m_actualGridSpacing = CalculateActualGridSpacing(m_totalRange);
				ScaleType scaleType = this.ScaleType;

				if (m_series != null)
				{
					m_labelFormat = m_series.OnEstimateAxisLabelFormat(this);
					if (m_labelFormat != null)
						return m_labelFormat;

					// A string scale holding DateTime values takes its format from the span
					// between the first and last items.
					if (scaleType == ScaleType.String && m_series.Count > 0 
						&& m_series[0] is DateTime)
					{//do specific format for single label
						DateTime d1 = (DateTime)m_series[0];
						DateTime d2 = (DateTime)m_series[m_series.Count - 1];
						return m_labelFormat = Helper.CalculateDateTimeFormat((d2 - d1).TotalSeconds);
					}
				}

				if (scaleType == ScaleType.Numeric)
					m_labelFormat = m_numericOptions.CalculateFormat();
				else if(scaleType == ScaleType.DateTime)
					m_labelFormat = Helper.CalculateDateTimeFormat(TotalRange.Range);
				else
					m_labelFormat = "0";
				return m_labelFormat;
			}
		}

		internal double CalculateActualGridSpacing(ValueRange tRange)
		{
			ScaleType scaleType = this.ScaleType;
			double gridSpacing;

			double zoomFactor = GetActualZoom(tRange);
			// Records the pixel spacing this grid was computed for; CalculateVisualization and
			// SetZoom compare against it.
			m_tickmarkSpacing  = zoomFactor * m_pointSpacing;

			if (scaleType == ScaleType.Numeric)
				gridSpacing = CalculateNumericGridSpacing();
			else
			if (scaleType == ScaleType.DateTime)
				gridSpacing = CalculateDateTimeGridSpacing();
			else
			{
				// Categorical scale: an explicit spacing wins. Otherwise grid lines fall on
				// multiples of the minor count, about 50 px apart. At 5 px per unit with minor
				// count 4: 10 units, giving 8. At 15 px: 3 units, which gives 0, so the spacing
				// falls back to 4.
				gridSpacing = m_gridSpacing;
				if (gridSpacing <= 0)
				{
					if (m_tickmarks.m_minorCount <= 1)
						gridSpacing = 1;
					else
					{
						//find number of unit between grid lines to make approximately 50px spacing
						int unitNum = (int)(50.5/m_tickmarkSpacing);
						unitNum = unitNum/m_tickmarks.m_minorCount;
						gridSpacing = unitNum*m_tickmarks.m_minorCount;
						if (gridSpacing <= 0)
							gridSpacing = m_tickmarks.m_minorCount;
					}
				}
			}
			
			// The cached format is dropped only when the spacing really changed.
			if (gridSpacing != m_actualGridSpacing)
			{
				m_actualGridSpacing = gridSpacing;
				ResetActualFormat();
			}
			return gridSpacing;
		}

		internal void OnLayoutResumed()
		{
			// A zero grid spacing is recomputed on next use.
			m_actualGridSpacing = 0;
			ResetActualFormat();
		}

		internal bool IsUsed
		{
			get
			{
				if (m_series != null)
					return true;
				if (m_sizes.DisplayType != AxisDisplay.Hidden)
					return true;
				return m_labels.DisplayType != AxisLabelDisplay.Invisible;
			}
		}

		private static SolidBrush		m_defaultForeBrush = new SolidBrush(Color.Black);
		/// <summary>
		/// Parallel tables of equal length, searched by index, ascending. An entry of
		/// m_dateTimeMinors divides the matching entry here into the minor tick count, e.g. 3600 /
		/// 240 = 15.
		/// </summary>
		private static readonly uint[] m_dateTimeUnits = new uint[] { 900, 3600, 14400, 21600, 86400, 604800, 2628000, 7889400, 31557600 };
		private static readonly int[] m_dateTimeMinors = {60, 240, 3600, 3600, 21600, 86400, 604800, 2628000, 2628000};

		#region Draw functions

		private void DrawHAxisNear(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			#region Prepare local variables

			Graphics g = e.Graphics;
			float axisThickness = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int xLeft = chartArea.X;
			int xRight = chartArea.Right - 1;
			int position = m_axisPosition;
			int drawSize = m_sizes.Size;
			if (chartBorder > 0)
				chartBorder--;

			#endregion

			#region Draw Scroller

			// The scroller sits directly against the chart area; labels and title go beyond it.
			if (m_sizes.ScrollerSize > 0) 
			{
				int width = chartArea.Width + 2 * chartBorder;
				int x = chartArea.X - parentRect.X - chartBorder;

				m_scroller.Bounds = new Rectangle(x, position - parentRect.Y, width, m_sizes.ScrollerSize);
				position += m_sizes.ScrollerSize;
				drawSize -= m_sizes.ScrollerSize;
				m_scroller.DrawElement(e, parentRect.Location, new Size(width, m_sizes.ScrollerSize));
			}

			#endregion

			if (m_sizes.DisplayType != AxisDisplay.Hidden)
			{
				#region Determine what to draw and prepare clip area

				UIClip clip = UIClip.Empty;
				UIClip oldClip = e.Clip;

				#endregion

				int tickMarksX0 = xLeft - 1;
				int tickMarksX1 = xRight;
				int tickmarkHeight = 0;

				int padding = (m_sizes.DisplayType == AxisDisplay.OnZeroLevel) ? 0 :m_padding;

				#region Draw tickmarks

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					// With a scroller and marks that are not Outside, the marks are drawn on the
					// chart edge, inside the scroller, and no axis line is drawn.
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Outside)
					{
						m_axisPosition = chartArea.Bottom - 1 + (int)((axisThickness + 1) / 2);
						m_tickmarks.DrawHMarks(g, m_axisPosition, tickMarksX0, tickMarksX1, axisThickness);
						position += padding;
						m_axisPosition = position;							
					}
					else
					{
						int toChart = 0;
						position += padding;

						if (axisThickness > 0)
						{
							toChart = (int)(axisThickness / 2);
							position += toChart;
							g.DrawLine(m_linePen, tickMarksX0, position, tickMarksX1, position);
						}
						tickmarkHeight = m_tickmarks.DrawHMarks(g, m_axisPosition = position, tickMarksX0, tickMarksX1, axisThickness);
						// Inside marks need no room on the label side; Cross marks need half.
						if (m_tickmarks.m_type == MarksType.Inside)
						{
							tickmarkHeight = 0;
						}
						else if (m_tickmarks.m_type == MarksType.Cross)
						{
							tickmarkHeight /= 2;
						}
						position += toChart;
					}
				}
				else
				{
					position += padding;;
					m_axisPosition = position;
				}

				#endregion

				drawSize -= padding;
				// Only a set AxisSize clips labels and title to that size.
				if (m_axisSize >= 0)
				{
					clip = new UIClip(new Rectangle(parentRect.X, m_axisPosition, parentRect.Width, drawSize));
					e.SetClip(clip);
				}

				position = m_axisGridHelper.DrawHorizontalAxisLabels(g, position, chartArea.Top, 
					chartArea.Bottom - 1 + m_sizes.ScrollerSize, tickMarksX0, tickMarksX1, 
					Math.Max(tickmarkHeight, chartBorder));
				position += m_axisGridHelper.m_labelSize;

				if (!String.IsNullOrEmpty(m_title.Text))
				{
					Rectangle displayRect = new Rectangle(xLeft, position + m_title.m_spacing, xRight - xLeft, m_title.Size.Height); ;
					m_title.Draw(g, displayRect, true);
				}

				// The previous clip is restored and the temporary region is released.
				if (clip.Region != null)
				{//restore old clip
					e.SetClip(oldClip);
					clip.Region.Dispose();
				}
			}
		}

		private void DrawHAxisFar(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			#region Prepare local variables

			Graphics g = e.Graphics;
			float axisThickness = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int xLeft = chartArea.X;
			int xRight = chartArea.Right - 1;
			int position = m_axisPosition;
			int drawSize = m_sizes.Size;
			if (chartBorder > 0)
				chartBorder--;

			#endregion

			#region Draw Scroller

			if (m_sizes.ScrollerSize > 0) 
			{
				int width = chartArea.Width + 2 * chartBorder;
				int x = chartArea.X - parentRect.X - chartBorder;

				m_scroller.Bounds = new Rectangle(x, chartArea.Y - parentRect.Y - m_sizes.ScrollerSize, width, m_sizes.ScrollerSize);
				position -= m_sizes.ScrollerSize;
				drawSize -= m_sizes.ScrollerSize;
				m_scroller.DrawElement(e, parentRect.Location, new Size(width, m_sizes.ScrollerSize));
			}

			#endregion

			if (m_sizes.DisplayType != AxisDisplay.Hidden)
			{
				#region Determine what to draw and prepare clip area

				UIClip clip = UIClip.Empty;
				UIClip oldClip = e.Clip;

				#endregion

				int tickMarksX0 = xLeft - 1;
				int tickMarksX1 = xRight;
				int tickmarkHeight = 0;
				int padding = (m_sizes.DisplayType == AxisDisplay.OnZeroLevel) ? 0 :m_padding;
			
				#region Draw tickmarks
				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Outside)
					{
						m_axisPosition = chartArea.Top - (int)(axisThickness / 2);
						m_tickmarks.DrawHMarks(g, m_axisPosition, tickMarksX0, tickMarksX1, axisThickness);
						position -= padding;
						m_axisPosition = position;
					}
					else
					{
						int toChart = 0;
						position -= padding;
						if (axisThickness > 0)
						{
							toChart = (int)(axisThickness / 2);
							position -= toChart;
							g.DrawLine(m_linePen, tickMarksX0, position, tickMarksX1, position);
						}
						tickmarkHeight = m_tickmarks.DrawHMarks(g, m_axisPosition = position, tickMarksX0, tickMarksX1, axisThickness);
						if (m_tickmarks.m_type == MarksType.Inside)
						{
							tickmarkHeight = 0;
						}
						else if (m_tickmarks.m_type == MarksType.Cross)
							tickmarkHeight /= 2;
						position -= toChart;
					}
				}
				else
				{
					position -= padding;
					m_axisPosition = position;
				}

				#endregion

				drawSize -= padding;
				if (m_axisSize >= 0)
				{
					clip = new UIClip(new Rectangle(xLeft, position - drawSize, m_sizes.Length, drawSize));
					e.SetClip(clip);
				}

				position = m_axisGridHelper.DrawHorizontalAxisLabels(g, position, chartArea.Top, 
					chartArea.Bottom - 1 + m_sizes.ScrollerSize, tickMarksX0, tickMarksX1, 
					Math.Max(tickmarkHeight, chartBorder));

				if (!String.IsNullOrEmpty(m_title.Text))
				{
					Rectangle displayRect = new Rectangle(xLeft, position - m_title.m_spacing, xRight - xLeft, 0);
					m_title.Draw(g, displayRect, false);
				}

				if (clip.Region != null)
				{//restore old clip
					e.SetClip(oldClip);
					clip.Region.Dispose();
				}
			}
		}

		internal void DrawHAxis(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			// m_axisPosition0 is the start for the zero level. The near and far sides replace it
			// with the chart area edge.
			m_axisPosition = m_axisPosition0;
			if (m_sizes.DisplayType == AxisDisplay.OnFartherSide)
			{
				m_axisPosition = chartArea.Y;
				DrawHAxisFar(e, parentRect, chartArea);
			}
			else if (m_sizes.DisplayType == AxisDisplay.OnNearSide)
			{
				m_axisPosition = chartArea.Bottom - 1;
				DrawHAxisNear(e, parentRect, chartArea);
			}
			else
			{
				// At the zero level the axis is drawn below the line when the room to the chart
				// bottom exceeds its size, otherwise above.
				m_axisPosition -= (int)(m_linePen.Width / 2);
				if (chartArea.Bottom - m_axisPosition > m_sizes.Size)
					DrawHAxisNear(e, parentRect, chartArea);
				else
					DrawHAxisFar(e, parentRect, chartArea);
			}
		}

		private void DrawVAxisNear(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			#region Prepare local variables

			float axisThickness = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int yTop = chartArea.Y;
			int yBottom = chartArea.Bottom - 1;
			int position = m_axisPosition;
			int drawSize = m_sizes.Size;
			if (chartBorder > 0)
				chartBorder--;

			#endregion

			#region Draw Scroller

			if (m_sizes.ScrollerSize > 0) 
			{
				int height = chartArea.Height + 2 * chartBorder;
				int y = yTop - parentRect.Y - chartBorder;

				m_scroller.Bounds = new Rectangle(chartArea.X - parentRect.X - m_sizes.ScrollerSize, y, m_sizes.ScrollerSize, height);
				position -= m_sizes.ScrollerSize;
				drawSize -= m_sizes.ScrollerSize;
				m_scroller.DrawElement(e, parentRect.Location, new Size(m_sizes.ScrollerSize, height));
			}

			#endregion

			if (m_sizes.DisplayType != AxisDisplay.Hidden)
			{
				#region Determine what to draw and prepare clip area

				Graphics g = e.Graphics;
				UIClip clip = UIClip.Empty;
				UIClip oldClip = e.Clip;

				#endregion

				int tickMarkY0 = yTop;
				int tickMarkY1 = yBottom;
				int tickmarkWidth = 0;
				int padding = (m_sizes.DisplayType == AxisDisplay.OnZeroLevel) ? 0 :m_padding;

				#region Draw tickmarks

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Outside)
					{
						m_axisPosition = chartArea.X - (int)(axisThickness / 2);
						m_tickmarks.DrawVMarks(g, m_axisPosition, tickMarkY0, tickMarkY1, axisThickness);
						position -= padding;
						m_axisPosition = position;
					}
					else
					{
						position -= padding;

						if (axisThickness > 0)
						{
							position -= (int)((axisThickness - 1) / 2);
							g.DrawLine(m_linePen, position, tickMarkY0, position, tickMarkY1);
						}
						tickmarkWidth = m_tickmarks.DrawVMarks(g, m_axisPosition = position, tickMarkY0, tickMarkY1, axisThickness);
						if (m_tickmarks.m_type == MarksType.Inside)
							tickmarkWidth = 0;
						else if (m_tickmarks.m_type == MarksType.Cross)
							tickmarkWidth /= 2;
					}
				}
				else
				{
					position -= padding;
					m_axisPosition = position;
				}

				#endregion

				drawSize -= padding;
				if (m_axisSize >= 0)
				{
					clip = new UIClip(new Rectangle(position - drawSize, parentRect.Top, drawSize, parentRect.Height));
					e.SetClip(clip);
				}


				position = m_axisGridHelper.DrawVerticalAxisLabels(g, position, chartArea.Left, chartArea.Right,
					tickMarkY0, tickMarkY1, Math.Max(tickmarkWidth, chartBorder) + m_sizes.ScrollerSize,
					StringAlignment.Far); 

				if (!String.IsNullOrEmpty(m_title.Text))
				{
					int width = m_title.Size.Width;
					Rectangle displayRect = new Rectangle(position - width, yTop, width, m_sizes.Length);
					m_title.Draw(g, displayRect, true);
				}

				if (clip.Region != null)
				{//restore old clip
					e.SetClip(oldClip);
					clip.Region.Dispose();
				}
			}
		}

		private void DrawVAxisFar(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			#region Prepare local variables

			float axisThickness = m_linePen.Width;
			int chartBorder = m_chart.ChartBorder;
			int yTop = chartArea.Y;
			int yBottom = chartArea.Bottom - 1;
			int position = m_axisPosition;
			int drawSize = m_sizes.Size;
			if (chartBorder > 0)
				chartBorder--;

			#endregion

			#region Draw Scroller

			if (m_sizes.ScrollerSize > 0) 
			{
				int height = chartArea.Height + 2 * chartBorder;
				int y = yTop - parentRect.Y - chartBorder;

				m_scroller.Bounds = new Rectangle(chartArea.Right - parentRect.X, y, m_sizes.ScrollerSize, height);
				position += m_sizes.ScrollerSize;
				drawSize -= m_sizes.ScrollerSize;
				m_scroller.DrawElement(e, parentRect.Location, new Size(m_sizes.ScrollerSize, height));
			}

			#endregion

			if (m_sizes.DisplayType != AxisDisplay.Hidden)
			{
				#region Determine what to draw and prepare clip area

				Graphics g = e.Graphics;
				UIClip clip = UIClip.Empty;
				UIClip oldClip = e.Clip;

				#endregion

				int tickMarkY0 = yTop;
				int tickMarkY1 = yBottom;
				int tickmarkWidth = 0;
				int padding = (m_sizes.DisplayType == AxisDisplay.OnZeroLevel) ? 0 :m_padding;

				#region Draw tickmarks

				if (m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					if (m_sizes.ScrollerSize > 0 && m_tickmarks.m_type != MarksType.Outside)
					{
						m_axisPosition = chartArea.Right - 1 + (int)(axisThickness / 2);
						m_tickmarks.DrawVMarks(g, m_axisPosition, tickMarkY0, tickMarkY1, axisThickness);
						position += padding;
						m_axisPosition = position;
					}
					else
					{
						position += padding;
						if (axisThickness > 0)
						{
							position += (int)(axisThickness / 2);
							g.DrawLine(m_linePen, position, tickMarkY0, position, tickMarkY1);
						}
						tickmarkWidth = m_tickmarks.DrawVMarks(g, m_axisPosition = position, tickMarkY0, tickMarkY1, axisThickness);
						if (m_tickmarks.m_type == MarksType.Inside)
							tickmarkWidth = 0;
						else if (m_tickmarks.m_type == MarksType.Cross)
							tickmarkWidth /= 2;
					}
				}
				else
				{
					position += padding;
					m_axisPosition = position;
				}

				#endregion

				drawSize -= padding;
				if (m_axisSize >= 0)
				{
					clip = new UIClip(new Rectangle(position, parentRect.Top, drawSize, parentRect.Height));
					e.SetClip(clip);
				}

				position = m_axisGridHelper.DrawVerticalAxisLabels(g, position, chartArea.Left, chartArea.Right,
					tickMarkY0, tickMarkY1, m_sizes.ScrollerSize + Math.Max(tickmarkWidth, chartBorder), StringAlignment.Near); 

				if (!String.IsNullOrEmpty(m_title.Text))
				{
					Rectangle displayRect = new Rectangle(position + m_axisGridHelper.m_labelSize, yTop, m_title.Size.Width, m_sizes.Length);
					m_title.Draw(g, displayRect, false);
				}

				if (clip.Region != null)
				{//restore old clip
					e.SetClip(oldClip);
					clip.Region.Dispose();
				}
			}
		}

		internal void DrawVAxis(UIPaintEventArgs e, Rectangle parentRect, Rectangle chartArea)
		{
			m_axisPosition = m_axisPosition0;
			if (m_sizes.DisplayType == AxisDisplay.OnFartherSide)
			{
				m_axisPosition = chartArea.Right - 1;
				DrawVAxisFar(e, parentRect, chartArea);
			}
			else if (m_sizes.DisplayType == AxisDisplay.OnNearSide)
			{
				m_axisPosition = chartArea.Left;
				DrawVAxisNear(e, parentRect, chartArea);
			}
			else
			{
				// At the zero level the axis is drawn left of the line when the room to the
				// chart's left edge exceeds its size, otherwise to the right.
				m_axisPosition += (int)(m_linePen.Width / 2);
				if (m_axisPosition - chartArea.Left > m_sizes.Size)
					DrawVAxisNear(e, parentRect, chartArea);
				else
					DrawVAxisFar(e, parentRect, chartArea);
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets an object representing the scaling factors for converting the data point values into pixel coordinates on the chart surface.
		/// </summary>
		public Transformation Transformation
		{
			get 
			{
				return m_transformation;
			}
		}

		/// <summary>
		/// Converts a value to its associated pixel position on an axis.
		/// </summary>
		[Obsolete("Function is obsoleted, please use property Transformation instead.")]			
		public int ValueToPixelPosition(double x)
		{
			return m_transformation.ToPixelPosition(x);
		}

		/// <summary>
		/// Converts a pixel position to its associated value on an axis.
		/// </summary>
		[Obsolete("Function is obsoleted, please use property Transformation instead.")]			
		public double PixelPositionToValue(int pixel)
		{
			return m_transformation.FromPixelPosition(pixel);
		}

		/// <summary>
		/// Gets the value that the x-axis scale can display in one pixel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double Scale
		{
			get 
			{
				return ActualPointSpacing/m_measurementUnit;
			}
		}

		/// <summary>
		/// Gets the value that the x-axis scale can display in one pixel, adjusted for the actual zoom percentage.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double ActualPointSpacing
		{
			get 
			{
				return m_zoomFactor * m_pointSpacing;
			}
		}

		#endregion

		#region Axis properties

		/// <summary>
		/// Gets or sets manually the visible range of the axis.
		/// </summary>
		/// <remarks>
		/// It is recommended to set the minimum and maximum values to discontinuous-value boundaries. Even so, the library function decides whether its value must be changed due to chart aspect ration and zoom factor.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ValueRange VisibleRange
		{
			get
			{
				return m_visibleRange;
			}

			set
			{
				if (value != m_visibleRange)
				{
					m_visibleRange = value;
					// Only a range with real width switches ZoomToFit off. A collapsed range
					// carries just a start.
					if(m_visibleRange.m_min < m_visibleRange.m_max)
						m_flags &= ~AxisInternalFlags.ZoomToFit;
					m_chart.Invalidate();
				}
			}
		}

		private bool ShouldSerializeVisibleRange()
		{
			return !ZoomToFit;
		}

		protected virtual UIChartScrollBar OnCreateScroller()
		{
			return new UIChartScrollBar(this);
		}

		/// <summary>
		/// Gets the axis scroller.
		/// </summary>
		/// <remarks>
		/// You can call this method, for example, to manipulate the scroller appearance. You can also change the scroller's LargeChange and SmallChange properties.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]       
		[Renvaren.UIElements.Design.FilterElementAttribute("Renvaren.UIElements.Design.FilterUIChartScrollBar")]
		public UIChartScrollBar Scroller
		{
			get
			{
				if (m_scroller == null)
				{
					m_scroller = OnCreateScroller();
					m_scroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
				    m_scroller.RegisterAsTemplate(m_chart);
				}

				return m_scroller;
			}
		}

		private bool ShouldSerializeScroller()
		{
			return m_scroller != null;
		}

		internal UIBaseScroller ProcessScrollerMouseDown(UIMouseEventArgs e)
		{
			if (m_scroller == null)
				return null;

			if (ScrollerIsVisible)
			{
				//get mouse event
				if (m_scroller.Bounds.Contains(e.MouseDownLocation) && m_scroller.IsHitTestVisible && m_scroller.DoMouseHandle(e))
					return m_scroller;
			}

			return null;
		}

		/// <summary>
		/// Gets a Boolean value indicating whether the <see cref="UIChartScrollBar">Scroller</see> is visible or not.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ScrollerIsVisible
		{
			get
			{
				// Visible only when a scroller exists, has space and is shown.
				return m_scroller != null && m_sizes.ScrollerSize > 0 && m_scroller.Visible;
			}
		}

		/// <summary>
		/// Gets the total size of the X-axis in pixels.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int RangeInPixels
		{
			get 
			{
				double measurementUnit = MeasurementUnit;
				// Units in the total range, rounded, times pixels per unit: range 20, unit 1, 15
				// px give (0.5 + 20) × 15 = 307.
				return (int)((0.5 + m_totalRange.Range/measurementUnit)*(m_zoomFactor * m_pointSpacing));
			}
		}

		/// <summary>
		/// Gets the total size of the x-axis in data points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int RangeInPoints
		{
			get
			{
				double measurementUnit = MeasurementUnit;
				return (int)(0.5 + m_totalRange.Range/measurementUnit);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal int ScrollPosition
		{
			get
			{
				// Index of the first visible unit, rounded.
				return (int)(m_visibleRange.m_min/m_measurementUnit + 0.5);
			}
			set
			{
				if (ScrollPosition != value)
				{
					// The start is clamped to the total range and set as a collapsed range, which
					// keeps ZoomToFit and lets layout recompute the end.
					double position = m_measurementUnit * value;
					if(position < m_totalRange.m_min)
						position = m_totalRange.m_min;
					if(position > m_totalRange.m_max)
						position = m_totalRange.m_max;
					VisibleRange = new ValueRange(position,position);
				}
			}
		}

		/// <summary>
		/// Gets or sets a Boolean value that defines whether the axis scrolling is enabled or not.
		/// </summary>
		/// <seealso cref="ZoomToFit">See also the ZoomToFit property</seealso>
		[XmlAttribute]
		public bool EnableScrolling
		{
			get
			{
				return (m_flags & AxisInternalFlags.EnableScrolling) == AxisInternalFlags.EnableScrolling;
			}
			set
			{
				if (SetFlag(AxisInternalFlags.EnableScrolling, value))
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "EnableScrolling");
			}
		}

		private bool ShouldSerializeEnableScrolling()
		{
			return ((uint)m_defaultFlags & (uint)AxisInternalFlags.EnableScrolling) != ((uint)m_flags & (uint)AxisInternalFlags.EnableScrolling);
		}

		/// <summary>
		/// Gets or sets a Boolean value that defines whether zooming is enabled or not.
		/// </summary>
		/// <seealso cref="ZoomToFit">See also the ZoomToFit property</seealso>
		[XmlAttribute]
		public bool EnableZooming
		{
			get
			{
				return (m_flags & AxisInternalFlags.EnableZooming) == AxisInternalFlags.EnableZooming;
			}
			set
			{
				if (SetFlag(AxisInternalFlags.EnableZooming, value))
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "EnableZooming");
			}
		}

		private bool ShouldSerializeEnableZooming()
		{
			return ((uint)m_defaultFlags & (uint)AxisInternalFlags.EnableZooming) != ((uint)m_flags & (uint)AxisInternalFlags.EnableZooming);
		}

		/// <summary>
		/// Gets the actual zoom factor for the axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double ActualZoom
		{
			get
			{
				return GetActualZoom(m_totalRange);
			}
		}

		/// <summary>
		/// Gets or sets the zoom factor for the axis.
		/// </summary>
		[XmlAttribute]
		public double ZoomFactor
		{
			get 
			{
				return m_zoomFactor;
			}

			set
			{
				// A negative value switches ZoomToFit on. Zero is not negative, so it clears
				// ZoomToFit, but SetZoom then treats a factor of zero or less like zoom-to-fit.
				if(value < 0 )
				{
					if (!ZoomToFit)
					{
						m_flags |= AxisInternalFlags.ZoomToFit;
						SetZoom(-1);
					}
				}
				else
				if (value != m_zoomFactor || ZoomToFit)
				{
					m_flags &= ~AxisInternalFlags.ZoomToFit;
					SetZoom(value);
				}
			}
		}

		private bool ShouldSerializeZoomFactor()
		{
			// This check also repairs the flag: a negative factor forces ZoomToFit on, so the
			// factor is not written.
			if (m_zoomFactor < 0)
				m_flags |= AxisInternalFlags.ZoomToFit;
			return (m_flags & AxisInternalFlags.ZoomToFit) == 0;
		}

		/// <summary>
		/// Gets or sets the increment by which to change the zoom factor when the <see cref="ZoomInGesture"/> or <see cref="ZoomOutGesture"/> gesture takes place.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(0.1)]
		public double ZoomStep
		{
			get 
			{
				return m_zoomStep;
			}
			set
			{
				if (m_zoomStep != value)
				{
					m_zoomStep = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ZoomStep");
				}
			}
		}

		/// <summary>
		/// Gets or sets the zoom limit that determines how far out the chart can zoom, when zooming out.
		/// </summary>
		/// <remarks>
		/// Zooming out stops when the zoom limit is reached or when all points on an axis are visible.
		/// </remarks>
		[XmlAttribute]
		[DefaultValue(0.001)]
		public double MinZoomOutFactor
		{
			get
			{
				return m_minZoomOutFactor;
			}
			set
			{
				if (m_minZoomOutFactor != value)
				{
					m_minZoomOutFactor = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "MinZoomOutFactor");
				}
			}
		}

		/// <summary>
		/// Gets or sets the zoom limit that determines how far in the chart can zoom, when zooming in.
		/// </summary>
		/// <remarks>Zooming in stops when the zoom limit is reached or when nine data points are visible, whichever is reached first.</remarks>
		[XmlAttribute]
		[DefaultValue(1000)]
		public double MaxZoomInFactor
		{
			get
			{
				return m_maxZoomInFactor;
			}
			set
			{
				if (m_maxZoomInFactor != value)
				{
					m_maxZoomInFactor = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "MaxZoomInFactor");
				}
			}
		}


		/// <summary>
		/// Zooms in the chart view on the next visible range greater than the current one.
		/// </summary>
		public void ZoomIn()
		{
			// The factor grows by ZoomStep and is capped at MaxZoomInFactor.
			double newZoomFactor = m_zoomFactor * (1 + m_zoomStep);
			if (newZoomFactor > m_maxZoomInFactor)//limit max zoom
				newZoomFactor = m_maxZoomInFactor;

			//adjust the new value to be star-wise aligned to point spacing
			int maxPointSpacing = (int)(newZoomFactor * m_pointSpacing + 0.5);
			// Snapping to whole pixels applies only above 1 px. At point spacing 1 and factor 1.1
			// the rounded spacing is 1, so 1.1 is kept unsnapped.
			if (maxPointSpacing > 1)
			{
				newZoomFactor = maxPointSpacing/(double)m_pointSpacing;
				// If rounding lands back on the current factor, one more pixel forces a visible
				// change. With point spacing 2 and factor 1: 2.2 rounds to 2, which is unchanged,
				// so 3 px is used, giving factor 1.5.
				if (m_zoomFactor == newZoomFactor)
				{
					maxPointSpacing++;
					newZoomFactor = maxPointSpacing/(double)m_pointSpacing;
				}
				if (newZoomFactor > m_maxZoomInFactor)//limit max zoom
					newZoomFactor = m_maxZoomInFactor;
			}
			m_flags &= ~AxisInternalFlags.ZoomToFit;
			SetZoom(newZoomFactor);
		}

		/// <summary>
		/// Zooms out the chart view on the next visible range lower than the current one.
		/// </summary>
		public void ZoomOut()
		{
			double newZoomFactor = m_zoomFactor * (1 - m_zoomStep);
			double zoomToFit = CalculateZoomToFit();
			if (newZoomFactor < m_minZoomOutFactor)//limit min zoom
				newZoomFactor = m_minZoomOutFactor;

			// Factors are compared at a precision of 1/1000. At or below the fitted factor,
			// zooming out continues in linear steps of a tenth of the fitted factor. A step that
			// would cross from above to below the fit becomes -1, which SetZoom turns into
			// zoom-to-fit.
			if ((int)(m_zoomFactor * 1000) <= (int)(zoomToFit * 1000))
			{
				newZoomFactor = m_zoomFactor - zoomToFit/10;
				if (newZoomFactor < m_minZoomOutFactor)//limit min zoom
					newZoomFactor = m_minZoomOutFactor;
				m_flags &= ~AxisInternalFlags.ZoomToFit;
			}
			else if (newZoomFactor < zoomToFit)
			{
				newZoomFactor = -1;
			}
			else
			{
				//adjust the new value to be star-wise aligned to point spacing
				int maxPointSpacing = (int)(newZoomFactor * m_pointSpacing + 0.5);
				if (maxPointSpacing > 1)
				{
					newZoomFactor = maxPointSpacing/(double)m_pointSpacing;
					// If rounding lands back on the current factor, one pixel less forces a
					// visible change.
					if (m_zoomFactor == newZoomFactor)
					{
						maxPointSpacing--;
                        newZoomFactor = maxPointSpacing / (double)m_pointSpacing;
					}
				}
				if (newZoomFactor < m_minZoomOutFactor)//limit min zoom
				{
					newZoomFactor = m_minZoomOutFactor;
				}
				m_flags &= ~AxisInternalFlags.ZoomToFit;
			}
			
			SetZoom(newZoomFactor);
		}

		/// <summary>
		/// Gets or sets a Boolean value that determines whether the axis zooms to fit itself.
		/// </summary>
		[XmlAttribute]
		public bool ZoomToFit
		{
			get
			{
				return (m_flags & AxisInternalFlags.ZoomToFit) == AxisInternalFlags.ZoomToFit;
			}
			set
			{
				if (SetFlag(AxisInternalFlags.ZoomToFit, value))
				{
					// Switching ZoomToFit off starts again from factor 1.
					if(value)
						SetZoom(-1);
					else
						SetZoom(1);
				}
			}
		}

		private bool ShouldSerializeZoomToFit()
		{
			return !ZoomToFit;
		}

		/// <summary>
		/// Gets the <see cref="AxisLabels">AxisLabels</see> that present the labels along the axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AxisLabels Labels
		{
			get
			{
				return m_labels;
			}
		}
		/// <summary>
		/// Resets the chart's <see cref="AxisLabels">AxisLabels</see> class to its initial state.
		/// </summary>
		/// <remarks>This method destroys and then recreates a <see cref="AxisLabels">AxisLabels</see> object.</remarks>
		public void ResetLabels()
		{
			m_labels.Dispose();
			m_labels = new AxisLabels(this);
			m_chart.Invalidate();
		}

		/// <summary>
		/// Gets the <see cref="Tickmarks"/> associated with the axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Tickmarks Tickmarks
		{
			get
			{
				return m_tickmarks;
			}
		}
		/// <summary>
		/// Resets the chart's <see cref="Tickmarks"/> class to its initial state.
		/// </summary>
		/// <remarks>
		/// This method destroys and then recreates a <see cref="Tickmarks"/> object. 
		/// </remarks>
		public void ResetTickmarks()
		{
			int defaultTicklength = m_tickmarks.m_defaultLength;
			m_tickmarks.Dispose();
			m_tickmarks = new Tickmarks(this, defaultTicklength);
			m_chart.Invalidate();
		}

		/// <summary>
		/// Gets the <see cref="Grids">Grids</see> that represent vertical grid lines for an x-axis or horizontal grid lines for a y-axis or secondary y axis. 
		/// </summary>
		/// <remarks>You can use this class to accomplish tasks such as: <ul><li>Displaying major and minor grid lines</li>
		/// <li>Setting their styles (color, width)</li><li>Specifying whether to display grid lines</li></ul></remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Grids Grids
		{
			get
			{
				return m_grids;
			}
		}
		/// <summary>
		/// Resets the chart's <see cref="Grids">Grids</see> class to its initial state.
		/// </summary>
		/// <remarks>This method destroys and then recreates a <see cref="Grids">Grids</see> object.</remarks>
		public void ResetGrids()
		{
			MarksDisplay displayType = m_grids.m_defaultDisplayType;
			m_grids.Dispose();
			m_grids = new Grids(this, displayType);
			m_chart.Invalidate();
		}

		/// <summary>
		/// Gets the collection of levels that exists for this axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LevelCollection Levels
		{
			get
			{
				if (m_levels == null)
					m_levels = new LevelCollection(this);
				return m_levels;
			}
		}

		/// <summary>
		/// Resets the chart's <see cref="Levels">Levels</see> class to its initial state.
		/// </summary>
		/// <remarks>This method destroys and then recreates a <see cref="Levels">Levels</see> object.
		/// </remarks>
		public void ResetLevels()
		{
			if (m_levels != null)
			{
				m_levels.Dispose();
				m_levels = null;
				if (m_chart != null)
					m_chart.Invalidate();
			}
		}

		/// <summary>
		/// Gets the collection of strips that exists for this axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StripCollection Strips
		{
			get
			{
				if (m_strips == null)
					m_strips = new StripCollection(this);
				return m_strips;
			}
		}

		/// <summary>
		/// Resets the chart's <see cref="Strips">Strips</see> class to its initial state.
		/// </summary>
		/// <remarks>This method destroys and then recreates a <see cref="Strips">Strips</see> object.
		/// </remarks>
		public void ResetStrips()
		{
			if (m_strips != null)
			{
				m_strips.Dispose();
				m_strips = null;
				if (m_chart != null)
					m_chart.Invalidate();
			}
		}

		#endregion

		#region Axis ranges

		/// <summary>
		/// Gets or sets a value indicating how the total axis range is calculated for a range that is outside the defined maximum and minimum range.
		/// </summary>
		[XmlAttribute]
		public RangeMode RangeMode
		{
			get
			{
				return m_rangeMode;
			}
			set
			{
				if (m_rangeMode != value)
				{
					m_rangeMode = value;
					ResetActualFormat();
					OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "AutoRangeMode");
				}
			}
		}

		private bool ShouldSerializeRangeMode()
		{
			return m_rangeMode != (IsArgumentAxis ? RangeMode.AutoRange : RangeMode.AutoRangeWithOverhang);
		}

		/// <summary>
		/// Gets or sets the total range of the chart's axis. 
		/// </summary>
		/// <remarks>This value is automatically adjusted when you set the <b>Series</b> property.
		/// </remarks>
		[XmlAttribute]
		public ValueRange TotalRange
		{
			get
			{
				return m_totalRange;
			}
			set
			{
				// A positive range switches to FixedRange. A reversed range is collapsed, and
				// SetTotalRange ignores any range that is not positive, so RangeMode stays
				// unchanged for it.
				if (value.Range > 0)
					m_rangeMode = RangeMode.FixedRange;
				else if (value.Range < 0)
					value.m_max = value.m_min;
				SetTotalRange(value);
			}
		}

		internal void SetTotalRange(ValueRange range)
		{
			if (range.Range > 0)
			{
				ValidateTotalRange(ref range);

				if (m_totalRange != range)
				{
					ResetActualFormat();

					m_totalRange = range;
					m_measurementUsedTotalRange = m_totalRange;
					// The visible start is kept when it lies inside the new range; otherwise it
					// moves to the new minimum. The end is collapsed so that layout recomputes it.
					if (m_visibleRange.m_min < m_totalRange.m_min || 
						m_visibleRange.m_min > m_totalRange.m_max)
							m_visibleRange.m_min = m_totalRange.m_min;
					m_visibleRange.m_max = m_visibleRange.m_min;
					OnTotalRangeChanged(m_totalRange);
					InvalidateChart();
				}
			}
		}

		private bool ShouldSerializeTotalRange()
		{
			if (m_rangeMode != RangeMode.FixedRange)
				return false;
			// Written only for a fixed range that differs from 0..default maximum.
			return m_totalRange.m_min != 0 || m_totalRange.m_max != m_defaultRangeMax;
		}

		/// <summary>
		/// Gets or sets the size of the overhang.
		/// </summary>
		/// <remarks>
		/// For more information about overhang and how it is calculated, see <see cref="OverhangType">OverhangType</see>.
		/// </remarks>
		[XmlAttribute]
		[DefaultValue(5.0)]
		public double AutoRangeOverhang
		{
			get 
			{
				return m_autoRangeOverhang;
			}
			set
			{
				if (m_autoRangeOverhang != value)
				{
					m_autoRangeOverhang = value;
					// The value is always stored, but it only triggers a rescale when the range
					// mode uses an overhang.
					if (m_rangeMode >= RangeMode.AutoRangeWithOverhang)
						OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "AutoRangeOverhang");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating how the overhang is calculated for an axis range that is outside the defined maximum and minimum range. 
		/// </summary>
		[XmlAttribute]
		public OverhangType OverhangType
		{
			get 
			{
				return m_overhangType;
			}
			set
			{
				if (m_overhangType != value)
				{
					m_overhangType = value;
					if (m_rangeMode >= RangeMode.AutoRangeWithOverhang)
						OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "OverhangType");
				}
			}
		}

		private bool ShouldSerializeOverhangType()
		{
			return IsArgumentAxis 
				? m_overhangType != OverhangType.NoOverhang 
				: m_overhangType != OverhangType.AlignedToGrid;
		}

		#endregion

		#region Grid properties

		/// <summary>
		/// Gets or sets the unit range that one tickmark or gridline separates from its adjacent tickmark or gridline.
		/// </summary>
		/// <remarks>If this value is less than <b>MeasurementUnit</b>, the chart uses the value of <b>MeasurementUnit</b> for the grid spacing.
		/// </remarks>
		[XmlAttribute]
		[DefaultValue(0.0)]
		public double GridSpacing
		{
			get 
			{
				return m_gridSpacing;
			}
			set
			{
				if (m_gridSpacing != value)
				{
					m_gridSpacing = value;
					m_numericOptions.m_gridPrecision = m_numericOptions.GetDecimalPlaces(value);
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange,"GridSpacing");
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of pixels on the display that represents one unit on the axis, independent of any zooming.
		/// </summary>
		/// <remarks>
		/// This value is used to calculate grid size and the default number of minor marks.
		/// </remarks>
		[XmlAttribute]
		public int PointSpacing
		{
			get 
			{
				return m_pointSpacing;
			}
			set
			{
				// Clamped to at least 1 px and at most MaxPointSpacing; 0 disables the upper
				// limit.
				if (value < 1)
					value = 1;
				if (m_maxPointSpacing > 0 && value > m_maxPointSpacing)
					value = m_maxPointSpacing;
				if (m_pointSpacing != value)
				{
					m_pointSpacing = value;
					m_actualGridSpacing = 0;
					OnPropertyChanged(PropertyChangedFlags.ScaleChange,"PointSpacing");
				}
			}
		}

		private bool ShouldSerializePointSpacing()
		{
			int defPointSpacing = IsArgumentAxis ? 15 : 1;
			// Defaults are 15 for the argument axis and 1 for value axes, scaled for DPI.
			return m_pointSpacing != Constants.DPIScaleX(defPointSpacing);
		}

		/// <summary>
		/// Gets or sets a maximum number of pixels on the display that represent one unit on an axis, independent of any zooming that limits the zooming factor.
		/// </summary>
		/// <remarks>
		/// Default value is 30. Use value <b>0</b> to disable this functionality.
		/// </remarks>
		[XmlAttribute]
		[DefaultValue(30)]
		public int MaxPointSpacing
		{
			get 
			{
				return m_maxPointSpacing;
			}
			set
			{
				if (m_maxPointSpacing != value)
				{
					m_maxPointSpacing = value;
					// Lowers m_pointSpacing directly, without the PointSpacing setter's
					// notification.
					if (m_maxPointSpacing > 0 && m_pointSpacing > m_maxPointSpacing)
						m_pointSpacing = m_maxPointSpacing;
					m_actualGridSpacing = 0;
					OnPropertyChanged(PropertyChangedFlags.ScaleChange, "MaxPointSpacing");
					InvalidateChart();
				}
			}
		}

		#endregion

		#region Values manipulation

		internal double CalculateVisiblePoints
		{
			get
			{
				return m_sizes.Length / ActualPointSpacing;
			}
		}

		/// <summary>
		/// Gets or sets the minimal value (in data units) of the currently visible section for the axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double FirstVisibleValue
		{
			get
			{
				return m_visibleRange.m_min;
			}
			set
			{
				// Clamped between the total minimum and EndVisibleMinValue, and aligned to the
				// unit in between. The change is applied through the chart, not by writing
				// m_visibleRange.
				if (value < m_totalRange.m_min)
					value = m_totalRange.m_min;
				else
				{
					double endVisibleRange = EndVisibleMinValue;
					if (value > endVisibleRange)
						value = endVisibleRange;
					else
						value = m_totalRange.Validate(value, m_measurementUnit);
				}
				if (m_visibleRange.m_min != value)
					m_chart.SetVisibleArgumentRange(value);
			}
		}

		/// <summary>
		/// Scrolls the view of the axis to the last value.
		/// </summary>
		public void ScrollToEnd()
		{
			// Relies on the clamp above to turn the maximum into the last start that still fills
			// the axis.
			FirstVisibleValue = m_totalRange.m_max;
		}

		/// <summary>
		/// Gets the visible length of the axis in units.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int ActualRangeInPoints
		{
			get 
			{
				double measurementUnit = MeasurementUnit;
				return (int)(0.5 + m_visibleRange.Range/measurementUnit);
			}
		}

		/// <summary>
		/// Gets the length of the grid space in data points.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int ActualGridInPoints
		{
			get
			{
				double measurementUnit = MeasurementUnit;
				return (int)(0.5 + m_actualGridSpacing / measurementUnit);
			}
		}

		protected internal double ActualGridSpacing
		{
			get
			{
				return m_actualGridSpacing;
			}
		}
        
		/// <summary>
		/// Converts a double value of an axis to a value in points. 
		/// </summary>
		/// <param name="value">The double value to be converted. </param>
		/// <returns>The value to be converted in points.</returns>
		public int ValueToPoints(double value)
		{
			double measurementUnit = MeasurementUnit;
			// Rounded to the nearest unit from the total minimum. With min 10 and unit 0.5, the
			// value 12.2 gives 4.
			return (int)(0.5 + (value - m_totalRange.m_min) / measurementUnit);
		}
		/// <summary>
		/// Converts a value in points into a double value of an axis. 
		/// </summary>
		/// <param name="points">The value in points to be converted.</param>
		/// <returns>The double value.</returns>
		public double PointsToValue(int points)
		{
			double measurementUnit = MeasurementUnit;
			return m_totalRange.m_min + measurementUnit * points;
		}
		#endregion

		#region Cross line on axis

		/// <summary>
		/// Gets or sets the data value for the cross line on the axis.
		/// </summary>
		/// <seealso cref="MakeValueVisible">MakeValueVisible method</seealso>
		/// <seealso cref="CrossLineRelativePosition">CrossLineRelativePosition property</seealso>
		/// <seealso cref="HighlightCrossLineValue">HighlightCrossLineValue property</seealso>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double CrossLineValue
		{
			get
			{
				// Without PreferCrossVal, the value follows the relative position: visible 10..30
				// at 0.5 gives 20. A preferred value that is NaN means the middle of the view.
				if ((m_defaultFlags & AxisInternalFlags.PreferCrossVal) != AxisInternalFlags.PreferCrossVal)
					return AlignValue(m_visibleRange.m_min + m_visibleRange.Range * m_crossLineRelativePosition);
				if (double.IsNaN(m_crossValue))
					return AlignValue(m_visibleRange.m_min + m_visibleRange.Range/2);
				return AlignValue(this.m_crossValue);
			}
			set
			{
				SetCrossValue(value);
				if (m_chart != null)
				{
					// A value outside the view but inside the total range re-centres the view on
					// it. A value outside the total range is stored but does not move the view.
					if (!m_visibleRange.Contains(value))
					{
						if (!m_totalRange.Contains(value))
							return;

						ValueRange range = ValueRange.NULL;
						m_crossLineRelativePosition = 0.5f;
						range.m_min = AlignValue(m_crossValue - m_visibleRange.Range * m_crossLineRelativePosition);
						range.m_max = range.m_min;
						VisibleRange = range;
						return;
					}

					UIChartPanel panel = m_chart.ChartPanel;

					if (panel != null)
						panel.Invalidate();
					else
						Invalidate();
				}
			}
		}

		/// <summary>
		/// Sets data value for the cross line on all axes in case of multi-chart only, i.e. when data values of all axes are set to this value.
		/// </summary>
		private void SetCrossValue(double value)
		{
			m_crossValue = value;
			m_defaultFlags |= AxisInternalFlags.PreferCrossVal;
			m_crossMousePosition = -1;

			if (m_chart != null)
			{
				// In a panel, all argument axes share the cross value. For a value axis, the cross
				// line records whether the primary Y value is used.
				if (IsArgumentAxis)
				{
					if (m_chart.ChartPanel != null)
					{
						//update all charts axes x
						UIChartPanel panel = m_chart.ChartPanel;
						for(int i = 0; i < panel.Charts.Count; i++) 
						{
							UIAxis axisX = panel.Charts[i].AxisX;
							axisX.m_crossValue = value;
							axisX.m_defaultFlags |= AxisInternalFlags.PreferCrossVal;
							axisX.m_crossMousePosition = -1;
						}
						panel.Invalidate();
						return;
					}
					// no other things to do
				}
				else
					m_chart.CrossLines.bUsePrimaryYValue = (m_defaultFlags & AxisInternalFlags.IsSecondary) == 0;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal float CrossLineRelativePosition
		{
			get
			{
				if ((m_defaultFlags & AxisInternalFlags.PreferCrossVal) == AxisInternalFlags.PreferCrossVal)
				{
					double val = CrossLineValue;
					if (m_visibleRange.Contains(val))
						return (float)((val - m_visibleRange.m_min) / m_visibleRange.Range);
				}
				return m_crossLineRelativePosition;
			}
			set
			{
				// Values outside 0..1 are ignored. An accepted value switches from a preferred
				// cross value back to the relative position.
				if (value >= 0 && value <= 1)
				{
					m_defaultFlags &= ~AxisInternalFlags.PreferCrossVal;
					m_crossLineRelativePosition = value;
					m_crossMousePosition = -1;
					m_chart.CrossLines.Invalidate();
				}
			}
		}

		/// <summary>
		/// Indicates whether to highlight the cross line value on the axis or not.
		/// </summary>
		[XmlAttribute]
		public bool HighlightCrossLineValue
		{
			get
			{
				return (m_flags & AxisInternalFlags.ShowCrossValue) == AxisInternalFlags.ShowCrossValue;
			}
			set
			{
				if (SetFlag(AxisInternalFlags.ShowCrossValue, value))
				{
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "ShowCrossValue");
					Invalidate();
				}
			}
		}

		#endregion

		/// <summary>
		/// Makes the specified value visible on an axis.
		/// </summary>
		/// <param name="value">The value to be visualized on the graph.</param>
		/// <param name="relativePositionInChart">The relative position of the value on an axis. -0.1 represents the start of axis and 1.1 represents the end of axis.</param>
		/// <seealso name="CrossLineValue">CrossLineValue property</seealso>
		/// <seealso cref="CrossLineRelativePosition">CrossLineRelativePosition property</seealso>
		/// <seealso cref="HighlightCrossLineValue">HighlightCrossLineValue property</seealso>
		public void MakeValueVisible(double value, float relativePositionInChart)
		{
			// A value outside the total range only sets the relative position, which the setter
			// ignores outside 0..1.
			if (!m_totalRange.Contains(value))
			{
				CrossLineRelativePosition = relativePositionInChart;
				return;
			}
			SetCrossValue(value);
			if (m_chart != null)
			{
				if (m_totalRange != m_visibleRange)
				{
					ValueRange range = ValueRange.NULL;
					// A position outside 0..1 centres the value. The view is moved only when part
					// of the range is hidden.
					if (relativePositionInChart < 0 || relativePositionInChart > 1)
						m_crossLineRelativePosition = 0.5f;
					else
						m_crossLineRelativePosition = relativePositionInChart;
					range.m_min = AlignValue(m_crossValue - m_visibleRange.Range * m_crossLineRelativePosition);
					range.m_max = range.m_min;
					VisibleRange = range;
				}
				m_chart.CrossLines.Invalidate();
			}
		}

		internal int CrossPosition
		{
			get
			{
				return m_transformation.ToPixelPosition(CrossLineValue);
			}
		}

		internal int CrossValueHighlightPos()
		{
			// Returns the mouse pixel only while the value is visible and highlighting is on; −1
			// means none.
			if (m_crossMousePosition > 0 && m_visibleRange.Contains(CrossLineValue) && HighlightCrossLineValue)
				return m_crossMousePosition;
			return -1;
		}

		#region Events

		/// <summary>
		/// Occurs when the current zoom factor for the axis has been changed.
		/// </summary>
		public event System.EventHandler ZoomChanged;
		private void OnZoomChanged()
		{
			if (ZoomChanged != null)
				ZoomChanged(this, new EventArgs());
		}

		/// <summary>
		/// Occurs when some chart property settings has been changed.
		/// </summary>
		public event ChartPropertyChangedHandler PropertyChanged;

		private void OnChartPropertyChangedEvent(object sender, ChartPropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.Flags, e.PropertyName);
		}
		#endregion

		#region Helper functions

		protected internal virtual void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			// Any property change drops the cached grid helper. Listeners are told before the
			// cached spacing and format are reset.
			m_axisGridHelper = null;

			if (PropertyChanged != null)
				PropertyChanged(this, new ChartPropertyChangedEventArgs(changeType, propertyName));

			// A unit or scale change implies a repaint. A series not in auto-unit mode passes on
			// its date-time unit.
			if ((changeType & PropertyChangedFlags.MeasurementUnitChange) == PropertyChangedFlags.MeasurementUnitChange || (changeType & PropertyChangedFlags.ScaleChange) == PropertyChangedFlags.ScaleChange)
			{
				ResetActualFormat();
				m_actualGridSpacing = 0;
				changeType |= PropertyChangedFlags.ViewChange;
				if (m_series != null && m_series.m_options != null && !m_series.m_options.m_autoUnitMode)
				{
					DateTimeOptions dateTimeOptions = m_series.m_options as DateTimeOptions;
					if (dateTimeOptions != null)
						this.DateTimeOptions.MeasurementUnit = dateTimeOptions.MeasurementUnit;
				}
			}
			else if ((changeType & PropertyChangedFlags.GridSpaceChange) == PropertyChangedFlags.GridSpaceChange)
			{
				ResetActualFormat();
				m_actualGridSpacing = 0;
				changeType |= PropertyChangedFlags.ViewChange;
			}

			// On the argument axis, a scale type change re-reads the total range from the series
			// unless the range is fixed.
			if ((changeType & PropertyChangedFlags.ScaleTypeChange) == PropertyChangedFlags.ScaleTypeChange)
			{
				if (IsArgumentAxis && m_rangeMode != RangeMode.FixedRange && m_series != null && m_series.Count > 0)
					SetTotalRange(m_series.TotalRange);
			}

			// Nothing is redrawn while layout is suspended. SizeChange takes precedence over
			// LayoutChange, which takes precedence over ViewChange.
			if (m_chart != null && !m_chart.IsLayoutSuspended)
			{
				if ((changeType & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
				{//rearrange all
					RearrangeChart();
				}
				else if ((changeType & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				{
					m_chart.UpdateLayout();
				}
				else if ((changeType & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
				{
					m_chart.Invalidate();
				}
			}
		}

		/// <remarks>
		/// Resets the internal flag that indicates when the axis label format has to be recalculated.
		/// </remarks>
		private void ResetActualFormat()
		{
			m_labelFormat = null;
			//zero the another internal flag, so card sizes are recalculated too
			m_axisGridHelper = null;
		}
		private void InvalidateChart()
		{			
			if (m_chart == null)
				return;
			
			if (IsArgumentAxis && m_chart.ChartPanel != null)
				m_chart.ChartPanel.Invalidate();
			else
				m_chart.Invalidate();
		}

		protected virtual void OnTotalRangeChanged(ValueRange newDataRange)
		{
			if (IsArgumentAxis)
				m_chart.OnArgumentRangeChanged();
		}

		private void RearrangeChart()
		{
			if (m_chart.ChartPanel != null)
				m_chart.ChartPanel.RearrangeCharts();
			else
				m_chart.Invalidate();
		}

		/// <summary>
		/// AlignedToGrid rounds the minimum down and the maximum up to grid lines. Other overhang
		/// types widen the range by a fixed amount. A side forced to zero is never moved.
		/// </summary>
		private void CalculateOverhang(ref ValueRange totalRange, bool bMinIsZero, bool bMaxIsZero)
		{
			//align totalRange
			if (m_overhangType == OverhangType.AlignedToGrid)
			{
				double oldGridSpacing = m_actualGridSpacing;
				m_actualGridSpacing = CalculateActualGridSpacing(totalRange);

				//optimize for no-change request
				if (oldGridSpacing == 0 || oldGridSpacing != m_actualGridSpacing)
					ResetActualFormat();
				if (m_actualGridSpacing > 0)
				{
					double alignedValue;
					long gridIndex;
					if (!bMinIsZero)
					{
						// The cast truncates toward zero, so a grid line above the value is
						// stepped back one. With grid 20: 13 gives 0, −13 gives −20, and 87 gives
						// 100.
						gridIndex = (long)(totalRange.m_min / m_actualGridSpacing);
						if( (alignedValue = gridIndex * m_actualGridSpacing) > totalRange.m_min)
							totalRange.m_min = alignedValue - m_actualGridSpacing;
						else
							totalRange.m_min = alignedValue; 
					}
					if (!bMaxIsZero)
					{
						gridIndex = (long)(totalRange.m_max / m_actualGridSpacing);
						if((alignedValue = gridIndex * m_actualGridSpacing) < totalRange.m_max)
							totalRange.m_max = alignedValue + m_actualGridSpacing;
						else
							totalRange.m_max = alignedValue;
					}
				}
			}
			else if (m_overhangType != OverhangType.NoOverhang && m_autoRangeOverhang > 0)
			{//use overhang value
				double overhang;
				if (m_overhangType == OverhangType.FixedValue)
				{
					// FixedValue counts overhang in measurement units. PercentageOfRange uses a
					// percent of the span.
					overhang = m_autoRangeOverhang * m_measurementUnit;
				}
				else if (m_overhangType == OverhangType.PercentageOfRange)
				{
					overhang = totalRange.Range * (m_autoRangeOverhang / 100);
				}
				else
					overhang = m_autoRangeOverhang * m_measurementUnit;

				if(!bMinIsZero)
				{
					if (totalRange.m_min < 0)
					{
						totalRange.m_min -= overhang;
					}
					else if (totalRange.m_min > 0)
					{
						// A positive minimum snaps to zero when it would cross zero or land within
						// a tenth of the widened range. Example: 5..100 with overhang 5 gives 0;
						// 50..100 gives 45.
						totalRange.m_min -= overhang;
						if (totalRange.m_min < 0 || totalRange.m_min < totalRange.Range/10)
							totalRange.m_min = 0;
					}
				}
				if (!bMaxIsZero)
				{
					if (totalRange.m_max > 0)
					{
						totalRange.m_max += overhang;
					}
					else if (totalRange.m_max < 0)
					{
						// Mirror of the minimum rule for a negative maximum.
						totalRange.m_max += overhang;
						if (totalRange.m_max > 0 || Math.Abs(totalRange.m_max) < Math.Abs(totalRange.Range/10))
							totalRange.m_max = 0;
					}				
				}
			}
		}

		private void ValidateTotalRange(ref ValueRange totalRange)
		{
			// A fixed range is kept as given. Only the cached format and grid spacing are dropped,
			// and the unit is marked stale when the range differs from the one it was computed
			// for.
			if (m_rangeMode == RangeMode.FixedRange)
			{
				//Fixed range specified - no alignment or nothing - only check the updated zoom settings
				ResetActualFormat();
				m_actualGridSpacing = 0;
				if (m_measurementUsedTotalRange != totalRange)
					m_measurementUnit = 0;
				return;
			}

			bool bMaxIsZero = false;
			bool bMinIsZero = false;

			//NOTE: for visual clarity - DO NOT CHANGE this code to be faster
			if (m_rangeMode == RangeMode.AutoRangeWithZeroAndOverhang)
			{
					if (totalRange.m_min >= 0)
					{
						bMinIsZero = true;
						totalRange.m_min = 0;
					}
					if (totalRange.m_max <= 0)
					{
						bMaxIsZero = true;
						totalRange.m_max = 0;
					}
			}
			else if (m_rangeMode == RangeMode.AutoRangeWithCenteredZeroAndOverhang)
			{
					// The range is made symmetric about zero: [−3, 8] becomes [−8, 8].
					double dMin = Math.Abs(totalRange.m_min);
					double dMax = Math.Abs(totalRange.m_max);

					if (dMin < dMax)
						dMin = dMax;

					totalRange.m_min = -dMin;
					totalRange.m_max = dMin;
			}

			// The unit must be known before the overhang, which uses it directly and through the
			// grid spacing.
			if (m_measurementUnit <= 0 || m_measurementUsedTotalRange != totalRange)
				CalculateMeasurementUnit(totalRange);

			// Modes ordered at or after AutoRangeWithOverhang get an overhang, so the RangeMode
			// declaration order matters here.
			if (m_rangeMode >= RangeMode.AutoRangeWithOverhang)
				CalculateOverhang(ref totalRange, bMinIsZero, bMaxIsZero);

			// Date alignment runs last, so the final bounds sit on year, month or week boundaries
			// whatever the overhang did.
			if (ScaleType == ScaleType.DateTime)
			{
				if(m_measurementUnit >= (double)DateTimeMeasurementUnit.Year)
				{
					totalRange.m_min = Helper.AlignByYears(totalRange.m_min);
					totalRange.m_max = Helper.AlignByYears(totalRange.m_max);
				}
				else if(m_measurementUnit >= (double)DateTimeMeasurementUnit.Month)
				{
					totalRange.m_min = Helper.AlignByMonths(totalRange.m_min);
					totalRange.m_max = Helper.AlignByMonths(totalRange.m_max);
				}
				else if(m_measurementUnit >= (double)DateTimeMeasurementUnit.Week)
				{
					totalRange.m_min = Helper.AlignByWeeks(m_dateTimeOptions.StartWeekDay, totalRange.m_min);
					totalRange.m_max = Helper.AlignByWeeks(m_dateTimeOptions.StartWeekDay, totalRange.m_max);
				}
			}
		}
		#endregion

		#region Scroller events handling

		private void OnScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			// Percentage scrolling is ignored, and the end of a scroll only repaints.
			if (e.ScrollType == ScrollType.Percentage)
				return;

			if (e.ScrollType == ScrollType.EndScroll)
			{
				InvalidateChart();
				return;
			}
			UIBaseScroller scroller = sender as UIBaseScroller;
			int pos = e.CurrentPosition;

			// Undoes the mirroring applied in CalculateVisualization for axes without
			// IsHorizontal.
			if ((m_defaultFlags & AxisInternalFlags.IsHorizontal) == 0)
				pos = scroller.Maximum - pos;

			ScrollPosition = pos;
		}
		#endregion

		#region AxisRangeChangedHandler event
		public event AxisRangeChangedHandler VisibleRangeChanged;
		protected virtual void OnVisibleRangeChanged(ValueRange range)
		{
			if (VisibleRangeChanged != null)
				VisibleRangeChanged(this, new AxisRangeChangedEventArgs(this));
		}
		#endregion AxisRangeChangedHandler event

		#region Flags and internal properties
		/// <summary>
		/// Returns true only when the flag actually changed, so setters notify only on real
		/// changes.
		/// </summary>
		internal bool SetFlag(AxisInternalFlags flag, bool bSet)
		{
			if (bSet)
			{
				if ((m_flags & flag) == flag)
					return false;
				m_flags |= flag;
			}
			else
			{
				if ((m_flags & flag) == 0)
					return false;
				m_flags &= ~flag;
			}
			return true;
		}

		/// <remarks>
		/// This properly works only for categorical axes, because it uses <b>MeasurementUnit</b> to calculate how many units fit in the axis range. For more precise calculation of the zoom-to-fit data range, see <see cref="CalculateActualGridSpacing(ValueRange) CalculateActualGridSpacing">CalculateActualGridSpacing</see>.
		/// </remarks>
		private double CalculateZoomToFit()
		{
			// Counts units the same way as GetActualZoom, but without the zero-crossing unit and
			// without the m_maxPointSpacing cap. ZoomOut uses the result as the fit threshold.
			int indexRange = m_sizes.Length;
			if (indexRange <= 0)
				return 1;//for now, zero point spacing
			
			double measurementUnit = MeasurementUnit;
			double totalRange = m_totalRange.Range;
			ulong units = (ulong)(totalRange / measurementUnit);
			if ((measurementUnit * units + measurementUnit/2) < totalRange || units == 0)
				units++;
			return indexRange / (double)units / m_pointSpacing;
		}

		/// <summary>
		/// Gets actual zoom factor as double value.
		/// </summary>
		/// <remarks>
		/// This method returns 0 if not adjusted at layout process yet or the <b>ZoomFactor</b> value in other case.
		/// </remarks>
		private double GetActualZoom(ValueRange totalValueRange) 
		{
			// In fit mode the zoom is pixels / units / point spacing, so that the whole range
			// fills the axis length. A negative length falls back to the chart area size.
			double zoomFactor;
			int iPointSpacing;

			if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
			{
				int indexRange = m_sizes.Length;
				if (indexRange < 0)
				{ 
					indexRange = (IsArgumentAxis) ? m_chart.ChartArea.Width : m_chart.ChartArea.Height;
					if (indexRange <= 0)
						return 1;//for now, zero point spacing
				}
				double measurementUnit = MeasurementUnit;

				double totalRange = totalValueRange.Range;
				ulong units = (ulong)(totalRange / measurementUnit);
				// A range that crosses zero gets one extra unit when the unit is at least 0.6.
				if (totalValueRange.m_min < 0 && totalValueRange.m_max > 0 && measurementUnit >= 0.6) 
					units++;
				// One more unit is added when the range overruns the whole units by more than half
				// a unit, or when it holds less than one unit, so the divisor is never 0. Example:
				// length 299 px, range 0..20, unit 1, point spacing 15 give 20 units and factor
				// 299 / 20 / 15 ≈ 0.997.
				if ((measurementUnit * units + measurementUnit/2) < totalRange || units == 0)
					units++;
				zoomFactor = indexRange / (double)units / m_pointSpacing;
				iPointSpacing = (int)(zoomFactor * m_pointSpacing + 0.5);
			}
			else
			{
				// An explicit factor is snapped so that factor × point spacing is a whole number
				// of pixels, once that exceeds 1. Factor 1.1 with point spacing 15 gives 17 px,
				// that is factor 17 / 15.
				zoomFactor = m_zoomFactor;
				//adjust the new value to be start-wise aligned to point spacing
				iPointSpacing = (int)(zoomFactor * m_pointSpacing + 0.5);
				if (iPointSpacing > 1)
				{
					zoomFactor = iPointSpacing / (double)m_pointSpacing;
					iPointSpacing = (int)(zoomFactor * m_pointSpacing);
				}
			}

			// The pixel spacing is capped at m_maxPointSpacing however the factor was found. With
			// range 0..5 on 299 px the fitted spacing of about 60 px becomes factor 30 / 15 = 2.
			if (m_maxPointSpacing > 0 && iPointSpacing > m_maxPointSpacing)
				return m_maxPointSpacing / (double)m_pointSpacing;

			return zoomFactor;
		}

		internal void SetZoom(double zoomFactor)
		{
			// The cross line's relative position is captured before the factor changes. When the
			// mouse anchors the cross line, the view can then be rebuilt with the same value at
			// the same fraction of the axis. If the value has left the view, the mouse anchor is
			// dropped instead. A zero-width range gives position 0.
			if (m_crossMousePosition >= 0 && (m_defaultFlags & AxisInternalFlags.PreferCrossVal) == AxisInternalFlags.PreferCrossVal)
			{
				double crossValue = CrossLineValue;
				double range = m_visibleRange.Range;
				if (!m_visibleRange.Contains(crossValue))
					m_crossMousePosition = -1;
				else
					m_crossLineRelativePosition = (float)(range != 0 ? (crossValue - m_visibleRange.m_min) / range : 0);
			}
			m_zoomFactor = zoomFactor;
			// Before the first layout m_sizes.Length is 0, so only the factor is stored. The event
			// and the repaint below still happen.
			if (m_sizes.Length > 0)
			{
				ValueRange newRange;
				double firstVisible = m_visibleRange.m_min;
				int startPixel;

				if (IsArgumentAxis)
				{
					startPixel = (m_sign == 1) ? m_chart.ChartArea.X : m_chart.ChartArea.Width - 1;
				}
				else
				{
					startPixel = (m_sign == 1) ? m_chart.ChartArea.Y : m_chart.ChartArea.Bottom - 1;
				}

				// Zoom-to-fit, or a factor of zero or less, replaces the stored factor with the
				// fitted one and starts the view at the total minimum.
				if ((m_flags & AxisInternalFlags.ZoomToFit) != 0 || m_zoomFactor <= 0)
				{
					m_zoomFactor = GetActualZoom(m_totalRange);
					firstVisible = m_visibleRange.m_min = m_visibleRange.m_max = m_totalRange.m_min;
					SetTransformation(firstVisible, startPixel);
					newRange = m_totalRange;
					m_visibleRange.m_min = m_visibleRange.m_max = newRange.m_min;
				}
				else
				{
					m_zoomFactor = GetActualZoom(m_totalRange);
					// Visible units are rounded up, so a partly visible last unit still counts:
					// 19.2 units at unit 0.5 give 20 × 0.5 = 10.
					double measureLen = ((uint)(CalculateVisiblePoints + 0.99)) * MeasurementUnit;
					newRange = new ValueRange(firstVisible, firstVisible + measureLen);
				
					if (newRange.m_max > m_totalRange.m_max)
					{
						newRange.m_max = m_totalRange.m_max;
						newRange.m_min = newRange.m_max - measureLen;
					}
					newRange.Validate(m_totalRange, m_measurementUnit);

					SetTransformation(newRange.m_min, startPixel);

					// With a mouse anchor, the start is recomputed so that CrossLineValue stays at
					// m_crossLineRelativePosition of the new length. For example, value 50, length
					// 20 and position 0.25 give start 45.
					if(m_crossMousePosition >= 0)
					{
						newRange.m_min = AlignValue(CrossLineValue - measureLen * m_crossLineRelativePosition);
						newRange.m_max = newRange.m_min + measureLen;
						newRange.Validate(m_totalRange, m_measurementUnit);
						SetTransformation(newRange.m_min, startPixel);
						m_visibleRange.m_min = m_visibleRange.m_max = newRange.m_min;
					}
				}

				// m_tickmarkSpacing holds the pixel spacing the grid was last computed for. A
				// different ActualPointSpacing means the grid spacing is stale.
				if (m_tickmarkSpacing != ActualPointSpacing)
					m_actualGridSpacing = 0;

				// When the computed range differs from the current one, it is collapsed to its
				// start (max equal to min), and RecalculateVisibleRange widens it to the pixel
				// length on the next layout. Only the value axis takes it over here; the argument
				// axis keeps whatever start the branches above wrote into m_visibleRange.
				if (m_visibleRange != newRange)
				{
					newRange.m_max = newRange.m_min;
					if (!IsArgumentAxis)
						m_visibleRange = newRange;
				}
			}

			OnZoomChanged();
			InvalidateChart();
		}

		/// <summary>
		/// Records the range the unit was computed for, so that later callers can detect a stale
		/// unit. A fixed numeric range passes its bounds, while an auto range passes only its span.
		/// Returns whether the unit changed.
		/// </summary>
		private bool CalculateMeasurementUnit(ValueRange range)
		{
			double oldMeasurementUnit = m_measurementUnit;
			ScaleType scaleType = ScaleType;
			m_measurementUsedTotalRange = range;

			if (scaleType == ScaleType.Numeric)
			{
				if (m_rangeMode == RangeMode.FixedRange)
					m_measurementUnit = m_numericOptions.CalculateMeasurementUnits(range);
				else
					m_measurementUnit = m_numericOptions.CalculateMeasurementUnits(range.Range);
			}
			else if (scaleType == ScaleType.DateTime)
				m_measurementUnit = m_dateTimeOptions.CalculateMeasurementUnits(range.Range);
			else
				m_measurementUnit = 1;
			return oldMeasurementUnit != m_measurementUnit;
		}

		private double CalculateMeasurementUnit()
		{
			if (CalculateMeasurementUnit(m_totalRange))
			{
				// A new unit re-snaps the total range to it and revalidates the visible range.
				m_totalRange = new ValueRange(m_totalRange.m_min, m_totalRange.m_max, m_measurementUnit);
				m_visibleRange.Validate(m_totalRange, m_measurementUnit);
				m_measurementUsedTotalRange = m_totalRange;
			}
			return m_measurementUnit;
		}

		internal ScaleType ScaleType
		{
			get
			{
				if (m_series != null)
					return m_series.ActualScaleType;
				if(IsArgumentAxis)
					return ScaleType.String;
				return ScaleType.Numeric;
			}
		}

		internal double CalculateDateTimeGridSpacing()
		{
			// An explicit date-time spacing is truncated to a whole number. If it is not positive,
			// GridSpacing is used, and if that is not positive either, the spacing is chosen
			// automatically.
			double calculated = (uint)m_dateTimeOptions.GridSpacing;
			
			if (calculated <= 0)
				calculated = m_gridSpacing;
			
			if(calculated <= 0)
			{//automatic mode
				int minorCount=0; //default minor tickmarks
				//find optimal unit from the array

				double unitSpace = m_tickmarkSpacing/m_measurementUnit;

				//100 is the minimal spacing between ticks
				double step = Constants.DPIScaleX(100);

				//find first item that is smaller then calculated spacing (number of units * spacing)
				int iDateTime;
				// Walks from the largest entry down. If the measurement unit already reaches the
				// current entry, the next larger entry is used, unless the current one is already
				// the largest. Otherwise the walk stops at the first entry narrower on screen than
				// DPIScaleX(100). If that entry is narrower than 30 px, it steps back up one, but
				// not from the two largest entries.
				for (iDateTime=m_dateTimeUnits.Length-1;iDateTime>=0;iDateTime--)
				{
					calculated = m_dateTimeUnits[iDateTime];
					if (m_measurementUnit >= calculated)
					{//measurement unit is greater or equal to calculated unit
						if (iDateTime < m_dateTimeUnits.Length-1)
							iDateTime++;
						calculated = m_dateTimeUnits[iDateTime];
						minorCount = (int)(calculated/m_dateTimeMinors[iDateTime]);
						break;
					}
					if (unitSpace*calculated < step)
					{
						if (unitSpace * calculated < 30 && iDateTime < m_dateTimeUnits.Length-2) 
						{
							iDateTime++;
							calculated = m_dateTimeUnits[iDateTime];
						}
						minorCount = (int)(calculated/m_dateTimeMinors[iDateTime]);
						break;
					}
				}
				// If no entry stopped the walk, the smallest entry is used with one minor tick.
				if (iDateTime < 0)
				{
					calculated = m_dateTimeUnits[0];
					minorCount = 1;
				}
				// The minor count is overwritten only in automatic mode.
				m_tickmarks.m_minorCount = minorCount;
			}
			return calculated;
		}

		/// <summary>
		/// Rounds range / unitSize to 1, 2, 5 or 10 times a power of ten. Examples: 73 gives 100,
		/// 25 gives 50, 1.4 gives 1. The quotient must be positive for Log10 to be finite.
		/// </summary>
		internal double CalculateNumericGridSpacing10(double range, double unitSize)
		{
			// Integer spacings:

			// Calculate approximate grid spacing:
			double approxSpacing = range/unitSize, exponent, magnitude;

			// Find rounded desired grid spacing:
			exponent = Math.Floor(Math.Log10(approxSpacing));     // log10(gridSpacing)
			magnitude = Math.Pow(10, exponent);                  // Initial 1/10/100/...

			// Calculate rounded value:
			double factor = (int)(approxSpacing/magnitude + 0.5);

			// Calculate "human" number:
			if (factor > 5)
				factor = 10;
			else if (factor > 2)
				factor = 5;
			else if (factor > 1)
				factor = 2;

			return factor*magnitude;
		}

		/// <summary>
		/// Values below 1 are scaled up by tens first. The result is true for 1 or a whole multiple
		/// of 10: 0.1 and 20 give true, 0.5 and 25 give false. Callers pass a positive value.
		/// </summary>
		private bool IsDividedBy10(double value)
		{
			//find overflow
			while (value < 1)
				value *= 10;
			int i = (int)value;
			if (i != value)
				return false;

			return i == 1 || i%10 == 0;
		}

		internal double CalculateNumericGridSpacing()
		{
			// An explicit GridSpacing always wins.
			if (m_gridSpacing > 0)
				return m_gridSpacing;

			int minorCount = m_tickmarks.m_minorCount;
			if (minorCount <= 1)
				minorCount = 10;

			// unitSpace is pixels per data value.
			double unitSpace = m_tickmarkSpacing / m_measurementUnit;

			double calculated = m_measurementUnit;
			float axisLength = (float)(m_measurementUnit * unitSpace);

			float gridSpaceSize = Constants.DPIScaleX(40);

			int axisIndexLength = m_sizes.Length;
			// On an axis shorter than the target gap, the target becomes half the axis length.
			if (axisIndexLength > 0 && axisIndexLength < gridSpaceSize)
				gridSpaceSize = axisIndexLength/2;

			m_numericOptions.m_gridPrecision = m_numericOptions.m_unitPrecision;
			// Multiplies up by the minor count (10 when there is at most one minor) until a gap
			// reaches the target. Each step removes a decimal place from the grid precision.
			// Example: unit 1, 1 px per value, DPIScaleX(40) = 40: 10 px, then 100 px.
			calculated *= minorCount;
			axisLength = (float)(calculated * unitSpace);
			while (axisLength < gridSpaceSize)
			{
				calculated *= minorCount;
				axisLength = (float)(calculated * unitSpace);
				m_numericOptions.m_gridPrecision--;
			}
			//recalculate boundaries
			gridSpaceSize *= 2;

			// If a gap ends up wider than twice the target, it is halved, or divided by 5 when
			// half is still too wide. In the example, 100 px exceeds 80, so 50 px is used. A
			// quotient that is not a power-of-ten step needs one more decimal place.
			if (axisLength > gridSpaceSize)
			{
				if((float)(calculated/2*unitSpace) < gridSpaceSize)
					calculated /= 2;
				else
					calculated /= 5;
				if (!IsDividedBy10(calculated))
					m_numericOptions.m_gridPrecision++;
			}
			
			// Whole-number spacing, or a negative precision, is shown with no decimals.
			if (calculated >= 1 || m_numericOptions.m_gridPrecision < 0)
				m_numericOptions.m_gridPrecision = 0;

			return calculated;
		}

		/// <summary>
		/// Invalidates the content of the axis' visible area, causing it to be redrawn.
		/// </summary>
		public void Invalidate()
		{
			//if axis is visible
			if (m_displayType != AxisDisplay.Hidden && m_chart != null)
			{
				// An axis at the zero level lies inside the plot, so the whole chart is repainted.
				// Otherwise only the band outside ContentRectangle is repainted.
				if (m_displayType == AxisDisplay.OnZeroLevel)
				{
					m_chart.Invalidate();
					return;
				}
				//Get parent area
				Rectangle rect = m_chart.ContentRectangle;

				//get axis rectangle
				if (IsArgumentAxis)
				{
					if (m_displayType == AxisDisplay.OnNearSide)
					{
						rect.Y = rect.Bottom;
					}
					else
					{//on farther side
						rect.Y = rect.Top - m_sizes.Size;
					}
					rect.Height = m_sizes.Size;
				}
				else
				{//Y-axis
					if (m_displayType == AxisDisplay.OnNearSide)
					{
						rect.X = rect.Left - m_sizes.Size;
					}
					else
					{//on farther side
						rect.X = rect.Right;
					}
					rect.Width = m_sizes.Size; 
				}
				m_chart.InvalidateContent(rect);
			}
		}

		internal void SetSeries(Series value)
		{
			if (m_series != value)
			{
				m_series = value;
				ResetActualFormat();

				// A new series replaces the total range only when the range is not fixed and the
				// series has items.
				if (m_rangeMode != RangeMode.FixedRange && m_series != null && m_series.Count > 0)
					m_totalRange = m_series.TotalRange;
				
				InvalidateChart();
			}
		}

		/// <summary>
		/// Gets an array of data values that are used for plotting.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Series
		{
			get 
			{
				return m_series;
			}
		}

		/// <summary>
		/// Gets or sets the color of an axis' line.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("DarkGray")]
		public Color Color
		{
			get 
			{
				return m_linePen.Color;
			}
			set
			{
				if (m_linePen.Color != value)
				{
					m_linePen.Color = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "Color");
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of an axis' line.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(1f)]
		public float Thickness
		{
			get 
			{
				return m_linePen.Width;
			}
			set
			{
				if (m_linePen.Width != value)
				{
					float oldTickness = m_linePen.Width;
					m_linePen.Width = value;
					// The pen width counts in the axis size, so a changed width rearranges the
					// chart.
					OnPropertyChanged((oldTickness != m_linePen.Width) ? PropertyChangedFlags.SizeChange : PropertyChangedFlags.ViewChange, "Thickness");
				}
			}
		}

		/// <summary>
		/// Gets options for the date and time axis.
		/// </summary>
		public DateTimeOptions DateTimeOptions
		{
			get
			{
				return m_dateTimeOptions;
			}
		}

		/// <summary>
		/// Gets options for the numeric axis.
		/// </summary>
		public NumericOptions NumericOptions
		{
			get
			{
				return m_numericOptions;
			}
		}

		/// <summary>
		/// Gets a Boolean value indicating whether the axis is visible.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsVisible
		{
			get
			{
				return m_displayType != AxisDisplay.Hidden;
			}
		}
		/// <summary>
		/// Gets or sets the type of a displayed axis, i.e. whether the axis is visible or not and where it is shown.
		/// </summary>
		[DefaultValue(AxisDisplay.OnNearSide)]
		[XmlAttribute]
		public AxisDisplay DisplayType
		{
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "DisplayType");
				}
			}
			get
			{
				return m_displayType;
			}
		}
		/// <summary>
		/// Gets or sets the length of a displayed axis.
		/// </summary>
		[DefaultValue(-1)]
		[XmlAttribute]
		public int AxisSize
		{
			set
			{
				if (m_axisSize != value)
				{
					m_axisSize = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "AxisSize");
				}
			}
			get
			{
				return m_axisSize;
			}
		}
		/// <summary>
		/// Gets or sets the number of pixels between an axis and chart area, i.e. the length of an axis around the main axis, which is just part of the axis geometry and not the content of the axis.
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute]
		public int Padding
		{
			set
			{
				if (m_padding != value)
				{
					m_padding = value;
					OnPropertyChanged(PropertyChangedFlags.SizeChange, "Padding");
				}
			}
			get
			{
				return m_padding;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected internal bool IsHorizontal
		{
			get
			{
				return (m_flags & AxisInternalFlags.IsHorizontal) != 0;
			}
		}

		/// <summary>
		/// Gets a Boolean value that indicates whether the axis is an argument axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsArgumentAxis
		{
			get
			{
				return (m_flags & AxisInternalFlags.IsArgumentAxis) == AxisInternalFlags.IsArgumentAxis;
			}
		}

		/// <summary>
		/// Gets the measurement unit for the axis.
		/// </summary>
		/// <remarks>
		/// The chart drops all the fractional digits of values to display the values to be clear.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double MeasurementUnit 
		{
			get
			{
				// A unit of 0 or less means stale; ValidateTotalRange sets 0 for a fixed range.
				if (m_measurementUnit <= 0)
					m_measurementUnit = CalculateMeasurementUnit();
				return m_measurementUnit;
			}
		}

		internal double AlignValue(double val)
		{
			long unitCount;
			// Truncates toward zero to a multiple of the unit. With unit 5, 23 gives 20 and −23
			// gives −20; with unit 0.5, 3.7 gives 3.5.
			if (m_measurementUnit > 1)
			{
				unitCount = (long)(val / m_measurementUnit);
				return unitCount * m_measurementUnit;
			}
			unitCount = (int)(val / m_measurementUnit);
			return unitCount * m_measurementUnit;
		}

		#endregion

		protected internal virtual void OnViewTemplateChanged(ChartTemplate oldTemplate, ChartTemplate newTemplate)
		{
		}

		/// <summary>
		/// Saves the state of the object by using the specified <see cref="UIWriter"/>-derived class.
		/// </summary>
		/// <param name="writer">The <see cref="UIWriter"/>-derived class object used to save the object's state.</param>
		/// <param name="name">The preferred name of the serialized object's root element.</param>  
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>
		/// Loads the state of the object by using the specified <see cref="UIReader"/>-derived class.
		/// </summary>
		/// <param name="reader">The <see cref="UIReader"/>-derived class object used to load the object's state.</param>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				float scale = factor.Width;
				m_actualGridSpacing = 0;
				m_padding = (int)(m_padding * scale + 0.5);
				m_title.m_spacing = (int)(m_title.m_spacing * scale + 0.5);
				m_labels.Scale(scale);
				m_tickmarks.Scale(scale);
				// Only a positive AxisSize is scaled, so −1 (automatic) and 0 (hidden) keep their
				// meaning. Point spacing stays at least 1 px.
				if (m_axisSize > 0)
					m_axisSize = (int)(m_axisSize * scale + 0.5);
				m_maxPointSpacing = (int)(m_maxPointSpacing * scale + 0.5);
				m_pointSpacing = (int)(m_pointSpacing * scale + 0.5);
				if (m_pointSpacing < 1)
					m_pointSpacing = 1;
				if (m_scroller != null)
					m_scroller.Scale(factor);
			}
		}

		internal virtual void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
		}

		#region Size helper structure
		internal struct SizeHelper
		{
			public AxisDisplay DisplayType;
			public Offsets Offsets;
			public int Length;
			public int AxisSize;
			public int ScrollerSize;
			public int LabelHeight;

			public static readonly SizeHelper Empty = new SizeHelper(0);

			public SizeHelper(int scrollSize)
			{
				DisplayType = AxisDisplay.Hidden;
				ScrollerSize = scrollSize;
				Offsets = Renvaren.UICharts.Offsets.Empty;
				LabelHeight = 0;
				Length = 0;
				AxisSize = 0;
			}

			/// <summary>
			/// Copies only Length; everything else starts empty.
			/// </summary>
			public SizeHelper(ref SizeHelper src)
			{
				this.DisplayType = AxisDisplay.Hidden;
				this.Length = src.Length;
				this.Offsets = Renvaren.UICharts.Offsets.Empty;
				this.LabelHeight = 0;
				AxisSize = 0;
				ScrollerSize = 0;
			}

			/// <summary>
			/// Works out the space the axis takes beside the chart area. AxisSize excludes the
			/// scroller; Size adds it back.
			/// </summary>
			public void Set(UIAxis axis, ValueRange visibleRange)
			{
				Offsets = Renvaren.UICharts.Offsets.Empty;
				LabelHeight = 0;
				DisplayType = axis.m_displayType;

				// A hidden axis takes no space.
				if (DisplayType == AxisDisplay.Hidden)
				{
					AxisSize = 0;
					return;
				}

				// An AxisSize of 0 hides the axis; −1 means the size is computed below.
				if ((AxisSize = axis.m_axisSize) == 0)
				{
					DisplayType = AxisDisplay.Hidden;
					return;
				}

				AxisLabelDisplay labelDisplay = axis.m_labels.DisplayType;
				int labelSize = axis.m_axisGridHelper.m_labelSize;
				int chartBorder = Renvaren.UIElements.UIBrushBase.GetBorderThickness(axis.m_chart.m_chartAreaBackground);

				int tickH = 0;
				int axisLabelOffset = 0;

				// The zero level becomes a chart side when the crossing axis's range does not
				// contain zero.
				if (visibleRange.m_min >= 0)
				{
					if (DisplayType == AxisDisplay.OnZeroLevel)
						DisplayType = AxisDisplay.OnNearSide;
				}
				else if(visibleRange.m_max <= 0)
				{
					if (DisplayType == AxisDisplay.OnZeroLevel)
						DisplayType = AxisDisplay.OnFartherSide;
				}

				// Labels placed next to the axis follow the axis to its chart side.
				if (labelDisplay == AxisLabelDisplay.NextToAxis)
				{
					if (DisplayType == AxisDisplay.OnNearSide)
						labelDisplay = AxisLabelDisplay.NearChartSide;
					else if (DisplayType == AxisDisplay.OnFartherSide)
						labelDisplay = AxisLabelDisplay.FatherChartSide;
				}				

				if (labelDisplay == AxisLabelDisplay.Invisible)
				{
					labelSize = 0;
				}
				else if (labelSize > 0)
				{
					LabelHeight = axis.m_labels.FontHeight;
					// Label space includes the distance from the axis.
					labelSize += axis.m_labels.m_distanceFromAxis;
					if (labelDisplay == AxisLabelDisplay.FatherChartSide)
						Offsets.Farther = labelSize;
					else if (labelDisplay == AxisLabelDisplay.NearChartSide)
						Offsets.Near = labelSize;
					else if (labelDisplay == AxisLabelDisplay.NextToAxis)
					{
						if (DisplayType == AxisDisplay.OnFartherSide)
							Offsets.Farther = labelSize;
						else if (DisplayType == AxisDisplay.OnNearSide)
							Offsets.Near = labelSize;
						else
							axisLabelOffset = labelSize;
					}
				}

				// Tick space: Outside marks take the longest mark plus the pen width, Cross marks
				// half of that, and Inside marks only the pen width.
				if (axis.m_tickmarks.m_displayType != MarksDisplay.Hidden)
				{
					int markLength = axis.m_tickmarks.m_displayType == MarksDisplay.MajorAndMinors ? axis.m_tickmarks.m_minorLength : 0;
					markLength = Math.Max(axis.m_tickmarks.m_length, markLength) + (int)axis.m_linePen.Width;
					if (axis.m_tickmarks.m_type == MarksType.Outside)
						tickH = markLength;
					else if (axis.m_tickmarks.m_type == MarksType.Cross)
						tickH = markLength / 2;
					else
						tickH = (int)axis.m_linePen.Width;
				}

				if (DisplayType == AxisDisplay.OnNearSide)
				{
					if (AxisSize > 0)
						Offsets.Near = AxisSize + ScrollerSize;
					else
					{
						// Automatic size: the label offset already on this side, plus the title,
						// the larger of border and ticks, padding and scroller. Example: 23 + 15 +
						// 5 + 2 + 0 = 45.
						Offsets.Near += axis.m_title.TitleOffset() 
							+ Math.Max(chartBorder, tickH) + axis.m_padding + ScrollerSize;
						AxisSize = Offsets.Near - ScrollerSize;
					}
				}
				else if(DisplayType == AxisDisplay.OnFartherSide)
				{
					if (AxisSize > 0)
						Offsets.Farther = AxisSize  + ScrollerSize;
					else
					{
						Offsets.Farther += axis.m_title.TitleOffset() 
							+ Math.Max(chartBorder, tickH) + axis.m_padding + ScrollerSize;
						AxisSize = Offsets.Farther - ScrollerSize;
					}
				}
				else
				{//OnZeroLevel mode
					// A zero-level axis reserves labels, title, padding and ticks around the axis
					// line.
					axisLabelOffset += axis.m_title.TitleOffset() + axis.m_padding + tickH;
					AxisSize = axisLabelOffset;
				}
			}
			public int Size
			{
				get
				{
					return AxisSize + ScrollerSize;
				}
			}
		}
		#endregion
	}
}
