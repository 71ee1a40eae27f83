using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Identifies the events of the <see cref="UltraScrollBar"/> control.
	/// </summary>
	/// <remarks>
	/// <p class="body">The values are numbered from 0 without gaps: the <see cref="UltraScrollBarEventManager"/> 
	/// uses them as indexes and their count as its number of events.</p>
	/// </remarks>
	public enum UltraScrollBarEventIds
	{
		/// <summary>
		/// The Scroll event.
		/// </summary>
		Scroll				= 0,

		/// <summary>
		/// The ValueChanged event.
		/// </summary>
		ValueChanged		= 1,

		/// <summary>
		/// The MouseEnterElement event.
		/// </summary>
		MouseEnterElement	= 2,

		/// <summary>
		/// The MouseLeaveElement event.
		/// </summary>
		MouseLeaveElement	= 3
	}
}
