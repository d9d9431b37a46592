using System;
using System.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	///<summary>
	///StripCollection holds the strips of an axis: bands between two axis values.
	///</summary>
	public class StripCollection : System.Collections.CollectionBase, IUISerializable
	{
		#region Fields
		/// <summary>
		/// The axis that is told to repaint whenever strips are inserted, removed or replaced. The
		/// change hooks call it without a null check.
		/// </summary>
		internal UIAxis m_owner;
		#endregion

		#region Constructors
		/// <summary>Initializes the strips of an axis.</summary>
		public StripCollection(UIAxis owner)
		{
			m_owner = owner;
		}
		#endregion

		#region Collection
		/// <summary>Gets or sets the strip at the index.</summary>
		public Strip this[int index]
		{
			get { return (Strip)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>Adds a strip to the end of the collection.</summary>
		public int Add(Strip value)
		{
			return List.Add(value);
		}

		/// <summary>Adds a strip between two axis values filled with the colour.</summary>
		public int Add(double minValue, double maxValue, Color color)
		{
			return List.Add(new Strip(minValue, maxValue, color));
		}

		/// <summary>Inserts a strip at the index.</summary>
		public void Insert(int index, Strip value)
		{
			List.Insert(index, value);
		}

		/// <summary>Removes the strip.</summary>
		public void Remove(Strip value)
		{
			List.Remove(value);
		}

		/// <summary>Returns the index of the strip.</summary>
		public int IndexOf(Strip value)
		{
			return List.IndexOf(value);
		}

		/// <summary>Returns whether the collection holds the strip.</summary>
		public bool Contains(Strip value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// CollectionBase calls this after List.Add and List.Insert, so both Add overloads and
		/// Insert come here. It gives the strip its owner and asks the axis for a repaint.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			((Strip)value).m_owner = this;
			m_owner.OnPropertyChanged(PropertyChangedFlags.ViewChange, "StripCollection.Add");
			base.OnInsertComplete(index, value);
		}

		/// <summary>
		/// Clears the strip's owner. CollectionBase.Clear and RemoveAt run OnClear and
		/// OnClearComplete instead of this hook, so a plain Clear leaves the strips' owners set.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			((Strip)value).m_owner = null;
			m_owner.OnPropertyChanged(PropertyChangedFlags.ViewChange, "StripCollection.Remove");
			base.OnRemoveComplete(index, value);
		}

		/// <summary>
		/// A replaced strip loses its owner before the new one takes it, so the same strip set
		/// again at its own index ends with this collection as owner.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			((Strip)oldValue).m_owner = null;
			((Strip)newValue).m_owner = this;
			m_owner.OnPropertyChanged(PropertyChangedFlags.ViewChange, "StripCollection.Set");
			base.OnSetComplete(index, oldValue, newValue);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Works on InnerList, so no change hook runs: the axis gets no view change and the strips
		/// keep their owner.
		/// </summary>
		internal void Dispose()
		{
			foreach (Strip strip in InnerList)
				strip.Dispose();
			InnerList.Clear();
		}

		/// <summary>
		/// Fills the visible part of every strip of a horizontal axis: vertical bands between left and right.
		/// </summary>
		internal void DrawHorizontal(UIPaintEventArgs e, UIAxis axis, int left, int top, int right, int bottom)
		{
			Draw(e, axis, left, top, right, bottom, true);
		}

		/// <summary>
		/// Fills the visible part of every strip of a vertical axis: horizontal bands between top and bottom.
		/// </summary>
		internal void DrawVertical(UIPaintEventArgs e, UIAxis axis, int left, int top, int right, int bottom)
		{
			Draw(e, axis, left, top, right, bottom, false);
		}

		private void Draw(UIPaintEventArgs e, UIAxis axis, int left, int top, int right, int bottom, bool bHorizontal)
		{
			ValueRange visibleRange = axis.VisibleRange;
			foreach (Strip strip in InnerList)
			{
				// A strip may give its bounds in either order, and both are clipped to the visible
				// range. For example, strip 80..20 on visible range 0..50 gives min 20 and max 50.
				double min = Math.Max(Math.Min(strip.MinValue, strip.MaxValue), visibleRange.m_min);
				double max = Math.Min(Math.Max(strip.MinValue, strip.MaxValue), visibleRange.m_max);
				// Skips a strip that lies outside the visible range, a strip with zero width, and
				// a strip without a brush.
				if (min >= max || strip.Brush == null)
					continue;
				// The pixel positions may come out in either order, for example on a vertical axis
				// or a reversed one. That is why each side of the band takes the min or max of a
				// and b.
				int a = axis.m_transformation.ToPixelPosition(min), b = axis.m_transformation.ToPixelPosition(max);
				// FromLTRB leaves out the right and bottom edges, so the +1 makes the band cover
				// the whole inclusive span across the axis.
				Rectangle band = bHorizontal
					? Rectangle.FromLTRB(Math.Max(Math.Min(a, b), left), top, Math.Min(Math.Max(a, b), right), bottom + 1)
					: Rectangle.FromLTRB(left, Math.Max(Math.Min(a, b), top), right + 1, Math.Min(Math.Max(a, b), bottom));
				// Clipping to the pixel bounds can still leave an empty band when the strip falls
				// outside them.
				if (band.Width > 0 && band.Height > 0)
					strip.Brush.Fill(e, band);
			}
		}

		/// <summary>Loads the strips.</summary>
		public void ReadXml(UIReader reader)
		{
			reader.ReadCollection(this, "Strips", null);
		}

		/// <summary>Saves the strips.</summary>
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteCollection(this, name, "Strips", false);
		}
		#endregion
	}
}
