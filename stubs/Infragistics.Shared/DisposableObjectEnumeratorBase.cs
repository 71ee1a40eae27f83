// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class of the typed enumerators of the library's collections: it enumerates
	/// any IEnumerable.
	/// </summary>
	public abstract class DisposableObjectEnumeratorBase : IEnumerator
	{
		private IEnumerator enumerator;

		/// <summary>
		/// Creates an enumerator over the specified collection.
		/// </summary>
		protected DisposableObjectEnumeratorBase( IEnumerable collection )
		{
			if ( null == collection )
				throw new ArgumentNullException( "collection" );

			this.enumerator = collection.GetEnumerator();
		}

		/// <summary>
		/// The current item.
		/// </summary>
		public object Current
		{
			get { return this.enumerator.Current; }
		}

		/// <summary>
		/// Moves to the next item; returns false past the last one.
		/// </summary>
		public bool MoveNext()
		{
			return this.enumerator.MoveNext();
		}

		/// <summary>
		/// Moves before the first item.
		/// </summary>
		public void Reset()
		{
			this.enumerator.Reset();
		}
	}
}
