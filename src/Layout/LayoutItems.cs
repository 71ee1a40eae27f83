using System;
using System.Collections;

namespace Infragistics.Win.Layout
{
    #region LayoutItemsEnumerator
    /// <summary>
    /// Returns LayoutItems in the collection
    /// </summary>
    /// <seealso cref="LayoutItemsCollection"/>
    public class LayoutItemsEnumerator : IEnumerator
    {
        private LayoutItemsCollection objects;
        /// <summary>
        /// Starts before the first item. Reading Current before MoveNext, or after MoveNext returns
        /// false, passes an index outside the list to GetItem, and the ArrayList throws.
        /// </summary>
        private int position = -1;

        // constructor
        // 
        /// <summary>
        /// Creates an instance of LayoutItemsEnumerator.
        /// </summary>
        /// <param name="objects">Reference of the underlying collection.</param>
        public LayoutItemsEnumerator( LayoutItemsCollection objects )
        {
            this.objects = objects;
        }

        #region MoveNext
        /// <summary>
        /// Moves to the next item in the enumeration.
        /// </summary>
        /// <returns>Returns true if able to move to the next item, false otherwise.</returns>
        public bool MoveNext( )
        {
            // Count is read on every call. Items added or removed during enumeration change what
            // is returned; they do not make enumeration throw.
            if ( position < this.objects.Count - 1 )
            {
                position++;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Reset
        /// <summary>
        /// Set the position to an invalid location.
        /// </summary>
        public void Reset( )
        {
            position = -1;
        }
        #endregion

        #region Current
        /// <summary>
        /// Gets an object in the collection.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return this.objects.GetItem( this.position );
            }
        }
        #endregion
    }
    #endregion
    #region LayoutItemsCollection
    /// <summary>
    /// A collection used to track items being layed out and constraints for those items if any.
    /// </summary>
    public class LayoutItemsCollection : ICollection
    {
        #region Member Variables

        /// <summary>
        /// Maps each item to its constraint, and is the membership test for the collection. An item
        /// is a key here exactly when it appears once in layoutItems. Both stores are created on
        /// first use.
        /// </summary>
        private Hashtable layoutItemsConstraints = null;
        /// <summary>
        /// Keeps the layout order of the items. Indexes, GetItem and enumeration all use this list.
        /// </summary>
        private ArrayList layoutItems = null;
        private LayoutManagerBase layoutManager = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new LayoutItemsCollection.
        /// </summary>
        /// <param name="layoutManager">Associated layout manager.</param>
        public LayoutItemsCollection( LayoutManagerBase layoutManager )
        {
            // Every change is validated by and reported to this manager, so it must be set.
            if ( layoutManager == null )
                throw new ArgumentNullException( "layoutManager" );

            this.layoutManager = layoutManager;
        }
        #endregion
        #region Properties

        #region LayoutManager
        private LayoutManagerBase LayoutManager
        {
            get
            {
                return this.layoutManager;
            }
        }
        #endregion
        #region LayoutItems
        /// <summary>
        /// Returns the underlying list of items.
        /// </summary>
        protected ArrayList LayoutItems
        {
            get
            {
                if ( null == this.layoutItems )
                    this.layoutItems = new ArrayList( );

                return this.layoutItems;
            }
        }
        #endregion
        #region LayoutItemsConstraints
        private Hashtable LayoutItemsConstraints
        {
            get
            {
                if ( null == this.layoutItemsConstraints )
                    this.layoutItemsConstraints = new Hashtable( );

                return this.layoutItemsConstraints;
            }
        }
        #endregion
        #endregion
        #region Methods

        #region ValidateConstraintObject
        private void ValidateConstraintObject( object constraint )
        {
            this.LayoutManager.InternalValidateConstraints( constraint );
        }
        #endregion

        #region OnLayoutChanged
        private void OnLayoutChanged( )
        {
            this.LayoutManager.InternalOnLayoutChanged( );
        }
        #endregion

        #region InternalSetConstraint
        private void InternalSetConstraint( ILayoutItem item, object constraint, int index )
        {
            // Validation runs before anything changes. A constraint the manager rejects leaves the
            // collection as it was.
            this.ValidateConstraintObject( constraint );

            // An item that is already present keeps its position and only its constraint is
            // replaced. The index is then ignored. A null item throws ArgumentNullException from
            // the Hashtable before the list is touched.
            if ( !this.LayoutItemsConstraints.ContainsKey( item ) )
            {
                // A negative index appends. An index outside 0 to Count throws from the ArrayList
                // before the constraint is stored.
                if ( index < 0 )
                    this.LayoutItems.Add( item );
                else
                    this.LayoutItems.Insert( index, item );
            }
            // A null constraint is stored as a value, which is what Add(item) and Insert(index,
            // item) pass.
            this.LayoutItemsConstraints[ item ] = constraint;

            this.OnLayoutChanged( );
        }
        #endregion

        #region GetConstraint
        /// <summary>
        /// Returns the constraint associated with the specified item.
        /// </summary>
        /// <param name="item">Item whose constraint is returned.</param>
        /// <returns>The constraint of the item.</returns>
        public object GetConstraint( ILayoutItem item )
        {
            // An absent item throws rather than returning null. Null is a valid stored constraint,
            // so null cannot also mean absent.
            if ( !this.LayoutItemsConstraints.ContainsKey( item ) )
                throw new ArgumentException( "Item does not exist in the collection.", "item" );

