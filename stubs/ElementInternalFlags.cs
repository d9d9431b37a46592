// Stand-in for the Renvaren.UIElements framework (not available here): state flags of a UIElement.

using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// State flags of a <see cref="UIElement"/>. <see cref="UIElement.DefaultFlags"/> gives the initial ones.
	/// </summary>
	[Flags]
	public enum ElementInternalFlags
	{
		/// <summary>The element is shown.</summary>
		Visible = 0x01,
		/// <summary>The element can take the keyboard focus.</summary>
		Focusable = 0x02,
		/// <summary>The element takes mouse clicks (it is found by the host's hit test).</summary>
		ClickableTrue = 0x04,
		/// <summary>The element takes the mouse capture when a button goes down on it (it is found by the host's hit test).</summary>
		AllowCapture = 0x08,
		/// <summary>The element's layout is up to date.</summary>
		Valid = 0x10,
		/// <summary>The element's layout must be recalculated before it is painted.</summary>
		Recalculate = 0x20
	}
}
