/*
 * Ties a keyboard key to a masked-edit action, along with bitmasks of editor states and modifier
 * keys. The constructor passes the state masks to the base as longs, and the properties read them
 * back as MaskedEditAction and MaskedEditState. KeyActionMappings holds these entries.
 * LoadDefaultMappings builds a fixed table of key entries and adds them in array order.
 * CreateActionStateMappingsCollection builds a second table that pairs each action with only its
 * disallowed and required state masks. The indexer and CopyTo narrow the base collection's
 * elements to KeyActionMapping.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
    #region KeyActionMapping Class

	/// <summary>
	/// Represents a single mapping of keycode combination to action code.
	/// </summary>
	public class KeyActionMapping : KeyActionMappingBase									   
	{
        #region Constructor

		/// <summary>
		/// Represents a single mapping of keycode combination to action code.
		/// </summary>
		/// <param name="keyCode">Keys is a combination of Shortcut and Keys.</param>
		/// <param name="actionCode">A single MaskedEditAction value.</param>
		/// <param name="stateDisallowed">A bitmask of MaskedEditState values containing allowable values.</param>
		/// <param name="stateRequired">A bitmask of MaskedEditState values containing required values.</param>
		/// <param name="specialKeysDisallowed">A bitmask of SpecialKeys values containing allowable values.</param>
		/// <param name="specialKeysRequired">A bitmask of SpecialKeys values containing required values.</param>
		public KeyActionMapping( System.Windows.Forms.Keys keyCode, 
			MaskedEditAction actionCode, 
			MaskedEditState stateDisallowed,
			MaskedEditState stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired )
			: base( keyCode, actionCode, ( long ) stateDisallowed, ( long ) stateRequired, 
			specialKeysDisallowed, specialKeysRequired )
		{
		}

        #endregion // Constructor

        #region Properties

		/// <summary>
		/// Gets/Sets MaskedEditAction that will be taken when the keycode and restrictions match a keystroke.
		/// </summary>
		public MaskedEditAction ActionCode
		{
			get
			{
				// The base keeps the action in its own type; this cast turns it back into
				// MaskedEditAction, so a stored number with no named member still comes back as
				// that number.
				return (MaskedEditAction) base.ActionCode;
			}
			set
			{
				// Writes through to the base property, so this typed property and the base
				// property always read the same stored action.
				base.ActionCode = value;
			}
		}

		/// <summary>
		/// A bitmask of MaskedEditState values.  When this value is not equal to the bitwise and 
		/// of the value and current state, the KeyActionMapping does not apply.
		/// </summary>
		public MaskedEditState StateDisallowed
		{
			get
			{
				// The cast keeps every bit of the stored mask, so a combined value such as
				// FirstCharacter | Selected comes back as the same combination.
				return (MaskedEditState) base.StateDisallowed;
			}
			set
			{
				// The setter converts the mask to int before it reaches the base, whereas the
				// constructor hands over the same kind of mask as a long.
				base.StateDisallowed = (int) value;
			}
		}

		/// <summary>
		/// A bitmask of MaskedEditState values.  When this value is not equal to the bitwise and 
		/// of the value and current state, the KeyActionMapping does not apply.
		/// </summary>
		public MaskedEditState StateRequired
		{
			get
			{
				// Same cast as StateDisallowed, applied to the mask of states listed as required.
				return (MaskedEditState) base.StateRequired;
			}
			set
			{
				// Converted to int here, like the StateDisallowed setter, while the constructor
				// passes this mask as a long.
				base.StateRequired = (int) value;
			}
		}

        #endregion // Properties 
	}

    #endregion KeyActionMapping Class

    #region KeyActionMappings Class

	/// <summary>
	/// Holds a collection of KeyActionMapping objects, 
	/// mapping keystroke combinations to actions.
	/// </summary>
	public class KeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Create a new object.
		/// </summary>
		public KeyActionMappings( ) : base( 10 )
		{
		}

		/// <summary>
		/// Loads the collection with default keystroke to action mappings.
		/// </summary>
		public override void LoadDefaultMappings( )
		{
            // Arguments in each row are: key, action, disallowed states, required states,
            // disallowed modifier keys, required modifier keys. A key often has several rows that
            // differ only in these masks. For example, Right maps to NextCharacter with Ctrl in
            // the disallowed-modifier slot. Ctrl+Right has two rows: NextSection, which lists
            // LastSection as a disallowed state, and AfterLastCharacter, which lists it as a
            // required one. MaskedEditState.None and SpecialKeys.None put no flags in a slot.
            KeyActionMapping[] ams = new KeyActionMapping[]
                {
                    // Basically, add default keyboard combinations here.
                    new KeyActionMapping( System.Windows.Forms.Keys.Right, MaskedEditAction.NextCharacter, MaskedEditState.None, MaskedEditState.Character, SpecialKeys.Ctrl, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Right, MaskedEditAction.NextSection, MaskedEditState.LastSection, MaskedEditState.Character, SpecialKeys.None, SpecialKeys.Ctrl ),					
                    new KeyActionMapping( System.Windows.Forms.Keys.Right, MaskedEditAction.AfterLastCharacter, MaskedEditState.None, MaskedEditState.LastSection, SpecialKeys.None, SpecialKeys.Ctrl ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Right, MaskedEditAction.SetPivot, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.Shift, SpecialKeys.None ),

                    new KeyActionMapping( System.Windows.Forms.Keys.Left, MaskedEditAction.PrevCharacter, MaskedEditState.FirstCharacter, MaskedEditState.None, SpecialKeys.Ctrl, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Left, MaskedEditAction.PrevSection, MaskedEditState.FirstSection, MaskedEditState.None, SpecialKeys.None, SpecialKeys.Ctrl ),			
                    new KeyActionMapping( System.Windows.Forms.Keys.Left, MaskedEditAction.FirstCharacter, MaskedEditState.FirstCharacter, MaskedEditState.FirstSection, SpecialKeys.None, SpecialKeys.Ctrl ),					
                    new KeyActionMapping( System.Windows.Forms.Keys.Left, MaskedEditAction.SetPivot, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.Shift, SpecialKeys.None ),
					
                    new KeyActionMapping( System.Windows.Forms.Keys.Home, MaskedEditAction.FirstCharacter, MaskedEditState.FirstCharacter, MaskedEditState.None, SpecialKeys.None, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Home, MaskedEditAction.SetPivot, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.Shift, SpecialKeys.None ),

                    new KeyActionMapping( System.Windows.Forms.Keys.End, MaskedEditAction.AfterLastCharacter, MaskedEditState.AfterLastCharacter, MaskedEditState.None, SpecialKeys.None, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.End, MaskedEditAction.SetPivot, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.Shift, SpecialKeys.None ),
			
                    new KeyActionMapping( System.Windows.Forms.Keys.Tab, MaskedEditAction.NextSection, MaskedEditState.LastSection, MaskedEditState.Character, SpecialKeys.Shift, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Tab, MaskedEditAction.SetPivot, MaskedEditState.LastSection, MaskedEditState.Character, SpecialKeys.Shift, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Tab, MaskedEditAction.SelectSection, MaskedEditState.LastSection, MaskedEditState.Character, SpecialKeys.Shift, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Tab, MaskedEditAction.PrevSection, MaskedEditState.FirstSection, MaskedEditState.None, SpecialKeys.None, SpecialKeys.Shift ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Tab, MaskedEditAction.SetPivot, MaskedEditState.FirstSection, MaskedEditState.None, SpecialKeys.None, SpecialKeys.Shift ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Tab, MaskedEditAction.SelectSection, MaskedEditState.FirstSection,	MaskedEditState.None, SpecialKeys.None, SpecialKeys.Shift ),
					
                    new KeyActionMapping( System.Windows.Forms.Keys.Delete, MaskedEditAction.Delete, MaskedEditState.None, MaskedEditState.Selected, SpecialKeys.Shift, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Delete, MaskedEditAction.Delete, MaskedEditState.Selected, MaskedEditState.Character, SpecialKeys.Shift, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Delete, MaskedEditAction.Backspace, MaskedEditState.Selected, MaskedEditState.None, SpecialKeys.Ctrl, SpecialKeys.Shift ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Delete, MaskedEditAction.AfterLastCharacter, MaskedEditState.Selected, MaskedEditState.Character, SpecialKeys.Shift, SpecialKeys.Ctrl ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Delete, MaskedEditAction.Delete, MaskedEditState.Selected, MaskedEditState.Character, SpecialKeys.Shift, SpecialKeys.Ctrl ),
                    
                    new KeyActionMapping( System.Windows.Forms.Keys.Back, MaskedEditAction.Backspace, MaskedEditState.None, MaskedEditState.Selected, SpecialKeys.None, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Back, MaskedEditAction.Backspace, MaskedEditState.FirstCharacter | MaskedEditState.Selected, MaskedEditState.None, SpecialKeys.None, SpecialKeys.None ),
                    
                    new KeyActionMapping( System.Windows.Forms.Keys.C, MaskedEditAction.Copy, MaskedEditState.None, MaskedEditState.Selected, SpecialKeys.None, SpecialKeys.Ctrl ), 
                    new KeyActionMapping( System.Windows.Forms.Keys.X, MaskedEditAction.Cut, MaskedEditState.None, MaskedEditState.Selected, SpecialKeys.None, SpecialKeys.Ctrl ),
                    new KeyActionMapping( System.Windows.Forms.Keys.V, MaskedEditAction.Paste, MaskedEditState.None, MaskedEditState.None, SpecialKeys.None, SpecialKeys.Ctrl ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Insert, MaskedEditAction.ToggleInsertionMode, MaskedEditState.None, MaskedEditState.None, SpecialKeys.ShiftCtrl, SpecialKeys.None ),

                    new KeyActionMapping( System.Windows.Forms.Keys.Up, MaskedEditAction.UpKeyAction, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.None, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Down, MaskedEditAction.DownKeyAction, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.None, SpecialKeys.None ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Insert, MaskedEditAction.Copy, MaskedEditState.UnInitialized, MaskedEditState.Selected, SpecialKeys.Shift, SpecialKeys.Ctrl ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Insert, MaskedEditAction.Paste, MaskedEditState.UnInitialized, MaskedEditState.None, SpecialKeys.Ctrl, SpecialKeys.Shift ),
                    new KeyActionMapping( System.Windows.Forms.Keys.Delete, MaskedEditAction.Cut, MaskedEditState.UnInitialized, MaskedEditState.Selected, SpecialKeys.Ctrl, SpecialKeys.Shift )
                };

            // Rows go into the base collection in array order, so rows for the same key keep the
            // order listed above. For example, the three Tab rows without Shift come in the order
            // NextSection, SetPivot, SelectSection. Nothing in this method clears the collection
            // first.
            foreach( KeyActionMapping am in ams ) base.Add( am );
        }

        #region Overridden Properties 

        #region Indexer

        /// <summary>
        /// Returns a reference to the <see cref="KeyActionMapping"/> at the specified index into this <see cref="KeyActionMappings"/> collection.
        /// </summary>
		public KeyActionMapping this[int index]
		{
			get 
			{
				// GetItem returns the element stored in the base; the cast throws
				// InvalidCastException if that slot holds an object that is not a
				// KeyActionMapping.
				return (KeyActionMapping)GetItem(index); 
			}
			set 
			{ 
				// Writes straight into the base's List at the index; the parameter type limits
				// writes through this indexer to KeyActionMapping values.
				List[index] = value; 
			}
		}

        #endregion Indexer

        #endregion Overridden Properties

        #region Methods

        #region CopyTo
        /// <summary>
        /// Copies the items in this collection to the specified array, beginning at the specified index.
        /// </summary>
        /// <param name="array">The destination array into which the elements of this collection will be copied.</param>
        /// <param name="arrayIndex">The index into the array at which to start copying the elements of this collection.</param>
        public void CopyTo(KeyActionMapping[] array, int arrayIndex)
        {
            // Typed overload that forwards the destination array and start index unchanged to the
            // base CopyTo; arrayIndex is where the first element lands.
            base.CopyTo(array, arrayIndex);
        }
        #endregion // CopyTo

        #region CreateActionStateMappingsCollection
        /// <summary>
        /// Creates a new <see cref="ActionStateMappingsCollection"/> to be used by this instance.
        /// </summary>
        /// <returns>Returns a new <see cref="ActionStateMappingsCollection"/> to be used by this instance.</returns>
        protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Each row holds an action, a disallowed-state mask and a required-state mask, all as
            // long, with 0 meaning no flags. The rows repeat the state columns of the key table
            // without keys or modifiers. For example, NextCharacter with 0 and Character matches
            // the first Right row, and the Ctrl+Delete row shows up as AfterLastCharacter with
            // Selected and Character. An action can appear in several rows with different masks;
            // Backspace, for instance, appears three times.
            ActionStateMapping[] asms = new ActionStateMapping[]
                {
                    new ActionStateMapping(MaskedEditAction.NextCharacter, (long)0, (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.NextSection, (long)MaskedEditState.LastSection, (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.AfterLastCharacter, (long)0, (long)MaskedEditState.LastSection),
                    new ActionStateMapping(MaskedEditAction.SetPivot, (long)MaskedEditState.UnInitialized, (long)0),
                    new ActionStateMapping(MaskedEditAction.PrevCharacter, (long)MaskedEditState.FirstCharacter, (long)0),
                    new ActionStateMapping(MaskedEditAction.PrevSection, (long)MaskedEditState.FirstSection, (long)0),
                    new ActionStateMapping(MaskedEditAction.FirstCharacter, (long)MaskedEditState.FirstCharacter, (long)MaskedEditState.FirstSection),
                    new ActionStateMapping(MaskedEditAction.SetPivot, (long)MaskedEditState.UnInitialized, (long)0),
                    new ActionStateMapping(MaskedEditAction.FirstCharacter, (long)MaskedEditState.FirstCharacter, (long)0),
                    new ActionStateMapping(MaskedEditAction.AfterLastCharacter, (long)MaskedEditState.AfterLastCharacter, (long)0),
                    new ActionStateMapping(MaskedEditAction.SelectSection, (long)MaskedEditState.LastSection, (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.SetPivot, (long)MaskedEditState.FirstSection, (long)0),					
                    new ActionStateMapping(MaskedEditAction.SelectSection, (long)MaskedEditState.FirstSection, (long)0),
                    new ActionStateMapping(MaskedEditAction.Delete, (long)0, (long)MaskedEditState.Selected),
                    new ActionStateMapping(MaskedEditAction.Delete, (long)MaskedEditState.Selected, (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.Backspace, (long)MaskedEditState.Selected, (long)0),
                    new ActionStateMapping(MaskedEditAction.AfterLastCharacter, (long)MaskedEditState.Selected, (long)MaskedEditState.Character),
                    new ActionStateMapping(MaskedEditAction.Backspace, (long)0, (long)MaskedEditState.Selected),			
                    new ActionStateMapping(MaskedEditAction.Backspace, (long)(MaskedEditState.FirstCharacter|MaskedEditState.Selected), (long)0),
                    new ActionStateMapping(MaskedEditAction.Copy, (long)0, (long)MaskedEditState.Selected),
                    new ActionStateMapping(MaskedEditAction.Cut, (long)0, (long)MaskedEditState.Selected),
                    new ActionStateMapping(MaskedEditAction.Paste, (long)0, (long)0),		
                    new ActionStateMapping(MaskedEditAction.ToggleInsertionMode, 0, 0),
                    new ActionStateMapping(MaskedEditAction.UpKeyAction, (long)MaskedEditState.UnInitialized, (long)0),
                    new ActionStateMapping(MaskedEditAction.DownKeyAction, (long)MaskedEditState.UnInitialized, (long)0),
                    new ActionStateMapping(MaskedEditAction.Copy, (long)MaskedEditState.UnInitialized, (long)MaskedEditState.Selected),
                    new ActionStateMapping(MaskedEditAction.Paste, (long)MaskedEditState.UnInitialized, (long)0),
                    new ActionStateMapping(MaskedEditAction.Cut, (long)MaskedEditState.UnInitialized, (long)MaskedEditState.Selected)
                };

            // Every call builds a new array and a new collection, so two collections returned by
            // separate calls share no entries.
            return new ActionStateMappingsCollection(asms);
        }
        #endregion // CreateActionStateMappingsCollection

        #endregion // Methods
    }
	#endregion KeyActionMappings Class
}
