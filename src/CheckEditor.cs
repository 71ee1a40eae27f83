using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win
{

	/// <summary>
	/// An editor for editing true/false (and indeterminate if ThreeState is true) values.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// <seealso cref="EmbeddableEditorBase"/>
	/// <seealso cref="Appearance"/>
	/// </para>
	/// </remarks>
	public class CheckEditor : EmbeddableEditorBase
	{
		#region Member Variables
		// members for the (un)checked appearance
		private bool checkStateShouldFireValueChanged = true;
		private AppearanceHolder checkedAppearanceHolder = null;
		private AppearanceHolder indeterminateAppearanceHolder = null;
		private AppearanceHolder hotTrackingAppearanceHolder = null;

		private string text = "";
		private EditCheckStyle style = EditCheckStyle.Check;
		private ContentAlignment checkAlign = ContentAlignment.MiddleLeft;
		/// <summary>
		/// This value serves both as the width added for the check box and as the minimum height in
		/// GetSize.
		/// </summary>
		internal static readonly int checkBoxWidth = 14;

		private CheckState checkState = CheckState.Unchecked;
		private bool threeState = false;
		internal bool buttonStateDirty = false;
		#endregion //Member Variables

        #region CheckEditorAccessibleObject
        /// <summary>
        /// Accessibility class for CheckEditor.
        /// </summary>
        protected class CheckEditorAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject
        {
            #region Constructor
            /// <summary>
            /// Constructor.
            /// </summary>
            public CheckEditorAccessibleObject(AccessibleObject parent, CheckEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }
            #endregion

            #region Role

            /// <summary>
            /// Role of an accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return System.Windows.Forms.AccessibleRole.CheckButton;
                }
            }

            #endregion // Role

            #region State

            /// <summary>
            /// Current state of an accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = base.State;
                    CheckState cs = this.CurrentCheckState;
                    if (cs == CheckState.Checked)
                        states |= AccessibleStates.Checked;
                    else if (cs == CheckState.Indeterminate)
                        states |= AccessibleStates.Indeterminate;

                    return states;
                }
            }

            #endregion // State

            #region Name

            /// <summary>
            /// Name of the accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;
                    // An explicitly set accessible name wins. Only when none is set does the
                    // editor Text serve as the name, with mnemonic markers removed.
                    if (null == name)
                    {
                        CheckEditor checkEditor = this.Editor as CheckEditor;
                        if (null != checkEditor)
                            name = Utilities.StripMnemonics(checkEditor.Text); 
                    }

                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }

            #endregion // Name

            #region DefaultAction

            /// <summary>
            /// Description of an object's default action.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    CheckEditor checkEditor = this.Editor as CheckEditor;
                    CheckState cs = this.CurrentCheckState;
                    // The action text describes the state that the next toggle would produce, not
                    // the current state. Example: a checked two-state box reports the "uncheck"
                    // action.
                    cs = CheckEditor.CalculateNextState(cs, checkEditor.ThreeState);
                    switch ( cs )
                    {
                        case CheckState.Unchecked:
                            return SR.GetString("AccessibleActionUncheck");

                        case CheckState.Checked:
                            return SR.GetString("AccessibleActionCheck");

                        case CheckState.Indeterminate:

                            return SR.GetString("AccessibleActionSetIndeterminate");
                    }
                    return SR.GetString("AccessibleActionCheck");

                }
            }

            #endregion // DefaultAction

            #region DoDefaultAction

            /// <summary>
            /// Performs an object's default action if one exists.
            /// </summary>
            public override void DoDefaultAction()
            {
                // SetNextState only acts on an element being edited. If edit mode cannot be
                // entered, the default action changes nothing.
                if (!this.EnterEditMode())
                    return;

                CheckEditor checkEditor = this.Editor as CheckEditor;
                checkEditor.SetNextState();
            }

            #endregion // DoDefaultAction

            private CheckState CurrentCheckState
            {
                get
                {
                    CheckEditor checkEditor = this.Editor as CheckEditor;

                    // In edit mode, the editor's own field is the current state. Otherwise the
                    // state is derived from the owner's value for this context, so every cell
                    // reports its own state through one shared editor.
                    if (this.IsInEditMode)
                        return checkEditor.CheckState;

                    object o = checkEditor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);
                    return CheckEditor.CalculateCheckState(o, checkEditor, this.Owner, this.OwnerContext);
                }
            }

        }
        #endregion //CheckEditorAccessibleObject

        #region Class BeforeCheckStateChangedHandler

        /// <summary>
        /// The delegate for the BeforeCheckStateChanged events
        /// </summary>
        public delegate void BeforeCheckStateChangedHandler(object sender, System.ComponentModel.CancelEventArgs e);

		#endregion // BeforeCheckStateChangedHandler

		#region Class AfterCheckStateChangedHandler

		/// <summary>
		/// The delegate for the AfterCheckStateChanged events
		/// </summary>
		public delegate void AfterCheckStateChangedHandler(object sender, System.EventArgs e);

		#endregion // AfterCheckStateChangedHandler

		#region Class ValidateCheckStateHandler

		/// <summary>
		/// The delegate for the ValidateCheckState events
		/// </summary>
		public delegate void ValidateCheckStateHandler(object sender, ValidateCheckStateEventArgs e);

		#endregion // ValidateCheckStateHandler

		#region // Events

		/// <summary>
		/// Occurs before the checked state of the editor changes.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is raised before the value of the <see cref="CheckState"/> property of the editor changes.</para>
		/// <para class="body">As a result, it can be used in scenarios where the check-box editor is a specialized control that 
		/// stores a value that shouldn't be allowed to change under certain conditions.</para>
		/// <para class="body">The various conditions for the event to be raised are listed below:</para>
		/// <list type="bullet">
		/// <item>The checked state of the editor is modified by the user using the mouse, or by calling the <see cref="SetNextState"/> method.</item>
		/// <item>The value of the <see cref="EmbeddableEditorBase.Value"/> property is modified using the setter.</item>
		/// <item>The checked state is changed in code using the <see cref="CheckState"/> property.</item>
		/// </list>
		/// <para class="body">In some cases where the check-box editor stores values not representative of being checked
		/// (such as strings), or the cases where the check-box editor is of type <b>On/Off Group</b>, the assigned value of the <see cref="EmbeddableEditorBase.Value"/> 
		/// will not be modified. One way to test for this conditions is to compare the checked state of the editor with the assigned value of the <see cref="EmbeddableEditorBase.Value"/>.</para>
		/// <para class="body">Note that the event is not raised if the new checked state equals to the previous assigned.</para>
		/// </remarks>
		/// <seealso cref="CheckEditor.CheckState"/>
		/// <seealso cref="CheckEditor.AfterCheckStateChanged"/>
		/// <seealso cref="CheckEditor.ValidateCheckState"/>
		public event BeforeCheckStateChangedHandler BeforeCheckStateChanged;
        
		/// <summary>
		/// Occurs after the checked state of the editor changes.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is raised after the value of the <see cref="CheckState"/> property of the editor changes.</para>
		/// <para class="body">This event is raised in response to the conditions mentioned in the preceding topic. Note that the event is not raised if the new checked state 
		/// equals to the previous state.</para>
		/// </remarks>
		/// <seealso cref="CheckEditor.CheckState"/>
		/// <seealso cref="CheckEditor.BeforeCheckStateChanged"/>
		/// <seealso cref="CheckEditor.ValidateCheckState"/>
		public event AfterCheckStateChangedHandler AfterCheckStateChanged;

		/// <summary>
		/// Occurs before the value of the <see cref="CheckState"/> property of the editor changes.
		/// This event lets you modify the checked state before it is assigned to the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event is raised before the value of the <see cref="CheckState"/> property of the editor changes.</para>
		/// <para class="body">As a result, it can be used in scenarios where the check-box editor is a specialized control that
		/// stores a value that shouldn't be allowed to change under certain conditions.</para>
		/// <para class="body">The conditions for the event to be raised mentioned in the topic 
		/// for the <see cref="BeforeCheckStateChanged"/> event. Note that the event is not raised if the new checked state 
		/// equals to the previous state.</para>
		/// </remarks>
		/// <seealso cref="CheckEditor.CheckState"/>
		/// <seealso cref="CheckEditor.AfterCheckStateChanged"/>
		/// <seealso cref="CheckEditor.BeforeCheckStateChanged"/>
		public event ValidateCheckStateHandler ValidateCheckState;



		#endregion // Events

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="CheckEditor"/>.
		/// </summary>
		public CheckEditor()
		{

		}
		/// <summary>
		/// Initializes a new <see cref="CheckEditor"/> with a specific owner
		/// </summary>
		/// <param name="defaultOwner">The owner of the editor</param>
		public CheckEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
		}
		#endregion //Constructor
		#region Base Class Overrides

		#region OnAfterEnterEditMode

		/// <summary>
		/// Invoked after entering the edit mode.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
			// Get the check state from the element before entering the edit mode so
			// we are in sync.
			//
			// ----------------------------------------------------------------------
			this.CheckState = ((EmbeddableCheckUIElement)this.ElementBeingEdited).GetOwnerCheckState( true );
			// ----------------------------------------------------------------------

			base.OnAfterEnterEditMode();
		}

		#endregion // OnAfterEnterEditMode

		#region CanEditType

		/// <summary>
		/// Returns whether the editor can edit the specified type.
		/// </summary>
		/// <param name="type">The type of data to check edit support for.</param>
		/// <returns>True if the editor can edit the specified type; otherwise false. </returns>
		public override bool CanEditType(Type type)
		{
			// SSP 7/29/03
			//
			if ( null != this.DataFilter )
				return true;

			if (typeof(bool) == type)
				return true;

			if (typeof(string) == type)
				return true;

			// Added CheckState as the supported data type.
			//
			if ( typeof( CheckState ) == type )
				return true;

			if ( typeof( DefaultableBoolean ) == type )
				return true;

			// Any type whose TypeConverter can produce a bool is editable as well. A null type
			// without a data filter returns false.
			if ( null != type )
			{
				TypeConverter converter = TypeDescriptor.GetConverter( type );
				if ( null != converter && converter.CanConvertTo( typeof( bool ) ) )
					return true;
			}

			return false;
		}

		#endregion // CanEditType

		#region OnOwnerKeyUp

		/// <summary>
		/// Called in response to an owner's KeyUp event.
		/// </summary>
		/// <param name="sender">The eventsource</param>
		/// <param name="e">The event args.</param>
		protected override void OnOwnerKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			base.OnOwnerKeyUp (sender, e);

			// Moved the code that toggles the check state in response to the space key
			// from this class to SetNextState method and made EmbeddableCheckUIElement 
			// call that method.
			//
			if ( e.KeyCode == Keys.Space )
				this.SetNextState();
		}

		#endregion // OnOwnerKeyUp

		#endregion // Base Class Overrides

		#region IsInputKey

		/// <summary>
		/// Returns true for keys used by the editor.
		/// </summary>
		/// <param name="keyData">The key that was pressed.</param>
		/// <returns>True if the specified key is used by the editor; otherwise false.</returns>
		public override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			// Space is claimed only while in edit mode. Outside edit mode, every key is left to
			// the owner.
			if (this.IsInEditMode && keyData == Keys.Space)
				return true;

			return false;
		}

		#endregion // IsInputKey

		#region OnBeforeExitEditMode

		/// <summary>
		/// Invoked before the editor exits edit mode between the time the value is
		/// retrieved but before it's set in the owner. This gives a derived class
		/// an opportunity to impose further validation logic of its own.
		/// </summary>
		/// <param name="cancel">Set to true to prevent the edit mode from being exited.</param>
		/// <param name="forceExit">True if the editor must cancel the edit mode</param>
		/// <param name="applyChanges">True if the edited value will be applied to the owner in AfterExitEditMode notification</param>		
		protected override void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
		    base.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
		}

		#endregion // OnBeforeExitEditMode

		#region IsValid

		/// <summary>
		/// Returns whether the current value of the editor is valid. The value is always considered valid
		/// while the editor is in edit mode.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				// Outside edit mode this throws instead of returning false. Inside edit mode every
				// check state counts as valid.
				if (!this.IsInEditMode) throw new NotSupportedException(SR.GetString("LE_System.NotSupportedException_5")); //"The IsValid property can only be accessed if the editor is in EditMode."
				return true;
			}
		}

		#endregion // IsValid

		#region Value

		/// <summary>
		/// Returns or sets the value of the editor, converted using the data filter of the editor.
		/// </summary>
		public override object Value
		{
			get
			{
				EmbeddableEditorOwnerBase owner = null != this.ElementBeingEdited ? this.ElementBeingEdited.Owner : null;
				object ownerContext = null != this.ElementBeingEdited ? this.ElementBeingEdited.OwnerContext : null;
				return this.GetDataFilteredDestinationValue( ConversionDirection.EditorToOwner, owner, ownerContext );
			}
			set
			{
				EmbeddableEditorOwnerBase owner = null != this.ElementBeingEdited ? this.ElementBeingEdited.Owner : null;
				object ownerContext = null != this.ElementBeingEdited ? this.ElementBeingEdited.OwnerContext : null;
				// The setter converts in the OwnerToEditor direction and goes through
				// SetEditorValueInternal. Setting Value therefore raises the same check-state
				// events as setting CheckState.
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, owner, ownerContext );
				this.SetEditorValueInternal( value );
			}
		}

		#endregion // Value

		#region GetEditorValue

		/// <summary>
		/// Returns the check state of the editor.
		/// </summary>
		/// <returns>The current value of the check state which is either checked, unchecked or indeterminate (<see cref="CheckState"/>).</returns>
		protected override object GetEditorValue()
		{
			return this.checkState;
		} 

		#endregion // GetEditorValue

		#region GetAutoConvertedDestinationValue

		/// <summary>
		/// If the owner and control are in synch wrt the value, calling this method yields the value as represented in the data format.
		/// For example, if the data type is double, then the method may return new Double(1.5d) or if it's in string, then "1.5".		
		/// This method performs a lot of conversions including invoking any owner specified ValueConverters.
		/// </summary>
		/// <param name="direction">Direction of conversion.</param>
		/// <param name="sourceVal">Value that needs to be converted from.</param>
		/// <param name="destinationType">Type that needs to be converted to.</param>
		/// <param name="isValidConversion">Is set to true if the conversion was successful.</param>
		/// <param name="owner">Owner of the value being converted.</param>
		/// <param name="ownerContext">Owner context of the owner of the value.</param>
		/// <returns>Value converted using the standard type conversion rules.</returns>
		protected override object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// The EditorToOwner direction always reports a valid conversion. The result is chosen
			// by the owner's data type, in order: CheckState is returned as-is; DefaultableBoolean
			// is mapped; any other type gets DBNull for Indeterminate, and true or false
			// otherwise, via ValueToDataValue.
			if (direction == ConversionDirection.EditorToOwner)
			{
				isValidConversion = true;

				// SSP 7/29/03
				// Added support for converting to CheckState data type in addition to boolean data type.
				//
				if ( null != owner && typeof( CheckState ) == owner.GetDataType( ownerContext ) )
					return this.checkState;

				// A DefaultableBoolean data type takes Default for the indeterminate state.
				//
				if ( null != owner && typeof( DefaultableBoolean ) == owner.GetDataType( ownerContext ) )
					return CheckState.Indeterminate == this.checkState ? DefaultableBoolean.Default
						: ( CheckState.Checked == this.checkState ? DefaultableBoolean.True : DefaultableBoolean.False );

				if ( this.checkState == CheckState.Indeterminate )
					return this.ValueToDataValue( DBNull.Value, this.ElementBeingEdited );

				if ( this.checkState == CheckState.Checked )
					return this.ValueToDataValue( true, this.ElementBeingEdited );
				else
					return this.ValueToDataValue( false, this.ElementBeingEdited );
			}
			else
			{
				// OwnerToEditor conversion is left to the base class. CalculateCheckState turns
				// the result into a CheckState.
				return base.GetAutoConvertedDestinationValue (direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
			}
		} 

		#endregion // GetAutoConvertedDestinationValue

		#region Focus

		/// <summary>
		/// Returns whether the editor should be considered focused. This is determined by the owner of the element being edited.
		/// </summary>
		public override bool Focused
		{
			get
			{
				// Call the Owner's ShouldDrawFocus method to determine
				// whether we should draw focus.
				//
				// ----------------------------------------------------------
				if ( null == this.ElementBeingEdited )
					return false;

				return this.ElementBeingEdited.Owner.ShouldDrawFocus( this.ElementBeingEdited.OwnerContext );
				// ----------------------------------------------------------
			}
		}

		/// <summary>
		/// Always returns false since the checkbox editor doesn't receive focus.
		/// </summary>
		/// <returns>False.</returns>
		public override bool Focus()
		{
			return false;
		}

		#endregion		
	
		#region Size

		/// <summary>
		/// Returns the size of the current editing text.
		/// </summary>
		/// <param name="owner">The control/owner of the embeddable editor.</param>
		/// <param name="ownerContext">The owner context of the embeddable editor.</param>
		/// <param name="valueOnly">True if the size should only contain the dimensions of the editor value.</param>
		/// <param name="full">True if the size should include all area (outer border, header and footer); otherwise false.</param>
		/// <param name="includeBorders">True if borders should be included; otherwise false.</param>
		/// <param name="maxTextWidth">The maximum width of the text.</param>
		public override System.Drawing.Size GetSize (EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth)
		{
			Size size;

			// get appearance from the owner
			// this gets specific properties
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.ImageHAlign | AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

			// resolve all applicable appearances
			owner.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Text );
			

			//
			//Different font is applicable to the edit element portion of the 
			// embeddable element. 
			//
			Font embeddableTextAppFont = null;
			Font font = owner.GetControl( ownerContext ).Font;
			if ( appearance.HasFontData )
			{
				embeddableTextAppFont = appearance.CreateFont( font );
				if ( null != embeddableTextAppFont )
					font = embeddableTextAppFont;
			}
			

			Graphics graphic = DrawUtility.GetCachedGraphics( owner.GetControl( ownerContext ) );
			// The text is measured with the Text-area appearance font when one resolves, and
			// otherwise with the control font. Measurement is rounded up to whole pixels.
			size = Size.Ceiling(graphic.MeasureString(this.Text, font));

			// if we have a max text width, then set that to the width
			if (maxTextWidth > 0)
				size.Width = Math.Min(maxTextWidth, size.Width);
			// ------------------------------------------------------------------------------

			//
			if ( null != embeddableTextAppFont )
				embeddableTextAppFont.Dispose( );

			// The cached Graphics is released only after all measuring is done.
			DrawUtility.ReleaseCachedGraphics( graphic );

			// --------------------------------------------------------------------------------
			// add in the size for the image/checkbox
			// get the image properties
			//
			EditCheckStyle style = this.Style;
			// Example: text measured at 50x13 with the Check style gives 64 wide and max(13, 14) =
			// 14 high. The image code below and the 4-pixel padding then make it 68x18.
			if ( EditCheckStyle.Check == style  )
			{
				size.Width += CheckEditor.checkBoxWidth;
				size.Height = Math.Max( size.Height, CheckEditor.checkBoxWidth );				
			}


			Image image;
			if (appearance.Image != null)
			{
				image = appearance.GetImage( owner.GetImageList( ownerContext ) );
				if (image != null)
				{
					// An image centered horizontally is drawn behind the text, so it adds height
					// but not width.
					if (appearance.ImageHAlign != HAlign.Center) // not text over
						size.Width += image.Width;
					size.Height = Math.Max (size.Height, image.Height);
				}
			}
			// ------------------------------------------------------------------------------			

			// Increment the width and height of the editor using its Appearance. We currently
			// don't know what font the edit element will end up choosing. But we need it
			// to be as same as what we calculated.
			//
			size.Width += 4;
			size.Height += 4;

			return size;
		}

		#endregion // Size

		#region CanFocus

		// Checkbox editor's don't get focus. Embedded elements do.
		//
		/// <summary>
		/// Returns true if the editor can receeive focus. Returns false since checkbox editor's don't receive focus.
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				return false;
			}
		}
		#endregion // CanFocus

		#region CanRenderType

		/// <summary>
		/// Returns whether the editor can render the specified type.
		/// </summary>
		/// <param name="type">The type of data to check render support for.</param>
		/// <returns>True if the editor can render the specified type; otherwise false.</returns>
		public override bool CanRenderType(Type type)
		{
			return this.CanEditType( type );
		}

		#endregion // CanRenderType
	
		/// <summary>
		/// Called when the owner control's Value has changed.
		/// </summary>
		/// <param name="newVal">New value of the owner control.</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetEditorValueInternal(object newVal)
		{
			System.Windows.Forms.CheckState newCheckState = this.CheckState;

			// The assignment below goes through the CheckState setter with ValueChanged
			// suppressed, then ValueChanged is raised once here. Without the flag, callers would
			// see ValueChanged twice for one change. The flag is restored before raising, so a
			// handler that sets CheckState again gets its own ValueChanged. ElementBeingEdited
			// must be non-null here, because its Owner and OwnerContext are read unconditionally.
			newCheckState = CalculateCheckState( newVal, this, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

			if ( this.CheckState != newCheckState )
			{
				this.checkStateShouldFireValueChanged = false;
				this.CheckState = newCheckState;
				this.checkStateShouldFireValueChanged = true;

				this.RaiseValueChangedEvent( );
			}
		}

		/// <summary>
		/// GetEmbeddableElementType - returns the actual element type the editor will create
		/// </summary>
		public override System.Type GetEmbeddableElementType()
		{
			return typeof( EmbeddableCheckUIElement );
		}

		/// <summary>
		/// GetEmbeddableElement
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement( 
			UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, 
			object ownerContext, 
			bool includeEditElements, 
			bool reserveSpaceForEditElements, 
			bool drawOuterBorders, 
			bool isToolTip, 
			EmbeddableUIElementBase previousElement)
		{
			EmbeddableCheckUIElement typedPreviousElement = null; 
			// The type must match exactly. An element of a class derived from
			// EmbeddableCheckUIElement is never reused, and a new one is created instead.
			if ( previousElement != null && previousElement.GetType() == typeof( EmbeddableCheckUIElement ) )
				typedPreviousElement = previousElement as EmbeddableCheckUIElement;

			// is this element's editor is in edit mode then always return it.
			if ( previousElement != null && this.ElementBeingEdited == previousElement )
			{
				previousElement.Initialize(
					owner, 
					this, 
					ownerContext, 
					includeEditElements, 
					reserveSpaceForEditElements, 
					drawOuterBorders, 
					isToolTip );

				return previousElement as EmbeddableCheckUIElement;
			}

			// reuse if the parent and type are the same
			if ( typedPreviousElement != null && typedPreviousElement.Parent == parentElement && ( previousElement is EmbeddableCheckUIElement ) )
			{
				previousElement.Initialize(
					owner, 
					this, 
					ownerContext, 
					includeEditElements, 
					reserveSpaceForEditElements, 
					drawOuterBorders, 
					isToolTip );

				return previousElement as EmbeddableCheckUIElement;
			}
		
			return new EmbeddableCheckUIElement( 
				parentElement, 
				owner, 
				this, 
				ownerContext, 
				includeEditElements, 
				reserveSpaceForEditElements, 
				drawOuterBorders, 
				isToolTip );
		}

		/// <summary>
		/// Returns the text being edited.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				// SSP 7/29/03
				// Use DataValueToText as opposed to returning the checkstate directly
				// since we need to do the data filtering and value lists conversion.
				//
				// -------------------------------------------------------------------
				return this.DataValueToText( this.Value, 
					this.ElementBeingEdited.Owner, 
					this.ElementBeingEdited.OwnerContext );
				// ------------------------------------------------------------------- 
			}
		}

		#region CheckedAppearance

		/// <summary>
		/// This appearance will be used whenever the checkbox element this checkbox editor is editing
		/// is showing the check box as checked. Any properties of the CheckedAppearance that are 
		/// not explicitly set are resolved from the element's appearance. In addition the original 
		/// appearance of the checkbox editor is also considered.
		/// </summary>
		/// <remarks>
		/// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAppearance"/>
		/// <seealso cref="EmbeddableCheckUIElement"/>		
		/// </remarks>
		public AppearanceBase CheckedAppearance
		{
			get
			{							
				if ( null == this.checkedAppearanceHolder )
				{
					this.checkedAppearanceHolder = new AppearanceHolder();
					// Holders are created lazily on first read. Each one is subscribed to the
					// shared change handler, so edits to the appearance's own properties
					// propagate.
					this.checkedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.checkedAppearanceHolder.Appearance;
			}

			set
			{
				// Assigning the instance that is already held raises no notification. Any other
				// value, or a first assignment, replaces the appearance and notifies under the
				// shared Appearance property id.
				if ( null == this.checkedAppearanceHolder
					|| !this.checkedAppearanceHolder.HasAppearance 
					|| !object.ReferenceEquals(value, this.checkedAppearanceHolder.Appearance ) )
				{
					if ( null == this.checkedAppearanceHolder)
					{
						this.checkedAppearanceHolder = new AppearanceHolder();
						this.checkedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.checkedAppearanceHolder.Appearance = value;						
												
					this.NotifyPropChange( CheckEditorPropertyIds.Appearance );
				}
			}
		}

		#endregion // CheckedAppearance

		#region HotTrackingAppearance

		/// <summary>
		/// This appearance will be used whenever the checkbox element this checkbox editor is editing
		/// is in the hot-tracked state. Any properties of the HotTrackingAppearance that are 
		/// not explicitly set are resolved from the element's appearance. In addition the original 
		/// appearance of the checkbox editor is also considered.
		/// </summary>
		/// <remarks>
		/// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAppearance"/>
		/// <seealso cref="EmbeddableCheckUIElement"/>		
		/// </remarks>
		public AppearanceBase HotTrackingAppearance
		{
			get
			{							
				if ( null == this.hotTrackingAppearanceHolder )
				{
					this.hotTrackingAppearanceHolder = new AppearanceHolder();
					this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.hotTrackingAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.hotTrackingAppearanceHolder
					|| !this.hotTrackingAppearanceHolder.HasAppearance 
					|| !object.ReferenceEquals(value, this.hotTrackingAppearanceHolder.Appearance ) )
				{
					if ( null == this.hotTrackingAppearanceHolder )
					{
						this.hotTrackingAppearanceHolder = new AppearanceHolder();
						this.hotTrackingAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.hotTrackingAppearanceHolder.Appearance = value;						
												
					this.NotifyPropChange( CheckEditorPropertyIds.Appearance );
				}
			}
		}

		#endregion // HotTrackingAppearance

		#region IndeterminateAppearance

		/// <summary>
		/// This appearance will be used whenever the checkbox element this checkbox editor is editing
		/// is showing the check box as indeterminate. That is the editor supports three states - checked,
		/// unchecked and indeterminate. Any properties of the IndeterminateAppearance that are 
		/// not explicitly set are resolved from the element's appearance. In addition the original 
		/// appearance of the checkbox editor is also considered.
		/// </summary>
		/// <remarks>
		/// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAppearance"/>
		/// <seealso cref="EmbeddableCheckUIElement"/>		
		/// </remarks>
		public AppearanceBase IndeterminateAppearance
		{
			get
			{							
				if ( null == this.indeterminateAppearanceHolder )
				{
					this.indeterminateAppearanceHolder = new AppearanceHolder();
					this.indeterminateAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.indeterminateAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.indeterminateAppearanceHolder
					|| !this.indeterminateAppearanceHolder.HasAppearance 
					|| !object.ReferenceEquals(value, this.indeterminateAppearanceHolder.Appearance ) )
				{
					if ( null == this.indeterminateAppearanceHolder)
					{
						this.indeterminateAppearanceHolder = new AppearanceHolder();
						this.indeterminateAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.indeterminateAppearanceHolder.Appearance = value;						
												
					this.NotifyPropChange( CheckEditorPropertyIds.Appearance );
				}
			}
		}

		#endregion // IndeterminateAppearance

		#region ShouldSerializeXXX methods

		/// <summary>
		/// Returns true if HotTrackingAppearance property needs to be serialized.
		/// </summary>
		public bool ShouldSerializeHotTrackingAppearance()
		{
			// The Has check short-circuits, so the holder is dereferenced only when it exists.
			return this.HasHotTrackingAppearance && this.hotTrackingAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns true if CheckedAppearance property needs to be serialized.
		/// </summary>
		public bool ShouldSerializeCheckedAppearance()
		{
			return this.HasCheckedAppearance && this.checkedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns true if IndeterminateAppearance property needs to be serialized.
		/// </summary>
		public bool ShouldSerializeIndeterminateAppearance()
		{
			return this.HasIndeterminateAppearance && this.indeterminateAppearanceHolder.ShouldSerialize();
		}

		#endregion // ShouldSerializeXXX methods

		#region ResetXXX Methods

		/// <summary>
		/// Resets the CheckedAppearance back to default, which is no appearance
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCheckedAppearance()
		{
			// This does nothing unless an appearance is actually held. In that case no
			// notification or redraw happens.
			if ( this.HasCheckedAppearance )
			{
				this.checkedAppearanceHolder.Reset();

				this.NotifyPropChange( CheckEditorPropertyIds.Appearance );

				// force a redraw
				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.Invalidate();
			}
		}

		/// <summary>
		/// Resets the HotTrackingAppearance back to default, which is no appearance
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHotTrackingAppearance()
		{
			if ( this.HasHotTrackingAppearance )
			{
				this.hotTrackingAppearanceHolder.Reset();

				this.NotifyPropChange( CheckEditorPropertyIds.Appearance );

				// force a redraw
				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.Invalidate();
			}
		}
		
		/// <summary>
		/// Resets the IndeterminateAppearance back to default, which is no appearance
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetIndeterminateAppearance()
		{
			if ( this.HasIndeterminateAppearance )
			{
				this.indeterminateAppearanceHolder.Reset();

				this.NotifyPropChange( CheckEditorPropertyIds.Appearance );

				// force a redraw
				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.Invalidate();
			}
		}

		#endregion // ResetXXX Methods

		#region HasXXX Methods

		/// <summary>
		/// Returns whether the editor returns a HotTrackingAppearance other than the default value
		/// </summary>
		public bool HasHotTrackingAppearance
		{
			get
			{
				return null != this.hotTrackingAppearanceHolder && this.hotTrackingAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns whether the editor returns a CheckedAppearanceHolder other than the default value
		/// </summary>
		public bool HasCheckedAppearance
		{
			get
			{
				return null != this.checkedAppearanceHolder && this.checkedAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns whether the editor returns an Indeterminate other than the default value
		/// </summary>
		public bool HasIndeterminateAppearance
		{
			get
			{
				return null != this.indeterminateAppearanceHolder && this.indeterminateAppearanceHolder.HasAppearance;
			}
		}
		
		#endregion // HasXXX Methods

		#region OnDispose

		/// <summary>
		/// Called by the EmbeddableEditorBase class when the ElementBeingEdited property changes to a new ElementBeingEdited or to NULL.
		/// Any necessary disposal or cleanup may be performed, and references can be set to NULL.
		/// </summary>
		protected override void OnDispose()
		{
			// The holders are released, so the next property read creates fresh, empty ones.
			if ( null != this.checkedAppearanceHolder )
				this.checkedAppearanceHolder = null;

			if ( null != this.indeterminateAppearanceHolder )
				this.indeterminateAppearanceHolder = null;

			if ( null != this.hotTrackingAppearanceHolder )
				this.hotTrackingAppearanceHolder = null;

			base.OnDispose ();	
		}

		#endregion // OnDispose

		#region Text Property
		/// <summary>
		/// Returns or sets the text of the check box
		/// </summary>
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		} 
		#endregion // Text Property
	
		#region Style Property

		/// <summary>
		/// Determines whether the edited area is drawn as checkbox or toggle button.
		/// </summary>
		public EditCheckStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style = value;
			}
		}

		#endregion // Style Property

		#region CheckAlign Property
		/// <summary>
		/// Indicates the position off the checkbox within the editor's display area.
		/// </summary>
		public ContentAlignment CheckAlign
		{
			get
			{
				return this.checkAlign;
			}
			set
			{
				this.checkAlign = value;
			}
		} 
		#endregion // CheckAlign Property

		#region WantsOwnerKeyEvents

		/// <summary>
		/// Returns true so the editor will receive key events from the owner.
		/// </summary>
		protected override bool WantsOwnerKeyEvents
		{
			get
			{
				return true;
			}
		}

		#endregion // WantsOwnerKeyEvents
	
		#region CheckState

		/// <summary>
		/// Sets/Gets the CheckState of the editor. CheckState determines whether the 
		/// Editor is checked, unchecked or indeterminate.
		/// </summary>
		public System.Windows.Forms.CheckState CheckState
		{
			get
			{
				return this.checkState;
			}
			set
			{
				// Assigning the current state is a no-op: none of BeforeCheckStateChanged,
				// ValidateCheckState, ValueChanged or AfterCheckStateChanged is raised.
				if ( value != this.checkState )
				{
					// buttonStateDirty is true only while this setter runs. The finally block
					// clears it on every exit path: a cancel, the normal end, or an exception from
					// a handler.
					this.buttonStateDirty = true;
					try
					{
						// fire before state change event
						// 
						if ( null != this.BeforeCheckStateChanged )
						{
							CancelEventArgs e = new CancelEventArgs( false );
							this.BeforeCheckStateChanged( this, e );

							// A cancel leaves checkState untouched. The child elements are still
							// dirtied so the element redraws the old state, and
							// AfterCheckStateChanged is not raised.
							if ( e.Cancel )
							{
								if ( null != this.ElementBeingEdited )
									this.ElementBeingEdited.DirtyChildElements( !this.ElementBeingEdited.IsDrawing );
								return;
							}
						}

						// This is captured before validation, because a ValidateCheckState handler
						// may substitute a different state than the one assigned.
						CheckState originalValue = this.checkState;

						// Added a mechanism to be able to validate the check state being set. Created
						// and raised a ValidateCheckState event.
						//
						// ----------------------------------------------------------------------------
						ValidateCheckStateEventArgs vcse = new ValidateCheckStateEventArgs( value );
						if ( null != this.ValidateCheckState )
							this.ValidateCheckState( this, vcse );
						// Whatever the handlers leave in NewCheckState is stored, even the
						// original state. With no handlers, the assigned value is stored
						// unchanged.
						this.checkState = vcse.NewCheckState;
						// ----------------------------------------------------------------------------

						// SSP 7/29/03
						// Fire the ValueChanged event on the editor only if the owner is
						// not in synch. Added checkStateShouldFireValueChanged variable.
						//
						if ( this.checkStateShouldFireValueChanged && this.checkState != originalValue )
							this.RaiseValueChangedEvent( );

						// Pass in !this.ElementBeingEdited.IsDrawing instead of false.
						//
						// -------------------------------------------------------------
						if ( null != this.ElementBeingEdited )
							this.ElementBeingEdited.DirtyChildElements( !this.ElementBeingEdited.IsDrawing );
						// -------------------------------------------------------------
						if ( null != this.AfterCheckStateChanged )
							this.AfterCheckStateChanged( this, new EventArgs( ) );
					}
					finally
					{
						this.buttonStateDirty = false;
					}
				}
			}
		}

		#endregion // CheckState

		#region ThreeState
		/// <summary>
		/// Determines whether the editor is a two or three state check box. 
		/// </summary>
		public bool ThreeState
		{
			get
			{
				return this.threeState;
			}
			set
			{
				this.threeState = value;
			}
		} 
		#endregion // ThreeState

		#region ResolveAppearance

		/// <summary>
		/// Merges the specific appearance corresponding to the checked/indeterminate state of the check box.
		/// </summary>
		/// <param name="appearance">The appearance to merge into</param>
		/// <param name="requestedProps">Specifies the requested props</param>
		/// <param name="hotTracking">True if the hot tracking appearance should be merged as well</param>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking )
		{
			// The hot-tracking appearance merges first. Under the usual merge rule that
			// already-resolved properties are kept, it takes priority over the checked or
			// indeterminate appearance.
			if ( hotTracking && this.HasHotTrackingAppearance )
			{
				this.HotTrackingAppearance.MergeData( ref appearance, ref requestedProps);
			}

			// Unchecked has no appearance of its own. Only the hot-tracking appearance, if any, is
			// merged for it.
			if ( this.CheckState == CheckState.Checked )
			{
				if ( this.HasCheckedAppearance )
					this.CheckedAppearance.MergeData( ref appearance, ref requestedProps );
			}
			else if ( this.CheckState == CheckState.Indeterminate )
			{
				if ( this.HasIndeterminateAppearance )
					this.IndeterminateAppearance.MergeData( ref appearance, ref requestedProps );
			}
		}

		#endregion // ResolveAppearance

		#region SetNextState

		internal void SetNextState()
		{
			CheckState newcheckState = CheckState.Unchecked;
			bool shouldSetNextState = true;
			if ( null != this.ElementBeingEdited && null != this.ElementBeingEdited.Owner 
				&& this.ElementBeingEdited.Owner.IsReadOnly( this.ElementBeingEdited.OwnerContext ) )
			{
				shouldSetNextState = false;
			}

			// If we are in edit mode then get the check state from
			// the element being edited.
			//
			if ( null != this.ElementBeingEdited && this.ElementBeingEdited.Editor == this )
				newcheckState = ((EmbeddableCheckUIElement)this.ElementBeingEdited).GetOwnerCheckState();
			else
				newcheckState = this.CheckState;
			// Using the CalculateNextState instead of assuming threestate as true.
			//
			if ( shouldSetNextState )
				newcheckState = CalculateNextState( newcheckState, this.ThreeState );
			else 
				newcheckState = this.CheckState;

			// Without an element being edited, SetNextState does nothing at all. This holds even
			// when a new state was computed above.
			if ( null != this.ElementBeingEdited )
			{
				this.SetNextState( newcheckState );

				// Pass in !this.ElementBeingEdited.IsDrawing instead of false.
				//
				// ---------------------------------------------------------------
				if ( null != this.ElementBeingEdited )
					this.ElementBeingEdited.DirtyChildElements( !this.ElementBeingEdited.IsDrawing );
				// ---------------------------------------------------------------
			}
		}

		#endregion // SetNextState

		#region CalculateNextState

		internal static CheckState CalculateNextState( CheckState currentState, bool isThreeState )
		{
			// Three-state cycle: Unchecked -> Checked -> Indeterminate -> Unchecked. Any value
			// outside the three enum members is treated as Unchecked and goes to Checked.
			if (isThreeState)
			{
				switch (currentState)
				{
					case CheckState.Checked:
						return CheckState.Indeterminate;

					case CheckState.Indeterminate:
						return CheckState.Unchecked;

					default:
						return CheckState.Checked;
				} 
			} 

			// Two-state: Indeterminate is treated like Checked, so the next click clears it.
			// Example: Indeterminate with ThreeState false gives Unchecked.
			if ( currentState == CheckState.Checked || currentState == CheckState.Indeterminate )
				return CheckState.Unchecked;
			else
				return CheckState.Checked;
		} 

		#endregion // CalculateNextState
	
		#region SetNextState

		internal void SetNextState( CheckState newState )
		{
			// This goes through SetEditorValueInternal. A CheckState passes through
			// CalculateCheckState unchanged, and events fire only when the state actually changes.
			this.SetEditorValueInternal(newState);
		} 

		#endregion // SetState
	
		#region CalculateCheckState

		internal static CheckState CalculateCheckState( object value, CheckEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// Both null and DBNull map to Indeterminate, even when ThreeState is false.
			if ( null == value || value is DBNull )
				return CheckState.Indeterminate;

			// SSP 7/30/03
			// Added support for CheckState as the data type.
			//
			if ( value is CheckState )
			{
				return (CheckState)value;
			}

			if ( value is DefaultableBoolean )
			{
				return DefaultableBoolean.Default == (DefaultableBoolean)value ? CheckState.Indeterminate
					: ( DefaultableBoolean.True == (DefaultableBoolean)value ? CheckState.Checked : CheckState.Unchecked );
			}
			
			// Any other type goes through the editor's data-value conversion to bool, which
			// includes its data filter. A result that is not a bool, such as an unconvertible
			// string, falls through to Unchecked rather than throwing.
			object synchronizationValue = editor.ValueToDataValue( value, typeof( bool ), owner, ownerContext );
			if ( synchronizationValue is bool )
			{
				if ( (bool)synchronizationValue )
					return CheckState.Checked;
				else
					return CheckState.Unchecked;
			}
			return CheckState.Unchecked; 
		} 

		#endregion // CalculateCheckState
	
		#region Clone

		/// <summary>
		/// Creates a copy of the <see cref="CheckEditor"/> object
		/// </summary>
		/// <param name="defaultOwner">Owner of the new editor instance</param>
		/// <returns>New instance of the CheckEditor</returns>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			// Create a new CheckEditor instance and just copy this one's properties
			// over.
			//
			CheckEditor newEditor = new CheckEditor( defaultOwner );
			newEditor.InitializeFrom( this );
			return newEditor;
		}

		#endregion // Clone

		#region InitializeFrom

		// Added InitializeFrom method.
		//
		/// <summary>
		/// Used by the clone method to copy all the properties from the source editor to <bold>this</bold> editor.
		/// </summary>
		/// <param name="source">The source editor being cloned.</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			CheckEditor sourceEditor = source as CheckEditor;

			if ( null == sourceEditor )
				return;

			// Only text, style, alignment, three-state mode and the three appearances are copied.
			// The check state and event subscriptions stay as they are in the new editor.
			this.text			= sourceEditor.text;
			this.style			= sourceEditor.style;
			this.checkAlign		= sourceEditor.checkAlign;
			this.threeState		= sourceEditor.threeState;

			if( sourceEditor.HasCheckedAppearance )
			{
				// Reading the property lazily creates the holder and hooks its change handler.
				// InitializeFrom on the next line needs that non-null holder. The local itself is
				// not used.
				AppearanceBase temp = this.CheckedAppearance;
				this.checkedAppearanceHolder.InitializeFrom( sourceEditor.checkedAppearanceHolder );
			}
			else
				this.ResetCheckedAppearance( );

			if( sourceEditor.HasHotTrackingAppearance )
			{
				AppearanceBase temp = this.HotTrackingAppearance;
				this.hotTrackingAppearanceHolder.InitializeFrom( sourceEditor.hotTrackingAppearanceHolder );
			}
			else
				this.ResetHotTrackingAppearance( );

			if( sourceEditor.HasIndeterminateAppearance )
			{
				AppearanceBase temp = this.IndeterminateAppearance;
				this.indeterminateAppearanceHolder.InitializeFrom( sourceEditor.indeterminateAppearanceHolder );
			}
			else
				this.ResetIndeterminateAppearance( );
		}

		#endregion //InitializeFrom

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates a new accessibility object for the <see cref="CheckEditor"/>.
		/// </summary>
		///
		/// <param name="parent">The parent of the object.</param>
		/// <param name="owner">The owner control.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>A new <see cref="AccessibleObject"/> for this <see cref="CheckEditor"/>.</returns>
		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new CheckEditorAccessibleObject( parent, this, owner, ownerContext ).AccessibleObject;
		}
		#endregion CreateAccessibilityInstance
	}

    /// <summary>
    /// The event args for the ValidateCheckState event
    /// </summary>
    public class ValidateCheckStateEventArgs : System.EventArgs
    {
        #region ValidateCheckStateEventArgs
        private System.Windows.Forms.CheckState newCheckState;

        /// <summary>
        /// Initializes a new <see cref="ValidateCheckStateEventArgs"/>
        /// </summary>
        /// <param name="newCheckState">The check state that is going to newly be set</param>
        public ValidateCheckStateEventArgs( System.Windows.Forms.CheckState newCheckState )
        {
            this.newCheckState = newCheckState;
        }

        /// <summary>
        /// Returns or sets the validated check state
        /// </summary>
        public System.Windows.Forms.CheckState NewCheckState
        {
            get
            {
                return this.newCheckState;
            }
            set
            {
                // The last value written by a handler wins. Handlers that leave this property
                // alone keep the proposed state.
                if ( value != this.newCheckState )
                {
                    this.newCheckState = value;
                }
            }
        } 
        #endregion //ValidateCheckStateEventArgs
    }

    /// <summary>
    /// A checkbox editor embeddable element child element which lets the user toggle the
    /// check state by clicking on this child element.
    /// This is used by the checkbox editor.
    /// </summary>
    public class CheckEditorCheckBoxUIElement : CheckBoxWithImageUIElement
    {
        /// <summary>
        /// Constructs a CheckEditorCheckBoxUIElement
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        public CheckEditorCheckBoxUIElement( UIElement parentElement ) : base( parentElement )
        {
        }

        private EmbeddableCheckUIElement CheckUIElement
        {
            get
            {
                // This is null when the parent element is not an EmbeddableCheckUIElement.
                return this.parentElement as EmbeddableCheckUIElement;
            }
        }

        // Added a way so the owner/user of the check box editor to be
        // able to disallow toggling of the check state on click by returning
        // true from the OnMouseDown call.
        //
        /// <summary>
        /// Called when the mouse is pressed on this element.
        /// </summary>
        /// <param name="e">MouseEventArgs instance containing the event data.</param>
        /// <param name="adjustableArea">True if the mouse is over an adjustable area (for example the borders of a row or column).</param>
        /// <param name="captureMouseForElement">If this is set to an element, the element will have a Capture on the mouse until mouse is released. This ensures that the element that is set to this parameter will receive mouse events such as OnMouseEnter, OnMouseMove, OnMouseLeave, OnMouseup and OnMouseDown.</param>
        /// <returns>True to indicate that the event was handled. This will prevent the underlying editor from processing the mouse down event.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // When we are in design-mode, we should always process this mouse-down. There are cases where this event has
            // to be raised so the designer can set the designer instace.
            if ( this.CheckUIElement != null && 
                this.CheckUIElement.Owner != null &&
                this.CheckUIElement.Owner.DesignMode )
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // For a left click, a true result from RaiseMouseDownEvent means the owner handled it.
            // True is then returned so the click does not toggle. A left click outside edit mode
            // never reaches the base class.
            if ( e.Button == MouseButtons.Left )
            {
                if ( CheckUIElement.RaiseMouseDownEvent( this, e, false ) )
                {
                    // If the editor is in the edit mode, draw the element
                    // so it re-sizes itself to account for the special cursor.
                    //
                    if ( CheckUIElement.CheckEditor.IsInEditMode )
                        base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
                    return true;
                }
                else if ( CheckUIElement.CheckEditor.IsInEditMode )
                {
                    // If the editor is in the edit mode, draw the element
                    // so it re-sizes itself to account for the special cursor.
                    //
                    base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
                }
            }
            else
            {
                // Pass the row's collection's mouse down up events such as right click and middle
                // mouse down to their children so they get propagated to the row when the mouse down
                // happens on this child element. There can be other elements that need to handle
                // this event.
                //
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
            }
            // Returning false leaves the mouse down unhandled for further processing.
            return false;
        }

        /// <summary>
        /// Called when the check state of this element changes in response to the user clicking
        /// on this element.
        /// </summary>
        protected override void OnCheckStateChange()
        {
            // Toggling goes through the editor, so the read-only check and all check-state events
            // apply to clicks as well.
            CheckUIElement.CheckEditor.SetNextState();
        }

        // Added a PositionChildElements override to set the hotkey prefix if the owner
        // of the parent element wants it to be processed.
        //
        /// <summary>
        /// Overridden. Called to position the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            base.PositionChildElements ();

            if ( null != this.textElement )
            {
                // The text always wraps. Mnemonic underlining follows the owner's ShowHotkeyPrefix
                // for this context.
                this.textElement.WrapText = true;
                if ( null != CheckUIElement )
                {
                    bool showHotkeyPrefix = CheckUIElement.Owner.ShowHotkeyPrefix( CheckUIElement.OwnerContext );
                    this.textElement.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
                }
            }
        }
    }
}
