// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Keeps, for each event of a control (by index), whether it is enabled and how many
	/// times it is in progress, so that a control can suppress events and avoid recursion.
	/// </summary>
	public abstract class EventManagerBase
	{
		private bool[] disabled;
		private int[] inProgress;
		private bool allEventsEnabled = true;

		/// <summary>
		/// Creates a manager for the specified number of events.
		/// </summary>
		protected EventManagerBase( int eventCount )
		{
			this.disabled = new bool[ eventCount ];
			this.inProgress = new int[ eventCount ];
		}

		/// <summary>
		/// Enables or disables all events at once. While false, no event is enabled.
		/// </summary>
		public bool AllEventsEnabled
		{
			get { return this.allEventsEnabled; }
			set { this.allEventsEnabled = value; }
		}

		/// <summary>
		/// Returns true if the event is enabled (and all events are).
		/// </summary>
		protected bool IsEnabled( int eventIndex )
		{
			return this.allEventsEnabled && !this.disabled[ eventIndex ];
		}

		/// <summary>
		/// Returns true if every one of the events is enabled.
		/// </summary>
		protected bool IsEnabled( int[] eventIndexes )
		{
			for ( int i = 0; i < eventIndexes.Length; i++ )
			{
				if ( !this.IsEnabled( eventIndexes[i] ) )
					return false;
			}

			return this.allEventsEnabled;
		}

		/// <summary>
		/// Enables or disables one event.
		/// </summary>
		protected void SetEnabled( int eventIndex, bool enabled )
		{
			this.disabled[ eventIndex ] = !enabled;
		}

		/// <summary>
		/// Enables or disables each of the events.
		/// </summary>
		protected void SetEnabled( int[] eventIndexes, bool enabled )
		{
			for ( int i = 0; i < eventIndexes.Length; i++ )
				this.SetEnabled( eventIndexes[i], enabled );
		}

		/// <summary>
		/// Returns true while the event is being raised.
		/// </summary>
		protected bool InProgress( int eventIndex )
		{
			return this.inProgress[ eventIndex ] > 0;
		}

		/// <summary>
		/// Marks the start of raising the event.
		/// </summary>
		protected void IncrementInProgress( int eventIndex )
		{
			this.inProgress[ eventIndex ]++;
		}

		/// <summary>
		/// Marks the end of raising the event.
		/// </summary>
		protected void DecrementInProgress( int eventIndex )
		{
			if ( this.inProgress[ eventIndex ] > 0 )
				this.inProgress[ eventIndex ]--;
		}
	}
}
