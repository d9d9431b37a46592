// Stand-in for the Renvaren.UIElements framework (the maker's, not available here).
// Reads back, for the IUISerializable.ReadXml methods, the XML that UIWriter writes.

using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Reads the properties of objects and the items of collections back from the XML written by <see cref="UIWriter"/>.
	/// </summary>
	/// <remarks>
	/// Each method starts on the start tag of its element and leaves the reader after the element's end.
	/// </remarks>
	public class UIReader
	{
		#region Fields

		private XmlReader m_reader;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UIReader"/> class over an XML reader.
		/// </summary>
		/// <param name="reader">The XML reader positioned on (or before) the element to read.</param>
		public UIReader(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			m_reader = reader;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets the object's properties from the attributes and the child elements of the current element.
		/// </summary>
		/// <remarks>
		/// A property whose value is an <see cref="IUISerializable"/> object is filled in place through its ReadXml.
		/// Unknown names, [XmlIgnore] and Hidden properties (but for IUISerializable values) are passed over.
		/// A brush property is set to a new brush read from its element.
		/// </remarks>
		/// <param name="obj">The object whose properties are set.</param>
		/// <param name="reserved">Every caller passes null; the value is not used.</param>
		/// <param name="context">Every caller passes null; the value is not used.</param>
		public void ReadProperties(object obj, string reserved, object context)
		{
			if (m_reader.MoveToContent() != XmlNodeType.Element)
			{
				return;
			}
			if (obj == null)
			{
				m_reader.Skip();
				return;
			}
			Type type = obj.GetType();
			if (m_reader.MoveToFirstAttribute())
			{
				do
				{
					PropertyInfo property = FindProperty(type, m_reader.LocalName);
					if (property != null && property.GetSetMethod() != null)
					{
						SetValue(obj, property, m_reader.Value);
					}
				}
				while (m_reader.MoveToNextAttribute());
				m_reader.MoveToElement();
			}
			if (m_reader.IsEmptyElement)
			{
				m_reader.Read();
				return;
			}
			m_reader.Read();
			while (m_reader.NodeType != XmlNodeType.EndElement && !m_reader.EOF)
			{
				if (m_reader.NodeType == XmlNodeType.Element)
				{
					ReadPropertyElement(obj, FindProperty(type, m_reader.LocalName));
				}
				else
				{
					m_reader.Read();
				}
			}
			m_reader.Read();
		}

		/// <summary>
		/// Adds to the list one item for each child element named <paramref name="itemName"/> of the current element.
		/// </summary>
		/// <remarks>
		/// Each item is created through its parameterless constructor from the type recorded by <see cref="UIWriter.WriteCollection"/>,
		/// which must fit the list's typed indexer, and is read through its ReadXml (or <see cref="ReadProperties"/>) before it is added.
		/// </remarks>
		/// <param name="list">The list that receives the items.</param>
		/// <param name="itemName">The name of the item elements.</param>
		/// <param name="reserved">Every caller passes null; the value is not used.</param>
		public void ReadCollection(IList list, string itemName, object reserved)
		{
			if (m_reader.MoveToContent() != XmlNodeType.Element)
			{
				return;
			}
			if (m_reader.IsEmptyElement || list == null)
			{
				m_reader.Skip();
				return;
			}
			Type itemType = GetItemType(list);
			m_reader.Read();
			while (m_reader.NodeType != XmlNodeType.EndElement && !m_reader.EOF)
			{
				if (m_reader.NodeType != XmlNodeType.Element)
				{
					m_reader.Read();
					continue;
				}
				object item = null;
				if (m_reader.LocalName == itemName)
				{
					item = CreateItem(m_reader.GetAttribute(UIWriter.ItemTypeAttribute), itemType, list.GetType().Assembly);
				}
				if (item == null)
				{
					m_reader.Skip();
					continue;
				}
				IUISerializable serializable = item as IUISerializable;
				if (serializable != null)
				{
					ReadNested(serializable);
				}
				else
				{
					ReadProperties(item, null, null);
				}
				list.Add(item);
			}
			m_reader.Read();
		}

		#endregion

		#region Helpers

		private void ReadPropertyElement(object obj, PropertyInfo property)
		{
			if (property == null)
			{
				m_reader.Skip();
				return;
			}
			IUISerializable serializable = property.GetValue(obj, null) as IUISerializable;
			if (serializable != null)
			{
				ReadNested(serializable);
			}
			else if (property.GetSetMethod() != null && typeof(UIBrushBase).IsAssignableFrom(property.PropertyType))
			{
				object brush = Activator.CreateInstance(property.PropertyType);
				ReadProperties(brush, null, null);
				Invoke(property.GetSetMethod(), obj, new object[] { brush });
			}
			else if (property.GetSetMethod() != null)
			{
				SetValue(obj, property, m_reader.ReadElementContentAsString());
			}
			else
			{
				m_reader.Skip();
			}
		}

		/// <summary>
		/// Lets the object read the current element through its ReadXml, then moves past the element whatever it read.
		/// </summary>
		private void ReadNested(IUISerializable value)
		{
			MethodInfo method = value.GetType().GetMethod("ReadXml", new Type[] { typeof(UIReader) });
			if (method == null)
			{
				m_reader.Skip();
				return;
			}
			using (XmlReader subtree = m_reader.ReadSubtree())
			{
				subtree.MoveToContent();
				Invoke(method, value, new object[] { new UIReader(subtree) });
			}
			// the reader now stands on the end tag, or on the element itself if it was empty
			m_reader.Read();
		}

		private static PropertyInfo FindProperty(Type type, string name)
		{
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.Name == name && property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null)
				{
					return UIWriter.IsSkipped(property) ? null : property;
				}
			}
			return null;
		}

		private static void SetValue(object obj, PropertyInfo property, string text)
		{
			object value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text);
			Invoke(property.GetSetMethod(), obj, new object[] { value });
		}

		private static Type GetItemType(IList list)
		{
			foreach (PropertyInfo property in list.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] parameters = property.GetIndexParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int))
				{
					return property.PropertyType;
				}
			}
			return typeof(object);
		}

		private static object CreateItem(string typeName, Type itemType, Assembly listAssembly)
		{
			if (string.IsNullOrEmpty(typeName))
			{
				return null;
			}
			Type type = listAssembly.GetType(typeName);
			if (type == null)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					type = assembly.GetType(typeName);
					if (type != null)
					{
						break;
					}
				}
			}
			if (type == null || type.IsAbstract || !itemType.IsAssignableFrom(type))
			{
				return null;
			}
			if (type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) == null)
			{
				return null;
			}
			return Activator.CreateInstance(type, true);
		}

		private static object Invoke(MethodInfo method, object target, object[] arguments)
		{
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		#endregion
	}
}
