using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts {
///<summary>
/// OptionsBase is the base class for any ChartOptions.
///</summary>
[FilterElement("Renvaren.UIElements.Design.FilterElement")]
public class OptionsBase : IThemeable, IUISerializable, ICopyable {
	/// <summary> 
	/// Occurs when the Chart style is changed -- PropertyChanged.
	/// </summary>
	public event ChartPropertyChangedHandler PropertyChanged {
		// Synchronized locks the instance, so concurrent subscribe and unsubscribe calls cannot
		// lose a handler.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add {
			m_propertyChanged += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove {
			m_propertyChanged -= value;
		}
	}

	/// <summary>
	/// Explicitly calls the PropertyChanged event of the chart.
	/// </summary>
	/// <param name="change">
	/// A combination of PropertyChangedFlags to indicate what objects are affected by the change.
	/// </param>
	/// <param name="propertyName">The name of the changed property.</param>
	protected virtual void OnPropertyChanged(PropertyChangedFlags change, string propertyName) {
		if (m_propertyChanged != null) {
			m_propertyChanged(this, new ChartPropertyChangedEventArgs(change, propertyName));
		}
	}

	#region IUISerializable Members

	/// <summary>
	/// Writes the contents of the object into the writer in XML.
	/// </summary>
	public void WriteXml(UIWriter writer, string name) {
		writer.WriteProperties(name, this, false);
	}

	/// <summary>
	/// Populates the object from the reader in XML.
	/// </summary>
	/// <param name="reader"></param>
	public void ReadXml(UIReader reader) {
		reader.ReadProperties(this, null, null);
	}

	#endregion

	#region IThemeable Members

	/// <summary>
	/// Copies the properties of the object to this instance.
	/// </summary>
	public virtual void Copy(object themeObject) {
	}

	#endregion

	/// <summary>
	///  Gets/sets whether the measurement unit is calculated automatically.
	/// </summary>
	[XmlAttribute, DefaultValue(true)]
	public bool AutoUnitMode {
		get {
			return m_autoUnitMode;
		}
		set {
			if (m_autoUnitMode != value) {
				m_autoUnitMode = value;
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "OptionsBase.AutoUnitMode");
			}
		}
	}

	ChartPropertyChangedHandler m_propertyChanged;
	internal bool m_autoUnitMode = true;
}

