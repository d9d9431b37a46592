// Stand-in for the Renvaren.UIElements framework (not available here): mouse event arguments of a UIElement,
// with the positions in the coordinates of the element that gets the event.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Arguments of the mouse events of a <see cref="UIElement"/>. The host (<see cref="UIElementHost"/>) makes them; the positions are in the
	/// coordinates of the element the event is sent to (see <see cref="Set"/>), except <see cref="FormLocation"/>, which is in the host's.
	/// </summary>
	public class UIMouseEventArgs : EventArgs
	{
		#region Fields

		internal UIElement m_element;

		private readonly MouseButtons m_button;
		private readonly Point m_formLocation;
		private readonly Point m_formMouseDownLocation;
		private Point m_location;
		private Point m_mouseDownLocation;
		private bool m_clickCanceled;
		private bool m_touchCapture;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes mouse arguments with positions in host coordinates; until <see cref="Set"/> targets an element they are also the element positions.
		/// </summary>
		/// <param name="button">The pressed buttons.</param>
		/// <param name="formLocation">Position of the mouse in the host.</param>
		/// <param name="formMouseDownLocation">Position in the host where the button went down.</param>
		public UIMouseEventArgs(MouseButtons button, Point formLocation, Point formMouseDownLocation)
		{
			m_button = button;
			m_formLocation = formLocation;
			m_formMouseDownLocation = formMouseDownLocation;
			m_location = formLocation;
			m_mouseDownLocation = formMouseDownLocation;
		}

		#endregion

		#region Properties

		/// <summary>Gets the position of the mouse in the element's coordinates.</summary>
		public Point Location
		{
			get
			{
				return m_location;
			}
		}

		/// <summary>Gets the position of the mouse in the element's coordinates (those of its content and of <see cref="UIElement.ContentRectangle"/>).</summary>
		public Point ContentLocation
		{
			get
			{
				return m_location;
			}
		}

		/// <summary>Gets where the button went down, in the element's coordinates.</summary>
		public Point MouseDownLocation
		{
			get
			{
				return m_mouseDownLocation;
			}
		}

		/// <summary>Gets the position of the mouse in the host control.</summary>
		public Point FormLocation
		{
			get
			{
				return m_formLocation;
			}
		}

		/// <summary>Gets the pressed buttons.</summary>
		public MouseButtons Button
		{
			get
			{
				return m_button;
			}
		}

		/// <summary>Gets or sets whether the current press must not end in a click. The host keeps it from the button down to the button up.</summary>
		public bool ClickCanceled
		{
			get
			{
				return m_clickCanceled;
			}
			set
			{
				m_clickCanceled = value;
			}
		}

		/// <summary>Gets or sets whether the element that took the capture handles the drag itself, so that the host starts no touch gesture.</summary>
		public bool TouchCapture
		{
			get
			{
				return m_touchCapture;
			}
			set
			{
				m_touchCapture = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sends the event to another element: the positions become that element's coordinates, and when <paramref name="capture"/>
		/// is true the element takes the mouse capture, so the host sends it the following moves and the button up.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="capture">Whether the element takes the capture.</param>
		public void Set(UIElement element, bool capture)
		{
			m_element = element;
			Point offset = element != null ? element.HostOffset : Point.Empty;
			m_location = new Point(m_formLocation.X - offset.X, m_formLocation.Y - offset.Y);
			m_mouseDownLocation = new Point(m_formMouseDownLocation.X - offset.X, m_formMouseDownLocation.Y - offset.Y);
			if (capture && element != null)
			{
				element.ElementContainer.SetCapture(element);
			}
		}

		#endregion
	}

	/// <summary>
	/// Handles a mouse event of a <see cref="UIElement"/>.
	/// </summary>
	public delegate void UIMouseEventHandler(object sender, UIMouseEventArgs e);
}
