// Stand-in for the Renvaren.UIElements.Design framework (not available here): the attribute that tells
// the maker's designer which element filter to show for a property or class. It only stores the name.

using System;

namespace Renvaren.UIElements.Design
{
	/// <summary>
	/// Names the designer filter type used for a class or a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class FilterElementAttribute : Attribute
	{
		#region Fields

		private readonly string m_filterTypeName;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterElementAttribute"/> class.
		/// </summary>
		/// <param name="filterTypeName">Full name of the designer filter type.</param>
		public FilterElementAttribute(string filterTypeName)
		{
			m_filterTypeName = filterTypeName;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the full name of the designer filter type.
		/// </summary>
		public string FilterTypeName
		{
			get
			{
				return m_filterTypeName;
			}
		}

		#endregion
	}
}