            return this.LayoutItemsConstraints[ item ];
        }
        #endregion
        #region SetConstraint
        /// <summary>
        /// Provides additional constraints to position and size the specified item within the container.
        /// </summary>
        /// <param name="item">Item to apply the constraints to (replaces existing constraints).</param>
        /// <param name="constraint">Constraint(s) to apply.</param>
        public void SetConstraint( ILayoutItem item, object constraint )
        {
            // When the item is not yet in the collection, it is appended.
            this.InternalSetConstraint( item, constraint, -1 );
        }
        #endregion
        #region Add
        /// <summary>
        /// Adds an item to collection with no constraint.
        /// </summary>
        /// <param name="item">Item to add to the collection.</param>
        public void Add( ILayoutItem item )
        {
            this.Add( item, null );
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">Item to add to the collection.</param>
        /// <param name="constraint">Constraints to apply to the item.</param>
        public void Add( ILayoutItem item, object constraint )
        {
            this.InternalSetConstraint( item, constraint, -1 );
        }
        #endregion
        #region Insert
        /// <summary>
        /// Inserts an item to collection with no constraint.
        /// </summary>
        /// <param name="index">Index in the collection to insert the item.</param>
        /// <param name="item">Item to add to the collection.</param>
        public void Insert( int index, ILayoutItem item )
        {
            this.Insert( index, item, null );
        }

        /// <summary>
        /// Inserts an item to the collection.
        /// </summary>
        /// <param name="index">Index in the collection to insert the item.</param>
        /// <param name="item">Item to add to the collection.</param>
        /// <param name="constraint">Constraints to apply to the item.</param>
        public void Insert( int index, ILayoutItem item, object constraint )
        {
            this.InternalSetConstraint( item, constraint, index );
        }

        #endregion
        #region Remove
        /// <summary>
        /// Removes the item and any constraint information/associations.
        /// </summary>
        /// <param name="item">Item to remove from the collection.</param>
        public void Remove( ILayoutItem item )
        {
            // Removing an item that is not present changes nothing, but the layout change is still
            // reported below.
            if ( this.LayoutItemsConstraints.ContainsKey( item ) )
            {
                this.LayoutItems.Remove( item );
                this.LayoutItemsConstraints.Remove( item );
            }

            this.OnLayoutChanged( );
        }

        /// <summary>
        /// Removes an item from the collection at the specified index.
        /// </summary>
        /// <param name="index">Index in the collection of the item to remove.</param>
        public void RemoveAt( int index )
        {
            // The lookup comes first, so an index out of range throws before either store is
            // changed.
            ILayoutItem item = this.GetItem( index );
            this.LayoutItems.RemoveAt( index );
            this.LayoutItemsConstraints.Remove( item );
            this.OnLayoutChanged( );
        }
        #endregion
        #region IndexOf
        /// <summary>
        /// Returns the index of the specified item.
        /// </summary>
        /// <param name="item">Item to find in the collection.</param>
        /// <returns></returns>
        public int IndexOf( ILayoutItem item )
        {
            // Returns -1 when the item is absent. Presence is decided by the list's Equals
            // comparison, while Contains uses the Hashtable.
            return this.LayoutItems.IndexOf( item );
        }
        #endregion
        #region Contains
        /// <summary>
        /// Returns true if the collection contains the specified item.
        /// </summary>
        /// <param name="item">Item to determine if collection already contains.</param>
        /// <returns>True if collection already contains item, otherwise false.</returns>
        public bool Contains( ILayoutItem item )
        {
            return this.LayoutItemsConstraints.ContainsKey( item );
        }
        #endregion
        #region Clear
        /// <summary>
        /// Clears the underlying collection of constraints and items.
        /// </summary>
        public void Clear( )
        {
            this.LayoutItems.Clear( );
            this.LayoutItemsConstraints.Clear( );
            // Reported even when the collection was already empty.
            this.OnLayoutChanged( );
        }
        #endregion
        #region GetItem
        /// <summary>
        /// Returns the item in the collection at the specified index.
        /// </summary>
        /// <param name="index">Index in the collection of the item.</param>
        /// <returns>Item at the specified index.</returns>
        public ILayoutItem GetItem( int index )
        {
            return (ILayoutItem)this.LayoutItems[ index ];
        }
        #endregion
        #endregion

        #region ICollection Interface
        bool ICollection.IsSynchronized
        {
            get
            {
                return this.LayoutItems.IsSynchronized;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return this.LayoutItems.SyncRoot;
            }
        }

        void ICollection.CopyTo( Array array, int index )
        {
            this.LayoutItems.CopyTo( array, index );
        }

        #region GetEnumerator
        /// <summary>
        /// Returns an enumerator to walk the collection.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new LayoutItemsEnumerator( this );
        }
        #endregion

        #endregion

        #region Indexer
        /// <summary>
        /// Returns the item in the collection at the specified index.
        /// </summary>
        public ILayoutItem this[ int index ]
        {
            get
            {
                return this.GetItem( index );
            }
        }
        #endregion Indexer
        #region Count

        /// <summary>
        /// Returns the count of items in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.LayoutItems.Count;
            }
        }
        #endregion Count
    }
    #endregion
}
