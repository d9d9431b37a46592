using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Xunit;

// WinForms under Mono is not thread-safe: the tests create their controls one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renvaren.UICharts.Tests
{
	///<summary>
	///The host control of the tests: paints its element into a bitmap and takes the mouse as WinForms sends it.
	///</summary>
	internal class TestHost : UIElementHost
	{
		public TestHost(UIElement element, int width = 400, int height = 300)
		{
			// Size is set before the element, so it is laid out at the given size.
			Size = new Size(width, height);
			Element = element;
			// Creates the control without showing it, so DrawToBitmap and the mouse handlers work
			// in the tests.
			CreateControl();
		}

		public Bitmap Paint()
		{
			Bitmap bitmap = new Bitmap(Width, Height);
			DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
			return bitmap;
		}

		/// <summary>
		/// Down and Up pass one click and Move none, as WinForms does.
		/// </summary>
		public void Down(int x, int y, MouseButtons button = MouseButtons.Left)
		{
			OnMouseDown(new MouseEventArgs(button, 1, x, y, 0));
		}

		public void Move(int x, int y, MouseButtons button = MouseButtons.Left)
		{
			OnMouseMove(new MouseEventArgs(button, 0, x, y, 0));
		}

		public void Up(int x, int y, MouseButtons button = MouseButtons.Left)
		{
			OnMouseUp(new MouseEventArgs(button, 1, x, y, 0));
		}

		public void Click(int x, int y)
		{
			Down(x, y);
			Up(x, y);
		}

		public void Drag(int x0, int y0, int x1, int y1)
		{
			Down(x0, y0);
			// A move through the midpoint comes before the end, so handlers see the drag in
			// progress.
			Move((x0 + x1) / 2, (y0 + y1) / 2);
			Move(x1, y1);
			Up(x1, y1);
		}
	}
}
