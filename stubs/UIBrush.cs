// Stand-in for the Renvaren.UIElements framework (not available here): a fill colour with a border, which
// fills and frames rectangles and reports its changes.

using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Base of the brushes: a fill colour, a border colour and a border thickness.
	/// </summary>
	public class UIBrushBase : IDisposable
	{
		#region Fields

		/// <summary>Temporary flags that the brush's owner sets while it updates the brush.</summary>
		internal UIBrushFlags m_tmpFlags;

		private Color m_color;
		private Color m_borderColor;
		private int m_borderThickness;
		private SolidBrush m_fillBrush;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a transparent brush without border.
		/// </summary>
		public UIBrushBase() : this(Color.Transparent)
		{
		}

		/// <summary>
		/// Initializes a brush of the given fill colour, without border.
		/// </summary>
		/// <param name="color">Fill colour.</param>
		public UIBrushBase(Color color)
		{
			m_color = color;
			m_borderColor = Color.Transparent;
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when a property of the brush changes.
		/// </summary>
		public event UIBrushEventHandler PropertyChanged;

		#endregion

		#region Properties

		/// <summary>Gets or sets the fill colour.</summary>
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				if (m_color != value)
				{
					m_color = value;
					if (m_fillBrush != null)
					{
						m_fillBrush.Color = value;
					}
					OnPropertyChanged(BrushProperty.Color);
				}
			}
		}

		/// <summary>Gets or sets the border colour.</summary>
		public Color BorderColor
		{
			get
			{
				return m_borderColor;
			}
			set
			{
				if (m_borderColor != value)
				{
					m_borderColor = value;
					OnPropertyChanged(BrushProperty.BorderColor);
				}
			}
		}

		/// <summary>Gets or sets the border thickness in pixels (0 for no border).</summary>
		public int BorderThickness
		{
			get
			{
				return m_borderThickness;
			}
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				if (m_borderThickness != value)
				{
					m_borderThickness = value;
					OnPropertyChanged(BrushProperty.BorderThickness);
				}
			}
		}

		/// <summary>Gets a solid brush of the fill colour, owned by this brush.</summary>
		public SolidBrush FillBrush
		{
			get
			{
				if (m_fillBrush == null)
				{
					m_fillBrush = new SolidBrush(m_color);
				}
				return m_fillBrush;
			}
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Returns whether the brush paints nothing: it is null, or transparent with no visible border.
		/// </summary>
		/// <param name="brush">The brush to test.</param>
		public static bool IsNull(UIBrushBase brush)
		{
			return brush == null || (brush.m_color.A == 0 && !brush.HasBorder);
		}

		/// <summary>
		/// Returns the border thickness of the brush, 0 for a null brush.
		/// </summary>
		/// <param name="brush">The brush.</param>
		public static int GetBorderThickness(UIBrushBase brush)
		{
			return brush == null ? 0 : brush.m_borderThickness;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Fills the rectangle with the fill colour.
		/// </summary>
		/// <param name="e">Paint arguments.</param>
		/// <param name="rect">The rectangle.</param>
		public void Fill(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_color.A > 0 && rect.Width > 0 && rect.Height > 0)
			{
				e.Graphics.FillRectangle(FillBrush, rect);
			}
		}

		/// <summary>
		/// Draws the border inside the rectangle.
		/// </summary>
		/// <param name="e">Paint arguments.</param>
		/// <param name="rect">The rectangle.</param>
		public void DrawFrame(UIPaintEventArgs e, Rectangle rect)
		{
			if (!HasBorder || rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			int t = Math.Min(m_borderThickness, Math.Min((rect.Width + 1) / 2, (rect.Height + 1) / 2));
			using (SolidBrush border = new SolidBrush(m_borderColor))
			{
				Graphics g = e.Graphics;
				g.FillRectangle(border, rect.X, rect.Y, rect.Width, t);
				g.FillRectangle(border, rect.X, rect.Bottom - t, rect.Width, t);
				g.FillRectangle(border, rect.X, rect.Y + t, t, rect.Height - 2 * t);
				g.FillRectangle(border, rect.Right - t, rect.Y + t, t, rect.Height - 2 * t);
			}
		}

		/// <summary>
		/// Fills the rectangle and draws the border inside it.
		/// </summary>
		/// <param name="e">Paint arguments.</param>
		/// <param name="rect">The rectangle.</param>
		public void Draw(UIPaintEventArgs e, Rectangle rect)
		{
			Fill(e, rect);
			DrawFrame(e, rect);
		}

		/// <summary>
		/// Makes the brush transparent and removes its border.
		/// </summary>
		public void Reset()
		{
			BrushProperty changed = 0;
			if (m_color != Color.Transparent)
			{
				m_color = Color.Transparent;
				if (m_fillBrush != null)
				{
					m_fillBrush.Color = m_color;
				}
				changed |= BrushProperty.Color;
			}
			if (m_borderColor != Color.Transparent)
			{
				m_borderColor = Color.Transparent;
				changed |= BrushProperty.BorderColor;
			}
			if (m_borderThickness != 0)
			{
				m_borderThickness = 0;
				changed |= BrushProperty.BorderThickness;
			}
			if (changed != 0)
			{
				OnPropertyChanged(changed);
			}
		}

		/// <summary>
		/// Scales the border thickness; a border stays at least one pixel wide.
		/// </summary>
		/// <param name="dx">Horizontal factor.</param>
		/// <param name="dy">Vertical factor.</param>
		/// <param name="notify">Whether to raise <see cref="PropertyChanged"/> when the thickness changes.</param>
		public void Scale(float dx, float dy, bool notify)
		{
			if (m_borderThickness <= 0)
			{
				return;
			}
			int thickness = Math.Max(1, (int)Math.Round(m_borderThickness * Math.Min(dx, dy)));
			if (thickness != m_borderThickness)
			{
				m_borderThickness = thickness;
				if (notify)
				{
					OnPropertyChanged(BrushProperty.BorderThickness);
				}
			}
		}

		/// <summary>
		/// Releases the solid brush this brush owns.
		/// </summary>
		public void Dispose()
		{
			if (m_fillBrush != null)
			{
				m_fillBrush.Dispose();
				m_fillBrush = null;
			}
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged"/>.
		/// </summary>
		/// <param name="property">The changed properties.</param>
		protected virtual void OnPropertyChanged(BrushProperty property)
		{
			UIBrushEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new UIBrushEventArgs(property));
			}
		}

		/// <summary>Whether the brush has a visible border.</summary>
		private bool HasBorder
		{
			get
			{
				return m_borderThickness > 0 && m_borderColor.A > 0;
			}
		}

		#endregion
	}

	/// <summary>
	/// A solid brush with a border.
	/// </summary>
	public class UIBrush : UIBrushBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a transparent brush without border.
		/// </summary>
		public UIBrush()
		{
		}

		/// <summary>
		/// Initializes a brush of the given fill colour, without border.
		/// </summary>
		/// <param name="color">Fill colour.</param>
		public UIBrush(Color color) : base(color)
		{
		}

		#endregion
	}
}
