using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    /// <summary>
    /// Represents a single mapping between a keystroke and an action for an object.
    /// </summary>
    public abstract class KeyActionMappingBase : DisposableObject
    {

        #region Private Members

        /// <summary>
        /// DoesMappingApply reads these fields directly, so an override of the virtual KeyCode
        /// property does not change which keystroke matches.
        /// </summary>
        private Keys keyCode;
        /// <summary>
        /// Held as a boxed Enum of any enum type. It is not checked for null here.
        /// </summary>
        private Enum actionCode;
        /// <summary>
        /// stateDisallowed and stateRequired are bit masks tested against the long state passed to
        /// DoesMappingApply. A value of 0 for either means that test always passes.
        /// </summary>
        private long stateDisallowed;
        private long stateRequired;
        private SpecialKeys specialKeysDisallowed;
        private SpecialKeys specialKeysRequired;
        /// <summary>
        /// When true, GetActionMappings stops collecting after this mapping, so later mappings for
        /// the same keystroke are left out of the result.
        /// </summary>
        private bool byPassTrailingActions = false;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new KeyActionMappingBase.
        /// </summary>
        /// <param name="keyCode">Virtual key code.</param>
        /// <param name="actionCode"><see cref="UIElement"/> action to perform when
        /// keystroke occurs and other conditions are satisfied.</param>
        /// <param name="stateDisallowed"><see cref="UIElement"/> state that will
        /// negate the action mapping if it is true at the time a keystroke occurs.</param>
        /// <param name="stateRequired"><see cref="UIElement"/> state that must be
        /// true at the time of a keystroke for the action mapping to be applied.</param>
        /// <param name="specialKeysDisallowed">Cannot be true at the time a
        /// keystroke occurs for the action mapping to be applied.</param>
        /// <param name="specialKeysRequired">Must be true at the time a keystroke
        /// occurs for the action mapping to be applied.</param>
        /// <param name="byPassTrailingActions">Specifies whether the trailing action mappings should be ignored.</param>
        protected KeyActionMappingBase( Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired, bool byPassTrailingActions )
        {
            Initialize( keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired, byPassTrailingActions );
        }

        /// <summary>
        /// Initializes a new KeyActionMappingBase
        /// </summary>
        /// <param name="keyCode">Virtual key code.</param>
        /// <param name="actionCode"><see cref="UIElement"/> action to perform when
        /// keystroke occurs and other conditions are satisfied.</param>
        /// <param name="stateDisallowed"><see cref="UIElement"/> state that will
        /// negate the action mapping if it is true at the time a keystroke occurs.</param>
        /// <param name="stateRequired"><see cref="UIElement"/> state that must be
        /// true at the time of a keystroke for the action mapping to be applied.</param>
        /// <param name="specialKeysDisallowed">Cannot be true at the time a
        /// keystroke occurs for the action mapping to be applied.</param>
        /// <param name="specialKeysRequired">Must be true at the time a keystroke
        /// occurs for the action mapping to be applied.</param>
        protected KeyActionMappingBase( Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
        {
            // This shorter overload leaves trailing actions enabled.
            this.Initialize( keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired, false );
        }

		// Common initialization for the constructors
        private void Initialize( Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired, bool byPassTrailingActions )
		{
			// Fields are assigned directly, so the range checks in the SpecialKeys setters do not
			// run for constructor arguments.
			this.keyCode = keyCode;
			this.actionCode = actionCode;
			this.stateDisallowed = stateDisallowed;
			this.stateRequired = stateRequired;
			this.specialKeysDisallowed = specialKeysDisallowed;
			this.specialKeysRequired = specialKeysRequired;
			this.byPassTrailingActions = byPassTrailingActions;
		}
        #endregion Constructor

        #region Properties

        #region ByPassTrailingActions
        /// <summary>
        /// Specifies whether the key action by this mapping is processed further if applies to the current state.
        /// </summary>
        public bool ByPassTrailingActions
        {
            get
            {
                return this.byPassTrailingActions;
            }
            set
            {
                this.byPassTrailingActions = value;
            }
        }
        #endregion // ByPassTrailingActions

        #endregion Properties

        #region Methods
        
        /// <summary>
        /// Performs common uninitialization tasks for this object.
        /// </summary>
        protected override void OnDispose( )
        {
        }
		
		#region Public methods/properties

        /// <summary>
        /// The virtual key code. 
        /// </summary>
        /// <seealso cref="ActionCode"/>
        /// <seealso cref="StateDisallowed"/>
        /// <seealso cref="StateRequired"/>
        /// <seealso cref="SpecialKeysDisallowed"/>
        /// <seealso cref="SpecialKeysRequired"/>
        public virtual Keys KeyCode
        {
            get
            {
                return this.keyCode;
            }

            set
            {
                this.keyCode = value;
            }
        }

        /// <summary>
        /// The action that will occur if this mapping applies.
        /// </summary>
        /// <seealso cref="KeyCode"/>
        /// <seealso cref="StateDisallowed"/>
        /// <seealso cref="StateRequired"/>
        /// <seealso cref="SpecialKeysDisallowed"/>
        /// <seealso cref="SpecialKeysRequired"/>
        public Enum ActionCode
        {
            get
            {
                return this.actionCode;
            }

            set
            {
                this.actionCode = value;
            }
        }

        /// <summary>
        /// If any of these bits are set in the object's state, the mapping
        /// doesn't apply. 0 means that none of the state flags can be set at the
        /// time the keystroke occurs. The 'StateRequired' may allow this mapping
        /// to be applied if some other key action mapping doesn't apply and is
        /// processed first.
        /// </summary>
        /// <seealso cref="KeyCode"/>
        /// <seealso cref="ActionCode"/>
        /// <seealso cref="StateRequired"/>
        /// <seealso cref="SpecialKeysDisallowed"/>
        /// <seealso cref="SpecialKeysRequired"/>
        public long StateDisallowed
        {
            get
            {
                return this.stateDisallowed;
            }

            set
            {
                this.stateDisallowed = value;
            }
        }

        /// <summary>
        /// The object must be in this state for the mapping to apply. Use 0
        /// if no state is required. Some object instances may use several different
        /// mappings for the same key depending on their state. However, since they
        /// are processed in order, 'different' mappings that use the same key
        /// usually specificy 'StateRequired' for all but one of them which would not
        /// require any state, i.e. a value of 0.
        /// </summary>
        /// <seealso cref="KeyCode"/>
        /// <seealso cref="ActionCode"/>
        /// <seealso cref="StateDisallowed"/>
        /// <seealso cref="SpecialKeysDisallowed"/>
        /// <seealso cref="SpecialKeysRequired"/>
        public long StateRequired
        {
            get
            {
                return this.stateRequired;
            }

            set
            {
                this.stateRequired = value;
            }
        }

        /// <summary>
        /// Disallowed special keys. When none of these keys including Ctrl, Shift,
        /// Alt are pressed then this flag can be set to 0.
        /// </summary>
        /// <seealso cref="KeyCode"/>
        /// <seealso cref="ActionCode"/>
        /// <seealso cref="StateDisallowed"/>
        /// <seealso cref="StateRequired"/>
        /// <seealso cref="SpecialKeysRequired"/>
        public SpecialKeys SpecialKeysDisallowed
        {
            get
            {
                return this.specialKeysDisallowed;
            }

            set
            {
                // Only values from 0 through the numeric value of Ctrl|Shift|Alt are accepted.
                // Anything else throws an ArgumentException with no message or parameter name.
                if ( value < (SpecialKeys)0 || value > ( SpecialKeys.Ctrl | SpecialKeys.Shift | SpecialKeys.Alt ) )
                    throw new ArgumentException( );
                this.specialKeysDisallowed = value;
            }
        }

        /// <summary>
        /// Required special keys. When none of these keys including Ctrl, Shift
        /// Alt are pressed then this flag can be set to 0.
        /// </summary>
        /// <seealso cref="KeyCode"/>
        /// <seealso cref="ActionCode"/>
        /// <seealso cref="StateDisallowed"/>
        /// <seealso cref="StateRequired"/>
        /// <seealso cref="SpecialKeysDisallowed"/>
        public SpecialKeys SpecialKeysRequired
        {
            get
            {
                return this.specialKeysRequired;
            }

            set
            {
                // Same range rule as SpecialKeysDisallowed.
                if ( value < (SpecialKeys)0 || value > ( SpecialKeys.Ctrl | SpecialKeys.Shift | SpecialKeys.Alt ) )
                    throw new ArgumentException( );
                this.specialKeysRequired = value;
            }
        }

        #region DoesMappingApply

        /// <summary>
        /// Determines whether this key action mapping applies to the specified key and state.
        /// </summary>
        public bool DoesMappingApply( Keys keyCode, long state, SpecialKeys specialKeys )
        {
            // Each test rejects on its own, so the result is the AND of all five. Reordering them
            // changes no outcome.
            if ( keyCode != this.keyCode )
                return false;

            // All required bits must be present. Example: required 0x6 with state 0x7 passes,
            // since 0x7 & 0x6 == 0x6. With state 0x5 it fails, since 0x5 & 0x6 == 0x4.
            if ( ( state & this.stateRequired ) != this.stateRequired )
                return false;

            // Any single disallowed bit rejects. Example: disallowed 0x8 with state 0x7 passes,
            // and with state 0xF it fails.
            if ( 0 != ( state & this.stateDisallowed ) )
                return false;

            // Modifier keys follow the same two rules. A pressed modifier that is neither required
            // nor disallowed does not block the match. For example, required Ctrl with Ctrl+Shift
            // pressed still applies unless Shift is disallowed.
            if ( ( specialKeys & this.specialKeysRequired ) != this.specialKeysRequired )
                return false;

            if ( ( specialKeys & this.specialKeysDisallowed ) != 0 )
                return false;

            return true;
        }

        #endregion // DoesMappingApply

        #endregion Public methods/properties

        #endregion Methods

    }
}
