using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///Series holds one set of chart data: its values, its role in the chart and its view.
	///</summary>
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
		internal string m_name;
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
			m_GetValueLabel = NumberToStringDelegate;
			GetText = NumberToStringDelegate;
		}

		/// <summary>Releases the series.</summary>
		public void Dispose()
		{
			throw new NotImplementedException();
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets the value at the index.</summary>
		public virtual object this[int index]
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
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

		/// <summary>Gets the colour of the series.</summary>
		public Color Color
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the colour of the selected point.</summary>
		public Color SelectedColor
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the role of the series in the chart.</summary>
		public DisplayType DisplayType
		{
			get { return m_displayType; }
		}

		/// <summary>Gets the index of the first visible value.</summary>
		public int FirstVisibleIndex
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the index of the last visible value.</summary>
		public int LastVisibleIndex
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the count of visible values.</summary>
		public int VisibleCount
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets whether the series holds no data.</summary>
		public bool IsEmpty
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets whether the series is drawn on the secondary value axis.</summary>
		public bool IsSecondary
		{
			get { return m_displayType == DisplayType.SecondaryData; }
		}

		/// <summary>Gets or sets whether the series is selected.</summary>
		public bool IsSelected
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>Gets or sets the index of the selected value.</summary>
		public int SelectedIndex
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>Gets the text shown in the legend.</summary>
		public string LegendText
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets whether the series is shown in the legend.</summary>
		public bool ShowInLegend
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the range of all values.</summary>
		public ValueRange TotalRange
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the format of the values.</summary>
		public string ValueFormat
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the view that draws the series.</summary>
		public SeriesView View
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the point markers.</summary>
		public PointMarkers Markers
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		/// <summary>Sets the data of the series.</summary>
		public void SetDataSource(object value, int count)
		{
			throw new NotImplementedException();
		}

		/// <summary>Selects the value under the point.</summary>
		public void Select(Point point)
		{
			throw new NotImplementedException();
		}

		internal void SetOwner(UIChartBase chart)
		{
			throw new NotImplementedException();
		}

		internal void SetArguments(Series arguments)
		{
			throw new NotImplementedException();
		}

		internal void OnVisibleArgumentRangeChanged(ValueRange range)
		{
			throw new NotImplementedException();
		}

		/// <summary>Formats a number.</summary>
		protected string NumberToStringDelegate(double value, string format)
		{
			return value.ToString(format);
		}

		/// <summary>Raises PropertyChanged.</summary>
		protected internal virtual void OnPropertyChanged(PropertyChangedFlags flags, string propertyName)
		{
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
			return m_scaleType != ScaleType.Auto;
		}

		/// <summary>Called when the data change.</summary>
		protected virtual void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			throw new NotImplementedException();
		}

		/// <summary>Sorts the values.</summary>
		protected virtual void OnSortValues()
		{
		}

		/// <summary>Returns the label format the axis uses for this series.</summary>
		protected internal virtual string OnEstimateAxisLabelFormat(UIAxis axis)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