/// <summary>
/// A holder object for all settings related to handling numeric values.
/// </summary>
public class NumericOptions : OptionsBase {
	///<summary>
	/// The value to which the labels will be rounded.
	/// Default is 0.
	/// </summary>
	[XmlAttribute, DefaultValue(0)]
	public int Precision {
		get {
			return m_precision;
		}
		set {
			if (m_precision != value) {
				// All three precisions take the new value. CalculateMeasurementUnits may later
				// overwrite m_unitPrecision.
				m_gridPrecision = m_precision = m_unitPrecision = value;
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "NumericOptions.Precision");
			}
		}
	}

	/// <summary>
	///  Indicates whether percent format should be used instead of exact numbers.
	///  Percent format is limited to horizontal axis (ChartAxisX.NumericOptions).
	///  Or to charts where ChartAxisX.AutoArguments is set to true.
	///  Or when ChartAxisX.ArgumentLabels is specified.
	///  (e.g. PieChart where ChartAxisX serves as a legend).
	///  measurementUnit=1 is used by default.
	/// </summary>
	[XmlAttribute, DefaultValue(false)]
	public bool PercentFormat {
		get {
			return m_bPercentFormat;
		}
		set {
			if (m_bPercentFormat != value) {
				m_bPercentFormat = value;
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "NumericOptions.PercentFormat");
			}
		}
	}

	///<summary>
	///The unit of measurement; the smallest distance for the tickmarks.
	///Default is 1.
	/// </summary>
	[XmlAttribute, DefaultValue(1.0)]
	public double MeasurementUnit {
		get {
			return m_measurementUnit;
		}
		set {
			if (m_measurementUnit != value) {
				// An explicit unit turns off automatic mode, so CalculateMeasurementUnits returns
				// this value instead of deriving one.
				m_autoUnitMode = false;
				m_measurementUnit = value;
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "NumericOptions.MeasurementUnit");
			}
		}
	}

	internal double CalculateMeasurementUnits(ValueRange range) {
		// In automatic mode the result is the smallest of the units derived from the span, |max|
		// and |min|. Zero ends are skipped because they would yield the 0.01 fallback. Each call
		// rewrites m_unitPrecision, so the last call wins.
		double measurementUnit = CalculateMeasurementUnits(range.Range);
		if (m_autoUnitMode) {
			double max = range.m_max;
			if (max != 0.0) {
				max = Math.Abs(CalculateMeasurementUnits(max));
				if (measurementUnit > max) {
					measurementUnit = max;
				}
			}
			max = range.m_min;
			if (max != 0.0) {
				max = Math.Abs(CalculateMeasurementUnits(max));
				if (measurementUnit > max) {
					measurementUnit = max;
				}
			}
		}
		return measurementUnit;
	}

	internal double CalculateMeasurementUnits(double range) {
		if (range == 0.0) {
			// A zero range gives a fixed unit and leaves m_unitPrecision as it was.
			return 0.01;
		}
		if (m_autoUnitMode) {
			double unit;
			int sgn = 1;

			if (range < 0.0) {
				sgn = -1;
				range *= -1;
			}

			// Exactly 1.0 takes the else branch. The scale loop is capped at 10^30.
			if (range > 1.0) {
				double scale = 1;

				int idx = 0;
				while (scale < range && idx < 30) {
					scale *= 10;
					idx++;
				}
				m_unitPrecision = 0;
				// For range 350: scale 1000, unit 5, precision 0. For range 50: scale 100, unit
				// 0.5, precision 1.
				unit = scale / 200.0;
				if (unit < 1) {
					range = unit;
					while (range < 1.0) {
						range *= 10.0;
						m_unitPrecision++;
					}
				}
			} else {
				double division = 1.0;
				int decimals = 0;
				while (division > range) {
					division /= 10;
					decimals++;
				}

				// For range 0.3: division 0.1, 1 decimal, unit 0.0005, precision 3. For range 1.0:
				// unit 0.005, precision 2.
				m_unitPrecision = (decimals + 2);
				unit = division / 200.0;
			}
			// A negative input yields a negative unit. The range overload above takes absolute
			// values.
			return (unit * sgn);
		}
		m_unitPrecision = m_precision;
		// Zero means derive the unit from Precision. Precision 2 gives 0.01, and precision 0 or
		// less gives 1.0.
		if (m_measurementUnit == 0.0) {
			if (m_precision <= 0) {
				return 1.0;
			}
			return Math.Pow(10, -m_precision);
		}
		return m_measurementUnit;
	}

	internal string CalculateFormat() {
		// With grid precision 2 this gives "P2" or "F2". Zero or less gives "P0" or "0".
		if (m_bPercentFormat) {
			if (m_gridPrecision <= 0) {
				return "P0";
			}
			return "P" + m_gridPrecision.ToString();
		}
		if (m_gridPrecision <= 0) {
			return "0";
		}
		return "F" + m_gridPrecision.ToString();
	}

	/// <summary>
	/// Get number of decimal places in double value.
	/// </summary>
	public int GetDecimalPlaces(double dbVal) {
		if (dbVal == 0)
			return 0;
		const double cEpsilon = 1e-10;
		int iPlaces = 0;
		// Doubles such as 0.1 may never reach an exact integer, hence the tolerance and the cap of
		// 10 places. For example, 2.25 gives 2.
		while ((dbVal - Math.Floor(dbVal) > cEpsilon) && (iPlaces < 10)) {
			dbVal *= 10;
			iPlaces++;
		}
		return iPlaces;
	}

	/// <summary>
	/// Copies the settings of another NumericOptions instance.
	/// </summary>
	/// <param name="themeObject">The object to copy from.</param>
	public override void Copy(object themeObject) {
		// Objects of other types are ignored. Fields are assigned directly, so no PropertyChanged
		// is raised.
		NumericOptions no = themeObject as NumericOptions;
		if (no != null) {
			m_autoUnitMode = no.m_autoUnitMode;
			m_bPercentFormat = no.m_bPercentFormat;
			m_precision = no.m_precision;
			m_measurementUnit = no.m_measurementUnit;
		}
	}

	private double m_measurementUnit = 1.0;
	private int m_precision = 0;
	internal int m_unitPrecision;
	internal int m_gridPrecision;
	bool m_bPercentFormat = false;
}
}
