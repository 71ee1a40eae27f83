using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The position of a drop indicator relative to the rectangle of the item it marks.
	/// </summary>
	public enum IndicatorAlignment
	{
		/// <summary>
		/// At the near edge of the item (left, or top when vertical).
		/// </summary>
		Near	= 0,

		/// <summary>
		/// At the far edge of the item (right, or bottom when vertical).
		/// </summary>
		Far		= 1,

		/// <summary>
		/// At the center of the item.
		/// </summary>
		Center	= 2
	}
}
