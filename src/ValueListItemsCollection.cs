using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// The collection of the <see cref="ValueListItem"/> objects of a <see cref="ValueList"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The items are kept in the order the <see cref="ValueList.SortStyle"/> of
	/// the value list asks for; with <b>ValueListSortStyle.None</b> they keep the order in which
	/// they were added. The indexes of the collection are those of that order.</p>
	/// </remarks>
	[Serializable()]
	[ListBindable( false )]
	public class ValueListItemsCollection : SubObjectsCollectionBase, ISerializable
	{
		#region Private Variables

		// The value list the items belong to.
		//
		private ValueList valueList = null;

		// The items in the order in which they were added; the sorted order is built from it.
		//
		private ArrayList addedItems = new ArrayList();

		// Set when the items must be sorted again before they are accessed.
		//
		private bool sortDirty = true;
		/// <summary>
		/// These record the styles the current order was built with.
		/// </summary>
		private ValueListSortStyle lastSortStyle = ValueListSortStyle.None;
		private ValueListDisplayStyle lastDisplayStyle = ValueListDisplayStyle.Default;

		// Cache of HasNullDataValues.
		//
		private bool hasNullDataValues = false;
		/// <summary>
		/// It starts dirty so the first read scans the items.
		/// </summary>
		private bool hasNullDataValuesDirty = true;

		#endregion Private Variables

		#region Constructors

		/// <summary>
		/// Initializes a new collection of the items of the specified value list.
		/// </summary>
		/// <param name="valueList">The value list the items belong to.</param>
		internal ValueListItemsCollection( ValueList valueList ) : base()
		{
			this.valueList = valueList;
		}

		/// <summary>
		/// Initializes a new instance of the collection with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized items.</param>
		/// <param name="context">The StreamingContext of the serialized stream.</param>
		protected ValueListItemsCollection( SerializationInfo info, StreamingContext context ) : base()
		{
			// Items are recognised by their type, not their entry name, and are added in the order
			// they are enumerated. Entries of other types, such as Count, are skipped. The value
			// list stays null until InitValueList is called.
			foreach ( SerializationEntry entry in info )
			{
				if ( null != entry.ObjectType && typeof( ValueListItem ).IsAssignableFrom( entry.ObjectType ) )
				{
					ValueListItem item = (ValueListItem)Utils.DeserializeProperty( entry, typeof( ValueListItem ), null );

					if ( null != item )
						this.InternalAddItem( item );
				}
				else if ( entry.Name == "Tag" )
				{
					this.DeserializeTag( entry );
				}
			}
		}

		#endregion Constructors

		#region ISerializable Members

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[i] );

			this.SerializeTag( info );
		}

		#endregion ISerializable Members

		#region Properties

		#region IsReadOnly

		/// <summary>
		/// Returns false: items can be added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		#endregion IsReadOnly

		#region Indexer

		/// <summary>
		/// Returns the item at the specified index.
		/// </summary>
		public ValueListItem this[ int index ]
		{
			get
			{
				// Sorting first makes the index refer to the sorted order, not to the order of
				// adding.
				this.SortItems();

				return (ValueListItem)this.GetItem( index );
			}
		}

		#endregion Indexer

		#region All

		/// <summary>
		/// All the items in the collection, in the order of the collection.
		/// </summary>
		public override object[] All
		{
			get
			{
				this.SortItems();

				return base.All;
			}
			set
			{
				// The order is derived from the order of adding and the sort style, so it cannot
				// be set directly.
				throw new NotSupportedException();
			}
		}

		#endregion All

		#region HasNullDataValues

		/// <summary>
		/// Returns true if an item has a null or DBNull <see cref="ValueListItem.DataValue"/>, so that
		/// a null value can be found in the list.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasNullDataValues
		{
			get
			{
				if ( this.hasNullDataValuesDirty )
				{
					// The cache is marked clean before the scan, and every add, remove, clear or
					// DataValue change marks it dirty again.
					this.hasNullDataValuesDirty = false;
					this.hasNullDataValues = false;

					// This scans addedItems rather than the sorted list, so reading the flag never
					// triggers a sort.
					foreach ( ValueListItem item in this.addedItems )
					{
						if ( null == item.DataValue || item.DataValue is DBNull )
						{
							this.hasNullDataValues = true;
							break;
						}
					}
				}

				return this.hasNullDataValues;
			}
		}

		#endregion HasNullDataValues

		#endregion Properties

		#region Methods

		#region Add

		/// <summary>
		/// Adds an item with the specified data value, whose display text is the value as text,
		/// and returns it. If the value is a <see cref="ValueListItem"/>, that item itself is added.
		/// </summary>
		/// <param name="dataValue">The data value of the new item, or the item to add.</param>
		/// <returns>The item added.</returns>
		public ValueListItem Add( object dataValue )
		{
			ValueListItem item = dataValue as ValueListItem;

			if ( null == item )
			{
				item = new ValueListItem( this.valueList );
				item.DataValue = dataValue;

				// A null or DBNull value gets no display text.
				if ( null != dataValue && !( dataValue is DBNull ) )
					item.DisplayText = dataValue.ToString();
			}
			else if ( null != this.valueList )
			{
				// An existing item is rebound to this value list.
				item.InitValueList( this.valueList );
			}

			this.InternalAddItem( item );

			this.NotifyItemsChanged( ValueListPropIds.Add );

			return item;
		}

		/// <summary>
		/// Adds an item with the specified data value and display text and returns it.
		/// </summary>
		/// <param name="dataValue">The data value of the new item.</param>
		/// <param name="displayText">The display text of the new item.</param>
		/// <returns>The item added.</returns>
		public ValueListItem Add( object dataValue, string displayText )
		{
			ValueListItem item = new ValueListItem( this.valueList );
			item.DataValue = dataValue;
			item.DisplayText = displayText;

			this.InternalAddItem( item );

			this.NotifyItemsChanged( ValueListPropIds.Add );

			return item;
		}

		private void InternalAddItem( ValueListItem item )
		{
			// The subscription is what lets a later DataValue or DisplayText change of the item
			// re-sort the list and refresh the null cache.
			item.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.addedItems.Add( item );
			// The new item goes to the end of the base list. Its sorted place is set on the next
			// access.
			this.InternalAdd( item );

			this.DirtySortFlag();
			this.hasNullDataValuesDirty = true;
		}

		#endregion Add

		#region Remove

		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="item">The item to remove.</param>
		public void Remove( ValueListItem item )
		{
			// Removing an item from a sorted list leaves the rest in order, so no re-sort is
			// flagged.
			if ( null == item || !this.Contains( item ) )
				return;

			item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.addedItems.Remove( item );
			this.InternalRemove( item );
			this.hasNullDataValuesDirty = true;

			this.NotifyItemsChanged( ValueListPropIds.Remove );
		}

		#endregion Remove

		#region IndexOf

		/// <summary>
		/// Returns the index of the specified item, or -1 if the collection doesn't hold it.
		/// </summary>
		/// <param name="item">The item to look for.</param>
		public int IndexOf( ValueListItem item )
		{
			// Sorting first keeps the index consistent with the indexer.
			this.SortItems();

			return base.IndexOf( item );
		}

		#endregion IndexOf

		#region Clear

		/// <summary>
		/// Removes all the items.
		/// </summary>
		public void Clear()
		{
			// Handlers are detached before the list is emptied, while the items can still be
			// reached.
			foreach ( ValueListItem item in this.addedItems )
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.addedItems.Clear();
			this.InternalClear();
			this.hasNullDataValuesDirty = true;

			this.NotifyItemsChanged( ValueListPropIds.Clear );
		}

		#endregion Clear

		#region NotifyItemsChanged

		/// <summary>
		/// Notifies the listeners of the collection that items were added or removed, and raises
		/// the <see cref="ValueList.ListChanged"/> event of the value list.
		/// </summary>
		private void NotifyItemsChanged( ValueListPropIds propId )
		{
			this.NotifyPropChange( propId );

			if ( null != this.valueList )
				this.valueList.OnListChanged( new ValueListChangedEventArgs() );
		}

		#endregion NotifyItemsChanged

		#region Sorting

		/// <summary>
		/// Marks the items to be sorted again before they are next accessed.
		/// </summary>
		internal void DirtySortFlag()
		{
			this.sortDirty = true;
		}

		/// <summary>
		/// Puts the items in the order that the sort style of the value list asks for, if they
		/// are not in it already.
		/// </summary>
		internal void SortItems()
		{
			// Without a value list the items are never sorted and keep the order of adding.
			ValueListSortStyle sortStyle = null != this.valueList ? this.valueList.SortStyle : ValueListSortStyle.None;
			ValueListDisplayStyle displayStyle = null != this.valueList ? this.valueList.DisplayStyle : ValueListDisplayStyle.Default;

			// The flag alone is not enough. A change of the sort style or display style of the
			// value list since the last sort also re-sorts, even when nothing called
			// DirtySortFlag.
			if ( !this.sortDirty && sortStyle == this.lastSortStyle && displayStyle == this.lastDisplayStyle )
				return;

			this.sortDirty = false;
			this.lastSortStyle = sortStyle;
			this.lastDisplayStyle = displayStyle;

			// The sort works on a copy so that addedItems keeps the order of adding. Every later
			// re-sort, and the None style, start from that order.
			ArrayList items = new ArrayList( this.addedItems );

			if ( ValueListSortStyle.None != sortStyle && items.Count > 1 )
			{
				// The value list cannot be null here, because a missing value list gives the style
				// None. Ascending versus by-value ordering comes from SortByValue, not from the
				// style name.
				bool byValue = ( (IValueList)this.valueList ).SortByValue;

				bool descending = ValueListSortStyle.Descending == sortStyle ||
					ValueListSortStyle.DescendingByValue == sortStyle;

				items.Sort( new ItemComparer( this.addedItems, byValue, descending ) );
			}

			// This replaces the base list in place. Indexes from before a re-sort may point to
			// other items afterwards.
			this.List.Clear();
			this.List.AddRange( items );
		}

		#endregion Sorting

		#region Find

		/// <summary>
		/// Returns the item whose data value matches the specified value.
		/// </summary>
		/// <param name="lastIndex">The index of the item to test first; returns the index of the item found, or -1.</param>
		/// <param name="dataValue">The data value to look for.</param>
		/// <returns>The item found, or null.</returns>
		internal ValueListItem GetItemFromDataValue( ref int lastIndex, object dataValue )
		{
			this.SortItems();

			return this.FindItem( ref lastIndex, FindMode.DataValue, dataValue, 0 );
		}

		/// <summary>
		/// Returns the item whose data value, as text, is the specified text.
		/// </summary>
		/// <param name="lastIndex">The index of the item to test first; returns the index of the item found, or -1.</param>
		/// <param name="text">The data value as text.</param>
		/// <returns>The item found, or null.</returns>
		internal ValueListItem GetItemFromDataValue( ref int lastIndex, string text )
		{
			this.SortItems();

			if ( null == text )
			{
				lastIndex = -1;
				return null;
			}

			return this.FindItem( ref lastIndex, FindMode.DataValueText, text, 0 );
		}

		private bool DoesDataValueTextMatch( ValueListItem item, string text )
		{
			// Either a match of the data value or a case-insensitive match of the displayed string
			// is enough.
			return item.DoesDataValueMatch( text ) ||
				0 == string.Compare( text, item.DisplayString, true, CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// Returns the item whose display text is the specified text or, for a partial search,
		/// starts with it.
		/// </summary>
		/// <param name="lastIndex">For an exact search, the index of the item to test first; returns the index of the item found, or -1.</param>
		/// <param name="text">The text to look for.</param>
		/// <param name="beginAtIndex">The index of the first item searched; -1 searches from the first item.</param>
		/// <param name="partial">True to find an item whose text starts with the text.</param>
		/// <returns>The item found, or null.</returns>
		internal ValueListItem GetItemFromDisplayText( ref int lastIndex, string text, int beginAtIndex, bool partial )
		{
			this.SortItems();

			// An empty text finds nothing in a display text search.
			if ( null == text || 0 == text.Length )
			{
				lastIndex = -1;
				return null;
			}

			return this.FindItem( ref lastIndex, partial ? FindMode.PartialDisplayText : FindMode.DisplayText,
				text, beginAtIndex );
		}

		/// <summary>
		/// Returns the item that displays exactly the specified text (compared without regard to case).
		/// </summary>
		/// <param name="lastIndex">The index of the item to test first; returns the index of the item found, or -1.</param>
		/// <param name="text">The text to look for.</param>
		/// <returns>The item found, or null.</returns>
		internal ValueListItem GetItemFromDisplayTextOnly( ref int lastIndex, string text )
		{
			this.SortItems();

			if ( null == text )
			{
				lastIndex = -1;
				return null;
			}

			return this.FindItem( ref lastIndex, FindMode.DisplayTextOnly, text, 0 );
		}

		/// <summary>
		/// The ways in which <see cref="FindItem"/> matches an item.
		/// </summary>
		private enum FindMode
		{
			/// <summary>The item's data value matches the value.</summary>
			DataValue,

			/// <summary>The item's data value, as text, or its display text is the text (compared without regard to case).</summary>
			DataValueText,

			/// <summary>The item's text is the text.</summary>
			DisplayText,

			/// <summary>The item's text starts with the text; the item at the last index is not tested first.</summary>
			PartialDisplayText,

			/// <summary>The item's display text is the text (compared without regard to case).</summary>
			DisplayTextOnly
		}

		/// <summary>
		/// Returns true if the item matches the value in the specified way.
		/// </summary>
		private bool DoesItemMatch( ValueListItem item, FindMode mode, object value )
		{
			switch ( mode )
			{
				case FindMode.DataValue:
					return item.DoesDataValueMatch( value );
				case FindMode.DataValueText:
					return this.DoesDataValueTextMatch( item, (string)value );
				case FindMode.DisplayText:
					return item.DoesTextMatch( (string)value, false );
				case FindMode.PartialDisplayText:
					return item.DoesTextMatch( (string)value, true );
				default:
					// This is FindMode.DisplayTextOnly.
					return 0 == string.Compare( (string)value, item.DisplayString, true, CultureInfo.CurrentCulture );
			}
		}

		/// <summary>
		/// Returns the item at the last index if it matches (except for a partial search), else the
		/// first item, from the specified index on, that matches.
		/// </summary>
		/// <param name="lastIndex">The index of the item to test first; returns the index of the item found, or -1.</param>
		/// <param name="mode">The way in which an item matches the value.</param>
		/// <param name="value">The value to look for.</param>
		/// <param name="beginAtIndex">The index of the first item searched; -1 searches from the first item.</param>
		/// <returns>The item found, or null.</returns>
		private ValueListItem FindItem( ref int lastIndex, FindMode mode, object value, int beginAtIndex )
		{
			// The item at lastIndex is tried first, and lastIndex then stays as it is. A partial
			// search skips this step so that the first match from beginAtIndex wins.
			if ( FindMode.PartialDisplayText != mode && lastIndex >= 0 && lastIndex < this.Count &&
				this.DoesItemMatch( this[lastIndex], mode, value ) )
				return this[lastIndex];

			// A beginAtIndex of -1 or less starts at the first item.
			for ( int i = Math.Max( 0, beginAtIndex ); i < this.Count; i++ )
			{
				if ( this.DoesItemMatch( this[i], mode, value ) )
				{
					lastIndex = i;
					return this[i];
				}
			}

			lastIndex = -1;
			return null;
		}

		/// <summary>
		/// Returns the first item that has an image in its appearance, or null.
		/// </summary>
		internal ValueListItem FindFirstPicture()
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				ValueListItem item = this[i];

				if ( item.HasAppearance && null != item.Appearance.Image )
					return item;
			}

			return null;
		}

		#endregion Find

		#region InitValueList, InitAppearanceHolders, InitializeFrom

		/// <summary>
		/// Makes the specified value list the one the collection and its items belong to.
		/// </summary>
		internal void InitValueList( ValueList valueList )
		{
			// The sort style comes from the value list, so a new value list needs a re-sort.
			this.valueList = valueList;
			this.DirtySortFlag();

			foreach ( ValueListItem item in this.addedItems )
				item.InitValueList( valueList );
		}

		/// <summary>
		/// Hands the appearances collection of the value list to the appearance holders of the items.
		/// </summary>
		internal void InitAppearanceHolders()
		{
			foreach ( ValueListItem item in this.addedItems )
				item.InitAppearanceHolders();
		}

		/// <summary>
		/// Replaces the items with copies of the items of the source collection.
		/// </summary>
		internal void InitializeFrom( ValueListItemsCollection source )
		{
			// Clearing sends its own Clear notification. The copies added after it send a single
			// Add notification at the end.
			this.Clear();

			foreach ( ValueListItem sourceItem in source.addedItems )
			{
				ValueListItem item = new ValueListItem( this.valueList );
				item.InitializeFrom( sourceItem );

				// InternalAddItem avoids one notification per copied item.
				this.InternalAddItem( item );
			}

			// The tag is copied only when the source would serialize it.
			if ( source.ShouldSerializeTag() )
				this.tagValue = source.Tag;

			this.NotifyItemsChanged( ValueListPropIds.Add );
		}

		#endregion InitValueList, InitAppearanceHolders, InitializeFrom

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when an item has changed: re-sorts on a change of its text or value and
		/// notifies the value list.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( propChange.PropId is ValueListPropIds )
			{
				switch ( (ValueListPropIds)propChange.PropId )
				{
					case ValueListPropIds.DataValue:
						this.hasNullDataValuesDirty = true;
						this.DirtySortFlag();
						break;

					case ValueListPropIds.DisplayText:
						this.DirtySortFlag();
						break;
				}
			}

			// Every change of an item is passed on as Value, including changes whose id is not a
			// ValueListPropIds.
			this.NotifyPropChange( ValueListPropIds.Value, propChange );
		}

		#endregion OnSubObjectPropChanged

		#region OnDispose

		/// <summary>
		/// Disposes the items.
		/// </summary>
		protected override void OnDispose()
		{
			foreach ( ValueListItem item in this.addedItems )
			{
				// The item is unsubscribed before it is disposed, so a disposed item no longer
				// reaches this collection.
				item.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				item.Dispose();
			}

			this.addedItems.Clear();
			this.InternalClear();

			// The base is disposed last, after the items and both lists are emptied.
			base.OnDispose();
		}

		#endregion OnDispose

		#endregion Methods

		#region ItemComparer

		// Orders the items by display text or by data value; items that compare equal keep
		// the order in which they were added.
		//
		private class ItemComparer : IComparer
		{
			private Hashtable addedOrder;
			private bool byValue;
			private bool descending;

			internal ItemComparer( ArrayList addedItems, bool byValue, bool descending )
			{
				this.addedOrder = new Hashtable( addedItems.Count );
				this.byValue = byValue;
				this.descending = descending;

				// If one item was added twice, it keeps the index of its last addition.
				for ( int i = 0; i < addedItems.Count; i++ )
					this.addedOrder[ addedItems[i] ] = i;
			}

			public int Compare( object x, object y )
			{
				ValueListItem item1 = (ValueListItem)x;
				ValueListItem item2 = (ValueListItem)y;

				int result = this.byValue
					? CompareDataValues( item1.DataValue, item2.DataValue )
					: string.Compare( item1.DisplayString, item2.DisplayString, true, CultureInfo.CurrentCulture );

				// The sign is flipped before the tie-break, so equal items stay in the order of
				// adding even in a descending sort.
				if ( this.descending )
					result = -result;

				if ( 0 == result )
					result = ( (int)this.addedOrder[ item1 ] ).CompareTo( (int)this.addedOrder[ item2 ] );

				return result;
			}

			private static int CompareDataValues( object value1, object value2 )
			{
				bool isNull1 = null == value1 || value1 is DBNull;
				bool isNull2 = null == value2 || value2 is DBNull;

				// Null and DBNull are equal to each other and come before every other value in
				// ascending order.
				if ( isNull1 || isNull2 )
					return isNull1 == isNull2 ? 0 : ( isNull1 ? -1 : 1 );

				// CompareTo is used only when both values have the same type. Otherwise the values
				// are compared as text, ignoring case. For example, int 2 against long 10 compares
				// "2" with "10", so 2 sorts after 10.
				if ( value1.GetType() == value2.GetType() && value1 is IComparable )
					return ( (IComparable)value1 ).CompareTo( value2 );

				return string.Compare( value1.ToString(), value2.ToString(), true, CultureInfo.CurrentCulture );
			}
		}

		#endregion ItemComparer
	}
}
