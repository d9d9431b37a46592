using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///Tickmarks are the major and minor marks along an axis.
	///</summary>
	public class Tickmarks
	{
		#region Fields
		internal UIAxis m_axis;
		internal int m_defaultLength;
		internal int m_length;
		internal int m_minorLength;
		internal int m_minorCount;
		internal MarksDisplay m_displayType;
		internal MarksType m_type;
		#endregion

		#region Constructors
		internal Tickmarks(UIAxis axis, int defaultLength)
		{
			m_axis = axis;
			m_defaultLength = m_length = defaultLength;
		}
		#endregion

		#region Methods
		/// <summary>Releases the tickmarks' resources.</summary>
		public void Dispose()
		{
			throw new NotImplementedException();
		}

		internal int DrawHMarks(Graphics g, int pos, int x0, int x1, float thickness)
		{
			throw new NotImplementedException();
		}

		internal int DrawVMarks(Graphics g, int pos, int y0, int y1, float thickness)
		{
			throw new NotImplementedException();
		}

		internal void Scale(float factor)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
