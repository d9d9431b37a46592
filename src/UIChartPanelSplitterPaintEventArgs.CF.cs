using System.Drawing;
using System.Windows.Forms;
namespace Renvaren.UICharts
{
	/// <summary>
	/// Method that will handle the <see cref="Renvaren.UIElements.UIPanel.SplitterPaint">PaintSplitter</see>  event a UIPanel object that represent a splitter.
	/// </summary>
	public delegate bool UIChartPanelSplitterPaintEventArgsHandler(object sender, Renvaren.UIElements.UIPaintEventArgs e, Rectangle r, bool bSelected);
}
