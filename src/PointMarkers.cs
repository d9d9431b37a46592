using System;
using System.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	///PointMarkers draws a marker at each point of a series.
	///</summary>
	public class PointMarkers : PointObject
	{
		#region Constructors
		/// <summary>Initializes the markers of a series.</summary>
		public PointMarkers(Series series) : base(series)
		{
		}
		#endregion

		#region Methods
		internal int HitTest(SeriesView view, Point point)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
