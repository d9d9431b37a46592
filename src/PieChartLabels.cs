using System.Xml.Serialization;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a point object that is contained in a Series.
	/// </summary>
	[FilterElementAttribute("Renvaren.UIElements.Design.FilterElement")]
	public class PieChartLabels : PointLabelsBase 
	{
		PieLabelPosition m_labelPosition = PieLabelPosition.InsideCentered;

		/// <summary>
		/// Initializes a new instance of the class PointObject.
		/// </summary>
		public PieChartLabels(Series series):base(series)
		{
		}

		/// <summary>
		/// Gets or sets the position of the PointLabel.
		/// </summary>
		public PieLabelPosition Position
		{
			get { return m_labelPosition; }
			set 
			{
				if (m_labelPosition != value)
				{
					m_labelPosition = value;
					m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Label.Position");
				}
			}
		}
	}	
}
