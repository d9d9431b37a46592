using System;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///StripCollection holds the strips of an axis: bands between two axis values.
	///</summary>
	public class StripCollection : System.Collections.CollectionBase
	{
		#region Fields
		internal UIAxis m_owner;
		#endregion

		#region Constructors
		/// <summary>Initializes the strips of an axis.</summary>
		public StripCollection(UIAxis owner)
		{
			m_owner = owner;
		}
		#endregion

		#region Methods
		internal void Dispose()
		{
			throw new NotImplementedException();
		}

		internal void DrawHorizontal(UIPaintEventArgs e, UIAxis axis, int left, int top, int right, int bottom)
		{
			throw new NotImplementedException();
		}

		internal void DrawVertical(UIPaintEventArgs e, UIAxis axis, int left, int top, int right, int bottom)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
