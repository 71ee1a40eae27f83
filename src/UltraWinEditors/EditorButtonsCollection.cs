using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Infragistics.Shared;



namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
	/// A strongly typed collection of <see cref="EditorButtonBase"/> objects.
	/// </summary>
	[ Editor( typeof( Infragistics.Win.UltraWinEditors.EditorButtonsCollectionEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
	[ ListBindable( false ) ]
	public class EditorButtonsCollection : KeyedSubObjectsCollectionBase, ICloneable, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the EditorButtonsCollection class.
		/// </summary>
		public EditorButtonsCollection() {}

        /// <summary>
        /// Initializes a new instance of the EditorButtonsCollection class.
        /// </summary>
		/// <param name="initialCapacity">The inital number of <see cref="EditorButtonBase"/> ojbects that can be held in this collection.</param>
		public EditorButtonsCollection( int initialCapacity )
		{
			// The parameterless constructor keeps the field default of 4. Clone passes this value
			// on to the copy.
			this.initialCapacity = initialCapacity;
		}
		#endregion Constructors
        
        #region All
        /// <summary>
		/// Returns an array of objects representing the contents of the collection
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override object[] All 
		{
			get { return base.All; }

			// Contents can only change through Add, Insert, RemoveAt and Clear, which hook the
			// buttons and raise the collection events.
			set { throw new NotSupportedException(); }
		}
        #endregion All

        #region CreateArray
        /// <summary>
		/// Returns an array of objects with the elements initialized.
		/// </summary>
		/// <returns>An array of objects</returns>
		protected override object[] CreateArray()
		{
			// Typed array, so All returns an EditorButtonBase[] at run time.
			return new EditorButtonBase[ this.Count ];
		}
        #endregion CreateArray

        #region IsReadOnly
        /// <summary>
		/// Determines if modifications can be made to the collection.
		/// </summary>
		public override bool IsReadOnly
		{ 
			get { return false; } 
		}
        #endregion IsReadOnly

        #region InitialCapacity
        /// <summary>
		/// Returns the number of items that should initially be allocated to the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}
        #endregion InitialCapacity

        #region OnSubObjectPropChanged
        /// <summary>
		/// Raised when a object in the collection notifies of a PropertyChange.
		/// </summary>
		/// <param name="propChange">A PropChangeInfo object containing information about the modification</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes coming from buttons are re-raised. Any other source is dropped.
			if ( propChange.Source is EditorButtonBase )
				this.NotifyPropChange( EditorButtonPropertyId.EditorButton, propChange );
		}
        #endregion OnSubObjectPropChanged

        #region ICloneable.Clone
        /// <summary>
		/// Creates a copy of this instance of a EditorButtonsCollection.
		/// </summary>
		/// <returns>A copy of this instance.</returns>
		object ICloneable.Clone()
		{
			// The copy gets the same capacity and cloned buttons, not the originals. A button
			// whose Clone does not return an EditorButtonBase is left out.
			EditorButtonsCollection buttons = new EditorButtonsCollection( this.initialCapacity );
			buttons.InitializeFrom( this );
			return buttons;
		}
        #endregion ICloneable.Clone

        #region Indexer
        /// <summary>
		/// Returns or sets a <see cref="EditorButtonBase"/> at a given index.
		/// </summary>
        [ System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This collection is also available in the generic form." ) ]
		public EditorButtonBase this[ int index ]
		{ get { return this.GetItem( index ) as EditorButtonBase; } }

        #region Indexer (string)
		/// <summary>
		/// Returns a <see cref="EditorButtonBase"/> with a given key.
		/// </summary>
        [ System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This collection is also available in the generic form." ) ]
		public EditorButtonBase this[ string key ]
		{
			get { return this.GetItem( key ) as EditorButtonBase; }
		}
		#endregion Indexer (string)

        #endregion Indexer

        #region Events

        #region Private Declarations

		/// <summary>
		/// Static objects used as keys by identity. Each instance's dictionary stores its handlers
		/// under these shared keys.
		/// </summary>
		private static object EVENT_COLLECTIONCLEARED = new object();
		private static object EVENT_COLLECTIONCLEARING = new object();
		private static object EVENT_ITEMADDED = new object();
		private static object EVENT_ITEMADDING = new object();
		private static object EVENT_ITEMREMOVED = new object();
		private static object EVENT_ITEMREMOVING = new object();

        #endregion Private Declarations

        #region Events

        #region Events

        /// <summary>
        /// Created on first access through Events, so a collection nobody subscribes to never
        /// allocates one.
        /// </summary>
        private Infragistics.Shared.EventHandlerDictionary events;

		#region CollectionCleared 

		/// <summary>
		/// Occurs when the Clear method of the KeyedSubObjectCollectionBase collection is called.
		/// </summary>
		public event System.EventHandler CollectionCleared
		{
			add { this.Events.AddHandler(EVENT_COLLECTIONCLEARED, value); }
			remove { this.Events.RemoveHandler(EVENT_COLLECTIONCLEARED, value); }
		}
		#endregion CollectionCleared 

		#region CollectionClearing

		/// <summary>
		/// Occurs when the Clear method of the KeyedSubObjectCollectionBase collection is called immediately before the contents of the collection are cleared.
		/// </summary>
		public event System.EventHandler CollectionClearing
		{
			add { this.Events.AddHandler(EVENT_COLLECTIONCLEARING, value); }
			remove { this.Events.RemoveHandler(EVENT_COLLECTIONCLEARING, value); }
		}
		#endregion CollectionClearing

		#region ItemAdded

		/// <summary>
		/// Occurs when an item is added to the KeyedSubObjectCollectionBase collection.
		/// </summary>
		public event EditorButtonEventHandler ItemAdded
		{
			add { this.Events.AddHandler(EVENT_ITEMADDED, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMADDED, value); }
		}
		#endregion ItemAdded

		#region ItemAdding

		/// <summary>
		/// Occurs when an item is added to the KeyedSubObjectCollectionBase collection.
		/// </summary>
		public event EditorButtonEventHandler ItemAdding
		{
			add { this.Events.AddHandler(EVENT_ITEMADDING, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMADDING, value); }
		}
		#endregion  ItemAdding

		#region ItemRemoved

		/// <summary>
		/// Occurs when an item is removed from the KeyedSubObjectCollectionBase collection.
		/// </summary>
		public event EditorButtonEventHandler ItemRemoved
		{
			add { this.Events.AddHandler(EVENT_ITEMREMOVED, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMREMOVED, value); }
		}
		#endregion ItemRemoved

		#region ItemRemoving

		/// <summary>
		/// Occurs when an item removed from the KeyedSubObjectCollectionBase collection.
		/// </summary>
		public event EditorButtonEventHandler ItemRemoving
		{
			add { this.Events.AddHandler(EVENT_ITEMREMOVING, value); }
			remove { this.Events.RemoveHandler(EVENT_ITEMREMOVING, value); }
		}
		#endregion ItemRemoving

		#region Events

		/// <summary>
		/// Provides access to the event handlers list for this component.
		/// </summary>
		private Infragistics.Shared.EventHandlerDictionary Events
		{
			get
			{
				// Sized for the six event keys declared above.
				if ( null == this.events )
					this.events = new Infragistics.Shared.EventHandlerDictionary( 6 );

				return events;
			}
		}

        #endregion Events

        #endregion Events

        #endregion Events

        #endregion Events

		#region Methods

        #region Clear
        /// <summary>
		/// Removes all items in the collection.
		/// </summary>
		public void Clear()
		{
            // Order: Clearing, unhook every button, empty the storage, Cleared, then the property
            // change. ItemRemoving and ItemRemoved are never raised for cleared buttons, and
            // Clearing cannot cancel.
            this.OnCollectionClearing(System.EventArgs.Empty);			

            EditorButtonsCollection.EditorButtonBaseEnumerator enumerator = this.GetEnumerator();
			// unhook all the entries before clearing

			while ( enumerator.MoveNext() )
			{
				EditorButtonBase item = enumerator.Current;

				this.RemoveItemHelper( item );
			}

			this.InternalClear();

			this.OnCollectionCleared(System.EventArgs.Empty);			
			
			this.NotifyPropChange( EditorButtonPropertyId.EditorButton );
		}
		#endregion Clear

        #region RemoveItemHelper
        /// <summary>
        /// Only unhooks the change notification. Removing the button from storage is left to the
        /// caller, and a null button is ignored.
        /// </summary>
        private void RemoveItemHelper( EditorButtonBase button )
		{
			if ( null == button )
				return;

			button.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

		}
        #endregion RemoveItemHelper

        #region AddItemHelper
        /// <summary>
        /// A null button throws before any event is raised. When fireEvents is true, ItemAdding,
        /// ItemAdded and the property change fire. ItemAdding cannot veto the insert, and ItemAdded
        /// gets the same args object. The returned value is the index passed in, not a looked-up
        /// position.
        /// </summary>
        private int AddItemHelper( int index, EditorButtonBase button, bool fireEvents )
		{
			if ( null == button )
				throw new System.ArgumentNullException("button");

			EditorButtonEventArgs args = null;

			// Notify listeners of insert before we do anything. 
			if ( fireEvents )
			{
				// Context stays null for collection events because no owner is supplied.
				args = new EditorButtonEventArgs(button, (object)null);
				this.OnItemAdding( args );
			}


			// Inserted before hooking, so a button only reports property changes once it is in the
			// collection.
			this.InternalInsert( index, button );

			// Hook up events listeners
			button.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Notify listeners that the item was added.
			if ( fireEvents )
				this.OnItemAdded( args );


			// Notify of modification if necessary
			if ( fireEvents )
				this.NotifyPropChange( EditorButtonPropertyId.EditorButton );

			// return the index the button was assigned at
			//
			return index;
		}
        #endregion AddItemHelper

        #region RemoveAt

        #region RemoveAt

		/// <summary>
		/// Removes a <see cref="EditorButtonBase"/> at a given index.
		/// </summary>
		/// <param name="index">The index of the  <see cref="EditorButtonBase"/> item to remove</param>
		
        [ System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This collection is also availble in the generic form." ) ]
		public void RemoveAt( int index )
		{ 
			// Order: ItemRemoving, unhook, remove from storage, ItemRemoved, property change. Both
			// removing events share one args object.
			EditorButtonBase button = this[ index ];

			EditorButtonEventArgs args = new EditorButtonEventArgs( button, (object)null );

			this.OnItemRemoving( args );
			
			RemoveItemHelper( button );
				
			this.InternalRemoveAt( index );

			this.OnItemRemoved( args );
			
				
			// Notify of modification
			this.NotifyPropChange( EditorButtonPropertyId.EditorButton );
		}
		#endregion RemoveAt

        #region Remove

        /// <summary>
		/// Removes the specified <see cref="EditorButtonBase"/>.
		/// </summary>
		/// <param name="button">The EditorButton to remove from the collection.</param>		
		public void Remove( EditorButtonBase button )
		{
            // Goes through RemoveAt, so removal by reference raises the same events as removal by
            // index.
            this.RemoveAt(this.IndexOf(button));
		}
        #endregion Remove

		#endregion RemoveAt

        #region Insert
        /// <summary>
		/// Inserts an element into the <see cref="EditorButtonsCollection"/> at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert.</param>
		/// <param name="button">The element to insert.</param>
		public void Insert( int index, EditorButtonBase button )
		{
            this.AddItemHelper(index, button, true);
		}
		#endregion Insert

        #region Add

        #region Add
        /// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		/// <param name="button">The object to be added to the end of the collection</param>
        [ System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This collection is also availble in the generic form." ) ]
		public int Add( EditorButtonBase button)
		{
            // Appends at Count, so the returned index is the old Count. For example, adding to 2
            // buttons returns 2.
            return this.AddItemHelper(this.Count, button, true);
		}
		#endregion Add

		#endregion Add

        #region GetEnumerator
        /// <summary>
		/// Returns an enumerator that can iterate through a <see cref="EditorButtonsCollection"/> collection.
		/// </summary>
		/// <returns>An <see cref="EditorButtonBaseEnumerator"/> for this collection.</returns>
		public EditorButtonsCollection.EditorButtonBaseEnumerator GetEnumerator()
		{
			return new EditorButtonsCollection.EditorButtonBaseEnumerator( this );
		}
		#endregion GetEnumerator

        #region InitializeFrom
        /// <summary>
		/// Initializes this instance with the specifed <see cref="EditorButtonsCollection"/>.
		/// </summary>
		/// <param name="buttons">The <see cref="EditorButtonsCollection"/> that contains the characteristics to be copied.</param>
		public virtual void InitializeFrom( EditorButtonsCollection buttons )
		{
            // Checked before Clear, because clearing this collection would empty the source before
            // anything was copied.
            if (buttons == this)
                throw new System.InvalidOperationException("An object cannot be initialized from itself.");
			
			if ( buttons == null )
                throw new System.ArgumentNullException("buttons", "A valid 'EditorButtonsCollection' must be specified.");

			// Existing buttons are unhooked and the clearing events fire before any copies are
			// added.
			this.Clear();
			
			EditorButtonsCollection.EditorButtonBaseEnumerator e = buttons.GetEnumerator();

			while ( e.MoveNext() )
			{
				EditorButtonBase button = e.Current;
			
				// Each copy goes through Add, so ItemAdding, ItemAdded and a property change fire
				// once per copied button.
				EditorButtonBase copy = button.Clone() as EditorButtonBase;
				if (copy != null)
					this.Add( copy );
			}
		}
		#endregion InitializeFrom

        #region EditorButtonBaseEnumerator
        /// <summary>
		/// Supports a simple iteration over the <see cref="EditorButtonsCollection"/>.
		/// </summary>
		public class EditorButtonBaseEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new instance of the EditorButtonBaseEnumerator class.
			/// </summary>
			/// <param name="buttons">The <see cref="EditorButtonsCollection"/> being enumerated.</param>
			public EditorButtonBaseEnumerator( EditorButtonsCollection buttons ) : base( buttons ) {}

			/// <summary>
			/// The element in the <see cref="EditorButtonsCollection"/> at the current position of the enumerator.
			/// </summary>
			public new EditorButtonBase Current
			{	
				get
				{
					// A non-button item would throw InvalidCastException here rather than return
					// null.
					return ( EditorButtonBase )( (System.Collections.IEnumerator)this ).Current;
				}
			}
		}
        #endregion EditorButtonBaseEnumerator

		#region Protected\Internal Methods

        #region OnCollectionClearing
        // carry on an OnClear event
		protected virtual void OnCollectionClearing ( System.EventArgs e )
		{
			// Null when nobody has subscribed, so raising with no listeners is a no-op.
			EventHandler eventHandler = (EventHandler)Events[EVENT_COLLECTIONCLEARING];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion OnCollectionClearing

        #region OnCollectionCleared
        // Carry on an OnCleared event.		
		protected virtual void OnCollectionCleared( System.EventArgs e )
		{
			EventHandler eventHandler = (EventHandler)Events[EVENT_COLLECTIONCLEARED];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion OnCollectionCleared

        #region OnItemAdded
        /// <summary>
		/// Occurs after an item has been added to the collection 
		/// </summary>
		/// <param name="e">The event arguments describing the added button.</param>
		protected virtual void OnItemAdded( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler eventHandler = (EditorButtonEventHandler)Events[EVENT_ITEMADDED];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion OnItemAdded

        #region OnItemAdding
        /// <summary>
		/// Occurs before an item has been added to the collection.
		/// </summary>
		/// <param name="e">The event arguments describing the button being added.</param>
		protected virtual void OnItemAdding( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler eventHandler = (EditorButtonEventHandler)Events[EVENT_ITEMADDING];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion OnItemAdding

        #region OnItemRemoved
        /// <summary>
		/// Occurs after an item has been removed from the collection.
		/// </summary>
		/// <param name="e">The event arguments describing the removed button.</param>
		protected virtual void OnItemRemoved( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler eventHandler = (EditorButtonEventHandler)Events[EVENT_ITEMREMOVED];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion OnItemRemoved

        #region OnItemRemoving
        /// <summary>
		/// Occurs before an item has been removed from the collection.
		/// </summary>
		/// <param name="e">The event arguments describing the button being removed.</param>
		protected virtual void OnItemRemoving( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler eventHandler = (EditorButtonEventHandler)Events[EVENT_ITEMREMOVING];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion OnItemRemoving

		#endregion Protected\Internal Methods

		#region IList Implementation

		#region IList.Insert

		void IList.Insert(int index, object value)
		{
			// The as cast turns a non-button value into null, so it fails with
			// ArgumentNullException from AddItemHelper rather than a cast error.
			this.Insert( index, value as EditorButtonBase );
		}
		#endregion IList.Insert

		#region IList.Remove

		void IList.Remove(object value)
		{
			this.Remove( value as EditorButtonBase );
		}
		#endregion IList.Remove

		#region IList.Add

		int IList.Add(object value)
		{
			// Same as IList.Insert: a value that is not an EditorButtonBase becomes null and
			// throws ArgumentNullException.
			return this.Add( value as EditorButtonBase );
		}
		#endregion IList.Add

		#region IList.Item
		object IList.this[int index]
		{
			get { return this.GetItem(index); }
			// Replacing an item by index is not supported. Remove it and insert the new button
			// instead.
			set { throw new NotSupportedException(); }
		}
		#endregion IList.Item

		#region IList.IsFixedSize
		bool IList.IsFixedSize
		{
			get { return false; }
		}
		#endregion IList.IsFixedSize

		#region IList.Contains
		bool IList.Contains( object value )
		{
			return base.Contains( value );
		}
		#endregion IList.Contains

		#endregion IList Implementation

		#endregion Methods

		#region Private Variables

		int initialCapacity = 4;
    
		#endregion Private Variables
	}
}
