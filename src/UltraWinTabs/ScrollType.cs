using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The kind of scrolling applied to the tabs of a tab strip.
	/// </summary>
	/// <remarks>
	/// <p class="body"><b>NextItem</b> and <b>PreviousItem</b> are other names for <b>Next</b> and 
	/// <b>Previous</b>: scrolling by a number of items (rows, with multiple rows of tabs).</p>
	/// </remarks>
	public enum ScrollType
	{
		/// <summary>
		/// Scroll to the first tab.
		/// </summary>
		First			= 0,

		/// <summary>
		/// Scroll to the last tab.
		/// </summary>
		Last			= 1,

		/// <summary>
		/// Scroll forward by the given number of tabs.
		/// </summary>
		Next			= 2,

		/// <summary>
		/// Scroll back by the given number of tabs.
		/// </summary>
		Previous		= 3,

		/// <summary>
		/// Scroll forward by the given number of pages.
		/// </summary>
		NextPage		= 4,

		/// <summary>
		/// Scroll back by the given number of pages.
		/// </summary>
		PreviousPage	= 5,

		/// <summary>
		/// The first displayed tab changed for another reason, such as a change of the selected tab.
		/// </summary>
		Other			= 6,

		/// <summary>
		/// Scroll forward by the given number of tabs. Same as <see cref="Next"/>.
		/// </summary>
		NextItem		= Next,

		/// <summary>
		/// Scroll back by the given number of tabs. Same as <see cref="Previous"/>.
		/// </summary>
		PreviousItem	= Previous
	}
}
