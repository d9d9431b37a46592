/*
 * Bit flags for internal series state, with two combined masks.
 */
using System;
namespace Renvaren.UICharts
{
	[Flags]
	internal enum SeriesInternalFlags : uint
	{
		IsSorted = 1,
		IsSortable = 2,
		IsSelectable = 4,
		IsSelected = 8,
		/// <summary>
		/// AllSelected is IsSelectable | IsSelected (4 | 8).
		/// </summary>
		AllSelected = 0x0C,
		IsEmpty = 0x10,
		ShowInLegend = 0x20,
		InternalGroup = 0x40,
		/// <summary>
		/// SortFlags masks IsSorted | IsSortable (1 | 2).
		/// </summary>
		SortFlags = 0x03,
		UseForAxisAutoRange = 0x80,
	}
}
