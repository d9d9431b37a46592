using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UICharts
{
	///<summary>
	///TableSeries holds the chart's series as its columns.
	///</summary>
	public class TableSeries : Series
	{
		#region Fields
		private SeriesCollection m_columns;
		#endregion

		#region Constructors
		/// <summary>Initializes the table of a chart.</summary>
		public TableSeries(UIChartBase owner) : base(ScaleType.Auto, null, ViewType.Empty, DisplayType.Hidden, null, false)
		{
			m_chart = owner;
			m_columns = new SeriesCollection(this);
		}
		#endregion

		#region Properties
		/// <summary>Gets the series of the table.</summary>
		public SeriesCollection Column
		{
			get { return m_columns; }
		}

		/// <summary>Gets the count of columns.</summary>
		public int Columns
		{
			get { return m_columns.Count; }
		}

		/// <summary>Gets the count of rows.</summary>
		public int Rows
		{
			get { return m_columns.MaxDataIndex; }
		}

		/// <summary>Gets whether a series of the table is selected.</summary>
		public bool HasSelectedSeries
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		internal void OnColumnAdded(Series series)
		{
			throw new NotImplementedException();
		}

		internal void OnColumnRemoved(Series series)
		{
			throw new NotImplementedException();
		}

		internal void ResetCache()
		{
			throw new NotImplementedException();
		}

		internal ValueRange CalculateVisibleRange(DisplayType displayType, ValueRange argumentRange)
		{
			throw new NotImplementedException();
		}

		internal void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea, int pointShift, int pointWidth)
		{
			throw new NotImplementedException();
		}

		internal void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
