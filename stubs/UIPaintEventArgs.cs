// Stand-in for the Renvaren.UIElements framework (not available here): paint arguments of a UIElement,
// a PaintEventArgs that also carries a UIClip which painting code may change and restore.

using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Arguments of <see cref="UIElement.OnPaint"/>: the graphics and the current clip.
	/// </summary>
	public class UIPaintEventArgs : PaintEventArgs
	{
		#region Fields

		private UIClip m_clip;
		private Region m_ownRegion;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes paint arguments for the graphics and clip; the graphics is clipped to it.
		/// </summary>
		/// <param name="graphics">The graphics to paint on.</param>
		/// <param name="clip">The area to paint.</param>
		public UIPaintEventArgs(Graphics graphics, UIClip clip) : base(graphics, clip.Rectangle)
		{
			SetClip(clip);
		}

		/// <summary>
		/// Initializes paint arguments for the graphics and clip rectangle; the graphics is clipped to it. The region of the clip
		/// belongs to these arguments and is released by Dispose (the graphics is not).
		/// </summary>
		/// <param name="graphics">The graphics to paint on.</param>
		/// <param name="clipRect">The area to paint.</param>
		public UIPaintEventArgs(Graphics graphics, Rectangle clipRect) : base(graphics, clipRect)
		{
			UIClip clip = new UIClip(clipRect);
			m_ownRegion = clip.Region;
			SetClip(clip);
		}

		#endregion

		#region Properties

		/// <summary>Gets the current clip.</summary>
		public UIClip Clip
		{
			get
			{
				return m_clip;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the current clip and clips the graphics to it (to its region when it has one, else to its rectangle;
		/// <see cref="UIClip.Empty"/> removes the clip).
		/// </summary>
		/// <param name="clip">The new clip.</param>
		public void SetClip(UIClip clip)
		{
			m_clip = clip;
			Graphics g = Graphics;
			if (clip.Region != null)
			{
				g.Clip = clip.Region;
			}
			else if (clip.Rectangle.IsEmpty)
			{
				g.ResetClip();
			}
			else
			{
				g.SetClip(clip.Rectangle);
			}
		}

		/// <summary>
		/// Releases the clip region these arguments made; the graphics stays usable.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_ownRegion != null)
			{
				m_ownRegion.Dispose();
				m_ownRegion = null;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
