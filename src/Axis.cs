/*
 * Keeps two chart collections and a series view. LevelCollection stores reference levels for an
 * owning axis and draws them, plus a zero line, as straight lines across the plot.
 * SeriesCollection stores the series of a TableSeries and reports each insert and removal back to
 * that owner. SeriesView maps a series against the X axis's argument series into pixel points,
 * using linear X and Y transformations, and paints point labels beside those points. Initialize
 * must run before Points or OnPaintPointLabels are used, because it sets the chart rectangle, the
 * transformations and the point shift that the cached m_points depend on;
 * OnVisibleArgumentRangeChanged empties that cache.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Xml.Serialization;

using Renvaren.UIElements;
using Renvaren.Controls.CommonControls;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Class that represents a collection of levels.
	/// </summary>
	public class LevelCollection : System.Collections.CollectionBase, IUISerializable
	{
		/// <summary>
		/// Owning axis. Property changes are reported to it, and both draw methods read its visible
		/// range, transformation and m_levels list through it.
		/// </summary>
		internal UIAxis m_axis;
		/// <summary>
		/// Stays null until Color or Thickness is set to a new value. Until then the Pen property
		/// falls back to the shared m_defaultPen.
		/// </summary>
		private Pen m_pen;
		private bool m_bVisible = true;

		/// <summary>
		/// Static, so every LevelCollection shares this pen. Dispose releases only m_pen, never
		/// this one.
		/// </summary>
		internal static Pen m_defaultPen = new Pen(Color.DarkGray);

		public LevelCollection(UIAxis owner)
		{
			m_axis = owner;
		}

		/// <summary>
		/// Each slot is set to null before its Level is disposed, then the custom pen is released,
		/// so Color and Thickness report the defaults again afterwards.
		/// </summary>
		internal void Dispose()
		{
			// The count is read once into i, before the loop starts.
			for(int i = Count, j = 0; j < i; j++)
			{
				Level level = InnerList[j] as Level;
				if(level != null)
				{
					InnerList[j] = null;
					level.Dispose();
				}
			}
			if(m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
			OnClear();
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get 
			{
				return m_bVisible;
			}
			set 
			{
				if (m_bVisible != value)
				{
					m_bVisible = value;
					// Reports a ViewChange only when the value actually changes.
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Visible");
				}
			}
		}

		/// <summary>
		/// The getter returns the default pen's color while no custom pen exists. The setter
		/// compares against that effective color, so setting DarkGray on a fresh collection creates
		/// no pen and raises no notification.
		/// </summary>
		public Color Color
		{
			get
			{
				if (m_pen == null)
				{
					return m_defaultPen.Color;
				}
				else
				{
					return m_pen.Color;
				}
			}
			set
			{
				if (Color != value)
				{
					if (m_pen == null)
					{
						m_pen = new Pen(value);
					}
					else
					{
						m_pen.Color = value;
					}
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Color");
				}
			}
		}

		/// <summary>
		/// The getter truncates the pen width to int. The setter creates a pen in the default color
		/// when none exists yet, then applies the width.
		/// </summary>
		[DefaultValue(1)]
		public int Thickness
		{
			get 
			{
				if (m_pen == null) 
				{
					return 1;
				}
				else
				{
					return (int)m_pen.Width;
				}
			}
			set 
			{
				if (Thickness != value)
				{
					if (m_pen == null) 
					{
						m_pen = new Pen(m_defaultPen.Color);
					}
					m_pen.Width = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Width");
				}
			}
		}

		internal Pen Pen
		{
			get 
			{
				if (m_pen != null) 
				{
					return m_pen;
				}
				return m_defaultPen;
			}
		}

		/// <summary>
		/// Same result as IndexOf.
		/// </summary>
		public int GetChildIndex(Level child)
		{
			return List.IndexOf(child);
		}

		public int IndexOf(Level value)
		{
			return List.IndexOf(value);
		}

		public bool Contains(Level value)
		{
			return List.Contains(value);
		}

		public int Add(Level value)
		{
			return List.Add(value);
		}

		public int Add(double value)
		{
			return List.Add(new Level(value));
		}

		public int Add(double value, Color color)
		{
			return List.Add(new Level(value, color));
		}

		public void Insert(int index, Level value)
		{
			List.Insert(index, value);
		}

		public void Remove(Level value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// An out-of-range get returns null instead of throwing, and an out-of-range set is
		/// ignored.
		/// </summary>
		public Level this[int index] 
		{
			get
			{
				if (index >= 0 && index < List.Count)
				{
					return (Level)InnerList[index];
				}
				return null;
			}
			set
			{
				if (index >= 0 && index < List.Count)
				{
					List[index] = value;
				}
			}
		}

		/// <summary>
		/// Sets the level's owner back-reference and raises a ViewChange. Values that are not Level
		/// get neither.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			Level level = value as Level;
			if (level != null)
			{
				level.m_owner = this;
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Add");
			}
			base.OnInsertComplete(index, value);
		}

		/// <summary>
		/// Clears the owner back-reference so a removed level no longer points at this collection.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			Level level = value as Level;
			if (level != null)
			{
				level.m_owner = null;
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "LevelCollection.Remove");
			}
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// Draws vertical lines from y1 to y2 at the X pixel of each value. The zero line uses this
		/// collection's pen and appears only on a Numeric scale whose range strictly straddles 0:
		/// for -10..10 it is drawn at ToPixelPosition(0), for 0..10 it is not. Each level in the
		/// axis's m_levels is drawn with its own pen when its value lies in the inclusive visible
		/// range.
		/// </summary>
		internal void DrawHorizontal(Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_bVisible)
			{
				ValueRange visibleRange = m_axis.VisibleRange;
				int position;
				if (visibleRange.m_min < 0 && visibleRange.m_max > 0 && m_axis.ScaleType == ScaleType.Numeric)
				{
					position = m_axis.m_transformation.ToPixelPosition(0d);
					g.DrawLine(this.Pen, position, y1, position, y2);
				}
				double value;
				int pixel;
				foreach(Level level in m_axis.m_levels)
				{
					value = level.Value;
					if (visibleRange.m_min <= value && visibleRange.m_max >= value)
					{
						pixel = m_axis.m_transformation.ToPixelPosition(value);
						g.DrawLine(level.Pen, pixel, y1, pixel, y2);
					}
				}
			}
		}

		/// <summary>
		/// Same rules as DrawHorizontal, but the transformation gives a Y pixel, and horizontal
		/// lines are drawn from x1 to x2.
		/// </summary>
		internal void DrawVertical(Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_bVisible)
			{
				ValueRange visibleRange = m_axis.VisibleRange;
				
				int position;
				if (visibleRange.m_min < 0 && visibleRange.m_max > 0 && m_axis.ScaleType == ScaleType.Numeric)
				{
					position = m_axis.m_transformation.ToPixelPosition(0d);
					g.DrawLine(this.Pen, x1, position, x2, position);
				}

				double value;
				int pixel;
				foreach(Level level in m_axis.m_levels)
				{
					value = level.Value;
					if (visibleRange.m_min <= value && visibleRange.m_max >= value)
					{
						pixel = m_axis.m_transformation.ToPixelPosition(value);
						g.DrawLine(level.Pen, x1, pixel, x2, pixel);
					}
				}
			}
		}

		/// <summary>
		/// Serializes the items under the element name "Levels".
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadCollection(this, "Levels", null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Levels", false);
		}
	}

	/// <summary>
	/// This class represents collection of series
	/// </summary>
	public class SeriesCollection : System.Collections.CollectionBase, IUISerializable
	{
		/// <summary>
		/// Receives OnColumnAdded and OnColumnRemoved for every Series inserted into or removed
		/// from this collection.
		/// </summary>
		internal TableSeries m_owner;

		public SeriesCollection(TableSeries owner)
		{
			this.m_owner = owner;
		}

		/// <summary>
		/// Walks from the back, setting each slot to null before disposing its series. The OnClear
		/// override skips null slots, so the Clear that follows sends no OnColumnRemoved for series
		/// disposed here.
		/// </summary>
		internal void Dispose()
		{
			for (int i = Count - 1;i >= 0;i--)
			{
				Series series = InnerList[i] as Series;
				if (series != null)
				{
					InnerList[i] = null;
					series.Dispose();
				}
			}
			Clear();
		}

		/// <summary>
		/// Returns the first series whose DisplayType is Arguments, or null when there is none.
		/// </summary>
		internal Series GetIndependentSeries
		{
			get
			{
				for (int i = 0;i < Count;i++)
				{
					Series series = (Series)InnerList[i];
					if (series.DisplayType == DisplayType.Arguments)
					{
						return series;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the first series with PrimaryData when bPrimary is true, otherwise the first
		/// with SecondaryData, or null.
		/// </summary>
		internal Series GetDataSeries(bool bPrimary)
		{
			DisplayType type = bPrimary == true ? DisplayType.PrimaryData : DisplayType.SecondaryData;
			for (int i = 0;i < Count;i++)
			{
				if (this[i].DisplayType == type)
					return this[i];
			}
			return null;
		}

		public int GetChildIndex(Series child)
		{
			return List.IndexOf(child);
		}

		public int IndexOf(Series value)
		{
			return List.IndexOf(value);
		}

		public bool Contains(Series value)
		{
			return List.Contains(value);
		}

		public int Add(Series value)
		{
			return List.Add(value);
		}

		public void Insert(int index, Series value)
		{
			List.Insert(index, value);
		}

		public void Remove(Series value)
		{
			List.Remove(value);
		}

		public Series this[int index] 
		{
			get
			{
				if (index >= 0 && index < List.Count)
				{
					return (Series)InnerList[index];
				}
				return null;
			}
			set
			{
				if (index >= 0 && index < List.Count)
				{
					List[index] = value;
				}
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			Series series = value as Series;
			if (series != null)
			{
				m_owner.OnColumnAdded(series);
			}
			base.OnInsertComplete(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			Series series = value as Series;
			if (series != null)
			{
				m_owner.OnColumnRemoved(series);
			}
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// CollectionBase.Clear calls OnClear and then empties the list without calling
		/// OnRemoveComplete for each item. This override calls it for every non-null item, so the
		/// owner is told about each removed column.
		/// </summary>
		protected override void OnClear()
		{
			for (int i = 0;i < Count;i++)
			{
				if (InnerList[i] != null)
					OnRemoveComplete(i, InnerList[i]);
			}
			base.OnClear();
		}

		/// <summary>
		/// Largest Count among the series, or 0 when the collection is empty. For series counts 3,
		/// 7 and 5 it returns 7.
		/// </summary>
		internal int MaxDataIndex
		{
			get
			{
				int maxIndex = 0;
				for (int i = Count - 1;i >= 0;i--)
				{
					int count = ((Series)InnerList[i]).Count;
					if (maxIndex < count)
						maxIndex = count;
				}
				return maxIndex;
			}
		}

		/// <summary>
		/// Hands the same argument series to every series in the collection.
		/// </summary>
		internal void SetArguments(Series argument)
		{
			for (int i = 0;i < Count;i++)
				this[i].SetArguments(argument);
		}

		/// <summary>
		/// Serializes the items under the element name "SeriesItem".
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadCollection(this, "SeriesItem", null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "SeriesItem", false);
		}
	}

	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class SeriesView : IDisposable, IThemeable, IUISerializable, ICopyable
	{
		#region Constructors
		/// <summary>
		/// Nothing is set up when series is null. Otherwise the series colors are applied only when
		/// the series color's alpha is non-zero, and then the current theme's style is applied.
		/// </summary>
		public SeriesView(Series series)
		{
			m_series = series;
			if (m_series != null)
			{
				if (series.Color.A != 0)
					OnSeriesColorChanged(series.m_colors);
				UIThemeManager.CurrentTheme.ApplyStyle(this);
			}
		}
		/// <summary>
		/// Does nothing here. Derived views can override it to release their own resources.
		/// </summary>
		public virtual void Dispose()
		{
		}
		#endregion

		#region Overriden Things
		public virtual void Copy(object themeObject)
		{
		}
		#endregion

		#region Fields
		protected internal bool m_bSharePointSpace = false;

		internal Series m_series;
		internal Series m_arguments;
		/// <summary>
		/// Default means "use DefaultPointLocation()". See the PointLocation property.
		/// </summary>
		internal PointLocation m_pointLocation;
		internal int m_pointWidth;
		/// <summary>
		/// Pixel shift that Initialize adds to m_X.m_A. For BetweenTickmarks it also includes half
		/// the axis point spacing.
		/// </summary>
		private int m_pointShift;

		internal int m_defaultLabelAngle = 45;
		internal int m_defaultPointDistance = 5;
		internal PointLocation m_defaultPointLocation = PointLocation.OnTickmark;

		/// <summary>
		/// First visible argument index. The Points getter advances it, together with
		/// m_firstValueIndex, past leading NaN values.
		/// </summary>
		private int m_firstArgumentIndex;
		private int m_firstValueIndex;
		/// <summary>
		/// Cache of pixel points. Null means the next Points read recomputes them.
		/// </summary>
		protected Point[] m_points;
		/// <summary>
		/// When points are scaled, each entry holds the vertical pixel spread of the values that
		/// fell into one pixel column.
		/// </summary>
		protected int[] m_dataRange;
		/// <summary>
		/// Last value that was mapped. The cached Points path compares it with the current last
		/// value, so that only the final point is refreshed.
		/// </summary>
		private double m_lastCalculatedValue;
		/// <summary>
		/// Series VisibleCount at the time Points was last computed. Initialize empties the cache
		/// when the count differs.
		/// </summary>
		private int m_lastCalculatedVisibleCount;

		internal Point m_origin = Point.Empty;
		// pro mouse hit
		internal int m_hitDelta = Constants.DPIScaleX(5);
		/// <summary>
		/// The axis X offset as SetX last saw it, without the point shift. SetX compares against
		/// this rather than m_X.m_A, because Initialize adds the shift to m_X.m_A.
		/// </summary>
		private double m_A;
		/// <summary>
		/// True when the visible arguments span fewer pixels than there are points. Points then
		/// uses OnScalePoints instead of OnCalculatePoints.
		/// </summary>
		internal bool m_bXDataScaleNeeded;
		internal Transformation m_X = Transformation.Empty;
		internal Transformation m_Y = Transformation.Empty;
		/// <summary>
		/// Number format for point labels. SetY refreshes it from the series and falls back to "0"
		/// when the series format is null or empty.
		/// </summary>
		private string m_labelFormat = "0";

#region ValueToPixel helpers
		/// <summary>
		/// Font and fore brush picked once per OnPaintPointLabels call, from the label when it has
		/// them, otherwise from the chart.
		/// </summary>
		private Font m_curFont;
		private SolidBrush m_curForeBrush;
#endregion

#region ValueToPixel helpers
		/// <summary>
		/// Label offset from its point, derived from the label angle and distance in
		/// OnPaintPointLabels and read by LabelBounds.
		/// </summary>
		internal int x_offset = 0;
		internal int y_offset = 0;
#endregion
		/// <summary>
		/// Plot area for the current label pass. LabelBounds flips a label below its point when the
		/// label would rise above this area's top.
		/// </summary>
		internal Rectangle m_chartArea;
		/// <summary>
		/// Set by Initialize. OnScalePoints creates one bucket per pixel column between its Left
		/// and Right.
		/// </summary>
		private Rectangle m_chartRect = Rectangle.Empty;
		#endregion

		#region Properties

		[XmlIgnore]
		protected Point ChartLocation
		{
			get
			{
				return m_origin;
			}
		}

		/// <summary>
		/// The setter compares against the effective value. With m_pointLocation Default and a
		/// default of OnTickmark, setting OnTickmark changes nothing: the value stays Default and
		/// is not serialized.
		/// </summary>
		[XmlIgnore()]
		public PointLocation PointLocation
		{
			get 
			{
				if (m_pointLocation == PointLocation.Default)
				{
					return DefaultPointLocation();
				}
				return m_pointLocation;
			}
			set 
			{
				if (this.PointLocation != value)
				{
					m_pointLocation = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointLocation");
				}
			}
		}

		protected virtual bool ShouldSerializePointLocation()
		{
			return (m_pointLocation != PointLocation.Default);
		}

		protected virtual PointLocation DefaultPointLocation()
		{
			return m_defaultPointLocation;
		}

		/// <summary>
		/// Returns Half of PointSpacing. Needed for proper bounds count. See BoundsOnTickmark and BoundsBetweenTickmarks
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointSpacingCenterOffsetX
		{
			get
			{
				return m_pointShift;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointWidth
		{
			get
			{
				return m_pointWidth;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Series Series
		{
			get {return m_series;}
		} 

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Series Arguments
		{
			get {return m_arguments;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool IsSelected
		{
			// A series counts as selected when its selected index is 0 or more.
			get {return m_series.m_selectedIndex >= 0;}
		}
	
		#endregion

		#region Methods
		#region Hit test, Viewport stuff
		/// <summary>
		/// Default implementation checks whether the point is on marker
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public virtual int HitTest(System.Drawing.Point p)
		{
			// Delegates to the series markers.
			return m_series.Markers.HitTest(this, p);
		}

		/// <summary>
		/// Turns the series selection into an offset from the first visible index. It returns -1
		/// when nothing is selected or the selection lies outside the visible range. With selection
		/// 12 and visible range 10..20 it returns 2.
		/// </summary>
		internal int GetViewSelection()
		{
			int selectedIndex = m_series.m_selectedIndex;
			if (selectedIndex < 0)
			{
				return -1;
			}
			if (selectedIndex < m_series.FirstVisibleIndex || selectedIndex > m_series.LastVisibleIndex)
			{
				return -1;
			}
			return selectedIndex - m_series.FirstVisibleIndex;
		}

		/// <summary>
		/// Gives a full-height rectangle of the chart area, one point width wide and centered on
		/// the argument's X pixel. SetX sets the width from the axis point spacing, so xPos 100
		/// with spacing 10 spans 95 to 105.
		/// </summary>
		public virtual Rectangle Bounds(UIChart chart, int idx, BoundsType type)
		{

			SetX(chart.AxisX);
			double dblIndex = chart.Arguments.ToDouble(idx);
			int top, height, xPos;
			Rectangle rect = chart.ChartArea;
			top = rect.Top;
			height = chart.ChartArea.Height;

			xPos = m_X.ToPixelPosition(dblIndex);

			return new Rectangle(xPos - m_pointWidth / 2, top, m_pointWidth, height);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Transformation X
		{
			get
			{
				return m_X;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Transformation Y
		{
			get
			{
				return m_Y;
			}
		}

		[Obsolete("Function is obsoleted, please use property X.ToPixelPosition instead.")]
		public int ArgumentToPixelX(double x)
		{
			return m_X.ToPixelPosition(x);
		}

		/// <summary>
		/// Linear mapping A + x*B, truncated to int. After Initialize, m_X.m_A already includes the
		/// point shift.
		/// </summary>
		public int ArgumentByIndexToPixelX(int idx)
		{
			double x = m_arguments.ToDouble(idx);
			return (int)(m_X.m_A + x * m_X.m_B);
		}

		[Obsolete("Function is obsoleted, please use property Y.ToPixelPosition instead.")]
		public int ValueToPixelY(double y)
		{
			return m_Y.ToPixelPosition(y);
		}

		/// <summary>
		/// Same mapping as ArgumentByIndexToPixelX, using the Y transformation and the series value
		/// at idx.
		/// </summary>
		public int ValueByIndexToPixelY(int idx)
		{
			double y = m_series.ToDouble(idx);
			return (int)(m_Y.m_A + y * m_Y.m_B);
		}

		/// <summary>
		/// The index reads both the argument series and the value series, so the two are expected
		/// to line up index by index.
		/// </summary>
		public Point ValueToPoint(int idx)
		{
			double x = m_arguments.ToDouble(idx);
			double y = m_series.ToDouble(idx);
			return new Point((int)(m_X.m_A + x * m_X.m_B), (int)(m_Y.m_A + y * m_Y.m_B));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int XFirstSeriesIndex
		{
			get
			{
				return m_firstArgumentIndex;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int YFirstSeriesIndex
		{
			get
			{
				return m_firstValueIndex;
			}
		}
		#endregion

		protected int[] DataRanges
		{
			get
			{
				return m_dataRange;
			}
		}

		/// <summary>
		/// Computes the points lazily. The visible count is capped at the series' VisibleCount, and
		/// the result is empty when there is nothing visible or no first argument. Leading NaN
		/// values are skipped by moving both first indexes forward, and trailing NaN values by
		/// shrinking the count. Example: for values NaN, NaN, 3, 4, NaN with five visible, both
		/// indexes move forward by 2 and the count falls from 5 to 3, then to 2.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal Point[] Points
		{
			get
			{
				if (m_points == null)
				{
					int visibleArgumentsCount = m_arguments != null ? m_arguments.VisibleCount : 0;
					m_lastCalculatedVisibleCount = m_series.VisibleCount;

					if (visibleArgumentsCount > m_lastCalculatedVisibleCount)
						visibleArgumentsCount = m_lastCalculatedVisibleCount;

					m_dataRange = null;
					if ((visibleArgumentsCount <= 0) || (m_firstArgumentIndex < 0))						
					{
						//ignore empty series
						m_points = (new Point[0]);
					}
					else
					{
						while (visibleArgumentsCount > 0 && double.IsNaN(m_series.ToDouble(m_firstValueIndex)))
						{
							++m_firstArgumentIndex;
							++m_firstValueIndex;
							--visibleArgumentsCount;
						}
						while (visibleArgumentsCount > 0 && double.IsNaN(m_series.ToDouble(m_firstValueIndex+visibleArgumentsCount-1)))
						{
							--visibleArgumentsCount;
						}
						if (visibleArgumentsCount <= 0)
							m_points = (new Point[0]);
						else if (m_bXDataScaleNeeded)
							m_points = OnScalePoints(ref m_dataRange, m_firstArgumentIndex, m_firstValueIndex, visibleArgumentsCount, m_X.m_B);
						else
						{
							m_lastCalculatedValue = m_series.ToDouble(m_firstValueIndex + visibleArgumentsCount - 1);
							m_points = (OnCalculatePoints(m_firstArgumentIndex, m_firstValueIndex, visibleArgumentsCount));
						}
					}
				}
				else if (!m_bXDataScaleNeeded)// these are calculated only for non m_bXDataScaleNeeded case -> points count = series.count
				{
					int pointsCount = m_points.Length;
					if (pointsCount > 0)
					{
						int lastIdx = pointsCount - 1;
						double dblLastValue = m_series.ToDouble(m_firstValueIndex + lastIdx);
						if (m_lastCalculatedValue != dblLastValue)
						{
							m_lastCalculatedValue = dblLastValue;
							m_points[lastIdx].Y = m_Y.ToPixelPosition(m_lastCalculatedValue);
						}
					}
				}
				return m_points;
			}
		}

		/// <summary>
		/// Creates one bucket per pixel column of the chart rectangle; X = int.MaxValue marks an
		/// empty column. Each non-NaN value inside the horizontal bounds updates its column's
		/// minimum and maximum Y pixel, clamped to the chart top and bottom. Occupied columns are
		/// then packed to the front, with Y set to the largest pixel value, and dataRange set to
		/// the maximum minus the minimum. Example: with Left 10 and Right 19 there are 10 columns,
		/// and X values 12.3 and 12.8 both land in column index 2.
		/// </summary>
		protected virtual Point[] OnScalePoints(ref int[] dataRange, int firstArgumentIndex, int firstValueIndex, int count, double scale)
		{
			int chartLeft = m_chartRect.Left;
			int chartRight = m_chartRect.Right;
			int chartTop = m_chartRect.Top;
			int chartBottom = m_chartRect.Bottom;

			int delta = chartRight - chartLeft + 1;
			int idx = chartLeft - 1;
			int didx = 0;

			if (delta < 0)
				return null;

			Point[] points = new Point[delta];
			int[] minValues = new int[delta];
			int[] maxValues = new int[delta];
			for (int i = 0;i < delta;i++)
			{
				points[i].X = int.MaxValue;
				minValues[i] = chartBottom;
				maxValues[i] = chartTop;
			}

			for (int i = 0;i < count;i++)
			{
				double posX = m_X.m_A + m_arguments.ToDouble(firstArgumentIndex+i)*m_X.m_B;
				if (posX >= chartLeft && posX <= chartRight)
				{
					int devposX = (int)posX;
					double value = m_series.ToDouble(firstValueIndex+i);
					if (!double.IsNaN(value))
					{
						if (devposX != idx)
						{
							idx = devposX;
							didx = idx - chartLeft;
							points[didx].X = devposX;
						}
						value = m_Y.m_A + value*m_Y.m_B;
						if (value < minValues[didx])
						{
							if (value < chartTop)
								minValues[didx] = chartTop;
							else
								minValues[didx] = (int)value;
						}
						if (value > maxValues[didx])
						{
							if (value > chartBottom)
								maxValues[didx] = chartBottom;
							else
								maxValues[didx] = (int)value;
						}
					}
				}
			}
			// j counts the occupied columns. Since j never passes i, copying into index j never
			// overwrites a column that is still to be read.
			int j = 0;
			dataRange = new int[delta];
			for (int i = 0;i < delta;i++)
			{
				if (points[i].X != int.MaxValue)
				{
					points[j].X = points[i].X;
					points[j].Y = maxValues[i];
					dataRange[j] = maxValues[i] - minValues[i];
					j++;
				}
			}
			if (j < delta)
			{
				ArrayEx.Resize(ref points, j); 
				ArrayEx.Resize(ref dataRange, j); 
			}
			return points;
		}

		/// <summary>
		/// Maps each value pair straight through both linear transformations, one point per value.
		/// No bucketing is done.
		/// </summary>
		protected virtual Point[] OnCalculatePoints(int firstArgumentIndex, int firstValueIndex, int count)
		{
			Point[] pts = new Point[count];
			double posX = m_X.m_A;
			double posY = m_Y.m_A;
			for (int i = 0;i < count;i++)
			{
				double itemX = m_arguments.ToDouble(firstArgumentIndex++);
				double itemY = m_series.ToDouble(firstValueIndex++);
				pts[i].X = (int)(posX + itemX*m_X.m_B);
				pts[i].Y = (int)(posY + itemY*m_Y.m_B);
			}
			return pts;
		}

		/// <summary>
		/// Empties the point cache, so the next Points read recomputes from scratch.
		/// </summary>
		protected internal virtual void OnVisibleArgumentRangeChanged()
		{
			m_points = null;
			m_dataRange = null;
		}

		protected internal virtual void OnSeriesColorChanged(SeriesColor color)
		{
 
		}

		/// <summary>
		/// Takes the argument series and point width from the axis. The transformation is adopted,
		/// and the scaling need rechecked, only when the axis offset, the scale or the first
		/// visible argument has changed. Example: 1000 arguments from 0 to 999 at B = 0.5 span 499
		/// pixels, which is less than 1000, so scaling is used.
		/// </summary>
		internal void SetX(UIAxis x)
		{
			m_arguments = x.m_series;
			m_pointWidth = x.m_pointSpacing;

			if (x.m_transformation.m_A != m_A || x.m_transformation.m_B != m_X.m_B || m_firstArgumentIndex != m_arguments.FirstVisibleIndex)
			{
				m_X = x.m_transformation;
				m_A = x.m_transformation.m_A;

				if ((m_firstArgumentIndex = m_arguments.FirstVisibleIndex) >= 0)
				{
					int count = m_arguments.VisibleCount;
					double minArgument = m_arguments.ToDouble(m_firstArgumentIndex);
					double maxArgument = m_arguments.ToDouble(m_firstArgumentIndex + count - 1);
					int delta = (int)(m_X.m_B*(maxArgument - minArgument));
					m_bXDataScaleNeeded = delta < count;
					OnVisibleArgumentRangeChanged();			
				}
			}
			else
			{
				// Puts m_X.m_A back to the axis offset, so the shift Initialize adds next is
				// applied to the axis value rather than on top of a shift already added.
				m_X.m_A = x.m_transformation.m_A;
			}
		}

		/// <summary>
		/// Empties the cache only when the Y transformation differs. The label format is re-read
		/// from the series on every call.
		/// </summary>
		internal void SetY(Transformation y)
		{
			if (!m_Y.Equals(y))
			{
				m_Y = y;
				OnVisibleArgumentRangeChanged();			
			}
			m_labelFormat = m_series.ValueFormat;
			if (string.IsNullOrEmpty(m_labelFormat))
			{
				m_labelFormat = "0";
			}
		}

		/// <summary>
		/// Returns the ammount of values to be drawn
		/// </summary>
		/// <param name="e"></param>
		/// <param name="pointShift"></param>
		/// <param name="pointWidth"></param>
		/// <returns></returns>
		internal int Initialize(UIChartPaintEventArgs e, int pointShift, int pointWidth)
		{
			m_chartRect = e.Chart.ChartArea;

			SetX(e.m_axisX);
			SetY(e.m_axisY.m_transformation);
			m_pointWidth = pointWidth;
			int previousShift = m_pointShift;
			m_pointShift = pointShift;
			if (this.PointLocation == PointLocation.BetweenTickmarks)
			{
				m_pointShift += (int)(e.m_axisX.ActualPointSpacing / 2d);
			}

			m_arguments = e.AxisX.m_series;
			int firstArgumentIndex = m_arguments.FirstVisibleIndex;
			int firstValueIndex = m_series.FirstVisibleIndex;
			if (firstArgumentIndex != m_firstArgumentIndex || firstValueIndex != m_firstValueIndex)
			{
				m_firstArgumentIndex = firstArgumentIndex;
				m_firstValueIndex = firstValueIndex;
				OnVisibleArgumentRangeChanged();
			}
			if (m_points != null)
			{
				if (m_lastCalculatedVisibleCount != m_series.VisibleCount || m_pointShift != previousShift)
				{
					OnVisibleArgumentRangeChanged();
				}
			}
			m_X.m_A += m_pointShift;
			return m_series.Count;
		}

		private string GetDefaultLabelText(double value, string format)
		{
			return value.ToString();
		}

		protected internal virtual void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
		}

		/// <summary>
		/// Empties the cache before forwarding the change to the series.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedFlags change, string name)
		{
			OnVisibleArgumentRangeChanged();
			if (m_series != null)
			{
				m_series.OnPropertyChanged(change, name);
			}
		}


		protected internal virtual void ScaleElement(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
		}

		#region DrawValueToPixel
		/// <summary>
		/// Normalizes the angle to the range -180..180, converts it to radians and derives the
		/// offsets with +0.5 before the cast. For distance 5 at 45°, both offsets are 4. At 270°
		/// the angle becomes -90°, giving x 0 and y -4. The padding includes the box border
		/// thickness, and +0.999 rounds measured sizes up.
		/// </summary>
		protected internal virtual void OnPaintPointLabels(UIChartPaintEventArgs e, Rectangle chartArea, PointLabels label)
		{
			LabelView view = label.LabelView;
			UIChart chart = e.Chart;

			double angle = label.Angle;
			double dangle = angle > 180 ? (angle - 360) : angle;
			int pointDistance = label.PointDistance;
			Pen linePen = label.LinePen;
			UIBrush boxBrush = label.BoxBrush;

			int textPadding = label.TextPadding + (((boxBrush != null) && (boxBrush.BorderThickness > 0)) ? boxBrush.BorderThickness : 0);
			int paddingSize2 = textPadding * 2;
			
			m_curFont = label.Font == null ? chart.Font : label.Font;
			m_curForeBrush = label.ForeBrush == null ? chart.ActualDrawObjects.ForeBrush : label.ForeBrush;
			
			dangle = dangle * Math.PI / 180.0;
			x_offset = (int)(pointDistance*Math.Cos(dangle) + 0.5);
			y_offset = (int)(pointDistance*Math.Sin(dangle) + 0.5);
			
            int strsizeX;
            int strsizeY;
            Graphics g = e.Graphics;
			m_chartArea = chartArea;
			Rectangle labelRect;
			int idx, screenX, screenY;
			double pointY, pointX;
			string labelText;
			SizeF sizeF;

			// Draws a single label for m_selectedIndex when the display type is
			// VisibleForSelectedPoint and IsSelected is false. The label is drawn only if that
			// index lies within the visible range.
			if (label.DisplayType == PointDisplayType.VisibleForSelectedPoint && !m_series.IsSelected)
			{
				idx = m_series.m_selectedIndex;
				if(idx >= m_series.FirstVisibleIndex && idx <= m_series.LastVisibleIndex)
				{
					pointY = m_series.ToDouble(idx);
					pointX = Arguments.ToDouble(idx);
					labelText = GetPointLabel(idx);
					sizeF = g.MeasureString(labelText, m_curFont);
					strsizeX = (int)(sizeF.Width + 0.999) + paddingSize2;
					strsizeY = (int)(sizeF.Height + 0.999) + paddingSize2;

					screenX = m_X.ToPixelPosition(pointX);
					screenY = m_Y.ToPixelPosition(pointY);
					labelRect = LabelBounds(idx, screenX, screenY, strsizeX, strsizeY, view);

					// Draws the box first, then the link line, then the text, so the text ends up
					// on top.
					if (boxBrush != null)
					{
						boxBrush.Draw(e, labelRect);
					}
					if (linePen != null)
					{
						DrawLink(g, screenX, screenY, labelRect, linePen);
					}
					g.DrawString(labelText, m_curFont, m_curForeBrush, labelRect.Left + textPadding, labelRect.Top + textPadding);
				}			
			}
			else	// default DisplayType
			{
				// Walks the point array alongside value indexes starting at m_firstValueIndex. It
				// stops at whichever comes first, the end of the array or LastVisibleIndex.
				Point[] pts = Points;
				if (pts != null)
				{
					int firstIdx = m_firstValueIndex;
					int lastIdx = m_series.LastVisibleIndex;
					int cnt = pts.Length;

					int k = 0;
					for(int i = 0; i < cnt && firstIdx <= lastIdx; i++)
					{
						pointY = m_series.ToDouble(firstIdx);
						labelText = GetPointLabel(firstIdx);
						sizeF = g.MeasureString(labelText, m_curFont);
						strsizeX = (int)(sizeF.Width + 0.999) + paddingSize2;
						strsizeY = (int)(sizeF.Height + 0.999) + paddingSize2;
						screenX = pts[k].X;
						screenY = pts[k].Y;
						labelRect = LabelBounds(firstIdx, screenX, screenY, strsizeX, strsizeY, view);
					
						if (boxBrush != null)
						{
							boxBrush.Draw(e, labelRect);
						}
						if (linePen != null)
						{
							DrawLink(g, screenX, screenY, labelRect, linePen);
						}
						g.DrawString(labelText, m_curFont, m_curForeBrush, labelRect.Left + textPadding, labelRect.Top + textPadding);
						firstIdx++;
						k++;
					}
				}
			}
		}

		/// <summary>
		/// Joins the point to the nearest side of the box: the left, right or horizontal center,
		/// combined with the bottom, top or vertical middle. A box to the right of and above the
		/// point gets a line to its bottom-left corner. A point inside the box gets a line to the
		/// box center.
		/// </summary>
		private void DrawLink(Graphics g, int x, int y, Rectangle box, Pen linkPen)
		{
			if (box.X > x)
			{
				if (box.Bottom < y)
				{
					g.DrawLine(linkPen, x, y, box.X, box.Bottom);
				}
				else if (box.Y > y)
				{
					g.DrawLine(linkPen, x, y, box.X, box.Y);
				}
				else
				{
					g.DrawLine(linkPen, x, y, box.X, box.Y +  box.Height/2);
				}
			}
			else if (box.Right < x)
			{
				if (box.Bottom < y)
				{
					g.DrawLine(linkPen, x, y, box.Right, box.Bottom);
				}
				else if (box.Y > y)
				{
					g.DrawLine(linkPen, x, y, box.Right, box.Y);
				}
				else
				{
					g.DrawLine(linkPen, x, y, box.Right, box.Y + box.Height/2);
				}
			}
			else
			{
				if (box.Bottom < y)
				{
					g.DrawLine(linkPen, x, y, box.X + box.Width/2, box.Bottom);
				}
				else if (box.Y > y)
				{
					g.DrawLine(linkPen, x, y, box.X + box.Width/2, box.Top);
				}
				else
				{
					g.DrawLine(linkPen, x, y, box.X + box.Width/2, box.Top + box.Height/2 );
				}	
			}
		}
 
		/// <summary>
		/// Formats the value through the series' label delegate, using m_labelFormat.
		/// </summary>
		protected virtual string GetPointLabel(int idx)
		{
			return m_series.m_GetValueLabel(m_series.ToDouble(idx), m_labelFormat);
		}

		/// <summary>
		/// A positive y_offset puts the box above the point, zero centers it on the point, and a
		/// negative one puts it below. If the box's top would fall above the chart area's top, it
		/// moves below the point and xOffset is mirrored. Example: point (100, 50), size 40×20,
		/// offsets 4 and 4, area top 40: yPos 26 is too high, so the box becomes (56, 54).
		/// </summary>
		protected virtual Rectangle LabelBounds(int idx, int pointX, int pointY, int w, int h, LabelView view)
		{
			int yPos;
			int xOffset = x_offset;
			if (y_offset > 0)
			{
				yPos = pointY - y_offset - h;
				if (yPos < m_chartArea.Top)
				{
					xOffset = -xOffset;
					yPos = pointY + y_offset;
				}
			}
			else if (y_offset == 0)
			{
				yPos = pointY - y_offset - h/2;
				if (yPos < m_chartArea.Top)
				{
					xOffset = -xOffset;
					yPos = pointY + y_offset + h/2;
				}
			}
			else
			{
				yPos = pointY - y_offset;
				if (yPos < m_chartArea.Top)
				{
					xOffset = -xOffset;
					yPos = pointY + y_offset + h;
				}
			}
			// Positive xOffset starts the box right of the point, negative ends it left of the
			// point, and zero centers it.
			if (xOffset > 0)
			{
				return new Rectangle(pointX + xOffset, yPos, w, h);
			}
			else if (xOffset < 0)
			{
				return new Rectangle(pointX + xOffset - w, yPos, w, h);
			}
			return new Rectangle(pointX + xOffset - w/2, yPos, w, h);
		}
		#endregion

		/// <summary>
		/// Reads and writes the view's properties through the UI reader and writer.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}
		#endregion	
	}
}
