using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///Tickmarks are the major and minor marks along an axis.
	///</summary>
	public class Tickmarks : IUISerializable
	{
		#region Fields
		internal UIAxis m_axis;
		internal int m_defaultLength;
		internal int m_length;
		internal int m_minorLength;
		internal int m_minorCount;
		internal MarksDisplay m_displayType = MarksDisplay.MajorOnly;
		internal MarksType m_type = MarksType.Outside;
		#endregion

		#region Constructors
		internal Tickmarks(UIAxis axis, int defaultLength)
		{
			m_axis = axis;
			m_defaultLength = m_length = defaultLength;
			m_minorLength = (defaultLength + 1) / 2;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets which marks are drawn.</summary>
		[XmlAttribute, DefaultValue(MarksDisplay.MajorOnly)]
		public MarksDisplay DisplayType
		{
			get { return m_displayType; }
			set { SetValue(ref m_displayType, value, PropertyChangedFlags.SizeChange, "Tickmarks.DisplayType"); }
		}

		/// <summary>Gets or sets whether the marks are drawn outside, inside or across the axis.</summary>
		[XmlAttribute, DefaultValue(MarksType.Outside)]
		public MarksType Type
		{
			get { return m_type; }
			set { SetValue(ref m_type, value, PropertyChangedFlags.SizeChange, "Tickmarks.Type"); }
		}

		/// <summary>Gets or sets the length of the major marks in pixels.</summary>
		[XmlAttribute]
		public int Length
		{
			get { return m_length; }
			set { SetValue(ref m_length, value, PropertyChangedFlags.SizeChange, "Tickmarks.Length"); }
		}

		/// <summary>Gets or sets the length of the minor marks in pixels.</summary>
		[XmlAttribute]
		public int MinorLength
		{
			get { return m_minorLength; }
			set { SetValue(ref m_minorLength, value, PropertyChangedFlags.SizeChange, "Tickmarks.MinorLength"); }
		}

		/// <summary>
		/// Gets or sets the number of minor intervals between two major marks; 0 or 1 draws no minor marks.
		/// On a date-time axis it is calculated with the grid spacing.
		/// </summary>
		[XmlAttribute, DefaultValue(0)]
		public int MinorCount
		{
			get { return m_minorCount; }
			set { SetValue(ref m_minorCount, value, PropertyChangedFlags.GridSpaceChange, "Tickmarks.MinorCount"); }
		}
		#endregion

		#region Methods
		/// <summary>Releases the tickmarks' resources.</summary>
		public void Dispose()
		{
			// the marks are drawn with the axis' pen: nothing to release
		}

		private void SetValue<T>(ref T field, T value, PropertyChangedFlags flags, string name)
		{
			if (!Equals(field, value))
			{
				field = value;
				m_axis.OnPropertyChanged(flags, name);
			}
		}

		/// <summary>
		/// Returns the pixel positions of the major marks (the axis' grid values), or of the minor marks between them.
		/// </summary>
		internal int[] Positions(bool bMinor)
		{
			GridHelper[] grids = m_axis.m_axisGridHelper.m_gridHelper;
			int count = bMinor ? m_minorCount : 1;
			if (count <= 1 && bMinor || grids.Length < 1)
				return new int[0];
			int[] positions = new int[bMinor ? (grids.Length - 1) * (count - 1) : grids.Length];
			for (int i = 0, j = 0; i < grids.Length; i++)
			{
				int a = grids[i].Position;
				if (!bMinor)
					positions[j++] = a;
				else if (i + 1 < grids.Length)
				{
					int b = grids[i + 1].Position;
					for (int k = 1; k < count; k++)
						positions[j++] = a + (b - a) * k / count;
				}
			}
			return positions;
		}

		internal int DrawHMarks(Graphics g, int pos, int x0, int x1, float thickness)
		{
			return DrawMarks(g, pos, x0, x1, thickness, true);
		}

		internal int DrawVMarks(Graphics g, int pos, int y0, int y1, float thickness)
		{
			return DrawMarks(g, pos, y0, y1, thickness, false);
		}

		/// <summary>
		/// Draws the marks across the axis line at pos, between from and to along it, and returns their length.
		/// </summary>
		private int DrawMarks(Graphics g, int pos, int from, int to, float thickness, bool bHorizontal)
		{
			UIAxis.SizeHelper sizes = m_axis.m_sizes;
			Rectangle area = m_axis.m_chart.ChartArea;
			bool bNear = sizes.DisplayType == AxisDisplay.OnNearSide || (sizes.DisplayType == AxisDisplay.OnZeroLevel
				&& (bHorizontal ? area.Bottom - pos : pos - area.Left) > sizes.Size);
			// +1 when outside is towards growing pixels: below a near horizontal axis, right of a far vertical one
			int outside = bNear == bHorizontal ? 1 : -1;

			int length = DrawSet(g, Positions(false), m_length + (int)thickness, pos, outside, from, to, bHorizontal);
			if (m_displayType == MarksDisplay.MajorAndMinors)
				length = Math.Max(length, DrawSet(g, Positions(true), m_minorLength + (int)thickness, pos, outside, from, to, bHorizontal));
			return length;
		}

		private int DrawSet(Graphics g, int[] positions, int length, int pos, int outside, int from, int to, bool bHorizontal)
		{
			int start = pos, end = pos + outside * length;
			if (m_type == MarksType.Inside)
				end = pos - outside * length;
			else if (m_type == MarksType.Cross)
			{
				start = pos - outside * length / 2;
				end = start + outside * length;
			}
			Pen pen = m_axis.m_linePen;
			foreach (int p in positions)
			{
				if (p < from || p > to)
					continue;
				if (bHorizontal)
					g.DrawLine(pen, p, start, p, end);
				else
					g.DrawLine(pen, start, p, end, p);
			}
			return length;
		}

		internal void Scale(float factor)
		{
			m_length = (int)(m_length * factor + 0.5);
			m_minorLength = (int)(m_minorLength * factor + 0.5);
		}

		/// <summary>Saves the tickmarks.</summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>Loads the tickmarks.</summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}
		#endregion
	}
}
