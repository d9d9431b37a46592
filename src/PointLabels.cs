using System.Xml.Serialization;
using System.ComponentModel;

using Renvaren.UIElements;

namespace Renvaren.UICharts {
/// <summary>
/// Labels shown at the points of a series.
/// </summary>
public class PointLabels : PointLabelsBase {
	/// <summary>
	/// Initializes an instance of PointLabels for the given series.
	/// </summary>
	public PointLabels(Series series) : base(series) {
	}

	/// <summary>
	/// Returns or sets the angle in degrees of the label.
	/// <br>Value 400 stands for automatic angle.</br>
	/// </summary>
	[XmlAttribute, DefaultValue(400)]
	public int Angle {
		get {
			// 400 means automatic. Reading then returns the view's default angle, 90 for
			// ColumnView.
			if (m_angle == 400) {
				return m_series.View.m_defaultLabelAngle;
			}
			return m_angle;
		}

		set {
			// Other values wrap modulo 360 and keep their sign: 720 becomes 0 and -450 becomes
			// -90.
			if (value != 400)
				value %= 360;
			if (m_angle != value) {
				m_angle = value;
				m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Angle");
			}
		}
	}
	private int m_angle = 400;

	internal override void OnInitialize() {
		m_foreColorShift = 60;
	}
	/// <summary>
	/// Returns true if Angle should be serialized otherwise false.
	/// </summary>
	protected bool ShouldSerializeAngle() {
		return m_angle != 400;
	}

	/// <summary>
	/// Resets Angle to default value.
	/// </summary>
	protected void ResetAngle() {
		m_angle = 400;
		m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Angle");
	}	
}
}
