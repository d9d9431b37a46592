/*
 * Lays out, paints and handles mouse input for a chart whose series are plotted against one
 * argument axis (X), a primary value axis (Y) and a secondary value axis. Series added or removed
 * through the base collection come to OnSeriesAdded/OnSeriesRemoved, which hook their change
 * events; those events then decide which series feeds each axis and whether layout, legend or view
 * must be refreshed. When the parent is a UIChartPanel, the chart can borrow the panel's argument
 * axis and share its horizontal offsets, so stacked charts align their value axes. Painting runs
 * CalculateSizes first, then background, grids, axes, series and overlays in a fixed order, with
 * m_chartArea shifted into paint coordinates and back.
 */
namespace Renvaren.UICharts
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Collections.Generic;

	using Renvaren.UICharts.XPath;
	using Renvaren.Drawing;
	using Renvaren.UIElements;
	using Renvaren.UIElements.Configuration;


	/// <summary>
	/// Represents a chart with one or more series of values plotted on horizontal (argument) axis and one or more value axis
	/// </summary>
	public class UIChart : UIChartBase, ITouchGestures
	{
		#region - Instance constructors

		/// <summary>
		/// Initialize a new instance of the <see cref="UIChart"/> class. 
		/// </summary>
		public UIChart() 
		{
			// The arguments series must exist before resetAxisX runs, because resetAxisX hands it
			// to the new X axis when no series was there before. In that first call m_axisX and
			// m_defaultAxisX are both null and therefore equal, so m_axisX ends up aliasing the
			// default axis.
			m_defaultArguments = new Series("Arguments");
			resetAxisX();
			resetAxisY();
			resetAxisSecondaryY();
		}

		#endregion

		#region - Object's destructor
		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UIChart"/> and optionally releases the managed resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Every release below depends on m_defaultAxisX being non-null. Because each field is
			// nulled after it is disposed, a second Dispose call does nothing. m_axisX is never
			// disposed here: it either aliases m_defaultAxisX or holds an axis passed in through
			// SetChartPanelAxisX.
			base.Dispose(disposing);

			if (disposing && m_defaultAxisX != null)
			{
				if (m_defaultAxisX != null)
				{
					m_defaultAxisX.Dispose();
					m_defaultAxisX = null;
				}
				if (m_axisY != null)
				{
					m_axisY.Dispose();
					m_axisY = null;
				}
				if (m_axisSecondaryY != null)
				{
					m_axisSecondaryY.Dispose();
					m_axisSecondaryY = null;
				}
				if (m_defaultArguments != null)
				{
					m_defaultArguments.Dispose();
					m_defaultArguments = null;
				}
				if (m_crossLines != null)
				{
					m_crossLines.Dispose();
					m_crossLines = null;
				}
			}
		}
		#endregion

		#region - Object variables and internal (helper) methods

		/// <summary>
		/// Set from the parent in OnParentChanged, and null whenever the parent is not a
		/// UIChartPanel.
		/// </summary>
		private UIChartPanel m_chartPanel;				// parent chart panel (if in panel),    (null if not in panel)
		private Series m_defaultArguments;				// auto arguments series
		/// <summary>
		/// The argument axis actually used for layout and data. It is m_defaultAxisX unless
		/// SetChartPanelAxisX installed another axis.
		/// </summary>
		internal UIAxis m_axisX;						// default arguments axis
		/// <summary>
		/// The chart's own argument axis. It is exposed by AxisX, draws the horizontal axis and
		/// grids, and is what this class disposes.
		/// </summary>
		internal UIAxis m_defaultAxisX;					// default arguments axis
		private UIAxis m_axisY;							// default value axis
		private UIAxis m_axisSecondaryY;				// axis for secondary data

		/// <summary>
		/// Set to Scrolling or CrossMoving once a left-button drag passes its start test in
		/// OnMouseMove, and back to None on mouse up.
		/// </summary>
		private MouseAction m_MouseAction;				// track mouse actions

		private InPanelOptions m_inPanelOptions;
		/// <summary>
		/// Created lazily by the CrossLines property. Until that getter is first read, every
		/// cross-line branch in painting and mouse handling is skipped.
		/// </summary>
		private CrossLines m_crossLines;

		internal bool m_titleLocatedInsideChartArea = true;

		private MarksDisplay m_displayGrids = MarksDisplay.MajorOnly;

		/// <summary>
		/// Near is the left part and Farther the right part, as CalculateChartArea shows when it
		/// places m_chartArea.X at Near and subtracts Total from the width.
		/// </summary>
		internal Offsets m_hAxisOffset = Offsets.Empty;// axisY offsets left to right
		private Offsets m_vAxisOffset = Offsets.Empty;// axisX offsets top to bottom

		private bool m_autoScroll = false;
		/// <summary>
		/// NaN means "no scroll in this direction". OnMouseDown resets both to NaN, and OnMouseMove
		/// records the visible minimum only for the directions that passed the drag threshold.
		/// </summary>
		private double m_mouseDownMinArgument = double.NaN;
		private double m_mouseDownMinValue = double.NaN;

		/// <summary>
		/// Returns the chart to its own argument axis and arguments series, then pushes that series
		/// to every data series as their arguments.
		/// </summary>
		internal void SetDefaultPanelAxisX()
		{
			m_axisX = m_defaultAxisX;
			m_defaultAxisX.m_chart = this;
			m_defaultAxisX.m_series = m_defaultArguments;
			m_series.SetArguments(Arguments);
		}

		/// <summary>
		/// When the panel's axis has no argument data yet, it takes the chart's current argument
		/// series or, failing that, the collection's independent series. The argument series is
		/// then forwarded to the default axis and to all series.
		/// </summary>
		internal void SetChartPanelAxisX(UIAxis axisX, bool bPrimary)
		{
			if (axisX.m_series.IsEmpty)
			{
				// use axed x primary description
				if (!m_axisX.m_series.IsEmpty)
				{
					axisX.m_series = m_axisX.m_series;
				}
				else
				{
					// get custom series
					Series series = this.Series.GetIndependentSeries;

					if (series != null)
					{
						axisX.m_series = series;
					}
				}
			}
			m_axisX = axisX;

			// Only the primary chart, or the first chart to claim an unowned axis, becomes the
			// axis owner and copies its display type. Other charts hide their default X axis so
			// that only one argument axis is drawn.
			if (bPrimary || m_axisX.m_chart == null)
			{
				m_axisX.m_chart = this;
				m_defaultAxisX.m_displayType = m_axisX.m_displayType;
			}
			else
			{
				m_defaultAxisX.m_displayType = AxisDisplay.Hidden; // no visual axes for intermediate charts
			}

			m_defaultAxisX.m_series = axisX.m_series;
			m_series.SetArguments(Arguments);
		}

		protected internal override void OnSeriesAdded(Series series)
		{
			// Secondary series map to the secondary Y axis and all others to the primary one. An
			// Arguments series uses X instead, and axisY is then unused.
			UIAxis axisY = series.IsSecondary ? m_axisSecondaryY : m_axisY;

			series.SetOwner(this);

			// An Arguments series becomes the X axis source only if X currently has no argument
			// data, so a second arguments series is added without replacing the first. Either way,
			// X's series is told its current visible range.
			if (series.DisplayType == DisplayType.Arguments)
			{
				if (m_axisX.m_series.IsEmpty)
				{
					m_axisX.SetSeries(series);
					m_series.SetArguments(Arguments);
				}

				m_axisX.m_series.OnVisibleArgumentRangeChanged(m_axisX.VisibleRange);
			}
			else if (axisY.m_series == null)
				axisY.SetSeries(series);

			// Arguments reads m_axisX.m_series, so a series added after the argument series still
			// receives it.
			if (Arguments != null)
				series.SetArguments(Arguments);

			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();

			// register event handlers
			series.PropertyChanged += new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			// The handlers are removed in OnSeriesRemoved with new delegate instances. That works
			// because C# compares delegates by target and method.
			series.DataSourceChanged += new ChartDataChangedHandler(OnDataSourceChanged);

			RecalculateLayout();

			// An empty series changes no ranges, so it causes no auto-range or property
			// notification. When no argument series exists, the X range is rebuilt from the
			// largest data index.
			if (series.Count > 0)
			{
				if (m_axisX.m_series.IsEmpty)
				{
					SetDefaultArgumentAutoRange();
				}
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.LegendChange, "SeriesAdded");
			}
			
		}

		protected internal override void OnSeriesRemoved(Series series)
		{
			series.SetOwner(null);
			series.SetArguments(null);

			// Removing the series that feeds the active X axis returns the chart to the default
			// axis with the generated arguments. Removing a value series detaches it from its Y
			// axis only if that axis was using it.
			if (m_axisX.m_series == series)
			{
				m_axisX = m_defaultAxisX;
				m_defaultAxisX.SetSeries(m_defaultArguments);
			}
			else if (m_defaultAxisX.m_series == series)
			{
				m_defaultAxisX.SetSeries(m_defaultArguments);
			}
			else 
			{
				UIAxis axisY = ToAxis(series);
				if (axisY.m_series == series)
					axisY.SetSeries(null);
			}


			if (m_legend != null)
				m_legend.SetAutoSizeInvalid();

			// unregister event handlers
			series.PropertyChanged -= new ChartPropertyChangedHandler(OnSeriesPropertyChanged);
			series.DataSourceChanged -= new ChartDataChangedHandler(OnDataSourceChanged);

			RecalculateLayout();

			if (series.Count > 0)
			{
				if (m_axisX.m_series.IsEmpty)
				{
					SetDefaultArgumentAutoRange();
				}
				OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.LegendChange, "SeriesRemoved");
			}
		}

		/// <summary>
		/// Fills the current argument series with generated data sized by the collection's
		/// MaxDataIndex, then adopts its total range unless the axis range is fixed. For example,
		/// if MaxDataIndex is 50, the generated arguments cover that index span.
		/// </summary>
		private void SetDefaultArgumentAutoRange()
		{
			Series series = m_axisX.m_series;
			series.SetDataSource(null, this.Series.MaxDataIndex);

			if (m_axisX.RangeMode != RangeMode.FixedRange && series.Count > 0)
			{
				m_axisX.SetTotalRange(series.TotalRange);
			}
		}

		/// <summary>
		/// The data table cache is cleared on every change, before the base class handles it, so
		/// any redraw started below reads fresh data.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			if (m_dataTable != null)
				m_dataTable.ResetCache();

			base.OnPropertyChanged(change, propertyName);

			if ((change & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange)
			{
				if (m_legend != null)
					m_legend.SetAutoSizeInvalid();
			}

			// Only the first matching flag acts, in this order: SizeChange, LayoutChange,
			// ViewChange. A change that carries both SizeChange and LayoutChange only invalidates.
			// Nothing happens while layout is suspended.
			if (!IsLayoutSuspended)
			{
				if ((change & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
					Invalidate();
				else if ((change & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
					UpdateLayout();
				else if ((change & PropertyChangedFlags.ViewChange)== PropertyChangedFlags.ViewChange)
					Invalidate();
			}
		}

		/// <summary>
		/// A change in the argument series is turned into a scale-type change on the X axis. A
		/// change in any other series only refreshes generated arguments when no real argument
		/// series exists, and then repaints.
		/// </summary>
		protected override void OnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
		{
			Series sender = obj as Series;

			if (sender == m_axisX.m_series) // argument series
			{
				m_axisX.OnPropertyChanged(PropertyChangedFlags.ScaleTypeChange, "DataSourceChanged");
			}
			else
			{
				if (m_axisX.m_series.IsEmpty)
				{
					// no default argument axis
					SetDefaultArgumentAutoRange();
				}

				Invalidate();
				// don't revise visible range ...it should be in the range
			}
		}

		/// <summary>
		/// Reacts to one series' property change. A role change (DisplayType moved between
		/// arguments, primary and secondary) rewires which series feeds which axis. Action flags
		/// are then forwarded to that series' axis, and finally one of invalidate or update-layout
		/// is chosen by the same priority as OnPropertyChanged.
		/// </summary>
		protected override void OnSeriesPropertyChanged(object obj, ChartPropertyChangedEventArgs e)
		{
			PropertyChangedFlags flags = e.Flags;

			Series sender = obj as Series;

			// update legend
			bool bLegendInvalid = (flags & PropertyChangedFlags.LegendChange) == PropertyChangedFlags.LegendChange;

			m_dataTable.ResetCache();

			if ((flags & PropertyChangedFlags.SeriesRoleChange) == PropertyChangedFlags.SeriesRoleChange)
			{
				bool bLayoutInvalid = false;
				UIAxis axis = ToAxis(sender);

				bLegendInvalid = true;

				// ToAxis returns m_axisX only when the series has become an Arguments series. It
				// takes over X only if X has no argument data, and it is detached from whichever Y
				// axis was using it.
				if (axis == m_axisX)
				{
					if (m_axisX.m_series.IsEmpty)
					{
						// new argument axis
						bLayoutInvalid = true;
						m_axisX.SetSeries(sender);
						m_series.SetArguments(sender);
						if (sender is FinancialSeries && m_axisX.DateTimeOptions.AutoUnitMode)
						{
							FinancialSeries finSeries = sender as FinancialSeries;
							m_axisX.DateTimeOptions.AutoUnitMode = false;
							// The timeframe is converted to int, multiplied by 60 and used as the
							// unit. For example, a TimeFrame whose integer value is 5 gives a unit
							// of 300. Automatic unit selection is switched off so the explicit
							// unit is kept.
							m_axisX.DateTimeOptions.MeasurementUnit = (DateTimeMeasurementUnit)(uint)(((int)finSeries.TimeFrame) * 60);
						}
						if (m_axisX.RangeMode != RangeMode.FixedRange && sender.Count > 0)
						{
							m_axisX.SetTotalRange(sender.TotalRange);
						}
					}

					if (m_axisSecondaryY.m_series == sender)
					{
						m_axisSecondaryY.m_series = null;
						bLayoutInvalid = true;
					}
					else if (m_axisY.m_series == sender)
					{
						m_axisY.m_series = null;
						bLayoutInvalid = true;
					}
				}
				else
				{
					if (axis.m_series == null)
					{
						// new axis
						bLayoutInvalid = true;
						axis.SetSeries(sender);
					}
					// A series that was the argument source and now plots values hands X back to
					// the generated default arguments. The series itself has already been attached
					// to its new Y axis just above, if that axis had no series.
					if (m_axisX.m_series == sender)
					{
						// new argument series
						bLayoutInvalid = true;

						// set default argument axis
						m_axisX.SetSeries(m_defaultArguments);
						m_series.SetArguments(m_defaultArguments);
					}
				}

				if (bLayoutInvalid)
				{
					RecalculateLayout();
				}
			}
			// Only the action part of the flags reaches the axis, and only when it includes a
			// role, unit or scale change.
			PropertyChangedFlags actionFlags = flags & PropertyChangedFlags.MaskForAction;
			if ((actionFlags & (PropertyChangedFlags.SeriesRoleChange | PropertyChangedFlags.MeasurementUnitChange | PropertyChangedFlags.ScaleChange)) != 0)
				ToAxis(sender).OnPropertyChanged(actionFlags, e.PropertyName);

			// Selection changes on the argument series do not repaint the content, because that
			// series is not drawn as data.
			if (sender != m_axisX.m_series && (flags & PropertyChangedFlags.SelectionChange) == PropertyChangedFlags.SelectionChange)
			{
				InvalidateContent();
			}

			if (bLegendInvalid)
			{
				if (m_legend != null)
					m_legend.SetAutoSizeInvalid();
			}

			if ((flags & PropertyChangedFlags.SizeChange) == PropertyChangedFlags.SizeChange)
				Invalidate();
			else if ((flags & PropertyChangedFlags.LayoutChange) == PropertyChangedFlags.LayoutChange)
				UpdateLayout();
			else if ((flags & PropertyChangedFlags.ViewChange) == PropertyChangedFlags.ViewChange)
				Invalidate();
		}

		/// <summary>
		/// Each chart type need to override this method and update correctly their content
		/// </summary>
		protected internal override void OnLayoutResumed()
		{
			// Axes resume before the base class so that their state is current when the base
			// re-lays out the chart.
			m_axisX.OnLayoutResumed();
			m_axisY.OnLayoutResumed();
			m_axisSecondaryY.OnLayoutResumed();

			base.OnLayoutResumed();
		}

		/// <summary>
		/// Handle a change in chart's ViewTemplate
		/// </summary>
		protected override void OnViewTemplateChanged(ChartTemplate oldTemplate, ChartTemplate newTemplate)
		{
			// Each axis receives both templates before the base class applies the change.
			this.AxisX.OnViewTemplateChanged(oldTemplate, newTemplate);
			this.AxisY.OnViewTemplateChanged(oldTemplate, newTemplate);
			this.AxisSecondaryY.OnViewTemplateChanged(oldTemplate, newTemplate);
			
			base.OnViewTemplateChanged(oldTemplate, newTemplate);
		}

		#endregion

		#region - IUIElement
		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.AllowCapture | ElementInternalFlags.Valid;
		}
		#endregion

		#region - IChart implementation
		/// <summary>
		/// Raises the event first and then repaints, so handlers can change other state before the
		/// redraw they cause.
		/// </summary>
		protected internal virtual void OnVisibleArgumentRangeChanged()
		{
			if (VisibleArgumentRangeChanged != null)
			{
				VisibleArgumentRangeChanged(this, EventArgs.Empty);
			}

			Invalidate();
		}

		protected internal virtual void OnArgumentRangeChanged()
		{
			if (ArgumentRangeChanged != null)
			{
				ArgumentRangeChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The secondary Y axis keeps its own grid setting, which resetAxisSecondaryY sets to
		/// Hidden.
		/// </summary>
		protected internal virtual void OnDisplayGrids(MarksDisplay displayGrids)
		{
			m_defaultAxisX.Grids.DisplayType = displayGrids;
			m_axisY.Grids.DisplayType = displayGrids;
		}

		#endregion


		#region - Public Properties and related methods

		#region - AxisX and related methods
		/// <summary>
		/// Always the chart's own default X axis, even while m_axisX points to an axis borrowed
		/// from a panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIAxis AxisX
		{
			get { return m_defaultAxisX; }
		}

		/// <summary>
		/// Builds a fresh default X axis and keeps the series of the old one if it had any.
		/// Otherwise it attaches the generated arguments with a data source of 10 points. m_axisX
		/// follows the new axis only if it was aliasing the old one, so a borrowed panel axis stays
		/// in place.
		/// </summary>
		private void resetAxisX()
		{
			Series arguments = null;
			bool resetToDefaultAxis = m_axisX == m_defaultAxisX;

			if (m_defaultAxisX != null)
			{
				arguments = m_defaultAxisX.m_series;
				m_defaultAxisX.Dispose();
			}

			m_defaultAxisX = OnCreateAxis(true, false);

			if (resetToDefaultAxis)
			{
				m_axisX = m_defaultAxisX;
			}

			if (arguments != null)
			{
				m_defaultAxisX.m_series = arguments;
			}
			else
			{
				m_defaultAxisX.m_series = m_defaultArguments;
				m_defaultAxisX.m_series.SetDataSource(null, 10);
			}

			if (Parent != null)
				Invalidate();
		}
		#endregion

		#region - AxisY and related methods
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIAxis AxisY
		{
			get { return m_axisY; }
		}

		/// <summary>
		/// Recreates the primary value axis through OnCreateAxis and carries over the series of the
		/// disposed axis.
		/// </summary>
		private void resetAxisY()
		{
			Series values = null;

			if (m_axisY != null)
			{
				values = m_axisY.m_series;
				m_axisY.Dispose();
			}

			m_axisY = OnCreateAxis(false, false);

			if (values != null)
				m_axisY.m_series = values;

			if (Parent != null)
				Invalidate();
		}
		#endregion

		#region - AxisSecondaryY and related methods
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIAxis AxisSecondaryY
		{
			get { return m_axisSecondaryY; }
		}

		/// <summary>
		/// Same as resetAxisY for the secondary axis. The new axis starts hidden, with hidden grids
		/// and without the cross value shown, so it stays invisible until changed.
		/// </summary>
		private void resetAxisSecondaryY()
		{
			Series values = null;

			if (m_axisSecondaryY != null)
			{
				values = m_axisSecondaryY.m_series;
				m_axisSecondaryY.Dispose();
			}

			m_axisSecondaryY = OnCreateAxis(false, true);
			m_axisSecondaryY.DisplayType = AxisDisplay.Hidden;
			m_axisSecondaryY.Grids.DisplayType = MarksDisplay.Hidden;
			m_axisSecondaryY.SetFlag(AxisInternalFlags.ShowCrossValue, false);

			if (values != null)
				m_axisSecondaryY.m_series = values;

			if (Parent != null)
				Invalidate();
		}
		#endregion

		#region - TitleLocatedInsideChartArea
		/// <summary>
		/// When false, AddTitleOffset reserves title space outside the chart area and OnPaint
		/// aligns the title against the whole element instead of the chart area.
		/// </summary>
		[XmlAttribute, DefaultValue(true)]
		public bool TitleLocatedInsideChartArea
		{
			get { return m_titleLocatedInsideChartArea; }
			set
			{
				if (m_titleLocatedInsideChartArea != value)
				{
					m_titleLocatedInsideChartArea = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange,"TitleLocatedInsideChartArea");
				}
			}
		}
		#endregion

		#region - MouseAction
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MouseAction MouseAction
		{
			get { return m_MouseAction; }
		}
		#endregion

		#region - IsChartPanelObject
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsChartPanelObject
		{
			get { return m_chartPanel != null; }
		}
		#endregion

		#region - IsPrimaryChart
		/// <summary>
		/// Outside a panel the chart always counts as primary. Setting true promotes it in its
		/// panel; setting false does nothing.
		/// </summary>
		[XmlAttribute, DefaultValue(true)]
		public bool IsPrimaryChart
		{
			get { return (m_chartPanel == null || m_chartPanel.PrimaryChart == this); }
			set
			{
				if (m_chartPanel != null && value && m_chartPanel.PrimaryChart != this)
					m_chartPanel.PrimaryChart = this;
			}
		}
		/// <summary>
		/// Follows the designer's ShouldSerialize convention. The value is written only when this
		/// chart is primary but not first in the panel, since otherwise the default applies.
		/// </summary>
		protected virtual bool ShouldSerializeIsPrimaryChart()
		{
			return m_chartPanel != null && m_chartPanel.PrimaryChart == this && m_chartPanel.Charts.IndexOf(this) > 0;
		}
		#endregion

		#region - InPanelOptions
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InPanelOptions InPanelOptions
		{
			// Created on first read and bound to this chart.
			get { if (m_inPanelOptions == null)	m_inPanelOptions = new InPanelOptions(this); return m_inPanelOptions; }
		}
		#endregion

		#region - CrossLines
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CrossLines CrossLines
		{
			get { if (m_crossLines == null)	m_crossLines = new CrossLines(this); return m_crossLines; }
		}
		#endregion

		#region - ChartPanel
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIChartPanel ChartPanel
		{
			get { return m_chartPanel; }
		}
		#endregion

		#region - Arguments
		/// <summary>
		/// Reads m_axisX, so inside a panel this can be the series of a borrowed axis.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Series Arguments
		{
			get { return m_axisX.m_series; }
		}
		#endregion

		#region - ArgumentRange
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueRange ArgumentRange
		{
			get { return m_axisX.TotalRange; }
			set
			{
				m_axisX.TotalRange = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RangeMode ArgumentRangeMode
		{
			get { return m_axisX.RangeMode; }
			set
			{
				if (ArgumentRangeMode != value)
				{
					m_axisX.RangeMode = value;
				}
			}
		}
		#endregion

		#region - VisibleArguments and related methods
		/// <summary>
		/// A new value is applied only if it differs. The parent panel is also invalidated, so
		/// charts sharing the argument axis repaint.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueRange VisibleArguments
		{
			get { return m_axisX.VisibleRange; }
			set
			{
				if (VisibleArguments != value)
				{
					m_axisX.VisibleRange = value;

					if (m_chartPanel != null)
						m_chartPanel.Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double FirstVisibleValue
		{
			get { return VisibleArguments.m_min; }
			set { VisibleArguments = new ValueRange(value, value); }
		}

		/// <summary>
		/// The range is built from the minimum alone, passed as both ends.
		/// </summary>
		internal void SetVisibleArgumentRange(double minVisibleValue)
		{
			m_axisX.VisibleRange = new ValueRange(minVisibleValue, minVisibleValue);

			if (m_chartPanel != null)
				m_chartPanel.Invalidate();
		}

		internal void SetVisibleArgumentRange(ValueRange range, bool validateMax)
		{
			m_axisX.VisibleRange = range;

			if (m_chartPanel != null)
				m_chartPanel.Invalidate();
		}
		#endregion

		#region - DisplayGrids
		/// <summary>
		/// Stored here and pushed to the default X axis and the primary Y axis, followed by a
		/// repaint.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MarksDisplay DisplayGrids
		{
			get { return m_displayGrids; }
			set
			{
				if (m_displayGrids != value)
				{
					m_displayGrids = value;
					OnDisplayGrids(m_displayGrids);
					Invalidate();
				}
			}
		}
		#endregion

		#region - AutoScroll
		[XmlAttribute, DefaultValue(false)]
		public bool AutoScroll
		{
			get { return m_autoScroll; }
			set
			{
				if (m_autoScroll != value)
				{
					m_autoScroll = value;

					if (m_chartPanel != null)
					{
						m_chartPanel.Invalidate();
					}
					else
					{
						Invalidate();
					}
				}
			}
		}
		#endregion

		#region - AxisPadding
		/// <summary>
		/// The value goes to the active X axis, the default X axis and both Y axes, so every axis
		/// shares one padding.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AxisPadding
		{
			get { return m_axisX.Padding; }
			set
			{
				if (m_axisX != m_defaultAxisX)
				{
					m_axisX.Padding = value;
				}
				m_defaultAxisX.Padding = value;
				m_axisY.Padding = value;
				m_axisSecondaryY.Padding = value;
			}
		}
		#endregion

		#region - PointsPerView and related methods

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PointsPerView
		{
			get { return m_axisX.ActualRangeInPoints; }
		}

		/// <summary>
		/// Clamps the requested start into the total argument range before applying it. For
		/// example, with a total range of 0 to 100, -5 becomes 0 and 120 becomes 100.
		/// </summary>
		public void ScrollToArgument(double minValue)
		{
			if (minValue < m_axisX.TotalRange.m_min)
				minValue = m_axisX.TotalRange.m_min;
			else if (minValue > m_axisX.TotalRange.m_max)
				minValue = m_axisX.TotalRange.m_max;

			VisibleArguments = new ValueRange(minValue, minValue);
		}

		#endregion

		#endregion

		#region - Object's events and related methods
		public event EventHandler VisibleArgumentRangeChanged;
		public event EventHandler ArgumentRangeChanged;
		#endregion

		#region - Object's methods and related events

		#region - Helper methods

		/// <summary>
		/// The visible range of one series over the current visible arguments, computed by the data
		/// table for that series' display type.
		/// </summary>
		internal ValueRange CalculateVisibleRange(Series series)
		{
			return m_dataTable.CalculateVisibleRange(series.DisplayType, m_axisX.VisibleRange);
		}

		/// <summary>
		/// Arguments series map to m_axisX, secondary series to m_axisSecondaryY, and any other
		/// display type to m_axisY.
		/// </summary>
		private UIAxis ToAxis(Series series)
		{
			if (series.m_displayType == DisplayType.Arguments)
			{
				return m_axisX;
			}
			else if (series.m_displayType == DisplayType.SecondaryData)
			{
				return m_axisSecondaryY;
			}
			else
			{
				return m_axisY;
			}
		}
		#endregion


		/// <summary>
		/// Adds the title height plus its vertical padding to one side of the offsets, only when
		/// the title sits outside the chart area and is non-empty.
		/// </summary>
		internal void AddTitleOffset(ref Offsets offsets)
		{
			if (!m_titleLocatedInsideChartArea)
			{
				string text = this.Text;
				if (!string.IsNullOrEmpty(text))
				{
					Alignment alignment = TextAlignment;
					// Alignment values ordered from BottomLeft on add to Farther, those from
					// TopMiddle up to BottomLeft add to Near, and earlier values add nothing.
					if (alignment >= Alignment.TopMiddle)
					{
						if (alignment >= Alignment.BottomLeft)
							offsets.Farther += FontHeight + this.m_titlePadding.Vertical;
						else
							offsets.Near += FontHeight + this.m_titlePadding.Vertical;
					}
				}
			}
		}

		/// <summary>
		/// Panel layout pass. It computes this chart's vertical offsets, prepares both Y axes for
		/// the remaining height, sums their horizontal offsets plus a side legend, and then widens
		/// the shared hAxisOffset wherever this chart needs more room. Called for each chart, this
		/// leaves the maximum per side, so all charts in the panel line up their value axes.
		/// </summary>
		internal void CalculatePanelsHOffsets(Graphics g, int height, ref Offsets hAxisOffset)
		{
			int nChartBorder = ChartBorder;
			int nAxisYHeight;

			int nLabelHeight = Math.Max(m_axisY.m_sizes.LabelHeight, m_axisSecondaryY.m_sizes.LabelHeight);

			m_vAxisOffset = m_defaultAxisX.m_sizes.Offsets;

			AddTitleOffset(ref m_vAxisOffset);

			// Reserves at least five-eighths of the Y label height (integer division) so edge
			// labels are not clipped. For example, a label height of 12 gives 60 / 8 = 7 pixels.
			if (nLabelHeight > 0)
				m_vAxisOffset.SetMinimum(nLabelHeight * 5 / 8);

			m_vAxisOffset.SetMinimum(nChartBorder);

			// Only the height left after the vertical offsets is given to the Y axes, so their
			// label spacing matches the final plot height.
			nAxisYHeight = height - m_vAxisOffset.Total;

			m_axisY.OnPreparePaintY(g, nAxisYHeight);
			m_axisSecondaryY.OnPreparePaintY(g, nAxisYHeight);

			Offsets horizontalOffsets = m_axisY.m_sizes.Offsets;
			horizontalOffsets.Add(m_axisSecondaryY.m_sizes.Offsets);
			horizontalOffsets.SetMinimum(nChartBorder);

			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				switch (this.m_legend.VerticalAlignment)
				{
					case VAlignment.Top:
					case VAlignment.Bottom:
						break;
					default:
						switch (this.m_legend.HorizontalAlignment)
						{
							case HAlignment.Left:
								horizontalOffsets.Near += this.m_legend.Width + this.m_legend.Margin.Horizontal;
								break;
							case HAlignment.Right:
								horizontalOffsets.Farther += this.m_legend.Width + this.m_legend.Margin.Horizontal;
								break;
						}
						break;
				}
			}

			// Each side keeps the larger of the shared offset and this chart's own offset. For
			// example, if the shared Near is 40 and this chart needs 55, it becomes 55.
			if (hAxisOffset.Near < horizontalOffsets.Near)
				hAxisOffset.Near = horizontalOffsets.Near;
			if (hAxisOffset.Farther < horizontalOffsets.Farther)
				hAxisOffset.Farther = horizontalOffsets.Farther;
		}

		

		/// <summary>
		/// Places m_chartArea inside the chart rectangle by subtracting axis, title, border and
		/// legend offsets, then tells the axes where their baselines start. m_chartArea.Y is moved
		/// down by the Farther part of the vertical offsets, and the height loses their Total.
		/// </summary>
		private void CalculateChartArea(Rectangle chart)
		{
			int nChartBorder = ChartBorder;

			int nLabelHeight = Math.Max(m_axisY.m_sizes.LabelHeight, m_axisSecondaryY.m_sizes.LabelHeight);

			Offsets vAxisOffset = m_defaultAxisX.m_sizes.Offsets;
			Offsets hAxisOffset;

			AddTitleOffset(ref vAxisOffset);

			if (nLabelHeight > 0)
				vAxisOffset.SetMinimum(nLabelHeight * 5 / 8);

			vAxisOffset.SetMinimum(nChartBorder);

			// A standalone chart uses its own Y axis sizes and full legend offsets. A chart in a
			// panel takes the panel's shared horizontal offsets and only adds top or bottom legend
			// space, so its plot edges match the other charts.
			if (m_chartPanel == null)
			{
				hAxisOffset = m_axisY.m_sizes.Offsets;
				hAxisOffset.Add(m_axisSecondaryY.m_sizes.Offsets);
				hAxisOffset.SetMinimum(nChartBorder);

				AddLegendOffset(ref vAxisOffset, ref hAxisOffset);

				m_chartArea.X = chart.X + hAxisOffset.Near;
				m_chartArea.Y = chart.Y + vAxisOffset.Farther;
				m_chartArea.Width = chart.Width - hAxisOffset.Total;
				m_chartArea.Height = chart.Height - vAxisOffset.Total;

				m_axisY.RefreshStartPosition(m_chartArea.Bottom);
				m_axisSecondaryY.RefreshStartPosition(m_chartArea.Bottom);
			}
			else
			{
				hAxisOffset = new Offsets(m_chartPanel.m_hAxisOffset);
				hAxisOffset.SetMinimum(nChartBorder);

				if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
				{
					switch (this.m_legend.VerticalAlignment)
					{
						case VAlignment.Top:
							vAxisOffset.Farther += this.m_legend.Height + this.m_legend.Margin.Vertical;
							break;
						case VAlignment.Bottom:
							vAxisOffset.Near += this.m_legend.Height + this.m_legend.Margin.Vertical;
							break;
					}
				}

				m_chartArea.X = chart.X + hAxisOffset.Near;
				m_chartArea.Y = chart.Y + vAxisOffset.Farther;
				m_chartArea.Width = chart.Width - hAxisOffset.Total;
				m_chartArea.Height = chart.Height - vAxisOffset.Total;

				m_axisX.RefreshStartPosition(m_chartArea.X);
				m_axisY.RefreshStartPosition(m_chartArea.Bottom);
				m_axisSecondaryY.RefreshStartPosition(m_chartArea.Bottom);
			}

			m_hAxisOffset = hAxisOffset;
			m_vAxisOffset = vAxisOffset;
		}

		public event UIChartPaintEventArgsHandler PreSeriesPaint;
		public event UIChartPaintEventArgsHandler PostSeriesPaint;

		protected virtual void OnPaintChartAreaBackground(UIPaintEventArgs e, Rectangle chartArea, Rectangle clipRect)
		{
			if (clipRect.Width > 0 && clipRect.Height > 0)
			{
				Graphics g = e.Graphics;

				UIAxis axisY = m_axisY;

				bool bisSecY = m_axisSecondaryY.IsVisible && m_axisSecondaryY.Grids.DisplayType != MarksDisplay.Hidden;

				int left = clipRect.Left;
				int right = clipRect.Right;
				int top = clipRect.Top;
				int bottom = clipRect.Bottom - 1;

				if (axisY.Grids.DisplayType == MarksDisplay.Hidden || !m_axisY.IsVisible)
				{
					if (bisSecY)
						axisY = m_axisSecondaryY;
				}

					Grids argGrid = m_defaultAxisX.Grids;
					Grids valueGrid = axisY.Grids;

					// interlace sections of grids
					argGrid.DrawHInterlaced(e, left, top, right, bottom);
					valueGrid.DrawVInterlaced(e, left, top, right, bottom);

					// strips
					if (m_defaultAxisX.m_strips != null)
						m_defaultAxisX.m_strips.DrawHorizontal(e, m_defaultAxisX, left, top, right, bottom);

					if (axisY.m_strips != null)
						axisY.m_strips.DrawVertical(e, axisY, left, top, right, bottom);

					// grids
					argGrid.DrawHGrids(g, left, top, right, bottom);
					valueGrid.DrawVGrids(g, left, top, right, bottom);

					if (m_defaultAxisX.m_levels != null)
						m_defaultAxisX.m_levels.DrawHorizontal(g, left, top, right, bottom);

					if (m_axisY.m_levels != null && m_axisY.IsVisible)
						m_axisY.m_levels.DrawVertical(g, left, top, right, bottom);

					if (m_axisSecondaryY.m_levels != null && m_axisSecondaryY.IsVisible)
						m_axisSecondaryY.m_levels.DrawVertical(g, left, top, right, bottom);
			}
		}

		protected virtual void OnPaintChartArea(UIPaintEventArgs e, Rectangle chartArea, Rectangle rect)
		{
			Rectangle clipRect = e.Clip.Rectangle;
			clipRect.Intersect(chartArea);

			if (clipRect.Width > 0 && clipRect.Height > 0)
			{
				Graphics g = e.Graphics;

				UIClip preserveClip = e.Clip;

				int nSeriesCount = m_series != null ? m_series.Count : 0;

				using (UIChartPaintEventArgs chartPaintArgs = new UIChartPaintEventArgs(e, clipRect, this, m_axisY))
				{
					if (chartArea.Width > 0)
					{
						Series argSeries = m_axisX.m_series;
						int spacing = (int)m_axisX.ActualPointSpacing;

						bool bPaint = true;
						if (PreSeriesPaint != null)
						{
							bPaint = !PreSeriesPaint(this, chartPaintArgs, chartArea, 0, spacing);
						}

						if (bPaint && argSeries != null && nSeriesCount > 0)
						{
							m_dataTable.OnPaint(chartPaintArgs, chartArea, 0, spacing);
						}

						if (PostSeriesPaint != null)
						{
							PostSeriesPaint(this, chartPaintArgs, chartArea, 0, spacing);
						}
					}

					if (m_crossLines != null)
					{
						m_crossLines.Draw(g, rect, chartArea);
					}
				}

				e.SetClip(preserveClip);
			}
		}
		
		/// <summary>
		/// Two-pass layout for a standalone chart. The first pass uses the previous offsets to
		/// estimate the plot size and prepare the axes. If the resulting chart area differs, the
		/// axes are prepared again for the new height and the area is recomputed. Inside a panel,
		/// the panel has already prepared the axes, so only the area is placed.
		/// </summary>
		void CalculateSizes(Graphics g, Rectangle rect)
	
		{
			Point location = rect.Location;
			int nRectWidth = rect.Width;
			int nRectHeight = rect.Height;

			// m_chartArea is kept relative to the element between paints. It is moved into paint
			// coordinates here, and OnPaint moves it back at its end.
			m_chartArea.Offset(location.X, location.Y);

			if (m_chartPanel == null)
			{
				Rectangle previousChartArea = m_chartArea;

				int nAvailableWidth = nRectWidth - m_hAxisOffset.Total;
				int nAvailableHeight = nRectHeight - m_vAxisOffset.Total;

				m_axisX.RecalculateVisibleRange(nAvailableWidth);

				m_axisY.OnPreparePaintY(g, nAvailableHeight);
				m_axisSecondaryY.OnPreparePaintY(g, nAvailableHeight);

				m_axisX.OnPreparePaintX(g);

				CalculateChartArea(rect);

				// A changed width alters how many points fit, so the visible range is recomputed.
				// Moving the saved X to -1000 makes the rectangles compare unequal and forces the
				// second pass.
				if (nAvailableWidth != m_chartArea.Width)
				{
					m_axisX.RecalculateVisibleRange(m_chartArea.Width);
					// force the recalculation below
					previousChartArea.X = -1000;
				}

				if (previousChartArea != m_chartArea)
				{
					nAvailableHeight = nRectHeight - m_vAxisOffset.Total;

					m_axisY.OnPreparePaintY(g, nAvailableHeight);
					m_axisSecondaryY.OnPreparePaintY(g, nAvailableHeight);

					m_axisX.OnPreparePaintX(g);

					CalculateChartArea(rect);
				}
			}
			else
			{
				CalculateChartArea(rect);
			}
			//reset position of 0 value axes
			m_defaultAxisX.m_axisPosition0 = m_axisY.m_transformation.ToPixelPosition(0.0);
			// Each axis stores the pixel at which value 0 falls on the other axis: the X axis uses
			// the Y transformation, and both Y axes use the X transformation.
			m_axisY.m_axisPosition0 = m_axisSecondaryY.m_axisPosition0 = m_defaultAxisX.m_transformation.ToPixelPosition(0.0);

		}

		/// <summary>
		/// Paint order is: layout, area background, grids and strips, cross-line positions, axes,
		/// border frame, series and cross lines, title, then legend. When the clip does not reach
		/// the chart area, only the axes are drawn before the title and legend.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics g = e.Graphics;

			Rectangle clipRect = e.Clip.Rectangle;
			Point origin = rect.Location;

			int nChartBorder = 0;

			CalculateSizes(g, rect);

			clipRect.Intersect(m_chartArea);

			if (clipRect.Width > 0 && clipRect.Height > 0)
			{
				Rectangle chartArea = m_chartArea;

				// consider background, border
				if (!Renvaren.UIElements.UIBrushBase.IsNull(m_chartAreaBackground))
				{
					// A visible background is inflated by one pixel less than the border on each
					// side. For example, a border of 3 inflates the area by 2, so the frame drawn
					// later surrounds the plot instead of overlapping it.
					nChartBorder = ChartBorder;
					if (nChartBorder > 1)
						chartArea.Inflate(nChartBorder - 1, nChartBorder - 1);
					m_chartAreaBackground.Fill(e, chartArea);
				}

				// Grids are drawn before the axes and series so the data paints over them.
				OnPaintChartAreaBackground(e, m_chartArea, clipRect);

				if (m_crossLines != null)
					m_crossLines.Calculate(rect, m_chartArea);

				if (m_chartArea.Width > 0 && m_chartArea.Height > 0)
				{
					m_defaultAxisX.DrawHAxis(e, rect, m_chartArea);
					m_axisY.DrawVAxis(e, rect, m_chartArea);
					m_axisSecondaryY.DrawVAxis(e, rect, m_chartArea);
				}

				if (nChartBorder > 0)
					m_chartAreaBackground.DrawFrame(e, chartArea);

				OnPaintChartArea(e, m_chartArea, rect);
			}
			else
			{
				nChartBorder = 0;

				if (!UIBrushBase.IsNull(m_chartAreaBackground))
				{
					nChartBorder = ChartBorder;
				}

				if (m_chartArea.Width > 0 && m_chartArea.Height > 0)
				{
					m_defaultAxisX.DrawHAxis(e, rect, m_chartArea);
					m_axisY.DrawVAxis(e, rect, m_chartArea);
					m_axisSecondaryY.DrawVAxis(e, rect, m_chartArea);
				}
			}

			string strText = Text;
			if (!string.IsNullOrEmpty(strText))
			{
				Rectangle titleRect = m_titlePadding.ToRectangle(m_titleLocatedInsideChartArea ? m_chartArea : rect);
				GraphicsEx.DrawAlignedString(g, strText, Font, ActualDrawObjects.ForeBrush, ActualDrawObjects.ShadowForeBrush, titleRect, TextAlignment, DrawStringOptions.EllipsisEnd);
			}

			// legend
			if (m_legend != null && m_legend.Visible)
			{
				Point legendPos;
				// A legend over the chart area is positioned inside m_chartArea, and any other
				// legend inside the whole element rectangle. When the title sits outside the area,
				// a top legend may be pushed down by the title height.
				if (m_legend.Align == LegendAlign.OverTheChartArea)
				{
					legendPos = m_legend.CalculatePosition(m_chartArea);
				}
				else
				{
					if (!m_titleLocatedInsideChartArea && !string.IsNullOrEmpty(strText))
					{
						Alignment alignment = TextAlignment;
						if (m_legend.VerticalAlignment == VAlignment.Top && alignment >= Alignment.TopMiddle && alignment >= Alignment.BottomLeft)
						{
							int delta = FontHeight + m_titlePadding.Vertical;
							rect.Y += delta;
							rect.Height -= delta;
						}
					}
					legendPos = m_legend.CalculatePosition(rect);
				}
				m_legend.DrawElement(e, legendPos);
			}

			// Restores m_chartArea to element-relative coordinates, undoing the offset applied in
			// CalculateSizes.
			m_chartArea.Offset(-origin.X, -origin.Y);
		}

		/// <summary>
		/// Scales the chart, all three axes and the data table, and marks the chart for
		/// recalculation so that offsets are rebuilt at the new size.
		/// </summary>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			m_axisX.ScaleElement(factor, specified);
			m_axisY.ScaleElement(factor, specified);
			m_axisSecondaryY.ScaleElement(factor, specified);
			SetFlags(ElementInternalFlags.Recalculate);
			m_dataTable.ScaleElement(factor, specified);
		}

		protected override void OnChartAreaBrushPropertyChanged(object obj, UIBrushEventArgs e)
		{
			if (e.Property == BrushProperty.Image)
			{
				Invalidate();
			}
			base.OnChartAreaBrushPropertyChanged(obj, e);
		}

		/// <summary>
		/// Recomputes this chart's horizontal offsets from both Y axes, the border and a side
		/// legend, and reports whether they differ from the previous values so the caller can
		/// decide whether to re-lay out.
		/// </summary>
		internal bool CalculateChartHPadding()
		{
			Offsets oldOffsets = m_hAxisOffset;
			m_hAxisOffset = m_axisY.m_sizes.Offsets;
			m_hAxisOffset.Add(m_axisSecondaryY.m_sizes.Offsets);

			m_hAxisOffset.SetMinimum(ChartBorder);

			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				switch (this.m_legend.VerticalAlignment)
				{
					case VAlignment.Top:
					case VAlignment.Bottom:
						break;
					default:
						switch (this.m_legend.HorizontalAlignment)
						{
							case HAlignment.Left:
								m_hAxisOffset.Near += this.m_legend.Width;
								break;
							case HAlignment.Right:
								m_hAxisOffset.Farther += this.m_legend.Width;
								break;
						}
						break;
				}
			}

			return oldOffsets != m_hAxisOffset;
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);
			m_axisX.OnFontChanged();
			this.AxisY.OnFontChanged();
			this.AxisSecondaryY.OnFontChanged();

			this.Invalidate();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			m_chartPanel = Parent as UIChartPanel;
		}

		/// <summary>
		/// Factory used by the reset methods. Since those run from the constructor, an override is
		/// called before any derived constructor body has run.
		/// </summary>
		protected virtual UIAxis OnCreateAxis(bool bArgumentAxis, bool bSecondary)
		{
			if (bArgumentAxis)
				return new UIAxis(this, Style, true, false);
			else
				return new UIAxis(this, Style, false, bSecondary);
		}

		#region - IChart implementation

		/// <summary>
		/// Returns null rather than an empty list when there are no series or no series produce
		/// legend text.
		/// </summary>
		public override List<LegendItem> GetLegentItems()
		{
			int seriesCount;
			if (m_series != null && (seriesCount = m_series.Count) > 0)
			{
				List<LegendItem> items = new List<LegendItem>();
				AddLegendItems(ref items, this.Series);
				if (items.Count > 0)
				{
					return items;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds one item for each primary or secondary data series that is shown in the legend and
		/// has non-empty text. It recurses into the columns of table series, so a table series
		/// hidden from the legend also hides its columns.
		/// </summary>
		private void AddLegendItems(ref List<LegendItem> items, SeriesCollection series)
		{
			for (int i = series.Count, j = 0; j < i; j++)
			{
				Series s = series[j];
				if (s.m_displayType == DisplayType.PrimaryData || s.m_displayType == DisplayType.SecondaryData)
				{
					if (s.ShowInLegend)
					{
						string legendText = s.LegendText;
						if (!string.IsNullOrEmpty(legendText))
							items.Add(new LegendItem(s, legendText, s.Color));
						if (s is TableSeries)
						{
							AddLegendItems(ref items, ((TableSeries)s).Column);
						}
					}
				}
			}
		}

		#endregion

		#endregion

		#region - ITouchGestures members
		public event UIMouseEventHandler MouseGestureStarted;

		public virtual Rectangle TouchGestureArea(GestureDirection gesture)
		{
			return m_chartArea;
		}

		/// <summary>
		/// Down is tested before Right, so a gesture carrying both bits is judged only on the Y
		/// axis. A direction is enabled only when that axis shows less than its total range,
		/// meaning there is something to scroll to.
		/// </summary>
		public virtual bool IsTouchGestureEnabled(UIMouseEventArgs e, GestureDirection gesture)
		{
			if ((gesture & GestureDirection.Down) != 0)
			{
				return m_axisY.TotalRange != m_axisY.VisibleRange;
			}
			else if ((gesture & GestureDirection.Right) != 0)
			{
				return m_axisX.TotalRange != m_axisX.VisibleRange;
			}
			return false;
		}

		/// <summary>
		/// Capture is taken only when the press started inside the gesture area, which by default
		/// is the chart area.
		/// </summary>
		public virtual void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			if (TouchGestureArea(gesture).Contains(e.MouseDownLocation))
			{
				Capture = true;
				if (MouseGestureStarted != null)
					MouseGestureStarted(this, e);
			}
		}
		#endregion

		private void ResetSeriesSelections()
		{
			foreach (Series series in this.Series)
			{
				series.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// The point is converted to chart-area-relative coordinates before each series tests it. A
		/// point outside the chart area clears every selection instead.
		/// </summary>
		private void ProcessSeriesSelection(UIMouseEventArgs e)
		{
			Point ptMouse = e.ContentLocation;

			if (this.ChartArea.Contains(ptMouse))
			{
				Point locationChartArea = ChartArea.Location;
				ptMouse.Offset(-locationChartArea.X, -locationChartArea.Y);
				for (int i = 0; i < this.Series.Count; ++i)
					this.Series[i].Select(ptMouse);
			}
			else
			{
				ResetSeriesSelections();
			}
		}

		#region - Mouse events

		/// <summary>
		/// Decides who captures the press. Inside a panel, a press within the splitter's reaction
		/// distance of this chart's top edge (not the first chart) or bottom edge (not the last
		/// chart) goes to the panel for resizing. An axis scroller that claims the press takes
		/// priority, with X tested before Y. Any captured press ends here without base processing.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			Point pos = e.MouseDownLocation;

			UIElement captureElement = null;

			UIChartPanel chartPanel = ChartPanel; 
			if (chartPanel != null)
			{
				Rectangle chartRect = this.ContentRectangle;
				int dragDelta = chartPanel.Splitter.MouseReactionDelta;
				bool bAxisYScrollTop = pos.Y <= chartRect.Top + dragDelta;
				bool bAxisYScrollBottom = pos.Y >= chartRect.Bottom - dragDelta;
				if (bAxisYScrollTop || bAxisYScrollBottom)
				{
					if (bAxisYScrollBottom && this != chartPanel.Charts[chartPanel.Charts.Count - 1])
					{
						captureElement = chartPanel;
					}
					else if (bAxisYScrollTop && this != chartPanel.Charts[0])
					{
						captureElement = chartPanel;
					}
				}
			}

			UIBaseScroller chartScroller = m_axisX.ProcessScrollerMouseDown(e);
			if (chartScroller != null)
			{
				captureElement = chartScroller;
			}
			else
			{
				chartScroller = m_axisY.ProcessScrollerMouseDown(e);
				if (chartScroller != null)
				{
					captureElement = chartScroller;
				}
			}

			if (captureElement != null)
			{
				e.Set(captureElement, true);
				e.TouchCapture = true;
				captureElement.ProcessMouseDown(e);
				return;
			}

			// The down position is kept for the drag threshold and scroll deltas. Both scroll
			// starting points are cleared so that only directions confirmed in OnMouseMove will
			// scroll.
			base.OnMouseDown(e);
			m_mouseDownX = pos.X;
			m_mouseDownY = pos.Y;
			m_mouseDownMinArgument = m_mouseDownMinValue = double.NaN;
			if(e.Button == System.Windows.Forms.MouseButtons.Left && this.m_crossLines != null && m_crossLines.IsVisibleOnMouseEvent)
			{
				m_crossLines.OnMouseChanged(e.Location, false);
			}

		}

		private double m_mouseDownX;
		private double m_mouseDownY;
		private bool m_bSelectionOnMouseMove;

		/// <summary>
		/// When selection follows mouse movement, clicks do not change the selection.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if ((m_crossLines != null) && (m_crossLines.IsAlwaysVisible))
				m_crossLines.Position = e.FormLocation;

			if(!m_bSelectionOnMouseMove)
				ProcessSeriesSelection(e);

			base.OnClick (e);
		}



		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (e.Button == MouseButtons.None)
			{
				if (m_bSelectionOnMouseMove)
				{
					ProcessSeriesSelection(e);
				}
			}
			else if (e.Button == MouseButtons.Left)
			{
				// An action is chosen once per drag: cross-line movement when the cross lines
				// follow the mouse, or otherwise scrolling. The click is cancelled so that
				// releasing the button does not also select.
				if (m_MouseAction == MouseAction.None && !e.ClickCanceled)
				{
					Point mousePos = e.Location;

					// cross lines
					if ((m_crossLines != null) && (m_crossLines.IsVisibleOnMouseEvent))
					{
						e.ClickCanceled = true;
						m_MouseAction = MouseAction.CrossMoving;
					}
					else
					{
						// try scrolling around
						bool bDragH = m_axisX.EnableScrolling && Math.Abs(m_mouseDownX - mousePos.X) > Constants.DPIScaleX(5);
						bool bDragV = m_axisY.EnableScrolling && Math.Abs(m_mouseDownY - mousePos.Y) > Constants.DPIScaleX(5);

						// Scrolling starts only after the pointer moves more than 5 DPI-scaled
						// pixels from the down point on a scroll-enabled axis, and only if the
						// press began inside the chart area.
						if (bDragH || bDragV)
						{
							Point downPos = e.MouseDownLocation;

							if (m_series != null && m_chartArea.Contains(downPos))
							{
								e.ClickCanceled = true;
								m_MouseAction = MouseAction.Scrolling;

								if (bDragH)
									m_mouseDownMinArgument = VisibleArguments.m_min;
								if (bDragV)
									m_mouseDownMinValue = this.AxisY.VisibleRange.m_min;
							}
						}
					}
				}

				if (m_MouseAction != MouseAction.None)
					OnMouseAction(e, m_MouseAction);
			}
		}

		/// <summary>
		/// Capture is released and the action cleared before the cross-line refresh, so the refresh
		/// sees the idle state.
		/// </summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			MouseAction lastAction = m_MouseAction;

			Capture = false;

			base.OnMouseUp(e);

			m_MouseAction = MouseAction.None;

			// refresh cross lines
			if (m_crossLines != null && m_crossLines.IsVisibleOnMouseEvent && m_crossLines.IsVisible)
			{
				if (m_chartPanel != null)
					m_chartPanel.Invalidate();
				else
					this.Invalidate();

				this.CrossLines.OnMouseChanged(m_crossLines.Position, true);
			}


			// After a scroll, the final start is passed through the VisibleArguments setter, which
			// also invalidates the parent panel when the range differs.
			if (lastAction == MouseAction.Scrolling)
			{
				// set visible range
				double min = FirstVisibleValue;
				VisibleArguments = new ValueRange(min, min);
			}

			if (m_bSelectionOnMouseMove)
				ResetSeriesSelections();
		}

		/// <summary>
		/// Called for every left-button move while an action is active. Always-visible cross lines
		/// follow the pointer in every action.
		/// </summary>
		protected virtual void OnMouseAction(UIMouseEventArgs e, MouseAction mouseAction)
		{
			Point mousePos = e.Location;
			if ((m_crossLines != null) && (m_crossLines.IsAlwaysVisible))
				m_crossLines.Position = e.FormLocation;

			if (m_MouseAction == MouseAction.Scrolling)
			{
				// scrolling
				OnScroll(mousePos);
			}
			else if (m_MouseAction == MouseAction.CrossMoving)
			{
				this.CrossLines.OnMouseChanged(mousePos, false);
				ProcessSeriesSelection(e);
			}
		}

		/// <summary>
		/// And now scroll around
		/// </summary>
		/// <param name="mousePos"></param>
		private void OnScroll(Point mousePos)
		{
			double dMinArg = m_axisX.VisibleRange.m_min; // for auto-update
			double dMinValue = m_axisX.VisibleRange.m_min; // for auto-update

			bool scrolled = false;
			// Redraw is suspended while both axes are updated and then restored to its previous
			// state, so that one invalidate covers both changes.
			bool suspendedRedraw = SuspendedRedraw;
			SuspendedRedraw = true;
			if (!double.IsNaN(m_mouseDownMinArgument))
			{
				dMinArg = m_mouseDownMinArgument;
				// The pixel drag is converted to points and then to argument units. For example,
				// with a down X of 200, a current X of 150, a spacing of 10 pixels and a unit of
				// 1, the delta is +5: dragging left moves the view toward larger arguments.
				double delta =  (m_mouseDownX - mousePos.X) / m_axisX.ActualPointSpacing;

				// convert delta from points to argument measurement units
				delta *= m_axisX.MeasurementUnit;

				dMinArg += delta;

				if (m_axisX.VisibleRange.m_min != dMinArg) // range changed
				{
					m_axisX.VisibleRange = new ValueRange(dMinArg, dMinArg);
					scrolled = true;
				}
			}
			if (!double.IsNaN(m_mouseDownMinValue))
			{
				dMinValue = m_mouseDownMinValue;
				// The sign is reversed compared with X because screen Y grows downward. For
				// example, with a down Y of 100 and a current Y of 130, dragging down by 30 with a
				// spacing of 10 raises the minimum value by 3 units.
				double delta = (mousePos.Y - m_mouseDownY) / m_axisY.ActualPointSpacing;

				// convert delta from points to argument measurement units
				delta *= m_axisY.MeasurementUnit;

				dMinValue += delta;

				if (m_axisY.VisibleRange.m_min != dMinValue) // range changed
				{
					m_axisY.VisibleRange = new ValueRange(dMinValue, dMinValue);
					scrolled = true;
				}
			}

			SuspendedRedraw = suspendedRedraw;

			if (scrolled)
			{
				if (m_chartPanel != null)
					m_chartPanel.Invalidate();
				else
					Invalidate();
			}
		}
		#endregion



		#region - Default appearance
		/// <summary>
		/// Sets 5 pixels of padding on every side and the style's window colours for background and
		/// text, with a transparent middle colour.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			m_padding = new Thickness(5);
			style.UIBaseAppearance.Set(style.DefaultColors.Window, Color.Transparent, style.DefaultColors.WindowText);
		}
		#endregion
	}
}
