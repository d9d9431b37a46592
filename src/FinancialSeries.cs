using System;

namespace Renvaren.UICharts
{
	///<summary>
	///FinancialSeries holds open, high, low and close values for each time step.
	///</summary>
	public class FinancialSeries : Series
	{
		#region Fields
		private TimeFrame m_timeFrame;
		#endregion

		#region Constructors
		/// <summary>Initializes an empty financial series.</summary>
		public FinancialSeries() : base(ScaleType.Numeric, null, ViewType.Candlesticks, DisplayType.PrimaryData, null, true)
		{
		}
		#endregion

		#region Properties
		/// <summary>Gets the time frame of one point, in minutes.</summary>
		public TimeFrame TimeFrame
		{
			get { return m_timeFrame; }
		}
		#endregion
	}
}
