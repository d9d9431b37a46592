using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///Grids are the lines and interlaced bands across the chart area at an axis' grid values.
	///</summary>
	public class Grids
	{
		#region Fields
		internal UIAxis m_axis;
		internal MarksDisplay m_defaultDisplayType;
		internal MarksDisplay m_displayType;
		#endregion

		#region Constructors
		internal Grids(UIAxis axis, MarksDisplay defaultDisplayType)
		{
			m_axis = axis;
			m_defaultDisplayType = m_displayType = defaultDisplayType;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets which grid lines are drawn.</summary>
		public MarksDisplay DisplayType
		{
			get { return m_displayType; }
			set { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		/// <summary>Releases the grids' resources.</summary>
		public void Dispose()
		{
			throw new NotImplementedException();
		}

		internal void DrawHGrids(Graphics g, int left, int top, int right, int bottom)
		{
			throw new NotImplementedException();
		}

		internal void DrawVGrids(Graphics g, int left, int top, int right, int bottom)
		{
			throw new NotImplementedException();
		}

		internal void DrawHInterlaced(UIPaintEventArgs e, int left, int top, int right, int bottom)
		{
			throw new NotImplementedException();
		}

		internal void DrawVInterlaced(UIPaintEventArgs e, int left, int top, int right, int bottom)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
