/*
 * Builds a chart titled by its Text, with a line series of visitors and a column series of orders
 * over seven points, shows its legend, and runs it in a form through an element host that fills
 * the form's client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UICharts;

namespace Renvaren.UICharts.Example
{
	///<summary>
	///Shows a chart with a title, a line and columns, and its legend.
	///</summary>
	internal static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			UIChart chart = new UIChart();
			chart.Text = "Visitors and orders";

			NumericSeries visitors = new NumericSeries(Color.Empty, "Visitors", new double[] { 12, 18, 15, 24, 30, 27, 35 });
			visitors.ViewType = ViewType.Line;
			NumericSeries orders = new NumericSeries(Color.Empty, "Orders", new double[] { 5, 9, 7, 12, 16, 13, 19 });
			orders.ViewType = ViewType.Column;
			chart.Series.Add(visitors);
			chart.Series.Add(orders);
			chart.Legend.Visible = true;

			UIElementHost host = new UIElementHost();
			host.Dock = DockStyle.Fill;
			host.Element = chart;

			Form form = new Form();
			form.Text = "Renvaren.UICharts";
			form.ClientSize = new Size(640, 400);
			form.Controls.Add(host);
			Application.Run(form);
		}
	}
}
