// Stand-in for the Renvaren.UIElements.Themes framework (not available here): the default fonts.

using System.Drawing;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// A set of fonts; <see cref="Default"/> is the one of the default theme.
	/// </summary>
	public class Fonts
	{
		#region Fields

		private static Fonts m_default;

		private readonly Font m_control;

		#endregion

		#region Constructors

		private Fonts(Font control)
		{
			m_control = control;
		}

		#endregion

		#region Properties

		/// <summary>Gets the fonts of the default theme.</summary>
		public static Fonts Default
		{
			get
			{
				if (m_default == null)
				{
					m_default = new Fonts(SystemFonts.DefaultFont);
				}
				return m_default;
			}
		}

		/// <summary>Gets the font of controls.</summary>
		public Font Control
		{
			get
			{
				return m_control;
			}
		}

		#endregion
	}
}
