// Stand-in for the Renvaren.UIElements framework (not available here): arguments of an event about an element.

using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Arguments of an event about an element, e.g. one added to or removed from a collection.
	/// </summary>
	public class UIElementEventArgs : EventArgs
	{
		#region Fields

		private readonly UIElement m_element;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the arguments for the element.
		/// </summary>
		/// <param name="element">The element.</param>
		public UIElementEventArgs(UIElement element)
		{
			m_element = element;
		}

		#endregion

		#region Properties

		/// <summary>Gets the element.</summary>
		public UIElement Element
		{
			get
			{
				return m_element;
			}
		}

		#endregion
	}
}
