// Stand-in for the Renvaren.UIElements framework (not available here): the base appearance of an element
// (background, border, fore colour, border thickness), which also says whether a property differs from its default.

using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Appearance of an element: background (a <see cref="System.Drawing.Color"/> or a <see cref="UIBrushBase"/>),
	/// border colour, fore colour and border thickness. It holds the default values of the element's appearance properties.
	/// </summary>
	public class UIElementAppearance
	{
		#region Fields

		private object m_background = Color.Transparent;
		private Color m_border = Color.Transparent;
		private Color m_fore = Color.Black;
		private int m_thickness;

		#endregion

		#region Properties

		/// <summary>Gets or sets the background: a Color or a UIBrushBase.</summary>
		public object Background
		{
			get
			{
				return m_background;
			}
			set
			{
				m_background = value;
			}
		}

		/// <summary>Gets or sets the border colour.</summary>
		public Color Border
		{
			get
			{
				return m_border;
			}
			set
			{
				m_border = value;
			}
		}

		/// <summary>Gets or sets the fore (text) colour.</summary>
		public Color Fore
		{
			get
			{
				return m_fore;
			}
			set
			{
				m_fore = value;
			}
		}

		/// <summary>Gets or sets the border thickness.</summary>
		public int Thickness
		{
			get
			{
				return m_thickness;
			}
			set
			{
				m_thickness = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the whole appearance.
		/// </summary>
		/// <param name="background">Background: a Color or a UIBrushBase.</param>
		/// <param name="border">Border colour.</param>
		/// <param name="fore">Fore colour.</param>
		/// <param name="thickness">Border thickness.</param>
		public void Set(object background, Color border, Color fore, int thickness = 0)
		{
			m_background = background;
			m_border = border;
			m_fore = fore;
			m_thickness = thickness;
		}

		/// <summary>
		/// Returns whether the value of the named property differs from its default. The names Background, Border, Fore and Thickness
		/// have this appearance's values as defaults; any other property defaults to nothing (a transparent brush without border, an empty colour, 0).
		/// </summary>
		/// <param name="value">Current value of the property (a UIBrushBase, a Color or an int).</param>
		/// <param name="propertyName">Name of the property.</param>
		public bool ShouldSerialize(object value, string propertyName)
		{
			if (value == null)
			{
				return false;
			}
			UIBrushBase brush = value as UIBrushBase;
			if (brush != null)
			{
				Color fill;
				Color border;
				int thickness;
				GetBrushDefaults(propertyName, out fill, out border, out thickness);
				return brush.Color != fill || brush.BorderThickness != thickness || (thickness > 0 && brush.BorderColor != border);
			}
			if (value is Color)
			{
				return (Color)value != GetDefaultColor(propertyName);
			}
			if (value is int)
			{
				return (int)value != (propertyName == "Thickness" ? m_thickness : 0);
			}
			return !value.Equals(propertyName == "Background" ? m_background : null);
		}

		/// <summary>
		/// Resets a brush property to its default (see <see cref="ShouldSerialize"/>). Other values are immutable and are left as they are.
		/// </summary>
		/// <param name="value">Current value of the property.</param>
		/// <param name="propertyName">Name of the property.</param>
		public void Reset(object value, string propertyName)
		{
			UIBrushBase brush = value as UIBrushBase;
			if (brush != null)
			{
				Color fill;
				Color border;
				int thickness;
				GetBrushDefaults(propertyName, out fill, out border, out thickness);
				brush.Reset();
				brush.Color = fill;
				brush.BorderColor = border;
				brush.BorderThickness = thickness;
			}
		}

		/// <summary>Default colour of the named property.</summary>
		private Color GetDefaultColor(string propertyName)
		{
			switch (propertyName)
			{
				case "Background":
					return m_background is Color ? (Color)m_background : Color.Empty;
				case "Border":
					return m_border;
				case "Fore":
					return m_fore;
				default:
					return Color.Empty;
			}
		}

		/// <summary>Default fill, border and thickness of a brush property.</summary>
		private void GetBrushDefaults(string propertyName, out Color fill, out Color border, out int thickness)
		{
			fill = Color.Transparent;
			border = Color.Transparent;
			thickness = 0;
			if (propertyName == "Background")
			{
				UIBrushBase brush = m_background as UIBrushBase;
				if (brush != null)
				{
					fill = brush.Color;
					border = brush.BorderColor;
					thickness = brush.BorderThickness;
				}
				else
				{
					if (m_background is Color)
					{
						fill = (Color)m_background;
					}
					border = m_border;
					thickness = m_thickness;
				}
			}
		}

		#endregion
	}
}
