using System;
using System.Drawing;
using System.Collections;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents default chart colors for UIChart controls or objects.
	/// </summary>
	public class ChartTemplate :  CollectionBase, IUISerializable
	{
		/// <summary>
		/// Shared fallback fonts, returned whenever a template has no font of its own; setting
		/// either font property to null restores them.
		/// </summary>
		internal static readonly Font m_defaultAxisFont = new Font(Fonts.Default.Control.Name, 7, FontStyle.Regular);
		internal static readonly Font m_defaultValueLabelFont = new Font( Fonts.Default.Control.Name, 7, FontStyle.Bold);
		private Font m_axisFont = null;
		private Font m_valueLabelFont = null;
		private Color m_axisColor = Color.Black;

		/// <summary>
		/// Shared template with gradient depth 80; labels of a series that has no chart take their
		/// font from it.
		/// </summary>
		public static readonly ChartTemplate Default = new ChartTemplate(80);

		/// <summary>
		/// Initialize a new instance of the ChartTemplate class.
		/// </summary>
		public ChartTemplate() 
		{ 

		}

		/// <summary>
		/// Initialize a new instance of the ChartTemplate class.
		/// </summary>
		/// <param name="gradientDepth">Gradient depth of series colors.</param>
		public ChartTemplate(int gradientDepth) 
		{ 
			// Sixteen default series colours in this order; the indexer wraps, so series 16 gets
			// the first colour again.
			IList list = List;
			list.Add(new SeriesColor(Color.LightSeaGreen, gradientDepth));
			list.Add(new SeriesColor(Color.MediumPurple, gradientDepth));
			list.Add(new SeriesColor(Color.DeepPink, gradientDepth));
			list.Add(new SeriesColor(Color.DarkOrchid, gradientDepth));
			list.Add(new SeriesColor(Color.LightSkyBlue, gradientDepth));
			list.Add(new SeriesColor(Color.Goldenrod, gradientDepth));
			list.Add(new SeriesColor(Color.RoyalBlue, gradientDepth));
			list.Add(new SeriesColor(Color.Tomato, gradientDepth));
			list.Add(new SeriesColor(Color.Violet, gradientDepth));
			list.Add(new SeriesColor(Color.Moccasin, gradientDepth));
			list.Add(new SeriesColor(Color.DarkBlue, gradientDepth));
			list.Add(new SeriesColor(Color.Aquamarine, gradientDepth));
			list.Add(new SeriesColor(Color.Coral, gradientDepth));
			list.Add(new SeriesColor(Color.Goldenrod, gradientDepth));
			list.Add(new SeriesColor(Color.DodgerBlue, gradientDepth));
			list.Add(new SeriesColor(Color.DarkCyan, gradientDepth));
		}

		/// <summary>
		/// Gets a series color by its identifier. 
		/// </summary>
		public SeriesColor this[int index]
		{
			// The index wraps modulo Count: with 16 colours, index 17 returns entry 1. An empty
			// template returns null.
			get { return Count > 0 ? (SeriesColor)InnerList[index % Count] : null; }
			// The setter has no empty check; on an empty template the modulo by zero throws.
			set { List[index % Count] = value; }
		}

		/// <summary>
		/// Gets or sets the default font for axis caption.
		/// </summary>
		public Font DefaultAxisFont
		{
			get { return (m_axisFont != null) ? m_axisFont : m_defaultAxisFont; }
			set { m_axisFont = value; }
		}

		/// <summary>
		/// Gets or sets the default font for value labels.
		/// </summary>
		public Font DefaultValueLabelFont
		{
			get { return (m_valueLabelFont != null) ? m_valueLabelFont : m_defaultValueLabelFont; }
			set { m_valueLabelFont = value; }
		}

		/// <summary>
		/// Gets or sets the default axis color.
		/// </summary>
		public Color DefaultAxisColor
		{
			get { return m_axisColor;}
			set { m_axisColor = value;}
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteStartElement("ChartTemplate");
			writer.WriteEndElement();
		}

		public void ReadXml(UIReader reader)
		{
		}

		/// <summary>
		/// Adds a element to the end of the shape collection.
		/// </summary>
		/// <param name="value">Series color to add to the line.</param>
		/// <returns>The index of the element.</returns>
		public int Add(SeriesColor value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Adds a element with the specified members to the end of the shape collection.
		/// </summary>
		/// <param name="color">The element color.</param>
		/// <returns>The index of the element.</returns>
		public int Add(Color color)
		{
			return List.Add(new SeriesColor(color));
		}

		/// <summary>
		/// Adds a element with the specified members to the end of the shape collection.
		/// </summary>
		/// <param name="color">The element color.</param>
		/// <param name="selColor">The border color of shape.</param>
		/// <param name="color2">The fill color of shape.</param>
		/// <param name="selColor2">The fill color of shape.</param>
		/// <returns>The index of the element.</returns>
		public int Add(Color color, Color selColor, Color color2, Color selColor2)
		{
			return List.Add(new SeriesColor(color, selColor, color2, selColor2));
		}

		/// <summary>
		/// Returns a value indicating whether a especified element occurs within the collection.
		/// </summary>
		/// <param name="value">The element.</param>
		public bool Contains(SeriesColor value) 
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Runs after the value is already in the list; a value that is not a SeriesColor stays
		/// inserted and only skips the base notification.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if (value is SeriesColor)
				base.OnInsertComplete(index, value);
		}
	}
}
