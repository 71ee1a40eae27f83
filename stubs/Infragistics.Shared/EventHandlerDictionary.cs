// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Holds event handlers by key, combining the handlers added under the same key.
	/// </summary>
	public class EventHandlerDictionary
	{
		private Hashtable handlers;

		/// <summary>
		/// Creates a dictionary sized for the specified number of keys.
		/// </summary>
		public EventHandlerDictionary( int capacity )
		{
			this.handlers = new Hashtable( Math.Max( 1, capacity ) );
		}

		/// <summary>
		/// Adds a handler under the specified key.
		/// </summary>
		public void AddHandler( object key, Delegate handler )
		{
			this.handlers[ key ] = Delegate.Combine( this[ key ], handler );
		}

		/// <summary>
		/// Removes a handler from the specified key.
		/// </summary>
		public void RemoveHandler( object key, Delegate handler )
		{
			Delegate remaining = Delegate.Remove( this[ key ], handler );

			if ( null == remaining )
				this.handlers.Remove( key );
			else
				this.handlers[ key ] = remaining;
		}

		/// <summary>
		/// Returns the handlers under the specified key, or null.
		/// </summary>
		public Delegate this[ object key ]
		{
			get { return this.handlers[ key ] as Delegate; }
		}
	}
}
