using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Linear transformation of values to pixels: pixel = A + value * B.
	/// </summary>
	public struct Transformation
	{
		#region Fields
		internal double m_A;
		internal double m_B;
		internal double m_unit;

		/// <summary>The identity-less empty transformation.</summary>
		public static Transformation Empty = new Transformation();
		#endregion

		#region Methods
		/// <summary>Sets the offset, the scale and the measurement unit.</summary>
		public void Set(double a, double b, double unit)
		{
			m_A = a;
			m_B = b;
			m_unit = unit;
		}

		/// <summary>Copies another transformation.</summary>
		public void Copy(Transformation source)
		{
			m_A = source.m_A;
			m_B = source.m_B;
			m_unit = source.m_unit;
		}

		/// <summary>Converts a value to its pixel position.</summary>
		public int ToPixelPosition(double value)
		{
			return (int)(m_A + value * m_B);
		}

		/// <summary>Converts a pixel position to its value.</summary>
		public double FromPixelPosition(int pixel)
		{
			if (m_B == 0)
				return 0;
			return (pixel - m_A) / m_B;
		}
		#endregion
	}
}
