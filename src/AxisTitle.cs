using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///AxisTitle is the title text drawn beside an axis.
	///</summary>
	public class AxisTitle : IUISerializable
	{
		#region Fields
		internal UIAxis m_axis;
		internal bool m_bVertical;
		internal string m_text;
		internal int m_fontHeight;
		internal int m_spacing = 2;
		private Font m_font;
		private TitlePosition m_position;
		private TitleOrientation m_orientation;
		#endregion

		#region Constructors
		internal AxisTitle(UIAxis axis, bool bVertical)
		{
			m_axis = axis;
			m_bVertical = bVertical;
		}
		#endregion

		#region Properties
		/// <summary>Gets or sets the title text.</summary>
		[XmlAttribute, DefaultValue(null)]
		public string Text
		{
			get { return m_text; }
			set
			{
				if (m_text != value)
				{
					m_text = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Title.Text");
				}
			}
		}

		/// <summary>Gets or sets the font of the title; by default the chart's font.</summary>
		[XmlIgnore]
		public Font Font
		{
			get { return m_font != null ? m_font : m_axis.m_chart.Font; }
			set
			{
				if (m_font != value)
				{
					m_font = value;
					m_fontHeight = 0;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Title.Font");
				}
			}
		}

		/// <summary>Gets or sets where along the axis the title is drawn.</summary>
		[XmlAttribute, DefaultValue(TitlePosition.AtAxis)]
		public TitlePosition Position
		{
			get { return m_position; }
			set
			{
				if (m_position != value)
				{
					m_position = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Title.Position");
				}
			}
		}

		/// <summary>
		/// Gets or sets the orientation of the title: Vertical runs the text along the axis (rotated on a value axis), Horizontal across it.
		/// </summary>
		[XmlAttribute, DefaultValue(TitleOrientation.Vertical)]
		public TitleOrientation Orientation
		{
			get { return m_orientation; }
			set
			{
				if (m_orientation != value)
				{
					m_orientation = value;
					m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Title.Orientation");
				}
			}
		}

		/// <summary>Gets the size the title takes.</summary>
		public Size Size
		{
			get
			{
				// A title without text takes no room and draws nothing.
				if (String.IsNullOrEmpty(m_text))
					return Size.Empty;
				if (m_fontHeight <= 0)
					m_fontHeight = Font.Height;
				int width;
				// A 1x1 bitmap gives a Graphics to measure with when no drawing surface is at
				// hand.
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bitmap))
					width = (int)(g.MeasureString(m_text, Font).Width + 0.999);
				// A rotated title swaps its sides: the font height runs across the axis and the
				// text width along it.
				return IsRotated ? new Size(m_fontHeight, width) : new Size(width, m_fontHeight);
			}
		}

		private bool IsRotated
		{
			// The text is rotated on a vertical axis with Vertical orientation and on a horizontal
			// axis with Horizontal orientation.
			get { return m_bVertical == (m_orientation == TitleOrientation.Vertical); }
		}
		#endregion

		#region Methods
		/// <summary>Resets the title to its defaults.</summary>
		public void Reset()
		{
			m_text = null;
			m_font = null;
			m_fontHeight = 0;
			m_position = TitlePosition.AtAxis;
			m_orientation = TitleOrientation.Vertical;
		}

		/// <summary>
		/// Draws the title in the rectangle that the axis gives beside its labels.
		/// </summary>
		/// <param name="g">The graphics to draw on.</param>
		/// <param name="rect">The title's place; on the far side of a horizontal axis its top is the bottom of the title.</param>
		/// <param name="bNear">Whether the axis is on the near side (bottom or left) of the chart area.</param>
		internal void Draw(Graphics g, Rectangle rect, bool bNear)
		{
			Size size = Size;
			bool bRotated = IsRotated;
			// On the far side of a horizontal axis the rectangle is moved up by the title's
			// height, because its given top is the title's bottom.
			if (!m_bVertical && !bNear)
				rect = new Rectangle(rect.X, rect.Y - size.Height, rect.Width, size.Height);

			// AtAxis centres the title; otherwise it goes to one end, and which end depends on
			// rotation and on the side of the axis.
			StringAlignment along = m_position == TitlePosition.AtAxis ? StringAlignment.Center
				: ((bRotated ? bNear : !m_bVertical) ? StringAlignment.Far : StringAlignment.Near);
			// This is true when the text baseline is parallel to the axis, that is, vertical and
			// rotated or horizontal and not rotated.
			bool bTextAlongAxis = bRotated == m_bVertical;

			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.Alignment = bTextAlongAxis ? along : StringAlignment.Center;
				format.LineAlignment = bTextAlongAxis ? StringAlignment.Center : along;
				Brush brush = m_axis.DefaultForeBrush();
				if (!bRotated)
				{
					g.DrawString(m_text, Font, brush, rect, format);
					return;
				}
				// The transform is saved and restored so that the rotation does not apply to later
				// drawing on g.
				GraphicsState state = g.Save();
				g.TranslateTransform(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
				// On the near (left) side the text reads bottom to top; on the far side it reads
				// top to bottom.
				g.RotateTransform(bNear ? -90 : 90);
				// In the rotated frame the rectangle's width and height swap, and it is centred on
				// the new origin.
				g.DrawString(m_text, Font, brush, new RectangleF(-rect.Height / 2f, -rect.Width / 2f, rect.Height, rect.Width), format);
				g.Restore(state);
			}
		}

		/// <summary>
		/// Returns the room the title takes across the axis, with its spacing; 0 without text.
		/// </summary>
		internal int TitleOffset()
		{
			if (String.IsNullOrEmpty(m_text))
				return 0;
			Size size = Size;
			// The room across the axis is the width on a vertical axis and the height on a
			// horizontal one, plus spacing; for example, 15 + 2 = 17.
			return (m_bVertical ? size.Width : size.Height) + m_spacing;
		}

		/// <summary>Saves the title.</summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		/// <summary>Loads the title.</summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}
		#endregion
	}
}
