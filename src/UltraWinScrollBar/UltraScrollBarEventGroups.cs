using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Groups of <see cref="UltraScrollBar"/> events that the <see cref="UltraScrollBarEventManager"/> 
	/// can enable or disable together.
	/// </summary>
	public enum UltraScrollBarEventGroups
	{
		/// <summary>
		/// All events.
		/// </summary>
		AllEvents		= 0,

		/// <summary>
		/// The events raised before an action.
		/// </summary>
		BeforeEvents	= 1,

		/// <summary>
		/// The events raised after an action.
		/// </summary>
		AfterEvents		= 2
	}
}
