using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

using Renvaren.UIElements;

namespace Renvaren.UICharts
{
/// <summary>
/// Series view that draws the values of a series as vertical columns.
/// </summary>
public class ColumnView : SeriesView
{
	/// <summary>
	/// UIBrush instance that defines the look of the bars. It is not initialized by default -- use series colors.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[XmlIgnore]
	public UIBrush NormalBar {
		get {
			return m_bar;
		}
	}

	/// <summary>
	/// The designer writes NormalBar out only after an edit to the brush has raised its
	/// PropertyChanged. Colours copied from the series clear this flag again.
	/// </summary>
	private bool ShouldSerializeNormalBar() {
		return m_bUserDefinedBar;
	}

	/// <summary>
	/// Reset ColumnView.NormalBar.
	/// </summary>
	public void ResetNormalBar() {
		m_bar.Reset();
		// The brush is refilled from the series colours before the flag is cleared. Any brush
		// event raised on the way must not leave it marked as user-defined.
		m_series.m_colors.SetBrush(m_bar, false);
		OnPropertyChanged(PropertyChangedFlags.ViewChange, "ResetNormalBar");
		m_bUserDefinedBar = false;
	}

	/// <summary>
	/// UIBrush instance that defines the look of the selection bar. It is not initialized by default -- use series colors.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[XmlIgnore]
	public UIBrush SelectedBar {
		get {
			return m_selBar;
		}
	}

	private bool ShouldSerializeSelectedBar() {
		return m_bUserDefinedSelBar;
	}

	/// <summary>
	/// Reset ColumnView.SelectedBar.
	/// </summary>
	public void ResetSelectedBar() {
		m_selBar.Reset();
		// The selection brush takes the series' selection colours (second argument true).
		m_series.m_colors.SetBrush(m_selBar, true);
		OnPropertyChanged(PropertyChangedFlags.ViewChange, "ResetNormalBar");
		m_bUserDefinedSelBar = false;
	}

	/// <summary>
	/// Gets/sets where the value labels will appear relative to
	/// the bars -- outside and centered.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute(false)]
	public bool ValueLabelsOutsideBar {
		get {
			return m_ValueLabelsOutsideBar;
		}
		set {
			if (m_ValueLabelsOutsideBar != value) {
				m_ValueLabelsOutsideBar = value;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "ValueLabelsOutsideBar");
			}
		}
	}

