/*
 * Parameterless delegates that supply a font or a solid brush when called.
 */
using System.Drawing;
namespace Renvaren.UICharts
{
	internal delegate Font GetFontDelegate();
	internal delegate SolidBrush GetForeBrushDelegate();
}
