/*
 * Adapts the generic event manager to the UltraScrollBar by exposing overloads that take
 * UltraScrollBarEventIds or UltraScrollBarEventGroups and cast them to the integer indexes the
 * base class works with. Single events are enabled, disabled and tracked as in progress by id,
 * while groups map either to the base's all-events flag or to fixed index arrays. Those arrays are
 * built lazily and kept in static fields, so every manager instance shares them.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
	using System;
	using Infragistics.Win;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Infragistics.Shared;
	using Infragistics.Win.UltraWinScrollBar;

	/// <summary>
	/// Event manager for the UltraScrollBar control.
	/// </summary>
	public class UltraScrollBarEventManager : EventManagerBase
	{
		private static int[] beforeEventIndexes		= null;
		private static int[] afterEventIndexes		= null;

		private UltraScrollBar owningControl	= null;

		/// <summary>
		/// The base is sized with one slot per value defined in UltraScrollBarEventIds.
		/// </summary>
		public UltraScrollBarEventManager( UltraScrollBar owningControl ) : base ( System.Enum.GetValues( typeof( UltraScrollBarEventIds ) ).Length )
		{
			// A null owner throws before anything is stored, so the UltraScrollBar property never
			// returns null.
			if ( null == owningControl )
				throw new ArgumentNullException( );

			this.owningControl = owningControl;
		}
		[Browsable(false)]
		public UltraScrollBar UltraScrollBar 
		{ 
			get 
			{ 
				return this.owningControl; 
			} 
		}

		public bool InProgress( UltraScrollBarEventIds eventid )
		{
			return base.InProgress( (int)eventid );
		}

		public bool IsEnabled( UltraScrollBarEventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
		}

		public void SetEnabled( UltraScrollBarEventIds eventid, bool enabled )
		{
			base.SetEnabled( (int)eventid, enabled );
		}

		public bool IsEnabled( UltraScrollBarEventGroups group )
		{
			// AllEvents goes through the single base flag rather than an index list; an
			// unrecognized group reports false.
			switch ( group )
			{
				case UltraScrollBarEventGroups.AllEvents:
					return this.AllEventsEnabled;

				case UltraScrollBarEventGroups.BeforeEvents:
					return base.IsEnabled( this.BeforeEventIndexes );

				case UltraScrollBarEventGroups.AfterEvents:
					return base.IsEnabled( this.AfterEventIndexes );

				default:
					return false;
			}
		}

		public void SetEnabled( UltraScrollBarEventGroups group, bool enabled )
		{
			// An unrecognized group falls through the switch and changes nothing.
			switch ( group )
			{
				case UltraScrollBarEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;
					
				case UltraScrollBarEventGroups.BeforeEvents:
					base.SetEnabled( this.BeforeEventIndexes, enabled );
					break;

				case UltraScrollBarEventGroups.AfterEvents:
					base.SetEnabled( this.AfterEventIndexes, enabled );
					break;

			}
		}


		protected int[] AfterEventIndexes
		{
			get
			{
				// Built on first access and then reused, so the after group is ValueChanged and
				// Scroll for all instances.
				if ( null == UltraScrollBarEventManager.afterEventIndexes )
				{
					UltraScrollBarEventManager.afterEventIndexes = new int[] {
						(int) UltraScrollBarEventIds.ValueChanged,
						(int) UltraScrollBarEventIds.Scroll  } ;
				}

				return UltraScrollBarEventManager.afterEventIndexes;
			}
		}


		protected int[] BeforeEventIndexes
		{
			get
			{
				if ( null == UltraScrollBarEventManager.beforeEventIndexes )
				{
					// The before group holds a single index.
					UltraScrollBarEventManager.beforeEventIndexes = new int[] { 0 } ;
				}
				
				return UltraScrollBarEventManager.beforeEventIndexes;
			}
		}

		#region IncrementInProgress
		internal void IncrementInProgress( UltraScrollBarEventIds eventid )
		{
			base.IncrementInProgress( (int)eventid );
		}
		#endregion //IncrementInProgress	

		#region DecrementInProgress
		internal void DecrementInProgress( UltraScrollBarEventIds eventid )
		{
			base.DecrementInProgress( (int)eventid );
		}
		#endregion //DecrementInProgress		

		#region CanFireEvent
		/// <summary>
		/// Checks only the enabled flag and ignores whether the same event is already in progress.
		/// </summary>
		public bool CanFireEvent( UltraScrollBarEventIds eventid )
		{
			return this.IsEnabled( eventid );
		}

		#endregion //CanFireEvent

	}
}
