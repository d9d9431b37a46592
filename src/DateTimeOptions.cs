using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	///<summary>
	///DateTimeOptions set the measurement unit and the grid spacing of a date-time axis.
	///</summary>
	public class DateTimeOptions : OptionsBase
	{
		#region Fields
		internal UIAxis m_axis;
		private DateTimeMeasurementUnit m_measurementUnit = DateTimeMeasurementUnit.Undefined;
		private DateTimeMeasurementUnit m_gridSpacing = DateTimeMeasurementUnit.Undefined;
		private DayOfWeek m_startWeekDay = DayOfWeek.Monday;

		private static readonly DateTimeMeasurementUnit[] m_units = { DateTimeMeasurementUnit.Year, DateTimeMeasurementUnit.Month,
			DateTimeMeasurementUnit.Week, DateTimeMeasurementUnit.Day, DateTimeMeasurementUnit.Hour, DateTimeMeasurementUnit.Minute };
		#endregion

		#region Constructors
		internal DateTimeOptions(UIAxis axis)
		{
			m_axis = axis;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the measurement unit, the smallest distance of the values; setting it turns the automatic unit off.
		/// </summary>
		[XmlAttribute, DefaultValue(DateTimeMeasurementUnit.Undefined)]
		public DateTimeMeasurementUnit MeasurementUnit
		{
			get { return m_measurementUnit; }
			set
			{
				if (m_measurementUnit != value)
				{
					m_autoUnitMode = false;
					m_measurementUnit = value;
					OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "DateTimeOptions.MeasurementUnit");
				}
			}
		}

		/// <summary>
		/// Gets or sets the spacing of grid lines; <see cref="DateTimeMeasurementUnit.Undefined"/> calculates it.
		/// </summary>
		[XmlAttribute, DefaultValue(DateTimeMeasurementUnit.Undefined)]
		public DateTimeMeasurementUnit GridSpacing
		{
			get { return m_gridSpacing; }
			set
			{
				if (m_gridSpacing != value)
				{
					m_gridSpacing = value;
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.GridSpacing");
				}
			}
		}

		/// <summary>
		/// Gets or sets the first day of a week, where weekly grids start.
		/// </summary>
		[XmlAttribute, DefaultValue(DayOfWeek.Monday)]
		public DayOfWeek StartWeekDay
		{
			get { return m_startWeekDay; }
			set
			{
				if (m_startWeekDay != value)
				{
					m_startWeekDay = value;
					OnPropertyChanged(PropertyChangedFlags.GridSpaceChange, "DateTimeOptions.StartWeekDay");
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the measurement unit in seconds: the set one, or in the automatic mode the largest unit
		/// of which at least 20 fit in the range (seconds for short ranges).
		/// </summary>
		/// <param name="range">The range in seconds.</param>
		internal double CalculateMeasurementUnits(double range)
		{
			if (!m_autoUnitMode && m_measurementUnit != DateTimeMeasurementUnit.Undefined)
				return (double)m_measurementUnit;
			foreach (DateTimeMeasurementUnit unit in m_units)
			{
				if (range >= 20 * (double)unit)
					return (double)unit;
			}
			return (double)DateTimeMeasurementUnit.Second;
		}

		/// <summary>
		/// Raises PropertyChanged and passes the change to the axis.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			base.OnPropertyChanged(change, propertyName);
			if (m_axis != null)
				m_axis.OnPropertyChanged(change, propertyName);
		}

		/// <summary>
		/// Copies the settings of another DateTimeOptions instance.
		/// </summary>
		/// <param name="themeObject">The object to copy from.</param>
		public override void Copy(object themeObject)
		{
			DateTimeOptions options = themeObject as DateTimeOptions;
			if (options != null)
			{
				m_autoUnitMode = options.m_autoUnitMode;
				m_measurementUnit = options.m_measurementUnit;
				m_gridSpacing = options.m_gridSpacing;
				m_startWeekDay = options.m_startWeekDay;
			}
		}
		#endregion
	}
}
