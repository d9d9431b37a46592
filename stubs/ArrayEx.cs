// Stand-in for the Renvaren.UIElements framework (not available here): array helpers.

using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Array helpers.
	/// </summary>
	public static class ArrayEx
	{
		#region Methods

		/// <summary>
		/// Changes the number of elements of an array, keeping the elements that still fit.
		/// A null array becomes a new array of the given size.
		/// </summary>
		/// <typeparam name="T">Element type.</typeparam>
		/// <param name="array">The array to resize.</param>
		/// <param name="newSize">The new number of elements.</param>
		public static void Resize<T>(ref T[] array, int newSize)
		{
			Array.Resize(ref array, newSize);
		}

		#endregion
	}
}
