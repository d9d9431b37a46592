using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///AxisTitle is the title text drawn beside an axis.
	///</summary>
	public class AxisTitle
	{
		#region Fields
		internal UIAxis m_axis;
		internal bool m_bVertical;
		internal string m_text;
		internal int m_fontHeight;
		internal int m_spacing;
		#endregion

		#region Constructors
		internal AxisTitle(UIAxis axis, bool bVertical)
		{
			m_axis = axis;
			m_bVertical = bVertical;
		}
		#endregion

		#region Properties
		/// <summary>Gets the title text.</summary>
		public string Text
		{
			get { return m_text; }
		}

		/// <summary>Gets the size the title takes.</summary>
		public Size Size
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		/// <summary>Resets the title to its defaults.</summary>
		public void Reset()
		{
			throw new NotImplementedException();
		}

		internal void Draw(Graphics g, Rectangle rect, bool bVertical)
		{
			throw new NotImplementedException();
		}

		internal int TitleOffset()
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
