using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Determines how the scroll arrows of a tab strip are drawn.
	/// </summary>
	public enum ScrollArrowStyle
	{
		/// <summary>
		/// Use the default style.
		/// </summary>
		Default			= 0,

		/// <summary>
		/// Standard scroll arrows.
		/// </summary>
		Standard		= 1,

		/// <summary>
		/// Scroll arrows in the style of Visual Studio.
		/// </summary>
		VisualStudio	= 2,

		/// <summary>
		/// Scroll arrows in the style of Windows XP.
		/// </summary>
		WindowsXP		= 3
	}
}
