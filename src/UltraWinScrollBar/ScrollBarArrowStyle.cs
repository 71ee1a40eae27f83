using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Determines which scroll arrows a scroll bar shows and where.
	/// </summary>
	public enum ScrollBarArrowStyle
	{
		/// <summary>
		/// One arrow at each end: the decrease arrow at the left or top, the increase arrow at the right or bottom.
		/// </summary>
		OneAtEachEnd		= 0,

		/// <summary>
		/// Both arrows at each end.
		/// </summary>
		BothAtEachEnd		= 1,

		/// <summary>
		/// Both arrows together at the left or top end.
		/// </summary>
		BothAtLeftTop		= 2,

		/// <summary>
		/// Both arrows together at the right or bottom end.
		/// </summary>
		BothAtRightBottom	= 3,

		/// <summary>
		/// No arrows.
		/// </summary>
		None				= 4
	}
}
