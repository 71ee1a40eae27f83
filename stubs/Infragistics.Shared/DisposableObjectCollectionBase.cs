// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class of the library's collections: an ArrayList with change notification and
	/// the ICollection / IList members the derived collections do not write themselves.
	/// </summary>
	public abstract class DisposableObjectCollectionBase : SubObjectBase, ICollection
	{
		#region Members

		private ArrayList list = null;

		#endregion // Members

		#region List

		/// <summary>
		/// The list that holds the items, created with <see cref="InitialCapacity"/>.
		/// </summary>
		protected ArrayList List
		{
			get
			{
				if ( null == this.list )
					this.list = new ArrayList( Math.Max( 0, this.InitialCapacity ) );

				return this.list;
			}
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected virtual int InitialCapacity
		{
			get { return 10; }
		}

		#endregion // List

		#region Count, IsReadOnly, All

		/// <summary>
		/// The number of items in the collection.
		/// </summary>
		public virtual int Count
		{
			get { return null == this.list ? 0 : this.list.Count; }
		}

		/// <summary>
		/// Returns true if the collection can't be changed through its IList members.
		/// </summary>
		public abstract bool IsReadOnly { get; }

		/// <summary>
		/// An array of all the items, created by <see cref="CreateArray"/>.
		/// </summary>
		public virtual object[] All
		{
			get
			{
				object[] array = this.CreateArray();

				if ( null != this.list )
					this.list.CopyTo( 0, array, 0, Math.Min( array.Length, this.list.Count ) );

				return array;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Creates the array that <see cref="All"/> fills: an object array of Count elements.
		/// </summary>
		protected virtual object[] CreateArray()
		{
			return new object[ this.Count ];
		}

		#endregion // Count, IsReadOnly, All

		#region Item access

		/// <summary>
		/// Returns the item at the specified index.
		/// </summary>
		protected object GetItem( int index )
		{
			return this.List[ index ];
		}

		/// <summary>
		/// Returns true if the collection holds the specified item.
		/// </summary>
		public bool Contains( object value )
		{
			return null != this.list && this.list.Contains( value );
		}

		/// <summary>
		/// Returns the index of the specified item, or -1.
		/// </summary>
		public int IndexOf( object value )
		{
			return null == this.list ? -1 : this.list.IndexOf( value );
		}

		/// <summary>
		/// Copies the items to the array, starting at the specified index.
		/// </summary>
		public void CopyTo( Array array, int index )
		{
			this.List.CopyTo( array, index );
		}

		#endregion // Item access

		#region Internal changes

		/// <summary>
		/// Appends an item and returns its index.
		/// </summary>
		protected int InternalAdd( object value )
		{
			return this.List.Add( value );
		}

		/// <summary>
		/// Inserts an item at the specified index.
		/// </summary>
		protected void InternalInsert( int index, object value )
		{
			this.List.Insert( index, value );
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		protected void InternalRemove( object value )
		{
			this.List.Remove( value );
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		protected void InternalRemoveAt( int index )
		{
			this.List.RemoveAt( index );
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		protected void InternalClear()
		{
			if ( null != this.list )
				this.list.Clear();
		}

		#endregion // Internal changes

		#region Enumeration and ICollection

		/// <summary>
		/// Returns an enumerator over the items.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.All.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}

		int ICollection.Count
		{
			get { return this.Count; }
		}

		#endregion // Enumeration and ICollection
	}
}
