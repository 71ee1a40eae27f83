namespace Infragistics.Win {

	using System;
	using System.Runtime.Serialization; 
	using System.ComponentModel;
	using System.Collections;

	/// <summary>
	/// A collection of Appearance instances.
	/// </summary>
	/// <seealso cref="AppearancesCollection"/>
	/// <seealso cref="Appearance"/>
	[ Serializable( ), ListBindable( false ) ]
	public class AppearancesCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase, ISerializable, ICloneable, IList
	{
        /// <summary>
		/// Initial capacity of this type.
		/// </summary>
		/// <remarks>
		/// If Clone method is called, the value is assigned to the clone instance's initial capacity.
		/// </remarks>
		private int initialCapacity = 10;

		#region Base Class Overrides

		/// <summary>
		/// Supplies images for the appearances. It stays null until a constructor or Initialize
		/// sets it, and the deserialization constructor never sets it.
		/// </summary>
		private IImageListProvider imagelistProvider = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public AppearancesCollection( IImageListProvider imagelistProvider ) { this.imagelistProvider = imagelistProvider; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="imagelistProvider"></param>
		/// <param name="initialCapacity"></param>		
		public AppearancesCollection( IImageListProvider imagelistProvider, int initialCapacity )
		{			
			this.imagelistProvider = imagelistProvider;			
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Initializes the ImagelistProvider that provides images for this collection. 
		/// </summary>
		/// <param name="imagelistProvider">The components whose ImageList needs to be used for this collection.</param>
		public void Initialize( IImageListProvider imagelistProvider ) 
		{
			this.imagelistProvider = imagelistProvider;
		}

		/// <summary>
		/// Associated IImageListProvider that provides image lists for this collection.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]        
		public IImageListProvider ImagelistProvider
		{
			get { return this.imagelistProvider; }
		}

		/// <summary>
		/// Clone.
		/// </summary>
		public object Clone( )
		{
			// The clone gets a capacity hint of at least 10 and the same image list provider.
			// Items are cloned rather than shared, and each clone is attached to the new
			// collection through AddAppearanceHelper.
			AppearancesCollection clonedCollection = new AppearancesCollection( this.imagelistProvider, Math.Max( this.initialCapacity, 10 ) );

			for ( int i = 0; i < this.Count; i++ )
				clonedCollection.AddAppearanceHelper( (Appearance)( (ICloneable)this[ i ] ).Clone( ) );

			return clonedCollection;
		}

		/// <summary>
		/// Appends clones of all the appearances of the specified collection to this collection.
		/// </summary>
		/// <param name="source">The collection whose appearances are cloned.</param>
		public void CloneAndAppendContents( AppearancesCollection source )
		{
			// Existing items stay, and clones of the source's items are appended after them in
			// source order. A null source throws.
			for ( int i = 0; i < source.Count; i++ )
				this.AddAppearanceHelper( (Appearance)( (ICloneable)source[ i ] ).Clone( ) );
		}

		#endregion 

		/// <summary>
		/// Picks an ID that no appearance in this collection uses, starting just above
		/// Environment.TickCount. For example, a tick count of 5000 gives 5001 if it is free,
		/// otherwise 5002, and so on. Each candidate costs a full scan of the collection.
		/// </summary>
		internal int GetUniqueAppearanceID( )
		{
			int id = Environment.TickCount;

			// A candidate equal to 0 or int.MaxValue is replaced by 1 instead of being
			// incremented, which also keeps the increment from overflowing.
			do
			{
				// Don't want to use a 0 id, so keep incrementing it till it's non zero.
				if ( 0 == id || int.MaxValue == id )
					id = 1;
				else
					id ++;
			} 
			while ( null != this.GetAppearanceFromInternalID( id ) );

			return id;
		}

		/// <summary>
		/// This is a linear search by InternalID. It returns null when no appearance carries the
		/// ID, including when the collection is empty.
		/// </summary>
		internal Appearance GetAppearanceFromInternalID( int id )
		{
			for ( int i = 0; i < this.Count; i++ )
				if ( id == this[i].InternalID )
					return this[i];

			return null;
		}

		#region Serialization
		/// <summary>
		/// Internal constructor to support serialization 
		/// </summary>
		protected AppearancesCollection( SerializationInfo info, StreamingContext context )
		{
			// Entries are recognised by type first. Any Appearance-typed entry is taken as an item
			// whatever its key, so the index names written by GetObjectData are not relied on
			// here.
			foreach ( SerializationEntry entry in info )
			{
				// If the object derives from Appearance then deserialize it
				// and add it to the collection
				//
				if ( entry.ObjectType == typeof( Appearance ) ||
					entry.ObjectType.IsSubclassOf( typeof( Appearance ) ) )					
				{
					// A null result is skipped, so the rebuilt collection can be shorter than the
					// serialized Count.
					Appearance appInst = (Appearance)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, 
																typeof( Appearance ),
																null );

					if ( appInst != null )
					{
						// Add(object) goes through AddAppearanceHelper, so each restored item is
						// hooked to property changes and to this collection as it is read.
						this.Add( appInst );
					}
					continue;
				}

				switch ( entry.Name )
				{
						// Deserialize the Count as a capacity sizing hint.
						// Only update the initial capacity if it was 
						// serialized with a value greater than the current setting.
						//
					case "Count":
						// Count only raises the capacity hint. With the default of 10, a stored
						// Count of 25 gives 25, while a stored 3 leaves 10.
						this.initialCapacity = Math.Max( this.initialCapacity, 
							(int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), initialCapacity ) );
						break;

						// Call base implementation to deserialize the
						// tag since it is a keyed collection 
						//
					case "Tag":
						this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes "Count" first, then each item keyed by its index as a string ("0", "1", ...),
		/// then the tag, then whatever a derived class adds through the protected virtual overload.
		/// </summary>
		void ISerializable.GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			// Serialize the collection count, then each object in the collection
			// under a key composed of the object's index number.
			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", (int)this.Count );

			for ( int i = 0; i < this.Count; i ++ )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, i.ToString(), this[i] );

			// Serialize any derives class properties
			base.SerializeTag( info );

			// Call GetObjectData to serialize properties for members in 
			// derived classes
			GetObjectData( info, context );		
		}
		#endregion

		#region Bindable Members

		#region IList

		#region IsReadOnly
		/// <summary>
		/// Overridden. Retruns a false always indicating that the collection doesn't have a read-only wrapper.
		/// </summary>
		/// <seealso cref="Infragistics.Shared.DisposableObjectCollectionBase.IsReadOnly"></seealso>
		public override bool IsReadOnly
		{ 
			get { return false; }
		}
		#endregion //IsReadOnly

		#region Item
		/// <summary>
		/// Indexed property that returns an <see cref="Appearance"/> for the specified index.
		/// </summary>
		/// <param name="index">Numerical index of an item in the collection.</param>
		/// <returns>An <see cref="Appearance"/> instance representing the item at the specified location in the collection.</returns>
		object IList.this[int index]
		{
			get
			{
				return this.GetItem( index );
			}
			set
			{
				// The value is converted before RemoveAt, so a non-Appearance value throws while
				// the old item is still in place. The replacement then goes into the freed index,
				// leaving the count unchanged.
				Appearance appearance				= this.GetAppearanceFromObject( value );
				
				this.RemoveAt( index );
				this.InsertAppearanceHelper( index, appearance );
			}
		}
		#endregion // Item

		#region IsFixedSize
		/// <summary>
		/// Returns a value to indcate whether the collection has a fixed size.
		/// </summary>
		/// <seealso cref="Infragistics.Shared.DisposableObjectCollectionBase.IsFixedSize"></seealso>
		public bool IsFixedSize
		{
			get { return false; }
		}
		#endregion //IsFixedSize

		#region Add
		/// <summary>
		/// Adds the specified instance of <b>Appearance</b> to the end of this collection.
		/// </summary>
		/// <param name="value">An instance of <b>Appearance</b> to be added to the collection.</param>
		/// <returns>Position into which the new element was inserted.</returns>
		public int Add( object value )
		{
			return this.AddAppearanceHelper( this.GetAppearanceFromObject( value ) );
		}
		#endregion // Add

		#region Remove
		/// <summary>
		/// Removes the specified instance of <see cref="Appearance"/> from this collection.
		/// </summary>
		/// <param name="value">An instance of <b>Appearance</b> to remove from this collection.</param>
		void IList.Remove( object value )
		{
			this.Remove( this.GetAppearanceFromObject( value ) );
		}
		#endregion // Remove

		#region RemoveAt

		/// <summary>
		/// Removes an item from the collection based on its Numerical position [0 - (Count - 1)].
		/// </summary>
		/// <param name="index">Valid numerical index of the item to be removed.</param>
		public void RemoveAt( int index )
		{
			// Takes the same path as Remove(int): the item is looked up by index and removed by
			// reference.
			this.Remove( this[ index ] );
		}
		#endregion // RemoveAt	
	
		#region GetAppearanceFromObject

		/// <summary>
		/// This is the shared type check for the IList members. Both null and non-Appearance values
		/// throw ArgumentException.
		/// </summary>
		private Appearance GetAppearanceFromObject( object value )
		{
			Appearance appearance = value as Appearance;
			if ( null == appearance )
				throw new ArgumentException( Shared.SR.GetString( "LE_ArgumentException_3" ) );

			return appearance;
		}

		#endregion // GetAppearanceFromObject

		#region Insert

		/// <summary>
		/// Inserts a new <see cref="Appearance"/> instance at the specified position.
		/// </summary>
		/// <param name="index">Position into which the new element should be inserted.</param>
		/// <param name="value">An instance of <b>Appearance</b> to be added to the collection.</param>
		void IList.Insert( int index, object value )
		{
			this.InsertAppearanceHelper( index, this.GetAppearanceFromObject( value ) );
		}

		/// <summary>
		/// Inserts a new <see cref="Appearance"/> instance at the specified position.
		/// </summary>
		/// <param name="index">Position into which the new element should be inserted.</param>
		/// <param name="value">An instance of <b>Appearance</b> to be added to the collection.</param>
		public void Insert( int index, Appearance value )
		{
			// Routed through GetAppearanceFromObject so that a null value throws here.
			this.InsertAppearanceHelper( index, this.GetAppearanceFromObject( value ) );
		}
		#endregion // Insert

		#endregion // IList

		#endregion // Bindable Members

		#region UnBindable Members

		#region Indexed Property (int)
		/// <summary>
		/// Returns the item at the specified index within the collection.
		/// </summary>
		/// <value>The <see cref="Infragistics.Win.Appearance"/> at the specified index</value>
		public Appearance this[ int index ]
		{
			get
			{
				return (Appearance)this.GetItem( index );
			}
		}
		#endregion // Indexed Property (int)

		#region Indexed Property (string)
		/// <summary>
		/// Returns the item from the collection whose Key matches the specified key.
		/// </summary>
		/// <param name="key">The key of the item to retrieve.</param>
		/// <value>The <see cref="Infragistics.Win.Appearance"/> matching the specified key</value>
		public Appearance this[ string key ]
		{
			get
			{
				return (Appearance)this.GetItem( key );
			}
		}
		#endregion // Indexed Property (string)

		#region Add Method (string, overloaded)
		/// <summary>
		/// Creates a new Appearance and adds it to the end of the collection. 
		/// </summary>
		/// <returns>The newly created Appearance</returns>
		/// <seealso cref="AppearancesCollection.Add"/> <seealso cref="Appearance"/>
		public Appearance Add()
		{
			Appearance appearance = new Appearance();
			this.AddAppearanceHelper( appearance );
			return appearance;
		}

		/// <summary>
		/// Creates a new Appearance and adds it to the end of the collection. 
		/// </summary>
		/// <param name="key">The key to use when adding the Appearance to the collection</param>
		/// <returns>The newly created Appearance</returns>
		/// <seealso cref="AppearancesCollection.Add"/> <seealso cref="Appearance"/>
		public Appearance Add( string key )
		{
			// The key is checked before anything is constructed, so a duplicate key throws with
			// nothing created or added.
			this.ValidateKeyDoesNotExist( key );
			Appearance appearance = new Appearance( key );
			this.AddAppearanceHelper( appearance );
			return appearance;
		}
		#endregion // Add Method (string, overloaded)

		#region AddAppearanceHelper

		/// <summary>
		/// The change handler and the back-reference are set before InternalAdd, so the item is
		/// attached by the time it is in the collection. The change notification goes out only
		/// after the add.
		/// </summary>
		private int AddAppearanceHelper( Appearance appearance )
		{
			((Infragistics.Shared.SubObjectBase)appearance).SubObjectPropChanged += this.SubObjectPropChangeHandler;
			appearance.Collection = this;
			
			int index = this.InternalAdd( appearance );

			this.NotifyPropChange( AppearancePropIds.AppearancesCollection );

			return index;
		}

		#endregion // AddAppearanceHelper

		#region InsertAppearanceHelper

		/// <summary>
		/// Follows the same order as AddAppearanceHelper, but places the item at index instead of
		/// at the end.
		/// </summary>
		private void InsertAppearanceHelper( int index, Appearance appearance )
		{
			((Infragistics.Shared.SubObjectBase)appearance).SubObjectPropChanged += this.SubObjectPropChangeHandler;
			appearance.Collection = this;
			
			this.InternalInsert( index, appearance );

			this.NotifyPropChange( AppearancePropIds.AppearancesCollection );
			
		}
		#endregion // InsertAppearanceHelper

		#region Clear Method

		/// <summary>
		/// Removes all Appearances from the collection. 
		/// </summary>
		/// <seealso cref="Appearance"/>
		public  void Clear()
		{
			// Every item is detached (back-reference cleared, handler removed) before
			// InternalClear drops them, so cleared appearances stop raising changes into this
			// collection. One notification is sent for the whole clear, even when the collection
			// was already empty.
			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].Collection = null;
				((Infragistics.Shared.SubObjectBase)this[i]).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			this.InternalClear();
			this.NotifyPropChange( AppearancePropIds.AppearancesCollection );
		} 
		#endregion // Clear Method

		#region Remove Method

		/// <summary>
		/// Removes the specified Appearance from the collection
		/// </summary>
		/// <param name="value">The Appearance object to remove from the collection.</param>
		/// <seealso cref="Appearance"/>
		public void Remove( Appearance value )
		{
			// A null value is ignored and sends no notification. Otherwise the item is detached
			// before removal, mirroring AddAppearanceHelper.
			if ( null != value )
			{
				((Infragistics.Shared.SubObjectBase)value).SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				value.Collection = null;
				
				this.InternalRemove( value );

				this.NotifyPropChange( AppearancePropIds.AppearancesCollection );
			}
		}

		/// <summary>
		/// Removes the specified Appearance from the collection
		/// </summary>
		/// <param name="key">The key of the item to remove from the collection</param>
		/// <seealso cref="Appearance"/>
		public void Remove( string key )
		{
			// Resolves the key through the string indexer, then removes the item by reference.
			this.Remove( this[key] );
		}

		/// <summary>
		/// Removes the specified Appearance from the collection
		/// </summary>
		/// <param name="index">The index of the item to remove from the collection</param>
		/// <seealso cref="Appearance"/>
		public void Remove( int index )
		{
			this.Remove( this[index] );
		}
		#endregion // Remove Method

		#endregion // UnBindable Members

		#region Implementation

		#region InitialCapacity

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity 
		{
			get
			{
				return this.initialCapacity;
			}
		}

		#endregion InitialCapacity

		#region All Property
		/// <summary>
		/// Returns an array containing all the items of this collection. 
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is useful for enumerating all the conntained objects. Setting it is not supported.</p>
		/// </remarks>
		public override object[] All 
		{
			get
			{
				return base.All;
			}
			set 
			{
				// Items cannot be replaced in bulk through this property.
				throw new NotSupportedException();
			}
		}
		#endregion // All Property

		#region GetEnumerator


		/// <summary>
		/// Returns a typed enumerator that enumerates the Appearances in the collection. 
		/// </summary>
		/// <returns>An enumerator that can be used to iterate through the Appearances collection. </returns>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="AppearanceEnumerator"/>
		public AppearanceEnumerator GetEnumerator()
		{
			// Each call returns a new enumerator over this collection.
			return new AppearanceEnumerator(this);
		}

		#endregion //GetEnumerator

		#region OnSubObjectPropChanged
		/// <summary>
		/// Overridden. 
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			// Wraps the child's change in a change for this collection, so listeners see which
			// collection an item changed in.
			this.NotifyPropChange( AppearancePropIds.AppearancesCollection, propChange );
		}
		#endregion // OnSubObjectPropChanged


		/// <summary>
		/// Virtual method for classes that derive from this base class so they can add
		/// serialize extra properies to the info object.
		/// </summary>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		#region Contains

		/// <summary>
		/// Checks whether the collection contains the specified object.
		/// </summary>
		/// <param name="value">The object to look for.</param>
		/// <returns>True if the collection contains the specified object.</returns>
		/// <seealso cref="Infragistics.Shared.KeyedSubObjectsCollectionBase.Contains"></seealso>
		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}

		#endregion // Contains

		#endregion
	}
}
