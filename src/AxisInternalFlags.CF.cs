/*
 * Bit flags for internal axis options, combined with bitwise OR so several can be set together.
 */
using System;
namespace Renvaren.UICharts
{
	[Flags]
	internal enum AxisInternalFlags : uint
	{
		EnableScrolling = 0x01,
		EnableZooming = 0x02,
		IsArgumentAxis = 0x200,
		IsHorizontal = 0x400,
		WorkdaysOnly = 0x800,
		ZoomToFit = 0x1000,
		ShowCrossValue = 0x10000,
		PreferCrossVal = 0x20000,
		IsSecondary = 0x40000,
	}
}
