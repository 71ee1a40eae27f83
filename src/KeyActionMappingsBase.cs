using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    /// <summary>
    /// Exposed via the Keyboard property of a control, this collection
    /// is used to store the key action mappings for a control.
    /// </summary>
    public abstract class KeyActionMappingsBase : DisposableObjectCollectionBase
    {

        #region Private Members

        /// <summary>
        /// Returned by the InitialCapacity override.
        /// </summary>
        private int initialCapacity;
        private ActionStateMappingsCollection actionStateMappingsCollection = null;
        /// <summary>
        /// True once default mappings have been loaded or suppressed by Clear. Reset sets it back
        /// to false so the next access loads the defaults again.
        /// </summary>
        private bool mappingsAlreadyLoaded = false;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of KeyActionMappings.
        /// </summary>
        protected KeyActionMappingsBase( int initialCapacity )
        {
            this.initialCapacity = initialCapacity;
        }

        #endregion Constructor

        #region Properties

        #region Count

        /// <summary>
        /// Returns the number of key action mappings in this collection.
        /// </summary>
        public override int Count
        {
            get
            {
                // Reading Count loads the default mappings first, so an untouched collection
                // reports the defaults rather than 0.
                this.VerifyMappingsAreLoaded( );
                return base.Count;
            }
        }
        #endregion Count

        #region InitialCapacity

        /// <summary>
        /// Gets the default starting size of the collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get
            {
                return this.initialCapacity;
            }
        }
        #endregion InitialCapacity

        #region IsReadOnly

        /// <summary>
        /// Returns a value indicating whether the collection is read-only.
        /// </summary>
        /// <returns>True if the collection is read-only; otherwise, false.</returns>		
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        #endregion IsReadOnly

        #region ActionStateMappings

        /// <summary>
        /// Lazy initializes and returns an instance of the ActionStateMappingsCollection.
        /// </summary>
        protected ActionStateMappingsCollection ActionStateMappings
        {
            get
            {
                // If CreateActionStateMappingsCollection returns null, the call is repeated on
                // every access.
                if ( this.actionStateMappingsCollection == null )
                    this.actionStateMappingsCollection = this.CreateActionStateMappingsCollection( );

                return this.actionStateMappingsCollection;
            }
        }
        #endregion ActionStateMappings

        #endregion Properties

        #region Methods

        #region Public
        #region IsActionAllowed
        /// <summary>
        /// Returns true if the specified action can be performed, i.e. the
        /// required bits are set and the disallowed bits are not set in the
        /// specified state.
        /// </summary>
        public bool IsActionAllowed( Enum actionCode, long currentState )
        {
            // A null collection from the derived class means no action is allowed.
            return ( null != this.ActionStateMappings ) && this.ActionStateMappings.IsActionAllowed( actionCode, currentState );
        }
        #endregion IsActionAllowed

        #region Add
        /// <summary>
        /// Adds the mapping to the collection.
        /// </summary>
        /// <param name="mapping"></param>
        public int Add( KeyActionMappingBase mapping )
        {
            // Defaults load before the add, so a mapping added to an untouched collection lands
            // after the defaults instead of replacing them.
            this.VerifyMappingsAreLoaded( );
            return base.List.Add( mapping );
        }
        #endregion Add

        #region Clear
        /// <summary>
        /// Clears all action mappings from the collection. The default mappings
        /// are not reloaded afterwards.
        /// </summary>
        public void Clear( )
        {
            // There is no load check here. Setting the flag afterwards keeps the emptied
            // collection from refilling with defaults on the next access.
            base.List.Clear( );
            this.mappingsAlreadyLoaded = true;
        }
        #endregion Clear

        #region GetActionMappings
        /// <summary>
        /// <see cref="UIElement"/> calls this from the OnKeyAction method to determine
        /// action(s) to perform. Only action mappings that apply to the specified
        /// keystroke and state parameters are returned. This call processes the
        /// action mappings for a the keyCode/state specified and returns an array
        /// of ActionMappings that apply *in the order they are to be processed*.
        /// </summary>
        /// <param name="keyCode">Virtual key pressed.</param>
        /// <param name="state">Current state of object receiving the keystroke</param>
        /// <returns>Returns null if the collection contains no action mappings.
        /// Otherwise, an array of the ActionMappings that apply is returned.</returns>
        /// <seealso cref="IsKeyMapped"/>
        public KeyActionMappingBase[ ] GetActionMappings( Keys keyCode, long state, SpecialKeys specialKeyState )
        {
            this.VerifyMappingsAreLoaded( );

            // Null is returned only when the collection is still empty after loading defaults.
            // When mappings exist but none match, the result is an empty array.
            if ( this.Count < 1 )
                return null;

            ArrayList arrOfActionMappings = new ArrayList( 3 );

            // Collection order is processing order. A matching mapping with ByPassTrailingActions
            // cuts off every later one. Example: with matches A, B (bypass) and C in that order,
            // the result is [A, B].
            foreach ( KeyActionMappingBase mapping in this )
            {
                if ( mapping.DoesMappingApply( keyCode, state, specialKeyState ) )
                {

                    // Add this mapping to the return array
                    arrOfActionMappings.Add( mapping );

                    if ( mapping.ByPassTrailingActions )
                        break;
                }
            }

            // ToArray with the element type yields a typed array that this cast accepts. The
            // untyped ToArray returns object[], and this cast would throw InvalidCastException.
            return (KeyActionMappingBase[])arrOfActionMappings.ToArray( typeof( KeyActionMappingBase ) );
        }
        #endregion GetActionMappings

        #region GetCurrentSpecialKeyState
        /// <summary>
        /// Returns the special keys that are currently pressed.
        /// </summary>
        public static SpecialKeys GetCurrentSpecialKeyState( )
        {
            // Control.ModifierKeys reports the modifiers held at the moment of this call, not
            // those that accompanied an earlier keystroke.
            Keys keyData = Control.ModifierKeys;

            // Each Keys modifier bit is translated to its SpecialKeys flag one at a time. Bits
            // other than Shift, Control and Alt are dropped.
            SpecialKeys specialKeysCurrentState = 0;

            if ( 0 != ( keyData & Keys.Shift ) )
                specialKeysCurrentState |= SpecialKeys.Shift;
            if ( 0 != ( keyData & Keys.Control ) )
                specialKeysCurrentState |= SpecialKeys.Ctrl;
            if ( 0 != ( keyData & Keys.Alt ) )
                specialKeysCurrentState |= SpecialKeys.Alt;

            return specialKeysCurrentState;
        }
        #endregion

        #region Insert

        /// <summary>
        /// Inserts the specified mapping at the specified position in the collection. 
        /// </summary>
        /// <param name="index">position of mapping in the collection, 0-based, where 0 is the first.</param>
        /// <param name="mapping">The custum map instance</param>
        public void Insert( int index, KeyActionMappingBase mapping )
        {
            // Defaults load first, so the index refers to positions in the loaded list.
            this.VerifyMappingsAreLoaded( );
            base.List.Insert( index, mapping );
        }
        #endregion Insert

        #region IsKeyMapped
        /// <summary>
        /// Determines whether or not a particular keyboard combination is
        /// contained in the collection of key action mappings.
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        /// <seealso cref="GetActionMappings"/>
        public bool IsKeyMapped( Keys keyData, long state )
        {
            // Make sure that the mappings collection has been populated with the
            // default mappings (if it exists)
            this.VerifyMappingsAreLoaded( );

            // Same empty-after-load rule as GetActionMappings, reported here as false.
            if ( this.Count < 1 )
                return false;

            // keyData carries the modifiers combined with the key. They are split off so the key
            // compares equal to a mapping's key code. Example: Keys.Control | Keys.C becomes
            // Keys.C with SpecialKeys.Ctrl.
            SpecialKeys specialKeys = 0;

            if ( 0 != ( keyData & Keys.Control ) )
            {
                keyData &= ~Keys.Control;
                specialKeys |= SpecialKeys.Ctrl;
            }
            if ( 0 != ( keyData & Keys.Shift ) )
            {
                keyData &= ~Keys.Shift;
                specialKeys |= SpecialKeys.Shift;
            }
            if ( 0 != ( keyData & Keys.Alt ) )
            {
                keyData &= ~Keys.Alt;
                specialKeys |= SpecialKeys.Alt;
            }

            // ByPassTrailingActions plays no part here, and any matching mapping returns true.
            foreach ( KeyActionMappingBase actionMapping in this )
            {
                if ( actionMapping.DoesMappingApply( keyData, state, specialKeys ) )
                    return true;
            }

            return false;
        }
        #endregion IsKeyMapped

        #region Remove

        /// <summary>
        /// Removes the first occurrance of the specified mapping from the collection.
        /// </summary>
        /// <param name="mapping"></param>
        public void Remove( KeyActionMappingBase mapping )
        {
            base.List.Remove( mapping );
        }

        /// <summary>
        /// Removes a key action mapping from the collection using the specified index.
        /// </summary>
        /// <param name="index"></param>
        public void Remove( int index )
        {
            // Defaults load first, so the index is checked against the loaded list.
            this.VerifyMappingsAreLoaded( );
            base.List.RemoveAt( index );
        }
        #endregion Remove

        #region RemoveRange

        /// <summary>
        /// Removes the specified range of mappings from the collection.
        /// </summary>
        public void RemoveRange( int index, int count )
        {
            this.VerifyMappingsAreLoaded( );
            base.List.RemoveRange( index, count );
        }
        #endregion RemoveRange

        #region Reset
        /// <summary>
        /// Clears all action mappings from the collection and forces the mappings
        /// collection of an object instance to reload its mappings from the
        /// object the next time they are accessed.
        /// </summary>
        public void Reset( )
        {
            // Clear sets the flag to true, and resetting it afterwards is what makes the defaults
            // reload. The two lines must stay in this order.
            this.Clear( );
            this.mappingsAlreadyLoaded = false;
        }
        #endregion Reset
        #endregion Public

        #region Protected

		/// <summary>
		/// When the Count property is accessed, it makes sure that the mappings have been loaded.
		/// </summary>
		protected void VerifyMappingsAreLoaded( )
		{
			// only load the mappings once
			if ( this.mappingsAlreadyLoaded )
				return;

			// base.Count is used because this class's Count calls back into this method. Defaults
			// load only into an empty list. A list that already holds mappings keeps them, and the
			// flag stays false, so the check repeats on later calls.
			if ( base.Count < 1 )
			{
				// The flag is set before loading. If LoadDefaultMappings calls Add or Insert, they
				// call back here, and the set flag stops that re-entry from loading again.
				this.mappingsAlreadyLoaded = true;
				this.LoadDefaultMappings( );
			}
		}
		#endregion // Protected

        #region Private
        #region CreateActionStateMappingsCollection

        /// <summary>
        /// Derived class must implement this method to return an 
        /// ActionStateMappingsCollection that contains all of the
        /// action/state mappings for the control.
        /// </summary>
        protected abstract ActionStateMappingsCollection CreateActionStateMappingsCollection( );
        #endregion CreateActionStateMappingsCollection

        #region LoadDefaultMappings

        /// <summary>
        /// Derived class must implement this method to load the default mappings 
        /// for a control. This method will *only* be called after an attempt is 
        /// made to perform an action using the default mappings.
        /// </summary>
        public abstract void LoadDefaultMappings( );
		#endregion LoadDefaultMappings
        #endregion Private

        #endregion Methods

        #region ActionStateMapping Class

        /// <summary>
        /// A class that will hold onto the action state
        /// mapping and prevent changes to it.
        /// </summary>
        protected class ActionStateMapping
        {
            #region Constructor

            /// <summary>
            /// Initializes a new instance of ActionStateMapping.
            /// </summary>
            public ActionStateMapping( Enum actionCode, long stateDisallowed, long stateRequired )
            {
                // Fields are set only here and the properties have no setters, so a mapping cannot
                // change after construction.
                this.actionCode = actionCode;
                this.stateDisallowed = stateDisallowed;
                this.stateRequired = stateRequired;
            }

            #endregion Constructor

            #region Properties

            #region ActionCode

            /// <summary>
            /// The object's action to map.
            /// </summary>
            public Enum ActionCode
            {
                get
                {
                    return this.actionCode;
                }
            }
            #endregion ActionCode

            #region StateDisallowed

            /// <summary>
            /// The disallowed state.
            /// </summary>
            public long StateDisallowed
            {
                get
                {
                    return this.stateDisallowed;
                }
            }
            #endregion StateDisallowed

            #region StateRequired
            /// <summary>
            /// The required state.
            /// </summary>
            public long StateRequired
            {
                get
                {
                    return this.stateRequired;
                }
            }
            #endregion StateRequired

            #endregion Properties

            #region Methods

            #region Private

            #region Members

            private Enum actionCode;
            private long stateDisallowed;
            private long stateRequired;
            #endregion Members

            #endregion Private
            #endregion Methods
        }
        #endregion ActionStateMapping Class

        #region ActionStateMappingsCollection Class

        /// <summary>
        /// A class that will contain a collection of action state mappings
        /// as returned by the CreateActionStateMappingsCollection method.
        /// </summary>
        protected class ActionStateMappingsCollection : DisposableObjectCollectionBase
        {
            private int initialCapacity;

            #region Contructor

            /// <summary>
            /// Initializes a new instance of the ActionStateMappingsCollection
            /// </summary>
            public ActionStateMappingsCollection( ActionStateMapping[ ] actionStateMappings )
            {
                // A null array throws at Length before anything is added. The capacity always
                // equals the number of mappings supplied.
                this.initialCapacity = actionStateMappings.Length;
                base.List.AddRange( actionStateMappings );
            }

            #endregion Contructor

            #region Properties

            #region IsReadOnly
            /// <summary>
            /// Returns a value indicating whether the collection is read-only.
            /// </summary>
            /// <returns>Always returns true for this collection</returns>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }
            #endregion IsReadOnly

            #region InitialCapacity
            /// <summary>
            /// Gets the default starting size of the collection.
            /// </summary>
            protected override int InitialCapacity
            {
                get
                {
                    return this.initialCapacity;
                }
            }
            #endregion InitialCapacity

            #endregion Properties

            #region Methods

            #region Public
            #region IsActionAllowed

            /// <summary>
            /// Determines whether the action can be performed.
            /// </summary>
            /// <param name="actionCode"></param>
            /// <param name="currentState"></param>
            /// <returns></returns>
            public bool IsActionAllowed( Enum actionCode, long currentState )
            {
                ActionStateMapping mapping;

                // Every entry for the action is checked, and the action is allowed if any one of
                // them passes. Example: entries for one action requiring 0x1 and requiring 0x2
                // allow it for state 0x2.
                for ( int i = 0; i < this.Count; i++ )
                {
                    mapping = (ActionStateMapping)this.List[ i ];
                    // Enum.CompareTo throws ArgumentException when actionCode is a different enum
                    // type from the stored code.
                    if ( 0 == mapping.ActionCode.CompareTo( actionCode ) )
                    {
                        // Same required and disallowed bit rules as
                        // KeyActionMappingBase.DoesMappingApply.
                        if ( ( currentState & mapping.StateRequired ) == mapping.StateRequired )
                            if ( 0 == ( currentState & mapping.StateDisallowed ) )
                                return true;
                    }
                }
                return false;
            }
            #endregion IsActionAllowed

            #endregion Public
            #endregion Methods

        }
        #endregion ActionStateMappingsCollection Class
    }
}
