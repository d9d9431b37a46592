// Stand-in for the Renvaren.UIElements framework (not available here): the brushes a control draws its text with.

using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Brushes a control draws its text with: the fore colour, and a shadow that is transparent (not drawn) in the default theme.
	/// </summary>
	public class DrawObjects
	{
		#region Fields

		private SolidBrush m_foreBrush = new SolidBrush(Color.Black);
		private SolidBrush m_shadowForeBrush = new SolidBrush(Color.Transparent);

		#endregion

		#region Properties

		/// <summary>Gets the brush of the text.</summary>
		public SolidBrush ForeBrush
		{
			get
			{
				return m_foreBrush;
			}
		}

		/// <summary>Gets the brush of the text's shadow.</summary>
		public SolidBrush ShadowForeBrush
		{
			get
			{
				return m_shadowForeBrush;
			}
		}

		#endregion

		#region Methods

		/// <summary>Sets the fore colour.</summary>
		internal void Update(Color fore)
		{
			if (m_foreBrush.Color != fore)
			{
				m_foreBrush.Color = fore;
			}
		}

		/// <summary>Releases the brushes.</summary>
		internal void Dispose()
		{
			m_foreBrush.Dispose();
			m_shadowForeBrush.Dispose();
		}

		#endregion
	}
}
