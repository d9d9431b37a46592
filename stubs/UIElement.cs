// Stand-in for the Renvaren.UIElements framework (not available here): the base of the visual elements.
// An element has a parent and children, bounds relative to its parent, appearance, layout state, and it is
// painted and gets mouse events through the UIElementHost that holds the root of its tree.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Base of the visual elements. <see cref="Bounds"/> is relative to the parent's rectangle; the root's is the host's client area.
	/// </summary>
	public class UIElement : IDisposable
	{
		#region Fields

		/// <summary>Inner spacing; <see cref="ContentRectangle"/> is the element less this.</summary>
		internal Thickness m_padding;
		/// <summary>Base appearance, filled by <see cref="SetDefaultAppearance"/> when the element is created.</summary>
		internal UIElementAppearance m_baseAppearance;
		/// <summary>State flags.</summary>
		internal ElementInternalFlags m_flags;
		/// <summary>Style of the element.</summary>
		internal UIStyle m_style;
		/// <summary>Mouse state of the host; set on the root element by <see cref="UIElementHost"/>.</summary>
		internal UIElementContainer m_container;
		/// <summary>Children, in painting order (hit-tested in the reverse order).</summary>
		internal readonly List<UIElement> m_children = new List<UIElement>();

		private UIElement m_parent;
		private UIElement m_templateOwner;
		private Rectangle m_bounds;
		private Thickness m_margin;
		private HAlignment m_horizontalAlignment;
		private VAlignment m_verticalAlignment;
		private bool m_enabled = true;
		private bool m_suspendedRedraw;
		private int m_layoutSuspendCount;
		private bool m_disposed;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an element: its flags from <see cref="DefaultFlags"/>, its appearance from <see cref="SetDefaultAppearance"/>
		/// and its size from <see cref="DefaultSize"/>.
		/// </summary>
		public UIElement()
		{
			m_style = new UIStyle();
			m_baseAppearance = m_style.UIBaseAppearance;
			m_flags = ElementInternalFlags.Visible | DefaultFlags();
			if ((m_flags & ElementInternalFlags.Valid) == 0)
			{
				m_flags |= ElementInternalFlags.Recalculate;
			}
			SetDefaultAppearance(m_baseAppearance, m_style);
			m_bounds = new Rectangle(Point.Empty, DefaultSize);
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Releases the element: it leaves its parent and gives up the mouse capture.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the element.
		/// </summary>
		/// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && !m_disposed)
			{
				m_disposed = true;
				UIElementContainer container = ElementContainer;
				container.ReleaseCapture(this);
				if (container.m_mouseTarget == this)
				{
					container.m_mouseTarget = null;
				}
				Parent = null;
			}
		}

		#endregion

		#region Defaults

		/// <summary>
		/// Returns the flags the element starts with (<see cref="ElementInternalFlags.Visible"/> is always added).
		/// </summary>
		internal virtual ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.Visible;
		}

		/// <summary>
		/// Fills the base appearance when the element is created; <paramref name="appearance"/> is <paramref name="style"/>'s UIBaseAppearance.
		/// </summary>
		/// <param name="appearance">The element's base appearance.</param>
		/// <param name="style">The element's style.</param>
		internal virtual void SetDefaultAppearance(UIElementAppearance appearance, UIStyle style)
		{
			appearance.Set(Color.Transparent, Color.Transparent, style.DefaultColors.WindowText);
		}

		/// <summary>
		/// Gets the size the element is created with.
		/// </summary>
		protected internal virtual Size DefaultSize
		{
			get
			{
				return Size.Empty;
			}
		}

		#endregion

		#region Tree

		/// <summary>
		/// Gets or sets the parent element; setting it moves the element into the parent's children.
		/// </summary>
		public UIElement Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				if (m_parent == value)
				{
					return;
				}
				UIElement oldParent = m_parent;
				if (oldParent != null)
				{
					oldParent.m_children.Remove(this);
					oldParent.SetAutoSizeInvalid();
				}
				m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
					value.SetAutoSizeInvalid();
				}
				OnParentChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Called when <see cref="Parent"/> has changed.
		/// </summary>
		protected virtual void OnParentChanged(EventArgs e)
		{
			m_flags = (m_flags | ElementInternalFlags.Recalculate) & ~ElementInternalFlags.Valid;
			Invalidate();
		}

		/// <summary>
		/// Makes the element a part of <paramref name="owner"/> that the owner paints itself: it is not one of the owner's children,
		/// but its bounds are relative to the owner and it reaches the owner's host.
		/// </summary>
		/// <param name="owner">The owning element.</param>
		internal void RegisterAsTemplate(UIElement owner)
		{
			m_templateOwner = owner;
		}

		/// <summary>The parent, else the template owner.</summary>
		internal UIElement Owner
		{
			get
			{
				return m_parent ?? m_templateOwner;
			}
		}

		/// <summary>Position of the element's top left corner in the host's client area.</summary>
		internal Point HostOffset
		{
			get
			{
				Point p = Point.Empty;
				for (UIElement e = this; e != null; e = e.Owner)
				{
					p.Offset(e.m_bounds.X, e.m_bounds.Y);
				}
				return p;
			}
		}

		/// <summary>The root of the element's tree.</summary>
		private UIElement Root
		{
			get
			{
				UIElement e = this;
				while (e.Owner != null)
				{
					e = e.Owner;
				}
				return e;
			}
		}

		/// <summary>
		/// Gets the mouse state of the host that holds the element's tree (a detached one when there is no host).
		/// </summary>
		public UIElementContainer ElementContainer
		{
			get
			{
				return Root.m_container ?? new UIElementContainer(null);
			}
		}

		#endregion

		#region State

		/// <summary>Gets or sets whether the element is shown.</summary>
		public bool Visible
		{
			get
			{
				return (m_flags & ElementInternalFlags.Visible) != 0;
			}
			set
			{
				if (Visible != value)
				{
					if (value)
					{
						m_flags |= ElementInternalFlags.Visible;
					}
					else
					{
						m_flags &= ~ElementInternalFlags.Visible;
					}
					if (Owner != null)
					{
						Owner.SetAutoSizeInvalid();
					}
					InvalidateHost(Rectangle.Empty);
				}
			}
		}

		/// <summary>Gets or sets whether the element takes input.</summary>
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				if (m_enabled != value)
				{
					m_enabled = value;
					Invalidate();
				}
			}
		}

		/// <summary>Gets whether the element and all its ancestors are visible and enabled.</summary>
		public bool IsEnabledVisible
		{
			get
			{
				for (UIElement e = this; e != null; e = e.Owner)
				{
					if (!e.Visible || !e.m_enabled)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Gets whether the host's hit test can find the element: it is enabled and visible and takes clicks or the capture
		/// (<see cref="ElementInternalFlags.ClickableTrue"/> or <see cref="ElementInternalFlags.AllowCapture"/>).
		/// </summary>
		public bool IsHitTestVisible
		{
			get
			{
				return (m_flags & (ElementInternalFlags.ClickableTrue | ElementInternalFlags.AllowCapture)) != 0 && IsEnabledVisible;
			}
		}

		/// <summary>
		/// Adds state flags.
		/// </summary>
		/// <param name="flags">The flags; <see cref="ElementInternalFlags.Recalculate"/> makes the layout run again before the next paint.</param>
		internal void SetFlags(ElementInternalFlags flags)
		{
			m_flags |= flags;
			if ((flags & ElementInternalFlags.Recalculate) != 0)
			{
				m_flags &= ~ElementInternalFlags.Valid;
			}
		}

		#endregion

		#region Bounds

		/// <summary>
		/// Gets or sets the element's rectangle, relative to the parent's rectangle. A change of size calls <see cref="OnResize"/>.
		/// </summary>
		public Rectangle Bounds
		{
			get
			{
				return m_bounds;
			}
			set
			{
				if (m_bounds == value)
				{
					return;
				}
				Rectangle old = m_bounds;
				InvalidateHost(Rectangle.Empty);
				m_bounds = value;
				if (old.Size != value.Size)
				{
					OnResize(value.Size);
				}
				InvalidateHost(Rectangle.Empty);
			}
		}

		/// <summary>Gets the width.</summary>
		public int Width
		{
			get
			{
				return m_bounds.Width;
			}
		}

		/// <summary>Gets the height.</summary>
		public int Height
		{
			get
			{
				return m_bounds.Height;
			}
		}

		/// <summary>Gets or sets the outer spacing to the parent.</summary>
		public Thickness Margin
		{
			get
			{
				return m_margin;
			}
			set
			{
				if (m_margin != value)
				{
					m_margin = value;
					SetAutoSizeInvalid();
				}
			}
		}

		/// <summary>Gets or sets the horizontal alignment in the parent.</summary>
		public HAlignment HorizontalAlignment
		{
			get
			{
				return m_horizontalAlignment;
			}
			set
			{
				if (m_horizontalAlignment != value)
				{
					m_horizontalAlignment = value;
					SetAutoSizeInvalid();
				}
			}
		}

		/// <summary>Gets or sets the vertical alignment in the parent.</summary>
		public VAlignment VerticalAlignment
		{
			get
			{
				return m_verticalAlignment;
			}
			set
			{
				if (m_verticalAlignment != value)
				{
					m_verticalAlignment = value;
					SetAutoSizeInvalid();
				}
			}
		}

		/// <summary>
		/// Gets the element's rectangle less its padding, in the element's coordinates.
		/// </summary>
		public Rectangle ContentRectangle
		{
			get
			{
				return m_padding.ToRectangle(new Rectangle(Point.Empty, m_bounds.Size));
			}
		}

		/// <summary>
		/// Called when the size of <see cref="Bounds"/> has changed: the layout runs again before the next paint.
		/// </summary>
		/// <param name="newSize">The new size.</param>
		protected virtual void OnResize(Size newSize)
		{
			SetFlags(ElementInternalFlags.Recalculate);
		}

		/// <summary>
		/// Scales the element by the factor: the parts of the bounds named by <paramref name="specified"/>, the margin and the padding.
		/// </summary>
		/// <param name="factor">Horizontal and vertical factor.</param>
		/// <param name="specified">The parts of the bounds to scale.</param>
		protected virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified == BoundsSpecified.None)
			{
				return;
			}
			Rectangle b = m_bounds;
			if ((specified & BoundsSpecified.X) != 0)
			{
				b.X = (int)Math.Round(b.X * factor.Width);
			}
			if ((specified & BoundsSpecified.Y) != 0)
			{
				b.Y = (int)Math.Round(b.Y * factor.Height);
			}
			if ((specified & BoundsSpecified.Width) != 0)
			{
				b.Width = (int)Math.Round(b.Width * factor.Width);
			}
			if ((specified & BoundsSpecified.Height) != 0)
			{
				b.Height = (int)Math.Round(b.Height * factor.Height);
			}
			m_margin = m_margin.Scale(factor);
			m_padding = m_padding.Scale(factor);
			Bounds = b;
			SetAutoSizeInvalid();
		}

		/// <summary>
		/// Scales the element and all its bounds by the factor.
		/// </summary>
		/// <param name="factor">Horizontal and vertical factor.</param>
		internal void Scale(SizeF factor)
		{
			ScaleElement(factor, BoundsSpecified.All);
		}

		#endregion

		#region Layout

		/// <summary>Gets whether the layout of the element or of an ancestor is suspended.</summary>
		public bool IsLayoutSuspended
		{
			get
			{
				for (UIElement e = this; e != null; e = e.Owner)
				{
					if (e.m_layoutSuspendCount > 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Suspends the layout until the matching <see cref="ResumeLayout"/>.
		/// </summary>
		public void SuspendLayout()
		{
			m_layoutSuspendCount++;
		}

		/// <summary>
		/// Ends a <see cref="SuspendLayout"/>; the last one calls <see cref="OnLayoutResumed"/>.
		/// </summary>
		public void ResumeLayout()
		{
			if (m_layoutSuspendCount > 0 && --m_layoutSuspendCount == 0 && !IsLayoutSuspended)
			{
				OnLayoutResumed();
			}
		}

		/// <summary>
		/// Called when the layout is no longer suspended: the layout runs.
		/// </summary>
		protected internal virtual void OnLayoutResumed()
		{
			UpdateLayout();
		}

		/// <summary>
		/// Runs the layout now (<see cref="OnLayoutUpdated"/>) and repaints; while the layout is suspended it only marks it to run later.
		/// </summary>
		public void UpdateLayout()
		{
			if (IsLayoutSuspended)
			{
				SetFlags(ElementInternalFlags.Recalculate);
				return;
			}
			PerformLayout();
			Invalidate();
		}

		/// <summary>
		/// Marks the layout of the element and its children to be recalculated, and runs the element's layout.
		/// </summary>
		public void RecalculateLayout()
		{
			MarkRecalculate(this);
			UpdateLayout();
		}

		/// <summary>
		/// Marks the element's size and position to be recalculated (together with its parent's layout) before the next paint, and repaints.
		/// </summary>
		public void SetAutoSizeInvalid()
		{
			SetFlags(ElementInternalFlags.Recalculate);
			if (Owner != null)
			{
				Owner.SetFlags(ElementInternalFlags.Recalculate);
			}
			Invalidate();
		}

		/// <summary>
		/// Called when the layout runs: after <see cref="UpdateLayout"/>, and before a paint when the layout was marked to be recalculated
		/// (children first, so a parent sees its children's sizes).
		/// </summary>
		protected internal virtual void OnLayoutUpdated()
		{
		}

		/// <summary>Runs the pending layouts of the children, then the element's own.</summary>
		internal void EnsureLayout()
		{
			if (IsLayoutSuspended)
			{
				return;
			}
			foreach (UIElement child in m_children.ToArray())
			{
				child.EnsureLayout();
			}
			if ((m_flags & ElementInternalFlags.Recalculate) != 0)
			{
				PerformLayout();
			}
		}

		/// <summary>Runs the element's layout.</summary>
		private void PerformLayout()
		{
			m_flags = (m_flags & ~ElementInternalFlags.Recalculate) | ElementInternalFlags.Valid;
			OnLayoutUpdated();
		}

		/// <summary>Marks the element and its descendants to be recalculated.</summary>
		private static void MarkRecalculate(UIElement element)
		{
			element.SetFlags(ElementInternalFlags.Recalculate);
			foreach (UIElement child in element.m_children)
			{
				MarkRecalculate(child);
			}
		}

		#endregion

		#region Invalidation

		/// <summary>Gets or sets whether invalidating the element (or its children) repaints nothing.</summary>
		public bool SuspendedRedraw
		{
			get
			{
				return m_suspendedRedraw;
			}
			set
			{
				m_suspendedRedraw = value;
			}
		}

		/// <summary>
		/// Repaints the element.
		/// </summary>
		public void Invalidate()
		{
			InvalidateHost(Rectangle.Empty);
		}

		/// <summary>
		/// Repaints the element's content rectangle.
		/// </summary>
		public void InvalidateContent()
		{
			InvalidateContent(ContentRectangle);
		}

		/// <summary>
		/// Repaints a rectangle of the element.
		/// </summary>
		/// <param name="rect">The rectangle, in the element's coordinates.</param>
		public void InvalidateContent(Rectangle rect)
		{
			if (!rect.IsEmpty)
			{
				InvalidateHost(rect);
			}
		}

		/// <summary>Asks the host to repaint the rectangle (the whole element when empty), unless redraw is suspended.</summary>
		private void InvalidateHost(Rectangle rect)
		{
			for (UIElement e = this; e != null; e = e.Owner)
			{
				if (e.m_suspendedRedraw)
				{
					return;
				}
			}
			UIElementContainer container = Root.m_container;
			if (container == null || container.m_host == null)
			{
				return;
			}
			if (rect.IsEmpty)
			{
				container.m_host.Invalidate();
			}
			else
			{
				Point offset = HostOffset;
				rect.Offset(offset);
				container.m_host.Invalidate(rect);
			}
		}

		#endregion

		#region Font

		/// <summary>
		/// Called when the font of <paramref name="fontOwner"/> (this element or an ancestor) has changed; the children that inherit it are told,
		/// and the layout is recalculated.
		/// </summary>
		/// <param name="fontOwner">The element whose font changed.</param>
		/// <param name="font">The new font.</param>
		protected internal virtual void OnFontChanged(UIElement fontOwner, Font font)
		{
			foreach (UIElement child in m_children.ToArray())
			{
				child.OnFontChanged(fontOwner, font);
			}
			SetAutoSizeInvalid();
		}

		#endregion

		#region Painting

		/// <summary>
		/// Paints the element with its own size; its rectangle is <see cref="Bounds"/> placed relative to <paramref name="location"/>.
		/// </summary>
		/// <param name="e">Paint arguments.</param>
		/// <param name="location">Position of the parent's rectangle.</param>
		public void DrawElement(UIPaintEventArgs e, Point location)
		{
			DrawElement(e, location, m_bounds.Size);
		}

		/// <summary>
		/// Paints the element with the given size: runs pending layouts, clips to the element's rectangle (<see cref="Bounds"/>' location
		/// relative to <paramref name="location"/>), paints the background and border of the appearance, then calls <see cref="OnPaint"/>.
		/// </summary>
		/// <param name="e">Paint arguments.</param>
		/// <param name="location">Position of the parent's rectangle.</param>
		/// <param name="size">Size to paint.</param>
		public void DrawElement(UIPaintEventArgs e, Point location, Size size)
		{
			if (!Visible || m_disposed)
			{
				return;
			}
			EnsureLayout();

			Rectangle rect = new Rectangle(location.X + m_bounds.X, location.Y + m_bounds.Y, size.Width, size.Height);
			UIClip oldClip = e.Clip;
			Rectangle clipRect = oldClip.Rectangle;
			if (oldClip.Region == null && clipRect.IsEmpty)
			{
				clipRect = rect;
			}
			clipRect.Intersect(rect);
			if (clipRect.Width <= 0 || clipRect.Height <= 0)
			{
				return;
			}

			UIClip clip = new UIClip(clipRect);
			e.SetClip(clip);
			try
			{
				PaintAppearance(e, rect);
				OnPaint(e, rect);
			}
			finally
			{
				e.SetClip(oldClip);
				clip.Region.Dispose();
			}
		}

		/// <summary>
		/// Paints the element's content; the base paints the children.
		/// </summary>
		/// <param name="e">Paint arguments.</param>
		/// <param name="rect">The element's rectangle in the graphics.</param>
		protected virtual void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			foreach (UIElement child in m_children.ToArray())
			{
				child.DrawElement(e, rect.Location);
			}
		}

		/// <summary>Paints the background and border of the base appearance.</summary>
		private void PaintAppearance(UIPaintEventArgs e, Rectangle rect)
		{
			UIElementAppearance appearance = m_baseAppearance;
			if (appearance == null)
			{
				return;
			}
			object background = appearance.Background;
			if (background is Color)
			{
				Color color = (Color)background;
				if (color.A > 0)
				{
					using (SolidBrush brush = new SolidBrush(color))
					{
						e.Graphics.FillRectangle(brush, rect);
					}
				}
			}
			else if (background is UIBrushBase)
			{
				((UIBrushBase)background).Draw(e, rect);
			}
			if (appearance.Thickness > 0 && appearance.Border.A > 0)
			{
				using (UIBrush border = new UIBrush(Color.Transparent))
				{
					border.BorderColor = appearance.Border;
					border.BorderThickness = appearance.Thickness;
					border.DrawFrame(e, rect);
				}
			}
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Handles a button down sent to the element: the event is set to the element's coordinates, an element that allows the capture
		/// takes it (unless another one has it), and <see cref="OnMouseDown"/> is called.
		/// </summary>
		/// <param name="e">Mouse arguments.</param>
		public void ProcessMouseDown(UIMouseEventArgs e)
		{
			if (!IsEnabledVisible)
			{
				return;
			}
			if (e.m_element != this)
			{
				e.Set(this, false);
			}
			UIElementContainer container = ElementContainer;
			container.m_mouseTarget = this;
			if ((m_flags & ElementInternalFlags.AllowCapture) != 0 && container.m_captured == null)
			{
				container.SetCapture(this);
			}
			OnMouseDown(e);
		}

		/// <summary>
		/// Returns whether the element handles the mouse event (it can be hit).
		/// </summary>
		internal bool DoMouseHandle(UIMouseEventArgs e)
		{
			return IsHitTestVisible;
		}

		/// <summary>Called when a button goes down on the element.</summary>
		protected virtual void OnMouseDown(UIMouseEventArgs e)
		{
		}

		/// <summary>Called when the mouse moves over the element, or anywhere while it has the capture.</summary>
		protected internal virtual void OnMouseMove(UIMouseEventArgs e)
		{
		}

		/// <summary>Called when a button goes up over the element, or anywhere while it has the capture.</summary>
		protected internal virtual void OnMouseUp(UIMouseEventArgs e)
		{
		}

		/// <summary>Called after a button went down and up on the element without moving and without <see cref="UIMouseEventArgs.ClickCanceled"/>.</summary>
		protected internal virtual void OnClick(UIMouseEventArgs e)
		{
		}

		#endregion
	}
}
