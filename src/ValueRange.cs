using System;
using System.ComponentModel;
using System.Globalization;

namespace Renvaren.UICharts
{
	/// <summary>
	/// A range of values on an axis, from <see cref="Min"/> to <see cref="Max"/>.
	/// </summary>
	[TypeConverter(typeof(ValueRangeConverter))]
	public struct ValueRange
	{
		#region Fields
		internal double m_min;
		internal double m_max;

		/// <summary>The empty range.</summary>
		public static ValueRange NULL = new ValueRange(0, 0);
		#endregion

		#region Constructors
		/// <summary>Initializes a range from min to max.</summary>
		public ValueRange(double min, double max)
		{
			m_min = min;
			m_max = max;
		}

		/// <summary>Initializes a range from min to max, widened to whole multiples of unit.</summary>
		public ValueRange(double min, double max, double unit)
		{
			m_min = min;
			m_max = max;
			if (unit > 0)
			{
				m_min = Math.Floor(min / unit) * unit;
				m_max = Math.Ceiling(max / unit) * unit;
			}
		}
		#endregion

		#region Properties
		/// <summary>Gets the lower bound.</summary>
		public double Min
		{
			get { return m_min; }
		}

		/// <summary>Gets the upper bound.</summary>
		public double Max
		{
			get { return m_max; }
		}

		/// <summary>Gets the length of the range.</summary>
		public double Range
		{
			get { return m_max - m_min; }
		}
		#endregion

		#region Methods
		/// <summary>Returns true when the value lies within the range.</summary>
		public bool Contains(double value)
		{
			return value >= m_min && value <= m_max;
		}

		/// <summary>Moves this range inside the total range, its start aligned to the unit.</summary>
		public void Validate(ValueRange total, double unit)
		{
			double length = Range;
			if (length > total.Range)
				length = total.Range;
			m_min = total.Validate(m_min, unit);
			if (m_min + length > total.m_max)
				m_min = total.m_max - length;
			m_max = m_min + length;
		}

		/// <summary>Returns the value clamped to the range and aligned to the unit from its start.</summary>
		public double Validate(double value, double unit)
		{
			if (unit > 0)
				value = m_min + Math.Round((value - m_min) / unit) * unit;
			if (value < m_min)
				value = m_min;
			else if (value > m_max)
				value = m_max;
			return value;
		}

		/// <summary>Compares two ranges.</summary>
		public static bool operator ==(ValueRange a, ValueRange b)
		{
			return a.m_min == b.m_min && a.m_max == b.m_max;
		}

		/// <summary>Compares two ranges.</summary>
		public static bool operator !=(ValueRange a, ValueRange b)
		{
			return !(a == b);
		}

		/// <summary>Compares with another range.</summary>
		public override bool Equals(object obj)
		{
			return obj is ValueRange && this == (ValueRange)obj;
		}

		/// <summary>Hash code of the bounds.</summary>
		public override int GetHashCode()
		{
			return m_min.GetHashCode() ^ m_max.GetHashCode();
		}

		/// <summary>Returns the range as text.</summary>
		public override string ToString()
		{
			return m_min.ToString("R", CultureInfo.InvariantCulture) + ";" + m_max.ToString("R", CultureInfo.InvariantCulture);
		}
		#endregion
	}

	/// <summary>
	/// Reads a <see cref="ValueRange"/> from its text, "min;max" in the invariant culture; the text is the range's ToString().
	/// </summary>
	internal class ValueRangeConverter : TypeConverter
	{
		/// <summary>Returns true for text.</summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>Returns the range that the text gives.</summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text == null)
				return base.ConvertFrom(context, culture, value);
			string[] bounds = text.Split(';');
			return new ValueRange(double.Parse(bounds[0], CultureInfo.InvariantCulture), double.Parse(bounds[1], CultureInfo.InvariantCulture));
		}
	}
}
