using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents an axis strip: a band of the chart area between two axis values.
	/// </summary>
	public class Strip : IDisposable, IUISerializable
	{
		internal StripCollection m_owner;

		private double m_minValue;
		private double m_maxValue;
		private UIBrush m_brush;

		/// <summary>
		/// Initializes a new instance of a Strip object.
		/// </summary>
		public Strip()
		{
		}

		/// <summary>
		/// Initializes a new instance of a Strip object.
		/// </summary>
		/// <param name="minValue">The axis value where the strip starts.</param>
		/// <param name="maxValue">The axis value where the strip ends.</param>
		/// <param name="color">The fill colour of the strip.</param>
		public Strip(double minValue, double maxValue, Color color)
		{
			m_minValue = minValue;
			m_maxValue = maxValue;
			m_brush = new UIBrush(color);
		}

		/// <summary>
		/// Releases the resources allocated for this <see cref="Strip"/>.
		/// </summary>
		public void Dispose()
		{
			if (m_brush != null)
			{
				m_brush.Dispose();
				m_brush = null;
			}
		}

		/// <summary>
		/// Gets or sets the axis value where the strip starts.
		/// </summary>
		[DefaultValue(0.0)]
		[XmlAttribute]
		public double MinValue
		{
			get { return m_minValue; }
			set
			{
				if (m_minValue != value)
				{
					m_minValue = value;
					OnChanged("Strip.MinValue");
				}
			}
		}

		/// <summary>
		/// Gets or sets the axis value where the strip ends.
		/// </summary>
		[DefaultValue(0.0)]
		[XmlAttribute]
		public double MaxValue
		{
			get { return m_maxValue; }
			set
			{
				if (m_maxValue != value)
				{
					m_maxValue = value;
					OnChanged("Strip.MaxValue");
				}
			}
		}

		/// <summary>
		/// Gets or sets the brush that fills the strip.
		/// </summary>
		public UIBrush Brush
		{
			get { return m_brush; }
			set
			{
				if (m_brush != value)
				{
					m_brush = value;
					OnChanged("Strip.Brush");
				}
			}
		}

		private void OnChanged(string propertyName)
		{
			if (m_owner != null)
				m_owner.m_owner.OnPropertyChanged(PropertyChangedFlags.ViewChange, propertyName);
		}

		/// <summary>
		/// Serialization method.
		/// </summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>
		/// Deserialization method.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}
	}
}
