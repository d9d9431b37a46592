// Stand-in for the Renvaren.UIElements framework (not available here): the base of scroll bars. A bar with a
// thumb sized to the page (LargeChange); dragging the thumb or clicking the track raises ScrollPositionChanged.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// How a scroll position changed.
	/// </summary>
	public enum ScrollType
	{
		/// <summary>The position is given as a percentage of the range.</summary>
		Percentage,
		/// <summary>A scroll operation ended.</summary>
		EndScroll,
		/// <summary>The thumb is being dragged.</summary>
		ThumbTrack,
		/// <summary>The track was clicked before the thumb: the position moved back by a page.</summary>
		LargeDecrement,
		/// <summary>The track was clicked after the thumb: the position moved on by a page.</summary>
		LargeIncrement
	}

	/// <summary>
	/// Arguments of <see cref="UIBaseScroller.ScrollPositionChanged"/>.
	/// </summary>
	public class UIScrollPositionChangedEvent : EventArgs
	{
		#region Fields

		private readonly ScrollType m_scrollType;
		private readonly int m_currentPosition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the arguments.
		/// </summary>
		/// <param name="scrollType">How the position changed.</param>
		/// <param name="currentPosition">The new position.</param>
		public UIScrollPositionChangedEvent(ScrollType scrollType, int currentPosition)
		{
			m_scrollType = scrollType;
			m_currentPosition = currentPosition;
		}

		#endregion

		#region Properties

		/// <summary>Gets how the position changed.</summary>
		public ScrollType ScrollType
		{
			get
			{
				return m_scrollType;
			}
		}

		/// <summary>Gets the new position.</summary>
		public int CurrentPosition
		{
			get
			{
				return m_currentPosition;
			}
		}

		#endregion
	}

	/// <summary>
	/// Handles <see cref="UIBaseScroller.ScrollPositionChanged"/>.
	/// </summary>
	public delegate void UIScrollPositionChangedEventHandler(object sender, UIScrollPositionChangedEvent e);

	/// <summary>
	/// Base of scroll bars: a range, a position and the thickness of the bar. It is horizontal when it is wider than high;
	/// the position grows to the right, or downwards.
	/// </summary>
	public class UIBaseScroller : UIElement
	{
		#region Fields

		/// <summary>Upper end of the range.</summary>
		internal int m_maximum;

		private int m_minimum;
		private int m_position;
		private int m_scrollSize = Constants.DPIScaleX(16);
		private int m_largeChange = 10;
		private bool m_dragging;
		private int m_dragOffset;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the user changes the scroll position.
		/// </summary>
		public event UIScrollPositionChangedEventHandler ScrollPositionChanged;

		#endregion

		#region Properties

		/// <summary>Gets the upper end of the range.</summary>
		public int Maximum
		{
			get
			{
				return m_maximum;
			}
		}

		/// <summary>Gets or sets the page: the step of a click on the track, and the part of the range the thumb stands for.</summary>
		public virtual int LargeChange
		{
			get
			{
				return m_largeChange;
			}
			set
			{
				m_largeChange = Math.Max(1, value);
				Invalidate();
			}
		}

		/// <summary>Gets the thickness of the bar (the height of a horizontal one).</summary>
		public int ScrollSize
		{
			get
			{
				return m_scrollSize;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The track has the background colour, the thumb the fore colour.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance appearance, Themes.UIStyle style)
		{
			appearance.Set(SystemColors.ScrollBar, Color.Transparent, SystemColors.ControlDark);
		}

		/// <summary>
		/// The scroller takes clicks and the capture.
		/// </summary>
		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.Visible | ElementInternalFlags.ClickableTrue | ElementInternalFlags.AllowCapture;
		}

		/// <summary>
		/// Sets the position, kept within the range.
		/// </summary>
		/// <param name="pos">The position.</param>
		public void SetScrollPos(int pos)
		{
			int position = Math.Max(m_minimum, Math.Min(m_maximum, pos));
			if (position != m_position)
			{
				m_position = position;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets the range and the position.
		/// </summary>
		/// <param name="pos">The position.</param>
		/// <param name="min">Lower end of the range.</param>
		/// <param name="max">Upper end of the range.</param>
		public void SetScrollPos(int pos, int min, int max)
		{
			m_minimum = min;
			m_maximum = Math.Max(min, max);
			m_position = Math.Max(m_minimum, Math.Min(m_maximum, pos));
			Invalidate();
		}

		/// <summary>Whether the bar is horizontal.</summary>
		private bool IsHorizontal
		{
			get
			{
				return Width >= Height;
			}
		}

		/// <summary>Gets the start and the length of the thumb along the bar.</summary>
		private void GetThumb(out int start, out int length)
		{
			int size = IsHorizontal ? Width : Height;
			int range = m_maximum - m_minimum;
			if (range <= 0)
			{
				start = 0;
				length = size;
				return;
			}
			length = Math.Min(size, Math.Max(m_scrollSize, (int)((long)size * LargeChange / (range + LargeChange))));
			start = (int)((long)(size - length) * (m_position - m_minimum) / range);
		}

		/// <summary>Moves to the position, kept within the range, and raises <see cref="ScrollPositionChanged"/> if it changed.</summary>
		private void ScrollTo(int pos, ScrollType type)
		{
			pos = Math.Max(m_minimum, Math.Min(m_maximum, pos));
			if (pos != m_position)
			{
				m_position = pos;
				Invalidate();
				OnScrollPositionChanged(new UIScrollPositionChangedEvent(type, pos));
			}
		}

		/// <summary>
		/// Paints the thumb over the track.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			int start, length;
			GetThumb(out start, out length);
			Rectangle thumb = IsHorizontal ? new Rectangle(rect.X + start, rect.Y + 2, length, rect.Height - 4)
				: new Rectangle(rect.X + 2, rect.Y + start, rect.Width - 4, length);
			using (SolidBrush brush = new SolidBrush(m_baseAppearance.Fore))
			{
				e.Graphics.FillRectangle(brush, thumb);
			}
		}

		/// <summary>
		/// A left button down on the thumb starts dragging it; on the track it moves the position by a page towards the mouse.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			int start, length;
			GetThumb(out start, out length);
			int along = IsHorizontal ? e.Location.X : e.Location.Y;
			if (along < start)
			{
				ScrollTo(m_position - LargeChange, ScrollType.LargeDecrement);
			}
			else if (along >= start + length)
			{
				ScrollTo(m_position + LargeChange, ScrollType.LargeIncrement);
			}
			else
			{
				m_dragging = true;
				m_dragOffset = along - start;
			}
		}

		/// <summary>
		/// Moves the dragged thumb with the mouse.
		/// </summary>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (!m_dragging)
			{
				return;
			}
			int start, length;
			GetThumb(out start, out length);
			int free = (IsHorizontal ? Width : Height) - length;
			if (free > 0)
			{
				int along = (IsHorizontal ? e.Location.X : e.Location.Y) - m_dragOffset;
				ScrollTo(m_minimum + (int)Math.Round((double)along * (m_maximum - m_minimum) / free), ScrollType.ThumbTrack);
			}
		}

		/// <summary>
		/// Ends the scroll operation: raises <see cref="ScrollPositionChanged"/> with <see cref="ScrollType.EndScroll"/>.
		/// </summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			m_dragging = false;
			OnScrollPositionChanged(new UIScrollPositionChangedEvent(ScrollType.EndScroll, m_position));
		}

		/// <summary>
		/// Raises <see cref="ScrollPositionChanged"/>.
		/// </summary>
		/// <param name="e">The arguments.</param>
		protected virtual void OnScrollPositionChanged(UIScrollPositionChangedEvent e)
		{
			UIScrollPositionChangedEventHandler handler = ScrollPositionChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Scales the bounds and the thickness of the bar.
		/// </summary>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			if (specified != BoundsSpecified.None)
			{
				m_scrollSize = Math.Max(1, (int)Math.Round(m_scrollSize * factor.Height));
			}
		}

		#endregion
	}
}
