using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a axis level.
	/// </summary>
	[FilterElementAttribute("Renvaren.UIElements.Design.FilterElement")]
	public class  Level:IDisposable, IThemeable, IUISerializable, ICopyable
	{
		/// <summary>
		/// Set by the owning collection; while null, changes raise no notification and inherited
		/// values come from LevelCollection.m_defaultPen.
		/// </summary>
		internal LevelCollection m_owner;

		private double m_value;
		/// <summary>
		/// Null means every line property is inherited. A pen whose colour has alpha 0 keeps its
		/// own width and style but inherits the colour.
		/// </summary>
		internal Pen m_pen;
		private Pen m_inheritedColorPen;

		/// <summary>
		/// Initializes a new instance of a Level object.
		/// </summary>
		public Level() 
		{
		}

		/// <summary>
		/// Initializes a new instance of a Level object.
		/// </summary>
		/// <param name="value">Level of this object</param>
		public Level(double value) 
		{
			m_value = value;
		}

		/// <summary>
		/// Initializes a new instance of a Level object.
		/// </summary>
		/// <param name="value">Level of this object</param>
		/// <param name="color">The line color of this object</param>
		public Level(double value, Color color)
		{
			m_value = value;
			m_pen = new Pen(color);
		}

		#region IDisposable Members

		/// <summary>
		/// Releases the resources allocated for this <see cref="Level"/>.
		/// </summary>
		public void Dispose()
		{
			// Fields are nulled so a second Dispose does nothing; afterwards the level falls back
			// to inherited values.
			if (m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
			if (m_inheritedColorPen != null)
			{
				m_inheritedColorPen.Dispose();
				m_inheritedColorPen = null;
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the value at which the level is drawn.
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute]
		public double Value
		{
			get { return m_value; }
			set { 
				if (m_value != value)
				{
					m_value = value; 
					if (m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Value");
				}
			}
		}

		/// <summary>
		/// Gets or sets the line color of the Level.
		/// </summary>
		[XmlAttribute]
		public Color Color
		{
			get { return (m_pen == null || m_pen.Color.A <= 0)? ((m_owner != null)? m_owner.Color: LevelCollection.m_defaultPen.Color) : m_pen.Color; }
			set { 
				// Assigning a transparent colour while the colour is already inherited is ignored,
				// so no pen is created just to hold it.
				if (Color.A == 0 && value.A == 0)
					return;
				if (Color != value)
				{
					if (m_pen == null)
						m_pen = new Pen(value);
					else
						m_pen.Color = value;
					if (m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Color");
				}
			}
		}

		/// <summary>
		/// Gets or sets the line thickness of the Level.
		/// </summary>
		[DefaultValue(1)]
		[XmlAttribute]
		public int Thickness
		{
			get { return (m_pen == null)? ((m_owner != null)? m_owner.Thickness: 1): (int)m_pen.Width; }
			set {
				if (Thickness != value)
				{
					if (m_pen == null)
						m_pen = new Pen(Color.Empty);
					m_pen.Width = value;
					if (m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Thickness");
				}
			}
		}

		/// <summary>
		/// Gets or sets the line style of the Level.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(DashStyle.Solid)]
		public DashStyle Style
		{
			get { return (m_pen == null)? DashStyle.Solid: m_pen.DashStyle; }
			set {
				if (Style != value)
				{
					if (m_pen == null)
						m_pen = new Pen(Color.Empty);
					m_pen.DashStyle = value;
					if (m_owner != null)
						m_owner.m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Level.Style");
				}
			}
		}

		internal Pen Pen
		{
			get
			{
				// The own pen is transparent: combine the inherited colour with the own width and
				// style in a second pen, refreshed on every call so owner changes show.
				if (m_pen != null && m_pen.Color.A <= 0)
				{
					// an own thickness or style drawn in the inherited color
					if (m_inheritedColorPen == null)
						m_inheritedColorPen = new Pen(Color.Empty);
					m_inheritedColorPen.Color = Color;
					m_inheritedColorPen.Width = m_pen.Width;
					m_inheritedColorPen.DashStyle = m_pen.DashStyle;
					return m_inheritedColorPen;
				}
				return (m_pen != null) ? m_pen : ((m_owner != null) ? m_owner.Pen : LevelCollection.m_defaultPen);
			}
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

		/// <summary>
		/// Copies another object's properties to this object.
		/// </summary>
		/// <param name="themeObject"></param>
		public void Copy(object themeObject)
		{
			Level e = themeObject as Level;
		}
	}
}
