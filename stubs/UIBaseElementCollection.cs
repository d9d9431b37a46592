// Stand-in for the Renvaren.UIElements framework (not available here): a collection of child elements of an
// owner element; adding an element makes it a child of the owner.

using System;
using System.Collections;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Collection of elements owned by an element: an added element gets the owner as its parent, a removed one loses it,
	/// and <see cref="OnElementAdded"/> / <see cref="OnElementRemoved"/> are called.
	/// </summary>
	public class UIBaseElementCollection : CollectionBase
	{
		#region Fields

		/// <summary>The owner of the elements.</summary>
		internal UIElement m_owner;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an empty collection for the owner.
		/// </summary>
		/// <param name="owner">The element that is the parent of the collection's elements.</param>
		public UIBaseElementCollection(UIElement owner)
		{
			m_owner = owner;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the element at the index.
		/// </summary>
		/// <param name="index">Zero-based index.</param>
		public UIElement this[int index]
		{
			get
			{
				return (UIElement)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Disposes every element and empties the collection.
		/// </summary>
		internal virtual void DisposeAndClear()
		{
			UIElement[] elements = new UIElement[InnerList.Count];
			InnerList.CopyTo(elements);
			Clear();
			foreach (UIElement element in elements)
			{
				if (element != null)
				{
					element.Dispose();
				}
			}
		}

		/// <summary>
		/// Called after an element was added, once it is a child of the owner.
		/// </summary>
		/// <param name="index">Index of the element.</param>
		/// <param name="e">The element.</param>
		internal virtual void OnElementAdded(int index, UIElement e)
		{
		}

		/// <summary>
		/// Called after an element was removed, once it is no longer a child of the owner.
		/// </summary>
		/// <param name="index">Former index of the element.</param>
		/// <param name="e">The element.</param>
		internal virtual void OnElementRemoved(int index, UIElement e)
		{
		}

		/// <summary>Accepts only elements.</summary>
		protected override void OnValidate(object value)
		{
			if (!(value is UIElement))
			{
				throw new ArgumentException("The collection holds only UIElement objects.", "value");
			}
		}

		/// <summary>Makes the new element a child of the owner.</summary>
		protected override void OnInsertComplete(int index, object value)
		{
			Added(index, (UIElement)value);
		}

		/// <summary>Takes the removed element from the owner.</summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			Removed(index, (UIElement)value);
		}

		/// <summary>Replaces the old element with the new one in the owner.</summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			if (oldValue != newValue)
			{
				Removed(index, (UIElement)oldValue);
				Added(index, (UIElement)newValue);
			}
		}

		/// <summary>Takes every element from the owner before the collection is emptied.</summary>
		protected override void OnClear()
		{
			for (int i = InnerList.Count - 1; i >= 0; i--)
			{
				UIElement element = InnerList[i] as UIElement;
				if (element != null)
				{
					Removed(i, element);
				}
			}
		}

		/// <summary>Makes the element a child of the owner and reports it.</summary>
		private void Added(int index, UIElement element)
		{
			element.Parent = m_owner;
			OnElementAdded(index, element);
		}

		/// <summary>Takes the element from the owner and reports it.</summary>
		private void Removed(int index, UIElement element)
		{
			if (element.Parent == m_owner)
			{
				element.Parent = null;
			}
			OnElementRemoved(index, element);
		}

		#endregion
	}
}
