// Stand-in for the Renvaren.UIElements framework (not available here): the base of scroll bars. Here it only
// stores its range and position; the scrolling issue completes it (painting, mouse handling, events).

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
		EndScroll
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
	/// Base of scroll bars: a range, a position and the thickness of the bar.
	/// </summary>
	public class UIBaseScroller : UIElement
	{
		#region Fields

		/// <summary>Upper end of the range.</summary>
		internal int m_maximum;

		private int m_minimum;
		private int m_position;
		private int m_scrollSize = Constants.DPIScaleX(16);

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
