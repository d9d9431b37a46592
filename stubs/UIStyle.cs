// Stand-in for the Renvaren.UIElements.Themes framework (not available here): the style of an element,
// its base appearance and the default colours.

using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Style of an element: its base appearance, which <see cref="UIElement.SetDefaultAppearance"/> fills, and the default colours.
	/// </summary>
	public class UIStyle
	{
		#region Fields

		private readonly UIElementAppearance m_baseAppearance = new UIElementAppearance();
		private readonly DefaultColors m_defaultColors = DefaultColors.System;

		#endregion

		#region Properties

		/// <summary>Gets the base appearance of the element.</summary>
		public UIElementAppearance UIBaseAppearance
		{
			get
			{
				return m_baseAppearance;
			}
		}

		/// <summary>Gets the default colours.</summary>
		public DefaultColors DefaultColors
		{
			get
			{
				return m_defaultColors;
			}
		}

		#endregion
	}

	/// <summary>
	/// Default colours of a theme, like the system colours of a light Windows theme.
	/// </summary>
	public class DefaultColors
	{
		#region Fields

		/// <summary>The light colours: white windows with black text.</summary>
		internal static readonly DefaultColors System = new DefaultColors(Color.White, Color.Black);

		private readonly Color m_window;
		private readonly Color m_windowText;

		#endregion

		#region Constructors

		private DefaultColors(Color window, Color windowText)
		{
			m_window = window;
			m_windowText = windowText;
		}

		#endregion

		#region Properties

		/// <summary>Gets the background colour of a window.</summary>
		public Color Window
		{
			get
			{
				return m_window;
			}
		}

		/// <summary>Gets the text colour of a window.</summary>
		public Color WindowText
		{
			get
			{
				return m_windowText;
			}
		}

		#endregion
	}
}
