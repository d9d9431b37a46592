using System;

namespace Renvaren.UICharts
{
	///<summary>
	///DateTimeOptions set the measurement unit and the grid spacing of a date-time axis.
	///</summary>
	public class DateTimeOptions : OptionsBase
	{
		#region Fields
		internal UIAxis m_axis;
		#endregion

		#region Constructors
		internal DateTimeOptions(UIAxis axis)
		{
			m_axis = axis;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets the measurement unit.</summary>
		public DateTimeMeasurementUnit MeasurementUnit
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>Gets the spacing of grid lines.</summary>
		public DateTimeMeasurementUnit GridSpacing
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the first day of a week.</summary>
		public DayOfWeek StartWeekDay
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		internal double CalculateMeasurementUnits(double range)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
