using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	/// Control collections that work with Chart and ChartPanel respectively are based on this base class.
	///</summary>
	///<remarks>
	/// It is not recommended to use this in real projects. Instead use collections specific for the UI control.
	///</remarks>
	public class UIChartCollection : UIBaseElementCollection
	{
		///<summary>
		/// Initializes a new instance of the UIChartCollection class.
		///</summary>
		/// <param name="owner">
		/// Specifies the <see cref="UIChartPanel"/> with which the UIElementCollection is associated.
		/// </param>
		public UIChartCollection(UIChartPanel owner) : base(owner)
		{
		}

		/// <summary>
		/// Charts are disposed from the last index down, so if disposing a chart takes it out of
		/// this list, the lower indexes still to be visited stay valid.
		/// </summary>
		internal override void DisposeAndClear()
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				UIChart chart = (UIChart)InnerList[i];
				if (null != chart)
				{
					// The axis drops its series reference before the chart is disposed.
					chart.AxisX.m_series = null;
					chart.Dispose();
				}
			}
			// The list is emptied only after every chart in it has been disposed.
			base.Clear();
		}

		///<summary>
		/// Gets the index of a child in the collection
		///</summary>
		/// <returns> 
		/// Returns a value of type integer that represents the index of the chart in question.
		/// </returns>
		public int GetChildIndex(UIChart child)
		{
			return List.IndexOf(child);
		}

		///<summary>
		///Returns an index value of type integer that represents the index
		///of the specified chart object.
		///</summary>
		///<param name="value">The chart object.</param>
		/// <returns> 
		/// Returns a value of type integer that represents the index of the specified chart object.
		/// </returns>
		public int IndexOf(UIChart value)
		{
			return List.IndexOf(value);
		}

		///<summary>
		///Returns an index value of type bool that represents whether the
		///specified object is in the collection or not.
		///</summary>
		///<param name="value">The chart object.</param>
		/// <returns> 
		/// Returns a value of type boolean. <b>True</b> indicates that the object is in the collection.
		/// </returns>
		public bool Contains(UIChart value)
		{
			return List.Contains(value);
		}

		///<summary>
		/// Returns an integer value representing the index of the newly added chart object to the collection.
		///</summary>
		/// <param name="value">The chart.</param>
		/// <returns> 
		/// Returns a value of type integer that represents the index of the added item.
		/// </returns>
		public int Add(UIChart value)
		{
			return List.Add(value);
		}

		///<summary>
		///Inserts the chart object to the collection at the
		///specified index value.
		///</summary>
		/// <param name="index">The zero-based index where you want to insert a chart.</param>
		/// <param name="value">The chart.</param>
		public new void Insert(int index, UIChart value)
		{
			List.Insert(index, value);
		}

		///<summary>
		///Removes the UIChart object from the indexed collection.
		///</summary>
		/// <param name="value">The chart to remove from the collection.</param>
		public new void Remove(UIChart value)
		{
			List.Remove(value);
		}

		///<summary>
		///Enables the container class for indexed collections to act like an
		///array or having square bracket ( [] ) access.
		///</summary>
		/// <param name="index">The zero-based index of the item to get or set.</param>
		/// <returns> 
		/// Returns a <see cref="UIChart"/> object from the collection on the specifed index.
		/// </returns>
		public new UIChart this[int index]
		{
			get
			{
				// An out-of-range index returns null instead of throwing, and an out-of-range set
				// is ignored.
				if (index < 0 || index >= List.Count)
				{
					return null;
				}
				return (UIChart)InnerList[index];
			}
			set
			{
				if (index < 0 || index >= List.Count)
				{
					return;
				}
				List[index] = value;
			}
		}

		///<summary>
		///Occurs when a chart is added to the chart panel.
		///</summary>
		/// <param name="index">The index of the new chart</param>
		/// <param name="e">The UIElement that was added.</param>
		internal override void OnElementAdded(int index, UIElement e)
		{
			((UIChartPanel)m_owner).OnChartAdded(new UIElementEventArgs(e));
		}

		///<summary>
		///Occurs when a chart is removed from the chart panel.
		///</summary>
		/// <param name="index">The index of the removed chart</param>
		/// <param name="e">The UIElement that was removed.</param>
		internal override void OnElementRemoved(int index, UIElement e)
		{
			((UIChartPanel)m_owner).OnChartRemoved(new UIElementEventArgs(e));
		}
	}

	///<summary>
	/// The numeric series of any UIChart.
	///</summary>
	///<seealso cref="UIChart"/>
	///<seealso cref="PrimaryNumericAxis"/>
	///<seealso cref="SecondaryNumericAxis"/>
	///<seealso cref="OrdinalAxis"/>
	///<seealso cref="NumericAxis"/>
	///<seealso cref="BarSeries"/>
	///<seealso cref="LineSeries"/>
	///<seealso cref="PieSeries"/>
	public class NumericSeries : Series
	{
		private System.Collections.IList m_numValues;

		/// <summary>Default costructor.</summary>
		public NumericSeries() : base(ScaleType.Numeric, null, ViewType.Column, DisplayType.PrimaryData, null, true)
		{
			OnInitSeries();
		}

		///<summary>
		///The visual chart elements in this Series will have a color assigned.
		/// If there is an indicator object, it will be a text color.
		///</summary>
		/// <param name="color">Color of the series.</param>
		/// <param name="name">Name of the series.</param>
		/// <param name="values">Values of the series.</param>
		public NumericSeries(Color color, string name, double[] values) : base(ScaleType.Numeric, name, ViewType.Column, DisplayType.PrimaryData, color.A > 0 ? new SeriesColor(color) : null, true)
		{
			m_numValues = values;
			// A null array gives a count of 0.
			m_count = m_numValues != null ? m_numValues.Count : 0;
			OnInitSeries();
		}

		///<summary>
		///The visual chart elements in this Series will have a color assigned.
		/// If there is an indicator object, it will be a text color.
		///</summary>
		/// <param name="color">Color of the series.</param>
		/// <param name="name">Name of the series.</param>
		/// <param name="count">Count of values of the series.</param>
		public NumericSeries(Color color, string name, int count) : base(ScaleType.Numeric, name, ViewType.Column, DisplayType.PrimaryData, color.A > 0 ? new SeriesColor(color) : null, true)
		{
			// A count of zero or less leaves the value list null.
			m_numValues = count > 0 ? new double[count] : null;
			m_count = count;
			OnInitSeries();
		}

		///<summary>
		/// Handler for the custom initialazion
		///</summary>
		protected override void OnInitSeries()
		{
			GetText = NumberToStringDelegate;
			ToDouble = IndexToDouble;
		}
		/// <seealso cref="Series.ScaleType"/>
		protected override bool ShouldSerializeScaleType()
		{
			// Numeric is the scale type every constructor passes, so only a different value is
			// serialized.
			return m_scaleType != ScaleType.Numeric;
		}

		internal double IndexToDouble(int index)
		{
			return Convert.ToDouble(m_numValues[index]);
		}
		/// <summary>
		/// The unboxing casts in IndexToNumber, IndexToFloat and IndexToInt only succeed when the
		/// element is boxed as exactly that type. OnDataSourceChanged therefore picks each one by
		/// the array's runtime type.
		/// </summary>
		internal double IndexToNumber(int index)
		{
			return (double)m_numValues[index];
		}
		internal double IndexToFloat(int index)
		{
			return (float)m_numValues[index];
		}
		internal double IndexToInt(int index)
		{
			return (int)m_numValues[index];
		}

		///<summary>
		///Returns a reference to the list holding the values of the numeric series. 
		/// The values stored in the list will be displayed.
		///</summary>
		public System.Collections.IList ValueList
		{
			get
			{
				return m_numValues;
			}
			set
			{
				SetDataSource(value, -1);
			}
		}

		///<summary>
		///Returns a reference to the array holding the values of the numeric series. 
		/// The values stored in the array will be displayed.
		///</summary>
		public double[] Values
		{
			get
			{
				// Returns null unless the data source is a double[], for example after a float[]
				// or an ArrayList is assigned through ValueList.
				return m_numValues as double[];
			}
			set
			{
				SetDataSource(value, -1);
			}
		}
		/// <seealso cref="Values"/>
		protected virtual bool ShouldSerializeValues()
		{
			return m_numValues != null;
		}

		/// <summary>Number value of series under selected index.</summary>
		public override object this[int index]
		{
			get
			{
				return Convert.ToDouble(m_numValues[index]);
			}
			set
			{
				// Values are compared as boxed objects, so a boxed int 1 and a boxed double 1.0
				// count as different and both raise the change. An equal value raises nothing.
				if (!object.Equals(m_numValues[index], value))
				{
					m_numValues[index] = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "");
				}
			}
		}

		///<summary>
		///The virtual method should be overriden if the class representing
		/// a data object needs some advanced processing when the object to 
		/// which it is concerned with changes.
		///</summary>
		/// <param name="value">Actual data object which stores values of the series.</param>
		/// <param name="count">Actual count of values within value.</param>
		/// <param name="bSrcUpdated">True, if the value was changed on the object, so it is only GUI update required. This flag is not used at the moment.</param>
		protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			if (m_scaleType == ScaleType.Auto)
			{
				m_actualScaleType = ScaleType.Numeric;
			}
			// If the new source is not an IList, the list becomes null and the count stays 0.
			m_count = 0;
			if ((m_numValues = value as System.Collections.IList) != null)
			{
				if (m_numValues is float[])
				{
					m_count = count;
					ToDouble = IndexToFloat;
				}
				else if (m_numValues is int[])
				{
					m_count = count;
					ToDouble = IndexToInt;
				}
				else if (m_numValues is double[])
				{
					m_count = count;
					ToDouble = IndexToNumber;
				}
				else
				{
					m_count = count;
					ToDouble = IndexToDouble;
				}
			}
			base.OnDataSourceChanged(m_numValues, m_count, bSrcUpdated);
		}

		///<summary>The values in the numeric series are sorted by the .Net method Array.Sort() if any items were added or removed from the list.</summary>
		protected override void OnSortValues()
		{
			if (m_numValues != null && m_count > 0)
			{
				// ArrayList.Adapter sorts the underlying list in place, arrays included. The
				// comparer orders elements by their double value, so mixed numeric types sort
				// together.
				System.Collections.ArrayList.Adapter(m_numValues).Sort(new ValueComparer());
			}
		}

		///<summary>
		/// Applies axis format to this series.
		///</summary>
		/// <param name="axis">Axis that selects format.</param>
		/// <returns>Format string to be used by axis.</returns>
		protected internal override string OnEstimateAxisLabelFormat(UIAxis axis)
		{
			return axis.NumericOptions.CalculateFormat();
		}

		private class ValueComparer : System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				double xValue = Convert.ToDouble(x);
				double yValue = Convert.ToDouble(y);
				// Returns 1 when x is greater, -1 when it is smaller and 0 when they are equal.
				// For example, Compare(2, 1.5) is 1.
				return xValue == yValue ? 0 : xValue > yValue ? 1 : -1;
			}
		}

	}
}
