using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a point object that is contained in a Series.
	/// </summary>
	[FilterElementAttribute("Renvaren.UIElements.Design.FilterElement")]
	public class PointLabelsBase : PointObject
	{
		Font m_font = null;
		Pen m_linePen = null;
		/// <summary>
		/// Field initializers run before the PointObject constructor calls OnSeriesColorChanged, so
		/// both brushes and m_lineColorShift already exist then.
		/// </summary>
		internal SolidBrush m_foreBrush = new SolidBrush(Color.Empty);
		internal int m_foreColorShift=0;
		bool m_bCustomFontColor;
		bool m_boxBrushChanged;

		UIBrush m_boxBrush = new UIBrush();

		LabelView m_labelView = LabelView.Default;
		int m_textPadding = 1;
		/// <summary>
		/// -1000 means unset: PointDistance then returns the view's m_defaultPointDistance and
		/// nothing is serialized.
		/// </summary>
		int m_pointDistance = -1000;
		bool m_linkToPoint;

		/// <summary>
		/// Initializes a new instance of the class PointObject.
		/// </summary>
		public PointLabelsBase(Series series):base(series)
		{
			m_boxBrush.PropertyChanged += new UIBrushEventHandler(OnBoxBrushPropertyChanged);
			// The handler is attached only after the base constructor coloured the border, so that
			// colour does not count as a user change.
			m_boxBrushChanged = false;
		}

		/// <summary>
		/// Releases unhanded resources.
		/// </summary>
		public override void Dispose()
		{
			if (m_boxBrush != null)
			{
				m_boxBrush.PropertyChanged -= new UIBrushEventHandler(OnBoxBrushPropertyChanged);
				m_boxBrush.Dispose();
			}
			m_boxBrush = null;
			if (m_foreBrush != null)
				m_foreBrush.Dispose();
			m_foreBrush = null;
			if (m_linePen != null)
				m_linePen.Dispose();
			m_linePen = null;
		}

		/// <summary>
		/// Gets or sets the text font used to associate text with the legend.
		/// </summary>
		[XmlIgnore]
		public Font Font
		{
			get 
			{
				if (m_font != null)
					return m_font;
				if (m_series.m_chart != null)
					return m_series.m_chart.ViewTemplate.DefaultValueLabelFont;	
				return ChartTemplate.Default.DefaultValueLabelFont;
			}
			set
			{
				if (!UIControl.EqualFonts(m_font, value))
				{
					m_font = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Font");
				}
			}
		}

		protected internal virtual bool ShouldSerializeFont()
		{
			return (m_font != null);
		}

		public virtual void ResetFont()
		{
			Font = null;
		}

		/// <summary>
		/// Determines whether the Text color created should be shaded.
		/// </summary>
		[XmlAttribute]
		public Color ForeColor
		{
			get { return m_foreBrush.Color; }
			set 
			{
				if ( ForeColor != value)
				{
					// An explicit colour stops series colour changes from overriding it and makes
					// it serialized.
					m_bCustomFontColor = true;
					m_foreBrush.Color = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "ForeColor");
				}
			}
		}

		bool ShouldSerializeForeColor()
		{
			return m_bCustomFontColor;
		}

		void ResetForeColor()
		{
			// The flag is cleared first so OnSeriesColorChanged recolours the text.
			m_bCustomFontColor = false;
			OnSeriesColorChanged( m_series.m_colors );
			m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "ForeColor");
		}

		/// <summary>
		/// Gets the members that control how the background is painted.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush BoxBrush
		{
			get {return m_boxBrush;}
		}

		bool ShouldSerializeBoxBrush()
		{
			return m_boxBrushChanged;
		}
		void ResetBoxBrush()
		{
			m_boxBrush.Reset();
			// Cleared after Reset, since changes Reset makes to the brush may set it again through
			// OnBoxBrushPropertyChanged.
			m_boxBrushChanged = false;
			OnSeriesColorChanged( m_series.m_colors );
			m_series.OnPropertyChanged( PropertyChangedFlags.LabelsChange, "ResetBoxBrush");
		}


		/// <summary>
		/// Gets or sets the LabelView of the PointLabel.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(LabelView.Default)]
		public LabelView LabelView
		{
			get { return m_labelView; }
			set 
			{
				if (m_labelView != value)
				{
					m_labelView = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "LabelView");
				}
			}
		}

		/// <summary>
		///  Gets or sets a value indicating the padding between the text and the box.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(1)]
		public int TextPadding
		{
			get { return m_textPadding; }
			set 
			{
				if (m_textPadding != value)
				{
					m_textPadding = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "BorderThickness");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the distance between the point and the label.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(-1000)]
		public int PointDistance
		{
			get { return (m_pointDistance != -1000) ? m_pointDistance : m_series.View.m_defaultPointDistance;}
			set 
			{
				if (m_pointDistance != value)
				{
					m_pointDistance = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "PointDistance");
				}
			}
		}

		bool ShouldSerializePointDistance()
		{
			return (m_pointDistance != -1000);
		}
		void ResetPointDistance()
		{
			PointDistance = -1000;
		}

		/// <summary>
		///  Gets or sets a value indicating how ckear is the color used to draw the line.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(30)]
		public int LinkColorShift
		{
			get { return m_lineColorShift; }
			set 
			{
				if (m_lineColorShift != value)
				{
					m_lineColorShift = value;
					OnSeriesColorChanged( m_series.m_colors );
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "LinkColorShift");
				}
			}
		}


		/// <summary>
		/// Gets or sets a value determining whether a line will be drawn from point to this label where the label is outside of chart plot area.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool LinkToPoint
		{
			get { return m_linkToPoint; }
			set 
			{
				if (m_linkToPoint != value)
				{
					m_linkToPoint = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "LinkToPoint");
				}
			}
		}


		internal SolidBrush ForeBrush
		{
			get {return m_foreBrush;}
		}

		int m_lineColorShift = 30;
		internal Pen LinePen
		{
			get
			{
				// A link line exists only with LinkToPoint and a visible box border; it uses the
				// border colour and at least 1 pixel width, reusing one pen.
				if (m_linkToPoint)
				{
					if (m_boxBrush.BorderColor.A > 0)
					{
						int width = (m_boxBrush.BorderThickness > 0) ? m_boxBrush.BorderThickness : 1;

						if (m_linePen == null)
							m_linePen = new Pen(m_boxBrush.BorderColor, width);
						else if (m_linePen.Color != m_boxBrush.BorderColor || m_linePen.Width != width)
						{
							m_linePen.Color = m_boxBrush.BorderColor;
							m_linePen.Width = width;
						}
						return m_linePen;
					}
				}
				return null;
			}
		}

		void OnBoxBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			BrushProperty property = e.Property;
			if ((property & BrushProperty.BorderColor) != 0)
			{
				// A border colour change zeroes LinkColorShift; OnSeriesColorChanged saves and
				// restores it around its own assignment.
				m_lineColorShift = 0;
			}
			// No repaint request while the brush is in an update.
			if ( (m_boxBrush.m_tmpFlags & UIBrushFlags.Updating) == UIBrushFlags.None )
			{
				m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Brush");
			}
			m_boxBrushChanged = true;
		}
		

		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			Color color = colors != null ? colors.Color : Color.Empty;

			// A missing or transparent series colour leaves both brushes unchanged.
			if ( color.A == 0 )
				return;

			if (m_bCustomFontColor == false)
			{
				m_foreBrush.Color = (m_foreColorShift == 0) ? color : Helper.FromTextAlpha(m_foreColorShift ,color);
			}


			if ( m_boxBrushChanged == false )
			{
				// Assigning BorderColor fires OnBoxBrushPropertyChanged, which zeroes the shift
				// and sets m_boxBrushChanged; both are restored here so the derived colour still
				// counts as inherited.
				int lineColorShift = m_lineColorShift;
				m_boxBrush.BorderColor = (m_lineColorShift <= 0) ? color : Helper.GradientColor(color, m_lineColorShift);
				m_lineColorShift = lineColorShift;
				m_boxBrushChanged = false;
			}
		}

		protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			float dx = factor.Width;

			m_textPadding = (int)(m_textPadding * dx);
			// Only positive distances scale, so the -1000 sentinel survives. Values truncate:
			// padding 3 at factor 1.5 becomes 4.
			if (m_pointDistance > 0)
				m_pointDistance = (int)(m_pointDistance * dx);
			if (m_boxBrush != null)
				m_boxBrush.Scale(factor.Width, factor.Height, false);
		}
	}
}
