using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.ComponentModel.Design;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win
{
	/// <summary>
	/// A Collection of ValueList objects
	/// </summary>
	[Serializable()]
	[ListBindable( false )]
	public class ValueListsCollection : KeyedSubObjectsCollectionBase, IList, ISerializable
	{
		private int initialCapacity = 10;
	
		// internal reference to our appearances collection
		private AppearancesCollection appearances = null;

		/// <summary>
		/// Constructor, intializes the control if passed, not required.
		/// </summary>
		/// <param name="appearances">Appearances collection object</param>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public ValueListsCollection( AppearancesCollection appearances ) : base( )
		{
			this.appearances = appearances;
		}

		/// <summary>
		/// This gets called in the objects' destructor
		/// before it gets bumped off the heap.
		/// </summary>
		protected override void OnDispose ( ) 
		{
			foreach ( ValueList valueList in this )
			{
				// The list is unhooked before it is disposed, so the collection receives no
				// notifications from a list being torn down.
				valueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				valueList.Dispose( );
			}

			this.InternalClear( );
		}

		/// <summary>
		/// Property: returns true if the collection is readonly.
		/// </summary>
		public override bool IsReadOnly 
		{
			get
			{
				// Need to return false here since we need to create value lists
				// on demand. 
				// 
				return false;
			}
		}

		/// <summary>
		/// Default indexer. Gets the ValueList at the specified index.
		/// </summary>
		public ValueList this[int index] 
		{
			get
			{
				return (ValueList)this.GetItem(index);
			}
		}

		/// <summary>
		/// Member of IList interface. Use natural indexer property instead by
		/// referencing collection object explicitly versus using an interface cast.
		/// </summary>
		object IList.this[int index] 
		{
			get
			{
				return this.GetItem(index);
			}
			set
			{
				// Items cannot be replaced in place. Use RemoveAt followed by Insert instead.
				throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_131"));
			}
		}

		/// <summary>
		/// Default indexer. Gets the ValueList at the specified key.
		/// </summary>
		public ValueList this[string key] 
		{
			get
			{
				return (ValueList)this.GetItem(key);
			}
		}
	
		/// <summary>
		/// Constructor used by deserialization
		/// </summary>
		/// <param name="info">A SerializationInfo object that contains the information required to serialize the ValueListsCollection object.</param>
		/// <param name="context">A StreamingContext object that contains the source and destination of the serialized stream associated with the ValueListsCollection object.</param>
		protected ValueListsCollection( SerializationInfo info, StreamingContext context ) : base( )
		{
			// Loop through all the entries of the serialization info object
			// and de-serialize all the value lists.
			//
			foreach ( SerializationEntry de in info )
			{
				// Lists are recognised by their type, not by entry name, so the index names
				// written by GetObjectData only need to be unique. Entries that are not lists are
				// matched by name, and unknown names are ignored.
				if ( de.ObjectType == typeof(ValueList) ||
					de.ObjectType.IsSubclassOf( typeof(ValueList) ) )
				{
					// If the item being de-serialized is a value list then de-serialize
					// the value list and add it to the collection.
					//
					ValueList valueList = (ValueList)Infragistics.Shared.Serialization.Utils.DeserializeProperty( de, typeof(ValueList), null );

					// Deserialized lists are added without setting Collection, appearances or the
					// change subscription. InitAppearances does all three for every list.
					if ( valueList != null )
						this.InternalAdd( valueList );
				}
				else
				{
					switch ( de.Name )
					{
						case "Count" :
							// Count only ever raises the capacity hint and never lowers it below
							// the current value. A stored Count of 3 leaves it at 10, and a Count
							// of 25 makes it 25.
							this.initialCapacity = Math.Max( this.initialCapacity, (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( de, typeof( int ), this.initialCapacity ) );
							break;
						case "Tag" :
							this.DeserializeTag( de );
							break;
					}
				}
			}
		}

		/// <summary>
		/// ISerializable Interface implementation
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialize the count
			//
			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", this.Count );

			// Serialize the value lists
			//
			for ( int i = 0; i < this.Count; i++ )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString(), this[i] );

			// Serialize the tag property.
			//
			this.SerializeTag( info );

			// Call virtual method	
			//
			this.GetObjectData( info, context );
		}
		#region IList Members
		/// <summary>
		/// Implementation of IList.Add
		/// </summary>
		/// <param name="value">An object to be added to the End of the collection's Array</param>
		/// <returns>An integer indicating the index in the array where the item was added</returns>
		public int Add(object value)
		{
			if ( value == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_122") );

			ValueList ValueList = value as ValueList;

			if ( ValueList == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LER_ArgumentException_138", value.GetType().Name ) );

			// Appearances are attached before the list joins the collection. An item that is not a
			// ValueList throws before any state changes.
			ValueList.InitAppearances( this.appearances );

			ValueList.Collection = this;
			ValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			return this.InternalAdd( ValueList );
		}

		/// <summary>
		/// Returns the index of the specified item in the collection.
		/// </summary>
		/// <param name="valueList">The ValueList object for which the index in the collection is to be returned</param>
		/// <returns>An integer indicating the index of the item in the collection</returns>
		public int IndexOf( ValueList valueList )
		{
			return base.IndexOf( valueList );
		}

		/// <summary>
		/// Returns true if the specified item is contained in the collection.
		/// </summary>
		/// <param name="valueList">The ValueList object for which is to be checked in the collection.</param>
		/// <returns>True if the specified item is contained in the collection.</returns>
		public bool Contains( ValueList valueList )
		{
			return base.Contains( valueList );
		}

		/// <summary>
		/// Inserts an object in the collection at the specified index.
		/// </summary>
		/// <param name="index">The index of the appearance collection where we are to insert this object</param>
		/// <param name="valueList">An valueList object to be inserted in the collection.</param>
		public void Insert(int index, ValueList valueList)
		{
			((IList)this).Insert( index, valueList );
		}
		void IList.Insert(int index, object value)
		{
			if ( value == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_122") );

            ValueList ValueList = value as ValueList;

			if ( ValueList == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LER_ArgumentException_138", value.GetType().Name ) );
        
			ValueList.InitAppearances( this.appearances );

			ValueList.Collection = this;
            ValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalInsert( index, ValueList );
		}

		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="valueList">The ValueList object to be removed from the collection.</param>
		public void Remove(ValueList valueList)
		{
			((IList)this).Remove( valueList );
		}
		void IList.Remove( object valueList )
		{
			if ( valueList == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_130") );

			ValueList ValueList = valueList as ValueList;

			if ( ValueList == null )
				throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_125", valueList.GetType().Name ) );

			// The handler is unhooked before removal so the collection stops forwarding this
			// list's changes.
			ValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove( ValueList );
		}

		/// <summary>
		/// Removes the item from the collection located at the specified index.
		/// </summary>
		/// <param name="index">Index at which the value is to be removed.</param>
		public void RemoveAt(int index)
		{
			// Index equal to Count is rejected, so valid indexes are 0 to Count - 1.
			if ( index >= this.Count || index < 0 )
				throw new ArgumentException( Shared.SR.GetString( "LE_ArgumentException_126" ) );

			// The item is read before removal, because afterwards the index no longer refers to
			// it.
			ValueList ValueList = this[index];

			this.InternalRemoveAt( index );

			if ( ValueList != null )
				ValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}
		#endregion
		#region private override methods

		/// <summary>
		/// This method is generally used to set the appearances collection object if
		/// it wasn't passed in the constructor. Useful for setting up the initial relationship.
		/// </summary>
		/// <param name="appearances"></param>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void InitAppearances(AppearancesCollection appearances) 
		{
			this.appearances = appearances;

			// Every list in the collection gets its Collection, appearances and change handler set
			// here. This includes lists added by the deserialization constructor.
			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].InitAppearances( this.appearances );
				this[i].SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this[i].Collection = this;
			}
		}

		/// <summary>
		/// Returns true if the collection has a fixed size.
		/// </summary>
		public bool IsFixedSize 
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Property used by the KeyedSubObjectsCollectionBase to optimize the size of the hashtable.
		/// </summary>
		protected override int InitialCapacity 
		{
			get 
			{
				// This value is read by the base class when it sizes its storage. The minimum is
				// 10, and deserialization may raise it.
				return this.initialCapacity;
			}
		}

		/// <summary>
		/// All the ValueLists in the collection as an array of objects.
		/// </summary>
		public override object[] All 
		{
			get 
			{
				return base.All;
			}
			set 
			{
				// Setting All always throws.
				throw new NotSupportedException();
			}
		}

		#endregion // private override methods

		#region protected members

		/// <summary>
		/// This method gets called by any of the sibling objects when they want to
		/// notify the collection object that there's been a property change in one of
		/// the items.
		/// </summary>
		/// <param name="propChange">An ProChangeInfo object that is used to move this
		/// notification up the object stack</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Item changes are forwarded under the ValueList id, with the item's own change info
			// nested inside.
			this.NotifyPropChange( ValueListPropIds.ValueList, propChange );
		}

        
		#endregion
		#region Add
		/// <summary>
		/// Creates an instance of a ValueList object and adds it to the collection.
		/// </summary>
		/// <returns>A new instance of the ValueList object added to the collection.</returns>
		public ValueList Add()
		{
			// The (string) cast selects the key overload of the constructor. The key is null, so
			// no key check is made.
			ValueList ValueList = new ValueList(this.appearances, (string)null);

			ValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			ValueList.Collection = this;
			this.InternalAdd( ValueList );

			return ValueList;
		}
		#endregion Add

		#region Add with a key

		/// <summary>
		/// Creates a new ValueList object and adds it to the list of ValueLists
		/// </summary>
		/// <param name="key">Key of the ValueList to add</param>
		/// <returns>Newly created ValueList</returns>
		public ValueList Add( string key )
		{
			// The key is checked before the ValueList is built, so nothing is created or
			// subscribed if the check throws.
			this.ValidateKeyDoesNotExist( key );

			ValueList ValueList = new ValueList( this.appearances, key );

			ValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			ValueList.Collection = this;
			this.InternalAdd( ValueList );

			return ValueList;
		}		

		#endregion // Add with a key

		// There's a possibility of duplicate keys being added when both dropdown editor
		// and dropdown are used on the same ultraGrid.
		// 
		#region AddValueListHelper
		
		// This method is used just so that the value lists are added at the same place in
		// the collection as they were in the source collection. This is used only by 
		// InitializeFrom.
		// 
		private int AddValueListHelper( ValueList valueList )
		{
			valueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			// The list is subscribed before it is added, and Collection is set after InternalAdd
			// returns.
			int index = this.InternalAdd( valueList );
			valueList.Collection = this;
			return index;
		}

		#endregion // AddValueListHelper
		
		#region Remove
		/// <summary>
		/// Removes a ValueList from the collection at the specified index.
		/// </summary>
		/// <param name="index">The collection index at which the ValueList is to be removed.</param>
		public void Remove( int index ) 
		{
			this.Remove( this[index] );
		}

		/// <summary>
		/// Removes a ValueList from the collection.
		/// </summary>
		/// <param name="key">Key of the item to remove.</param>
		public void Remove( string key ) 
		{
			// If the key lookup yields null, IList.Remove throws ArgumentException.
			this.Remove( this[ key ] );
		}
		#endregion Remove
		
		#region Clear
        
		/// <summary>
		/// Removes all items in the collection.
		/// </summary>
        public void Clear() 
		{
			// Handlers are removed before InternalClear, while the items can still be enumerated.
			foreach ( ValueList ValueList in this )
				ValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();

			// A single Clear notification is raised, after the collection is already empty.
			this.NotifyPropChange( ValueListPropIds.Clear );
		}
		#endregion // Clear

		#region GetEnumerator
        
		/// <summary>
		/// Returns an instance of the enumerator object for this collection.
		/// </summary>
		/// <returns>Returns a valueList enumerator object</returns>
        public ValueListEnumerator GetEnumerator()
		{
			return new ValueListEnumerator(this);
		}
		#endregion // GetEnumerator
		
		#region OnAddItem
		internal void OnAddItem( ValueList item, int nIndex, object context ) 
		{
			this.NotifyPropChange( ValueListPropIds.Add );
		}
		#endregion // OnAddItem

		#region OnClear

		/// <summary>
		/// This is an overloaded method. <b>NOTE</b> This method is called on the static
		/// empty collection so make sure you don't access any non-static members of this
		/// collection in this overload or any derived classes.
		/// </summary>
		internal void OnClear( bool isInternal, bool isInDestructor ) 
		{
			// A Clear notification is raised only on the destructor path.
			if ( isInDestructor )
				this.NotifyPropChange( ValueListPropIds.Clear );
		}
		#endregion // OnClear
		
		#region OnRemoveItem
		/// <summary>
		/// This is an overloaded method. <b>NOTE</b> This method is called on the static
		/// empty collection so make sure you don't access any non-static members of this
		/// collection in this overload or any derived classes.
		/// </summary>
		protected virtual void OnRemoveItem( ValueList item, bool isInternal, bool isInDestructor, bool isInClear ) 
		{
			// Removal notifications are suppressed on the destructor path.
			if ( !isInDestructor )
				this.NotifyPropChange( ValueListPropIds.Remove );
		}
		#endregion // OnRemoveItem
		
		#region InitializeFrom

		// This method not only allows you to initialize an array of ValueListBase objects.
		// It also does a reset on any existing objects. 
		/// <summary>
		/// Initializes the collection from another ValueListsCollection.
		/// </summary>
		/// <param name="source">The source collection used to initialize the collection.</param>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void InitializeFrom(ValueListsCollection source)
		{
			// Clear unhooks the existing lists and raises a Clear notification before any copies
			// are added.
			this.Clear();

			for (int i = 0; i < source.Count; i++)
			{
				// Pass in the key to the constructor.
				//
				ValueList valueList = new ValueList(this.appearances,source[i].Key);
				// Each entry is a new ValueList that copies the source list's state, so the two
				// collections never share list objects. Entries keep the source order and indexes.
				valueList.InitializeFrom(source[i]);
				// Make sure the Collection property is set
				valueList.Collection = this;

				// There's a possibility of duplicate keys being added when both dropdown editor
				// and dropdown are used on the same ultraGrid.
				// 
				this.AddValueListHelper( valueList );
			}
			// When the source Tag would not be serialized, this collection keeps its existing tag
			// value.
			if (source.ShouldSerializeTag())
				this.tagValue = source.Tag;
		}
		#endregion // InitializeFrom
		#region InitAppearanceHolders
		/// <summary>
		/// Resets the DisplayLayout's appearance table.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void InitAppearanceHolders() 
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].InitAppearanceHolders();
			}

		}
		#endregion // InitAppearanceHolders

		#region GetUniqueID

		internal int GetUniqueID( )
		{
			// The candidate starts from the tick count, which can be negative, and moves forward
			// until no list in the collection has that InternalID. Each candidate costs a full
			// scan of the lists.
			int value = unchecked( Environment.TickCount );
			
			do
			{
				// This test runs before the increment, so value++ never overflows. 0 and
				// int.MaxValue restart at 1. For example, a tick count of 41 tries 42 first, then
				// 43 if 42 is taken.
				if ( value == 0 || int.MaxValue == value )
					value = 1;
				else
					value++;
			} while ( null != this.GetValueListFromInternalID( value ) );

			return value;
		}

		#endregion // GetUniqueID

		#region GetValueListFromInternalID

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public ValueList GetValueListFromInternalID( int id )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				// A linear search returns the first list with a matching id. It returns null when
				// none matches, including when the collection is empty.
				if ( id == this[i].InternalID )
					return this[i];
			}

			return null;
		}

		#endregion // GetValueListFromInternalID

		// subclass hook
		protected virtual void GetObjectData (SerializationInfo info, 
			StreamingContext context)
		{
			
		}

		bool System.Collections.IList.Contains(object value)
		{
			return base.Contains(value);
		}
	}

	/// <summary>
	/// An enumerator object to be used along with the ValueListsCollection object.
	/// </summary>
	public class ValueListEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase 
	{
		/// <summary>
		/// Constructor for the ValueListEnumerator object.
		/// </summary>
		/// <param name="valueLists">A valueList collection object</param>
		public ValueListEnumerator(ValueListsCollection valueLists) : base(valueLists)
		{
		}

		/// <summary>
		/// Returns the current non-null item
		/// </summary>
		public new ValueList Current
		{
			get
			{
				// The cast throws if the underlying item is not a ValueList.
				return (ValueList)(((IEnumerator)this).Current);
			}
		}
	}
}
