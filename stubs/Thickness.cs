// Stand-in for the Renvaren.UIElements framework (not available here): the four widths of a margin,
// padding or border.

using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Widths of the four sides of a margin, a padding or a border.
	/// </summary>
	[Serializable]
	public struct Thickness
	{
		#region Fields

		private int m_left;
		private int m_top;
		private int m_right;
		private int m_bottom;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a thickness with the same width on all four sides.
		/// </summary>
		/// <param name="all">Width of every side.</param>
		public Thickness(int all)
		{
			m_left = m_top = m_right = m_bottom = all;
		}

		/// <summary>
		/// Initializes a thickness with its own width on each side.
		/// </summary>
		public Thickness(int left, int top, int right, int bottom)
		{
			m_left = left;
			m_top = top;
			m_right = right;
			m_bottom = bottom;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the width of all sides when they are equal; -1 when they differ.
		/// </summary>
		public int All
		{
			get
			{
				return (m_left == m_top && m_left == m_right && m_left == m_bottom) ? m_left : -1;
			}
		}

		/// <summary>Gets the width of the left side.</summary>
		public int Left
		{
			get
			{
				return m_left;
			}
		}

		/// <summary>Gets the width of the top side.</summary>
		public int Top
		{
			get
			{
				return m_top;
			}
		}

		/// <summary>Gets the width of the right side.</summary>
		public int Right
		{
			get
			{
				return m_right;
			}
		}

		/// <summary>Gets the width of the bottom side.</summary>
		public int Bottom
		{
			get
			{
				return m_bottom;
			}
		}

		/// <summary>Gets the sum of the left and right widths.</summary>
		public int Horizontal
		{
			get
			{
				return m_left + m_right;
			}
		}

		/// <summary>Gets the sum of the top and bottom widths.</summary>
		public int Vertical
		{
			get
			{
				return m_top + m_bottom;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the rectangle deflated by this thickness.
		/// </summary>
		/// <param name="rect">The outer rectangle.</param>
		public Rectangle ToRectangle(Rectangle rect)
		{
			return new Rectangle(rect.X + m_left, rect.Y + m_top, rect.Width - Horizontal, rect.Height - Vertical);
		}

		/// <summary>
		/// Returns this thickness scaled horizontally and vertically.
		/// </summary>
		internal Thickness Scale(SizeF factor)
		{
			return new Thickness(
				(int)Math.Round(m_left * factor.Width),
				(int)Math.Round(m_top * factor.Height),
				(int)Math.Round(m_right * factor.Width),
				(int)Math.Round(m_bottom * factor.Height));
		}

		/// <summary>Returns whether two thicknesses are equal.</summary>
		public static bool operator ==(Thickness a, Thickness b)
		{
			return a.m_left == b.m_left && a.m_top == b.m_top && a.m_right == b.m_right && a.m_bottom == b.m_bottom;
		}

		/// <summary>Returns whether two thicknesses differ.</summary>
		public static bool operator !=(Thickness a, Thickness b)
		{
			return !(a == b);
		}

		/// <summary>Returns whether the object is an equal thickness.</summary>
		public override bool Equals(object obj)
		{
			return obj is Thickness && this == (Thickness)obj;
		}

		/// <summary>Returns a hash code of the four widths.</summary>
		public override int GetHashCode()
		{
			return m_left ^ (m_top << 8) ^ (m_right << 16) ^ (m_bottom << 24);
		}

		/// <summary>Returns the widths as text.</summary>
		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}, {3}", m_left, m_top, m_right, m_bottom);
		}

		#endregion
	}
}
