using System.Drawing;
namespace Renvaren.UICharts
{
	/// <summary>
	/// Method that will receive a <see cref="UIChartPaintEventArgs"/> object when the series are drawing.
	/// </summary>
	public delegate bool UIChartPaintEventArgsHandler(object sender, UIChartPaintEventArgs e, Rectangle r, int pointShift, int pointWidth);
}
