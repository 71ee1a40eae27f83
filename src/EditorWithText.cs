using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Win
{
	//	The IEmbeddableTextBoxListener now has an OnTextChanged event.
	//
	/// <summary>
	/// An embeddable editor that directly holds its current display text and contains an EmbeddableTestBox sub-element.
	/// </summary>
	public partial class EditorWithText : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase, IEmbeddableTextBoxListener
	{
		#region Private Vars

		internal const int idealWidth = 100;

		private       bool                enteringEditFromMouseClick = false;
		private       EmbeddableTextBox   textBox = null;
		internal      string              currentText;
		private       System.Drawing.Rectangle textboxRect;
		private       object              editorVal = null;
		private       bool                takeFocusWhenEnteringEditMode = false;
        private ShowInkButton showInkButton;
		private		  object				originalEditorContext;

		private bool validateMaxLength = false;

		#endregion //Private Vars

		#region Protected and Internal Properties

		/// <summary>
		/// Returns or sets the current value. Protected.
		/// </summary>
		protected object EditorValue
		{
			get
			{
				return this.editorVal;
			}

			set
			{
				this.editorVal = value;
			}
		}
		#endregion //Protected and Internal Properties

		#region Public Properties

		#region CanFocus

		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				return true;
			}
		}

		#endregion // CanFocus

		#region Focused

		/// <summary>
		/// Returns true if the editor has the focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				// Outside edit mode this returns false without touching TextBox, so the textbox is
				// not created just to answer.
				if ( ! this.IsInEditMode )
					return false;

				return ((Control)this.TextBox).Focused;
			}
		}
		#endregion //Focused

		internal bool EnteringEditFromMouseClick
		{
			get { return this.enteringEditFromMouseClick; }
			set { this.enteringEditFromMouseClick = value; }
		}

		#region Focus

		/// <summary>
		/// Sets the input focus to the editor if it has focus to give.
		/// </summary>
		/// <returns>A value indicating whether this object successfully set focus to itself.</returns>
		public override bool Focus()
		{
			if ( ! this.IsInEditMode )
				return false;

			// A hidden control cannot take focus, so the textbox is shown first. Outside edit mode
			// nothing is shown and false is returned.
			if ( ! ((Control)this.TextBox).Visible )
				((Control)this.TextBox).Show();

			return this.TextBox.SetFocusWithValidation();
		}
		#endregion //Focus

        #region SupportsSelectableText

        /// <summary>
        /// Returns true
        /// </summary>
        public override bool SupportsSelectableText
        {
            get
            {
                return true;
            }
        }
        #endregion //SupportsSelectableText

        #region SelectedText

        /// <summary>
        /// Returns or sets the selected text within the editor.
        /// </summary>
        protected override string SelectedTextInternal
        {
            get
            {
                return this.TextBox.SelectedText;
            }
            set
            {
                // Binds an existing but uninitialized textbox to the element being edited before
                // text is inserted. The field check keeps this from creating a textbox.
                if (null != this.textBox && null == this.TextBox.OwningElement)
                    this.TextBox.Initialize(this.ElementBeingEdited);

                this.TextBox.SelectedText = value;
            }
        }
        #endregion //SelectedText

        #region SelectionStart

        /// <summary>
        /// Returns or sets the zero-based index of the current selection in the editor.
        /// </summary>
        protected override int SelectionStartInternal
        {
            get
            {
                return this.TextBox.SelectionStart;
            }
            set
            {
                // The field is tested rather than the property, so no textbox is created here. An
                // existing one that has no owning element is first bound to the element being
                // edited.
                if (null != this.textBox && null == this.TextBox.OwningElement)
                    this.TextBox.Initialize(this.ElementBeingEdited);

                try
                {
                    // Reading Control.MouseButtons is done under an UnmanagedCode assert. While
                    // the left button is held, the textbox's mouse mode is cancelled before the
                    // selection is changed, so a drag in progress does not override the new
                    // selection. Any security exception is swallowed and the selection is still
                    // set.
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    sp.Assert();
                    if (Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
                        CancelMode();
                    System.Security.CodeAccessPermission.RevertAssert();
                }
                catch {}
                this.TextBox.SelectionStart = value;
            }
        }

        private void CancelMode()
        {
            // Only the permission-aware textbox supports cancelling mouse mode. The fallback
            // textbox makes this a no-op.
            EmbeddableTextBoxWithUIPermissions etb = this.TextBox as EmbeddableTextBoxWithUIPermissions;

            if (etb != null)
                etb.CancelMode();
        }

        #endregion //SelectionStart

        #region SelectionLength

        /// <summary>
        /// Returns or sets the length of the selection in the editor.
        /// </summary>
        protected override int SelectionLengthInternal
        {
            get
            {
                return this.TextBox.SelectionLength;
            }
            set
            {
                // Binds an existing but uninitialized textbox without creating one; see
                // SelectionStartInternal.
                if (null != this.textBox && null == this.TextBox.OwningElement)
                    this.TextBox.Initialize(this.ElementBeingEdited);

                try
                {
                    // Same mouse-mode cancel as in SelectionStartInternal. It is needed because an
                    // active left-button drag would otherwise keep extending the selection.
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    sp.Assert();
                    if (Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
                        CancelMode();
                    System.Security.CodeAccessPermission.RevertAssert();
                }
                catch {}
                this.TextBox.SelectionLength = value;
            }
        }
        #endregion //SelectionLength

        #region TextLength
        /// <summary>
        /// Returns the length of the text in the editor.
        /// </summary>
        protected override int TextLengthInternal
        {
            get
            {
                if ( null != this.EditorWithTextUIElement )
                {
                    // If the EditorWithText element has the text display sub element then
                    // use its text length rather than that for the embeddable textbox since
                    // the inplace textbox may not account for a password char. Thus, if we
                    // use the textbox only then password chars will not get returned when
                    // we query for an editor's text.
                    //
                    EditorWithTextDisplayTextUIElement element = 
                        this.EditorWithTextUIElement.GetDescendant( typeof( EditorWithTextDisplayTextUIElement ) ) as
                        EditorWithTextDisplayTextUIElement;

					if ( null != element )
					{
						return element.Text != null ? element.Text.Length : 0;
					}
                }
                    
				return this.TextBox.TextLength;
			}
		}
		#endregion /*TextLength*/

		#region Value

		/// <summary>
		/// Returns or sets the data (value) of the element that is currently in edit mode.
		/// </summary>
		public override object Value
		{
			get
			{
				return base.Value;
			}

			set
			{
				if ( ! this.IsInEditMode )
					throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

                // Requires edit mode because the owner and owner context come from
                // ElementBeingEdited. The incoming value is run through the data filter in the
                // owner-to-editor direction before it is stored.
                value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

				this.SetEditorValueInternal( value );
			}
		}

		/// <summary>
		/// Sets the value returned by the editor's Value property to a specified data value.
		/// </summary>
		/// <param name="newVal"></param>
		[  
            EditorBrowsable( EditorBrowsableState.Never )
        ]
		public override void SetEditorValueInternal(object newVal)
		{
			if ( ! this.IsInEditMode )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));
			
			// The old value is kept so ValueChanged can be raised once, after the textbox text has
			// been set without its own event.
			object oldEditorValue = this.EditorValue;

			this.EditorValue = newVal;

			if ( null != this.textBox )
			{
				// The text is set without firing the ValueChanged event so that
				// the event is raised only once below.
				//
				bool originalIsValid = false;
				object originalValue = null;

				if ( this.DataFilter != null )
					originalValue = this.GetDataFilteredDestinationValue( ConversionDirection.EditorToDisplay, out originalIsValid, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

				// When a data filter is set and its cache reports True at index 1, the filter's
				// display text decides the textbox text. If that conversion is invalid, the text
				// is cleared. The value list and string conversion branches are skipped.
				if ( this.DataFilter != null && this.dfCache.CanHandle[ 1 ] == DefaultableBoolean.True )
				{
					if ( originalIsValid )
						this.textBox.SetTextWithoutFiringValueChangedEvent( (string) originalValue );
					else
						this.textBox.SetTextWithoutFiringValueChangedEvent( string.Empty );
				}
				else if ( null != newVal )
				{
					EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;
					object ownerContext = this.ElementBeingEdited.OwnerContext;

					// Returning here skips the ValueChanged notification below, even though
					// EditorValue has already been replaced.
					if ( null == owner || null == ownerContext )
						return;

					IValueList vl = owner.GetValueList( ownerContext );

					if ( null != vl )
					{
						// selIndex starts at the list's current selection and is passed by ref, so
						// GetText can both use it as a hint and report the index of the matching
						// item. A non-negative result is written back as the owner's editor
						// context.
						int selIndex = vl.SelectedItemIndex;
						string text = vl.GetText( newVal, ref selIndex );

						if ( null != text )
							this.textBox.SetTextWithoutFiringValueChangedEvent( text );

						if ( selIndex >= 0 )
							owner.SetEditorContext(ownerContext, selIndex);

						// When the owner does not require picking from the list, a string value
						// replaces whatever text the value list produced, so free text the list
						// does not contain is still shown.
						if ( !owner.MustSelectFromList( ownerContext ) && newVal is string )
							this.textBox.SetTextWithoutFiringValueChangedEvent( newVal as string );
					}
					else
					{
						// Let's check if we are trying to set a property whose
						// type is not the same as the text type
						object textValue = this.ValueToDataValue( newVal, typeof( string ), owner, ownerContext );
						if ( textValue != null && textValue is string )
							this.textBox.SetTextWithoutFiringValueChangedEvent( textValue as string );
					}
				}
				else
				{
					// setting the editor value to null clears out the control
					this.textBox.SetTextWithoutFiringValueChangedEvent( string.Empty );
				}
			}
			// only raise the event if the value has changed
			//
			if ( oldEditorValue != this.EditorValue )
			{
				// The check above compares object references, so a boxed value such as an int that
				// equals the old value but is a separate box still counts as a change and raises
				// ValueChanged. The same value instance, or null replaced by null, does not.
				this.RaiseValueChangedEvent();

				// Since the text element may have its sub objects created lazily
				// and due to that some of them may even not initialize themselves
				// until it is first positioned, we must dirty/verify them.
				//
				if ( this.IsInEditMode && 
					 null != this.ElementBeingEdited && 
					 null != this.ElementBeingEdited.Parent )
				{
					this.ElementBeingEdited.Parent.DirtyChildElements(false);
					this.ElementBeingEdited.Parent.VerifyChildElements( true );
				}
			}
		}

		#endregion //Value

		#region CurrentEditText
		/// <summary>
		///  Returns the text in the editor as it is currently being edited.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				// Reading the edit text outside edit mode throws InvalidOperationException instead
				// of returning stale text.
				if ( ! this.IsInEditMode )
					throw new System.InvalidOperationException(SR.GetString("LE_InvalidOperationException_141"));

				return ((Control)this.TextBox).Text;
			}

		}
		#endregion //CurrentEditText

		#region SupportsAutoSizeEdit

		/// <summary>
		/// Returns true if the editor supports edit mode autosizing which requires that the editor is integrated with an EmbeddableTextBox instance. Overridden.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{
			get{ return true; }
		}
		#endregion //SupportsAutoSizeEdit

		#region TextBox
		/// <summary>
		/// Returns the EmbeddableTextBox used for editing. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The <see cref="EmbeddableTextBox"/> is created automatically by the editor the first time it is requested.
		/// </p>
		/// </remarks>
		public virtual EmbeddableTextBox TextBox
		{
			get
			{
				// The textbox is created lazily on first access. Once the editor is disposed, a
				// missing textbox is not recreated and this getter returns null.
				if ( null == this.textBox && !this.Disposed )
				{
					try
					{
						SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						sp.Assert();
						// The creation is kept in its own method and run under an UnmanagedCode
						// assert. If creating the permission-aware textbox throws, the catch below
						// falls back to a plain EmbeddableTextBox.
						this.CreateEmbeddableTextBoxWithUIPermissions();
					}
					catch
					{
						this.textBox = new EmbeddableTextBox( this );
					}

					((Control)this.textBox).Location = new Point( -10000, -10000 );
				}

				// A newly created textbox starts at (-10000, -10000), off screen, until
				// PositionControl places it at TextBoxRect.
				return this.textBox;
			}

		}

		private void CreateEmbeddableTextBoxWithUIPermissions()
		{
			this.textBox = new EmbeddableTextBoxWithUIPermissions(this);
		}
		#endregion /*TextBox*/

		#region EditorWithTextUIElement

		/// <summary>
		///  Returns the element being edited if its an instance of the
		///  EditorWithTextUIElement in the interanl editors (otherwise null).
		/// </summary>
		protected internal virtual EditorWithTextUIElement EditorWithTextUIElement
		{
			get
			{
				if ( this.ElementBeingEdited is EditorWithTextUIElement )
					return this.ElementBeingEdited as EditorWithTextUIElement;

				return null;
			}
		}
		#endregion //EditorWithTextUIElement

		#region AppliesFormatStringWhenInEditMode

		/// <summary>
		///  Set to true if the format string should be applied when in edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Indicates whether the format string should be applied when the internal display element is being edited.
		/// </p>
		/// </remarks>
		protected virtual bool AppliesFormatStringWhenInEditMode
		{
			get
			{ 
				return false; 
			}
		}
		#endregion //AppliesFormatStringWhenInEditMode

		#region AcceptsReturn

		/// <summary>
		/// Gets or sets whether the embeddable text box will accept carriage return characters.
		/// </summary>
		/// <remarks>
		/// See EmbeddableTextBox.AcceptsReturn for details.
		/// </remarks>
		public bool AcceptsReturn
		{
			get
			{
				return this.TextBox.AcceptsReturn;
			}
			set
			{
				this.TextBox.AcceptsReturn = value;
			}
		}
		#endregion //AcceptsReturn

		#region AcceptsTab

		/// <summary>
		/// Gets or sets whether the embeddable text box will accept tab characters.
		/// </summary>
		/// <remarks>
		/// See EmbeddableTextBox.AcceptsTab for details.
		/// </remarks>
		public bool AcceptsTab
		{
			get
			{
				return this.TextBox.AcceptsTab;
			}
			set
			{
				this.TextBox.AcceptsTab = value;
			}
		}
		#endregion //AcceptsTab

		#region ScrollBars

		/// <summary>
		/// Gets or sets whether and when the embeddable text box will display a scroll bar.
		/// </summary>
		/// <remarks>
		/// See EmbeddableTextBox.ScrollBars for details.
		/// </remarks>
		public ScrollBars ScrollBars
		{
			get
			{
				return this.TextBox.ScrollBars;
			}
			set
			{
				this.TextBox.ScrollBars = value;
			}
		}
		#endregion //ScrollBars

		#region BorderStyleTextBox

		/// <summary>
		/// Gets or sets the border style of the embeddable text box.
		/// </summary>
		[
		    EditorBrowsable( EditorBrowsableState.Never )
		]
		public System.Windows.Forms.BorderStyle BorderStyleTextBox
		{
			get
			{
				return this.TextBox.BorderStyle;
			}

			set
			{
                this.TextBox.SetBorderStyle(value);
			}
		}
		#endregion //BorderStyleTextBox

        #region ShowInkButton
        /// <summary>
        ///  Determines whether the Ink Button should be displayed when editing.
        /// </summary>
        [Category("Appearance")]
		[Description("Determines when to show the Ink Button on the Editor.")]
		[DefaultValue(ShowInkButton.Default)]
		public ShowInkButton ShowInkButton
		{
            get
            {
                return this.showInkButton;
            }
			set
			{
				// Values outside the ShowInkButton enumeration are rejected with
				// InvalidEnumArgumentException.
				if (Enum.IsDefined(typeof(ShowInkButton), value) == false)
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ShowInkButton));

				if (this.showInkButton != value)
                {
					this.showInkButton
						= value;
                }
			}
		}
        #endregion //ShowInkButton	

	
		#region ValidateMaxLength

		/// <summary>
		/// Gets or sets whether to let bypass or prevent too long strings being set in the editor that exceeds the MaxLength.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// <b>ValidateMaxLength</b> determines whether an attempt to set an editor's value to a string exceeding its max length will fail. By default <b>ValidateMaxLength</b> is false and it will be possible to set any value to the editor via plain text. Simply check editor's MaxLength and adhere that if you only want to allow edit strings of maxlength and shorter. If strict maxlength validation has been desired, set <b>ValidateMaxLength</b> to true.
		/// </p>
		/// </remarks>
		[
			EditorBrowsable( EditorBrowsableState.Never ),
		]
		public bool ValidateMaxLength
		{
			get
			{
				return this.validateMaxLength;
			}

			set
			{
				this.validateMaxLength = value;
			}
		}
		#endregion //ValidateMaxLength

		#endregion //Public Properties

		#region Public Methods

		#region OnKeyDown
        void IEmbeddableTextBoxListener.OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
        }
		#endregion //OnKeyDown
	
		#region OnKeyUp
		/// <summary>
		///  Called by text box when key up event is fired
		/// </summary>
		/// <param name="e"></param>
		public void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
		}
		#endregion //OnKeyUp

		#region TextBox Event Processing Methods

		#region OnTextChanged
		void IEmbeddableTextBoxListener.OnTextChanged()
		{
			// First, we need to get the text out of the textbox as the public
			// displaytext in the data filter, and then convert it to the
			// data value.
			//
			try
			{
				bool isValidConversion;

				string newText = (string)this.GetDataFilteredDestinationValue( ConversionDirection.DisplayToEditor, out isValidConversion, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext ); 

				// A failed display-to-editor conversion is treated as null text. The value list is
				// then asked to match null, and null is stored if it does not match.
				if (!isValidConversion)
					newText = null;
				
				if ( this.IsInEditMode )
				{
					IValueList vl = this.ElementBeingEdited.Owner.GetValueList( this.ElementBeingEdited.OwnerContext );

					if ( null != vl )
					{
						int selIndex = vl.SelectedItemIndex;

						object val = vl.GetValue( newText, ref selIndex);

						// A non-null result means the list mapped the text to an item's data
						// value, and that value is stored instead of the raw text.
						if ( null != val )
						{
							this.EditorValue = val;
							return;
						}
					}
				
					this.EditorValue = newText;
				}
			}
			finally
			{
				// Because this is in a finally block, ValueChanged fires once for every text
				// change. That includes the early return after a value-list match, the case where
				// the editor is not in edit mode, and a conversion that throws.
				RaiseValueChangedEvent();
			}
		}
		#endregion //OnTextChanged

        #region OnLeave
        void IEmbeddableTextBoxListener.OnLeave()
        {
        }
		#endregion //OnLeave

        #region OnKeyPress
        void IEmbeddableTextBoxListener.OnKeyPress( System.Windows.Forms.KeyPressEventArgs e )
        {
        }
		#endregion //OnKeyPress

		#region OnMouseWheel

        void IEmbeddableTextBoxListener.OnMouseWheel( System.Windows.Forms.MouseEventArgs e )
        {
        }

		#endregion //OnMouseWheel

		#region OnClick

        void IEmbeddableTextBoxListener.OnClick()
        {
        }

		#endregion //OnClick

		#region OnDoubleClick

        void IEmbeddableTextBoxListener.OnDoubleClick()
        {
        }
	    #endregion //OnDoubleClick

		#region OnMouseHover
    	
        void IEmbeddableTextBoxListener.OnMouseHover()
        {
        }
		#endregion //OnMouseHover
    	
		#region  OnMouseMove
    	
        void IEmbeddableTextBoxListener.OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
        }
		#endregion //OnMouseMove

		#region OnMouseDown

		/// <summary>
		///  Notifies the editor that a mouse down event occured in the element.
		/// </summary>
		/// <param name="e"></param>
        void IEmbeddableTextBoxListener.OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
        }
		#endregion //OnMouseDown

		#region OnMouseUp

		/// <summary>
		///  Notifies the editor that a mouse up event occured in the element.
		/// </summary>
		/// <param name="e"></param>
        void IEmbeddableTextBoxListener.OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
        }
		#endregion //OnMouseUp

		#endregion //TextBox Event Processing Methods

		#region CanEditType

		/// <summary>
		/// Returns a boolean indicating whether the specified type can be edited by the editor.
		/// </summary>
		/// <param name="type">Type to check (for example, typeof(int))</param>
		/// <returns>Returns a boolean indicating whether the specified type can be edited by the editor.</returns>
		/// <remarks>
		/// Returns true for all type as editor always sets to string
		/// </remarks>
		public override bool CanEditType(Type type)
		{
			return true;
		}
		#endregion //CanEditType

		#region CanRenderType
		/// <summary>
		///  Returns true if the specified type can be rendered without a formatter value
		///  using this editor.
		/// </summary>
		public override bool CanRenderType(Type type)
		{
            // With a data filter set, any type is accepted. Otherwise the type must be string or
            // have a TypeConverter that can convert to string.
            if ( null != this.DataFilter )
                return true;

			if( typeof( string ) == type )
				return true;
	
			return TypeDescriptor.GetConverter( type ).CanConvertTo( typeof( string ) );
		}
		#endregion //CanRenderType

		#region GetEmbeddableElementType

		/// <summary>
		/// Returns the type of embeddable element. Overriden.
		/// </summary>
		/// <returns></returns>
		public override Type GetEmbeddableElementType()
		{
			return typeof( EditorWithTextUIElement );
		}

		#endregion //GetEmbeddableElementType

		#region GetEmbeddableElement

		/// <summary>
		/// Returns an instance of the user interface element for the editor. Overriden.
		/// </summary>
		/// <param name="parentElement">The element under which the editor's embeddable element should be created.</param>
		/// <param name="owner">Editor owner.</param>
		/// <param name="ownerContext">Editor owner context.</param>
		/// <param name="reserveSpaceForEditElements">A boolean indicating whether to reserve space for any element button's embeddable element. If false, the editor's embeddable element will span non-tool area in the element.</param>
		/// <param name="drawOuterBorders">A boolean indicating to the editor whether to draw the outer borders according to the display style. If false, no edges will be drawn and all edges will be squared off.</param>
		/// <param name="includeEditElements">A boolean indicating whether any element button's embeddable element will be included.</param>
		/// <param name="isToolTip">A boolean indicating whether the embeddable element would just be used for tool-tip purpose.</param>
		/// <param name="previousElement">Embeddable element instance that can be reused.</param>
		public override EmbeddableUIElementBase GetEmbeddableElement( 
			UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip,
			EmbeddableUIElementBase previousElement )
		{
			// The previousElement may be of a type derived from EditorWithTextUIElement,
			// so it is only reused here when its type matches exactly.
			//
			EditorWithTextUIElement uiElement = null;
			if ( null != previousElement && 
				previousElement.GetType( ) == typeof( EditorWithTextUIElement ) )
				uiElement = previousElement as EditorWithTextUIElement;

			// The element currently being edited is always reused and only re-initialized,
			// whatever its exact type or parent, so the edit session keeps its element.
			if ( null != previousElement && this.ElementBeingEdited == previousElement )
			{
				previousElement.Initialize( owner,
					this,
					ownerContext,
					includeEditElements,
					reserveSpaceForEditElements,
					drawOuterBorders,
					isToolTip );

				return previousElement;
			}

			// Any other previous element is reused only if its type is exactly
			// EditorWithTextUIElement and it is still under the same parent. Otherwise a new
			// element is built.
			if ( null != uiElement && 
				uiElement.Parent == parentElement &&
				previousElement is EditorWithTextUIElement )
			{
				previousElement.Initialize( owner,
					this,
					ownerContext,
					includeEditElements,
					reserveSpaceForEditElements,
					drawOuterBorders,
					isToolTip );
				return previousElement;
			}

			return new EditorWithTextUIElement( parentElement,
				owner,
				this,
				ownerContext,
				includeEditElements,
				reserveSpaceForEditElements,
				drawOuterBorders,
				isToolTip );

		}
		#endregion //GetEmbeddableElement

		#region OnBeforeEnterEditMode
		/// <summary>
        /// Called before the editor has entered the edit mode.
        /// </summary>
        /// <param name="cancel">The boolean value to cancel the default action.</param>
        /// <remarks>
        /// This method is called every time the editor attempts to enter the edit mode.
        /// If this method returns true, the editor will be prevented from entering the
        /// edit mode.
        /// You can use this opportunity for further initialization. If you want to cancel
        /// entering edit mode you can do so by setting the cancel parameter to true.
        /// </remarks>
        protected override void OnBeforeEnterEditMode( ref bool cancel )
		{
            // The owner's editor context (for example a value-list selection index) is captured
            // before entering, so OnBeforeExitEditMode can restore it when the edit ends without
            // applying changes.
            if ( this.ElementBeingEdited != null && this.ElementBeingEdited.Owner != null )
                this.originalEditorContext = this.ElementBeingEdited.Owner.GetEditorContext( this.ElementBeingEdited.OwnerContext );

			base.OnBeforeEnterEditMode (ref cancel);

			if (cancel == false)
			{
				// The field check avoids creating a textbox just to clear it. Clearing without the
				// event keeps text from a previous element from raising ValueChanged.
				if ( null != this.textBox )
					this.TextBox.SetTextWithoutFiringValueChangedEvent( string.Empty );

				if (null != this.ElementBeingEdited)
				{
					this.EditorValue = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
				
					// TextBoxRect is reset to empty before the child elements are rebuilt, so a
					// rectangle left over from an earlier element is not reused. DisplayTextBox
					// and RepositionTextBox position the textbox at whatever TextBoxRect holds
					// after the verify.
					this.TextBoxRect = new Rectangle( 0, 0, 0, 0 );
					this.ElementBeingEdited.DirtyChildElements(true);
					this.ElementBeingEdited.VerifyChildElements( true );
                
					this.DisplayTextBox();

					this.RepositionTextBox();
			
					// The textbox is hidden only when a subclass opts out of displaying it and it
					// is visible but not focused. In every other case it is shown.
					if ( !this.DisplaysTextBoxWhenInEditMode(this.ElementBeingEdited) &&
						! ((Control)this.TextBox).Focused &&
						((Control)this.TextBox).Visible )
						((Control)this.TextBox).Hide();
					else
						((Control)this.TextBox).Show();
		
					if ( null == this.ElementBeingEdited )
					{
						((Control)this.TextBox).Hide();
						return;
					}

					this.TextBox.Initialize( this.ElementBeingEdited );
				}
			}
		}
		#endregion //OnBeforeEnterEditMode

		#region OnAfterEnterEditMode

		/// <summary>
		/// Called after the editor has entered the edit mode. Overriden.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
            // need to dirty the child elements after entering the edit mode
            //
			this.ElementBeingEdited.DirtyChildElements();
			this.ElementBeingEdited.VerifyChildElements( true );

			// When edit mode was entered by a mouse click, the textbox is bound to the element and
			// sent a simulated left button down, so the click also acts inside the textbox.
			// Failures are swallowed, and the flag is cleared either way so later entries are not
			// treated as clicks.
			if ( this.EnteringEditFromMouseClick )
			{
				try
				{
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					sp.Assert();

					this.TextBox.Initialize( this.EditorWithTextUIElement );

					SimulateMouseDown();
					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch
				{

				}

				this.EnteringEditFromMouseClick = false;
			}
			// call the base implementation
			//
			base.OnAfterEnterEditMode ();
			// The text-area appearance, including cursor and font, is resolved once here and
			// pushed to the textbox, instead of being resolved again per property.
			if ( this.ElementBeingEdited != null && this.TextBox != null )
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.BackColor
					| AppearancePropFlags.ForeColor
					| AppearancePropFlags.FontName
					| AppearancePropFlags.TextHAlign
					| AppearancePropFlags.TextVAlign
					| AppearancePropFlags.FontBold
					| AppearancePropFlags.FontItalic
					| AppearancePropFlags.FontUnderline
					| AppearancePropFlags.FontStrikeout
					| AppearancePropFlags.FontSize
					| AppearancePropFlags.Cursor;

                this.ElementBeingEdited.Owner.ResolveAppearance(this.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Text, this.ElementBeingEdited.IsHotTracking);

				// now set the appearance on the textbox to avoid multiple resolutions
				//
				this.TextBox.ApplyAppearance( appData );
			}
		}
		#endregion //OnAfterEnterEditMode

		#region OnBeforeExitEditMode
		/// <summary>
        /// Called before the editor has exited the edit mode.
        /// </summary>
        /// <param name="cancel">The boolean value to cancel the default action.</param>
        /// <param name="forceExit">If true, the editor was forced to leave the edit mode.</param>
		/// <param name="applyChanges">Passed as true if changes need to be applied.</param>
		/// <remarks>
        /// This method is called every time the editor attempts to leave the edit mode.
        /// If the editor was forced to leave the edit mode the forceExit parameter will be set
        /// to true. If this method returns true the editor will be prevented from existing
        /// the edit mode. Typically, the editor is forced to eixt edit mode when an ancestor
        /// UIElement is deactivated.
        /// You can use this opportunity to do some extra validation on the value stored
        /// in the TextBox and taking the proper action such as canceling the editor exit.
        /// </remarks>
        protected override void OnBeforeExitEditMode( ref bool cancel, bool forceExit, bool applyChanges )
        {
            try
            {
                // The base may cancel the exit. In that case nothing here is reset, but the
                // finally block still runs.
                base.OnBeforeExitEditMode( ref cancel, forceExit, applyChanges );

                if ( cancel )
                    return;

                //Reset the text box to an empty string before closing out
                //

                // AutoSizeEdit Changes
                // Turn off the auto edit flag
                if ( this.textBox != null )
                {
                    // The auto-size-edit flag is turned off before the text is cleared, so
                    // clearing the text does not drive an auto-size pass.
                    this.textBox.AutoSizeEditInfo.ProcessingAutoEdit = false;
                    this.TextBox.SetTextWithoutFiringValueChangedEvent( string.Empty );
                }

                if ( null != this.ElementBeingEdited )
                    this.ElementBeingEdited.DirtyChildElements( true );

                // The setting the editor value to null may cause the focus to be given to another
                // control. Thus set it before setting the editor value to null. Set Me.textBox.visible
                // to false only if the focus hasm't been given to another control.
                //
                if ( this.textBox != null )
                {
                    if ( this.ElementBeingEdited != null && null != this.ElementBeingEdited.Owner )
                    {
                        Control ownerControl = this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext );

                        if ( null != ownerControl &&
                            ! ownerControl.Disposing && ! ownerControl.IsDisposed )
                        {
                            Form parentForm = UltraControlBase.GetParentForm( ownerControl );

                            if ( null != parentForm )
                            {
                                // btw, The ActiveControl could be the grid or really anything depending 
                                // on how the focus was moved after editing the cell in the grid (if the 
                                // cell is being edited in other control like grid).
                                //
                                Control parentActiveControl = parentForm.ActiveControl;
                                // Focus is handed back to the owner control only when this textbox
                                // is the active control of the active form. That way focus that
                                // has already moved elsewhere is not pulled back.
                                if ( Form.ActiveForm == parentForm && parentActiveControl == this.TextBox )
                                    ownerControl.Focus( );
                            }
                        }
                    }


                    // A focused textbox is collapsed to zero bounds rather than hidden, so the
                    // focus is not moved by hiding it.
                    if ( ! ((Control)this.TextBox).Focused )
                        // Hide the textbox
                        ((Control)this.TextBox).Hide();
                    else
                        ((Control)this.TextBox).SetBounds( 0, 0, 0, 0 );

                    // Uninitialize the embeddable text box so in effect the embeddable text box
                    // can be used by other editors.
                    this.TextBox.UnInitialize( );

                    // EditorValue is reset only when a textbox exists. If none was ever created,
                    // the last value is left in place.
                    this.EditorValue = null;
                }
			}
            finally
            {
                // This runs even when the base cancelled or an exception escaped. The editor
                // context captured on entry is put back only when changes are being discarded and
                // the exit actually happens, which means it was forced or was not cancelled.
                if ( null != this.ElementBeingEdited 
                    && null != this.ElementBeingEdited.Owner 
                    && !applyChanges
                    && (forceExit || !cancel ) )
                    this.ElementBeingEdited.Owner.SetEditorContext(this.ElementBeingEdited.OwnerContext, this.originalEditorContext);

            }
		}
		#endregion //OnBeforeExitEditMode

		#region GetSize

		/// <summary>
		/// Returns the maximum required and full size of a character element in pixels. Overriden.
		/// </summary>
		/// <param name="owner">Owner of the editor.</param>
		/// <param name="ownerContext">Editor owner cotnext.</param>
		/// <param name="valueOnly">True if only the value (the field excluding borders and button extents) should be included in the size.</param>
		/// <param name="full">True if full size should be includedi.e. including borders and button extents.</param>
		/// <param name="includeBorders">True if the borders should be included.</param>
		/// <param name="maxTextWidth">Width to consider for wrapping the text.</param>
		/// <returns></returns>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, 
			object ownerContext, 
			bool valueOnly, 
			bool full, 
			bool includeBorders ,
			int maxTextWidth)
		{
			// The public size includes multiline text and owner padding. InternalGetSize lets
			// internal callers turn either off.
			return this.InternalGetSize( owner, ownerContext, valueOnly, full, includeBorders, maxTextWidth, true, true );
		}

		internal Size InternalGetSize( EmbeddableEditorOwnerBase owner, 
			object ownerContext, 
			bool valueOnly, 
			bool full, 
			bool includeBorders,
			int maxTextWidth,
			bool allowMultiline,
			bool includeOwnerPadding
			)
		{
			if ( owner == null )
				return Size.Empty;

			// Worked example with full false, valueOnly true, no image, owner padding (1, 1) and
			// the Office2000 style: width is 100 + 2 + 4 + 2 = 108 and height is 2 + 4 = 6. The
			// text is then measured with maxTextWidth - 108 available, and its size is added.
			Size size = new Size( 0, 0);
			if (!full)
			{
				// if this is not for the full size then start from the ideal width
				//
				size.Width = idealWidth;
			}

            // compute the extent of the imagery
            //
			AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.Image;

			owner.ResolveAppearance( ownerContext, ref appData, ref requestedProps, 
				EmbeddableEditorArea.Text );

            // allow for total extent of image in calculations
            //
            if ( appData.Image != null && appData.ImageHAlign != HAlign.Center )
            {
                Image img = appData.GetImage(owner.GetImageList(ownerContext));

                // size.Height is still 0 at this point, so the Max always yields the image width.
                if (img != null)
                    size.Width += Math.Max( img.Width, size.Height );
            }

			// Include owner-based padding in our size calculations
			//
			if ( includeOwnerPadding )
			{
				Size paddingSize = Size.Empty;

				owner.GetPadding( ownerContext, out paddingSize );
				// Padding is applied on both sides. A padding of (3, 1) adds 6 to the width and 2
				// to the height.
				size.Width  += paddingSize.Width  * 2;
				size.Height += paddingSize.Height * 2;

			}

			if ( includeBorders )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			size.Width += 2;

			// don't include the ink button and the button extents
			// when computing for the value (i.e. text) size.
			if ( ! valueOnly )
			{
				IInkProvider inkProvider = this.GetInkProvider( owner, ownerContext );

				if ( this.ResolveShowInkButton( inkProvider, owner, ownerContext ) )
				{
					// The ink button is sized from a reference box one row of 2 pixels taller than
					// the current height and at least as wide as it is tall. A further 2 pixels
					// are added as a gap after the button.
					Size inkButtonSize = inkProvider.GetInkEditorPopupButtonSize( new Size( Math.Max( size.Width, size.Height + 2 ), size.Height + 2 ) );
					size.Width += inkButtonSize.Width + 2;
				}

				size.Width += this.CalculateButtonExtent( owner, ownerContext );
			}

			// Only the width left after borders, padding, images and buttons is offered for
			// wrapping the text.
			Size textSize = this.GetTextSizeOfValue( owner, ownerContext, allowMultiline, maxTextWidth - size.Width );
			size.Width += textSize.Width;
			size.Height += textSize.Height;

			return size;
		}

		#endregion //GetSize

		#region AdjustSizeForOwnerBorders

		/// <summary>
		/// Adjusts the size to account for owner borders.
		/// </summary>
		/// <param name="owner">Owner of the editor.</param>
		/// <param name="ownerContext">Editor owner cotnext.</param>
		/// <param name="size">Size reference that will be adjusted to take into account the owner borders.</param>
		protected void AdjustSizeForOwnerBorders(  EmbeddableEditorOwnerBase owner,
			object ownerContext,
			ref Size size )
		{
			EmbeddableElementDisplayStyle displayStyle = owner.GetDisplayStyle( ownerContext );
			
			// Office2000 borders take 2 pixels per side, so 4 in each direction. OfficeXP and
			// Office2003 take 1 pixel per side.
			if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
			{
				// Include office 2000 borders in our calculation 
				//
				size.Height += 4;
			    size.Width  += 4;
			}
			else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP || 
				displayStyle == EmbeddableElementDisplayStyle.Office2003)
			{
				// Include office XP borders in our calculation 
				//
				size.Height += 2;
				size.Width  += 2;
			}
			else
			{
				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
				
				// Include regular borders.
				//
				owner.GetBorderStyle(ownerContext, out borderStyle);

				// Other display styles use the owner's own border style and take the widths of all
				// four sides from it.
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( borderStyle, System.Windows.Forms.Border3DSide.All );				
					
				size.Width += borderWidths.Left + borderWidths.Right;
				size.Height += borderWidths.Top + borderWidths.Bottom;
			}
		}
		#endregion //AdjustSizeForOwnerBorders
	
        #region IsInputKey
        /// <summary>
        /// Indicates if the specified key should be treated as an input key for the editor. Overridden.
        /// </summary>
        /// <param name="keyData">Key value to test.</param>
        /// <returns>True if the key should be considered an input key to the editor.</returns>
        public override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            if (!this.IsInEditMode)
                return false;

            // Outside edit mode no key is treated as input, and the textbox is not consulted.
            return this.TextBox.InternalIsInputKey(keyData);
        }
        #endregion //IsInputKey

        #region InitializeFrom

        /// <summary>
        /// Initializes the editor from the properties of another.
        /// </summary>
        /// <param name="source">Editor from which to copy proeprties.</param>
        protected override void InitializeFrom(
            EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            EditorWithText sourceEditor = source as EditorWithText;

            if (sourceEditor != null)
            {
                // Only the ink button setting is copied here. Other settings come from the base
                // InitializeFrom.
                this.showInkButton = sourceEditor.showInkButton;
            }
        }

        #endregion //InitializeFrom

        #region Clone
        /// <summary>
        /// Clones the editor.
        /// </summary>
        /// <returns>Property settings of this object are carried over to the new object.</returns>
        public EditorWithText Clone()
        {
            // The copy is created without a default owner.
            EditorWithText newWithText = new EditorWithText();

            newWithText.InitializeFrom(this);

            return newWithText;
        }
        #endregion // Clone

        #region DisplaysTextBoxWhenInEditMode

        /// <summary>
        ///  A protected virtual function that can be overriden to prevent the EmbeddableTextBox from being Shown by default.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
		/// <remarks>
		/// <p class="body">
		/// <b>DisplaysTextBoxWhenInEditMode </b>determines whether the editor will display the EmbeddableTextBox that was created by the editor by default.
		/// </p> 		
		/// </remarks>
        protected internal virtual bool DisplaysTextBoxWhenInEditMode( EmbeddableUIElementBase element )
        {
            return true;
        }
        #endregion //DisplaysTextBoxWhenInEditMode

		#region DataValueToText
		/// <summary>
		/// Converts a data value to a text value based on the autoformat string associated with the element's owner.
		/// </summary>
		/// <param name="valueToConvert">The data value to be converted to a text value.</param>
		/// <param name="owner">Owning container of embeddable element.</param>
		/// <param name="ownerContext">Context cookie passed to owning container to get information specific to the rendering for the element it owns.</param>
		/// <returns>A text string.</returns>
		/// <remarks>Calls the EmbeddableEditorBase.DataValueToText and if 'dataValue' is not
		/// null and there is a value list associated with the element this method will
		/// check the value list for a text string that matches the value of 'dataValue'.
		/// If found it will return the text string associated with the valueList item.
		/// If 'dataValue' is null or there is no value list or no item match is found
		/// null will be returned.</remarks>
		public override string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return this.InternalDataValueToText( valueToConvert, owner, ownerContext, false );
		}

		internal string InternalDataValueToText( object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString )
		{
			// Value-list display text takes precedence. The base conversion, with or without the
			// format string, is used only when the list has no match.
			string text = EditorWithCombo.GetValueListItemDisplayTextFromDataValue( valueToConvert, owner, ownerContext, IsInEditMode );

			if ( null != text )
				return text;

			return base.DataValueToText (valueToConvert, owner, ownerContext, applyFormatString);
		}
		#endregion //DataValueToText
	
		#region GetValueList
        /// <summary>
        /// Returns the value list associated with the current owner.
        /// </summary>
        protected internal virtual IValueList GetValueList(EmbeddableUIElementBase element)
        {
            // A null element yields no value list.
            if (element == null)
                return null;

            return element.Owner.GetValueList(element.OwnerContext);
        }
		#endregion //GetValueList

		#region EnterEditMode

		/// <summary>
		///  Calls the overriden EnterEditMode and also enables us to set the value for TakeFocusWhenEnteringEditMode
		/// </summary>
		public bool EnterEditMode( EmbeddableUIElementBase embeddableElement, bool takeFocus )
		{
			// The flag is not reset afterwards, so it affects every later DisplayTextBox call
			// until this overload is called again.
			this.takeFocusWhenEnteringEditMode = takeFocus;
			return this.EnterEditMode( embeddableElement );
		}
	
		#endregion //EnterEditMode

        #region ResolveShowInkButton
        /// <summary>
        /// Returns whether or not the specified InkProvider will show its button.
        /// </summary>
        /// <param name="inkProvider">The <see cref="IInkProvider"/> associated with this editor.</param>
        /// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> instance associated with this editor.</param>
        /// <param name="ownerContext">The object that describes the <see cref="EmbeddableEditorOwnerBase"/> instance and context for this editor.</param>
        /// <returns>True if the specified InkProvider will show the button or false if it will not.</returns>
        public override bool ResolveShowInkButton(IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return UltraWinEditors.Utilities.ResolveShowInkButton(this.showInkButton, inkProvider, owner, ownerContext);
        }
		#endregion //ResolveShowInkButton

		#endregion //Public Methods

		#region Base Class Overrides

		#region OnDispose

		/// <summary>
		/// Called when this editor has been disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// The textbox is detached from its parent before it is disposed. A textbox that is
			// already disposing is left alone.
			if ( null != this.textBox && false == this.textBox.Disposing )
			{
				this.textBox.Parent = null;
				this.textBox.Dispose();
			}

			base.OnDispose();
		}
		#endregion // OnDispose

		#region GetElementText

		/// <summary>
		/// Virtual function that returns the text of the element passed in.
		/// </summary>
		/// <param name="element">Element whose text should be returned.</param>
		/// <param name="ignorePasswordChar">Specifies whether the password char should be ignored. Typically, this is specified when returning the display text.</param>
		/// <returns>Element's text.</returns>
		protected internal virtual string GetElementText( EmbeddableUIElementBase element, bool ignorePasswordChar )
		{
			EditorWithText editor = element.Editor as EditorWithText;

			if ( null == editor )
				return string.Empty;

			object editorVal = null;

			// The element being edited reports the live EditorValue. Any other element re-reads
			// its value from the owner and records it together with the owner's format string and
			// provider.
			if ( null != element && element == this.ElementBeingEdited )
			{
				editorVal = this.EditorValue;
			}
			else
			{
				editorVal = element.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext );

				if ( element is EditorWithTextUIElement )
				{
					// Store the value along with the owner's format information on the element.
					// 
					IFormatProvider formatProvider = null;
					string formatString = null;
					element.Owner.GetFormatInfo( element.OwnerContext, out formatString, out formatProvider );
					((EditorWithTextUIElement)element).InternalSetLastValue( editorVal, 
						formatString, formatProvider ); 
				}
			}
			
			bool isValidConversion = false;
			object data = null;

			if ( this.DataFilter != null )
			{
				data = GetDataFilteredDestinationValue(	editorVal, ConversionDirection.EditorToDisplay, out isValidConversion, element.Owner, element.OwnerContext );
			}

			// When the filter cache flag at index 1 is True, the filtered display text is returned
			// as is, and value-list lookup, null text, formatting and casing are all skipped.
			if ( this.DataFilter != null && this.dfCache.CanHandle[ 1 ] == DefaultableBoolean.True )
			{
				if ( isValidConversion )
				{
					return (string) data;
				}
				else
				{
					// When the filtered conversion fails, the edited element shows what is
					// currently typed, and other elements show an empty string.
					bool elementIsEdited = element != null && element == this.ElementBeingEdited;

					if ( elementIsEdited )
					{
						return this.CurrentEditText;
					}
					else
						return string.Empty;
				}
			}

			string nullText = string.Empty;
			element.Owner.GetNullText( element.OwnerContext,out nullText );
			
			string valText = null;
			IValueList vl = element.Owner.GetValueList(element.OwnerContext);

            if ( vl != null )
            {
                // The starting index for the list lookup is the list's live selection for the
                // edited element. For other elements it is the owner's stored editor context when
                // that is an int, otherwise -1.
                int selIndex = -1;

				if ( IsInEditMode &&
					element == this.ElementBeingEdited )
					selIndex = vl.SelectedItemIndex;
				else
				{
					object editorCxt = element.Owner.GetEditorContext( element.OwnerContext );

					if ( editorCxt is int )
						selIndex = (int) editorCxt;
				}

				valText = vl.GetText( editorVal, ref selIndex );

				// if index was found save off the selected item to the editorcontext
				//
				if ( selIndex > -1 )
					element.Owner.SetEditorContext(element.OwnerContext, selIndex);

                if ( null != valText )
                {
					// ApplyPasswordChar returns false on every path, so casing is applied after
					// the password characters have replaced the text.
					if ( ! ApplyPasswordChar(element, ref valText) )
						ApplyCharacterCasing(element, ref valText);

                    return valText;
                }

			}

			if ( null == editorVal || editorVal is DBNull )
			{
				return nullText;
			}
			
			string text = string.Empty;

			bool isBeingEdited = 
				element.Editor.IsInEditMode && 
				element == element.Editor.ElementBeingEdited;

			// The format string is applied to text that is only displayed, and to edited text only
			// when a subclass returns true from AppliesFormatStringWhenInEditMode.
			bool applyFormatString = ! isBeingEdited || this.AppliesFormatStringWhenInEditMode;

			text = this.InternalDataValueToText( editorVal, element.Owner, element.OwnerContext, applyFormatString );

			if ( null == text )
				return nullText;

			// When we're creating the buffer we can ignore these things. 
			if ( ! ignorePasswordChar )
			{
				if ( ! ApplyPasswordChar(element, ref text) )
					ApplyCharacterCasing(element, ref text);
			}
			else 
				ApplyCharacterCasing(element, ref text);

			return text;
			
		}


		#endregion //GetElementText

		#region TextBoxRect

		internal Rectangle TextBoxRect
		{
			get 
			{ 
				return this.textboxRect; 
			}
			set 
			{ 
				this.textboxRect = value; 
			}
		}
		#endregion //TextBoxRect

		#region SimulateMouseDown
		private void SimulateMouseDown()
		{
			// As with CancelMode, the fallback textbox receives no simulated click.
			EmbeddableTextBoxWithUIPermissions etb
				= this.TextBox as EmbeddableTextBoxWithUIPermissions;
			
			if (etb != null)
				etb.SimulateLButtonDown();
		}
		#endregion //SimulateMouseDown
		
		#region DisplayTextBox

		/// <summary>
		/// Positions the TextBox (position it) if we're in edit mode.  No Publicly visible
		/// </summary>
		protected internal virtual void DisplayTextBox()
		{
			if ( !this.IsInEditMode )
				return;

			this.TextBox.Initialize( this.ElementBeingEdited );

			// Position the textbox
			//
			this.TextBox.PositionControl( this.TextBoxRect );
        				
			// Show the textbox
			//
			((Control)this.TextBox).Show();
		        
			// Focus is taken only after the textbox has been bound, positioned and shown.
			if ( this.takeFocusWhenEnteringEditMode )
				this.TextBox.SetFocusWithValidation();
		}
	
		#endregion //DisplayTextBox

		#region RepositionTextBox

		/// <summary>
		/// Positions the TextBox (position it) if we're in edit mode.  No Publicly visible
		/// </summary>
		protected internal virtual void RepositionTextBox()
		{
			// Unlike DisplayTextBox, this only moves the textbox. It does not re-bind, show or
			// focus it.
			if (this.IsInEditMode)
				this.TextBox.PositionControl(this.TextBoxRect);
		}
		#endregion //RepositionTextBox

		#region ShouldSelectAllTextOnFocus

		/// <summary>
		/// Returns true if all the text should be selected when the editor gets the focus. Always returns false here. Sub-classes can override this to provide their behavior.
		/// </summary>
		internal protected virtual bool ShouldSelectAllTextOnFocus
		{
			get { return false; }
		}
	
		#endregion //ShouldSelectAllTextOnFocus

		#region OnEmbeddableTextBoxDisposed

		/// <summary>
		///  Called when the embeddable Text box has been disposed of.
		/// </summary>
		protected internal virtual void OnEmbeddableTextBoxDisposed()
		{
			// Clearing the reference lets the TextBox getter create a new textbox later, unless
			// this editor itself is disposed.
			if ( !this.Disposed )
			{
				this.textBox = null;
			}
		}
		#endregion //OnEmbeddableTextBoxDisposed

		#region GetDisplayValue

		/// <summary>
		/// Protected virtual method that retrieves the current value as it is being displayed in the editor.
		/// </summary>
		/// <returns>Current value in what is being displayed in the editor.</returns>
		protected override string GetDisplayValue()
		{
			return ((Control)this.TextBox).Text; // we always edit strings...
		}
		
		#endregion //GetDisplayValue

		#region GetEditorValue

		/// <summary>
		/// Virtual method that returns the guaranteed value of the editor. Overriden.
		/// </summary>
		/// <returns>Editor's value.</returns>
		/// <remarks>
		/// GetEditorValue will return the true value of the editor's value without any modifications. This can be used in overriden methods such as OnClosingUp and OnDroppingDown where the editor's value needs to be used in making the decision about what to do.
		/// </remarks>
		protected override object GetEditorValue()
		{
			return this.EditorValue;
		}
		#endregion //GetEditorValue

		#region IsDestinationValueValid

		/// <summary>
		/// Determines whether a value is valid on the destination side in an owner to editor or editor to owner conversion. Overriden.
		/// </summary>
		/// <param name="direction">Direction of the conversion.</param>
		/// <param name="destinationVal">Value to check.</param>
		/// <param name="owner">Editor owner.</param>
		/// <param name="ownerContext">Editor owner context.</param>
		/// <param name="message">Message to display if the value is not valid. [out]</param>
		/// <returns>True if destination value is valid, otherwise false.</returns>
		protected override bool IsDestinationValueValid( ConversionDirection direction,
			object destinationVal,
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			out string message )
		{
			message = string.Empty;

			if ( direction == ConversionDirection.EditorToOwner )
			{
				// Null or DBNull is valid only if the owner reports the field as nullable.
				if ( null == destinationVal || destinationVal == DBNull.Value )
				{
					return owner.IsNullable( ownerContext );
				}

				if ( this.CanEditType( owner.GetDataType( ownerContext ) ) == false )
					return false;

				// For string data, if the length of the destinationVal exceeds the
				// owner's maxlength then do not allow that.
				//
				if ( owner.GetDataType( ownerContext ) == typeof( string ) && 
					destinationVal != null && destinationVal.GetType( ) == typeof( string ) ) 
				{
					string destStr = (string)destinationVal;
					int maxlength;
					// Length is enforced only when ValidateMaxLength is true and the owner reports
					// a positive max length. For example, a max length of 5 rejects "abcdef", and
					// a max length of 0 means no limit.
					if ( owner.GetMaxLength( ownerContext, out maxlength ) && 
						this.ValidateMaxLength &&
						maxlength > 0 && destStr.Length > maxlength )
						return false;
				}

				object minVal = owner.GetMinValue( ownerContext );
				object maxVal = owner.GetMaxValue( ownerContext );

				// Min and max are checked only when the value has exactly the same runtime type as
				// the bound. An int bound does not check a long value, and a CompareTo that throws
				// lets the value pass.
				if ( null != minVal && null != destinationVal && destinationVal.GetType( ) == minVal.GetType( ) &&
					minVal is IComparable )
				{
					try
					{
						if ( ((IComparable)minVal).CompareTo( destinationVal ) > 0 )
							return false;
					}
					catch ( Exception )
					{
					}
				}

				if ( null != maxVal && null != destinationVal && destinationVal.GetType( ) == maxVal.GetType( ) &&
					maxVal is IComparable )
				{
					try
					{
						if ( ((IComparable)maxVal).CompareTo( destinationVal ) < 0 )
							return false;
					}
					catch ( Exception )
					{
					}
				}

				return true;
			}
			else
				return base.IsDestinationValueValid( direction,
					destinationVal,
					owner,
					ownerContext,
					out message );
		}
		#endregion //IsDestinationValueValid
		
		#region GetAutoConvertedDestinationValue

		/// <summary>
		/// Returns auto-converted value based on the specified parameters. Overridden.
		/// </summary>
		/// <param name="direction">Conversion direction.</param>
		/// <param name="sourceVal">Value to convert.</param>
		/// <param name="destinationType">Destination data type to use.</param>
		/// <param name="isValidConversion">Indicates whether the conversion is valid. [out]</param>
		/// <param name="owner">Editor owner.</param>
		/// <param name="ownerContext">Editor owner context.</param>
		/// <returns>Intermediate value without taking into account data type other than auto-converting the value if possible.</returns>
		protected override object GetAutoConvertedDestinationValue( 
			ConversionDirection direction,
			object sourceVal,
			Type destinationType,
			out bool isValidConversion,
			EmbeddableEditorOwnerBase owner, 
			object ownerContext )
		{
			if ( direction == ConversionDirection.EditorToOwner )
			{
				object val = sourceVal;

				isValidConversion = true;

				if ( null != val )
				{
					val = this.ValueToDataValue( val, owner, ownerContext );
					// A value that cannot be converted to the owner's data type is valid only if
					// the owner is nullable.
					if ( null == val )
						isValidConversion = owner.IsNullable( ownerContext );
				}

				// If there is no value, an element is being edited and it is not entering
				// edit mode, use the current edit text unless the owner requires the value
				// to be selected from the list.
				//
				EmbeddableUIElementBase currentEditElem = this.ElementBeingEdited;
				// If there is still no value, the raw edit text is used while editing, except
				// during entry into edit mode and when the owner requires picking from the list.
				// isValidConversion keeps the value computed above.
				if ( null == val && null != currentEditElem && ! this.IsEnteringEditMode 
					&& ! currentEditElem.Owner.MustSelectFromList(currentEditElem.OwnerContext) )
				{
					val = this.CurrentEditText;
				}

				return val;
			}
			else
				return base.GetAutoConvertedDestinationValue( direction, 
					sourceVal, 
					destinationType, 
					out isValidConversion, 
					owner, ownerContext );
		}
		#endregion //GetAutoConvertedDestinationValue

		#endregion //Base Class Overrides

		#region Private/Internal Methods
		#region ApplyPasswordChar

		internal static bool ApplyPasswordChar( EmbeddableUIElementBase element, ref string text )
		{
			if (  null == element )
				return false;

            bool isMultiLine = element.Owner.IsMultiLine( element.OwnerContext );
            
            if ( isMultiLine )
            {
                return false;
            }
			
			char passwordChar;

			if ( element.Owner.GetPasswordChar( element.OwnerContext, out passwordChar ) )
			{
				if ( passwordChar != '\0' )
				{
					string newText = string.Empty;

					// Each character becomes one password character, so "abc" with '*' becomes
					// "***". Multiline owners and a '\0' password character leave the text
					// unchanged.
					for ( int i = 0; i < text.Length; i++ )
						newText += passwordChar;
				
					text = newText;
				}
				else
				{
					return false;
				}
			}

			return false;
		}
		#endregion //ApplyPasswordChar

        #region ApplyCharacterCasing

        internal static bool ApplyCharacterCasing( EmbeddableUIElementBase element, ref string text )
        {
            if ( null == element )
                return false;
            
            CharacterCasing cc = element.Owner.GetCharacterCasing( element.OwnerContext );

            if (  cc == CharacterCasing.Normal  )
                return false;
            
            // Casing uses the current culture. Any casing other than Normal makes the method
            // return true.
            if ( cc == CharacterCasing.Lower )
                text = text.ToLower( System.Globalization.CultureInfo.CurrentCulture );
            else if ( cc == CharacterCasing.Upper )
                 text = text.ToUpper( System.Globalization.CultureInfo.CurrentCulture );

            return true;
        }
		#endregion //ApplyCharacterCasing

		#region GetImageWidth

		internal static int GetImageWidth( 
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			ref AppearanceData appData,
			int constrainingWidth )
		{
			if ( owner == null )
				return 0;
			
			int imageWidth = 0;

			// compute the extent of the imagery
			// allow for max extent of image rather than a max value
			//
			Image image = null;
			IValueList vl = owner.GetValueList( ownerContext );

			// get max of all image sizes in the valuelist if this is a valuelist
			// with images
			//
			if ( null != vl && vl.ShouldDisplayImage )
			{
				ValueList valueList = vl as ValueList;

				if ( null != valueList && valueList.ItemHasImages )
				{
					// Only the first ItemCount minus the MRU count items are measured. If the MRU
					// list is as large as the item count, the loop does not run.
					int count = vl.ItemCount;

					// We should ignore any MRU items because these may have images of arbitrary sizes.
					//
					if ( valueList.MRUListProvider != null && valueList.MRUListProvider.MRUList != null )
						count -= valueList.MRUListProvider.MRUList.Count;

					for ( int i = 0; i < count; i++ )
					{
                        AppearanceData tempAppData = new AppearanceData( );
                        AppearancePropFlags tempFlags = AppearancePropFlags.Image;

						vl.ResolveItemAppearance( i, ref tempAppData, ref tempFlags );

                        // Use the cached one.
                        //
						image = tempAppData.GetImage( owner.GetImageList( ownerContext ) );

						if ( null != image )
						{
							imageWidth = Math.Max( imageWidth, image.Width );

							// take constraining width into account
							//
							if ( imageWidth > constrainingWidth )
							{
								imageWidth = constrainingWidth;
								break;
							}
						}
					}
				}
			}

			// With no list image and no left- or right-aligned appearance image, the result is 0,
			// without the extra pixel added at the end.
			if ( imageWidth == 0 )
			{
				if ( null == appData.Image || appData.ImageHAlign == HAlign.Center )
					return 0;
			}

			System.Drawing.Size sizeOfImages = System.Drawing.Size.Empty;
			owner.GetSizeOfImages( ownerContext, out sizeOfImages );

			imageWidth = Math.Max( imageWidth, sizeOfImages.Width );

            image = appData.GetImage(owner.GetImageList(ownerContext));

            if ( null != image && appData.ImageHAlign != HAlign.Center )
                imageWidth = Math.Max( imageWidth, image.Width );

            imageWidth = Math.Min( imageWidth, constrainingWidth );

			// The width is clamped to constrainingWidth and then one pixel is added, so the result
			// can exceed the limit by one. For example, a width of 18 with a limit of 18 returns
			// 19.
			return ++imageWidth;
		}
		#endregion //GetImageWidth

        #region ApplyDefaultAppearance

        // This method is similar to the base ValueList.ApplyDefaultAppearance except that it overrides 
        // the BackColorDisabled and ForeColorDisabled properties AND does not have the HasControl parameter.
        // Before this fix, the base method was called and the Backcolor was set to Control rather than Window.
        //
        internal void ApplyDefaultAppearance(  ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
            // Each default is applied only when the property is requested and not already set. Its
            // request bit is then cleared so that later resolution steps do not overwrite it.
            if ( (requestedProps & AppearancePropFlags.BackColor)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
            {
                appData.BackColor = SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ( (requestedProps & AppearancePropFlags.ForeColor)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
            {
                appData.ForeColor = SystemColors.WindowText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ( (requestedProps & AppearancePropFlags.BackColorDisabled)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
            {
                appData.BackColorDisabled = SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }

            if ( (requestedProps & AppearancePropFlags.ForeColorDisabled)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
            {
                appData.ForeColorDisabled = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }

            if ( (requestedProps & AppearancePropFlags.BorderColor)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
            {
                appData.BorderColor = SystemColors.WindowText;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if ( (requestedProps & AppearancePropFlags.TextHAlign)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
            {
                appData.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if ( (requestedProps & AppearancePropFlags.TextVAlign)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
            {
                appData.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            if ( (requestedProps & AppearancePropFlags.ImageHAlign)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
            {
                appData.ImageHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if ( (requestedProps & AppearancePropFlags.ImageVAlign)!= 0 && !appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
            {
                appData.ImageVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }
        }
        #endregion //ApplyDefaultAppearance

		#region Clone
		/// <summary>
		/// Creates a new instance of the <see cref="EditorWithText"/>
		/// </summary>
		/// <param name="defaultOwner">The default owner for the new instance.</param>
		/// <returns>An new instance of a <see cref="EditorWithText"/>.</returns>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			// Unlike the parameterless Clone, the copy keeps the supplied default owner.
			EditorWithText newWithText = new EditorWithText( defaultOwner );

			newWithText.InitializeFrom( this );
			
			return newWithText;
		}
		#endregion //Clone

		#endregion //Private/INternal Methods
		
		#region Static Methods

		#region CalculateBorderStyle

		/// <summary>
		/// Returns an UIElementBorderStyle enumeration indicating the style of border to use when drawing the element. Returns None if no border should be drawn.
		/// </summary>
		/// <param name="element">Element whose borders are to be calculated.</param>
		/// <returns>A UIElementBorderStyle indicating if any border needs to be drawn and the style.</returns>
		public static UIElementBorderStyle CalculateBorderStyle( EmbeddableUIElementBase element)
		{
			if ( element == null )
				throw new System.ArgumentNullException( );
			
			// Borders are drawn only for the element that GetAncestor returns for the editor's own
			// element type. Any other element in the tree gets None.
			if ( element != element.GetAncestor( element.Editor.GetEmbeddableElementType( ) ) )
				return UIElementBorderStyle.None;

			EmbeddableElementDisplayStyle displayStyle = element.Owner.GetDisplayStyle(element.OwnerContext);
			DefaultableBoolean drawAsActive = element.Owner.DrawAsActive(element.OwnerContext);

			// DrawAsActive True forces the active border for the Office styles, but with the
			// Standard style it falls through to the logic below. False always means no border.
			if ( drawAsActive == DefaultableBoolean.True )
			{
				if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
					return UIElementBorderStyle.Inset;
				else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP || displayStyle == EmbeddableElementDisplayStyle.Office2003)
					return UIElementBorderStyle.Solid;
			}
			else if ( drawAsActive == DefaultableBoolean.False )
			{
				return UIElementBorderStyle.None;
			}

			if ( displayStyle == EmbeddableElementDisplayStyle.Standard && false == element.DrawOuterBorders )
			{
				return UIElementBorderStyle.None;
			}

			bool hotTracking = element.Owner.IsHotTrackingEnabled(element.OwnerContext);

			if ( displayStyle == EmbeddableElementDisplayStyle.Standard )
			{
				// The way the elements resolve their appdata usually causes the DrawOuterBorders
				// UIElement member to be ignored unless its appdata itself has the BorderStyle property set.
				// As a result we will figure out if any borders should be drawn us the code here.
				// 
				if ( false == element.DrawOuterBorders )
					return UIElementBorderStyle.None;
		
				UIElementBorderStyle tempBorderStyle;
				
				if ( element.Owner.GetBorderStyle(element.OwnerContext, out tempBorderStyle) )
					return tempBorderStyle;

				return UIElementBorderStyle.None;
			}
			else if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
			{
				// Office styles show their border only while the mouse is over the element with
				// hot tracking enabled, or while the element is in edit mode.
				if ( ( element.IsMouseOverElement  && hotTracking != false )  ||
					element.IsInEditMode )
					return UIElementBorderStyle.Inset;

				return UIElementBorderStyle.None;	
			}
			else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP 
				|| displayStyle == EmbeddableElementDisplayStyle.Office2003)
			{
				if ( ( element.IsMouseOverElement   && hotTracking != false )  ||
					element.IsInEditMode )
						return UIElementBorderStyle.Solid;
            
				return UIElementBorderStyle.None;	
			}

			return UIElementBorderStyle.None;
		}
		#endregion //CalculateBorderStyle
	
		// Added a static method to make the specified color values opaque in the appearance object.
		//
		#region MakeAlpahsOpaque

		// This could be moved to the appearance class.
		//
		internal static void MakeAppearanceOpaque( ref AppearanceData appearance )
		{
			appearance.BackColorAlpha = Alpha.Opaque; 
			appearance.ForegroundAlpha = Alpha.Opaque;

			// Besides setting the alpha levels to Opaque, the alpha component is stripped from the
			// four colors, so a translucent color set directly is also drawn opaque.
			appearance.BackColor = DrawUtility.MakeOpaque( appearance.BackColor );
			appearance.ForeColor = DrawUtility.MakeOpaque( appearance.ForeColor );
			appearance.BorderColor = DrawUtility.MakeOpaque( appearance.BorderColor );
			appearance.BorderColor3DBase = DrawUtility.MakeOpaque( appearance.BorderColor3DBase );
		}
		#endregion //MakeAlpahsOpaque
		#endregion //Static Methods

        #region CreateAccessibilityInstance
        /// <summary>
        /// Creates an accessibility object for this instance
        /// </summary>
        /// <param name="parent">The parent of the accessibility object.</param>
        /// <param name="owner">The owner of the embeddable editor.</param>
        /// <param name="ownerContext">The owner context for which this element was created.</param>
        /// <returns>An <see cref="AccessibleObject"/> for this instance.</returns>
        public override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance(System.Windows.Forms.AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new EditorWithTextAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }
        #endregion //CreateAccessibilityInstance

        #region EditorWithTextAccessibleObject
        /// <summary>
        /// AccessibleObject exposed by ButtonBase derived editors (EditorWithText, EditorWithMask, etc.)
        /// </summary>
        protected class EditorWithTextAccessibleObject : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase.EditorWithButtonsAccessibleObject
        {
            #region Private Vars

            EmbeddableEditorBase.EmbeddableEditorAccessibleObject.InkPopupButtonAccessibleObject inkButton;

            #endregion //Private VARS

            #region Constructor

            /// <summary>
            /// Initializes a new instance of the EditorWithTextAccessibleObject class
            /// </summary>
            /// <param name="parent">The parent AccessibleObject.</param>
            /// <param name="editor">The associated editor.</param>
            /// <param name="owner">The logical owner of this editor.</param>
            /// <param name="ownerContext">The owner context associated with this object.</param>
            public EditorWithTextAccessibleObject(System.Windows.Forms.AccessibleObject parent, EditorWithText editor, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, editor, owner, ownerContext)
            {
            }
            #endregion //Constructor

            #region Role
            /// <summary>
            /// Returns the AccessibleRole
            /// </summary>
            /// <value>
            /// The AccessibleRole as an <see cref="System.Windows.Forms.AccessibleRole"/> enumeration value. The returned value will always be AccessibleRole.Text
            /// </value>
            /// <remarks>
            /// <para class="body">
            /// <see cref="EditorWithText"/> editors return the <b>AccesssibleRole.Text</b> from this property.
            /// </para>
            /// </remarks>
            /// <seealso cref="State"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.State"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.Role"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.Value"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.KeyboardShortcut"/>
            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return System.Windows.Forms.AccessibleRole.Text;
                }
            }
            #endregion //Role

            #region State
            /// <summary>
            /// Gets the state of the EditorWithText editor.
            /// </summary>
            /// <remarks>
            /// <para class="body">
            /// The state of a <see cref="EditorWithText"/> editor is a combination of the base AccessibleObject state along with the <b>AccessibleStates.Protected</b> state if the editor has been configured with a password character.
            /// </para>
            /// </remarks>
            /// <seealso cref="Role"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.State"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.Role"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.Value"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.KeyboardShortcut"/>
            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    System.Windows.Forms.AccessibleStates state = base.State;
                    
                    char passwordChar;                    
                 
                    // The editor is reported as Protected only when the owner supplies a password
                    // character other than '\0'.
                    if (this.Owner.GetPasswordChar(this.OwnerContext, out passwordChar) && passwordChar != '\0' )
                        state |= System.Windows.Forms.AccessibleStates.Protected;

                    return state;
                }
            }
            #endregion //State

            #region GetChild
            /// <summary>
            /// Retrieves a child object given its index.
            /// </summary>
            /// <param name="index">index of the object to retrieve.</param>
            /// <returns>Child <see cref="AccessibleObject"/> or null if there is no child at the specified index.</returns>
            /// <remarks>
            /// <para class="body">
            /// Each <see cref="EditorWithText"/> editor has the following children: any left aligned <see cref="EditorButton"/> objects ending with the embedded textbox followed by any right aligned <see cref="EditorButton"/> objects, including an Ink drop button if present.
            /// </para>
            /// </remarks>
            /// <seealso cref="GetChildCount"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.GetChild"/>
            /// <seealso cref="EmbeddableEditorBase.EditorWithControlAccessibleObject.GetChild"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.GetChildCount"/>
            /// <seealso cref="EmbeddableEditorBase.EditorWithControlAccessibleObject.GetChildCount"/>
            /// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject.ChildCount"/>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                int pre = this.ButtonLeftCount;
                int post = this.ButtonRightCount;

                // Children are ordered as left buttons, then the base children (the textbox), then
                // the ink button, then right buttons. With 2 left buttons, 1 base child and 1
                // right button, index 0-1 is a left button, 2 is the textbox, 3 is the ink button
                // and 4 is the right button.
                if (index < pre)
                    return this.GetEditorButtonLeft(index);

                index -= pre;

                if (index < base.GetChildCount())
                    return base.GetChild(index);

                index -= base.GetChildCount();

                if (index == 0)
                    return this.InkButton;

                index--;

                if (index < post)
                    return this.GetEditorButtonRight(index);

                return null;
            }
            #endregion //GetChild

            #region GetChildCount
            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            /// <returns>The number of children belonging to an accessible object.</returns>
            /// <remarks>
            /// <para class="body">
            /// <see cref="EditorWithText"/> editors return 1 (for the embedded textbox) plus the number of left/right aligned <see cref="EditorButton"/> objects.
            /// </para>
            /// </remarks>
            /// <seealso cref="GetChild"/>
            /// <seealso cref="EmbeddableEditorBase.EditorWithControlAccessibleObject.GetChildCount"/>
            /// <seealso cref="EmbeddableEditorBase.EditorWithControlAccessibleObject.GetChild"/>
            public override int GetChildCount()
            {
                // This counts the textbox and the buttons only. The ink button that GetChild
                // returns after the base children is not included.
                return 1 + this.ButtonLeftCount + this.ButtonRightCount;
            }
            #endregion //GetChildCount

            #region InkButton

            private System.Windows.Forms.AccessibleObject InkButton
            {
                get
                {
                    // The ink button accessible object is created once and then reused for the
                    // life of this accessible object.
                    if (this.inkButton == null)
                        this.inkButton = new EmbeddableEditorBase.EmbeddableEditorAccessibleObject.InkPopupButtonAccessibleObject(this);

                    return this.inkButton.AccessibleObject;
                }
            }
            #endregion //InkButton

        }
        #endregion //EditorWithTextAccessibleObject
    }
}
