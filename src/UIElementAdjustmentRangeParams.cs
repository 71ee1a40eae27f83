using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Describes how far an adjustable element may be moved or resized, and the 
	/// adjustment bars that are drawn while it is being adjusted.
	/// </summary>
	/// <remarks>
	/// <p class="body">Filled in by <see cref="UIElement.GetAdjustmentRange"/>. The deltas are 
	/// measured from the point where the adjustment started: <b>maxDeltaLeft</b> and 
	/// <b>maxDeltaUp</b> are zero or negative, <b>maxDeltaRight</b> and <b>maxDeltaDown</b> 
	/// zero or positive. A pair that is zero in both directions means that the element 
	/// cannot be adjusted along that axis. The adjustment bars are moved in place 
	/// as the mouse moves, so they are fields.</p>
	/// </remarks>
	public struct UIElementAdjustmentRangeParams
	{
		/// <summary>
		/// The farthest the element may be moved to the left (zero or negative).
		/// </summary>
		public int maxDeltaLeft;

		/// <summary>
		/// The farthest the element may be moved to the right (zero or positive).
		/// </summary>
		public int maxDeltaRight;

		/// <summary>
		/// The farthest the element may be moved up (zero or negative).
		/// </summary>
		public int maxDeltaUp;

		/// <summary>
		/// The farthest the element may be moved down (zero or positive).
		/// </summary>
		public int maxDeltaDown;

		/// <summary>
		/// The bar drawn while the element is adjusted up or down.
		/// </summary>
		public Rectangle upDownAdjustmentBar;

		/// <summary>
		/// The bar drawn while the element is adjusted left or right.
		/// </summary>
		public Rectangle leftRightAdjustmentBar;
	}
}
