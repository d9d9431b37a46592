using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///AxisLabels are the value labels of an axis.
	///</summary>
	public class AxisLabels
	{
		#region Fields
		internal UIAxis m_axis;
		internal int m_fontHeight;
		internal int m_distanceFromAxis;
		internal SolidBrush m_foreBrush;
		internal int m_highlightTextHPadding;
		internal int m_highlightTextVPadding;
		#endregion

		#region Constructors
		internal AxisLabels(UIAxis axis)
		{
			m_axis = axis;
		}
		#endregion

		#region Properties
		/// <summary>Gets where the labels are displayed.</summary>
		public AxisLabelDisplay DisplayType
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the label position against the tickmarks.</summary>
		public AxisLabelPosition Position
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the font of the labels.</summary>
		public Font Font
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the height of the labels' font.</summary>
		public int FontHeight
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the background colour of the highlighted value.</summary>
		public Color HighlightBackColor
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the text colour of the highlighted value.</summary>
		public Color HighlightForeColor
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the step between labelled grid values.</summary>
		public int Step
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>Gets the fixed format of the labels.</summary>
		public string StringFormat
		{
			get { throw new NotImplementedException(); }
		}
		#endregion

		#region Methods
		/// <summary>Releases the labels' resources.</summary>
		public void Dispose()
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
