using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///Series holds one set of chart data: its values, its role in the chart and its view.
	///</summary>
	/// <remarks>
	/// Numbers are plotted as they are, DateTime values as seconds (<see cref="DateTime.Ticks"/> divided by
	/// <see cref="TimeSpan.TicksPerSecond"/>), and strings or other items as their indexes, labelled by the items.
	/// </remarks>
	public class Series : IDisposable
	{
		#region Fields
		internal UIChartBase m_chart;
		internal SeriesColor m_colors;
		internal DisplayType m_displayType;
		internal ViewType m_viewType;
		internal OptionsBase m_options;
		internal int m_selectedIndex = -1;
		internal Series m_arguments;
		internal SeriesView m_view;
		internal PointMarkers m_markers;
		internal PointLabels m_labels;
		internal string m_name;
		internal SeriesInternalFlags m_flags;
		internal ValueRange m_visibleArguments = ValueRange.NULL;
		internal List<Series> m_group;
		private IList m_values;
		private string m_valueFormat;
		/// <summary>
		/// m_count can differ from the list's length, since SetDataSource takes an explicit count.
		/// </summary>
		protected internal int m_count;
		protected internal ScaleType m_scaleType;
		protected internal ScaleType m_actualScaleType;
		internal SeriesTextDelegate m_GetValueLabel;
		protected internal SeriesTextDelegate GetText;
		protected internal SeriesValueDelegate ToDouble;
		#endregion

		#region Events
		/// <summary>Occurs when a property of the series changes.</summary>
		public event ChartPropertyChangedHandler PropertyChanged;
		/// <summary>Occurs when the data of the series change.</summary>
		public event ChartDataChangedHandler DataSourceChanged;
		#endregion

		#region Constructors
		/// <summary>Initializes a series of index arguments.</summary>
		public Series(string name) : this(ScaleType.Numeric, name, ViewType.Empty, DisplayType.Arguments, null, false)
		{
		}

		/// <summary>Initializes a series.</summary>
		protected Series(ScaleType scaleType, string name, ViewType viewType, DisplayType displayType, SeriesColor colors, bool showInLegend)
		{
			m_scaleType = scaleType;
			m_actualScaleType = scaleType;
			m_name = name;
			m_viewType = viewType;
			m_displayType = displayType;
			m_colors = colors;
			m_flags = SeriesInternalFlags.IsSelectable | (showInLegend ? SeriesInternalFlags.ShowInLegend : 0);
			// Until SetDataSource runs, values are their indexes and texts are formatted numbers.
			m_GetValueLabel = NumberToStringDelegate;
			GetText = NumberToStringDelegate;
			ToDouble = IndexToValue;
		}

		/// <summary>Releases the series.</summary>
		public virtual void Dispose()
		{
			if (m_view != null)
				m_view.Dispose();
			m_view = null;
			if (m_labels != null)
				m_labels.Dispose();
			m_labels = null;
			if (m_markers != null)
				m_markers.Dispose();
			m_markers = null;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets the item at the index: the value, or the index when the series has no data.</summary>
		public virtual object this[int index]
		{
			// Without data the index itself is returned, boxed as a double.
			get { return m_values != null ? m_values[index] : (double)index; }
			set
			{
				m_values[index] = value;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "");
			}
		}

		/// <summary>Gets the count of values.</summary>
		public int Count
		{
			get { return m_count; }
		}

		/// <summary>Gets the scale type the data have.</summary>
		public ScaleType ActualScaleType
		{
			get { return m_actualScaleType; }
		}

		/// <summary>Gets or sets the colour of the series.</summary>
		public Color Color
		{
			get { return m_colors != null ? m_colors.Color : Color.Empty; }
			// A single colour replaces the whole SeriesColor set.
			set { SetColors(new SeriesColor(value)); }
		}

		/// <summary>Gets the colour of the selected point.</summary>
		public Color SelectedColor
		{
			get { return m_colors != null ? m_colors.SelectedColor : Color.Empty; }
		}

		/// <summary>Gets or sets the colours of the series.</summary>
		public SeriesColor Colors
		{
			get { return m_colors; }
			set { SetColors(value); }
		}

		/// <summary>Gets or sets the role of the series in the chart.</summary>
		public DisplayType DisplayType
		{
			get { return m_displayType; }
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					OnPropertyChanged(PropertyChangedFlags.SeriesRoleChange, "DisplayType");
				}
			}
		}

		/// <summary>Gets or sets how the series is drawn.</summary>
		public ViewType ViewType
		{
			get { return m_viewType; }
			set
			{
				if (m_viewType != value)
				{
					m_viewType = value;
					// The view is dropped here, and the View getter later creates one for the new
					// type.
					SetView(null);
				}
			}
		}

		/// <summary>Gets the index of the first visible value, above the last one when none is visible.</summary>
		public int FirstVisibleIndex
		{
			get
			{
				int first, last;
				GetVisibleIndices(VisibleArguments, out first, out last);
				return first;
			}
		}

		/// <summary>Gets the index of the last visible value, below the first one when none is visible.</summary>
		public int LastVisibleIndex
		{
			get
			{
				int first, last;
				GetVisibleIndices(VisibleArguments, out first, out last);
				return last;
			}
		}

		/// <summary>Gets the count of visible values.</summary>
		public int VisibleCount
		{
			get
			{
				int first, last;
				GetVisibleIndices(VisibleArguments, out first, out last);
				// When nothing is visible, last is first - 1, so the count is 0.
				return last - first + 1;
			}
		}

		/// <summary>Gets whether the series holds no data, only index arguments.</summary>
		public bool IsEmpty
		{
			get { return (m_flags & SeriesInternalFlags.IsEmpty) != 0; }
		}

		/// <summary>Gets whether the series is drawn on the secondary value axis.</summary>
		public bool IsSecondary
		{
			get { return m_displayType == DisplayType.SecondaryData; }
		}

		/// <summary>Gets or sets whether the whole series is selected.</summary>
		public bool IsSelected
		{
			get { return (m_flags & SeriesInternalFlags.IsSelected) != 0; }
			set
			{
				if (IsSelected != value)
				{
					// XOR flips the flag, which the check above shows must change.
					m_flags ^= SeriesInternalFlags.IsSelected;
					OnPropertyChanged(PropertyChangedFlags.SelectionChange, "IsSelected");
				}
			}
		}

		/// <summary>Gets or sets the index of the selected value, -1 for none.</summary>
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set
			{
				if (m_selectedIndex != value)
				{
					m_selectedIndex = value;
					OnPropertyChanged(PropertyChangedFlags.SelectionChange, "SelectedIndex");
				}
			}
		}

		/// <summary>Gets or sets the text shown in the legend: the name of the series.</summary>
		public string LegendText
		{
			get { return m_name; }
			set
			{
				if (m_name != value)
				{
					m_name = value;
					OnPropertyChanged(PropertyChangedFlags.LegendChange, "LegendText");
				}
			}
		}

		/// <summary>Gets whether the series is shown in the legend.</summary>
		public bool ShowInLegend
		{
			get { return (m_flags & SeriesInternalFlags.ShowInLegend) != 0; }
		}

		/// <summary>Gets the range of all values, NaN skipped.</summary>
		public ValueRange TotalRange
		{
			get
			{
				// The extremes start inverted, so with no counted value (empty, or all NaN) min
				// stays above max and NULL is returned.
				double min = double.MaxValue, max = double.MinValue;
				IncludeRange(0, m_count - 1, ref min, ref max);
				return min <= max ? new ValueRange(min, max) : ValueRange.NULL;
			}
		}

		/// <summary>Gets or sets the format of the values in point labels.</summary>
		public string ValueFormat
		{
			get { return m_valueFormat; }
			set
			{
				if (m_valueFormat != value)
				{
					m_valueFormat = value;
					OnPropertyChanged(PropertyChangedFlags.LabelsChange, "ValueFormat");
				}
			}
		}

		/// <summary>Gets the view that draws the series, or sets a custom view (ViewType becomes Custom).</summary>
		public SeriesView View
		{
			get
			{
				if (m_view == null)
					m_view = CreateView();
				return m_view;
			}
			set
			{
				// m_viewType is set directly so the ViewType setter does not drop the view;
				// setting null makes the getter create a plain SeriesView.
				m_viewType = ViewType.Custom;
				SetView(value);
			}
		}

		/// <summary>Gets the point markers.</summary>
		public PointMarkers Markers
		{
			get
			{
				if (m_markers == null)
					m_markers = new PointMarkers(this);
				return m_markers;
			}
		}

		/// <summary>Gets the point labels.</summary>
		public PointLabels Labels
		{
			get
			{
				if (m_labels == null)
					m_labels = new PointLabels(this);
				return m_labels;
			}
		}

		private ValueRange VisibleArguments
		{
			// A series with an argument series takes the visible range from it.
			get { return (m_arguments != null ? m_arguments : this).m_visibleArguments; }
		}
		#endregion

		#region Methods
		/// <summary>Creates the view that draws the series for its ViewType.</summary>
		internal virtual SeriesView CreateView()
		{
			switch (m_viewType)
			{
				case ViewType.Line:
					return new LineView(this);
				case ViewType.StepLine:
					return new StepLineView(this);
				case ViewType.Column:
					return new ColumnView(this);
				case ViewType.TrendBar:
					return new TrendBarView(this);
				case ViewType.StackedBar:
				case ViewType.FullStackedBar:
					return new StackedBarView(this);
				case ViewType.Candlesticks:
					return new CandlestickView(this, CandlestickType.Candlesticks);
				case ViewType.FinancialBars:
					return new CandlestickView(this, CandlestickType.OHLC_Bars);
				case ViewType.FinancialLine:
					return new CandlestickView(this, CandlestickType.Line);
				case ViewType.HeikenAshi:
					return new CandlestickView(this, CandlestickType.HeikenAshi);
				default:
					return new SeriesView(this);
			}
		}

		private void SetView(SeriesView view)
		{
			// The old view is disposed unless the same instance is being set again.
			if (m_view != null && m_view != view)
				m_view.Dispose();
			m_view = view;
			OnPropertyChanged(PropertyChangedFlags.ViewTypeChange, "ViewType");
		}

		private void SetColors(SeriesColor colors)
		{
			m_colors = colors;
			// Null colours are stored and announced, but the view, labels and markers are not
			// told.
			if (colors != null)
			{
				if (m_view != null)
					m_view.OnSeriesColorChanged(colors);
				if (m_labels != null)
					m_labels.OnSeriesColorChanged(colors);
				if (m_markers != null)
					m_markers.OnSeriesColorChanged(colors);
			}
			OnPropertyChanged(PropertyChangedFlags.LegendChange, "Colors");
		}

		/// <summary>Sets the data of the series: a list of numbers, DateTime values or other items, or null for index values.</summary>
		/// <param name="value">The list, or null.</param>
		/// <param name="count">The count of values; -1 takes the count of the list.</param>
		public void SetDataSource(object value, int count)
		{
			IList list = value as IList;
			// Any negative count takes the list's length; a value that is not a list then counts
			// 0.
			if (count < 0)
				count = list != null ? list.Count : 0;
			// The scale is decided from the first item only; an empty list has no item and ends up
			// Numeric.
			object item = list != null && list.Count > 0 ? list[0] : null;
			// The converters are reset first, so nothing of the previous data's type remains.
			ToDouble = IndexToValue;
			GetText = NumberToStringDelegate;
			// DateTime data is plotted as seconds unless the scale is forced to String.
			if (item is DateTime && m_scaleType != ScaleType.String)
			{
				m_actualScaleType = ScaleType.DateTime;
				ToDouble = DateToDouble;
				GetText = DateToString;
			}
			else if (list == null || item is string || (item != null && !(item is IConvertible)) || m_scaleType == ScaleType.String)
			{
				m_actualScaleType = ScaleType.String;
				if (list != null)
					GetText = ItemToString;
			}
			else
			{
				m_actualScaleType = ScaleType.Numeric;
				ToDouble = ItemToDouble;
			}
			m_GetValueLabel = GetText;
			OnDataSourceChanged(value, count, false);
		}

		/// <summary>Selects the value under the point (relative to the chart area), or none.</summary>
		public void Select(Point point)
		{
			if ((m_displayType == DisplayType.PrimaryData || m_displayType == DisplayType.SecondaryData) && (m_flags & SeriesInternalFlags.IsSelectable) != 0)
				SelectedIndex = View.HitTest(point);
		}

		internal void SetOwner(UIChartBase chart)
		{
			m_chart = chart;
			// The chart's default colour applies only when none has been set.
			if (chart != null && m_colors == null)
				SetColors(chart.GetDefaultColor());
		}

		internal void SetArguments(Series arguments)
		{
			m_arguments = arguments;
			if (m_view != null)
				m_view.OnVisibleArgumentRangeChanged();
		}

		internal virtual void OnVisibleArgumentRangeChanged(ValueRange range)
		{
			m_visibleArguments = range;
		}

		/// <summary>Gets the indexes of the values whose arguments lie in the range, first above last when none does.</summary>
		internal void GetVisibleIndices(ValueRange range, out int first, out int last)
		{
			Series arguments = m_arguments != null ? m_arguments : this;
			// Only indexes present in both this series and its arguments are searched.
			int count = Math.Min(m_count, arguments.m_count);
			first = arguments.Search(count, range.m_min, false);
			// For arguments 1 to 5 and range [2, 4], first is 1 and last is 4 - 1 = 3; for range
			// [6, 7], first is 5 and last is 4.
			last = arguments.Search(count, range.m_max, true) - 1;
		}

		// index of the first value above the given one (or equal to it when !bAbove); the values ascend
		private int Search(int count, double value, bool bAbove)
		{
			// This is a binary search over [0, count), so the arguments must ascend for the result
			// to hold.
			int low = 0, high = count;
			while (low < high)
			{
				int middle = (low + high) / 2;
				double item = ToDouble(middle);
				if (item < value || (bAbove && item == value))
					low = middle + 1;
				else
					high = middle;
			}
			return low;
		}

		/// <summary>Widens min and max to the values from first to last index, NaN skipped.</summary>
		internal virtual void IncludeRange(int first, int last, ref double min, ref double max)
		{
			// Only first is clamped to 0; last must stay below m_count.
			for (int i = Math.Max(first, 0); i <= last; i++)
				TableSeries.Include(ToDouble(i), ref min, ref max);
		}

		private double IndexToValue(int index)
		{
			return index;
		}

		private double ItemToDouble(int index)
		{
			return Convert.ToDouble(m_values[index]);
		}

		private double DateToDouble(int index)
		{
			// Integer division gives whole seconds, so sub-second parts are lost.
			return ((DateTime)m_values[index]).Ticks / TimeSpan.TicksPerSecond;
		}

		private string DateToString(double value, string format)
		{
			return new DateTime((long)(value * TimeSpan.TicksPerSecond)).ToString(format);
		}

		private string ItemToString(double value, string format)
		{
			// On a String scale a value is an item index; it is rounded, and out-of-range indexes
			// give an empty label.
			int index = (int)Math.Round(value);
			return index >= 0 && index < m_count ? Convert.ToString(m_values[index]) : string.Empty;
		}

		/// <summary>Formats a number.</summary>
		protected string NumberToStringDelegate(double value, string format)
		{
			return value.ToString(format);
		}

		/// <summary>Raises PropertyChanged.</summary>
		protected internal virtual void OnPropertyChanged(PropertyChangedFlags flags, string propertyName)
		{
			// The view refreshes its visible argument state before handlers hear of any change.
			if (m_view != null)
				m_view.OnVisibleArgumentRangeChanged();
			if (PropertyChanged != null)
				PropertyChanged(this, new ChartPropertyChangedEventArgs(flags, propertyName));
		}

		/// <summary>Custom initialization.</summary>
		protected virtual void OnInitSeries()
		{
		}

		/// <summary>Whether the scale type is serialized.</summary>
		protected virtual bool ShouldSerializeScaleType()
		{
			// An Auto scale type is not saved.
			return m_scaleType != ScaleType.Auto;
		}

		/// <summary>Called when the data change: keeps the data and raises DataSourceChanged.</summary>
		protected virtual void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			// A value that is not an IList leaves m_values null, so the indexer returns indexes.
			m_values = value as IList;
			m_count = count;
			// Only a null value marks the series empty.
			if (value == null)
				m_flags |= SeriesInternalFlags.IsEmpty;
			else
				m_flags &= ~SeriesInternalFlags.IsEmpty;
			if (m_view != null)
				m_view.OnVisibleArgumentRangeChanged();
			if (DataSourceChanged != null)
				DataSourceChanged(this, new ChartDataChangedEventArgs());
		}

		/// <summary>Sorts the values.</summary>
		protected virtual void OnSortValues()
		{
		}

		/// <summary>Returns the label format the axis uses for this series, null to let the axis choose by the scale type.</summary>
		protected internal virtual string OnEstimateAxisLabelFormat(UIAxis axis)
		{
			return null;
		}
		#endregion
	}
}
