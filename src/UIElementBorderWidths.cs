using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The widths, in pixels, of the four sides of an element's border.
	/// </summary>
	public struct UIElementBorderWidths
	{
		/// <summary>
		/// The width of the left border.
		/// </summary>
		public int Left;

		/// <summary>
		/// The width of the top border.
		/// </summary>
		public int Top;

		/// <summary>
		/// The width of the right border.
		/// </summary>
		public int Right;

		/// <summary>
		/// The width of the bottom border.
		/// </summary>
		public int Bottom;
	}
}
