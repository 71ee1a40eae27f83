using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// The actions that an <see cref="UltraScrollBar"/> can perform, for example through its key action mappings.
	/// </summary>
	/// <remarks>
	/// <p class="body">The values are numbered from 0 without gaps: their count sizes the key action mappings collection.</p>
	/// </remarks>
	public enum ScrollBarAction
	{
		/// <summary>
		/// Decrease the value by the small change.
		/// </summary>
		SmallDecrement	= 0,

		/// <summary>
		/// Increase the value by the small change.
		/// </summary>
		SmallIncrement	= 1,

		/// <summary>
		/// Decrease the value by the large change.
		/// </summary>
		LargeDecrement	= 2,

		/// <summary>
		/// Increase the value by the large change.
		/// </summary>
		LargeIncrement	= 3,

		/// <summary>
		/// Set the value to the minimum.
		/// </summary>
		First			= 4,

		/// <summary>
		/// Set the value to the largest value the scroll bar can reach.
		/// </summary>
		Last			= 5
	}
}
