using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Identifies the pairs of spin buttons that a spin button element shows. The values are
	/// flags and may be combined.
	/// </summary>
	[Flags]
	public enum SpinButtonTypes
	{
		/// <summary>
		/// The buttons that move to the next or the previous item.
		/// </summary>
		NextOrPreviousItem	= 0x1,

		/// <summary>
		/// The buttons that move to the next or the previous page.
		/// </summary>
		NextOrPreviousPage	= 0x2,

		/// <summary>
		/// The buttons that move to the first or the last item.
		/// </summary>
		FirstOrLast			= 0x4
	}
}
