// Stand-in for the Renvaren.UIElements framework (not available here): the mouse state of the host that
// holds an element tree (captured element and the element that holds the mouse while a button is down).

namespace Renvaren.UIElements
{
	/// <summary>
	/// Mouse state of a <see cref="UIElementHost"/>: the element that has the capture and the one the button went down on.
	/// An element that is in no host gets a detached container.
	/// </summary>
	public class UIElementContainer
	{
		#region Fields

		internal readonly UIElementHost m_host;
		internal UIElement m_captured;
		internal UIElement m_mouseTarget;

		#endregion

		#region Constructors

		internal UIElementContainer(UIElementHost host)
		{
			m_host = host;
		}

		#endregion

		#region Properties

		/// <summary>Gets the element that holds the mouse while a button is down: the captured one, else the pressed one; null once the button is up.</summary>
		public UIElement MouseTarget
		{
			get
			{
				return m_captured ?? m_mouseTarget;
			}
		}

		#endregion

		#region Methods

		/// <summary>Gives the capture to the element.</summary>
		internal void SetCapture(UIElement element)
		{
			m_captured = element;
			m_mouseTarget = element;
		}

		/// <summary>Takes the capture from the element if it has it; a null element releases any capture.</summary>
		internal void ReleaseCapture(UIElement element)
		{
			if (element == null || m_captured == element)
			{
				m_captured = null;
			}
		}

		#endregion
	}
}
