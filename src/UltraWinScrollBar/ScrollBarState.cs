using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The state of an <see cref="UltraScrollBar"/>, as a combination of flags, 
	/// that key action mappings require or disallow.
	/// </summary>
	[Flags()]
	public enum ScrollBarState
	{
		/// <summary>
		/// The scroll bar is vertical.
		/// </summary>
		Vertical	= 0x0001,

		/// <summary>
		/// The scroll bar is horizontal.
		/// </summary>
		Horizontal	= 0x0002,

		/// <summary>
		/// The thumb is being dragged.
		/// </summary>
		ThumbDrag	= 0x0004
	}
}
