using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	///<summary>
	///UILegend shows a colour mark and a text for each series of a chart.
	///</summary>
	public class UILegend : UIElement
	{
		#region Fields
		internal LegendAlign m_align;
		/// <summary>Items of the owning chart, measured by the last layout.</summary>
		internal List<LegendItem> m_items;
		/// <summary>Rectangles of the items, in legend coordinates.</summary>
		internal Rectangle[] m_itemRects;
		#endregion

		#region Properties
		/// <summary>Gets or sets whether the legend lies over the chart control, over the chart area, or takes room out of the chart area.</summary>
		public LegendAlign Align
		{
			get { return m_align; }
			set
			{
				if (m_align != value)
				{
					m_align = value;
					SetAutoSizeInvalid();
				}
			}
		}

		/// <summary>Gets whether the items lie in a row (legend at the top or the bottom) rather than in a column.</summary>
		private bool IsRow
		{
			get { return VerticalAlignment == VAlignment.Top || VerticalAlignment == VAlignment.Bottom; }
		}

		/// <summary>Gets the font of the owning chart.</summary>
		private Font Font
		{
			get
			{
				UIControl chart = Parent as UIControl;
				return chart != null ? chart.Font : Fonts.Default.Control;
			}
		}
		#endregion

		#region Methods
		/// <summary>Sets the background, border, text colour and padding of the legend.</summary>
		internal override void SetDefaultAppearance(UIElementAppearance appearance, UIStyle style)
		{
			m_padding = new Thickness(3);
			appearance.Set(style.DefaultColors.Window, style.DefaultColors.WindowText, style.DefaultColors.WindowText, 1);
		}

		/// <summary>Measures the items of the owning chart in its font and sizes the legend to them.</summary>
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
			UIChartBase chart = Parent as UIChartBase;
			m_items = chart != null ? chart.GetLegentItems() : null;
			int count = m_items != null ? m_items.Count : 0;
			m_itemRects = new Rectangle[count];
			Size size = Size.Empty;
			if (count > 0)
			{
				Font font = Font;
				int height = font.Height;
				int x = m_padding.Left;
				int y = m_padding.Top;
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					for (int i = 0; i < count; i++)
					{
						int width = height + (int)Math.Ceiling(g.MeasureString(m_items[i].m_text, font).Width);
						m_itemRects[i] = new Rectangle(x, y, width, height);
						if (IsRow)
						{
							x += width + height / 2;
							size.Width = x - height / 2;
						}
						else
						{
							y += height;
							size.Width = Math.Max(size.Width, x + width);
						}
					}
				}
				size.Width += m_padding.Right;
				size.Height = (IsRow ? height + y : y) + m_padding.Bottom;
			}
			Bounds = new Rectangle(Bounds.Location, size);
		}

		/// <summary>
		/// Places the legend in the rectangle by its alignments and margin.
		/// </summary>
		/// <param name="rect">The rectangle in painting coordinates: the chart area or the chart.</param>
		/// <returns>The position of the owning chart, to paint the legend with (its bounds are relative to the chart).</returns>
		internal Point CalculatePosition(Rectangle rect)
		{
			Thickness margin = Margin;
			Point p = new Point(rect.X + margin.Left + (rect.Width - margin.Horizontal - Width) / 2, rect.Y + margin.Top + (rect.Height - margin.Vertical - Height) / 2);
			switch (HorizontalAlignment)
			{
				case HAlignment.Left:
					p.X = rect.X + margin.Left;
					break;
				case HAlignment.Right:
					p.X = rect.Right - margin.Right - Width;
					break;
			}
			switch (VerticalAlignment)
			{
				case VAlignment.Top:
					p.Y = rect.Y + margin.Top;
					break;
				case VAlignment.Bottom:
					p.Y = rect.Bottom - margin.Bottom - Height;
					break;
			}
			Point origin = Parent != null ? Parent.HostOffset : Point.Empty;
			Bounds = new Rectangle(p.X - origin.X, p.Y - origin.Y, Width, Height);
			return origin;
		}

		/// <summary>Paints a colour mark and the text of each item.</summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_items == null)
			{
				return;
			}
			Graphics g = e.Graphics;
			Font font = Font;
			using (SolidBrush fore = new SolidBrush(m_baseAppearance.Fore))
			{
				for (int i = 0; i < m_itemRects.Length; i++)
				{
					Rectangle r = m_itemRects[i];
					r.Offset(rect.Location);
					using (SolidBrush mark = new SolidBrush(m_items[i].m_color))
					{
						g.FillRectangle(mark, r.X + 2, r.Y + 2, r.Height - 4, r.Height - 4);
					}
					g.DrawString(m_items[i].m_text, font, fore, r.X + r.Height, r.Y);
				}
			}
		}

		/// <summary>Returns the series of the item at the point, in legend coordinates, or null.</summary>
		public Series HitTest(Point point)
		{
			for (int i = 0; m_itemRects != null && i < m_itemRects.Length; i++)
			{
				if (m_itemRects[i].Contains(point))
				{
					return m_items[i].m_series;
				}
			}
			return null;
		}

		internal new void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
		}
		#endregion
	}
}
