// Stand-in for the Renvaren.UIElements framework (not available here): touch gestures (a left-button drag)
// that UIElementHost offers to an element before it delivers the drag as mouse moves.

using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Direction of a touch gesture.
	/// </summary>
	[Flags]
	public enum GestureDirection
	{
		/// <summary>No direction.</summary>
		None = 0,
		/// <summary>A mostly horizontal drag.</summary>
		Right = 1,
		/// <summary>A mostly vertical drag.</summary>
		Down = 2
	}

	/// <summary>
	/// Implemented by an element that takes over a drag (a touch gesture) when it begins.
	/// </summary>
	public interface ITouchGestures
	{
		/// <summary>
		/// Occurs when the element has taken over a gesture.
		/// </summary>
		event UIMouseEventHandler MouseGestureStarted;

		/// <summary>
		/// Returns the area, in the element's coordinates, where a gesture in the given direction may begin.
		/// </summary>
		/// <param name="gesture">Direction of the gesture.</param>
		Rectangle TouchGestureArea(GestureDirection gesture);

		/// <summary>
		/// Returns whether the element takes a gesture in the given direction.
		/// </summary>
		/// <param name="e">The mouse event that begins the gesture.</param>
		/// <param name="gesture">Direction of the gesture.</param>
		bool IsTouchGestureEnabled(UIMouseEventArgs e, GestureDirection gesture);

		/// <summary>
		/// Called when a gesture the element takes begins.
		/// </summary>
		/// <param name="e">The mouse event that begins the gesture.</param>
		/// <param name="gesture">Direction of the gesture.</param>
		void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture);
	}
}
