// Stand-in for the Renvaren.UIElements framework (not available here): marker interfaces that src/ classes
// implement. The maker's versions have no member src/ relies on through the interface.

namespace Renvaren.UIElements
{
	/// <summary>
	/// Marks an object that writes itself with a <see cref="UIWriter"/> and reads itself with a <see cref="UIReader"/>.
	/// </summary>
	public interface IUISerializable
	{
	}

	/// <summary>
	/// Marks an object whose appearance a theme can set.
	/// </summary>
	public interface IThemeable
	{
	}

	/// <summary>
	/// Marks an object that can copy the settings of another one.
	/// </summary>
	public interface ICopyable
	{
	}
}
