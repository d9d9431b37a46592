using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///SeriesColor holds the colour, the selected colour and the gradient of a series.
	///</summary>
	public class SeriesColor
	{
		#region Fields
		internal Color m_color;
		#endregion

		#region Constructors
		/// <summary>Initializes a plain colour.</summary>
		public SeriesColor(Color color)
		{
			m_color = color;
		}

		/// <summary>Initializes a colour with a gradient depth.</summary>
		public SeriesColor(Color color, int gradientDepth)
		{
			m_color = color;
		}

		/// <summary>Initializes the colours of a series.</summary>
		public SeriesColor(Color color, Color selectedColor, Color borderColor, Color selectedBorderColor)
		{
			m_color = color;
		}
		#endregion

		#region Properties
		/// <summary>Gets the colour.</summary>
		public Color Color
		{
			get { return m_color; }
		}
		#endregion

		#region Methods
		internal void SetBrush(UIBrush brush, bool selected)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
