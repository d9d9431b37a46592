/*
 * Event arguments that keep the UIAxis given to the constructor in a private field.
 */
using System;
using System.Windows.Forms;

using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	public class AxisRangeChangedEventArgs : EventArgs
	{
		private UIAxis m_axis;

		public AxisRangeChangedEventArgs(UIAxis axis)
		{
			m_axis = axis;
		}
	}
}
