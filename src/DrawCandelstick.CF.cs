using System.Drawing;
namespace Renvaren.UICharts
{
	/// <summary>
	/// Callback method that draws one candlestick.
	/// </summary>
	public delegate void DrawCandelstick(Graphics gx, int x, int yHigh, int yLow, int yOpen, int yClose, int barWidth);
}
