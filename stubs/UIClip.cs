// Stand-in for the Renvaren.UIElements framework (not available here): the clip area of a paint pass.

using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Clip area of a paint pass: a rectangle and, when made from a rectangle, a <see cref="System.Drawing.Region"/>
	/// that its creator disposes.
	/// </summary>
	public struct UIClip
	{
		#region Fields

		/// <summary>No clip: an empty rectangle and no region.</summary>
		public static readonly UIClip Empty = new UIClip();

		private Rectangle m_rectangle;
		private Region m_region;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a clip to the rectangle; it owns a new region of that rectangle.
		/// </summary>
		/// <param name="rectangle">The clip rectangle.</param>
		public UIClip(Rectangle rectangle)
		{
			m_rectangle = rectangle;
			m_region = new Region(rectangle);
		}

		#endregion

		#region Properties

		/// <summary>Gets the clip rectangle.</summary>
		public Rectangle Rectangle
		{
			get
			{
				return m_rectangle;
			}
		}

		/// <summary>Gets the clip region; null for <see cref="Empty"/>.</summary>
		public Region Region
		{
			get
			{
				return m_region;
			}
		}

		#endregion
	}
}
