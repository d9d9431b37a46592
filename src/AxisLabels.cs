using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///AxisLabels are the value labels of an axis.
	///</summary>
	public class AxisLabels : IUISerializable
	{
		#region Fields
		/// <summary>
		/// m_fontHeight is a cache of the font's pixel height; 0 or less means it has not been
		/// measured yet.
		/// </summary>
		internal UIAxis m_axis;
		internal int m_fontHeight;
		internal int m_distanceFromAxis = 2;
		internal SolidBrush m_foreBrush;
		/// <summary>
		/// Paddings and DistanceFromAxis are in pixels and are rescaled together in Scale.
		/// </summary>
		internal int m_highlightTextHPadding = 2;
		internal int m_highlightTextVPadding = 1;
		private Font m_font;
		private AxisLabelDisplay m_displayType = AxisLabelDisplay.NextToAxis;
		private AxisLabelPosition m_position = AxisLabelPosition.OnTickmarkCenter;
		private Color m_highlightBackColor = Color.Empty;
		private Color m_highlightForeColor = Color.Empty;
		private int m_step = 1;
		private string m_stringFormat;
		#endregion

		#region Constructors
		internal AxisLabels(UIAxis axis)
		{
			m_axis = axis;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets where the labels are displayed.</summary>
		[XmlAttribute, DefaultValue(AxisLabelDisplay.NextToAxis)]
		public AxisLabelDisplay DisplayType
		{
			get { return m_displayType; }
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Labels.DisplayType");
				}
			}
		}

		/// <summary>Gets or sets the label position against the tickmarks.</summary>
		[XmlAttribute, DefaultValue(AxisLabelPosition.OnTickmarkCenter)]
		public AxisLabelPosition Position
		{
			get { return m_position; }
			set
			{
				if (m_position != value)
				{
					m_position = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.Position");
				}
			}
		}

		/// <summary>Gets or sets the font of the labels; by default the axis font of the chart's ViewTemplate.</summary>
		[XmlIgnore]
		public Font Font
		{
			get
			{
				if (m_font != null)
					return m_font;
				// With no explicit font, the axis font of the chart's ViewTemplate is used, or
				// ChartTemplate.Default's when the axis is not yet on a chart.
				return m_axis.m_chart != null ? m_axis.m_chart.ViewTemplate.DefaultAxisFont : ChartTemplate.Default.DefaultAxisFont;
			}
			set
			{
				if (m_font != value)
				{
					m_font = value;
					// Clearing the cached height makes FontHeight measure the new font on its next
					// read.
					m_fontHeight = 0;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Labels.Font");
				}
			}
		}

		/// <summary>Gets the height of the labels' font in pixels.</summary>
		public int FontHeight
		{
			get
			{
				if (m_fontHeight <= 0)
					m_fontHeight = Font.Height;
				return m_fontHeight;
			}
		}

		/// <summary>Gets or sets the text colour of the labels; by default the chart's text colour.</summary>
		[XmlAttribute]
		public Color ForeColor
		{
			// The getter falls back to the axis default brush without creating one, so the labels
			// follow the chart until a colour is set.
			get { return m_foreBrush != null ? m_foreBrush.Color : m_axis.DefaultForeBrush().Color; }
			set
			{
				// The brush is created on first set and reused afterwards; only Dispose releases
				// it.
				if (m_foreBrush == null)
					m_foreBrush = new SolidBrush(value);
				else
					m_foreBrush.Color = value;
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.ForeColor");
			}
		}

		/// <summary>
		/// ForeColor is saved only after it was set, because until then the colour comes from the
		/// chart.
		/// </summary>
		private bool ShouldSerializeForeColor()
		{
			return m_foreBrush != null;
		}

		/// <summary>Gets or sets the background colour of the highlighted cross value; Empty uses the cross lines' colour.</summary>
		[XmlAttribute]
		public Color HighlightBackColor
		{
			get { return m_highlightBackColor; }
			set
			{
				if (m_highlightBackColor != value)
				{
					m_highlightBackColor = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.HighlightBackColor");
				}
			}
		}

		/// <summary>Gets or sets the text colour of the highlighted cross value; Empty uses the labels' colour.</summary>
		[XmlAttribute]
		public Color HighlightForeColor
		{
			get { return m_highlightForeColor; }
			set
			{
				if (m_highlightForeColor != value)
				{
					m_highlightForeColor = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.HighlightForeColor");
				}
			}
		}

		/// <summary>Gets or sets the step between labelled grid values (1 labels every grid value).</summary>
		[XmlAttribute, DefaultValue(1)]
		public int Step
		{
			get { return m_step; }
			set
			{
				// Values below 1 are raised to 1, so 0 or a negative step labels every grid value.
				if (value < 1)
					value = 1;
				if (m_step != value)
				{
					m_step = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Labels.Step");
				}
			}
		}

		/// <summary>Gets or sets the fixed format of the labels; null lets the axis calculate it.</summary>
		[XmlAttribute, DefaultValue(null)]
		public string StringFormat
		{
			get { return m_stringFormat; }
			set
			{
				if (m_stringFormat != value)
				{
					m_stringFormat = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Labels.StringFormat");
				}
			}
		}

		/// <summary>Gets or sets the distance in pixels between the labels and the axis.</summary>
		[XmlAttribute, DefaultValue(2)]
		public int DistanceFromAxis
		{
			get { return m_distanceFromAxis; }
			set
			{
				if (m_distanceFromAxis != value)
				{
					m_distanceFromAxis = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Labels.DistanceFromAxis");
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>Releases the labels' resources.</summary>
		public void Dispose()
		{
			// Only the fore brush is released here; the font is not disposed.
			if (m_foreBrush != null)
				m_foreBrush.Dispose();
			m_foreBrush = null;
		}

		internal void Scale(float factor)
		{
			// Each length is rounded half up: 2 * 1.25 + 0.5 = 3.0 gives 3, and 2 * 1.2 + 0.5 =
			// 2.9 gives 2.
			m_distanceFromAxis = (int)(m_distanceFromAxis * factor + 0.5);
			m_highlightTextHPadding = (int)(m_highlightTextHPadding * factor + 0.5);
			m_highlightTextVPadding = (int)(m_highlightTextVPadding * factor + 0.5);
			// The font height is measured again at its next use, after the scaling.
			m_fontHeight = 0;
		}

		/// <summary>Saves the labels.</summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>Loads the labels.</summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}
		#endregion
	}
}
