namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines a method that will handle a <see cref="Renvaren.UICharts.AxisRangeChangedEventArgs">AxisRangeChangedEventArgs</see>-type event.
	/// </summary>
	/// <remarks>This event is invoked after the data source is changed or the axis
	/// range is changed. 
	/// The map parameters are not synchronized with the current map control state during 
	/// processing of this event. Therefore, the actual observed value will be determined 
	/// after all processing of this event, in the next paint method. 
	/// If an event handler sets a new value, the change will affect behavior only after other event 
	/// handlers for this event have executed, and basic processing of this event completes. 
	/// The new value will then be subject to further processing according to the particular 
	/// event type. 
	/// <para>If another event is triggered programmatically (e.g. your event handler changes the axis range which avokes new calculation of automatic axis 
	/// range) and your event handler changes values in the event arguments, the new values are discarded.</para>
	/// </remarks>
	public delegate void AxisRangeChangedHandler(object sender, AxisRangeChangedEventArgs e);
}
