// Stand-in for the Renvaren.UIElements framework (not available here): alignments of elements and text.

namespace Renvaren.UIElements
{
	/// <summary>
	/// Horizontal alignment of an element in its parent.
	/// </summary>
	public enum HAlignment
	{
		/// <summary>Fills the width of the parent.</summary>
		Stretch,
		/// <summary>At the left side.</summary>
		Left,
		/// <summary>In the middle.</summary>
		Center,
		/// <summary>At the right side.</summary>
		Right
	}

	/// <summary>
	/// Vertical alignment of an element in its parent.
	/// </summary>
	public enum VAlignment
	{
		/// <summary>Fills the height of the parent.</summary>
		Stretch,
		/// <summary>At the top.</summary>
		Top,
		/// <summary>In the middle.</summary>
		Center,
		/// <summary>At the bottom.</summary>
		Bottom
	}

	/// <summary>
	/// Place of a text in a rectangle. The order matters: the top row first, then the middle and the bottom one.
	/// </summary>
	public enum Alignment
	{
		/// <summary>Top left.</summary>
		TopLeft,
		/// <summary>Top, centred horizontally.</summary>
		TopMiddle,
		/// <summary>Top right.</summary>
		TopRight,
		/// <summary>Centred vertically, at the left.</summary>
		MiddleLeft,
		/// <summary>Centred both ways.</summary>
		MiddleCenter,
		/// <summary>Centred vertically, at the right.</summary>
		MiddleRight,
		/// <summary>Bottom left.</summary>
		BottomLeft,
		/// <summary>Bottom, centred horizontally.</summary>
		BottomMiddle,
		/// <summary>Bottom right.</summary>
		BottomRight
	}
}
