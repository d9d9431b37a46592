namespace Renvaren.UICharts
{
	/// <summary>
	/// Defines the units for date time axis scales.
	/// </summary>
	public enum DateTimeMeasurementUnit : uint
	{
		/// <summary>
		/// No date time unit, used with measurement unit agregation on an axis.
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// Second resolution
		/// </summary>
		Second = 1,		//!< @brief second */
		/// <summary>
		/// Minute resolution
		/// </summary>
		Minute = 60 * 1,		//!< @brief minute (60s) */
		/// <summary>
		/// Hour resolution
		/// </summary>
		Hour = 60 * Minute,	//!< @brief hour (60 min)*/
		/// <summary>
		/// Day resolution
		/// </summary>
		Day = 24 * Hour,		//!< @brief day (24 hours) */
		/// <summary>
		/// Week resolution
		/// </summary>
		Week = 7 * Day,		//!< @brief week */
		/// <summary>
		/// Month resolution
		/// </summary>
		Month = 365 * Day / 12,	//!< @brief month ( year / 12) */
		/// <summary>
		/// Quarter resolution
		/// </summary>
		Quarter = Year / 4,	//!< @brief quarter (year / 4) */
		/// <summary>
		/// Year resolution
		/// </summary>
		Year = 1461 * Day / 4,	//!< @brief year (365.25 days) */
	}
}
