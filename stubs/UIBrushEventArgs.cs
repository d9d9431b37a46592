// Stand-in for the Renvaren.UIElements framework (not available here): change notification of a UIBrush.

using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Properties of a <see cref="UIBrushBase"/>, as flags.
	/// </summary>
	[Flags]
	public enum BrushProperty
	{
		/// <summary>The fill colour.</summary>
		Color = 0x01,
		/// <summary>The border colour.</summary>
		BorderColor = 0x02,
		/// <summary>The border thickness.</summary>
		BorderThickness = 0x04,
		/// <summary>The image (kept for the maker's API; this stand-in draws no image).</summary>
		Image = 0x08
	}

	/// <summary>
	/// Temporary state flags of a brush.
	/// </summary>
	[Flags]
	public enum UIBrushFlags
	{
		/// <summary>No flag.</summary>
		None = 0,
		/// <summary>The brush is being updated by its owner; listeners may ignore its changes.</summary>
		Updating = 0x01
	}

	/// <summary>
	/// Arguments of <see cref="UIBrushBase.PropertyChanged"/>.
	/// </summary>
	public class UIBrushEventArgs : EventArgs
	{
		#region Fields

		private readonly BrushProperty m_property;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the arguments for the changed properties.
		/// </summary>
		/// <param name="property">The changed properties.</param>
		public UIBrushEventArgs(BrushProperty property)
		{
			m_property = property;
		}

		#endregion

		#region Properties

		/// <summary>Gets the changed properties.</summary>
		public BrushProperty Property
		{
			get
			{
				return m_property;
			}
		}

		#endregion
	}

	/// <summary>
	/// Handles <see cref="UIBrushBase.PropertyChanged"/>.
	/// </summary>
	public delegate void UIBrushEventHandler(object sender, UIBrushEventArgs e);
}
