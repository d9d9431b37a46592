using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Renvaren.UIElements;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using Renvaren.UIElements.Themes;


namespace Renvaren.UICharts
{
	///<summary>
	///UIChartBase class is the basic class that encapsulates functionalities of the charting library.
	///</summary>
	public class UIChartBase : UIControl
	{
		internal TableSeries m_dataTable;
		internal SeriesCollection m_series;
		internal UILegend m_legend;
		private int m_defaultColorCounter;

		///<summary>Background of the chart area.</summary>
		internal UIBrush m_chartAreaBackground;
		internal Renvaren.UIElements.Thickness m_titlePadding = new Renvaren.UIElements.Thickness(3);
		internal Rectangle m_chartArea;	// calculated in OnAdjustLayout

		///<summary>Template for adding new data to the table data source.</summary>
		internal ChartTemplate m_viewTemplate = ChartTemplate.Default;

		///<summary>
		///Initializes a new instance of the UIChartBase class.
		///</summary>
		public UIChartBase()
		{
			m_dataTable = new TableSeries(this);
			m_dataTable.PropertyChanged += OnSeriesPropertyChanged;
			// The series collection is the table's column collection itself, not a separate list.
			m_series = m_dataTable.Column;
		}

		///<summary>
		///Dispose() calls Dispose(true) to free managed and unmanaged resources. 
		///</summary>
		/// <param name="disposing">Value indicating whether resources are to be released (pass true) or not (pass false).</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_dataTable != null)
				{
					// The handler is detached before the table is disposed, so no change events
					// reach this chart during teardown.
					m_dataTable.PropertyChanged -= OnSeriesPropertyChanged;
					m_dataTable.Dispose();
					m_dataTable = null;
					// m_series belongs to the table, so it is cleared together with it.
					m_series = null;
				}
				if (m_legend != null)
				{
					m_legend.Dispose();
				}
				m_legend = null;
			}
			base.Dispose(disposing);
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.Visible
				|ElementInternalFlags.Focusable
				|ElementInternalFlags.ClickableTrue
				;
		}

		///<summary>
		///Returns the default size (width and height) of this UIElement type. 
		/// Also used when the element is created in designer.
		///</summary>
		/// <returns> 
		/// Default size of the chart base element as a <see cref="System.Drawing.Size"/> object. By default, chart is (220, 150) in size.
		/// </returns>
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(220, 150);
			}
		}

		///<summary>
		///Series collection contains series of this UIChart.
		///</summary>
		///<seealso cref="Series"/>    
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SeriesCollection Series
		{
			get
			{
				return m_series;
			}
		}

		///<summary>Exposes the TableSeries of this UIChart</summary>
		///<seealso cref="TableSeries"/>    
		internal TableSeries Table
		{
			get
			{
				return m_dataTable;
			}
		}

		///<summary>Occurs when the series is added to the series collection of this UIChart.</summary>
		///<param name="series">Added series.</param>
		protected internal virtual void OnSeriesAdded(Series series)
		{
			series.SetOwner(this);
		}

		///<summary>Occurs when the series is removed from the series collection of this UIChart.</summary>
		///<param name="series">Removed series.</param>
		protected internal virtual void OnSeriesRemoved(Series series)
		{
			// Clearing the owner and arguments leaves the removed series with no reference back to
			// this chart.
			series.SetOwner(null);
			series.SetArguments(null);
		}

		///<summary> 
		///Gets a reference to the Legend of this UIChart. You can set position and background properties of the legend. 
		/// You can control whether the legend is visible or not with LegendVisible property.
		///</summary>
		///<seealso cref="UIChart.LegendVisible"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterUILegend")]
		public UILegend Legend
		{
			get
			{
				if (m_legend == null)
				{
					// CreateLegendControl may be overridden to return null, in which case Legend
					// stays null and is retried on the next get.
					if ((m_legend = CreateLegendControl()) != null)
					{
						m_legend.Parent = this;
					}
				}
				return m_legend;
			}
		}

		///<summary>Internal gui helper method.</summary>
		protected internal virtual void OnLegendLayoutChanged()
		{
			Invalidate();
		}

		/// <summary>
		/// Creates the legend control of this chart.
		/// </summary>
		protected virtual UILegend CreateLegendControl()
		{
			UILegend legend = new UILegend();
			legend.HorizontalAlignment = HAlignment.Right;
			legend.Margin = new Thickness(2);
			return legend;
		}

		/// <summary>
		/// Returns a <see cref="Thickness"/> value that represents the text padding or inner 
		/// spaces of the Title.TextField.Padding element.
		///</summary>
		[XmlAttribute]
		public Renvaren.UIElements.Thickness TitlePadding
		{
			get
			{
				return m_titlePadding;
			}
			set
			{
				if (m_titlePadding != value)
				{
					m_titlePadding = value;
					SetPropertyChange(PropertyChangedFlags.ViewChange, "TitlePadding");
				}
			}
		}
		/// <seealso cref="TitlePadding"/>
		protected virtual bool ShouldSerializeTitlePadding()
		{
			// 3 must match the field initializer and ResetTitlePadding.
			return m_titlePadding.All != 3;
		}
		/// <seealso cref="TitlePadding"/>
		public virtual void ResetTitlePadding()
		{
			TitlePadding = new Renvaren.UIElements.Thickness(3);
		}

		///<summary>Method internal to the charting library. Legend may change.</summary>
		/// <param name="vertical">Offsets of the bounds in vertical axis.</param>
		/// <param name="horizontal">Offsets of the bounds in horizontal axis.</param>
		internal void AddLegendOffset(ref Offsets vertical, ref Offsets horizontal)
		{
			// Only a visible legend placed out of the chart area reserves space. A legend centered
			// both ways reserves none.
			if (m_legend != null && m_legend.Visible && m_legend.Align == LegendAlign.OutOfChartArea)
			{
				switch (m_legend.VerticalAlignment)
				{
					case VAlignment.Top:
						// A top legend adds to Farther and a bottom one to Near. For example,
						// height 20 with Margin.Vertical 4 reserves 24.
						vertical.Farther += m_legend.Height + m_legend.Margin.Vertical;
						break;
					case VAlignment.Bottom:
						vertical.Near += m_legend.Height + m_legend.Margin.Vertical;
						break;
					default:
						switch (m_legend.HorizontalAlignment)
						{
							case HAlignment.Left:
								horizontal.Near += m_legend.Width + m_legend.Margin.Horizontal;
								break;
							case HAlignment.Right:
								horizontal.Farther += m_legend.Width + m_legend.Margin.Horizontal;
								break;
						}
						break;
				}
			}
		}

		///<summary>Property that sets the template for displaying data.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ChartTemplate ViewTemplate
		{
			get
			{
				return m_viewTemplate;
			}
			set
			{
				if (m_viewTemplate != value)
				{
					// The old template is kept so the handler sees both values before the chart is
					// repainted.
					ChartTemplate oldTemplate = m_viewTemplate;
					m_viewTemplate = value;
					OnViewTemplateChanged(oldTemplate, m_viewTemplate);
					Invalidate();
				}
			}
		}
		///<summary>Get default color from view template.</summary>
		internal SeriesColor GetDefaultColor()
		{
			// Each call advances the counter, so successive series take successive template
			// entries.
			return m_viewTemplate[m_defaultColorCounter++];
		}
		///<summary>Chart border.</summary>
		internal int ChartBorder
		{
			get
			{
				if (m_chartAreaBackground == null)
				{
					return 0;
				}
				int borderThickness = m_chartAreaBackground.BorderThickness;
				// No brush or a negative border thickness both yield 0.
				return borderThickness > 0 ? borderThickness : 0;
			}
		}

		///<summary>Returns a reference to the <see cref="UIBrush"/> object that this UIChart is using to display its chart area background.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush ChartAreaBackground
		{
			get
			{
				if (m_chartAreaBackground == null)
				{
					// The brush is created on first access as transparent and subscribed once, so
					// later brush changes repaint the chart.
					m_chartAreaBackground = new UIBrush(Color.Transparent);
					m_chartAreaBackground.PropertyChanged += OnChartAreaBrushPropertyChanged;
				}
				// Every read of this property invalidates the chart, including reads that change
				// nothing.
				Invalidate();
				return m_chartAreaBackground;
			}
		}

		/// <summary>Called automatically whenever property was changed.</summary>
		protected virtual void OnChartAreaBrushPropertyChanged(Object obj, UIBrushEventArgs e)
		{
			Invalidate();
		}
		/// <seealso cref="ChartAreaBackground"/>
		protected bool ShouldSerializeChartAreaBackground()
		{
			return m_baseAppearance.ShouldSerialize(m_chartAreaBackground, "ChartAreaBackground");
		}
		///<summary>Resets the ChartAreaBackground UIBrush properties to those of the default theme for the chart.</summary>
		public virtual void ResetChartAreaBackground()
		{
			m_baseAppearance.Reset(m_chartAreaBackground, "ChartAreaBackground");
		}

		///<summary>Returns a reference to the area occupied by the chart area of this UIChart.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Drawing.Rectangle ChartArea
		{
			get
			{
				return m_chartArea;
			}
		}


		/// <seealso cref="UIElement.OnResize"/>
		protected override void OnResize(Size newCtrlSize)
		{
			base.OnResize(newCtrlSize);

			if (m_legend != null)
			{
				// size and maybe position
				m_legend.SetAutoSizeInvalid();
			}
		}

		/// <seealso cref="UIElement.OnFontChanged"/>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{

			base.OnFontChanged(fontOwner, font);
			if (m_legend != null)
			{
				// size and maybe position
				m_legend.SetAutoSizeInvalid();
			}
		}

		//---- Notification --------------

		///<summary>Occurs when any line, bar or pie chart property is changed.</summary>
		public event ChartPropertyChangedHandler PropertyChanged;

		///<summary>Use for invalidating chart.</summary>
		internal void SetPropertyChange(PropertyChangedFlags change, string propertyName)
		{
			OnPropertyChanged(change, propertyName);
		}

		///<summary>The virtual method should be overriden if the class representing
		/// a data object needs some advanced processing when the object to 
		/// which it is concerned with changes.</summary>
		/// <param name="obj">Changed object.</param>
		/// <param name="e">use e.g. e.Deserializing to detect if tamplate is deserialized</param>
		protected virtual void OnDataSourceChanged(object obj, ChartDataChangedEventArgs e)
		{
		}

		///<summary>Occurs when some series property is changed.</summary>
		/// <param name="obj">An object that fired this event.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnSeriesPropertyChanged(object obj, ChartPropertyChangedEventArgs e) { }

		/// <summary>The virtual method should be overriden if the class needs updating when the template was changed.</summary>
		/// <param name="oldTemplate">Old template.</param>
		/// <param name="template">New template.</param>
		protected virtual void OnViewTemplateChanged(ChartTemplate oldTemplate, ChartTemplate template)
		{
		}

		/// <summary>The virtual method is called when some property of axes or view is changed.</summary>
		/// <param name="change">Property changed flags.</param>
		/// <param name="propertyName">Changed property name.</param>
		protected virtual void OnPropertyChanged(PropertyChangedFlags change, string propertyName)
		{
			// With no subscribers, no event args are allocated.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new ChartPropertyChangedEventArgs(change, propertyName));
			}
		}

		/// <summary>Makes measure and arrange.</summary>
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
		}
		/// <seealso cref="UIElement.ScaleElement"/>
		protected override void ScaleElement(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			if (m_legend != null)
			{
				m_legend.ScaleElement(factor, specified);
			}
		}

		///<summary>Gets the colors and descriptions of the legend items.</summary> 
		/// <returns> 
		///Returns a <see cref="List&lt;LegendItem&gt;"/> of LegendItems.
		/// </returns>
		public virtual List<LegendItem> GetLegentItems()
		{
			return null;
		}

		/// <summary>Called in *OnClick methods to perform chart type specific hit testing. Determines whether some chart is under
		/// given point and cast optional <see cref="Series"/>. Index of this chart within Series is returned.
		/// In pie case return index of chart data index and cast selected series to pieSeries[index] specific chart element gets hit.</summary>
		/// <param name="p">Test point.</param>
		/// <param name="selectedSeries">Out series parameter.
		/// For bar chart this is counted indeces from table series at given point. For pie chart this is pie series only.</param>
		protected virtual int HitTest(Point p, out Series selectedSeries)
		{
			selectedSeries = null;
			return -1;
		}

		/// <seealso cref="UIElement.OnClick"/>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// The legend takes the click only when it is enabled and visible and the chart is
			// enabled.
			if (m_legend != null && m_legend.IsEnabledVisible && Enabled)
			{
				Rectangle bounds = m_legend.Bounds;
				Point p = e.ContentLocation;
				if (bounds.Contains(p))
				{
					// hit test legend items
					p.Offset(-bounds.X, -bounds.Y);
					Series sr = m_legend.HitTest(p);
					if (sr != null)
					{
						sr.IsSelected = !sr.IsSelected;
						Invalidate();
					}
					// Any click inside the legend bounds ends here, even one that misses every
					// item, so base.OnClick is not raised for it.
					return;
				}
			}
			base.OnClick(e);
		}
		/// <summary>Sets default color of the chart area background and assigns the font and color for use with the chart area text.</summary>
		/// <param name="appearance">Element appearance.</param>
		/// <param name="style">Element style.</param>
		internal override void SetDefaultAppearance(UIElementAppearance appearance, UIStyle style)
		{
			// Chart padding defaults to 5 on every side.
			m_padding = new Renvaren.UIElements.Thickness(5);
			style.UIBaseAppearance.Set(style.DefaultColors.Window, Color.Transparent, style.DefaultColors.WindowText, 0);
		}
	}
}
