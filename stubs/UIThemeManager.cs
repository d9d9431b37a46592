// Stand-in for the Renvaren.UIElements.Themes framework (not available here): the current theme. Only the
// plain default theme exists here; it keeps the defaults that objects set themselves.

using Renvaren.UIElements;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Gives the current theme.
	/// </summary>
	public static class UIThemeManager
	{
		#region Fields

		private static readonly UITheme m_default = new UITheme();

		#endregion

		#region Properties

		/// <summary>Gets the current theme: the default theme.</summary>
		public static UITheme CurrentTheme
		{
			get
			{
				return m_default;
			}
		}

		#endregion
	}

	/// <summary>
	/// A theme. The default theme has no settings of its own: every object keeps the defaults it set itself.
	/// </summary>
	public class UITheme
	{
		#region Methods

		/// <summary>
		/// Applies the theme's style to the object. The default theme changes nothing.
		/// </summary>
		/// <param name="themeable">The object to style.</param>
		public void ApplyStyle(IThemeable themeable)
		{
		}

		#endregion
	}
}
