using System;

namespace Infragistics.Win.UltraWinTabs
{
	#region TabScrollingEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="TabManager.TabScrolling"/> event.
	/// </summary>
	/// <param name="sender">The <see cref="TabManager"/> whose tabs are about to scroll.</param>
	/// <param name="e">The <see cref="TabScrollingEventArgs"/>; setting its Cancel property cancels the scroll.</param>
	public delegate void TabScrollingEventHandler(object sender, TabScrollingEventArgs e);

	#endregion // TabScrollingEventHandler

	#region TabScrolledEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="TabManager.TabScrolled"/> event.
	/// </summary>
	/// <param name="sender">The <see cref="TabManager"/> whose tabs were scrolled.</param>
	/// <param name="e">The <see cref="TabScrolledEventArgs"/> that describes the scroll.</param>
	public delegate void TabScrolledEventHandler(object sender, TabScrolledEventArgs e);

	#endregion // TabScrolledEventHandler
}
