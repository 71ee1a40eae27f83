using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Layout;
	


namespace Infragistics.Win
{
	/// <summary>
	/// Class EditorWithCombo.
	/// </summary>
	public class EditorWithCombo: EditorWithText,
								IValueListOwner,
								IMRUListProvider,
								IEmbeddableTextBoxListener,
								ICloneable
	{
		/// <summary>
		/// SelectionChangeCommitted Event.
		/// </summary>
		/// <seealso cref="OnSelectionChangeCommitted"/>
		[LocalizedDescription("LD_EditorWithCombo_E_SelectionChangeCommitted")]
		public event EventHandler SelectionChangeCommitted;

		/// <summary>
		/// Index last reported by OnSelectedItemChanged, or -1 for none. The Enter key handler
		/// re-applies it only when it is 0 or more.
		/// </summary>
		private int lastSelectedItemIndex = -1;
		/// <summary>
		/// Width GetSize uses when the full value is not requested. Padding, borders and the extra
		/// space are added on top of it.
		/// </summary>
		private static readonly int idealComboWidth = 121;

		private ButtonAlignment buttonAlignment = ButtonAlignment.Right;
		private ButtonDisplayStyle buttonDisplayStyle = ButtonDisplayStyle.Always;

		private bool hasMRUList = false;
		private int maxMRUItems = 10;
		private ArrayList mruList = null;
		/// <summary>
		/// The DrawMode setter rejects Normal, so only owner-draw modes are ever stored.
		/// </summary>
		private DrawMode drawMode = DrawMode.OwnerDrawVariable;
		private bool isDroppingDown = false;
		private bool setFocusToEditControlOnCloseUp = true;

		/// <summary>
		/// Set around changes to the selected index made by code (restoring the index on entering
		/// edit mode, resetting it on exit, re-applying it on Enter). While set, the value is still
		/// updated but ValueChanged and SelectionChanged are not raised.
		/// </summary>
		private bool suppressEventFiring = false;

		// collects the last key down message...
		//
		private Keys lastKeyDown = Keys.None;

		// keeps track if MRU changes are applied
		//
		private bool mruListChanged = false;
		/// <summary>
		/// Milliseconds allowed between search keystrokes. Typing "a" and then "b" 400 ms later
		/// searches for "ab", but typed 1500 ms later it searches for "b" alone.
		/// </summary>
		private static readonly int KEYBOARD_SEARCH_INTERVAL = 1000;

		/// <summary>
		/// True only while DoCloseUp is closing the value list. The value list then calls back into
		/// IValueListOwner.OnCloseUp, which must return at once instead of calling CloseUp on this
		/// editor again.
		/// </summary>
		private bool dontProcessIValueListOwnerCloseUp = false;

		private string keyboardSearchString = string.Empty;
		/// <summary>
		/// Environment.TickCount value of the last search keystroke.
		/// </summary>
		private int lastKeystrokeTimeStamp = 0;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithCombo"/> class.
		/// </summary>
		public EditorWithCombo()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithCombo"/> class.
		/// </summary>
		/// <param name="defaultOwner">The EmbeddableEditorOwnerBase instance used for resolving various properties</param>
		public EditorWithCombo( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		/// <summary>
		/// Overridden. Returns the edit text based of the combo's dropdown style.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				// The edit text exists only while editing. Outside edit mode this property throws.
				if ( IsInEditMode == false )
					throw new InvalidOperationException(  SR.GetString("LE_InvalidOperationException_138") );

				// An editable combo returns the typed text. A non-editable one returns the
				// selected item's text for the current value, or empty when there is no list or no
				// selection.
				if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown )
					return TextBox.Text;
				else
				{
					string retVal = string.Empty;

					if ( this.ValueList == null )
						return retVal;
				
					if ( this.ValueList.SelectedItemIndex == -1 ) 
						return retVal;

					int itemIndex = this.ValueList.SelectedItemIndex;

					return this.ValueList.GetText( this.EditorValue, ref itemIndex );
				}
			}
		}

		#region SupportsValueList

		/// <summary>
		/// Overriden. Returns TRUE if this editor supports a value list.
		/// </summary>
		/// <remarks>
		/// <seealso cref="IValueList"/>
		/// <seealso cref="IValueListOwner"/>
		/// <seealso cref="ValueLightList"/>
		/// <seealso cref="ValueList"/>
		/// 
		/// <seealso cref="EmbeddableEditorBase.SupportsDropDown"/>
		/// </remarks>
		public override bool SupportsValueList
		{
			get
			{
				return true;
			}
		}

		#endregion SupportsValueList

		#region ShouldSelectAllTextOnFocus

		/// <summary>
		/// Overridden. If true, the contents of the text box will be selected when the text box receives focus
		/// and user is is entering edit mode from a mouse click.
		/// </summary>
		protected internal override bool ShouldSelectAllTextOnFocus
		{
			get
			{
				// GetType is compared exactly, so any text box whose type is not exactly
				// EmbeddableTextBox keeps the caret where the mouse clicked.
				if ( this.TextBox != null &&
					this.TextBox.GetType() != typeof( EmbeddableTextBox ) &&
					this.EnteringEditFromMouseClick )
					return false;
				
				// default...
				return true;
			}
		}

		#endregion ShouldSelectAllTextOnFocus

		#region SupportsAutoSizeEdit

		/// <summary>
		/// Overridden. Returns false. Embedded editor does not support autosizing in a UltraWinGrid cell.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{
			get
			{
				return false;
			}
		}

		#endregion // SupportsAutoSizeEdit

		/// <summary>
		/// Runs on every text change in the embedded text box. If the data filter reports it can
		/// handle the conversion, its result (or else the raw text) becomes the value. Otherwise
		/// auto edit may complete the text, and the text is mapped to a data value through the
		/// value list.
		/// </summary>
		void IEmbeddableTextBoxListener.OnTextChanged()
		{
			// Raise our ValueChanged event and any event that might
			// be hooked up in derived classes.
			// 
			bool fireValueChanged = true;

			// Apply the data filter.
			//
			bool filterApplied = false;
			// The filter is run here only to learn whether it applied. Its result is used just
			// when CanHandle[0] is True below.
			object dataFilterAppliedDestinationValue = null;
			if ( this.DataFilter != null )
				dataFilterAppliedDestinationValue = this.GetDataFilteredDestinationValue( ConversionDirection.DisplayToEditor, out filterApplied, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
			
			if ( this.DataFilter != null && this.dfCache.CanHandle[ 0 ] == DefaultableBoolean.True )
			{
				if ( filterApplied )
					this.EditorValue = dataFilterAppliedDestinationValue;
				else
					this.EditorValue = this.TextBox.Text;
			}
			else
			{
				// Captured before auto edit, which can replace the text box contents. lastKeyDown
				// comes from OnKeyDown, which runs before the text changes. Delete and Backspace
				// therefore skip completion, so a deletion is not undone by the same text being
				// completed again.
				string editText = this.TextBox.Text;

				// only try auto edit if we are not deleting characters
				if ( this.lastKeyDown != Keys.Delete && this.lastKeyDown != Keys.Back )
				{
					// if autoedit successfully occurs, we are done
					if ( this.ProcessAutoEdit()	)
						return;
				}

				if ( editText == null || editText.Length == 0 )
				{
					// the text was cleared, so reset the selected item of the value list
					//
					if( this.ValueList != null 
						&& this.ValueList.SelectedItemIndex >= 0 )
					{
						this.ValueList.SelectedItemIndex = -1;

						if ( this.ValueList is ValueList )
							fireValueChanged = false;
					}
				}

				object val = editText;
				
				if( this.ValueList != null )
				{
					int itemIndex = this.ValueList.SelectedItemIndex;
					// GetValue maps the text to an item's data value. When no item matches it
					// returns null, and the typed text itself is kept as the value, so free text
					// is preserved in an editable combo.
					val = this.ValueList.GetValue( editText, ref itemIndex );
					if ( val == null )
						val = editText;
				}
				
				this.EditorValue = val;
				
				if( this.ValueList != null )
				{
					// Dirty, verify and invalidate so the element redraws for the new value right
					// away.
					this.ElementBeingEdited.DirtyChildElements( false );
					this.ElementBeingEdited.VerifyChildElements( true );
					this.ElementBeingEdited.Invalidate(true);
				}
			} 

			// A successful auto edit returned early above and set the value itself. Clearing the
			// selection of a ValueList turned the event off for this call.
			if ( fireValueChanged && ! this.suppressEventFiring )
				this.RaiseValueChangedEvent();
		}

		#region LeftOnLeave

		void IEmbeddableTextBoxListener.OnLeave()
		{
            if( this.IsDroppedDown )
                this.CloseUp();
		}

		#endregion // LeftOnLeave

		/// <summary>
		/// Stored for OnTextChanged, which uses the last key to decide whether auto edit may run.
		/// </summary>
		void IEmbeddableTextBoxListener.OnKeyDown(KeyEventArgs e)
		{
			this.lastKeyDown = e.KeyCode;
			this.InternalOnEmbeddableTextBoxListenerKeyDown( e );
		}
		void IEmbeddableTextBoxListener.OnKeyUp(KeyEventArgs e)
		{
			// do nothing...
			//
		}


		void IEmbeddableTextBoxListener.OnMouseWheel( MouseEventArgs e )
		{
			this.OnTextBoxMouseWheel( e );
		}

		#region AfterEnterEditMode

		/// <summary>
		/// Overidden. Called after the editor enters edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Editor's ElementBeingEdited property should be valid when this method is called.</p>
		/// </remarks>		
		protected override void OnAfterEnterEditMode()
		{
			if ( this.ValueList != null )
			{
				this.ValueList.Activate( this );

				if ( this.ValueList is ValueList )
				{
					ValueList valueList = this.ValueList as ValueList;

					// Registers this editor as the MRU provider only when the list has none, so a
					// provider already set on the list is kept.
					if ( this.HasMRUList && (valueList.MRUListProvider == null) )
						valueList.MRUListProvider = this;
				}		

				// for combos that are editable, we need to raise
				// selected item changed for this to get set.
				//
				try
				{
					// Restoring the index must not raise ValueChanged or SelectionChanged, because
					// entering edit mode does not change the value.
					this.suppressEventFiring = true;
					this.SetInitialSelectedIndex();
				}
				finally
				{
					this.suppressEventFiring = false;
				}					
			}

			// MRUList assignments made outside edit mode are validated here, once the value list
			// is available.
			if ( mruListChanged )
			{
				ValidateMRUListContents();
				mruListChanged = false;
			}

			// Only non-editable combos follow the owner control's mouse wheel.
			// OnBeforeExitEditMode unhooks the handler for the same style.
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				this.HookOwningControlOnMouseWheel( false );

			this.ElementBeingEdited.DirtyChildElements( true );

			// Called last, after the list is active and the selection restored.
			base.OnAfterEnterEditMode();
		}
		
		#endregion AfterEnterEditMode

		#region BeforeExitEditMode

		/// <summary>
		/// OnBeforeExitEditMode
		/// </summary>
		/// <param name="cancel"></param>
		/// <param name="forceExit"></param>
		/// <param name="applyChanges"></param>
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			// The base runs first because it may set cancel. Nothing below is undone when exiting
			// is cancelled.
			base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

			if ( cancel.Equals( false ) )
			{
				if ( this.DropDownStyle == DropDownStyle.DropDownList )
					this.HookOwningControlOnMouseWheel( true );
			
				if (this.ValueList != null)
				{
					if ( this.ElementBeingEdited != null )
					{
						// when applying changes, remember the selected index in the editor context
						if (applyChanges)
						{
							// Stored in the owner's editor context so GetElementText,
							// ApplyValueAppearance and GetAutoConvertedDestinationValue can use it
							// as the starting index after the editor has left.
							ElementBeingEdited.Owner.SetEditorContext(ElementBeingEdited.OwnerContext,
								this.ValueList.SelectedItemIndex );
						}
					}

					// if the behavior is to reset the valuelist on exit, then do so..
					// 
					if ( this.ResetValueListOnExitEditMode )
					{
						// Resetting the selection on exit must not raise ValueChanged.
						this.suppressEventFiring = true;
						this.ValueList.SelectedItemIndex = -1;
						this.suppressEventFiring = false;
					}

					// Deactivated last, after the index has been saved and reset.
					this.ValueList.DeActivate( this );
				}
			}
		}
		
		#endregion BeforeExitEditMode
				
		#region AfterExitEditMode

		/// <summary>
		/// Overidden. Called after the editor exits edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Editor's ElementBeingEdited property should be valid when this method is called.</p>
		/// </remarks>		
		protected override void OnAfterExitEditMode()
		{
			base.OnAfterExitEditMode();
		}
		
		#endregion AfterExitEditMode		

		#region InternalDataValueToText

		internal string InternalDataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return base.DataValueToText( valueToConvert, owner, ownerContext );
		}
		#endregion InternalDataValueToText

		#region ComparesByValue

		/// <summary>
		/// Overriden. Returns value indicating whether this editor deals with values that compare by value. For instance a checkbox deals with value of type bool which compares by value where as button or label etc... deal with values that don't compare by value.
		/// </summary>
		/// <param name="owner">Owner</param>
		/// <param name="ownerContext">Owner context</param>
		/// <returns></returns>
		public override bool ComparesByValue( EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			IValueList valueList = owner.GetValueList( ownerContext );

			// If there's no value list, just call the base.
			//
			if ( null == valueList )
				return base.ComparesByValue( owner, ownerContext );

			// With a value list, the list's SortByValue decides. Without one, the base decides.
			return valueList.SortByValue;
		}

		#endregion ComparesByValue

		#region ApplyValueAppearance (Modified)

		/// <summary>
		/// Overridden. Applies the specified appearance object for the specified value. This is used after ResolveUIElementAppearance has been called on this editor to resolve appearance. For example, the Combo editor uses this method to apply appropriate appearance depending on which value from the value list is currently selected.
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="resolveFlags"></param>
		/// <param name="dataVal"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		public override void ApplyValueAppearance( ref AppearanceData appData, ref AppearancePropFlags resolveFlags,
			object dataVal, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( owner == null )
			{
				return;
			}
	
			IValueList valueList = owner.GetValueList( ownerContext );

			if ( valueList == null )
				return;
			
			// The stored context index is a hint. GetText moves it by ref to the matching item, or
			// to -1 when nothing matches.
			int itemIndex = -1;

			object context = owner.GetEditorContext( ownerContext );
			if ( context is int )
				itemIndex = (int) context;
			
			valueList.GetText( dataVal, ref itemIndex );
			// When no item matches, the appearance stays as already resolved.
			if (  itemIndex == -1 )
				return;

			// update the item index
			// 
			if ( itemIndex > -1 )
				owner.SetEditorContext( ownerContext, itemIndex );

			// Now call ResolveItemAppearance() on the value list to apply item or column based appearance.
			// 
			valueList.ResolveItemAppearance( itemIndex, ref appData, ref resolveFlags );
		}

		#endregion // ApplyValueAppearance

		/// <summary>
		/// Overridden. Returns true if the editor should display textbox embedded in its UIElement when it's in edit mode.
		/// In WinForms the default behavior is that only normal <see cref="EditorWithText"/>s and derives display the embedded text
		/// box when they are in edit mode and for checkeditor and such, it doesn't display the text box and lets them display
		/// whatever they normally display in edit mode.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected internal override bool DisplaysTextBoxWhenInEditMode( EmbeddableUIElementBase element )
		{
			if ( null == element )
				return false;

			// Only editable combos show the text box. A must-select list shows the element's own
			// display instead.
			return ! element.Owner.MustSelectFromList( element.OwnerContext );
		}

		#region ValueList
	
		/// <summary>
		/// Returns the currently active <see cref="IValueList"/> if the editor element is active and has a value list. Otherwise returns null.
		/// <seealso cref="IValueList"/>
		/// <seealso cref="ValueList"/>
		/// <seealso cref="ValueLightList"/>
		/// <seealso cref="IValueListOwner"/>
		/// <seealso cref="EmbeddableEditorOwnerBase.GetValueList"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Editors delegate the handling of the value list to their ElementBeingEdited's owner. This is because
		/// the owner and context determine the valuelist used which varies based on
		/// the type and state of the owner. When this editor is active on an element and the element's owner
		/// has a <see cref="IValueList"/> the element should be fully resolved and this property should
		/// return that <see cref="IValueList"/>.
		/// </p>
		/// </remarks>
		public virtual IValueList ValueList
		{
			get
			{
				IValueList valueList = null;

				// Resolved from the element's owner on every access, so it is null outside edit
				// mode and follows the owner context.
				if ( this.ElementBeingEdited != null )
					valueList = this.ElementBeingEdited.Owner.GetValueList( this.ElementBeingEdited.OwnerContext );

				return valueList;
			}
		}
		
		#endregion ValueList

		#region ButtonDisplayStyle
	
		/// <summary>
		/// Returns or sets a value which determines when the Appearance of the DropDown button will be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <b>ButtonDisplayStyle</b> can be set to one of the <see cref="Infragistics.Win.ButtonDisplayStyle"/> Enumeration values which
		/// affect when the embedded editors embedded button will be displayed.
		/// <seealso cref="Infragistics.Win.ButtonDisplayStyle"/></p>
		/// </remarks>
		public ButtonDisplayStyle ButtonDisplayStyle 
		{ 
			get 
			{
				return buttonDisplayStyle;
			}
			set 
			{
				if ( buttonDisplayStyle != value )
				{
					buttonDisplayStyle = value;

					// Dirties the element in edit so the button is laid out again.
					if (this.ElementBeingEdited != null) 
						this.ElementBeingEdited.DirtyChildElements(true);
		
				}
			}
		}
		#endregion ButtonDisplayStyle

		#region ButtonAlignment
		/// <summary>
		/// Returns or sets the alignment of the drop-down button.
		/// </summary>
		public ButtonAlignment ButtonAlignment
		{
			get
			{
				return buttonAlignment;
			}
			set
			{
				if ( buttonAlignment != value )
				{
					buttonAlignment = value;
					if (this.ElementBeingEdited != null)
						this.ElementBeingEdited.DirtyChildElements(true);
				}
			}
		}
		#endregion ButtonAlignment

		#region DropDownStyle
		/// <summary>
		/// Returns the drop-down style, which depends on whether the owner requires selecting from the list.
		/// </summary>
		public Infragistics.Win.DropDownStyle DropDownStyle
		{	
			get
			{	
				// Derived from the owner and not stored. Outside edit mode it is always DropDown,
				// so DropDownList checks hold only while an element is being edited.
				if ( null != this.ElementBeingEdited 
					&& this.ElementBeingEdited.Owner.MustSelectFromList( this.ElementBeingEdited.OwnerContext ) )
					return Infragistics.Win.DropDownStyle.DropDownList;

				return Infragistics.Win.DropDownStyle.DropDown;
			}
		}
		#endregion DropDownStyle

		#region SelectedIndex
	
		/// <summary>
		/// Returns or sets the index of the selected item in the dropdown <see cref="ValueList"/>.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The specified item index is not -1 and not a valid item in the value list.</exception>
		/// <exception cref="InvalidOperationException">The editor is not in edit mode.</exception>
		public int SelectedIndex
		{
			get
			{
				if ( this.IsInEditMode == false )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_23") );

				// In an editable combo the text can differ from the selected item. Then -1 is
				// reported, so the index never names an item whose value differs from EditorValue.
				if ( this.DropDownStyle == DropDownStyle.DropDown && this.ValueList != null && this.ValueList.SelectedItemIndex > -1 )
				{
					object val = this.ValueList.GetValue( this.ValueList.SelectedItemIndex );

					if ( !Object.Equals( this.EditorValue, val ) )
						return -1;
				}
				
				if ( this.ValueList == null )
					return -1;
				else
					return this.ValueList.SelectedItemIndex;
			}
			set
			{
				if ( this.IsInEditMode == false )
					throw new InvalidOperationException( SR.GetString("LE_InvalidOperationException_23") );
				
				this.ValueList.SelectedItemIndex = value;
			}
		}
		#endregion SelectedIndex

		#region HasMRUList
		/// <summary>
		/// Returns or sets a value indicating whether this editor provides an extra section in the dropdown of the list where the items that were selected most recently are displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property is set to true, the editor selected items are displayed in a seperate part of the editor's Dropdown. This section will contain the items that were selected from the dropdown's valuelist. The original items will be displayed in their original sections too.</p>
		/// <p class="body">Changing the MRU List</p>
		/// <ul>
		/// <li>When you modify MRU List contents via this editor's MRUList property, the MRU list only gets updated when the editor enters edit. If the editor is active while the changes are made, the changes will not be applied to the MRUList. Until this editor is reactivated, the new changes will not get reflected.</li>
		/// <li>To modify while the editor is in edit mode, you should set the Form's BindingContext to a new Context and then rebind the control to the list to get the updates to trigger a reactivation of this editor.</li>
		/// <li> If this editor is NOT active and the list has been modified from outside of the editor, you will need to explicitly call <see cref="ResetMRUList"/> on this editor or set the editor's MRU property = null or to a new list to ensure the list contents are valid when the editor is activated.</li>
		/// <li>Adding or deleting items from the Items collection of a ValueList that is attached to a combo editor with an MRUList will have no effect. If you modify this collection to reflect the contents of a new list you must also set the valuelists collection to a new collection or ValueList object; otherwise, the collection may be considered to contain invalid items based on the editor's internal MRUList contents. Unfortunately this does mean that with the ValueList of a combo editor, you must set the valuelist's items collection to a new collection after you have finished adding/deleting items. </li>
		/// <li>To programatically add or remove items to the MRU List, simply add or remove items from the array that is returned from this editor's <see cref="MRUList"/> property. Remember that any changes to MRUList (including programatic modifications to it's contents) will force the MRUList to be re-installed when editor enters edit mode and will alter any user MRU selctions.</li>
		/// </ul>
		/// </remarks>
		public bool HasMRUList
		{
			get
			{
				return this.hasMRUList;
			}
			set
			{
				if ( this.hasMRUList != value )
				{
					this.hasMRUList = value;
				}
			}
		}


		/// <summary>
		/// Returns the list of most recently used values, creating it if necessary.
		/// </summary>
		public ArrayList InternalMRUList
		{
			get
			{
				// Created lazily. Setting MRUList to null drops the list, and the next access
				// starts with an empty one.
				if ( null == this.mruList )
					this.mruList = new ArrayList();

				return this.mruList;
			}
		}
		#endregion HasMRUList


		#region MRUList
		/// <summary>
		/// Returns or sets the array of objects to be used for the MRU List.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property identifies the data that creates the list of items that was selected most recently by the user in this editor.
		/// These items will be added to the section of the MRU and will not be displayed in the other two sections.
		/// </p>
		/// <p class="body">Dependent on the valuelist associated with the dropdown, the mru will automatically add value list items explicity selected by the user. To add an item by code, add it to the mru array returned in this property.</p>
		/// <p class="body">Note that the array of objects will only be inserted at a position of zero. The array will never be sorted.
		/// For example, if you pass an empty array to the MRUList property, it will not alter the original array and flush the contents.</p>
		/// </remarks>
		public object[] MRUList 
		{ 
			get 
			{
				// A new array is built on every read, so changing the returned array does not
				// change the list.
				object[] oa = new object[ this.InternalMRUList.Count ];

				for( int i = 0; i < this.InternalMRUList.Count; i++ )
				{
					oa[i] = this.InternalMRUList[i];
				}
				return oa;
			}
			set 
			{
				// null resets the list; it is recreated on the next access
				//
				if ( value == null )
				{
					this.mruList = null;
					return;
				}

				if ( value.Rank > 1 )
					throw new ArgumentException( SR.GetString("LE_ArgumentException_180") );

				// The list is cleared and refilled in array order, skipping duplicates: {a, b, a}
				// becomes {a, b}. An empty array therefore leaves the list empty.
				this.InternalMRUList.Clear();

				int length = value.Length;

				for( int j = 0; j < length; j++ )
				{
					// Items are compared with Equals. Stored null entries are never treated as
					// matches, so nulls are not removed as duplicates.
					if ( this.MRUItemExists( value[j] ) == false )
						this.mruList.Add( value[j] );
				}

				// make sure the contents are valid and dont have duplicates, etc..
				// Only try validating the MRU List contents if the editor is in edit mode.
				//
				if ( this.IsInEditMode )
					this.ValidateMRUListContents();
				else
					this.mruListChanged = true;
			}
		}

		private bool MRUItemExists( object val )
		{
			if ( null == this.mruList )
				return false;

			if ( this.mruList.Count == 0 )
				return false;

			foreach( object obj in this.mruList )			
				if( obj != null && obj.Equals( val ) )
					return true;

			return false;
		}
		#endregion MRUList

		#region MaxMRUItems
		/// <summary>
		/// Returns or sets the maximum number of values to be selected by this editor that should be in the Most Recently Used List.
		/// </summary>
		public int MaxMRUItems
		{
			get
			{
				return this.maxMRUItems;
			}
			set
			{
				if(  maxMRUItems != value )
				{
					this.maxMRUItems = value;

					// Shrinking the maximum trims from the end and keeps the most recent entries
					// at the front. With 10 items and a new maximum of 6, indices 9 down to 6 are
					// removed.
					if ( this.InternalMRUList.Count > this.maxMRUItems )
					{
						for ( int i = this.InternalMRUList.Count - 1; i >= this.maxMRUItems; i-- )
						{
							this.InternalMRUList.RemoveAt(i);
						}
					}
				}
			}
		}
		#endregion MaxMRUItems


		#region DrawMode
		
		/// <summary>
		/// Returns or sets the DrawMode for the dropdown.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[LocalizedDescription("LD_EditorWithCombo_P_DrawMode")]
		public DrawMode DrawMode
		{
			get
			{
				return drawMode;
			}
			set
			{
				if(drawMode != value)
				{
					// Normal is rejected. Only the owner-draw modes are accepted.
					if ( value == DrawMode.Normal )
						throw new ArgumentException( SR.GetString("LE_ArgumentException_139") );

					drawMode = value;
				}
			}
		}
		#endregion DrawMode
		#region SetFocusToEditControlOnCloseUp

		/// <summary>
		/// Returns or sets a value that determines whether focus should be returned to the control on close up.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SetFocusToEditControlOnCloseUp
		{
			get
			{
				return this.setFocusToEditControlOnCloseUp;
			}

			set
			{
				if (this.setFocusToEditControlOnCloseUp != value)
				{
					this.setFocusToEditControlOnCloseUp = value;
				}
			}
		}
		
		#endregion SetFocusToEditControlOnCloseUp


		#region ResetMRUList

		/// <summary>
		/// Allows the user to remove all the items from this editor's MRUList.
		/// </summary>
		public void ResetMRUList()
		{
			this.InternalMRUList.Clear();
		}

		#endregion ResetMRUList


		#region GetAutoConvertedDestinationValue (Overridden)

		/// <summary>
		/// Overridden. Used to convert a source value of one type to a destination value of the specified destinationType.
		/// </summary>
		/// <param name="direction">Direction of the conversion.</param>
		/// <param name="sourceVal">The value being converted.</param>
		/// <param name="destinationType">Destination type.</param>
		/// <param name="isValidConversion">Returns whether conversion is valid.</param>
		/// <param name="owner">Owner of this editor.</param>
		/// <param name="ownerContext">Context with which the owner was invoked and context through which owner's GetXXX methods will return the values.</param>
		/// <returns>Returns the converted value.</returns>
		protected override object GetAutoConvertedDestinationValue( ConversionDirection direction,
			object sourceVal,
			Type destinationType,
			out bool isValidConversion,
			EmbeddableEditorOwnerBase owner,
			object ownerContext )
		{
			// Only EditorToDisplay is handled here, and it always reports a valid conversion.
			// Other directions go to the base.
			if (direction == ConversionDirection.EditorToDisplay)
			{
				isValidConversion = true;
				if (this.ValueList != null)
				{
					int itemIndex = -1;

					object context = null;

					if( owner != null )
						context = owner.GetEditorContext( ownerContext );

					// Order of the index hint: the owner's stored context first, then the live
					// SelectedIndex when the call is for the element being edited, and otherwise
					// -1 so GetText searches by value alone.
					if ( context is int )
						itemIndex = (int) context;
					else if ( ElementBeingEdited != null && 
						Object.Equals( ElementBeingEdited.Owner, owner ) && 
						Object.Equals( ElementBeingEdited.OwnerContext, ownerContext ) )
					{
						itemIndex = this.SelectedIndex;
					}

					// Use the current valuelist
					//
					sourceVal = this.ValueList.GetText( sourceVal, ref itemIndex );
				}
				
				return sourceVal;
			}
			return base.GetAutoConvertedDestinationValue( direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext );
		}
		#endregion GetAutoConvertedDestinationValue

		#region IsDestinationValueValid (Overridden)

		/// <summary>
		/// Overriden. Given a destination value, returns whether the value is valid.
		/// </summary>
		/// <param name="direction">Direction for which this method is called. Validity check may depend on the direction. If direction was <see cref="ConversionDirection.EditorToOwner"/> then it means that the passed in destinationVal was obtained through the editor via the EditorValue, EditValue, CurrentEditText or such property and we are trying to set this value in the owner/grid. Similarily, if the direction was <see cref="ConversionDirection.OwnerToEditor"/> the value will be coming from my the owner via a call to AssignValue or such and we are trying to display this value in the editor.</param>
		/// <param name="destinationVal">Target destination value</param>
		/// <param name="owner">Owner</param>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="message">Out param that should be set if value is not valid.</param>
		/// <returns>Whether the destination value is valid or not.</returns>
		protected override bool IsDestinationValueValid(
			ConversionDirection direction,
			object destinationVal,			
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			out string message )
		{
			message = string.Empty;
			
			if ( direction == ConversionDirection.EditorToOwner )
			{
				// Null is accepted only for nullable owners. Any other value still goes through
				// the list checks.
				if ( destinationVal == null && owner.IsNullable( ownerContext ) )
					return true;

				if ( this.ValueList == null )
					return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );

				int itemIndex = this.ValueList.SelectedItemIndex;
				
				// Check if must select from list
				//
				if ( owner.MustSelectFromList( ownerContext ) )
				{
					// For must-select owners, the value is valid only if it maps to an item's
					// text.
					string entry = this.ValueList.GetText( destinationVal, ref itemIndex );

					return ( null != entry );
				}
				// Check if must display from list
				//
				else if ( owner.EnsureValueIsInList( ownerContext ) )
				{
					// This check uses the displayed text rather than destinationVal. Text that
					// matches no item is rejected even when a value was supplied.
					object valueFromList = this.ValueList.GetValue( this.GetDisplayValue(), ref itemIndex );

					// value is not in the list so it is not valid
					//
					if ( valueFromList == null ) 
						return false;
				}

				// Passing the list check still requires the base check.
				return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );
			}
			else
			{
				return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );
			}
		}

		#endregion IsDestinationValueValid	
	
		#region WantsOwnerKeyEvents

		/// <summary>
		/// Overridden. Return true if the editor wants OwnerKeyDown and OwnerKeyPress events getting fired.
		/// </summary>
		/// <remarks>
		/// <p class="body">Embeddable editors override this property to register for key events in the owner control. Return false (default) if you don't want to have to override OnOwnerKeyXXXX methods.</p>
		/// </remarks>
		protected override bool WantsOwnerKeyEvents
		{
			get
			{
				// Only non-editable combos process the owner's key events; editable
				// combos receive the keystrokes from their text box.
				//
				return this.DropDownStyle == DropDownStyle.DropDownList;
			}
		}


		#endregion WantsOwnerKeyEvents

		#region SupportsDropDown

		/// <summary>
		/// Overridden. Returns true if the editor supports displaying a dropdown UI.
		/// </summary>
		public override bool SupportsDropDown
		{
			get
			{
				return true;
			}
		}

		#endregion SupportsDropDown

		#region SupportsSelectableText

		/// <summary>
		/// Overridden. Returns true if the editor supports allowing the user to select text.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>SupportsSelectableText</b> returns true or false depending on whether the text contained in the EditorWithText supports selection.  Normally the <see cref="Infragistics.Win.DropDownStyle"/> property controls this.  Assinging the <b>DropDownStyle</b> property to DropDown, allows the user to select text whereas DropDownList does not. This property is here to allow programmers who have created their own editor based on an EditorWithText derive the same behaviour for the text area without having to expose the DropDownStyle from those design-time elements.
		/// <seealso cref="Infragistics.Win.DropDownStyle"/></p>
		/// </remarks>		
		public override bool SupportsSelectableText 
		{
			get 
			{
				if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown )
					return true;
				else
					return false;
			}
		}

		#endregion SupportsSelectableText

		#region GetEmbeddableElementType

		/// <summary>
		/// Overriden. Returns the System.Type for the EmbeddableUIElementBase derived class used with this UIElement.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns target UIElement type for editor ie EditorWithText returns EditorWithTextUIElement.</p>
		/// <seealso cref="EmbeddableEditorBase.GetEmbeddableElement"/>
        /// <seealso cref="EmbeddableEditorBase.GetEmbeddableElementType"/>
		/// </remarks>
		public override System.Type GetEmbeddableElementType()
		{
			return typeof( EditorWithComboUIElement );
		}
		#endregion GetEmbeddableElementType

		#region GetEditorWithTextUIElement

		/// <summary>
		/// Overridden. Returns the editor's UIElement used for displaying the textbox.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>EditorWithTextUIElement</b> returned from thsi method is the internal element maintained by the EditorWithText that is used for sizing and displaying the text for the editor. The value returned here will identify the <see cref="Element"/> which is the EmbeddableUIElementBase that is internal to the EditorWithText and this EmbeddableUIElementBase object is not visible to the user.  
		/// </p>
		/// <seealso cref="Element"></seealso>
		/// </remarks>
		protected internal override EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
				EditorWithTextUIElement elem;

				elem = this.ElementBeingEdited.GetDescendant( typeof ( EditorWithTextUIElement ) ) as EditorWithTextUIElement;

				return elem;
			}
		}
		#endregion GetEditorWithTextUIElement

		#region GetEmbeddableElement

		/// <summary>
		/// Overriden. Returns an Embeddable UIElement derived element that can be used for displaying a value via an EmbeddableEditorBase.
		/// </summary>
		/// <param name="parentElement">The parent for the ElementBeingEdited.</param>
		/// <param name="owner">Owner of the editor.</param>
		/// <param name="ownerContext">Owner context.</param>
		/// <param name="includeEditElements">Flag indicating whether we include the edit elements in our return element.</param>
		/// <param name="reserveSpaceForEditElements">Flag indicating whether we reserve space for edit elements regardless of whether we include the edit elements or not.</param>
		/// <param name="drawOuterBorders">Flag indicating whether we create a background element with outer borders to draw as well.</param>
		/// <param name="isToolTip">Flag indicating whether the element is going to be displayed in a tool tip.</param>
		/// <param name="previousElement">The previous element that was created for the specified parent element.</param>
		/// <returns>An EmbeddableUIElementBase derived object.</returns>
		/// <remarks>
		/// <p class="body">Each EmbeddableEditorBase object is responsible for creating and initializing an appropriate UIElement derived object that can be used for resolving Appearances and sizing for the specified EmbeddableEditorBase and properties. The properties, like <i>ownerContext</i> represent a specific value that the appearance must be resolved or positioned for.</p>
		/// <p class="body">See Also <see cref="EmbeddableEditorBase.GetEmbeddableElementType"/>
		/// <seealso cref="IValueList.SupportsGetEmbeddableElement"/></p>
		/// </remarks>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, 
			bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			EditorWithComboUIElement previousAsEditableUIElement = null;
			// Only the exact element type can be reused. An element of a derived type is replaced.
			if ( null != previousElement  &&
					previousElement.GetType() == typeof( EditorWithComboUIElement ) )
				previousAsEditableUIElement = previousElement as EditorWithComboUIElement;

			// always reinitialize a current cell element
			//
			if ( null != previousElement
				&& this.ElementBeingEdited == previousElement )
			{
				// The element in edit is always reused, whatever its parent, because the editor
				// keeps it as ElementBeingEdited.
				previousElement.Initialize(	owner,
					this, ownerContext, includeEditElements,
					reserveSpaceForEditElements, drawOuterBorders, isToolTip );

				return previousElement;
			}

			// check if we can reuse a prevous editable element
			//
			if ( null != previousAsEditableUIElement &&
				previousAsEditableUIElement.Parent == parentElement &&
				previousElement is EditorWithComboUIElement )
			{
				// Any other element is reused only under the same parent. Otherwise a new one is
				// created.
				previousElement.Initialize( owner,
					this, ownerContext, includeEditElements,
					reserveSpaceForEditElements, drawOuterBorders, isToolTip );

				return previousElement;
			}

			return new EditorWithComboUIElement( parentElement, owner, this, ownerContext, 
				includeEditElements, reserveSpaceForEditElements, drawOuterBorders,
				isToolTip );
		}

		#endregion GetEmbeddableElement

		#region GetSize

		/// <summary>
		/// Overridden. Returns the size of the UIElement/Editor that could be used to display the value of the editor.
		/// </summary>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="valueOnly">When true, the returned size will be just big enough to fit the text and any images.</param>
		/// <param name="full">When true, the returned size should be large enough to fit the full value which may not necessarily be the same as the actual value. For example, when ResizeMode is set to RepeatSection, the full value will be large enough to accomodate the full multi-line text.</param>
		/// <param name="includeBorders">If you pass in valueOnly = false and includeBorders = true then the size will include borders and other UI elements of the editor such as embedded buttons. Otherwise only the border size is included.</param>
		/// <param name="maxTextWidth">Maximum text size.</param>
		/// <returns>The UIElement/Editor's size.</returns>
		public override Size GetSize( EmbeddableEditorOwnerBase owner,
			object ownerContext,
			bool valueOnly, bool full, bool includeBorders, int maxTextWidth )
		{
			if ( null == owner )
				return Size.Empty;
			
			// Example for a size that is not full, with padding 2x1, OfficeXP style, valueOnly
			// false, includeBorders false, and a 17-pixel scroll bar: width = 121 + 4 + 17 + 2 + 2
			// = 146, and height = measured + 2 + 2.
			Size size = this.InternalGetSize( owner, ownerContext, valueOnly, full, includeBorders, maxTextWidth, false, false );

			// Unless the full value is asked for, the measured width is replaced by a fixed width,
			// so long item text does not widen the combo.
			if ( ! full )
				size.Width = EditorWithCombo.idealComboWidth;

			Size padding = Size.Empty;
			owner.GetPadding( ownerContext, out padding );
			size.Width += padding.Width * 2;
			size.Height += padding.Height * 2;

			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			// When more than the bare value is measured, room as wide as a vertical scroll bar is
			// added.
			if ( ! valueOnly )
				size.Width += SystemInformation.VerticalScrollBarWidth;

			EmbeddableElementDisplayStyle displayStyle = owner.GetDisplayStyle( ownerContext );

			if ( ! includeBorders )
			{
				// make up for reduced borders of buttons
				//
				if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
				{
					size.Height += 4;
					size.Width += 4;
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
					displayStyle == EmbeddableElementDisplayStyle.Office2003 )
				{
					size.Height += 2;
					size.Width += 2;
				}
			}

			size.Width += 2;
			
			return size;
		}

		

		#endregion // GetSize

		#region DoDropDown

		/// <summary>
		/// Overridden. Displays the UI that allows the user to select an option from a list of possible options.
		/// </summary>
		protected override bool DoDropDown()
		{
			// isDroppingDown is set before any of the early returns and cleared in the finally
			// block. This makes OnSelectedItemChanged ignore selection changes made while the list
			// opens, on every path out of this method.
			try
			{
                // If the editor is active and is editing this element, this will be set to dropped
                // down state
                //
                this.isDroppingDown = true;

				// Disabled or read-only owners never open the list.
				if ( ! this.ElementBeingEdited.Owner.IsEnabled( this.ElementBeingEdited.OwnerContext ) || this.ElementBeingEdited.Owner.IsReadOnly( this.ElementBeingEdited.OwnerContext ) )
					return false;

				if ( this.ValueList == null )
					return false;
			
				// Need to have the arrow button depressed while in edit mode.
				EditorWithComboDropDownButtonUIElement editorWithComboDropDownButtonUIElement = this.ElementBeingEdited.GetDescendant( typeof( EditorWithComboDropDownButtonUIElement ) ) as EditorWithComboDropDownButtonUIElement;
				if ( editorWithComboDropDownButtonUIElement != null )
				{
					// The button shows as pushed before the edit-mode check. When not in edit
					// mode, it goes back to mouse-over below.
					editorWithComboDropDownButtonUIElement.Pushed = true;
					editorWithComboDropDownButtonUIElement.ButtonState = UIElementButtonState.MouseDownAndOver;
				}

				if (!this.IsInEditMode)
				{
					if ( editorWithComboDropDownButtonUIElement != null )
						editorWithComboDropDownButtonUIElement.ButtonState = UIElementButtonState.MouseOver;

					return false;
				}



				// Focus moves into the dropdown next, and the owner must not see that as leaving
				// the editor. DoCloseUp and OnListGotFocus turn the notification back on.
				this.TextBox.DisableOwnerOnLeaveNotification = true;
											
				// Calculate drop down origin
				//
				Rectangle originRect = new Rectangle( this.GetDropDownOriginInScreenCoords().X, this.GetDropDownOriginInScreenCoords().Y, 
														this.ElementBeingEdited.Rect.Width, 
														this.ElementBeingEdited.Rect.Height );

				Size offset = this.ElementBeingEdited.Owner.GetDropDownListOffset( this.ElementBeingEdited.OwnerContext );

				originRect.Offset( offset.Width, offset.Height );

				int additionalWidth = this.ElementBeingEdited.Owner.GetDropDownListAdditionalWidth(this.ElementBeingEdited.OwnerContext);

				originRect = new Rectangle(originRect.Left, originRect.Top, originRect.Width + additionalWidth, originRect.Height);
				
				// get the selected text
				//
				string selectedText = "";

				string selectedValueText = "";

				bool itemFound = false;
				
				// ital starts as the current selection and serves as a hint for GetText, which may
				// move it to the item that matches the value. The updated index is what DropDown
				// shows as selected.
				int ital = this.ValueList.SelectedItemIndex;

				// With ShouldDisplayText, the text comes from the element. Otherwise it comes from
				// the data filter's conversion of the value.
				if (this.ValueList.ShouldDisplayText)
				{
					selectedText = GetElementText(this.ElementBeingEdited,false);

					if (this.EditorValue != null)
						selectedValueText = this.ValueList.GetText(this.EditorValue, ref ital);

					if (selectedValueText == null)
						selectedValueText = string.Empty;
				}
				else
				{
					if (this.EditorValue != null)
						selectedValueText = this.ValueList.GetText(this.EditorValue, ref ital);

					if (selectedValueText == null)
						selectedValueText = string.Empty;

					selectedText = (string)GetDataFilteredDestinationValue(
						ConversionDirection.EditorToDisplay,
						this.ElementBeingEdited.Owner,
						this.ElementBeingEdited.OwnerContext);

					if (selectedText == null)
						selectedText = string.Empty;
				}

				// Restore the display value back into the TextBox so that it can be
				// selected if no match is found.
				if (this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown)
					this.TextBox.SetTextWithoutFiringValueChangedEvent(selectedText);
				
				itemFound = this.ValueList.DropDown( originRect, ital, selectedValueText );
				
				// When the list does not display text, the index found for the value is applied
				// back as the selection after the list has opened.
				if (!this.ValueList.ShouldDisplayText)
					this.ValueList.SelectedItemIndex = ital;

				// Text selection and the button reset happen only when DropDown found the item.
				if ( itemFound )
				{
					if ( this.DropDownStyle == DropDownStyle.DropDown )
						this.SelectAllTextBoxText();

					// remove the mouseover state
					if ( editorWithComboDropDownButtonUIElement != null )
						editorWithComboDropDownButtonUIElement.ButtonState = UIElementButtonState.Normal;

					if (this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList)
						this.ElementBeingEdited.DirtyChildElements(true);
				}

				return itemFound;
			}
			finally
			{
                this.isDroppingDown = false;
			}
		}

		#endregion DoDropDown
		
		#region DoCloseUp
	
		/// <summary>
		/// Call this method to close the displayed dropdown.
		/// </summary>
		/// <seealso cref="Infragistics.Win.EmbeddableEditorBase.DropDown"/>
		/// <seealso cref="Infragistics.Win.EmbeddableEditorBase.SupportsDropDown"/>
		protected override void DoCloseUp()
		{
			try
			{
				// Stops the value list's OnCloseUp callback from re-entering CloseUp while this
				// method closes the list.
				this.dontProcessIValueListOwnerCloseUp = true;

				IValueList valueListToClose = this.ValueList;
				valueListToClose.CloseUp( );
			}
			finally
			{
				this.dontProcessIValueListOwnerCloseUp = false;
			}
			
			// We need to put focus onto the editor if it is a combo
			//
			if (this.DropDownStyle != Infragistics.Win.DropDownStyle.DropDownList)
			{
				bool isControlOnActiveForm = true;
				try
				{
					// If finding the control fails, it is treated as being on the active form, so
					// the focus handling below still runs.
					isControlOnActiveForm = Utilities.IsControlOnActiveForm(this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext));
				}
				catch { }

				if (isControlOnActiveForm)
				{
					if (this.SetFocusToEditControlOnCloseUp)
					{
						// Only set focus if the dropdown has focus or the dropdown is the
						// active control of the active form behind the editor.
						//
						ValueList valList = this.ValueList as ValueList;
						// In an editable combo, focus returns to the text box.
						if ( null == valList || ( null != valList && valList.DropDown.Focused ) )
						{
                            this.TextBox.SetFocusWithValidation( );
						}
						else if ( null != valList )
						{
							try
							{
								Form frmParent = UltraControlBase.GetParentForm( this.TextBox );
								if ( null != frmParent && 
									Form.ActiveForm == frmParent && 
									null != valList.DropDown && 
									null != frmParent.ActiveControl &&
									frmParent.ActiveControl == valList.DropDown )
									this.TextBox.SetFocusWithValidation( );
							}
							catch
							{
							}
						}
					}

					// The text is selected even when focus is not moved.
					this.SelectAllTextBoxText();
				}

			}
			else
			{
				ValueList valList = this.ValueList as ValueList;
				// In a non-editable combo, focus goes to the owner control instead of the text
				// box.
				if ( null == valList || ( null != valList && valList.DropDown.Focused ) )
				{
					this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext ).Focus( );
				}
			}

			// Re-enabled only after focus has been moved, so the move itself is not reported to
			// the owner as a leave.
			this.TextBox.DisableOwnerOnLeaveNotification = false;

			EditorWithComboDropDownButtonUIElement editorWithComboDropDownButtonUIElement = 
				this.ElementBeingEdited.GetDescendant( typeof( EditorWithComboDropDownButtonUIElement ) ) 
				as EditorWithComboDropDownButtonUIElement;
			if ( editorWithComboDropDownButtonUIElement != null )
			{
				editorWithComboDropDownButtonUIElement.Pushed = false;
				editorWithComboDropDownButtonUIElement.Invalidate();
			}

			this.TextBox.ApplyAppearance();

			if ( !(this.ValueList.ShouldDisplayText) )
				this.ElementBeingEdited.DirtyChildElements();
		}
		#endregion DoCloseUp


		#region OnBeforeDropDown
		/// <summary>
		/// OnBeforeDropDown
		/// </summary>
		/// <param name="cancel"></param>
		protected override void OnBeforeDropDown(ref bool cancel)
		{
			base.OnBeforeDropDown( ref cancel);

			// if the cancel flag is set, then exit, don't do anything...
			//
			if ( cancel )
				return;
		}
		#endregion OnBeforeDropDown
		
		#region OnAfterDropDown
		/// <summary>
		/// OnAfterDropDown
		/// </summary>
		protected override void OnAfterDropDown()
		{
			base.OnAfterDropDown();
		}
		#endregion OnAfterDropDown

		#region OnAfterCloseUp
		/// <summary>
		/// OnAfterCloseUp
		/// </summary>
		protected override void OnAfterCloseUp()
		{
            base.OnAfterCloseUp();

			// the combo has closed up, so dirty the element being edited
			// to remove the pushed state of the button
			//
            if ( null != this.ElementBeingEdited )
                this.ElementBeingEdited.DirtyChildElements();
		}
		#endregion OnAfterCloseUp
	
		#region OnDispose
		/// <summary>
		/// OnDispose
		/// </summary>
		protected override void OnDispose()
		{
			// always call up to the base 
			//
			base.OnDispose();
		}

		#endregion OnDispose

		#region ToggleDropDownStateByKeyboard
		private void ToggleDropDownStateByKeyboard()
		{
			if ( this.IsDroppedDown )
			{
				// Closing by keyboard commits the selection. Opening raises nothing.
				this.CloseUp();

				// need to fire this to update the control.
				this.OnSelectionChangeCommitted( new EventArgs() );
				
			}
			else
			{
				// Opening requires an element being edited.
				if ( null != this.ElementBeingEdited )
					this.DropDown();
			}
		}
		#endregion ToggleDropDownStateByKeyboard

		#region GetDropDownOriginInScreenCoords
		// Calculated in client coordinates and then translated into
		// screen coordinates
		private Point GetDropDownOriginInScreenCoords()
		{
			Point p = new Point( this.ElementBeingEdited.Rect.Left, this.ElementBeingEdited.Rect.Top );
			p = this.ElementBeingEdited.Control.PointToScreen( p );
			return p;
		}
		#endregion GetDropDownOriginInScreenCoords

		#region UpdateTextBoxContents
		
		/// <summary>
		/// Puts the selected item's display text into the text box without raising ValueChanged. A
		/// null conversion falls back to the owner's null text. Does nothing outside edit mode,
		/// without a list or without a selection.
		/// </summary>
		private void UpdateTextBoxContents()
		{
			if ( this.IsInEditMode == false )
				return;

			if ( null == this.ValueList )
				return;

			if ( this.ValueList.SelectedItemIndex == -1 )
				return;
							
			object obj =  this.ValueList.GetValue( this.ValueList.SelectedItemIndex );

			string newStr;

			EmbeddableEditorOwnerBase owner			= this.ElementBeingEdited.Owner;
			object				   ownerContext		= this.ElementBeingEdited.OwnerContext;


			newStr = (string)this.GetDataFilteredDestinationValue(  obj, ConversionDirection.EditorToDisplay, owner, ownerContext);


			if ( newStr == null )
				ElementBeingEdited.Owner.GetNullText( ElementBeingEdited.OwnerContext, out newStr );


			this.TextBox.SetTextWithoutFiringValueChangedEvent( newStr );
		}

		private void SelectAllTextBoxText()
		{
			if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown )
				this.TextBox.SelectAll();
		}

		#endregion UpdateTextBoxContents
		#region EmbeddableTextBox_KeyDown
		/// <summary>
		/// This is the EditorWithCombo override of the internal OnKeyDown method that the 
		/// embedded textbox calls out during a KeyDown event. 
		/// 
		/// The base implementation calls the ProcessKeyDown method of ValueList if the editor in edit mode 
		/// and the current element has the keyboard focus. In addition to the processing done in the base. 
		/// this overloaded method handles the ESC key if the dropdown is showing the the CTRL+ down/CTRL+up 
		/// key if the editor has a dropdown.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void InternalOnEmbeddableTextBoxListenerKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			if ( ( e.Modifiers & System.Windows.Forms.Keys.Control ) == System.Windows.Forms.Keys.Control )
			{
				if ( ( ( e.KeyData & System.Windows.Forms.Keys.Down ) == System.Windows.Forms.Keys.Down ) ||
					( ( e.KeyData & System.Windows.Forms.Keys.Up ) == System.Windows.Forms.Keys.Up ) )
				{
					this.ToggleDropDownStateByKeyboard();
					e.Handled = true;
				}
			}
			else if ( e.KeyData == System.Windows.Forms.Keys.F4 )
			{
				this.ToggleDropDownStateByKeyboard();
				e.Handled = true;
			}


			// Read-only owners ignore Enter and navigation keys, so the selection cannot change.
			// F4 and Ctrl+arrow toggling above still run.
			if (  this.IsInEditMode && this.ElementBeingEdited.Owner.IsReadOnly( this.ElementBeingEdited.OwnerContext 	) )
			{
				switch ( e.KeyData )
				{
					case System.Windows.Forms.Keys.Return:	
					case System.Windows.Forms.Keys.PageDown:	
					case System.Windows.Forms.Keys.PageUp:
					case System.Windows.Forms.Keys.Home:
					case System.Windows.Forms.Keys.End:
					case System.Windows.Forms.Keys.Left:
					case System.Windows.Forms.Keys.Up:	
					case System.Windows.Forms.Keys.Right:
					case System.Windows.Forms.Keys.Down:	
						return;			
				}
			}

			// support arrow up/down key to change item selection in editable combos 
			// without highlighting
			switch( e.KeyData )
			{
					// dont expand the drop down list, just move the the next 
					// item in the list
					// 
				case System.Windows.Forms.Keys.Down:
					if ( null == this.ValueList )
						break;
					int itemIndexDown = this.ValueList.SelectedItemIndex;

					this.ValueList.MoveNextItemPreviousItem( false );
					this.SelectAllTextBoxText();
					e.Handled = true;

					// Stepping while the list is closed commits at once. While it is open,
					// committing waits for Enter or close-up.
					if ( null != this.ValueList && 
						false == this.IsDroppedDown && 
						itemIndexDown != this.ValueList.SelectedItemIndex )
					{
						this.OnSelectionChangeCommitted( new EventArgs() );
					}

					break;

					// move to the previous item in the list
					// 
				case System.Windows.Forms.Keys.Up:
					if ( null == this.ValueList )
						break;
					int itemIndexUp = this.ValueList.SelectedItemIndex;
				
					this.ValueList.MoveNextItemPreviousItem( true );
					
					this.SelectAllTextBoxText();
					e.Handled = true;

					if ( null != this.ValueList && 
						false == this.IsDroppedDown && 
						itemIndexUp != this.ValueList.SelectedItemIndex )
					{
						this.OnSelectionChangeCommitted( new EventArgs() );
					}

					break;
		
				// Left and Right step through items only for an open non-editable list. Otherwise
				// they are left to move the caret.
				case System.Windows.Forms.Keys.Left:
					if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList &&
						this.IsDroppedDown )
					{
						int itemIndexLeft = this.ValueList.SelectedItemIndex;

						this.ValueList.MoveNextItemPreviousItem( true );

						this.SelectAllTextBoxText();
						e.Handled = true;

						if ( null != this.ValueList && 
							false == this.IsDroppedDown && 
							itemIndexLeft != this.ValueList.SelectedItemIndex )
						{
							this.OnSelectionChangeCommitted( new EventArgs() );
						}

					}

					break;

				case System.Windows.Forms.Keys.Right:
					if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList &&
						this.IsDroppedDown )
					{
						int itemIndexRight = this.ValueList.SelectedItemIndex;
					
						this.ValueList.MoveNextItemPreviousItem( false );

						this.SelectAllTextBoxText();
						e.Handled = true;
						if ( null != this.ValueList && 
							false == this.IsDroppedDown && 
							itemIndexRight != this.ValueList.SelectedItemIndex )
						{
							this.OnSelectionChangeCommitted( new EventArgs() );
						}
					}

					break;


					// pressing the return key while dropped down will select an item 
					// and close the drop down. If not dropped down than the editor should 
					// exit edit mode and this will occur as the textbox's default behaviour.
					//
				case System.Windows.Forms.Keys.Enter:
					if ( this.IsDroppedDown )
					{
						e.Handled = true;
						this.CloseUp();

						// We still need to update the item selection.
						//
						if ( this.lastSelectedItemIndex >= 0 )
						{	
							if ( this.ValueList != null )
							{
								try
								{
									this.suppressEventFiring = true;
									this.ValueList.SelectedItemIndex = lastSelectedItemIndex;
								}
								finally
								{
									this.suppressEventFiring = false;
								}
							}
							
							((IValueListOwner)this).OnSelectionChangeCommitted( );

							// update the MRU list with the item selected in the dropdown
							//
							ValueList valueList = this.ValueList as ValueList;

							if ( valueList != null )
							{
								IMRUListProvider mruListProvider = this as IMRUListProvider;
								// This break leaves the switch. The repaint for non-editable
								// combos below still runs.
								if ( ! mruListProvider.SupportsMRUList )
									break;

								ValueListItem listItem  = valueList.DropDown.SelectedItem as ValueListItem;

								if ( listItem != null )
								{
									mruListProvider.OnSelectionChangeCommitted( listItem );

									valueList.BumpContentsVersion( );
								}
							}
						}
					}

					break;

				case System.Windows.Forms.Keys.Escape:
					// Closes through the value list directly, so the Enter path's re-selection and
					// commit do not happen.
					if ( this.IsDroppedDown && null != this.ValueList )
					{
						// Call CloseUp back on the valuelist since that is the one
						// displaying it for us.
						//
						this.ValueList.CloseUp( );
						e.Handled = true;
					}

					break;

                case System.Windows.Forms.Keys.PageUp:
                    if ( null == this.ValueList )
                        break;
                    this.ValueList.ScrollPageUpPageDown(true);
                    e.Handled = true;

                    break;

                case System.Windows.Forms.Keys.PageDown:
                    if ( null == this.ValueList )
                        break;
                    this.ValueList.ScrollPageUpPageDown(false);
                    e.Handled = true;

                    break;

				case System.Windows.Forms.Keys.Home:
					// Home and End select the first or last item only in a non-editable combo. In
					// an editable one they move the caret.
					if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList && null != this.ValueList )
						this.ValueList.MoveFirstItemLastItem( false );

					break;

				case System.Windows.Forms.Keys.End:
					if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList && null != this.ValueList )
						this.ValueList.MoveFirstItemLastItem( true );

					break;

			}

			// A non-editable combo shows no text box, so its element is rebuilt after every key to
			// show the current item.
			if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList )
			{
				this.ElementBeingEdited.DirtyChildElements(true);
			}
		}
		#endregion EmbeddableTextBox_KeyDown

		#region ProcessAlphaNumericChar
		
		/// <summary>
		/// Selects the next item whose text starts with the typed character. Used by a non-editable
		/// combo when the owner does not allow auto edit.
		/// </summary>
		internal bool ProcessAlphaNumericChar( char keyChar )
		{
			if ( this.DropDownStyle != Infragistics.Win.DropDownStyle.DropDownList )
				return false;
			
			if ( null == this.ValueList )
				return false;

			if( this.ElementBeingEdited != null )
			{
				if ( this.ElementBeingEdited.Owner.IsReadOnly( this.ElementBeingEdited.OwnerContext ) )
					return false;
			} 

			// With 5 items and item 2 selected, the search starts at item 3. With the last item
			// selected, it starts at 0. With nothing selected (-1), it starts at 0.
			int itemIndex      = this.ValueList.SelectedItemIndex;
			int	startItemIndex = itemIndex;

			if( startItemIndex < this.ValueList.ItemCount - 1 )
				startItemIndex++;
			else if ( startItemIndex == this.ValueList.ItemCount - 1 )
				startItemIndex = itemIndex = 0;

			// When an item was selected, a miss triggers one more search from the top of the list.
			// With nothing selected, the first search already started at the top.
			bool loop = itemIndex >= 0;

			string updatedText = keyChar.ToString();
			object val = this.ValueList.GetValue( updatedText, ref itemIndex, startItemIndex, true );

			if ( null != val )
			{
				this.ValueList.SelectedItemIndex = itemIndex;
				return true;
			}

			// if the previous search was looking for a match from the middle of the 
			// list, do another search from the beginning of the list
			// 
			if ( loop )
			{
				itemIndex = -1;
				val = this.ValueList.GetValue( updatedText, ref itemIndex, itemIndex, true );

				if ( null != val )
				{
					this.ValueList.SelectedItemIndex = itemIndex;
					return true;
				}
			}
				
			return false;
		}
		#endregion ProcessAlphaNumericChar

		#region PerformKeyboardSearch
		/// <summary>
		/// Type-to-search for a non-editable combo when the owner allows auto edit. Keystrokes that
		/// arrive within KEYBOARD_SEARCH_INTERVAL of each other build up a prefix, and the first
		/// item whose text starts with that prefix is selected.
		/// </summary>
		internal void PerformKeyboardSearch( char keyChar )
		{
			IValueList valueList = this.ValueList;
			
			if (!this.IsInEditMode || this.DropDownStyle != DropDownStyle.DropDownList ||
				valueList == null || valueList.ItemCount == 0  ||
				this.ElementBeingEdited == null || !this.ElementBeingEdited.Owner.GetAutoEdit(this.ElementBeingEdited.OwnerContext))
				return;

			// Environment.TickCount wraps around, so a negative gap also starts a new search
			// string.
			int elapsedMilliseconds = Environment.TickCount - this.lastKeystrokeTimeStamp;

			if (elapsedMilliseconds < 0 || elapsedMilliseconds > KEYBOARD_SEARCH_INTERVAL)
				this.keyboardSearchString = string.Empty;

			// determine if this is the auto editor's initial search character
			// 
			bool firstKeyStroke = this.keyboardSearchString.Length == 0;

			this.lastKeystrokeTimeStamp = Environment.TickCount;

			// Both the search string and the item texts are lower-cased with the current culture,
			// so matching ignores case.
			this.keyboardSearchString += keyChar.ToString().ToLower();

			// The first keystroke of a search starts after the current item, so pressing the same
			// letter again cycles through the matches. Later keystrokes keep the current item, so
			// a longer prefix can still match it. With Apple, Avocado, Banana and Apple selected,
			// "a" selects Avocado. Another "a" more than a second later selects Banana's neighbour
			// by wrapping to Apple.
			int itemIndex = valueList.SelectedItemIndex == -1 ? 0 : valueList.SelectedItemIndex;

			// only increment the item index when this character starts the search (in other words,
			// the editor isn't building the search string after previous character is typed)
			//
			if ( firstKeyStroke == true && valueList.SelectedItemIndex > -1 )
                itemIndex++;
			
			string itemText = string.Empty; 
			bool foundText = false;

			int i = itemIndex;
			for( ; i < valueList.ItemCount; i++ )
			{
				itemText = valueList.GetText( i );
				if ( itemText != null )
				{
					itemText = itemText.ToLower();

					if ( itemText.StartsWith( this.keyboardSearchString ) )
					{
						foundText = true;
						break;
					}
				}
			}

			// The wrap-around pass covers only the items before the starting index.
			if ( foundText == false )
			{
				// wrap around and search from the beginning of the list
				//
				if ( itemIndex > 0 )
				{
					i = 0;
					for( ; i < itemIndex; i++ )
					{
						itemText = valueList.GetText( i );
						if ( itemText != null )
						{
							itemText = itemText.ToLower();
						
							if ( itemText.StartsWith( this.keyboardSearchString ) )
							{
								foundText = true;
								break;
							}		
						}
					}
				}
			}
			
			if ( foundText == true )
			{
				// i is the index of the match only when foundText is true.
				valueList.SelectedItemIndex = i;
			}
		}
		#endregion PerformKeyboardSearch

		#region ProcessAutoEdit
		/// <summary>
		/// Completes the typed text to the first item whose text starts with it, and selects the
		/// added part. Returns false whenever it does nothing, so OnTextChanged maps the text
		/// normally.
		/// </summary>
		private bool ProcessAutoEdit()
		{
			if( this.TextBox.Text != null 
				&& this.TextBox.Text.Length > 0 && !(IsInEditMode)
				|| ( this.ElementBeingEdited == null
				|| this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList
				|| this.ValueList == null
				|| this.ValueList.ItemCount == 0 ) )
			{
				return false;
			}

			// The autoedit behavior trigger check.
			//
			if ( ! this.ElementBeingEdited.Owner.GetAutoEdit( this.ElementBeingEdited.OwnerContext ) )
				return false;

			string updatedText = this.TextBox.Text;
			int itemIndex      = this.ValueList.SelectedItemIndex;

			// The search starts at the selected item and, if that misses, runs again from item 0,
			// so items above the selection are found too.
			int indexOfMatch = -1;
			object val = this.ValueList.GetValue( updatedText, ref indexOfMatch,
				itemIndex, true );

			if ( null == val && itemIndex > 0 )
			{
				itemIndex = 0;
				val = this.ValueList.GetValue( updatedText, ref indexOfMatch,
					itemIndex, true );
			}

			// Compared before assigning the selection, because that assignment changes
			// SelectedItemIndex.
			bool indexChanged = indexOfMatch != this.ValueList.SelectedItemIndex;

			if ( val == null )
				return false;

			string newtext = this.ValueList.GetText( indexOfMatch );
			
			if ( newtext == null )
				return false;

			this.ValueList.SelectedItemIndex = indexOfMatch;

			// when the selected index doesn't change, the text box isn't updated
			// by the value list, so set the text here
			//
			if ( ! indexChanged )
				this.TextBox.SetTextWithoutFiringValueChangedEvent( newtext );

			// For example, typing "ap" completed to "Apple" selects from position 2 with length 3,
			// so the next keystroke overwrites only the completed part.
			this.SelectionStart  = updatedText.Length; 
			this.SelectionLength = newtext.Length - updatedText.Length; 

			// Set last, after the text and the text selection are in place.
			this.EditorValue = val;

			return true;
		}
		#endregion ProcessAutoEdit

		#region ValidateMRUListContents
		/// <summary>
		/// Filters the Most Recently Used list in the dropdown to only contain items that are still
		/// in the value list.
		/// </summary>
		internal void ValidateMRUListContents( )
		{
			ValueList valueList = this.ValueList as ValueList;
			
			// make sure the value list items are loaded, so we can have the validation, if we 
			// don't load, then first entries in the MRU list may get discarded....
			//
			if (valueList != null)
			{
				valueList.forceLoadCombo = true;	
			}
			
			// if we are not in edit mode or the list is empty, then get out
			//
			if ( ! this.IsInEditMode 
				|| this.InternalMRUList == null
				|| this.InternalMRUList.Count == 0 )
			{
				return;
			}
	

			// we need a new list to chop off extra MRU entries
			// up to maxMRU Count
			//
			ArrayList newList = new ArrayList( );	
			// Builds a new list in MRU order with at most MaxMRUItems entries the value list still
			// knows. A string that is not a data value but matches an item's display text is
			// replaced by that item's data value. With a maximum of 2 and [x, "Red", y], where x
			// is unknown and "Red" is the text of value 1, the result is [1, y].
			foreach ( object mruItem in this.InternalMRUList )
			{
				// if we already have maximum number of MRU Item,
				//  then break out of the loop...
				//
				if ( newList.Count == this.MaxMRUItems )
				{
					break;
				}

				// otherwise check if the item exist, if so then add it to the new
				// list..
				//
				int indexOfMatch = -1;
				string val = this.ValueList.GetText(mruItem, ref indexOfMatch);

				if ( val != null )
				{
					newList.Add( mruItem );
				}
				else
				{
					// if we did not find the value, try to see if we can convert the
					// display text to the data value
					//
					if ( mruItem is String )
					{
						object convertedVal = this.ValueList.GetValue( mruItem.ToString(), ref indexOfMatch);

						if ( convertedVal != null)
						{
							newList.Add( convertedVal );
						}
					}
				}
			}

			// now set the mru list to the list we have just created...
			//
			this.mruList = newList;
		}
		#endregion ValidateMRUListContents

		#region SetInitialSelectedIndex
		internal void SetInitialSelectedIndex()
		{
			if ( this.IsInEditMode == false )
				return;

			// The index the owner stored on the last selection or exit. A context that is not an
			// int leaves the selection as it is.
			object itemIndex = this.ElementBeingEdited.Owner.GetEditorContext( this.ElementBeingEdited.OwnerContext );

			if ( itemIndex is int )
			{
				int index = (int) itemIndex;

				ValueList valueList = this.ValueList as ValueList;
				
				if ( valueList != null && valueList.HasMRUItems )
				{
					// look for the value in the mru list and select it there
					//
					object val = this.ValueList.GetValue( index );

					// If the value is in the MRU section, the dropdown row is selected by its MRU
					// position. The value list's own index is then left unchanged.
					for ( int i = 0; i < valueList.MRUListProvider.MRUList.Count; i++ )
					{
						if ( valueList.MRUListProvider.MRUList[i] == val )
						{
							if ( null != valueList.DropDown )
							{
								valueList.LoadCombo(valueList.DropDown);
								((ListControl)valueList.DropDown).SelectedIndex = i;
							}
							return;
						}
					}
				}
			
                // A stored index at or past ItemCount is ignored, because the list may have fewer
                // items than when the index was stored.
                if ( this.ValueList != null && index < this.ValueList.ItemCount )
                    this.ValueList.SelectedItemIndex = index;
			}

		}
		#endregion SetInitialSelectedIndex

		#region HookOwningControlOnMouseWheel
		internal void HookOwningControlOnMouseWheel( bool unhook )
		{
            if ( this.IsInEditMode == false )
                return;

			// Hooking and unhooking must resolve the same control. Removing a new delegate works
			// because delegates compare equal by target and method.
			Control ctrlOwner = this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext );

			if ( null == ctrlOwner )
				return;

			if ( unhook == false )
			{
				ctrlOwner.MouseWheel += new MouseEventHandler( this.OnOwningControlMouseWheel );
			}
			else
			{
				ctrlOwner.MouseWheel -= new MouseEventHandler( this.OnOwningControlMouseWheel );
			}
		}

		private void OnOwningControlMouseWheel( object sender, MouseEventArgs e )
		{
			ValueList valueList = this.ValueList as ValueList;

			if ( null != valueList )
			{
				valueList.ProcessOnMouseWheel( e );
			}
		}

		#endregion HookOwningControlOnMouseWheel


		#region IValueListOwner.Control

		Control IValueListOwner.Control
		{
			get
			{
				if ( this.ElementBeingEdited != null )
					return this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext );
				else
					return null;
			}
		}

		#endregion Control

		#region IValueListOwner.EditControl

		Control IValueListOwner.EditControl
		{
			get
			{
				return this.TextBox;
			}
		}

		#endregion EditControl

		#region IValueListOwner.ImageList

		ImageList IValueListOwner.ImageList
		{
			get
			{
				return this.ElementBeingEdited != null ? 
					this.ElementBeingEdited.Owner.GetImageList( this.ElementBeingEdited.OwnerContext ) :
					null;
			}
		}

		#endregion ImageList

		#region IValueListOwner.IsDropDownList

		bool IValueListOwner.IsDropDownList
		{
			get
			{
				return this.ElementBeingEdited != null && 
					this.ElementBeingEdited.Owner.MustSelectFromList( this.ElementBeingEdited.OwnerContext );
			}
		}

		#endregion IsDropDownList

		#region IValueListOwner.OnCloseUp

		void IValueListOwner.OnCloseUp()
		{
			if ( this.dontProcessIValueListOwnerCloseUp )
				return;
			
			this.CloseUp();
		}

		#endregion OnCloseUp

		#region IValueListOwner.OnSelectedItemChanged

		/// <summary>
		/// Updates the value, the stored context and the text from the list's selection. Events are
		/// raised last, once all of these agree.
		/// </summary>
		void IValueListOwner.OnSelectedItemChanged()
		{
			// we don't want to generate value changed events while the
			// combo is being dropped down, only when the user selects an item
			if ( this.isDroppingDown )
				return;

			// Ignore the notification when we are not in edit mode so the
			// editor's value is not wiped out.
			//
			if ( this.IsInEditMode == false )
				return;

			// A cleared selection (-1) sets the value to null.
			if ( -1 == this.ValueList.SelectedItemIndex  )
			{
				this.EditorValue = null;
			}
			else
			{			
				this.EditorValue = this.ValueList.GetValue( this.ValueList.SelectedItemIndex );
			}

			// Kept for the Enter key handler, which re-applies it after close-up.
			this.lastSelectedItemIndex = this.ValueList.SelectedItemIndex;

			// update Editor Context
			//
			if ( this.ElementBeingEdited != null && this.lastSelectedItemIndex != -1 )
			{
				// Only real items are stored. A cleared selection leaves the previous context in
				// place.
				this.ElementBeingEdited.Owner.SetEditorContext( this.ElementBeingEdited.OwnerContext, this.lastSelectedItemIndex );
			}

			if ( this.ElementBeingEdited != null )
				this.ElementBeingEdited.Owner.AccessibilityNotifyClients( this.ElementBeingEdited.OwnerContext, 
					System.Windows.Forms.AccessibleEvents.Selection );

			if ( this.DropDownStyle == DropDownStyle.DropDown )
			{
				this.UpdateTextBoxContents();

				this.TextBox.ApplyAppearance();
				this.SelectAllTextBoxText();
			}

			// Marking child elements dirty is required so that the element displays
			// the item selected from the value list.
			//
			if ( this.ElementBeingEdited != null )
				this.ElementBeingEdited.DirtyChildElements();
			
			if ( !this.suppressEventFiring )
			{
				this.RaiseValueChangedEvent();

				this.RaiseSelectionChangedEvent();
			}
		}
		#endregion OnSelectedItemChanged

		#region IValueListOwner.OnSelectionChangeCommitted


		/// <summary>
		/// Unlike OnSelectedItemChanged, this has no dropping-down or edit-mode guard and always
		/// raises SelectionChangeCommitted.
		/// </summary>
		void IValueListOwner.OnSelectionChangeCommitted()
		{
			// save the current value; null if no item is selected
			//
			if ( this.ValueList.SelectedItemIndex == -1 )
				this.EditorValue = null;
			else
				this.EditorValue = this.ValueList.GetValue( this.ValueList.SelectedItemIndex );

			// update Editor Context
			//
			if ( this.ElementBeingEdited != null && this.ValueList.SelectedItemIndex != -1 )
			{
				this.ElementBeingEdited.Owner.SetEditorContext( this.ElementBeingEdited.OwnerContext, this.ValueList.SelectedItemIndex );
			}

			if ( this.DropDownStyle == DropDownStyle.DropDown )
			{
				this.UpdateTextBoxContents();

				this.SelectAllTextBoxText();
			}
			
			this.OnSelectionChangeCommitted( new EventArgs() );

            if (this.ElementBeingEdited != null)
                this.ElementBeingEdited.DirtyChildElements();

		}

		#endregion OnSelectionChangeCommitted

		#region IValueListOwner.SizeOfImages

		Size IValueListOwner.SizeOfImages
		{
			get
			{
				if ( this.ElementBeingEdited != null )
				{
					Size size;
					if ( this.ElementBeingEdited.Owner.GetSizeOfImages( this.ElementBeingEdited.OwnerContext, out size ) )
						return size;

					// 16x16 is used when the owner reports no image size, and also when there is
					// no element.
					return new Size( 16, 16 );
				}

				return new Size( 16, 16 );
			}
		}


		#endregion SizeOfImages

		#region IValueListOwner.ResolveValueListAppearance

		void IValueListOwner.ResolveValueListAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
		{
			if ( this.ElementBeingEdited == null )
				return;

			// Defaults fill in only when the owner reports it did not resolve the appearance.
			if ( this.ElementBeingEdited.Owner.ResolveAppearance(  this.ElementBeingEdited.OwnerContext,
				ref appData, ref requestedProps, EmbeddableEditorArea.DropDown, this.ElementBeingEdited.IsHotTracking ) == false )
			{
				this.ResolveRemainingDefaults( ref appData, requestedProps );
			}
		}

		/// <summary>
		/// Invoked from ResolveValueListAppearance to allow the editor to resolve additional appearances
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		protected internal virtual void InternalResolveValueListAppearance( ref AppearanceData appData, 
									AppearancePropFlags requestedProps )
		{
			// do nothing here, derived classes can work if necessary
			//
		}

		#endregion ResolveValueListAppearance

		#region IValueListOwner.ValueLists

		ValueListsCollection IValueListOwner.ValueLists
		{
			get	
			{ 
				return this.ElementBeingEdited != null ? this.ElementBeingEdited.Owner.GetValueListsCollection( this.ElementBeingEdited.OwnerContext ) : null; 
			}
		}

		#endregion ValueLists

		#region OnListGotFocus

		void IValueListOwner.OnListGotFocus()
		{
			// Once the list itself has focus, leave notifications are turned back on.
			if ( this.DropDownStyle == DropDownStyle.DropDown )
			{
				this.TextBox.DisableOwnerOnLeaveNotification = false;
			}
		}
		#endregion OnListGotFocus

		#region OnSelectionChangeCommitted
		/// <summary>
		/// Fires the SelectionChangeCommitted event.
		/// </summary>
		/// <seealso cref="SelectionChangeCommitted"/>
		protected internal virtual void OnSelectionChangeCommitted( EventArgs e )
		{
			if( this.SelectionChangeCommitted != null )
				this.SelectionChangeCommitted( this, e );
		}

		#endregion OnSelectionChangeCommitted

		#region IValueListOwner Implementation

		#region SupportsMRUList

		bool IMRUListProvider.SupportsMRUList
		{
			get
			{
				return this.HasMRUList;
			}
		}

		#endregion SupportsMRUList

		#region MRUList

		ArrayList IMRUListProvider.MRUList
		{ 
			get 
			{
				return this.InternalMRUList;
			}
		}


		#endregion MRUList

		#region MaxItems

		int IMRUListProvider.MaxItems
		{ 
			get 
			{
				return this.MaxMRUItems;
			}
		}


		#endregion MaxItems

		#region OnSelectionChangeCommitted

		void IMRUListProvider.OnSelectionChangeCommitted( ValueListItem item )
		{
			// Moves the chosen value to the front. Choosing b in [a, b, c] gives [b, a, c]. With
			// MaxMRUItems 3, choosing a new d gives [d, a, b, c] and then drops c. At most one
			// entry is over the limit here, so one removal is enough.
			if ( InternalMRUList.Contains( item.DataValue ) )
				InternalMRUList.Remove( item.DataValue );

			InternalMRUList.Insert( 0 , item.DataValue );

			// remove the extra item if necessary
			//
			if ( InternalMRUList.Count > MaxMRUItems )
				InternalMRUList.RemoveAt( InternalMRUList.Count - 1 );

			// We need to reload the dropdown so it updates the MRU list, so
			// set a flag here.
			//
			ValueList valueList = this.ValueList as ValueList;
			// The flag makes the value list reload its dropdown, so the MRU section shows the new
			// order.
			if ( null != valueList )
				valueList.forceLoadCombo = true;
		}

		#endregion OnSelectionChangeCommitted

		#endregion IValueListOwner Implementation

		#region ResolveRemainingDefaults

		/// <summary>
		/// Fills only properties that were requested and not already set. Clearing a flag changes
		/// only the local copy, because requestedProps is passed by value.
		/// </summary>
		internal void ResolveRemainingDefaults( ref AppearanceData appearance, AppearancePropFlags requestedProps )
		{
			// if the appearance were requesting a backcolor, use SystemColors.Window
			// if one wasnt provided
			//
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Window; 
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
			{
				appearance.BackColor2 = SystemColors.Window; 
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
				appearance.BackColorDisabled = SystemColors.Window; 
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled2 ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
			{
				appearance.BackColorDisabled2 = SystemColors.Window; 
				requestedProps &= ~AppearancePropFlags.BackColorDisabled2;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.ControlText; 
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			
			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
				appearance.ForeColorDisabled = SystemColors.InactiveCaptionText; 
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}
			
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = SystemColors.WindowText; 
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
			
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left; 
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			
			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle; 
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
			
			if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left; 
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}
			
			if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle; 
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
		}

		#endregion ResolveRemainingDefaults

        #region CanFocus
 
		/// <summary>
		/// Overridden. Returns True if the <see cref="EmbeddableEditorBase"/> can currently receive focus.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When an Editor has focus its <see cref="Element"/> will normally display as active.
		/// However, when an Editor is active on an Element the actual target of the Editor 
		/// <see cref="Element"/> will not have focus because the Editor will have created an
		/// <see cref="Element"/> that will appear to just be an extension of that target Element 
		/// meaning that the actual focus will be left upon the target <see cref="UIElement"/> of the Editor.
		/// However the editor may specify a specific Element, such as the TextBox Element for EditorWithText's
		/// which can receive focus, in these cases the CanFocus property will return true
		/// allowing the Element to display as active. Also in cases where a dropdown is visible the Editor's
		/// <see cref="Element"/> may display as active.
		/// 
		/// <seealso cref="EditorWithText"/>
		/// </p>
		/// </remarks>
		/// <seealso cref="Focused"/>
		public override bool CanFocus 
		{ 
			get 
			{
				// Since we wont give the combo the focus, we can't call focus
				// or check the focus state of this guy.
				//
				if ( this.DropDownStyle == DropDownStyle.DropDownList )
					return false;

				return true;
			}
		}

		#endregion // CanFocus

		#region Focused

		/// <summary>
		/// Overidden. Returns true if the <see cref="EmbeddableEditorBase"/> has active focus.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When an Editor has focus its <see cref="Element"/> will normally display as active.
		/// However, when an Editor is active on an Element the actual target of the Editor 
		/// <see cref="Element"/> will not have focus because the Editor will have created an
		/// <see cref="Element"/> that will appear to just be an extension of that target Element 
		/// meaning that the actual focus will be left upon the target <see cref="UIElement"/> of the Editor.
		/// However the editor may specify a specific Element, such as the TextBox Element for EditorWithText's
		/// which can receive focus, in these cases the CanFocus property will return true
		/// allowing the Element to display as active. Also in cases where a dropdown is visible the Editor's
		/// <see cref="Element"/> may display as active.
		/// 
		/// <seealso cref="EditorWithText"/>
		/// </p>
		/// </remarks>
		/// <seealso cref="CanFocus"/>
		public override bool Focused 
		{ 
			get 
			{
				if ( this.IsInEditMode == false )
					return false;

				// We dont give the control the focus so don't bother checking for it.
				//
				if ( this.DropDownStyle == DropDownStyle.DropDownList )
					return false;
				ValueList list = this.ValueList as ValueList;

				// An open, focused dropdown counts as editor focus, but only when this editor owns
				// the list.
				if( list!=null && list.Owner==this && list.IsDropDownComboFocused==true)
					return true;
				return this.TextBox.Focused;
			}
		}

		#endregion // Focused

		#region Focus
		/// <summary>
		/// Sets focus on the <see cref="EmbeddableEditorBase"/>.
		/// </summary>
		/// <returns>Returns true is focus got set.</returns>
		public override bool Focus()
		{
			if ( this.IsInEditMode == false )
				return false;

			// Just like in the control, don't focus this guy if
			// we have a drop-down list.
			//
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				return false;

            return this.TextBox.SetFocusWithValidation( );
		}
		#endregion Focus

		#region OnOwnerKeyDown
		
		/// <summary>
		/// Overidden. The owner's control KeyDown event implementation called only when this editor or the element it is active on has an active focus and this editor <see cref="EmbeddableEditorBase.WantsOwnerKeyEvents"/> property is set to true.
		/// </summary>
		/// <remarks>
		/// <p class="body">Keyboard events are actually fired from the embedded textbox, which provides the developer with control over the keyboard events even when the embeddable editor is not active and the target control has focus. However to ensure the editor maintains its functional behavior OnOwnerKeyDown and OnOwnerKeyPress events will be fired for the active editor embedded in active cell in the UltraWinList if there is one. This only occurs if the editor's <see cref="WantsOwnerKeyEvents"/> property is set to true.</p>
		/// </remarks>		
		protected override void OnOwnerKeyDown(object sender, KeyEventArgs e)
		{
			if ( this.IsInEditMode == false )
				return;

			// Route the key through the same handling used for the embedded textbox.
			//
			IEmbeddableTextBoxListener ethis = (IEmbeddableTextBoxListener)this;
			ethis.OnKeyDown( e );
		}

		#endregion OnOwnerKeyDown

		#region OnOwnerKeyPress

		/// <summary>
		/// Overidden. The owner's control KeyPress event implementation called only when this editor or the element it is active on has an active focus and this editor <see cref="EmbeddableEditorBase.WantsOwnerKeyEvents"/> property is set to true.
		/// </summary>
		/// <remarks>
		/// <p class="body">Keyboard events are actually fired from the embedded textbox, which provides the developer with control over the keyboard events even when the embeddable editor is not active and the target control has focus. However to ensure the editor maintains its functional behavior OnOwnerKeyDown and OnOwnerKeyPress events will be fired for the active editor embedded in active cell in the UltraWinList if there is one. This only occurs if the editor's <see cref="WantsOwnerKeyEvents"/> property is set to true.</p>
		/// </remarks>		
		protected override void OnOwnerKeyPress(object sender, KeyPressEventArgs e)
		{
			if ( this.IsInEditMode == false )
				return;

			// Apply the data filter.
			//			
			if ( null != this.DataFilter )
			{
				bool filterApplied;
				// The converted value is not used here. The call only comes before the dfCache
				// check below.
				this.GetDataFilteredDestinationValue( 
					ConversionDirection.DisplayToEditor, 
					out filterApplied, 
					this.ElementBeingEdited.Owner, 
					this.ElementBeingEdited.OwnerContext );
			}
			
			// A filter whose CanHandle[0] is True takes over key presses, and the list is not
			// searched.
			if ( null != this.DataFilter && 
				this.dfCache.CanHandle[ 0 ]
				== DefaultableBoolean.True )
				return;

			// If the drop down sytle is not editable, search the list
			// on keypress
			// 
			if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList &&
				null != this.ElementBeingEdited )
			{
				EmbeddableUIElementBase embeddableUIElementBase = this.ElementBeingEdited;
				bool isReadOnly = embeddableUIElementBase.Owner.IsReadOnly( embeddableUIElementBase.OwnerContext );
				if ( ! isReadOnly )
				{
					// Auto edit builds a multi-character prefix over time. Otherwise each key
					// jumps to the next item starting with that character.
					if ( this.ElementBeingEdited.Owner.GetAutoEdit( this.ElementBeingEdited.OwnerContext ) )
						this.PerformKeyboardSearch( e.KeyChar );
					else
						this.ProcessAlphaNumericChar( e.KeyChar );
				}
			}
		}

		#endregion OnOwnerKeyPress

		#region OnOwnerKeyUp

		/// <summary>
		/// Overidden. The owner's control KeyUp event implementation called only when this editor or the element it is active on has an active focus and this editor <see cref="EmbeddableEditorBase.WantsOwnerKeyEvents"/> property is set to true.
		/// </summary>
		/// <remarks>
		/// <p class="body">Keyboard events are actually fired from the embedded textbox, which provides the developer with control over the keyboard events even when the embeddable editor is not active and the target control has focus. However to ensure the editor maintains its functional behavior OnOwnerKeyDown and OnOwnerKeyPress events will be fired for the active editor embedded in active cell in the UltraWinList if there is one. This only occurs if the editor's <see cref="WantsOwnerKeyEvents"/> property is set to true.</p>
		/// </remarks>		
		protected override void OnOwnerKeyUp(object sender, KeyEventArgs e)
		{
			if ( this.IsInEditMode == false )
				return;
		}

		#endregion OnOwnerKeyUp

		#region IsInputKey
		
		/// <summary>
		/// Determines whether a character is an input character that the editor recognizes.
		/// </summary>
		/// <param name="keyData">One of the <see cref="Keys"/> values.</param>
		/// <returns>true if the character should be sent directly to the editor and does not need to be preprocessed; otherwise, false.</returns>
		/// <seealso cref="CanFocus"/>
		/// <seealso cref="Focused"/>
		/// <seealso cref="Focus"/>
		public override bool IsInputKey( Keys keyData )
		{
			if ( this.IsInEditMode == false )
				return false;

			// Keys claimed here go to the editor instead of being used by the owner for
			// navigation.
			switch ( keyData )
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.F4:
					return true;
			}

			if ( keyData == ( Keys.Control | Keys.Down ) || keyData == ( Keys.Control | Keys.Up ) )			
				return true;

			if ( keyData == Keys.PageUp || keyData == Keys.PageDown )
				return true;

			if ( this.DropDownStyle == DropDownStyle.DropDownList )
			{
				if ( keyData == Keys.Home || keyData == Keys.End )
					return true;
			}

			// Enter, Escape, Home and End are claimed only while the dropdown is open. A
			// non-editable combo already claimed Home and End above.
			if ( keyData == Keys.Return || 
				keyData == Keys.Enter || keyData == Keys.Home || keyData == Keys.End ||
				keyData == Keys.Escape )
			{
				if ( IsDroppedDown )
					return true;
			}

			if ( this.DropDownStyle == DropDownStyle.DropDownList && IsDroppedDown )
			{
				if ( keyData == Keys.Right || keyData == Keys.Left )
					return true;
			}

			// A non-editable combo passes no other keys on to the base text handling.
			if ( this.DropDownStyle == DropDownStyle.DropDownList )
				return false;

			return base.IsInputKey(keyData);
		}
		#endregion // IsInputKey




		#region GetElementText

		/// <summary>
		/// Overridable. Returns the string representation of the value which is to be displayed for the specified element.
		/// </summary>
		/// <param name="element">Element for which the text should be returned.</param>
		/// <param name="ignorePasswordChar">If true, will return the actual text even if the editor's PasswordChar is set.</param>
		/// <returns>Returns the string representation of the specified element's value.</returns>
		/// <remarks>	
		/// <p class="body">
		/// Converts the value of the element's editor into its string representation which will be displayed.
		/// Takes into account nulls and PasswordChar.
		/// </p>
		/// </remarks>
		protected internal override string GetElementText( EmbeddableUIElementBase element, 
			bool ignorePasswordChar )
		{
			if ( element == null )
				return String.Empty;

			EditorWithCombo editor = element.Editor as EditorWithCombo;
			if ( editor == null )
				return String.Empty;

			// if this editor doesn't have a value list, then just call the base
			//
			if ( this.GetValueList( element ) == null )
				return base.GetElementText ( element, ignorePasswordChar );

			Infragistics.Win.DropDownStyle dropDownStyle 
				= Infragistics.Win.DropDownStyle.DropDown;

			// Determine the access restrictions of the editor
			//
			if ( element.Owner.MustSelectFromList( element.OwnerContext ) )
				dropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;

			// True only for the element in edit, whose current EditorValue is used. Other elements
			// are converted from the owner's value.
			bool isAssignedElement =
				element != null 
				&& element == this.ElementBeingEdited;

			// Get the data source destination value
			//
			object val = null;
			if ( isAssignedElement )
				val = EditorValue;
			else
				val = element.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext );

			//Get the null display text
			//
			string nullText = string.Empty;
			element.Owner.GetNullText( element.OwnerContext, out nullText );

			IValueList valueList = GetValueList( element );
			if ( null == valueList )
				return String.Empty;

			int itemIndex = -1;

			bool updateEditorContext = false;
			// Check the IsEnteringEditMode flag so that the index of the stored
			// instance of the value is used instead of the combo's index.
			//
			if( this.IsInEditMode == true && element == this.ElementBeingEdited && this.IsEnteringEditMode == false		 ) 
			{
				itemIndex = valueList.SelectedItemIndex;

			}
			else
			{
				object context = element.Owner.GetEditorContext( element.OwnerContext );
				if ( context is int )
				{
					itemIndex = (int) context;
					updateEditorContext = true;
				}
			}

			// now get the text; if the index doesn't match the value,
			// then match the text.
			//
			string entry = null;
			
            int count = valueList.ItemCount;
			// The stored index is used directly only when that item's value equals val. Otherwise
			// GetText searches, using it as a hint.
			if ( itemIndex > -1 && itemIndex < count )
			{
				object itemValue = valueList.GetValue( itemIndex );
				if ( val != null && val.Equals( itemValue ) )
                {
					//Retrieve the display text for the given value
                    //
                    entry = valueList.GetText( itemIndex );
                }
                else
                {
					//get the display text by searching for the index
					//
					entry = valueList.GetText( val , ref itemIndex );
				}
			}
			else
			{
				// An index past the end is dropped, so the search starts fresh.
				if ( itemIndex > count - 1 )
					itemIndex = -1;
                entry = valueList.GetText( val, ref itemIndex );
			}

			// updateEditorContext writes back even -1, so an old int context is cleared when the
			// value no longer matches.
			if ( itemIndex > -1 || updateEditorContext)
			{
				element.Owner.SetEditorContext( element.OwnerContext, itemIndex );
			}

			bool filterApplied = false;
			object dataFilterAppliedDestinationValue = null;
			if ( this.DataFilter != null )
				dataFilterAppliedDestinationValue = this.GetDataFilteredDestinationValue( val, ConversionDirection.EditorToDisplay, out filterApplied, element.Owner, element.OwnerContext );
			
			// Since the data filter applied the text override, that should take precedence.
			//
			if ( null != this.DataFilter && 
				this.dfCache.CanHandle[ 1 ]
				== DefaultableBoolean.True )
			{
				// When the filter can handle this conversion, only its result, the edit text or
				// the null text is shown, never the list text.
				if ( filterApplied )
					return (string)dataFilterAppliedDestinationValue;

				// If this is the assigned element then return the current edit text
				//
				if ( isAssignedElement )
					return this.CurrentEditText;
				
				return nullText;
			}

			// An editable combo shows the formatted value itself when no item matches. A
			// non-editable one leaves entry null here.
			if ( entry == null && dropDownStyle == 	Infragistics.Win.DropDownStyle.DropDown )
			{
				bool useEditFormatting = isAssignedElement == false || this.AppliesFormatStringWhenInEditMode;
				entry = this.InternalDataValueToText( val, element.Owner, element.OwnerContext, useEditFormatting );
			}
			
			if ( entry != null )
			{
				if ( ! ignorePasswordChar )
				{
					// Password masking returns early and skips character casing.
					if ( EditorWithText.ApplyPasswordChar( element, ref entry ) )
						return entry;
				}

				EditorWithText.ApplyCharacterCasing( element, ref entry );

				return entry;
			}

			// Must-display owners show the null text for values not in the list.
			if( element.Owner.MustDisplayFromList( element.OwnerContext ) )
				return nullText;

			return this.DataValueToText( val, element.Owner, element.OwnerContext );
		}

		#endregion GetElementText

		#region DisplayTextBox

		/// <summary>
		/// Invoked from ShouldDisplayTextBox to determine if the textbox should be shown when
		/// in edit mode. 
		/// </summary>
		/// <remarks>
		/// This method is called to display the textbox if the drop down list
		/// style is set to DropDown (when it is set to DropDownList).
		/// </remarks>
		protected internal override void DisplayTextBox( )
		{
			if ( this.DropDownStyle == Infragistics.Win.DropDownStyle.DropDownList )
				return;

			base.DisplayTextBox( );
		}

		#endregion DisplayTextBox

		#region ApplyDefaultButtonAppearance

		/// <summary>
		/// Called from DoDrawButton to apply default formatting to appearance properties
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		internal void ApplyDefaultButtonAppearance( ref AppearanceData appData,
			ref AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) ) 
			{
				appData.BackColor = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) ) 
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
			}

			if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) ) 
			{
				appData.BackColorDisabled = SystemColors.Control;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColorDisabled;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) ) 
			{
				appData.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps = requestedProps & ~AppearancePropFlags.ForeColorDisabled;
			}
		}

		#endregion // ApplyDefaultButtonAppearance




		#region ICloneable.Clone

		object ICloneable.Clone()
		{
			// Has no default owner. Clone(owner) supplies one.
			EditorWithCombo clone = new EditorWithCombo();
			clone.InitializeFrom( this );
			return clone;
		}

		#endregion // ICloneable.Clone
		
		#region InitializeFrom

		/// <summary>
        /// Copies the passed in editor's properties to this instance of the editor.
		/// </summary>
		/// <param name="source">The source <see cref="EmbeddableEditorBase"/>.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EditorWithCombo editor = source as EditorWithCombo;

			if ( editor != null )
			{
				this.buttonAlignment	= editor.buttonAlignment;
				this.buttonDisplayStyle	= editor.buttonDisplayStyle;
				this.drawMode			= editor.drawMode;			
				this.hasMRUList			= editor.hasMRUList;
				this.maxMRUItems		= editor.maxMRUItems;
				// The MRU ArrayList is shared, not copied, so the clone and the source see the
				// same entries.
				this.mruList			= editor.mruList;
			}
		}
		#endregion InitializeFrom

		#region GetValueListItemDisplayTextFromDataValue

		/// <summary>
		/// returns the display text from the valuelist from the specified valueToConvert.
		/// Note: the isInEditMode flag is used to determine the SelectedItemIndex to use.
		/// </summary>
		/// <param name="valueToConvert"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="isInEditMode"></param>
		/// <returns></returns>
		internal static string GetValueListItemDisplayTextFromDataValue( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool isInEditMode )
		{
			if ( null == owner )
				return null;

			IValueList valueList = owner.GetValueList( ownerContext );

			// first try to get the value list
			//
			if ( valueList == null )
				return null;

			// If the value list type is specifying that we should
			// not derive the text from the value, don't bother and
			// just return the empty string.
			//
			if ( valueList.ShouldDisplayText == false )
				return string.Empty;

			int itemIndex = -1;
		
			// In edit mode the live selection is the hint. Otherwise the owner's stored context is
			// used.
			if ( isInEditMode )
			{
				itemIndex = valueList.SelectedItemIndex;
			}
			else
			{
				object context = owner.GetEditorContext( ownerContext );
				if ( context is int )
					itemIndex = (int) context;
			}

			string s = valueList.GetText ( valueToConvert, ref itemIndex );
			if ( itemIndex > -1 ) 
			{
				owner.SetEditorContext( ownerContext, itemIndex );
			}
	
			// replace null with the empty string if combo must select from list
			//
			if ( s == null &&
				owner.MustSelectFromList( ownerContext ) &&
				owner.MustDisplayFromList( ownerContext ) )
			{
				return String.Empty;
			}

			return s;
		}

		#endregion GetValueListItemDisplayTextFromDataValue


		#region Clone (EmbeddableEditorBase)
		/// <summary>
		/// Creates a copy of this embeddable editor's properties
		/// </summary>
		/// <param name="defaultOwner">The owner to assign to the new editor.</param>
		/// <returns>A new editor instance with the same property values as this one.</returns>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			EditorWithCombo result = new EditorWithCombo( defaultOwner );
			
			result.InitializeFrom(this);
			
			return result;			
		}
		#endregion Clone

		#region ResetValueListOnExitEditMode

		// Derived classes that maintain the value list state after edit mode ends
		// can turn off the resetting of the value list's selected index.
		//
		/// <summary>
		/// Returns flag indicating whether the value list's selected index should be reset to -1 when 
		/// this editor exits edit mode.
		/// </summary>
		protected virtual bool ResetValueListOnExitEditMode 
		{ 
			get 
			{
				return true;
			}
		}
		#endregion // ResetValueListOnExitEditMode
        #region  OnTextBoxMouseWheel

		/// <summary>
		/// OnTextBoxMouseWheel
		/// </summary>
		protected virtual void OnTextBoxMouseWheel( MouseEventArgs e )
		{
			if ( this.IsInEditMode && null != this.ValueList )
			{
				if ( ! this.IsDroppedDown )
				{
					int prevItemIndex = this.ValueList.SelectedItemIndex;
					// A positive Delta moves to the previous item, matching the Up key. A change
					// is committed at once because the list is closed.
					this.ValueList.MoveNextItemPreviousItem( e.Delta > 0  );

					// Fire the selection change committed event so
					// that the owner gets updated of the new value.
					//
					if ( prevItemIndex != this.ValueList.SelectedItemIndex )
						this.OnSelectionChangeCommitted( new EventArgs() );
				}
				else
				{
					// Need to let the dropdown handle the mouse wheel processing
					//
					ValueList valueList = this.ValueList as ValueList;
					if ( null != valueList )
						valueList.ProcessOnMouseWheel( e );
				}
					
			}
		}

		#endregion OnTextBoxMouseWheel

        #region ValueList

		/// <summary>
        /// Returns the value list used by the accessibility object; null by default.
        /// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public virtual Infragistics.Win.ValueList InternalValueList
        {
            get
            {
                // Always null here, so the accessible object falls back to the owner's value list.
                return null;

            }
        }
		#endregion

        #region CreateAccessibilityInstance

		/// <summary>
		/// Creates the accessibility object for this instance of the editor
		/// </summary>
		/// <param name="parent">The object's parent</param>
		/// <param name="owner">EmbeddableEditorOwnerBase instance</param>
		/// <param name="ownerContext">Context for the editor</param>
		/// <returns>Instance of the accessibility object of the element</returns>
		public override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance( System.Windows.Forms.AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new EditorWithComboAccessibleObject( parent, this, owner, ownerContext ).AccessibleObject;
		}

		#region EditorWithComboAccessibleObject Class
		/// <summary>
		/// Accessibility object for EditorWithCombo element
		/// </summary>
		protected class EditorWithComboAccessibleObject : EditorWithText.EditorWithTextAccessibleObject
		{
			#region Private Vars
			private EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject dropdownButton;
			private EmbeddableEditorBase.EmbeddableEditorAccessibleObject.ValueListAccessibleObject valueListObject;
			#endregion //Private Vars

			#region Constructor
			/// <summary>
			/// Initializes a new instance of the <see cref="EditorWithComboAccessibleObject"/> class.
			/// </summary>
			/// <param name="parent">The parent accessible object</param>
			/// <param name="editor">The editor for which the element is being created</param>
			/// <param name="owner">The owner of the editor</param>
			/// <param name="ownerContext">The context of the editor within the owner</param>
			public EditorWithComboAccessibleObject( System.Windows.Forms.AccessibleObject parent, EditorWithCombo editor, EmbeddableEditorOwnerBase owner, object ownerContext )
				: base( parent, editor, owner, ownerContext )
			{
			}
			#endregion //Constructor

			#region Role
			/// <summary>
			/// Gets the role for this accessible object.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role 
			{ 
				get
				{
					return System.Windows.Forms.AccessibleRole.ComboBox;	
				}
			}
			#endregion //Role

			#region GetChild
			/// <summary>
			/// Gets the accessible child corresponding to the specified index.
			/// </summary>
			/// <param name="index">The index.</param>
			/// <returns>The accessible child.</returns>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				// With the button on the right and a base count of 1: index 0 is the text child, 1
				// the button, 2 the value list.
				bool buttonToLeft = (Editor as EditorWithCombo).ButtonAlignment == ButtonAlignment.Left;

				// if the button is on the left, include it first in the list
				if (buttonToLeft && index == 0)
					return this.DropDownButton;

				if (buttonToLeft)
					index--;

				// Taken from the base so the two added children are not counted.
				int count = base.GetChildCount();

				// put the dropdown after the editable text if it's in the right alignment
				if (index == count && !buttonToLeft)
					return this.DropDownButton;

				// The value list will be after the DropDownButton in either alignment case.
				if (index == count + 1)
					return this.ValueListObject;

				return base.GetChild(index);
			}
			#endregion //GetChild

			#region GetChildCount
			/// <summary>
			/// Gets the number of children that belong to an accessible object.
			/// </summary>
			/// <returns>The number of children.</returns>
			public override int GetChildCount()
			{
				// add in the dropdown button and the valuelist object.
				return base.GetChildCount() + 2;
			}
			#endregion //GetChildCount

			#region GetChildUIElement
			/// <summary>
			/// Gets the UIElement associated with the specified child object
			/// </summary>
			/// <param name="child">The child</param>
			/// <returns>The element found or Null</returns>
			protected internal override UIElement GetChildUIElement( AccessibleObjectWrapper child )
			{
				// Only the drop-down button maps to an element here. Other children use the base
				// lookup.
				if (dropdownButton != null && dropdownButton == child)
				{
					UIElement element = this.UIElement;
				
					if (element != null)
						return element.GetDescendant( typeof( EditorWithComboDropDownButtonUIElement ) );

					return null;
				}

				return base.GetChildUIElement (child); 
			}
			#endregion //GetChildUIElement

			#region ValueList
			/// <summary>
			/// Property returning the active valuelist
			/// </summary>
			protected override IValueList ValueList
			{
				get
				{
					IValueList activeList = (Editor as EditorWithCombo).InternalValueList;

					if (activeList == null)
						activeList = Owner.GetValueList( OwnerContext );

					return activeList;
				}
			}
			#endregion //ValueList

			#region GetSelected
			/// <summary>
			/// Retrieves the accessible child that has the keyboard focus.
			/// </summary>
			/// <returns>The accessible child object that has the keyboard focus.</returns>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				if (this.IsInEditMode == false )
					return null;

				return this.ValueListObject.GetSelected();
			}
			#endregion //GetSelected

			#region DropDownButton
			/// <summary>
			/// Property retunring the accessible object representing the drop-down button
			/// </summary>
			private System.Windows.Forms.AccessibleObject DropDownButton
			{
				get
				{
					// Created once and cached, so the same wrapper is returned each time and
					// GetChildUIElement can match it by reference.
					if (dropdownButton == null)
						dropdownButton = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject( this );

					return dropdownButton.AccessibleObject;
				}
			}
			#endregion //DropDownButton
			#region ValueListObject
			/// <summary>
			/// Property returning the accessible object of the editor's internal valuelist
			/// </summary>
			private System.Windows.Forms.AccessibleObject ValueListObject
			{
				get
				{
					// Cached like the button, so repeated calls return the same object.
					if (valueListObject == null)
						valueListObject = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.ValueListAccessibleObject( this );

					return valueListObject.AccessibleObject;
				}
			}
			#endregion //ValueListObject
		}

		#endregion // EditorWithComboAccessibleObject Class

		#endregion CreateAccessibilityInstance
	}
}
