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
		private Color m_selectedColor;
		internal Color m_borderColor;
		internal Color m_selectedBorderColor;
		private int m_gradientDepth;
		#endregion

		#region Constructors
		/// <summary>Initializes a plain colour; the selected colour is a darker shade of it.</summary>
		public SeriesColor(Color color) : this(color, 0)
		{
		}

		/// <summary>Initializes a colour with a gradient depth; the selected colour is a darker shade of it.</summary>
		public SeriesColor(Color color, int gradientDepth)
		{
			m_color = color;
			m_selectedColor = Helper.FromTextAlpha(33, color);
			m_gradientDepth = gradientDepth;
		}

		/// <summary>Initializes the colours of a series.</summary>
		public SeriesColor(Color color, Color selectedColor, Color borderColor, Color selectedBorderColor)
		{
			m_color = color;
			m_selectedColor = selectedColor;
			m_borderColor = borderColor;
			m_selectedBorderColor = selectedBorderColor;
		}
		#endregion

		#region Properties
		/// <summary>Gets the colour.</summary>
		public Color Color
		{
			get { return m_color; }
		}

		/// <summary>Gets the colour of selected points.</summary>
		public Color SelectedColor
		{
			get { return m_selectedColor; }
		}

		/// <summary>Gets the gradient depth of the colour.</summary>
		public int GradientDepth
		{
			get { return m_gradientDepth; }
		}
		#endregion

		#region Methods
		/// <summary>Fills the brush with the colours of normal or of selected bars.</summary>
		internal void SetBrush(UIBrush brush, bool selected)
		{
			Color border = selected ? m_selectedBorderColor : m_borderColor;
			brush.Color = selected ? m_selectedColor : m_color;
			brush.BorderColor = border;
			brush.BorderThickness = border.A > 0 ? 1 : 0;
		}
		#endregion
	}
}
