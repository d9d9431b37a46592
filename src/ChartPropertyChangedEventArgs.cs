using System;

namespace Renvaren.UICharts
{
	///<summary>
	///Data of the PropertyChanged event of chart objects.
	///</summary>
	public class ChartPropertyChangedEventArgs : EventArgs
	{
		#region Fields
		private PropertyChangedFlags m_flags;
		private string m_propertyName;
		#endregion

		#region Constructors
		/// <summary>Initializes the event data.</summary>
		public ChartPropertyChangedEventArgs(PropertyChangedFlags flags, string propertyName)
		{
			m_flags = flags;
			m_propertyName = propertyName;
		}
		#endregion

		#region Properties
		/// <summary>Gets what the change affects.</summary>
		public PropertyChangedFlags Flags
		{
			get { return m_flags; }
		}

		/// <summary>Gets the name of the changed property.</summary>
		public string PropertyName
		{
			get { return m_propertyName; }
		}
		#endregion
	}
}
