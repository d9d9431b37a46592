/*
 * Holds the room taken at the near and at the farther side of a chart area as two ints, and lets
 * callers copy, sum, floor and compare it by value.
 */
using System;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Room taken at the near and the farther side of a chart area.
	/// </summary>
	internal struct Offsets
	{
		#region Fields
		internal int Near;
		internal int Farther;

		internal static Offsets Empty = new Offsets();
		#endregion

		#region Methods
		internal Offsets(Offsets copy)
		{
			Near = copy.Near;
			Farther = copy.Farther;
		}

		internal int Total
		{
			get { return Near + Farther; }
		}

		internal void Add(Offsets offsets)
		{
			Near += offsets.Near;
			Farther += offsets.Farther;
		}

		internal void SetMinimum(int minimum)
		{
			if (Near < minimum)
				Near = minimum;
			if (Farther < minimum)
				Farther = minimum;
		}

		public static bool operator ==(Offsets a, Offsets b)
		{
			return a.Near == b.Near && a.Farther == b.Farther;
		}

		public static bool operator !=(Offsets a, Offsets b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Offsets && this == (Offsets)obj;
		}

		public override int GetHashCode()
		{
			// Shifting Farther by 16 bits keeps the two sides apart in the hash: Near 3 and
			// Farther 1 give 3 ^ 65536 = 65539.
			return Near ^ (Farther << 16);
		}
		#endregion
	}
}
