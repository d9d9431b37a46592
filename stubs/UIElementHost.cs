// Stand-in for the Renvaren.UIElements framework (not available here): the WinForms control that holds a
// tree of UIElements, paints it double-buffered and turns WinForms mouse events into UIMouseEventArgs.

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// A WinForms control that holds one root <see cref="UIElement"/>, sized to the client area. It paints the element
	/// and sends it the mouse events: to the element that has the capture, else to the element under the mouse
	/// (children first). A button down and up without a move and without <see cref="UIMouseEventArgs.ClickCanceled"/> is a click;
	/// a left-button drag is first offered as a touch gesture to the <see cref="ITouchGestures"/> element under the button down.
	/// </summary>
	public class UIElementHost : Control
	{
		#region Fields

		private readonly UIElementContainer m_container;
		private UIElement m_element;

		private bool m_buttonDown;
		private Point m_mouseDownLocation;
		private UIElement m_mouseDownElement;
		private bool m_moved;
		private bool m_clickCanceled;
		private bool m_touchCapture;
		private bool m_clickDecided;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an empty host.
		/// </summary>
		public UIElementHost()
		{
			m_container = new UIElementContainer(this);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the root element; it is sized to the client area.
		/// </summary>
		public UIElement Element
		{
			get
			{
				return m_element;
			}
			set
			{
				if (m_element == value)
				{
					return;
				}
				if (m_element != null)
				{
					m_element.m_container = null;
				}
				m_container.m_captured = null;
				m_container.m_mouseTarget = null;
				m_buttonDown = false;
				m_mouseDownElement = null;
				m_element = value;
				if (value != null)
				{
					value.m_container = m_container;
					value.Bounds = ClientRectangle;
				}
				Invalidate();
			}
		}

		/// <summary>Distance the mouse must move, with a button down, to begin a drag.</summary>
		private static int DragThreshold
		{
			get
			{
				return Constants.DPIScaleX(4);
			}
		}

		#endregion

		#region Layout and painting

		/// <summary>
		/// Keeps the root element sized to the client area.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_element != null)
			{
				m_element.Bounds = ClientRectangle;
			}
			Invalidate();
		}

		/// <summary>
		/// Paints the root element.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PaintElement(e.Graphics, e.ClipRectangle);
		}

		/// <summary>
		/// Paints the root element in the clip rectangle, at the top left corner of the graphics.
		/// </summary>
		private void PaintElement(Graphics g, Rectangle clipRectangle)
		{
			if (m_element == null || clipRectangle.Width <= 0 || clipRectangle.Height <= 0)
			{
				return;
			}
			GraphicsState state = g.Save();
			UIClip clip = new UIClip(clipRectangle);
			try
			{
				UIPaintEventArgs args = new UIPaintEventArgs(g, clip);
				m_element.DrawElement(args, Point.Empty);
			}
			finally
			{
				g.Restore(state);
				clip.Region.Dispose();
			}
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Sends a button down to the captured element or the element under the mouse.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_buttonDown = true;
			m_mouseDownLocation = e.Location;
			m_moved = false;
			m_clickCanceled = false;
			m_touchCapture = false;
			m_clickDecided = false;

			UIElement target = m_container.m_captured ?? HitTest(e.Location);
			m_mouseDownElement = target;
			if (target == null)
			{
				return;
			}
			UIMouseEventArgs args = CreateArgs(e, target);
			target.ProcessMouseDown(args);
			m_clickCanceled |= args.ClickCanceled;
			m_touchCapture = args.TouchCapture;
		}

		/// <summary>
		/// Starts a touch gesture when a left-button drag begins, then sends the move to the captured element or the element under the mouse.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_buttonDown && e.Button != MouseButtons.None && !m_moved)
			{
				int dx = e.X - m_mouseDownLocation.X;
				int dy = e.Y - m_mouseDownLocation.Y;
				if (Math.Abs(dx) > DragThreshold || Math.Abs(dy) > DragThreshold)
				{
					m_moved = true;
					if (e.Button == MouseButtons.Left && !m_touchCapture)
					{
						StartGesture(e, dx, dy);
					}
				}
			}

			UIElement target = m_container.m_captured ?? HitTest(e.Location);
			if (target == null)
			{
				return;
			}
			UIMouseEventArgs args = CreateArgs(e, target);
			target.OnMouseMove(args);
			m_clickCanceled |= args.ClickCanceled;
		}

		/// <summary>
		/// Sends a button up to the captured element or the element under the mouse, releases the capture, and sends a click
		/// to the same element when the button went down on it, the mouse did not move and the click was not canceled.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			bool wasDown = m_buttonDown;
			m_buttonDown = false;
			m_clickDecided = true;

			UIElement target = m_container.m_captured ?? HitTest(e.Location);
			if (target != null)
			{
				UIMouseEventArgs args = CreateArgs(e, target);
				target.OnMouseUp(args);
				m_clickCanceled |= args.ClickCanceled;
			}
			m_container.ReleaseCapture(null);
			m_container.m_mouseTarget = null;

			if (wasDown && target != null && target == m_mouseDownElement && !m_moved && !m_clickCanceled && target.IsEnabledVisible)
			{
				target.OnClick(CreateArgs(e, target));
			}
			m_mouseDownElement = null;
		}

		/// <summary>
		/// A click that follows a button up was already handled there; a click without a button up before it is sent to the element under the mouse.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (m_clickDecided)
			{
				m_clickDecided = false;
				return;
			}
			UIElement target = HitTest(e.Location);
			if (target != null)
			{
				m_mouseDownLocation = e.Location;
				m_clickCanceled = false;
				target.OnClick(CreateArgs(e, target));
			}
		}

		/// <summary>
		/// Offers the drag as a gesture (Right when mostly horizontal, Down when mostly vertical) to the nearest <see cref="ITouchGestures"/>
		/// element at or above the one the button went down on, unless another element has the capture.
		/// </summary>
		private void StartGesture(MouseEventArgs e, int dx, int dy)
		{
			for (UIElement element = m_mouseDownElement; element != null; element = element.Owner)
			{
				ITouchGestures gestures = element as ITouchGestures;
				if (gestures != null)
				{
					if (m_container.m_captured != null && m_container.m_captured != element)
					{
						// another element took the capture to handle the drag itself
						return;
					}
					GestureDirection direction = Math.Abs(dx) >= Math.Abs(dy) ? GestureDirection.Right : GestureDirection.Down;
					UIMouseEventArgs args = CreateArgs(e, element);
					if (gestures.IsTouchGestureEnabled(args, direction))
					{
						gestures.OnMouseGestureStarted(args, direction);
					}
					m_clickCanceled |= args.ClickCanceled;
					return;
				}
			}
		}

		/// <summary>Makes the arguments of a mouse event for the element.</summary>
		private UIMouseEventArgs CreateArgs(MouseEventArgs e, UIElement target)
		{
			UIMouseEventArgs args = new UIMouseEventArgs(e.Button, e.Location, m_mouseDownLocation);
			args.ClickCanceled = m_clickCanceled;
			args.Set(target, false);
			return args;
		}

		/// <summary>
		/// Returns the deepest element under the point (host coordinates): the root when it is visible and enabled,
		/// then the children that <see cref="UIElement.IsHitTestVisible"/> allows, the last painted first.
		/// </summary>
		private UIElement HitTest(Point point)
		{
			UIElement root = m_element;
			if (root == null || !root.Visible || !root.Enabled || !root.Bounds.Contains(point))
			{
				return null;
			}
			return HitTestChildren(root, point, root.Bounds.Location);
		}

		/// <summary>The deepest child of the element under the point, or the element itself.</summary>
		private static UIElement HitTestChildren(UIElement element, Point point, Point origin)
		{
			for (int i = element.m_children.Count - 1; i >= 0; i--)
			{
				UIElement child = element.m_children[i];
				if (!child.IsHitTestVisible)
				{
					continue;
				}
				Rectangle bounds = child.Bounds;
				bounds.Offset(origin);
				if (bounds.Contains(point))
				{
					return HitTestChildren(child, point, bounds.Location);
				}
			}
			return element;
		}

		#endregion
	}
}