	/// <summary>
	/// Gets/sets the width of the gap between bars in percent. The value is a hint for the chart.
	/// Values are limited to the range 0 to 100.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute(15)]
	public int GapWidth {
		get {
			return m_GapWidth;
		}
		set {
			// Out-of-range values are clamped rather than rejected. For example, -5 becomes 0 and
			// 150 becomes 100.
			if (value < 0) {
				value = 0;
			} else if (value > 100) {
				value = 100;
			}
			if (m_GapWidth != value) {
				m_GapWidth = value;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "GapWidth");
			}
		}
	}

	private bool ShouldSerializeGapWidth() {
		// -1 is the "not set" marker written by ResetBarSpace. Neither it nor the default 15 is
		// serialized.
		return m_GapWidth != -1 && m_GapWidth != 15;
	}

	/// <summary>
	/// Gets/sets the minimal width of the gap between bars in pixels. The value is a
	/// hint for the chart. If the value is negative, the property will be sent to viewset's layer of
	/// properties.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute(1)]
	public int MinimalGapWidth {
		get {
			return m_minGapWidth;
		}
		set {
			if (m_minGapWidth != value) {
				m_minGapWidth = value;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "MinimalGapWidth");
			}
		}
	}

	private bool ShouldSerializeMinimalGapWidth() {
		// As with GapWidth, the -1 marker and the default 1 are not serialized.
		return m_minGapWidth != -1 && m_minGapWidth != 1;
	}


	/// <summary>
	/// Gets/sets whether space around the bar is shared or not;
	/// whether places between bars is shared with them;
	/// whether the place between a bar and the opposite edge of the chart area is shared with the bar.
	/// </summary>
	[System.ComponentModel.DefaultValueAttribute(true)]
	public bool SharePointSpace {
		get {
			return m_bSharePointSpace;
		}
		set {
			if (m_bSharePointSpace != value) {
				m_bSharePointSpace = value;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "ShareBarArea");
			}
		}
	}

	/// <summary>
	/// Initialize new instance of ColumnView.
	/// </summary>
	public ColumnView(Series series) : base(series) {
		m_defaultPointDistance = 0;
		// PointLabels.Angle returns this value while its own angle is left at automatic (400).
		m_defaultLabelAngle = 90;
		m_bSharePointSpace = true;
		// Any edit to either brush marks it as user-defined and repaints. Dispose removes these
		// handlers.
		m_bar.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
		m_selBar.PropertyChanged += new UIBrushEventHandler(OnSelBrushPropertyChanged);
		m_bUserDefinedBar = m_bUserDefinedSelBar = false;
	}

	/// <summary>
	/// Releases the unmanaged resources used by the SeriesView and optionaly releases the managed resources.
	/// </summary>
	public override void Dispose() {
		// m_bar is nulled after disposal, so a second Dispose skips this block. m_selBar is
		// covered by the same check.
		if (m_bar != null) {
			m_bar.PropertyChanged -= new UIBrushEventHandler(OnBrushPropertyChanged);
			m_selBar.PropertyChanged -= new UIBrushEventHandler(OnSelBrushPropertyChanged);
			m_bar.Dispose();
			m_selBar.Dispose();
			m_bar = null;
		}
		base.Dispose();
	}

	/// <summary>
	/// Should return the default point location for the layout.
	/// </summary>
	protected override PointLocation DefaultPointLocation() {
		return PointLocation.BetweenTickmarks;
	}

	/// <summary>
	/// Returns bounding rectangle of selected area.
	/// </summary>
	/// <param name="chart">
	/// UIChart that contains column chart.
	/// </param>
	/// <param name="idx">
	/// An index for a point.
	/// </param>
	/// <param name="type">
	/// The type of the area for which the bounding rectangle will be returned.
	/// </param>
	/// <returns>
	/// The bounding rectangle of selected item area.
	/// </returns>
	public override Rectangle Bounds(UIChart chart, int idx, BoundsType type) {
		int y, height, y0, x, yVal;
		Rectangle chartArea = chart.ChartArea;
		y = chartArea.Top;
		height = chart.ChartArea.Height;
		SetX(chart.AxisX);
		// m_xBarShift and m_barWidth come from the last OnPaint, so they are 0 before the first
		// paint.
		x = ArgumentByIndexToPixelX(idx) - m_xBarShift;
		if (type == BoundsType.ItemArea) {
			SetY(m_series.m_displayType == DisplayType.SecondaryData ? chart.AxisSecondaryY.m_transformation : chart.AxisY.m_transformation);
			y0 = m_Y.ToPixelPosition(0.0);
			yVal = ValueByIndexToPixelY(idx);
			// When zero lies outside the chart area, the bar starts at the nearer edge of the
			// area.
			if (y0 > y + height) {
				y0 = y + height;
			} else if (y0 < y) {
				y0 = y;
			}
			// Pixel Y grows downward, so y0 > yVal means a value above zero. Both branches keep
			// the height non-negative.
			if (y0 > yVal) {
				return new Rectangle(x, yVal, m_barWidth, y0 - yVal);
			} else {
				return new Rectangle(x, y0, m_barWidth, yVal - y0);
			}
		} else {
			// Any other bounds type covers the full height of the chart area at the bar's column.
			return new Rectangle(x, y, m_barWidth, height);
		}
	}


	/// <summary>
	/// Calculates the bounds for the label.
	/// </summary>
	protected override Rectangle LabelBounds(int idx, int x, int y, int w, int h, LabelView view) {
		int yzero = m_Y.ToPixelPosition(0.0);
		// The label goes beyond the bar's end, away from zero. If it would cross the top of the
		// chart area, it moves to the other side of the end and x_offset is mirrored.
		if (m_ValueLabelsOutsideBar) {
			int yNew;
			int x_offset = this.x_offset;
			if (y_offset >= 0) {
				// y < yzero means the bar rises above zero, so the label is lifted by y_offset
				// plus its own height.
				yNew = y + (y < yzero ? -y_offset - h : y_offset);
				if (yNew < m_chartArea.Top) {
					x_offset = -x_offset;
					yNew = y + (y < yzero ? y_offset : -y_offset - h);
				}
			} else {
				yNew = y + (y < yzero ? y_offset : -y_offset - h);
				if (yNew < m_chartArea.Top) {
					x_offset = -x_offset;
					yNew = y + (y < yzero ? -y_offset - h : y_offset);
				}
			}
			// A positive offset puts the label's left edge at x + offset. A negative offset puts
			// its right edge there. Zero centres the label on x.
			if (x_offset > 0) {
				return new Rectangle(x + x_offset, yNew, w, h);
			} else if (x_offset < 0) {
				return new Rectangle(x + x_offset - w, yNew, w, h);
			} else {
				return new Rectangle(x + x_offset - (w / 2), yNew, w, h);
			}
		} else {
			// Centres the label between the bar end and the zero line. For example, y 100, yzero
			// 200 and h 20 give y = 100 + 80 / 2 = 140.
			if (yzero < y) {
				y = yzero + (y - yzero - h) / 2;
			} else {
				y += (yzero - y - h) / 2;
			}
			return new Rectangle(x - w / 2, y, w, h);
		}
	}

	internal void OnBrushPropertyChanged(object sender, UIBrushEventArgs e) {
		OnPropertyChanged(PropertyChangedFlags.ViewChange, "NormalBrush");
		m_bUserDefinedBar = true;
	}

	internal void OnSelBrushPropertyChanged(object sender, UIBrushEventArgs e) {
		OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedBrush");
		m_bUserDefinedSelBar = true;
	}

	/// <summary>
	/// This method is called when SeriesColor.Color is changed
	/// and the view will adjust to the change.
	/// </summary>
	protected internal override void OnSeriesColorChanged(SeriesColor colors) {
		// Only brushes the user has not edited follow the series colours.
		if (!m_bUserDefinedBar) {
			colors.SetBrush(m_bar, false);
			// SetBrush may raise the brush's PropertyChanged, which sets the flag. Clearing it
			// keeps series-driven colours from counting as user settings.
			m_bUserDefinedBar = false;
		}
		if (!m_bUserDefinedSelBar) {
			colors.SetBrush(m_selBar, true);
			m_bUserDefinedSelBar = false;
		}
	}

	internal int BarWidth {
		get {
			float spaceWidth = 0;
			int width = m_pointWidth;
			if (m_GapWidth > 0) {
				// This is integer arithmetic before the float store. With point width 40 and gap
				// 15, 600 / 100 = 6, so the bar is 34 pixels wide. A -1 gap is skipped here.
				spaceWidth = width * m_GapWidth / 100;
			}
			// The pixel minimum applies only when it is not the -1 marker.
			if (m_minGapWidth >= 0 && spaceWidth < m_minGapWidth) {
				spaceWidth = m_minGapWidth;
			}
			width -= (int)spaceWidth;
			// A bar is always at least 1 pixel wide, however large the gap.
			if (width < 1) {
				width = 1;
			}
			return width;
		}
	}

	internal void ResetBarSpace() {
		// With both values at -1, BarWidth subtracts no gap and bars fill the whole point width.
		m_GapWidth = -1;
		m_minGapWidth = -1;
	}

	/// <summary>
	/// Check whether point belongs to the column chart or not.
	/// </summary>
	/// <param name="p">
	/// The point for checking.
	/// </param>
	/// <returns>
	/// Negative number if point does not belong to the column series
	/// or the index of selected point if it is.
	/// </returns>
	public override int HitTest(System.Drawing.Point p) {
		// p is shifted by m_origin. The scan assumes points are in ascending X and stops at the
		// first bar starting right of p.
		System.Drawing.Point[] points = Points;
		int x = p.X;
		int length, i = 0, xs;
		int origin_x = m_origin.X;
		if (points == null || ((length = points.Length) == 0)) {
			return (-1);
		}
		do {
			xs = points[i].X - m_xBarShift;
			xs -= origin_x;
			if (xs > x) {
				return (-1);
			}
			// Only the first bar whose span contains p.X is tested vertically. m_hitDelta widens
			// the range between the bar end and the baseline.
			if (x >= xs && x <= (xs + m_barWidth)) {
				int y = points[i].Y;
				if (m_y0 > y) {
					int yp = p.Y + m_origin.Y;
					if (y - m_hitDelta < yp && yp < m_y0 + m_hitDelta) {
						// The result is an index into the series, not into Points.
						return (YFirstSeriesIndex + i);
					}
				} else {
					int yp = p.Y + m_origin.Y;
					if (y + m_hitDelta > yp && yp > m_y0 - m_hitDelta) {
						return (YFirstSeriesIndex + i);
					}
				}
				return (-1);
			}
			++i;
		} while (i < length);
		return (-1);
	}


	/// <summary>
	/// All the chart tries to paint itself.
	/// </summary>
	protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea) {
		Rectangle clipRect = e.Clip.Rectangle;
		ValueRange r = e.AxisY.VisibleRange;
		int[] dataRanges = this.DataRanges;
		Graphics gr = e.Graphics;
		Point[] points = Points;
		int XCount = points == null ? 0 : points.Length;
		if (XCount == 0) {
			return;
		}
		int Left = clipRect.Left;
		int Right = clipRect.Right;
		m_barWidth = BarWidth;
		// Half the bar width, rounded down. Width 7 gives 3 and width 8 gives 4, which centres the
		// bar on the point's X.
		m_xBarShift = (int)((m_barWidth + 0.5) / 2.0);
		// The baseline is the zero pixel when the range spans zero. It is the top edge when all
		// visible values are non-positive, and the bottom edge otherwise.
		if (r.m_min < 0.0 && r.m_max > 0.0) {
			m_y0 = m_Y.ToPixelPosition(0.0);
		} else if (r.m_max <= 0.0) {
			m_y0 = chartArea.Top;
		} else {
			m_y0 = chartArea.Bottom;
		}
		int idxSelection = GetViewSelection();
		int i = 0;
		int x = Left;

		// Must follow the m_barWidth assignment, because GetDelegate chooses its drawing method by
		// width.
		DrawBarFunc = GetDelegate(e.AxisY.VisibleRange);

		// Draw body of the chart
		// Go to the first visible point.
		while (i < XCount) {
			// Skips points whose bar ends left of the clip rectangle.
			if (Left <= points[i].X + m_barWidth) {
				break;
			}
			++i;
		}

		if (dataRanges != null) //Mapping is at use
		{
			bool bSelected = m_series.IsSelected;
			while (i < XCount) {
				if (x >= Right) {
					break;
				}
				Point p = points[i++];
				int y = p.Y;
				DrawBarFunc(e, p.X - m_xBarShift, y, m_y0 - y, bSelected);
			}
		} else if (m_series.IsSelected) {
			while (i < XCount) {
				if (x >= Right) {
					break;
				}
				Point p = points[i++];
				int y = p.Y;
				DrawBarFunc(e, p.X - m_xBarShift, y, m_y0 - y, true);
			}
		} else {
			while (i < XCount) {
				if (x >= Right) {
					break;
				}
				Point p = points[i];
				int y = p.Y;
				DrawBarFunc(e, p.X - m_xBarShift, y, m_y0 - y, (idxSelection == i));
				++i;
			}
		}
	}

	/// <summary>
	/// Provides a delegate for drawing the bar depending on the properties.
	/// </summary>
	protected internal virtual DrawBarDelegate GetDelegate(ValueRange visibleYRange) {
		m_actSelUIBrush = m_selBar;
		// When the whole series is selected, both brushes are the selection brush.
		m_actUIBrush = m_series.IsSelected ? m_actSelUIBrush : m_bar;
		m_actBrush = m_actUIBrush.FillBrush;
		m_actSelBrush = m_actSelUIBrush.FillBrush;
		// Bars under 8 pixels with a visible fill colour use a plain FillRectangle instead of
		// UIBrush.Draw. The AboveZero variants are used when the visible minimum is not negative.
		if (m_barWidth < 8 && m_actBrush.Color.A > 0) {
			if (visibleYRange.Min >= 0) {
				return new DrawBarDelegate(DrawSolidBarsAboveZero);
			} else {
				return new DrawBarDelegate(DrawSolidBars);
			}
		} else {
			if (visibleYRange.Min >= 0) {
				return new DrawBarDelegate(DrawBrushBarsAboveZero);
			} else {
				return new DrawBarDelegate(DrawBrushBars);
			}
		}
	}

	private UIBrush m_bar = new UIBrush();
	private UIBrush m_selBar = new UIBrush();
	private bool m_bUserDefinedBar;
	private bool m_bUserDefinedSelBar;
	private int m_GapWidth = 15;
	private int m_minGapWidth = 1;
	private bool m_ValueLabelsOutsideBar;

	/// <summary>
	/// Delegate used for drawing the bars during painting.
	/// </summary>
	protected DrawBarDelegate DrawBarFunc;

	private UIBrush m_actUIBrush, m_actSelUIBrush;
	private SolidBrush m_actBrush, m_actSelBrush;
	internal int m_barWidth, m_xBarShift, m_y0;

	/// <summary>
	/// Draw column using cheap solid brush to improve performance in case of small bars.
	/// </summary>
	private void DrawSolidBars(UIPaintEventArgs e, int x, int y, int h, bool bSelected) {
		// h > 0 fills from y down to the baseline, and h < 0 fills from the baseline down by -h.
		// Zero height draws nothing.
		if (h > 0) {
			e.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, y, m_barWidth, h);
		} else if (h < 0) {
			e.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, m_y0, m_barWidth, -h);
		}
	}

	/// <summary>
	/// Draw column using cheap solid brush to improve performance in case of small bars.
	/// </summary>
	private void DrawSolidBarsAboveZero(UIPaintEventArgs e, int x, int y, int h, bool bSelected) {
		e.Graphics.FillRectangle(bSelected ? m_actSelBrush : m_actBrush, x, y, m_barWidth, h);
	}

	private void DrawBrushBars(UIPaintEventArgs e, int x, int y, int h, bool bSelected) {
		UIBrush br = bSelected ? m_actSelUIBrush : m_actUIBrush;
		if (h > 0) {
			br.Draw(e, new Rectangle(x, y, m_barWidth, h));
		} else if (h < 0) {
			br.Draw(e, new Rectangle(x, m_y0, m_barWidth, -h));
		}
	}

	private void DrawBrushBarsAboveZero(UIPaintEventArgs e, int x, int y, int h, bool bSelected) {
		if (h > 0) {
			UIBrush br = bSelected ? m_actSelUIBrush : m_actUIBrush;
			br.Draw(e, new Rectangle(x, y, m_barWidth, h));
		}
	}

	/// <summary>
	/// Delegate for drawing the bar
	/// </summary>
	protected internal delegate void DrawBarDelegate(UIPaintEventArgs e, int x, int y, int h, bool bSelected);
}

}
