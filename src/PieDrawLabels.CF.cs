/*
 * Lays out and paints the value labels of pie items. The constructor resolves the label settings
 * once. For outside labels, SetLabels measures each label, caches its text and size on the item,
 * and returns a radius shrunk so the labels fit the chart area. PaintLabel then draws each box, an
 * optional leader line and the text, measuring the text itself when SetLabels has not.
 */
using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	internal class PieDrawLabels
	{
		public PieDrawLabels(UIPieChart chart, PieChartLabels labels, int R)
		{
			PieLabelPosition position = labels.Position;
			m_labels = labels;
			m_labelOffset = labels.PointDistance;
			m_pen = labels.LinePen;
			m_font = labels.Font;
			m_txtPadding = labels.TextPadding;
			// Default falls back to outside placement only when the radius is under 50 DPI-scaled
			// pixels; otherwise labels stay inside.
			if (position == PieLabelPosition.Outside)
				m_bOutsideLabels = true;
			else if (position == PieLabelPosition.Default && R < Renvaren.UIElements.Constants.DPIScaleX(50))
				m_bOutsideLabels = true;
			// Inside labels draw no leader line, so the pen is dropped and adds no padding below.
			if (position == PieLabelPosition.Inside || position == PieLabelPosition.InsideCentered)
				m_pen = null;
			if (m_font == null)
				m_font = chart.Font;
			// Pen width widens the text inset on each side, so both box sizes and text offsets
			// include it.
			if (m_pen != null)
				m_txtPadding += (int)m_pen.Width;
			// create value format
			m_labelFormat = null;
			if (chart.NumericOptions.PercentFormat)
			{
				m_labelFormat = chart.NumericOptions.CalculateFormat();
			}
			else 
			{
				m_labelFormat = chart.m_dataTable.ValueFormat;
			}
		}

		public int SetLabels(Graphics g, Rectangle chartArea, PieItems items, int centerX, int centerY, int R, int selectionShift)
		{
			// Inside labels never change the radius, so R returns unchanged and their text is
			// measured later in PaintLabel.
			if (!m_bOutsideLabels)
				return R;
			int seriesCount = items.Count;
			int R0 = R;
			centerX += chartArea.X;
			centerY += chartArea.Y;
			for (int i = 0; i < seriesCount; i++) 
			{
				DrawItem item = items[i];
				int xc = centerX;
				int yc = centerY;
				double angle = item.CenterAngle;
				double value = item.Value;
				// A selection shift moves the center outward along the item's center angle; y is
				// subtracted because screen y grows downward.
				if (selectionShift > 0)
				{
					xc += (int)(selectionShift * Math.Cos(angle) + .5);
					yc -= (int)(selectionShift * Math.Sin(angle) + .5);
				}
				item.Text = item.Series.m_GetValueLabel(value, m_labelFormat);
				SizeF size = g.MeasureString(item.Text, m_font);
				// Adding .999 before truncation rounds the measured size up, e.g. 37.2 becomes 38,
				// before padding is added on both sides.
				item.TextWidth = (int)(size.Width + .999) + 2 * m_txtPadding;
				item.TextHeight = (int)(size.Height + .999) + 2 * m_txtPadding;
				if (m_bOutsideLabels)
				{
					// Each label is placed at the original radius R0, and the larger of its
					// horizontal and vertical overflow is subtracted from R0; R keeps the smallest
					// result. E.g. R0 = 100 with a label 15 px past the right edge and 5 px above
					// the top gives R = 85.
					Rectangle lblRect = CalcOutsideLabelRect(item.TextWidth, item.TextHeight, angle, xc, yc, R0);
					int hDelta = 0;
					int vDelta = 0;
					if (lblRect.Left < chartArea.Left)
						hDelta = chartArea.Left - lblRect.Left;
					else if (lblRect.Right > chartArea.Right)
						hDelta = lblRect.Right - chartArea.Right;
					if (lblRect.Top < chartArea.Top)
						vDelta = chartArea.Top - lblRect.Top;
					else if (lblRect.Bottom > chartArea.Bottom)
						vDelta = lblRect.Bottom - chartArea.Bottom;
					hDelta = Math.Max(hDelta, vDelta);
					if (R0 - hDelta < R)
						R = R0 - hDelta;
				}
			}
			return R;
		}

		private Rectangle CalcOutsideLabelRect(int w, int h, double alpha, int centerX, int centerY, int R)
		{
			double cos_alpha = Math.Cos(alpha), sin_alpha = Math.Sin(alpha);
			R += m_labelOffset;
			int x = centerX + (int)(R * cos_alpha + .5);
			int y = centerY - (int)(R * sin_alpha + .5);
			// Labels above the center sit on the anchor, labels level with it are centered on it,
			// and labels below hang from it. Horizontally each label extends away from the pie;
			// e.g. alpha 0, R 100, offset 10 and center (200,150) give a label starting at x 310
			// and centered on y 150.
			if (y < centerY) {
				y -= h;
			} else if (y == centerY) {
				y -= h / 2;
			}
			if (x > centerX) {
				return new Rectangle(x, y,  w, h);
			} else if (x < centerX) {
				return new Rectangle(x - w, y, w, h);
			} else {
				return new Rectangle(x - w / 2, y, w, h);
			}
		}

		/// <summary>
		/// Draws the label belonging to one pie item.
		/// </summary>
		/// <param name="e">The <see cref="Renvaren.UIElements.UIPaintEventArgs"/> instance containing the event data.</param>
		/// <param name="item">The <see cref="DrawItem"/> instance containing the pie item data.</param>
		/// <param name="centerX">The center X.</param>
		/// <param name="centerY">The center Y.</param>
		/// <param name="R">The R.</param>
		/// <param name="R0">The R0.</param>
		/// <param name="selectionShift">The selection shift.</param>
		public void PaintLabel(Renvaren.UIElements.UIPaintEventArgs e, DrawItem item, int centerX, int centerY, int R, int R0, int selectionShift)
		{
			Graphics gx = e.Graphics;
			double angle = item.CenterAngle;
			int xr, yr, w, h;
			SizeF size;
			// Items not measured by SetLabels, such as inside labels, get their text and size
			// computed here the same way.
			if (item.Text == null)
			{
				item.Text = item.Series.m_GetValueLabel(item.Value, m_labelFormat);
				size = gx.MeasureString(item.Text, m_font);
				item.TextWidth = (int)(size.Width + .999) + 2 * m_txtPadding;
				item.TextHeight = (int)(size.Height + .999) + 2 * m_txtPadding;
			}
			w = item.TextWidth;
			h = item.TextHeight;
			if (selectionShift > 0)
			{
				centerX += (int)(selectionShift * System.Math.Cos(angle) + .5);
				centerY -= (int)(selectionShift * System.Math.Sin(angle) + .5);
			}
			// Both radii grow by the selection shift so the label follows the shifted slice; on
			// return centerX and centerY hold the label anchor, and xr, yr hold the edge point
			// where the leader line starts.
			Rectangle rect = GetLabelRect(ref centerX, ref centerY, out xr, out yr, angle, R + selectionShift, R0 + selectionShift, w, h);
			m_labels.BoxBrush.Draw(e, rect);
			if (m_pen != null)
			{
				gx.DrawLine(m_pen, xr, yr, centerX, centerY);
			}
			gx.DrawString(item.Text, m_font, m_labels.ForeBrush, rect.Left + m_txtPadding, rect.Top + m_txtPadding);
		}

		private Rectangle GetLabelRect(ref int x, ref int y, out int xR, out int yR, double alpha, int R, int R0, int w, int h)
		{
			double cos_alpha = Math.Cos(alpha), sin_alpha = Math.Sin(alpha);
			int labelTop;
			int x0 = x, y0 = y;
			xR = x0 + (int)(R * cos_alpha + .5);
			yR = y0 - (int)(R * sin_alpha + .5);
			if (!m_bOutsideLabels)
			{
				// InsideCentered places the label midway between R0 and R, e.g. R0 40 and R 100
				// give 70; Inside places it the label offset inward from R.
				R = (m_labels.Position == PieLabelPosition.InsideCentered) ? R0 + (R - R0) / 2 :
					R - m_labelOffset;
				x = x0 + (int)(R * cos_alpha + .5);
				y = y0 - (int)(R * sin_alpha + .5);
				return new Rectangle(x - w / 2, y - h / 2, w, h);
			}
			R += m_labelOffset;
			x = x0 + (int)(R * cos_alpha + .5);
			y = y0 - (int)(R * sin_alpha + .5);
			if (y < y0)
			{
				labelTop = y - h;
			}
			else if (y == y0)
			{
				labelTop = y - h / 2;
			}
			else
			{
				labelTop = y;
			}
			if (x > x0) {
				return new Rectangle(x, labelTop, w, h);
			}
			else if (x < x0)
			{
				return new Rectangle(x - w, labelTop, w, h);
			}
			else
			{
				return new Rectangle(x - w / 2, labelTop, w, h);
			}
		}

		private PieChartLabels m_labels;
		private string m_labelFormat;
		private Font m_font;
		private Pen m_pen;
		bool m_bOutsideLabels;
		int m_txtPadding;
		int m_labelOffset;
	}	// class PieDrawLabels
}	// namespace Renvaren.UICharts
