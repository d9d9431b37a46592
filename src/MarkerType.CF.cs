namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies the type of point marker.
	/// </summary>
	public enum MarkerType : int
	{
		/// <summary>
		/// Cross marker type (<code>+</code>).
		/// </summary>
		Cross = 0,
		/// <summary>
		/// Plus marker type (<code>*</code>).
		/// </summary>
		Plus,
		/// <summary>
		/// 	Square marker type (<code>&#9633;</code>).
		/// </summary>
		Square,
		/// <summary>
		/// Diamond marker type (<code>&#9671;</code>).
		/// </summary>
		Diamond,
		/// <summary>
		/// Triangle marker type (<code>&Delta;</code>).
		/// </summary>
		Triangle,
		/// <summary>
		/// Inverted triangle marker type (<code>&nabla;</code>).
		/// </summary>
		InvertedTriangle,
		/// <summary>
		/// Circle marker type.
		/// </summary>
		Circle,
	}
}
