// Stand-in for the Renvaren.UIElements framework (the maker's, not available here).
// Writes the settings of chart objects to XML for their IUISerializable.WriteXml methods.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Writes the public properties of objects and the items of collections as XML elements.
	/// </summary>
	public class UIWriter
	{
		#region Fields

		/// <summary>
		/// The name of the attribute that records the type of a collection item.
		/// </summary>
		internal const string ItemTypeAttribute = "ItemType";

		private XmlWriter m_writer;
		private string m_pendingItemType;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UIWriter"/> class over an XML writer.
		/// </summary>
		/// <param name="writer">The XML writer that receives the elements.</param>
		public UIWriter(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			m_writer = writer;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Writes the start tag of an element.
		/// </summary>
		/// <param name="name">The name of the element.</param>
		public void WriteStartElement(string name)
		{
			m_writer.WriteStartElement(name);
			if (m_pendingItemType != null)
			{
				m_writer.WriteAttributeString(ItemTypeAttribute, m_pendingItemType);
				m_pendingItemType = null;
			}
		}

		/// <summary>
		/// Closes the element opened last.
		/// </summary>
		public void WriteEndElement()
		{
			m_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an element with the object's properties: [XmlAttribute] ones as attributes, the others as child elements.
		/// </summary>
		/// <remarks>
		/// Written are the public read-write properties, and the read-only ones whose value is an <see cref="IUISerializable"/>
		/// (through its own WriteXml, even where Hidden). Left out are [XmlIgnore] and other Hidden properties, values equal to their [DefaultValue],
		/// those whose ShouldSerializeX() returns false, and values that have no invariant text form.
		/// A brush is written as an element of its colour, border colour and border thickness.
		/// </remarks>
		/// <param name="name">The name of the element.</param>
		/// <param name="obj">The object whose properties are written.</param>
		/// <param name="reserved">Every caller passes false; the value is not used.</param>
		public void WriteProperties(string name, object obj, bool reserved)
		{
			WriteStartElement(name);
			if (obj != null)
			{
				// a property hidden with 'new' comes after the one that hides it: keep the first of each name
				List<PropertyInfo> properties = new List<PropertyInfo>();
				List<string> names = new List<string>();
				foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (!names.Contains(property.Name))
					{
						names.Add(property.Name);
						properties.Add(property);
					}
				}
				// attributes must come before any child element
				foreach (PropertyInfo property in properties)
				{
					if (IsXmlAttribute(property))
					{
						WriteProperty(property, obj, true);
					}
				}
				foreach (PropertyInfo property in properties)
				{
					if (!IsXmlAttribute(property))
					{
						WriteProperty(property, obj, false);
					}
				}
			}
			WriteEndElement();
		}

		/// <summary>
		/// Writes an element with one child element per collection item.
		/// </summary>
		/// <remarks>
		/// Each item element records the item's type in an attribute, so that <see cref="UIReader.ReadCollection"/> can create it.
		/// </remarks>
		/// <param name="coll">The collection to write.</param>
		/// <param name="name">The name of the collection element.</param>
		/// <param name="itemName">The name of each item element.</param>
		/// <param name="reserved">Every caller passes false; the value is not used.</param>
		public void WriteCollection(IList coll, string name, string itemName, bool reserved)
		{
			WriteStartElement(name);
			if (coll != null)
			{
				foreach (object item in coll)
				{
					if (item == null)
					{
						continue;
					}
					m_pendingItemType = item.GetType().FullName;
					IUISerializable serializable = item as IUISerializable;
					if (serializable != null)
					{
						WriteXml(serializable, itemName);
					}
					else
					{
						WriteProperties(itemName, item, false);
					}
					m_pendingItemType = null;
				}
			}
			WriteEndElement();
		}

		#endregion

		#region Helpers

		private void WriteProperty(PropertyInfo property, object obj, bool asAttribute)
		{
			if (property.GetIndexParameters().Length != 0 || property.GetGetMethod() == null)
			{
				return;
			}
			if (IsSkipped(property))
			{
				return;
			}

			object value = property.GetValue(obj, null);
			IUISerializable serializable = value as IUISerializable;
			if (property.GetSetMethod() == null && serializable == null)
			{
				return;
			}
			if (IsDefaultValue(property, value) || !ShouldSerialize(property, obj))
			{
				return;
			}

			if (serializable != null)
			{
				WriteXml(serializable, property.Name);
				return;
			}
			UIBrushBase brush = value as UIBrushBase;
			if (brush != null && !asAttribute)
			{
				WriteProperties(property.Name, brush, false);
				return;
			}
			string text;
			if (!TryConvertToString(property.PropertyType, value, out text))
			{
				return;
			}
			if (asAttribute)
			{
				m_writer.WriteAttributeString(property.Name, text);
			}
			else
			{
				m_writer.WriteElementString(property.Name, text);
			}
		}

		private void WriteXml(IUISerializable value, string name)
		{
			MethodInfo method = value.GetType().GetMethod("WriteXml", new Type[] { typeof(UIWriter), typeof(string) });
			if (method != null)
			{
				try
				{
					method.Invoke(value, new object[] { this, name });
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		/// <summary>
		/// Tells whether a property is never written or read: [XmlIgnore], or Hidden to designer serialization
		/// unless its value serializes itself (an <see cref="IUISerializable"/> such as a level collection).
		/// </summary>
		internal static bool IsSkipped(PropertyInfo property)
		{
			if (property.IsDefined(typeof(XmlIgnoreAttribute), true))
			{
				return true;
			}
			DesignerSerializationVisibilityAttribute visibility = (DesignerSerializationVisibilityAttribute)Attribute.GetCustomAttribute(property, typeof(DesignerSerializationVisibilityAttribute), true);
			return visibility != null && visibility.Visibility == DesignerSerializationVisibility.Hidden && !typeof(IUISerializable).IsAssignableFrom(property.PropertyType);
		}

		private static bool IsXmlAttribute(PropertyInfo property)
		{
			return property.IsDefined(typeof(XmlAttributeAttribute), true);
		}

		private static bool IsDefaultValue(PropertyInfo property, object value)
		{
			DefaultValueAttribute attribute = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute), true);
			if (attribute == null)
			{
				return false;
			}
			object defaultValue = attribute.Value;
			Type type = property.PropertyType;
			if (defaultValue != null && defaultValue.GetType() != type)
			{
				// [DefaultValue(0)] on a double, [DefaultValue("DarkGray")] on a Color
				try
				{
					if (defaultValue is string)
					{
						defaultValue = TypeDescriptor.GetConverter(type).ConvertFromInvariantString((string)defaultValue);
					}
					else if (type.IsEnum)
					{
						defaultValue = Enum.ToObject(type, defaultValue);
					}
					else if (defaultValue is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
					{
						defaultValue = Convert.ChangeType(defaultValue, type, CultureInfo.InvariantCulture);
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			if (value is Color && defaultValue is Color)
			{
				return ((Color)value).ToArgb() == ((Color)defaultValue).ToArgb();
			}
			return Equals(value, defaultValue);
		}

		private static bool ShouldSerialize(PropertyInfo property, object obj)
		{
			string methodName = "ShouldSerialize" + property.Name;
			for (Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null && method.ReturnType == typeof(bool))
				{
					return (bool)method.Invoke(obj, null);
				}
			}
			return true;
		}

		/// <summary>
		/// Converts a value to invariant text; false when the type has no text form that can be read back.
		/// </summary>
		internal static bool TryConvertToString(Type type, object value, out string text)
		{
			text = null;
			if (value == null)
			{
				return false;
			}
			if (value is double)
			{
				text = ((double)value).ToString("R", CultureInfo.InvariantCulture);
				return true;
			}
			if (value is float)
			{
				text = ((float)value).ToString("R", CultureInfo.InvariantCulture);
				return true;
			}
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			if (!converter.CanConvertTo(typeof(string)) || !converter.CanConvertFrom(typeof(string)))
			{
				return false;
			}
			text = converter.ConvertToInvariantString(value);
			return text != null;
		}

		#endregion
	}
}
