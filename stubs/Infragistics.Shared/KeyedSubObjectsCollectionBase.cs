// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class of collections of keyed sub-objects: items are found by index or by key,
	/// and no two items share a key (compared without regard to case).
	/// </summary>
	public abstract class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
	{
		#region GetItem (key)

		/// <summary>
		/// Returns the item with the specified key; throws an ArgumentException when no
		/// item has it.
		/// </summary>
		protected object GetItem( string key )
		{
			object item = this.FindByKey( key );

			if ( null == item )
				throw new ArgumentException( "Key not found: " + key, "key" );

			return item;
		}

		internal KeyedSubObjectBase FindByKey( string key )
		{
			if ( null == key || key.Length == 0 )
				return null;

			for ( int i = 0; i < this.Count; i++ )
			{
				KeyedSubObjectBase item = this.List[ i ] as KeyedSubObjectBase;

				if ( null != item && null != item.Key &&
					string.Compare( item.Key, key, true, System.Globalization.CultureInfo.InvariantCulture ) == 0 )
					return item;
			}

			return null;
		}

		/// <summary>
		/// Throws an ArgumentException if an item already has the specified key.
		/// </summary>
		protected void ValidateKeyDoesNotExist( string key )
		{
			if ( null != this.FindByKey( key ) )
				throw new ArgumentException( "Key already exists in the collection: " + key, "key" );
		}

		#endregion // GetItem (key)

		#region Internal changes

		/// <summary>
		/// Appends a keyed item after checking that its key is unique, and makes this
		/// collection its primary collection.
		/// </summary>
		protected new int InternalAdd( object value )
		{
			this.OnAdding( value );
			return base.InternalAdd( value );
		}

		/// <summary>
		/// Inserts a keyed item after checking that its key is unique, and makes this
		/// collection its primary collection.
		/// </summary>
		protected new void InternalInsert( int index, object value )
		{
			this.OnAdding( value );
			base.InternalInsert( index, value );
		}

		/// <summary>
		/// Removes an item.
		/// </summary>
		protected new void InternalRemove( object value )
		{
			this.OnRemoving( value );
			base.InternalRemove( value );
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		protected new void InternalRemoveAt( int index )
		{
			this.OnRemoving( this.List[ index ] );
			base.InternalRemoveAt( index );
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		protected new void InternalClear()
		{
			for ( int i = 0; i < this.Count; i++ )
				this.OnRemoving( this.List[ i ] );

			base.InternalClear();
		}

		private void OnAdding( object value )
		{
			KeyedSubObjectBase item = value as KeyedSubObjectBase;

			if ( null == item )
				return;

			KeyedSubObjectBase existing = this.FindByKey( item.Key );

			if ( null != existing && existing != item )
				throw new ArgumentException( "Key already exists in the collection: " + item.Key, "value" );

			if ( null == item.PrimaryCollection )
				item.PrimaryCollection = this;
		}

		private void OnRemoving( object value )
		{
			KeyedSubObjectBase item = value as KeyedSubObjectBase;

			if ( null != item && item.PrimaryCollection == this )
				item.PrimaryCollection = null;
		}

		#endregion // Internal changes
	}
}
