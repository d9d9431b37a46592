using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	///<summary>
	///Series view that joins the points of a series with steps: a value holds until the argument of the next point.
	///</summary>
	public class StepLineView : LineView
	{
		#region Fields
		private StepLineStyle m_style = StepLineStyle.Default;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of StepLineView.
		/// </summary>
		public StepLineView(Series series) : base(series)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets how the vertical lines between the steps are drawn.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(StepLineStyle.Default)]
		public StepLineStyle Style
		{
			get
			{
				return m_style;
			}
			set
			{
				if (m_style != value)
				{
					m_style = value;
					OnPropertyChanged(PropertyChangedFlags.ViewChange, "Style");
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Draws a horizontal line from each point to the argument of the next one and, as Style says, the vertical line to the next value.
		/// </summary>
		protected override void DrawLines(Graphics g, Point[] points)
		{
			for (int i = 1; i < points.Length; i++)
			{
				Point p = points[i - 1];
				Point next = points[i];
				g.DrawLine(m_pen, p.X, p.Y, next.X, p.Y);
				if (m_style != StepLineStyle.NoVerticalLines)
				{
					m_pen.DashStyle = m_style == StepLineStyle.DotVerticalLines ? DashStyle.Dot : DashStyle.Solid;
					g.DrawLine(m_pen, next.X, p.Y, next.X, next.Y);
					m_pen.DashStyle = DashStyle.Solid;
				}
			}
		}
		#endregion
	}
}
