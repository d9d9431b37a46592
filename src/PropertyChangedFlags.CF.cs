using System;
namespace Renvaren.UICharts
{
	/// <summary>
	/// Specifies which chart properties have changed.
	/// </summary>
	[Flags]
	public enum PropertyChangedFlags : uint
	{
		/// <summary>
		/// The event fired for a change of the <code>ViewChange</code> property.
		/// </summary>
		ViewChange = 8,
		/// <summary>
		/// The event fired for a change of the <code>ViewType</code> property.
		/// </summary>
		ViewTypeChange = ViewChange | 0x10,
		/// <summary>
		/// The event fired for a change of the <code>SeriesRole</code> property.
		/// </summary>
		SeriesRoleChange = 0x20000528,
		/// <summary>
		/// The event fired for a change of the <code>ScaleType</code> property.
		/// </summary>
		ScaleTypeChange = 0x200001C8,
		/// <summary>
		/// The event fired for a change of the <code>MeasurementUnit</code> property.
		/// </summary>
		MeasurementUnitChange = 0x20000188,
		/// <summary>
		/// The event fired for a change of the <code>GridSpace</code> property.
		/// </summary>
		GridSpaceChange = 0x108,
		/// <summary>
		/// The event fired for a change of the <code>ScaleChange</code> property.
		/// </summary>
		ScaleChange = 0x308,
		/// <summary>
		/// The event fired for a change of the <code>LegendChange</code> property.
		/// </summary>
		LegendChange = 0x408,
		/// <summary>
		/// The event fired for a change of the <code>LabelsChange</code> property.
		/// </summary>
		LabelsChange = 0x808,
		/// <summary>
		/// The event fired for a change of the <code>SelectionChange</code> property.
		/// </summary>
		SelectionChange = 0x1008,
		/// <summary>
		/// The event fired for a change of the <code>LayoutChange</code> property.
		/// </summary>
		LayoutChange = 0x20000108,
		/// <summary>
		/// The event fired for a change of the <code>SizeChange</code> property.
		/// </summary>
		SizeChange = 0x60000108,
		/// <summary>
		/// Any property changed on the chart.
		/// </summary>
		All = 0xFFFFFFFF,
		/// <summary>
		/// The flags that a chart's axis acts on.
		/// </summary>
		MaskForAction = ViewChange | GridSpaceChange | ScaleChange | MeasurementUnitChange | ScaleTypeChange | LayoutChange | SizeChange,
	}
}
