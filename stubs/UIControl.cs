// Stand-in for the Renvaren.UIElements framework (not available here): an element with text, font, style,
// drawing objects and the mouse capture.

using System.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// An element with a text, a font (inherited from the parent controls unless set), a style and the mouse capture.
	/// </summary>
	public class UIControl : UIElement
	{
		#region Fields

		private string m_text = string.Empty;
		private Alignment m_textAlignment = Alignment.TopMiddle;
		private Font m_font;
		private DrawObjects m_drawObjects;

		#endregion

		#region Dispose

		/// <summary>
		/// Releases the control's drawing objects.
		/// </summary>
		/// <param name="disposing">True when called from Dispose().</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_drawObjects != null)
			{
				m_drawObjects.Dispose();
				m_drawObjects = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Text and font

		/// <summary>Gets or sets the text.</summary>
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (m_text != value)
				{
					m_text = value;
					Invalidate();
				}
			}
		}

		/// <summary>Gets or sets where the text is placed; TopMiddle by default.</summary>
		public Alignment TextAlignment
		{
			get
			{
				return m_textAlignment;
			}
			set
			{
				if (m_textAlignment != value)
				{
					m_textAlignment = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the font. Unset, it is the nearest ancestor control's font, else <see cref="Fonts.Control"/> of <see cref="Fonts.Default"/>.
		/// </summary>
		public Font Font
		{
			get
			{
				if (m_font != null)
				{
					return m_font;
				}
				for (UIElement e = Owner; e != null; e = e.Owner)
				{
					UIControl control = e as UIControl;
					if (control != null && control.m_font != null)
					{
						return control.m_font;
					}
				}
				return Fonts.Default.Control;
			}
			set
			{
				if (!EqualFonts(m_font, value))
				{
					m_font = value;
					OnFontChanged(this, Font);
				}
			}
		}

		/// <summary>Gets the line height of <see cref="Font"/>.</summary>
		public int FontHeight
		{
			get
			{
				return Font.Height;
			}
		}

		/// <summary>
		/// Returns whether two fonts are equal (both null, or equal family, size and style).
		/// </summary>
		public static bool EqualFonts(Font a, Font b)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}
			return a != null && b != null && a.Equals(b);
		}

		/// <summary>
		/// A control with a font of its own does not take the font of an ancestor.
		/// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			if (fontOwner != this && m_font != null)
			{
				return;
			}
			base.OnFontChanged(fontOwner, font);
		}

		#endregion

		#region Appearance

		/// <summary>Gets the style.</summary>
		public UIStyle Style
		{
			get
			{
				return m_style;
			}
		}

		/// <summary>Gets the brushes the control draws its text with, in the colours of its appearance.</summary>
		public DrawObjects ActualDrawObjects
		{
			get
			{
				if (m_drawObjects == null)
				{
					m_drawObjects = new DrawObjects();
				}
				m_drawObjects.Update(m_baseAppearance.Fore);
				return m_drawObjects;
			}
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Gets or sets whether the control has the mouse capture: the host sends it the mouse moves and the button up wherever the mouse is.
		/// </summary>
		public bool Capture
		{
			get
			{
				return ElementContainer.m_captured == this;
			}
			set
			{
				if (value)
				{
					ElementContainer.SetCapture(this);
				}
				else
				{
					ElementContainer.ReleaseCapture(this);
				}
			}
		}

		#endregion
	}
}
