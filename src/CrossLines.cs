using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///CrossLines are the vertical and horizontal lines that follow a position in the chart area.
	///</summary>
	public class CrossLines
	{
		#region Fields
		internal UIChart m_chart;
		internal bool bUsePrimaryYValue = true;
		#endregion

		#region Constructors
		internal CrossLines(UIChart chart)
		{
			m_chart = chart;
		}
		#endregion

		#region Properties
		/// <summary>Gets the colour of the lines.</summary>
		public Color Color
		{
			get { throw new NotImplementedException(); }
		}

		internal Pen LinePen
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets or sets the position of the lines.</summary>
		public Point Position
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		/// <summary>Gets whether the lines are shown.</summary>
		public bool IsVisible
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets whether the lines are always shown.</summary>
		public bool IsAlwaysVisible
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets whether the lines are shown while the mouse button is down.</summary>
		public bool IsVisibleOnMouseEvent
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		/// <summary>Releases the lines' resources.</summary>
		public void Dispose()
		{
			throw new NotImplementedException();
		}

		/// <summary>Repaints the lines.</summary>
		public void Invalidate()
		{
			throw new NotImplementedException();
		}

		internal void Calculate(Rectangle rect, Rectangle chartArea)
		{
			throw new NotImplementedException();
		}

		internal void Draw(Graphics g, Rectangle rect, Rectangle chartArea)
		{
			throw new NotImplementedException();
		}

		internal void OnMouseChanged(Point position, bool bMouseUp)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
