// Stand-in for the Renvaren.Drawing library (the maker's, not available here): text drawing helpers.

using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Options of <see cref="GraphicsEx.DrawAlignedString"/>.
	/// </summary>
	[Flags]
	public enum DrawStringOptions
	{
		/// <summary>No option: text that does not fit is cut.</summary>
		None = 0,
		/// <summary>Text that does not fit ends with an ellipsis.</summary>
		EllipsisEnd = 0x01
	}

	/// <summary>
	/// Graphics helpers.
	/// </summary>
	public static class GraphicsEx
	{
		#region Methods

		/// <summary>
		/// Draws a single line of text placed in the rectangle by the alignment. The shadow brush, unless it is null or transparent,
		/// draws the text first one pixel to the right and down.
		/// </summary>
		/// <param name="g">The graphics.</param>
		/// <param name="text">The text.</param>
		/// <param name="font">The font.</param>
		/// <param name="fore">Brush of the text.</param>
		/// <param name="shadow">Brush of the text's shadow; null or transparent for none.</param>
		/// <param name="rect">The rectangle to place the text in.</param>
		/// <param name="alignment">Where in the rectangle.</param>
		/// <param name="options">Drawing options.</param>
		public static void DrawAlignedString(Graphics g, string text, Font font, SolidBrush fore, SolidBrush shadow, Rectangle rect, Alignment alignment, DrawStringOptions options)
		{
			if (string.IsNullOrEmpty(text) || rect.Width <= 0 || rect.Height <= 0 || font == null)
			{
				return;
			}
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				int column = (int)alignment % 3;
				int row = (int)alignment / 3;
				format.Alignment = ToStringAlignment(column);
				format.LineAlignment = ToStringAlignment(row);
				format.Trimming = (options & DrawStringOptions.EllipsisEnd) != 0 ? StringTrimming.EllipsisCharacter : StringTrimming.Character;

				if (shadow != null && shadow.Color.A > 0)
				{
					Rectangle shadowRect = rect;
					shadowRect.Offset(1, 1);
					g.DrawString(text, font, shadow, shadowRect, format);
				}
				if (fore != null)
				{
					g.DrawString(text, font, fore, rect, format);
				}
			}
		}

		/// <summary>Near, center or far for 0, 1 or 2.</summary>
		private static StringAlignment ToStringAlignment(int position)
		{
			switch (position)
			{
				case 0:
					return StringAlignment.Near;
				case 1:
					return StringAlignment.Center;
				default:
					return StringAlignment.Far;
			}
		}

		#endregion
	}
}
