using System;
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
	public class PointObject : IThemeable, IUISerializable, ICopyable, IDisposable
	{
		internal Series m_series;
		PointDisplayType m_displayType = PointDisplayType.VisibleForSelectedPoint;


		/// <summary>
		/// Initializes a new instance of the class PointObject.
		/// </summary>
		public PointObject():this(null)
		{}

		/// <summary>
		/// Initializes a new instance of the class PointObject.
		/// </summary>
		/// <param name="series"></param>
		public PointObject(Series series)
		{
			// The virtual calls below run before a derived constructor body, so overrides may rely
			// only on field initializers. Without a series, OnSeriesColorChanged gets null.
			m_series = series;
			OnInitialize();
			OnSeriesColorChanged(m_series != null ? m_series.m_colors : null);
		}


		/// <summary>
		/// Releases unhanded resources.
		/// </summary>
		public virtual void Dispose()
		{ 
		}

		/// <summary>
		/// Resets the member variables.
		/// </summary>
		public virtual void Reset()
		{ 
			// Reset makes the object invisible, while ResetDisplayType restores
			// VisibleForSelectedPoint.
			m_displayType = PointDisplayType.Invisible; 
		}

		/// <summary>
		/// Gets the series this legend belongs to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Series Series
		{
			get { return m_series;}
		}

		/// <summary>
		/// Gets or set the value that determines whether the points is displayed.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(PointDisplayType.VisibleForSelectedPoint)]
		public PointDisplayType DisplayType
		{
			get 
			{ 
				return m_displayType; 
			}
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					// The notification needs a series; an object built without one throws here on
					// a change.
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "PointObject.DisplayType");
				}
			}
		}

		protected virtual bool ShouldSerializeDisplayType()
		{
			return (m_displayType != PointDisplayType.VisibleForSelectedPoint);
		}

		public virtual void ResetDisplayType()
		{
			// Unlike the setter, this raises no change notification.
			m_displayType = PointDisplayType.VisibleForSelectedPoint;
		}

		internal virtual void OnInitialize()
		{
		}

		protected internal virtual void OnSeriesColorChanged(SeriesColor colors)
		{
		}

		protected internal virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{ 
		}

		/// <summary>
		/// Deserialization method.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		/// <summary>
		/// Serialization method.
		/// </summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>
		/// Copies another object's properties to this object.
		/// </summary>
		/// <param name="themeObject"></param>
		public virtual void Copy(object themeObject)
		{
			PointObject source = themeObject as PointObject;
			// Copying onto itself is skipped; only the display type is taken, without
			// notification.
			if (source != null && source != this)
				m_displayType = source.m_displayType;
		}
	}
}
