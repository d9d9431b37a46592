/*
 * Builds the list of grid values and their labels for one chart axis, then draws those labels
 * along a horizontal or vertical edge. The constructor picks a step at least ten pixels wide and
 * finds a first grid below the visible minimum. It then fills m_gridHelper and ends by calling
 * InitLabels, which formats each label and sets m_labelSize. The drawing methods read these
 * results, so they depend on construction having finished. m_firstGridIdx counts steps from the
 * total range minimum, which keeps thinning by Labels.Step aligned with the grids while the view
 * scrolls.
 */
using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Helper class for grid calculation
	/// </summary>
	internal class AxisGridHelper
	{
		#region private_members

		/// <summary>
		/// Flag if need to validate againt DateTime rules
		/// <list type="none">
		/// 	<item>0 - don't need to validate</item>
		/// 	<item>1 - validate years</item>
		/// 	<item>2 - validate months</item>
		/// </list>
		/// </summary>
		private short m_validateDate;

		/// <summary>
		/// Reference to axis for which grids was calculated
		/// </summary>
		private UIAxis m_axis;

		#endregion

		#region variables
		
		/// <summary>
		/// Position of the first grid
		/// </summary>
		public double m_firstGrid;

		/// <summary>
		/// Grid step in value units
		/// </summary>
		public double m_gridStep;

		/// <summary>
		/// Actual format of labels next to gridlines
		/// </summary>
		public string m_actualLabelFormat;

		/// <summary>
		/// Axis series
		/// </summary>
		public Series m_series;

		/// <summary>
		/// Grid labels' font
		/// </summary>
		public Font m_labelFont;

		/// <summary>
		/// Index of first grid
		/// </summary>
		public int m_firstGridIdx;

		/// <summary>
		/// Grid step in pixels
		/// </summary>
		public int m_gridWidth;

		/// <summary>
		/// Label font height
		/// </summary>
		public int m_labelFontH;

		/// <summary>
		/// Maximal label size of labels to display
		/// </summary>
		public int m_labelSize;

		/// <summary>
		/// Grids helpers
		/// </summary>
		public GridHelper[] m_gridHelper = new GridHelper[0];

		#endregion

		/// <summary>
		/// Constructs grid helper object and uses it to caluclate grids
		/// </summary>
		/// <param name="g">Graphics context to draw</param>
		/// <param name="axis">Reference to axis whic gris are calulated</param>
		public AxisGridHelper(Graphics g, UIAxis axis, int chartPixelSize)
		{
			ScaleType type = axis.ScaleType;
			ValueRange range = axis.VisibleRange;
			ValueRange totalRange = axis.TotalRange;
			double min = range.m_min;
			double scale = axis.Scale;

			// When the axis has no cached spacing, it is computed from the total range and stored
			// back into axis.m_actualGridSpacing, so later calls reuse it.
			double step = axis.ActualGridSpacing;
			if (step == 0.0)
			{
				step = axis.m_actualGridSpacing = axis.CalculateActualGridSpacing(totalRange);
			}

			m_axis = axis;
			m_series = axis.m_series;
			m_actualLabelFormat = axis.LabelFormat;
			m_gridStep = step;

			// there can't be too narrow calculations
			if (scale > 0 && (int)(m_gridStep * scale) < 10)
			{
				// Doubles the step until one step covers at least ten pixels: with step 1 and 3 px
				// per unit, 3 px and 6 px are too small and step 4 gives 12 px. The scale > 0
				// guard matters because with zero scale the product never grows and the loop would
				// not end.
				while ((int)(m_gridStep * scale) < 10)
					m_gridStep *= 2;
			}
			// m_gridWidth is the step in whole pixels; both drawing methods draw no labels when it
			// is 0.
			m_gridWidth = (int)(scale * m_gridStep);

			int gridCount;
			long currentGrid;
			if (type == ScaleType.DateTime)
			{
				// Week steps are aligned by the configured first weekday instead of by plain
				// division.
				if (m_gridStep == (double)DateTimeMeasurementUnit.Week)
				{
					m_firstGrid = Helper.AlignByWeeks(axis.DateTimeOptions.StartWeekDay, min);
				}
				else
				{
					// The cast truncates toward zero, so this gives a step multiple near min; the
					// adjustment after this branch moves it below min.
					currentGrid = (long)(min / m_gridStep);
					m_firstGrid = currentGrid * m_gridStep;

					// Steps of a month or more set m_validateDate, so every later grid is
					// re-aligned by ValidateGrid as well as the first.
					if (m_gridStep >= (double)DateTimeMeasurementUnit.Year)
					{
						m_validateDate = 1;
						m_firstGrid = Helper.AlignByYears(m_firstGrid);
					}
					else if (m_gridStep >= (double)DateTimeMeasurementUnit.Month)
					{
						m_validateDate = 2;
						m_firstGrid = Helper.AlignByMonths(m_firstGrid);
					}
				}
			}
			else
			{
				// to ensure that 0 will be on grid
				if (range.m_min < 0 && range.m_max > 0)
				{
					// Integer casts truncate toward zero, so both indexes are widened outward:
					// range -25..37 with step 10 gives -2 and 3, then -3 and 4, so 8 grids span
					// -30..40 with 0 among them.
					int minGridIdx = (int)(range.m_min / m_gridStep);
					int maxGridIdx = (int)(range.m_max / m_gridStep);

					if (minGridIdx * m_gridStep > range.m_min)
						minGridIdx--;
					if (maxGridIdx * m_gridStep < range.m_max)
						maxGridIdx++;

					// grid count
					gridCount = 1 - minGridIdx + maxGridIdx;
					// helpers check
					if (m_gridHelper.Length != gridCount)
						ArrayEx.Resize<GridHelper>(ref m_gridHelper, gridCount);
					// more work - will be grids 0, step, 2*step etc.
					// set values
					if(range == totalRange)
					{
						// When the whole range is visible, the two ends are the exact range limits
						// and only the inner grids are step multiples: the example yields -25,
						// -20, -10, 0, 10, 20, 30, 37, which fills all 8 slots.
						int i = 0, j;
						j = minGridIdx + 1;
						m_firstGrid = range.m_min;
						m_firstGridIdx = 0;                
						m_gridHelper[i++] = new GridHelper(axis, m_firstGrid);
						while (j < maxGridIdx)
						{
							m_gridHelper[i++] = new GridHelper(axis, m_gridStep * j++);
						}
						m_gridHelper[i] = new GridHelper(axis, range.m_max);
					}
					else
					{
						// Otherwise each slot holds a step multiple from minGridIdx to maxGridIdx,
						// and the first index is counted from the total minimum.
						for (int i = minGridIdx, j = 0; i <= maxGridIdx; i++, j++)
							m_gridHelper[j] = new GridHelper(axis, m_gridStep * i);
						// now calculate first grid
						m_firstGrid = minGridIdx * m_gridStep;
						m_firstGridIdx = (int)((m_firstGrid - totalRange.Min) / m_gridStep);
					}

					InitLabels(g, axis);

					// Returning here skips the general adjustment below, which would shift the
					// first grid by one step.
					return;
				}

				currentGrid = (long)(min / m_gridStep);
				m_firstGrid = currentGrid * m_gridStep;
			}

			// for sure set first grid before the min
			if (m_firstGrid >= min)
				m_firstGrid -= m_gridStep;
			else if (m_gridStep > 0)
			{
				// Leaves m_firstGrid as the last grid strictly below min: min 23 with step 5
				// starts at 20 and stays there; min 20 starts at 20 and drops to 15; min -23
				// truncates to -20 and drops to -25.
				while (m_firstGrid + m_gridStep < min)
					m_firstGrid += m_gridStep;
			}

			// Re-aligns the first grid after the one-step shift, as the fill loop below does for
			// each later grid.
			if (m_validateDate > 0)
				m_firstGrid = ValidateGrid(m_firstGrid);

			// grids count
			gridCount = 3 + (int)(chartPixelSize/(m_gridStep*scale));

			// The count is the number of whole steps across chartPixelSize plus three spare grids,
			// so 300 px with a 12 px step gives 3 + 25 = 28. A negative result is clamped to an
			// empty set.
			if (gridCount < 0)
				gridCount = 0;
			// helpers check
			if (m_gridHelper.Length != gridCount)
				ArrayEx.Resize<GridHelper>(ref m_gridHelper, gridCount);
				
			// all limits
			double totalMin = totalRange.Min;

			//Fix for GridSpacing expressed in chars for String Axis
			if (axis.ScaleType == ScaleType.String && m_firstGrid < totalMin)
				m_firstGrid = totalMin;

			// Grids are filled by repeated addition from m_firstGrid, and year or month grids are
			// re-aligned after each step.
			double grid = m_firstGrid;
			// set values
			for (int i = 0; i < gridCount; i++)
			{
				m_gridHelper[i] = new GridHelper(axis, grid);
				grid += m_gridStep;
				if (m_validateDate > 0)
					grid = ValidateGrid(grid);
            }
			// The first grid's index is counted in steps from the total minimum and truncated:
			// totalMin 0, first grid 20 and step 5 give 4.
			m_firstGridIdx = (int)((m_firstGrid - totalMin) / m_gridStep);

			InitLabels(g, axis);
		}

		/// <summary>
		/// Formats each grid label and sets m_labelSize, the space both drawing methods reserve for
		/// labels. A hidden axis or invisible labels give size 0 and leave the labels unformatted.
		/// </summary>
		private void InitLabels(Graphics g, UIAxis axis)
		{
			AxisLabels labels = axis.Labels;
			AxisLabelDisplay display = labels.DisplayType;
			m_labelFont = labels.Font;
			m_labelFontH = labels.FontHeight;
			if (display == AxisLabelDisplay.Invisible || this.m_axis.m_displayType == AxisDisplay.Hidden)
			{
				m_labelSize = 0;
				return;
			}

			ValueRange totalRange = axis.TotalRange;
			double gridSpacing = axis.ActualGridSpacing;

			int gridCount = m_gridHelper.Length;

			// On a time axis spanning more than a day with grids closer than a third of a day, a
			// grid shows the date where its day differs from the previous grid's day and only the
			// time elsewhere. The first grid itself gets the time. Seconds are shown when the axis
			// format contains "ss".
			if (axis.ScaleType == ScaleType.DateTime && 3 * gridSpacing < (double)DateTimeMeasurementUnit.Day
				 && totalRange.Range > (double)DateTimeMeasurementUnit.Day)
			{
				string timeFormat = StringEx.Contains(m_actualLabelFormat, "ss") ? "HH:mm:ss" : "HH:mm";
				// The day index is the value divided by one day, truncated by the uint cast.
				uint curIdx = (uint)(m_gridHelper[0].Value / (double)DateTimeMeasurementUnit.Day);
				// m_actualLabelFormat is replaced by the date format, and ValueToString and
				// GridIndexToString then use it for later text.
				m_actualLabelFormat = "dd.MM.yyyy";
				for (int i = 0; i < gridCount; i++)
				{
					uint newIdx = (uint)(m_gridHelper[i].Value / (double)DateTimeMeasurementUnit.Day);
					if (newIdx == curIdx)
						m_gridHelper[i].SetText(g, m_series, m_labelFont, timeFormat);
					else
					{
						curIdx = newIdx;
						m_gridHelper[i].SetText(g, m_series, m_labelFont, m_actualLabelFormat);
					}
				}
			}
			else
			{
				for (int i = gridCount - 1; i >= 0; i--)
					m_gridHelper[i].SetText(g, m_series, m_labelFont, m_actualLabelFormat);
			}

			// For a value axis, m_labelSize is the widest of the total range's minimum text, its
			// maximum text and every grid label, with widths rounded up so 41.2 px becomes 42. For
			// the argument axis it is the font height.
			if (!m_axis.IsArgumentAxis)
			{
				string minText, maxText;
				if (m_series != null)
				{
					minText = m_series.GetText(m_axis.TotalRange.m_min, m_actualLabelFormat);
					maxText = m_series.GetText(m_axis.TotalRange.m_max, m_actualLabelFormat);
				}
				else
				{
					minText = m_axis.TotalRange.m_min.ToString();
					maxText = m_axis.TotalRange.m_max.ToString();
				}

				int labelWidth = (int)(g.MeasureString(minText, m_labelFont).Width + 0.999);

				if (m_labelSize < labelWidth)
					m_labelSize = labelWidth;

				labelWidth = (int)(g.MeasureString(maxText, m_labelFont).Width + 0.999);

				if (m_labelSize < labelWidth)
					m_labelSize = labelWidth;

				int j = 0;
				for (; m_gridHelper != null && j < gridCount; j++)
				{
					labelWidth = m_gridHelper[j].LabelSize.Width;
					if (m_labelSize < labelWidth)
						m_labelSize = labelWidth;
				}
			}
			else
				m_labelSize = labels.FontHeight;
		}

		/// <summary>
		/// validate date range according to DateTime rules
		/// </summary>
		/// <param name="currentGrid">grid to validate</param>
		/// <returns>Grid validated</returns>
		private double ValidateGrid(double currentGrid)
		{
			// Mode 1 aligns to years and mode 2 to months; mode 0 returns the value unchanged.
			if (m_validateDate == 1)
				return Helper.AlignByYears(currentGrid);
			else if (m_validateDate == 2)
				return Helper.AlignByMonths(currentGrid);

			return currentGrid;
		}

		/// <summary>
		/// Converts value to string for current grid
		/// </summary>
		/// <param name="value">Value to convert</param>
		/// <returns>Value as string</returns>
		public string ValueToString(double value)
		{
			// The value is aligned the same way as the grids, so a cross-line value on a month
			// axis is shown like its grids.
			if (m_validateDate > 0)
				value = ValidateGrid(value);

			// With no series, or an empty one, the number is formatted directly with the label
			// format.
			if (m_series == null || m_series.m_count <= 0)
				return value.ToString(m_actualLabelFormat);

			return m_series.GetText(value, m_actualLabelFormat);
		}

		/// <summary>
		/// Converts grid index to string, and valdates the value if needs 
		/// </summary>
		/// <param name="idx">Gird index to convert</param>
		/// <returns>Grid text</returns>
		public string GridIndexToString(int idx)
		{
			// The index counts steps from m_firstGrid, not from the total minimum as
			// m_firstGridIdx does.
			double value = m_firstGrid + m_gridStep * idx;
			if (m_validateDate > 0)
				value = ValidateGrid(value);

			if (m_series == null || m_series.m_count <= 0)
				return value.ToString(m_actualLabelFormat);

			return m_series.GetText(value, m_actualLabelFormat);
		}

		/// <summary>
		/// Draws horizontal labels
		/// </summary>
		/// <param name="labelPosY">Position of labels</param>
		/// <param name="g">Graphics context to draw</param>
		/// <param name="top">Top chart limit</param>
		/// <param name="bottom">Bottom chart limit</param>
		/// <param name="left">Left chart limit</param>
		/// <param name="right">Right chart limit</param>
		/// <param name="ticksSize">Size of the tick marks</param>
		/// <returns>Label position</returns>
		public int DrawHorizontalAxisLabels(Graphics g, int labelPosY, int top, int bottom, int left, int right, int ticksSize)
		{
			// Returns labelPosY unchanged when labels are invisible; otherwise it returns the top
			// of the label row chosen by the display flags below.
			AxisLabels labels = m_axis.Labels;
			AxisLabelDisplay display = labels.DisplayType;
			if (display == AxisLabelDisplay.Invisible)
				return labelPosY;

			// NextToAxis puts the row above an axis at or above the top edge, moving up by tick
			// size, m_labelSize and distance, and below any other axis. NearChartSide starts below
			// the bottom edge and FatherChartSide above the top edge. Each also moves past the
			// ticks when the axis lies on that edge.
			if ((display & AxisLabelDisplay.NextToAxis) != 0)
			{
				if (labelPosY <= top)
					labelPosY -= ticksSize + m_labelSize + labels.m_distanceFromAxis;
				else
					labelPosY += ticksSize + labels.m_distanceFromAxis;
			}
			else if ((display & AxisLabelDisplay.NearChartSide) != 0)
			{
				labelPosY = bottom + labels.m_distanceFromAxis;
				if (m_axis.m_axisPosition >= bottom)
					labelPosY += ticksSize;
			}
			else if ((display & AxisLabelDisplay.FatherChartSide) != 0)
			{
				labelPosY = top - (m_labelSize + labels.m_distanceFromAxis);
				if (m_axis.m_axisPosition <= top)
					labelPosY -= ticksSize;
			}

			// do some labels
			if (m_gridWidth > 0 && m_gridHelper.Length > 0)
			{
				UIChart chart = m_axis.m_chart;
				// A brush set on the labels is used in place of the chart's default fore brush.
				SolidBrush foreBrush = labels.m_foreBrush != null ? labels.m_foreBrush : chart.ActualDrawObjects.ForeBrush;


				AxisLabelPosition position = labels.Position;

				int gridsCount = m_gridHelper.Length;
				int i = 0, labelWidth=0;
				int x;
				int currentGridIdx = m_firstGridIdx;
				int step = labels.Step;
				int betweenTickmarksWidth = 0;

				if (position == AxisLabelPosition.BetweenTickmarks)
				{
					betweenTickmarksWidth = m_gridWidth;
				}

				// Widths are measured for index 0 and for index m_gridHelper.Length, and the
				// larger one is taken as the label width estimate.
				SizeF maxTextSize = g.MeasureString(GridIndexToString(0), m_labelFont);
				int maxTextwidth = (int)(maxTextSize.Width + 0.999);
				int lastTextWidth = (int)(g.MeasureString(GridIndexToString(m_gridHelper.Length), m_labelFont).Width + 0.999);
				if (lastTextWidth > maxTextwidth)
					maxTextwidth = lastTextWidth;
				// When step grids are narrower than that width plus five pixels, step becomes (2 *
				// width + 1) / gridWidth: a 30 px label on 12 px grids gives 61 / 12 = 5, so every
				// fifth grid is labelled.
				if (step * m_gridWidth < maxTextwidth + 5)
					step = (2 * maxTextwidth+1) / m_gridWidth;

				// Skips grids whose label ends at or before the left edge, or whose cell does for
				// BetweenTickmarks. currentGridIdx moves with i, so the step test stays tied to
				// each grid's global index.
				while (i < gridsCount)
				{
					labelWidth = m_gridHelper[i].LabelSize.Width;
					x = m_gridHelper[i].Position;

					if (position == AxisLabelPosition.OnTickmarkCenter)
					{
						if (x + labelWidth/2 <= left)
						{
							i++;
							currentGridIdx++;
							continue;
						}
					}
					else if (position == AxisLabelPosition.BetweenTickmarks)
					{
						if (x + betweenTickmarksWidth <= left)
						{
							i++;
							currentGridIdx++;
							continue;
						}
					}
					else
					{
						if (x + labelWidth <= left)
						{
							i++;
							currentGridIdx++;
							continue;
						}
					}
					
					break;
				}

				// First grid
				if (gridsCount > 0 && ((currentGridIdx % step == 0
					&& m_gridHelper[0].Value == m_axis.VisibleRange.m_min)
					|| m_gridHelper[0].Value == m_axis.TotalRange.m_min))
				{
					// The grid in slot 0 is labelled when it lies on the step and equals the
					// visible minimum, or when it equals the total minimum. A label that would end
					// before the left edge is moved to start there, and i moves past this grid.
					labelWidth = m_gridHelper[0].LabelSize.Width;
					x = m_gridHelper[0].Position;
					if (position == AxisLabelPosition.OnTickmarkCenter)
						x -= labelWidth / 2;
					else if (position == AxisLabelPosition.BetweenTickmarks)
						x += (betweenTickmarksWidth - labelWidth) / 2;

					if (x + labelWidth < left)
						x = left;
					g.DrawString(m_gridHelper[0].Label, m_labelFont, foreBrush, x, labelPosY);
					i++;
					currentGridIdx++;
				}

				// Last grid
				if (gridsCount > 0 && ((i < gridsCount && currentGridIdx == 1
					&& m_gridHelper[gridsCount - 1].Value == m_axis.VisibleRange.m_max)
					|| m_gridHelper[gridsCount - 1].Value == m_axis.TotalRange.m_max))
				{
					// The last grid is labelled when it equals the total maximum or passes the
					// visible-maximum test. Its label is shifted left to end at the right edge,
					// and gridsCount is reduced so the loops below do not draw it again.
					labelWidth = m_gridHelper[gridsCount - 1].LabelSize.Width;
					x = m_gridHelper[gridsCount - 1].Position;
					if (position == AxisLabelPosition.OnTickmarkCenter)
						x -= labelWidth / 2;
					else if (position == AxisLabelPosition.BetweenTickmarks)
						x += (betweenTickmarksWidth - labelWidth) / 2;

					if (x + labelWidth > right)
						x = right - labelWidth;
					g.DrawString(m_gridHelper[gridsCount - 1].Label, m_labelFont, foreBrush, x, labelPosY);
					gridsCount--;
				}

				// Each loop draws every grid whose global index is a multiple of step and stops at
				// the first label starting beyond the right edge. OnTickmarkCenter centers labels
				// on the grid, BetweenTickmarks centers them in the cell up to the next grid, and
				// the remaining mode starts them at the grid.
				if (position == AxisLabelPosition.OnTickmarkCenter)
				{
					// main draw
					while (i < gridsCount)
					{
						if (currentGridIdx % step == 0)
						{
							x = m_gridHelper[i].Position;
							x -= m_gridHelper[i].LabelSize.Width / 2;

							if (x > right)
								break;
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, x, labelPosY);
						}
						i++;
						currentGridIdx++;
					}
				}
				else if (position == AxisLabelPosition.BetweenTickmarks)
				{
					// main draw
					while (i < gridsCount)
					{
						if (currentGridIdx % step == 0)
						{
							x = m_gridHelper[i].Position;
							x += (betweenTickmarksWidth - m_gridHelper[i].LabelSize.Width) / 2;

							if (x > right)
								break;
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, x, labelPosY);
						}
						i++;
						currentGridIdx++;
					}
				}
				else
				{
					while (i < gridsCount && (x = m_gridHelper[i].Position) <= right)
					{
						if (currentGridIdx % step == 0)
						{
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, x, labelPosY);
						}
						i++;
						currentGridIdx++;
					}
				}

				// A non-negative position means a cross-line value is shown on this axis; its text
				// is centered there over an optional highlight box.
				if ((x = m_axis.CrossValueHighlightPos()) >= 0)
				{
					CrossLines crossLines = chart.CrossLines;
					string crossValueText = ValueToString(m_axis.CrossLineValue);
					SizeF size = g.MeasureString(crossValueText, m_labelFont);
					Color backCol = labels.HighlightBackColor;
					Color foreCol = labels.HighlightForeColor;
					int textWidth = (int)(size.Width + 0.999);
					x -= textWidth / 2;
				
					// The box is raised by the vertical padding, but not past the chart edge that
					// the labels sit beyond, so it stays off the plot area.
					int yy = labelPosY - labels.m_highlightTextVPadding;
					if (labelPosY >= bottom && yy < bottom)
						yy = bottom;
					if (labelPosY <= top && yy > top)
						yy = top;

					// A back color with zero alpha other than Color.Transparent selects the cross
					// line color, while Color.Transparent draws no box. The text color follows the
					// same rule, with the default fore brush as the fallback.
					if (labels.HighlightBackColor != Color.Transparent)
					{
						using (SolidBrush highlightBackBrush = new SolidBrush(backCol.A == 0 ? crossLines.Color : backCol))
						{
							g.FillRectangle(highlightBackBrush, new Rectangle(x - labels.m_highlightTextHPadding, yy,
								 textWidth + 2 * labels.m_highlightTextHPadding,
								 (int)(size.Height + 0.999) + 2 * labels.m_highlightTextVPadding));
						}
					}

					if (foreCol != Color.Transparent)
					{
						if (foreCol.A == 0)
						{
							g.DrawString(crossValueText, m_labelFont, foreBrush, x, labelPosY);
						}
						else
						{
							SolidBrush hlabelBrush = new SolidBrush(foreCol);
							g.DrawString(crossValueText, m_labelFont, hlabelBrush, x, labelPosY);
							hlabelBrush.Dispose();
						}
					}
				}

				// Level labels are drawn last, over the grid labels.
				if (m_axis.m_levels != null && m_axis.m_levels.Visible && m_axis.Levels.Count > 0)
					DrawHorizontalLevelLabels(g, labelPosY);
			}
			return labelPosY;
		}

		/// <summary>
		/// Draws the value of each level inside the visible range, in the level's color, centered
		/// on its pixel position in the grid label row. A non-empty series supplies its
		/// ValueFormat; otherwise the axis label format is used.
		/// </summary>
		private void DrawHorizontalLevelLabels(Graphics g, int labelPosY)
		{
			ValueRange visibleRange = m_axis.VisibleRange;
			LevelCollection collection = m_axis.Levels;

			string format = null;
			if (m_series != null && m_series.m_count > 0)
				format = m_series.ValueFormat;

			foreach (Level l in collection)
			{
				double val = l.Value;

				if (visibleRange.m_min <= val && visibleRange.m_max >= val)
				{
					string valStr  = format != null ? m_series.GetText(val, format) : val.ToString(m_actualLabelFormat);

					using (SolidBrush b = new SolidBrush(l.Color))
					{
						SizeF textSz = g.MeasureString(valStr, m_labelFont);
						// Half the width is rounded up before it is subtracted, so a 31 px text
						// moves left by 16.
						int pos = m_axis.m_transformation.ToPixelPosition(val) - (int)(0.999 + textSz.Width / 2);
						g.DrawString(valStr, m_labelFont, b, pos, labelPosY);
					}
				}
			}
		}


		/// <summary>
		/// Draws grid labels in a column and returns the column's left x. NextToAxis places it left
		/// of an axis at or before the left edge, right of an axis at or after the right edge, and
		/// right of an inner axis. FatherChartSide places it right of the chart and NearChartSide
		/// left of it, each moving past the ticks when the axis is on that edge.
		/// </summary>
		public int DrawVerticalAxisLabels(Graphics g, int curPosition, 
			int left, int right, int top, int bottom, int ticksSize, StringAlignment alignment)
		{
			AxisLabels labels = m_axis.Labels;
			AxisLabelDisplay display = labels.DisplayType;
			if (display == AxisLabelDisplay.Invisible)
				return curPosition;

			if ((display & AxisLabelDisplay.NextToAxis) != 0)
			{
				if (curPosition <= left)
				{
					curPosition = left - (ticksSize + m_labelSize + labels.m_distanceFromAxis);
				}
				else if (curPosition >= right)
				{
					curPosition = right + (ticksSize + labels.m_distanceFromAxis);
				}
				else
				{
					curPosition = curPosition + ticksSize + labels.m_distanceFromAxis;
				}
			}
			else if ((display & AxisLabelDisplay.FatherChartSide) != 0)
			{
				curPosition = right + labels.m_distanceFromAxis;
				if (m_axis.m_axisPosition >= right)
					curPosition += ticksSize;
			}
			else if ((display & AxisLabelDisplay.NearChartSide) != 0)
			{
				curPosition = left - (m_labelSize + labels.m_distanceFromAxis);
				if (m_axis.m_axisPosition <= left)
					curPosition -= ticksSize;
			}
			
			// do the labels
			if (m_gridWidth > 0 && m_gridHelper.Length > 0)
			{
				AxisLabelPosition position = labels.Position;
				int gridsCount = m_gridHelper.Length;
				int i = 0;
				int y = 0;

				int halfFontHeight = m_labelFontH/2;

				int halfLabelPixelSize = 0;
				int currentGridIdx = m_firstGridIdx;
				int step = labels.Step;

				// The top and bottom limits are widened by half a font height, so labels whose
				// grid lies just outside the plot are still drawn.
				top -= halfFontHeight;
				bottom += halfFontHeight;

				// halfLabelPixelSize lifts the label rectangle from its grid. It is half a line
				// when centered and a line less an eighth in the default mode. For
				// BetweenTickmarks it places the label in the cell: a 40 px grid with a 16 px font
				// gives 12 + 8 - 2 = 18.
				if (position == AxisLabelPosition.OnTickmarkCenter)
					halfLabelPixelSize = halfFontHeight;
				else if (position == AxisLabelPosition.BetweenTickmarks)
					halfLabelPixelSize = (m_gridWidth - m_labelFontH) / 2 + halfFontHeight - m_labelFontH / 8;
				else
					halfLabelPixelSize = m_labelFontH - m_labelFontH / 8;

				// Thins labels when step grids are shorter than half a line: a 30 px font on 10 px
				// grids gives step (2 * 15 + 1) / 10 = 3.
				if (step * m_gridWidth < halfFontHeight)
					step = (2 * halfFontHeight+1) / m_gridWidth;

				// Grids positioned beyond the bottom limit are skipped, then labels are drawn
				// while positions stay at or above the top. Both loops rely on positions falling
				// as the index rises.
				while (i < gridsCount && (y = m_gridHelper[i].Position) > bottom)
				{
					i++;
					currentGridIdx++;
				}

				using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip))
				{
					// One rectangle is reused, and only its Y changes for each grid label and
					// level label.
					Rectangle rect = new Rectangle(curPosition, y, m_labelSize, m_labelFontH);

					UIChart chart = m_axis.m_chart;
					SolidBrush foreBrush = labels.m_foreBrush != null ? labels.m_foreBrush : chart.ActualDrawObjects.ForeBrush;

					format.Alignment = alignment;

					while (i < gridsCount && (y = m_gridHelper[i].Position) >= top)
					{
						if (currentGridIdx % step == 0)
						{
							rect.Y = y - halfLabelPixelSize;
							g.DrawString(m_gridHelper[i].Label, m_labelFont, foreBrush, rect, format);
						}
						i++;
						currentGridIdx++;
					}


					// Level values inside the visible range are drawn in their own color at their
					// pixel positions, formatted like the grid labels.
					if (m_axis.m_levels != null && m_axis.m_levels.Visible)
					{
						ValueRange visibleRange = m_axis.VisibleRange;
						foreach (Level l in m_axis.m_levels)
						{
							double val = l.Value;

							if (visibleRange.m_min <= val && visibleRange.m_max >= val)
							{
								string valStr = ValueToString(val);

								y = m_axis.m_transformation.ToPixelPosition(val);
								rect.Y = y - halfLabelPixelSize;

								using (SolidBrush b = new SolidBrush(l.Color))
								{
									g.DrawString(valStr, m_labelFont, b, rect, format);
								}
							}
						}
					}

					if ((y = m_axis.CrossValueHighlightPos()) >= 0)
					{
						CrossLines crossLines = chart.CrossLines;
						string crossValueText = ValueToString(m_axis.CrossLineValue);
						SizeF size = g.MeasureString(crossValueText, m_labelFont);
						Color backCol = labels.HighlightBackColor;
						Color foreCol = labels.HighlightForeColor;
						
						// The highlight box normally extends by the horizontal padding on both
						// sides. When the column lies outside the chart, the box's inner side is
						// held at the chart edge instead, so it does not reach over the plot.
						int xx = curPosition - labels.m_highlightTextHPadding;
						int ww = m_labelSize;
						y -= m_labelFontH / 2;
						if (curPosition >= right && xx < right)
						{
							xx = right;
						}
						else if (curPosition <= left && xx > left)
						{
							xx = left;
						}
						else
						{
							ww += 2 * labels.m_highlightTextHPadding;
						}

						if (labels.HighlightBackColor != Color.Transparent)
						{
							// Same transparency rule as on the horizontal axis, but the fallback
							// color comes from the cross line pen.
							using (SolidBrush highlightBackBrush = new SolidBrush(backCol.A == 0 ? crossLines.LinePen.Color : backCol))
							{
								g.FillRectangle(highlightBackBrush, new Rectangle(xx, y - labels.m_highlightTextVPadding,
									 ww, (int)(size.Height + 0.999) + 2 * labels.m_highlightTextVPadding));
							}
						}

						if (foreCol != Color.Transparent)
						{
							if (foreCol.A == 0)
							{
								g.DrawString(crossValueText, m_labelFont, foreBrush, new Rectangle(curPosition, y, m_labelSize, m_labelFontH), format);
							}
							else
							{
								using (SolidBrush highlightLabelBrush = new SolidBrush(foreCol))
								{
									g.DrawString(crossValueText, m_labelFont, highlightLabelBrush, new Rectangle(curPosition, y, m_labelSize, m_labelFontH), format);
								}
							}
						}
					}
				}
			}
			return curPosition;
		}
	}


	/// <summary>
	/// One grid line: its value, its formatted label and the label's measured size. As a struct,
	/// elements of m_gridHelper are changed in place through array indexing, as the SetText calls
	/// do.
	/// </summary>
	internal struct GridHelper
	{
		/// <summary>
		/// Position in pixels (from left for horizontal, from bottom for vertical axis)
		/// </summary>
		public int Position
		{
			// Position is not stored; it is computed from the axis transformation on every read.
			get { return m_axis.m_transformation.ToPixelPosition(Value); }
		}

		/// <summary>
		/// Value corresponds to gird that represens grid line in value units
		/// </summary>
		public double Value;

		/// <summary>
		/// Grid label as string
		/// </summary>
		public string Label;

		/// <summary>
		/// Gird label size
		/// </summary>
		public Size LabelSize;

		private UIAxis m_axis;

		/// <summary>
		/// Sets the text and actual size
		/// </summary>
		/// <param name="g">Graphics context to measure</param>
		/// <param name="series">Original series</param>
		/// <param name="font">Actual font</param>
		/// <param name="format">Actual format</param>
		public void SetText(Graphics g, Series series, Font font, string format)
		{
			// Without a non-empty series, the label is the plain ToString of the value and ignores
			// the format argument. Sizes are rounded up to whole pixels.
			Label = series != null && series.m_count > 0 ? series.GetText(Value, format) : Value.ToString();

			SizeF size = g.MeasureString(Label, font);
			LabelSize = new Size((int)(0.999 + size.Width), (int)(0.999 + size.Height));
		}

		/// <summary>
		/// Label and LabelSize start empty until SetText fills them.
		/// </summary>
		public GridHelper(UIAxis axis, double value)
		{
			Value = value;
			m_axis = axis;
			Label = null;
			LabelSize = Size.Empty;
		}
	}
}
