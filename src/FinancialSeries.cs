using System;
using System.Collections;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///FinancialSeries holds open, high, low and close values for each time step.
	///</summary>
	/// <remarks>
	/// Where one value stands for a point (the point of the financial line, point labels, markers) the series gives the value
	/// chosen by <see cref="ValueType"/>, the middle of the two for <see cref="FinancialValueType.HighLow"/> and
	/// <see cref="FinancialValueType.CloseOpen"/>; the value axis range takes both of the two (the default HighLow: lows to highs).
	/// Rising points are drawn in the series colour, falling ones in the third colour of its <see cref="SeriesColor"/>
	/// (selected: the second and the fourth). Used as arguments, the series takes DateTime values through
	/// <see cref="Series.SetDataSource(object, int)"/> and gives the argument axis the measurement unit of its <see cref="TimeFrame"/>.
	/// </remarks>
	public class FinancialSeries : Series
	{
		#region Fields
		private TimeFrame m_timeFrame;
		private FinancialValueType m_valueType = FinancialValueType.HighLow;
		private IList m_open, m_high, m_low, m_close;
		#endregion

		#region Constructors
		/// <summary>Initializes an empty financial series.</summary>
		public FinancialSeries() : this(null)
		{
		}

		/// <summary>Initializes an empty financial series: rising points green, falling points red.</summary>
		public FinancialSeries(string name) : base(ScaleType.Numeric, name, ViewType.Candlesticks, DisplayType.PrimaryData, new SeriesColor(Color.ForestGreen, Color.DarkGreen, Color.Crimson, Color.DarkRed), true)
		{
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets the time frame of one point, in minutes.</summary>
		public TimeFrame TimeFrame
		{
			get { return m_timeFrame; }
			set { m_timeFrame = value; }
		}

		/// <summary>Gets or sets which value stands for a point where one value is needed.</summary>
		public FinancialValueType ValueType
		{
			get { return m_valueType; }
			set
			{
				if (m_valueType != value)
				{
					m_valueType = value;
					OnPropertyChanged(PropertyChangedFlags.ScaleChange, "ValueType");
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>Sets the open, high, low and close values of the points: lists of numbers of one count.</summary>
		public void SetDataSource(IList open, IList high, IList low, IList close)
		{
			m_open = open;
			m_high = high;
			m_low = low;
			m_close = close;
			m_actualScaleType = ScaleType.Numeric;
			ToDouble = PointValue;
			GetText = m_GetValueLabel = NumberToStringDelegate;
			OnDataSourceChanged(close, close != null ? close.Count : 0, false);
		}

		/// <summary>Gets one value of the point at the index; NaN for the volume, which the series does not hold.</summary>
		internal double GetValue(int index, FinancialValueType type)
		{
			switch (type)
			{
				case FinancialValueType.Open:
					return Convert.ToDouble(m_open[index]);
				case FinancialValueType.Low:
					return Convert.ToDouble(m_low[index]);
				case FinancialValueType.High:
					return Convert.ToDouble(m_high[index]);
				case FinancialValueType.Close:
					return Convert.ToDouble(m_close[index]);
				case FinancialValueType.CloseOpen:
					return (GetValue(index, FinancialValueType.Close) + GetValue(index, FinancialValueType.Open)) / 2;
				case FinancialValueType.HighLow:
					return (GetValue(index, FinancialValueType.High) + GetValue(index, FinancialValueType.Low)) / 2;
				default:
					return double.NaN;
			}
		}

		private double PointValue(int index)
		{
			return GetValue(index, m_valueType);
		}

		/// <summary>Widens min and max to the chosen values of the points from first to last, to both values for HighLow and CloseOpen.</summary>
		internal override void IncludeRange(int first, int last, ref double min, ref double max)
		{
			if (m_close == null)
			{
				base.IncludeRange(first, last, ref min, ref max);
				return;
			}
			FinancialValueType low = m_valueType, high = m_valueType;
			if (m_valueType == FinancialValueType.HighLow)
			{
				low = FinancialValueType.Low;
				high = FinancialValueType.High;
			}
			else if (m_valueType == FinancialValueType.CloseOpen)
			{
				low = FinancialValueType.Close;
				high = FinancialValueType.Open;
			}
			for (int i = Math.Max(first, 0); i <= last; i++)
			{
				TableSeries.Include(GetValue(i, low), ref min, ref max);
				TableSeries.Include(GetValue(i, high), ref min, ref max);
			}
		}

		/// <summary>Keeps the data; other data than the values of SetDataSource(open, high, low, close) drop those values.</summary>
		protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			if (value != m_close)
				m_open = m_high = m_low = m_close = null;
			base.OnDataSourceChanged(value, count, bSrcUpdated);
		}
		#endregion
	}
}
