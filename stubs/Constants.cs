// Stand-in for the Renvaren.UIElements framework (not available here): DPI scaling of pixel sizes.

using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Screen-dependent constants.
	/// </summary>
	public static class Constants
	{
		#region Fields

		private static int m_dpiX;

		#endregion

		#region Methods

		/// <summary>
		/// Scales a size given for 96 DPI to the horizontal DPI of the screen.
		/// </summary>
		/// <param name="value">Size in pixels at 96 DPI.</param>
		/// <returns>The size in pixels at the screen's DPI.</returns>
		public static int DPIScaleX(int value)
		{
			int dpi = ScreenDpiX;
			if (dpi == 96)
			{
				return value;
			}
			return (int)Math.Round(value * (double)dpi / 96.0);
		}

		/// <summary>
		/// Horizontal DPI of the screen, or 96 when there is no screen.
		/// </summary>
		private static int ScreenDpiX
		{
			get
			{
				if (m_dpiX == 0)
				{
					int dpi = 96;
					try
					{
						using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
						{
							if (g.DpiX > 0)
							{
								dpi = (int)Math.Round(g.DpiX);
							}
						}
					}
					catch (Exception)
					{
						dpi = 96;
					}
					m_dpiX = dpi;
				}
				return m_dpiX;
			}
		}

		#endregion
	}
}
