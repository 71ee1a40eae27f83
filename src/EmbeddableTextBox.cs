using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Used to edit the value displayed in a <see cref="EmbeddableUIElementBase"/> owned by an <see cref="EditorWithText"/>.
    /// </summary>
    [ToolboxItem( false )]
    public class EmbeddableTextBox : TextBox
    {
        private EmbeddableUIElementBase owningElement = null;

        // We need to know when control is exited using the leave method so
        // we could invoke the owning element's associated editor's ExitEditModeCallback.
        //
        internal EmbeddableUIElementBase OwningElement
        {
            get { return this.owningElement; }
        }


        private bool disableOnLeave = false;

        private bool disableOwnerOnLeaveNotification = false;
        /// <summary>
        /// Gets or sets a value that determines whether the internal exit edit mode processing, which is typically done
        /// when the cell/element is no longer active, is performed.
        /// </summary>
        public bool DisableOwnerOnLeaveNotification
        {
            get { return this.disableOwnerOnLeaveNotification; }
            set { this.disableOwnerOnLeaveNotification = value; }
        }

		private VAlign textVAlign = VAlign.Top;
		private HAlign textHAlign = HAlign.Left;

        // No need to process the On change event when
        // we are actually modifying the text of the control ourselves.
        //
        private bool disableOnTextChanged = false;

        // Set when the embeddable text box is created by an owning editor.
        // 
        private EditorWithText owningEditor = null;

        private AutoSizeEditInfo autoSizeEditInfo = null;

        private bool recalcAutoSize = false;

        /// <summary>
        /// Used to edit the value displayed in a <see cref="EmbeddableUIElementBase"/> owned by an <see cref="EditorWithText"/>.
        /// </summary>
        public EmbeddableTextBox( ) : base( )
        {
            InitializeDefaults( );
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddableTextBox"/> class.
        /// </summary>
        /// <param name="owningEditor">The editor instance that owns this editor control.</param>
        public EmbeddableTextBox( EditorWithText owningEditor ) : base( )
        {
            this.InitializeDefaults( );
            this.owningEditor = owningEditor;
        }

        // Initializes default properties.
        //
        private void InitializeDefaults( )
        {
            this.WordWrap    = false;
            this.ReadOnly    = false;
            this.AutoSize    = false;

			this.SetBorderStyle( System.Windows.Forms.BorderStyle.None );
            this.MaxLength   = 0;
            this.Enabled     = true;
			
			this.TextAlign   = System.Windows.Forms.HorizontalAlignment.Left;
        }

		// Since this is a control on top of the element, it needs to
		// process keys like Up, Down, Left, Right and Esc in order to pass them on to the owner.
		//
		/// <summary>
		/// Determines whether the specified key is an input key.
		/// </summary>
		/// <param name="keyData">One of the <see cref="Keys"/> values that represents the key to check.</param>
		/// <returns>true if the key is an input key, is mapped by the owner or is an input key of the editor; otherwise false.</returns>
		protected override bool IsInputKey( System.Windows.Forms.Keys keyData )
		{
			// Without an owning element no extra key is treated as an input key, not even the base
			// TextBox keys.
			if ( null == this.OwningElement )
				return false;

			if ( base.IsInputKey( keyData ) )
				return true;

			// Keys mapped by the owner are kept by the text box so they reach the owner instead of
			// being used for dialog navigation.
			if ( this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement ) )
				return true;

			if ( this.OwningElement.Editor.IsInputKey( keyData ) )
				return true;

			return false;
		}


        /// <summary>
        /// Called when the <see cref="EmbeddableTextBox"/> gets the input focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter( EventArgs e )
        {
            // Without an owning element the base is not called, so no Enter event is raised.
            if ( null == this.OwningElement )
                return;

            if ( null != this.OwningElement && null != this.OwningElement.Owner )
            {
                // Appearance is resolved again on entry so the box matches the element's current
                // state before the owner is notified.
                this.ApplyAppearance( );
                this.OwningElement.Owner.OnEnterEditor( this.OwningElement.Editor );
            }
			
			base.OnEnter( e );
        }

		/// <summary>
		/// Releases the unmanaged resources used by the System.Windows.Forms.Control and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The editor is notified only on an explicit dispose, not when called from a
			// finalizer.
			if ( disposing && null != this.owningEditor )
				this.owningEditor.OnEmbeddableTextBoxDisposed( );

			base.Dispose (disposing);
		}

		/// <summary>
		/// Called to apply appearance to the EmbeddableTextBox.
		/// </summary>
		/// <param name="appData"></param>
		public void ApplyAppearance( AppearanceData appData )
		{
			bool readOnly = false;
			bool drawOuterBorders = false;
			Control parentControl = null;
			Infragistics.Win.EmbeddableElementDisplayStyle displayStyle = EmbeddableElementDisplayStyle.Standard;
			if ( null != this.OwningElement && null != this.OwningElement.Owner )
			{
				parentControl = OwningElement.Owner.GetControl( OwningElement.OwnerContext );
				readOnly = OwningElement.Owner.IsReadOnly( OwningElement.OwnerContext );
				displayStyle = OwningElement.Owner.GetDisplayStyle( OwningElement.OwnerContext );
				drawOuterBorders = this.OwningElement.DrawOuterBorders;
			}
                
            UltraControlBase uoc = parentControl as UltraControlBase;
            // Theme colors are used only for a themed Ultra control in Standard style that draws
            // its outer borders and whose themed element is not transparent.
            if ( drawOuterBorders && XPThemes.IsThemeActive && uoc != null && uoc.SupportThemes && displayStyle == EmbeddableElementDisplayStyle.Standard && appData.ThemedElementAlpha != Alpha.Transparent )
            {
				if ( !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
					ForeColor = readOnly ? XPThemes.Edit.EditTextColorReadOnly : XPThemes.Edit.EditTextColor;
				else
					ForeColor = DrawUtility.MakeOpaque( appData.ForeColor );

				if ( !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					if ( GetStyle( ControlStyles.SupportsTransparentBackColor ) )
					{
						if ( readOnly )
							BackColor = XPThemes.Edit.EditFillColorReadOnly;
						else
							BackColor = XPThemes.Edit.EditFillColor;
					}
					else
					{
						// Alpha is forced to 255 because the control cannot show a transparent
						// back color without that style.
						if ( readOnly )
							BackColor = Color.FromArgb( 255, XPThemes.Edit.EditFillColorReadOnly );
						else
							BackColor = Color.FromArgb( 255, XPThemes.Edit.EditFillColor );
					}
				}
				else
					BackColor = DrawUtility.MakeOpaque( appData.BackColor );
			}
			else
			{
				ForeColor = appData.ForeColor;
			
				// If transparent back colors are supported then use the color as is.
				// Otherwise always enforce opaque colors.
				//
				if ( this.GetStyle( ControlStyles.SupportsTransparentBackColor ) )
					BackColor = appData.BackColor;
				else
					BackColor = Color.FromArgb( 255, appData.BackColor );
			}
                

			
			TextHAlign = appData.TextHAlign;

			TextVAlign = appData.TextVAlign;

			// Use the font from the owning control. The owning control could be any
			// editor with a text box.
			//
			this.SetFont( ref appData, parentControl );
			
			// set the cursor
			//
			if ( appData.Cursor != null )
				this.Cursor = appData.Cursor;
			else
				this.Cursor = System.Windows.Forms.Cursors.IBeam;
		}

        // Helps initialize the properties not contained in EmbeddableUIElmentBase class. This
        // gets around create and init problem.
        //
        /// <summary>
        /// Use to initialize the <see cref="EmbeddableTextBox"/> with the <see cref="EmbeddableUIElementBase"/> instance being edited.
        /// </summary>
        /// <param name="owningElement"></param>
        public void Initialize( EmbeddableUIElementBase owningElement )
        {
            try
            {
                if ( null == owningElement )
                    return;
  
                // If the EmbeddableUIElement instance is already initialized, don't
                // do it again. When textBox.Focus() is called it causes lose focus event on the
                // control under it in versions of windows we tested on. So we need
                // to avoid re-initializing the control if it's already in use.
                // This was causing all sorts of focus problems.
                //
                if ( null != this.OwningElement )
                {
                    try
                    {
                        if ( this.Parent == null )
                            this.Parent   = this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext );
                    }
                    catch
                    {
                    }

                    return;
                }

				this.owningElement = owningElement;

                // Set a flag to indicate that we need to ignore this editor's 
                // OnLeave method which gets called when the textbox is 
                // un-parented when it's already left the owner element's associated
                // grid.
                //
                this.disableOnLeave = true;

                this.PasswordChar = (char)0;
                this.CharacterCasing = CharacterCasing.Normal;
                this.TabStop     = false;

                // Try-catch around this.parent in case the owning element is being
                // parented to an editor card.
                //
                EmbeddableEditorOwnerBase owner = owningElement.Owner;
                try
                {
					this.Parent = owner.GetControl( owningElement.OwnerContext );
                }
                catch ( Exception )
                {
                }

				// IME mode follows the new parent, and is left as it was when the parent could not
				// be set.
				if ( null != this.Parent )
					this.ImeMode = this.Parent.ImeMode;

				object ownerContext = owningElement.OwnerContext;

				// Initialize the auto size edit information.
				//
				this.recalcAutoSize = true;

				bool autoSize   = false;
				Size maxAutoEditSize   = Size.Empty;
				Size startAutoEditSize = Size.Empty;
				if ( owner.GetAutoSizeEditInfo( ownerContext,
					out autoSize, out maxAutoEditSize, out startAutoEditSize ) )
				{
					if ( autoSize )
						this.AutoSizeEditInfo.Initialize( maxAutoEditSize, startAutoEditSize );
					else
						this.AutoSizeEditInfo.Reset( );
				}
				else
					this.AutoSizeEditInfo.Reset( );
					

				// Set the character casing.
				//
				CharacterCasing characterCasing = owner.GetCharacterCasing( ownerContext );
				// Each property is assigned only when it differs from the current value.
				if ( this.CharacterCasing != characterCasing )
					this.CharacterCasing = characterCasing;

				int maxLength;
				//If owner returns true, we're using an Integer value, otherwise
				//Its 0, which means unlimited in TextBox
				if( owner.GetMaxLength( ownerContext, out maxLength ) ) 
				{
					if( this.MaxLength != maxLength )
						this.MaxLength = maxLength;
				}
				else
					this.MaxLength = 0;

				// Set the password character.
				//
				char passwordChar;
				// Character 0 means no password masking.
				if ( owner.GetPasswordChar( ownerContext, out passwordChar ) )
				{
					if ( this.PasswordChar != passwordChar )
						this.PasswordChar = passwordChar;
				}
				else
					this.PasswordChar = (char)0;
				

				bool enabled = owner.IsEnabled( ownerContext );
				if ( this.Enabled != enabled )
					this.Enabled = enabled;

				bool multiLine = owner.IsMultiLine( ownerContext );
				if ( this.Multiline != multiLine )
					this.Multiline = multiLine;

				bool readOnly = owner.IsReadOnly( ownerContext );
				if ( this.ReadOnly != readOnly )
					this.ReadOnly = readOnly;

				bool wordWrap = owner.WrapText( ownerContext );
				if ( this.WordWrap != wordWrap )
					this.WordWrap = wordWrap;

				ContextMenu contextMenu = owningElement.Owner.GetContextMenu( owningElement.OwnerContext );
				if ( this.ContextMenu != contextMenu )
					this.ContextMenu = contextMenu;

				this.ScrollBars = owningElement.Owner.GetTextBoxScrollBars( owningElement.OwnerContext );

				EditorWithText editorWithText = owningElement.Editor as EditorWithText;
				if ( null != editorWithText )
				{
					// Resize before we set the text.
					// 
					this.SetBounds( this.Left, this.Top, 0, 0 );

					this.SetTextWithoutFiringValueChangedEvent(
						editorWithText.GetElementText( owningElement, true ) );
				}
				else
				{
					// Initializes the text from the element's associated editor's 
					// display value.
					//
					object dataValue = owningElement.Editor.GetDataFilteredDestinationValue( 
						ConversionDirection.EditorToDisplay, 
						owningElement.Owner, owningElement.OwnerContext );

					String sNullText = String.Empty;
					owningElement.Owner.GetNullText( owningElement.OwnerContext, out sNullText);

					if( null != dataValue ) 
					{
						// Use the data value to text to get the text.
						// 
						string s = string.Empty;
						s = owningElement.Editor.DataValueToText( dataValue, owningElement.Owner, owningElement.OwnerContext );
						if ( null != s )
							this.SetTextWithoutFiringValueChangedEvent( s );
						else
							this.SetTextWithoutFiringValueChangedEvent( string.Empty );
					}
					else
						this.SetTextWithoutFiringValueChangedEvent( sNullText );
				}

				// Process the auto size edit.
				//
				this.ProcessAutoSizeEdit( );

				// Apply appreance
				//
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.BackColor | 
					AppearancePropFlags.ForeColor | 
					AppearancePropFlags.FontName |
					AppearancePropFlags.TextHAlign |
					AppearancePropFlags.TextVAlign |
					AppearancePropFlags.FontBold |
					AppearancePropFlags.FontItalic |
					AppearancePropFlags.FontUnderline |
					AppearancePropFlags.FontStrikeout |
					AppearancePropFlags.FontSize |
					AppearancePropFlags.Cursor;

				owner.ResolveAppearance( ownerContext, ref appData, ref flags, 
					EmbeddableEditorArea.Text, this.OwningElement.IsHotTracking );

				this.ApplyAppearance( appData );

				// Select-all is done after the text and appearance are in place, so the selection
				// covers the final text.
				if ( null != owningElement && null != editorWithText && editorWithText.ShouldSelectAllTextOnFocus )
					this.SelectAll( );

                this.disableOnLeave = false;
            }
            finally
            {
                // Set the element in the finally block so it's always set whether an 
                // exception occures or not.
                //
                if ( null != owningElement )
                    this.owningElement = owningElement;
            }
        }

        /// <summary>
        /// Un-initializes the <see cref="EmbeddableUIElementBase"/> instance by setting the OwningElement property to null.
        /// </summary>
        public void UnInitialize( )
        {
            this.owningElement = null;
        }
        
		/// <summary>
		/// Positions the text box within the specified bounds, taking the text vertical alignment into account.
		/// </summary>
		/// <param name="bounds"></param>
		public void PositionControl( Rectangle bounds )
		{
			// If AutoSize is true and no recalc is pending then there is nothing to do. 
			// 
			if ( this.AutoSizeEditInfo.AutoSize && ! this.recalcAutoSize )
				return;

			this.recalcAutoSize = false;
		
			// A box already on screen at the requested bounds, or with no owning element, is left
			// where it is.
			if ( this.Bounds.X >= 0 && this.Bounds.Y >= 0 && ( this.Bounds == bounds || null == this.owningElement ) )
				return;

			int y = bounds.Top;
			int x = bounds.Left;
			int w = bounds.Width;
			int h = this.GetTextHeight( );

			if ( ! this.Multiline )
			{
				// Integer halves center the text line. For example, Top 10, Height 30 and a text
				// height of 14 give y = 10 + 15 - 7 = 18; Bottom gives 40 - 14 = 26.
				if ( VAlign.Middle == this.TextVAlign )
					y += bounds.Height / 2 - h / 2;
				else if ( VAlign.Bottom == this.TextVAlign )
					y = bounds.Bottom - h;
			}
			else
				h = bounds.Height;

			Rectangle newBounds = new Rectangle( x, y, w, h );

			// ----------------------------------------------------------------------------
			if ( this.Bounds == newBounds )
				return;

			// When embeddable element is being edited but element's selection start is set
			// to 0 and length set to the length of the text, setting the bounds of the editing
			// control caused the editing control to loose its selecting.
			// 
			int selStart = 0, selLength = 0;
			if ( null != this.OwningElement )
			{
				selStart = this.OwningElement.Editor.SelectionStart;
				selLength = this.OwningElement.Editor.SelectionLength;
			}

			// The selection is cleared before the resize and restored afterwards, so a selection
			// covering the whole text is not lost when the bounds change.
			if ( selLength > 0 && null != this.OwningElement && ! this.AutoSizeEditInfo.AutoSize )
			{
				this.SelectionStart = 0;
				this.SelectionLength = 0;
			}

			this.SetBounds( x, y, newBounds.Width, newBounds.Height );

			// Restore the selection information.
			// 
			if ( selLength > 0 && null != this.OwningElement && ! this.AutoSizeEditInfo.AutoSize )
			{
				this.SelectionStart = selStart;
				this.SelectionLength = selLength;
			}
			// ----------------------------------------------------------------------------
			
			// The resize requies conditional recalc below.
			this.ProcessAutoSizeEdit( );					
		}


        /// <summary>
        /// Use to intiailize the text of the <see cref="EmbeddableTextBox"/>
        /// </summary>
        /// <param name="text"></param>
        public void InitializeText( string text )
        {
			// Setting the text directly caused OnTextChanged
            // to be processed, which selected the row the cell
			// was contained in.
			// 
			this.SetTextWithoutFiringValueChangedEvent( text );
        }

        internal void SetTextWithoutFiringValueChangedEvent( String text )
        {
            // The flag is only set for the duration of this assignment, so OnTextChanged skips the
            // listener notification for this change alone.
            this.disableOnTextChanged = true;
            this.Text = text;
            this.disableOnTextChanged = false;
        }

		/// <summary>
		/// Gets or sets the alignment of the text contained within the owner element of the edit box.
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}
			set
			{
                // If it's Default then change it to Top.
                //
                if ( VAlign.Default == value )
                    this.textVAlign = VAlign.Top;
                else
				    this.textVAlign = value;
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the text contained witin the owner element of the edit box.
		/// </summary>
		public HAlign TextHAlign
		{
		    get
		    {
			    return this.textHAlign;
		    }
		    set
		    {
			    this.textHAlign = value;
				// Default maps to Left; a value other than Left, Center, Right or Default leaves
				// TextAlign unchanged.
				if ( HAlign.Left == value || HAlign.Default == value )
				{
					this.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
				}
				
				if ( HAlign.Center == value )
				{
					this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				}

				if ( HAlign.Right == value )
				{
					this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				}
					
		    }
		}
		
		#region Auto Size Editing

		internal AutoSizeEditInfo AutoSizeEditInfo
		{
			get
			{
				// Created on first use, so the auto-size state exists even before Initialize runs.
				if ( null == this.autoSizeEditInfo )
					this.autoSizeEditInfo = new AutoSizeEditInfo( this );

				return this.autoSizeEditInfo;
			}
		}

		#endregion // Auto Size Editing

        private void InitializeComponent( )
        {
            
        }

        // Override for OnKeyDown which gets called if any unmapped keys are passed
        // in thru the TextBox. For example, modifiers keys, function keys, non-printable
        // keys where are mapped to some user action and so are printable characters like
        // '-', '+', etc... If we don't handle those keys by passing them to the editor or
        // the embeddable textbox listener, they will cause to exit the edit mode.
        //
        /// <summary>
        /// Invoked before <see cref="OnKeyDown"/> event is raised.
        /// </summary>
        protected override void OnKeyDown( KeyEventArgs e )
        {
			if ( null == this.OwningElement )
				return;

            // Call the editor's method first.
            //
            this.OwningElement.Editor.RaiseKeyDownEvent( e );

            // If the key is already handled by the user then don't call
            // the listener methods on the editor.
            //
            if ( e.Handled )
                return;

			
			// A key handler on the editor can clear the owning element, so it is checked again
			// before it is used.
			if ( null == this.OwningElement )
				return;

            // Provides an interface for the editors to get notification when
            // this textbox is modified. This is used for multi-key editing.
            //
            // It's very important that we don't handle keydowns here because
            // we need it in the base control to handle the key mappings
            // and auto completion.
            //
            // ----------------------------------------------------------------------------
            IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
            if ( null != textBoxListener )
			{
                textBoxListener.OnKeyDown( e );

                if ( e.Handled )
                    return;
			}
            // ----------------------------------------------------------------------------

            base.OnKeyDown( e );
        }

        // Added OnKeyUp so we can raise the KeyUp event on the editor.
        //
        /// <summary>
        /// Invoked before <see cref="OnKeyUp"/> event is raised.
        /// </summary>
        protected override void OnKeyUp( KeyEventArgs e )
        {
			if ( null == this.OwningElement )
				return;

            this.OwningElement.Editor.RaiseKeyUpEvent( e );

            if ( e.Handled )
                return;

			
			if ( null == this.OwningElement )
				return;

            // ----------------------------------------------------------------------------
            IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
            if ( null != textBoxListener )
			{
                textBoxListener.OnKeyUp( e );

                if ( e.Handled )
                    return;
			}
            // ----------------------------------------------------------------------------

            base.OnKeyUp( e );
        }

        // Added OnKeyPress override for multi-key editing.
        //
        /// <summary>
        /// Invoked before <see cref="OnKeyPress"/> event is raised.
        /// </summary>
        protected override void OnKeyPress( KeyPressEventArgs e )
        {
			if ( null == this.OwningElement )
				return;

            this.OwningElement.Editor.RaiseKeyPressEvent( e );

            if ( e.Handled )
                return;

			
			if ( null == this.OwningElement )
				return;

            // ----------------------------------------------------------------------------
            IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
            if ( null != textBoxListener )
			{
                textBoxListener.OnKeyPress( e );

                if ( e.Handled )
                    return;
			}
            // ----------------------------------------------------------------------------

            base.OnKeyPress( e );
        }

		// Fire the TextChanged event on the owning editor.
		// 
		/// <summary>
		/// Called when the text of the <see cref="EmbeddableTextBox"/> changes.
		/// </summary>
		protected override void OnTextChanged( EventArgs e )
		{
			if ( null == this.OwningElement )
				return;

			this.recalcAutoSize = true;
			this.ProcessAutoSizeEdit( );

			// No need to process the
			// On change event when we are actually modifying the
			// text of the control ourselves.
			//
			if ( ! this.disableOnTextChanged && null != this.OwningElement )
			{
                // ----------------------------------------------------------------------------
                IEmbeddableTextBoxListener editor = this.OwningElement.Editor as IEmbeddableTextBoxListener;
                if ( null != editor )
                    editor.OnTextChanged( );
				// ----------------------------------------------------------------------------
			}

			base.OnTextChanged( e );
		}

		
		
		/// <summary>
		/// Called when the <see cref="EmbeddableTextBox"/> gets focus.
		/// </summary>
		protected override void OnGotFocus( EventArgs e )
		{
            if ( null != this.OwningElement  && null != this.OwningElement.Owner )
                this.OwningElement.Owner.OnEditorGotFocus( this.OwningElement.Editor );

			base.OnGotFocus( e );
		}

		/// <summary>
		/// Called when the <see cref="EmbeddableTextBox"/> loses focus.
		/// </summary>
		protected override void OnLostFocus( EventArgs e )
		{
			if ( null == this.OwningElement )
			{
				base.OnLostFocus( e );
				return;
			}

            if ( this.OwningElement.Owner != null )
                this.OwningElement.Owner.OnEditorLostFocus( this.OwningElement.Editor );				

			if ( null != this.OwningElement && this.OwningElement.IsInEditMode
				&& this.OwningElement.Editor.SupportsSelectableText )
			{
				// The selection is copied back to the editor before leave processing can clear the
				// owning element.
				this.OwningElement.Editor.SelectionStart  = this.SelectionStart;
				this.OwningElement.Editor.SelectionLength = this.SelectionLength;
			}

			Form parentForm = Infragistics.Win.UltraControlBase.GetParentForm( this );

			if ( null == parentForm )
				this.ProcessOnLeave( new EventArgs( ) );
			else if ( null != parentForm && this.IsOnUserControl( ) 
				&& Infragistics.Win.Utilities.IsControlOnActiveForm( this )
				&& ((System.Windows.Forms.ContainerControl)parentForm).ActiveControl != this )
				this.ProcessOnLeave( new EventArgs( ) );

			base.OnLostFocus( e );
		}

		/// <summary>
		/// Called when the <see cref="EmbeddableTextBox"/> leaves.
		/// </summary>
		protected override void OnLeave( EventArgs e )
		{
			if ( null == this.OwningElement )
			{
				base.OnLeave( e );
				return;
			}

			this.ProcessOnLeave( e );

			base.OnLeave( e );
		}

		// We need to forward any right clicks or mouse downs we get to the grid
		// so it could invoke what user has assigned to those actions. Otherwise
		// this control will swallow them and won't notify the grid.
		// 
		#region Mouse forwarding

		/// <summary>
		/// Indicates whether a mouse down is being simulated.
		/// </summary>
		protected virtual bool IsSimulatingMouseDown
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Called when the mouse is down within the EmbeddableTextBox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			// A simulated mouse down is not forwarded again to the element and the listener.
			if ( ! this.IsSimulatingMouseDown && null != this.OwningElement )
			{
				this.OwningElement.RaiseMouseDownEvent( this.OwningElement, e, false );

				IEmbeddableTextBoxListener listener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != listener )
					listener.OnMouseDown( e );
			}

			base.OnMouseDown( e );
		}

		/// <summary>
		/// Called when the mouse is up within the EmbeddableTextBox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			if ( null != this.OwningElement )
			{
				this.OwningElement.RaiseMouseUpEvent( this.OwningElement, e, false );

				IEmbeddableTextBoxListener listener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
				if ( null != listener )
					listener.OnMouseUp( e );
			}

			base.OnMouseUp( e );
		}

		/// <summary>
		/// Called when the mouse enters the EmbeddableTextBox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter( EventArgs e )
		{
			if ( null != this.OwningElement )
				this.OwningElement.OnMouseEnter( );

			base.OnMouseEnter( e );
		}

		/// <summary>
		/// Called when the mouse leaves the EmbeddableTextBox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave( EventArgs e )
		{
			if ( null != this.OwningElement )
				this.OwningElement.OnMouseLeave( );

			base.OnMouseLeave( e );
		}

		/// <summary>
		/// Called when the mouse wheel is turned when inside the embeddabletextbox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			// Outside edit mode the wheel is neither forwarded nor passed to the base.
			if ( null == this.OwningElement || ! this.OwningElement.Editor.IsInEditMode )
				return;

			IEmbeddableTextBoxListener listener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
			if ( null != listener )
				listener.OnMouseWheel( e );

			base.OnMouseWheel( e );
		}

		#endregion // Mouse forwarding

		/// <summary>
		/// Called when the <see cref="EmbeddableTextBox.ReadOnly"/> property is modified.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnReadOnlyChanged( EventArgs e )
		{
			base.OnReadOnlyChanged (e);
			// ReadOnly changes the themed text and fill colors, so the appearance is applied
			// again.
			this.ApplyAppearance( );
		}
		
		private int GetTextHeight( )
		{
			Graphics g = DrawUtility.GetCachedGraphics( this );
			// "Wj" measures a tall capital and a descender so the height covers a full line.
			int h = g.MeasureString( "Wj", this.Font ).ToSize( ).Height;
			DrawUtility.ReleaseCachedGraphics( g );
			return h;
		}




		/// <summary>
		/// Returns whether the base text box treats the specified key as an input key.
		/// </summary>
		/// <param name="keyData"></param>
		protected internal bool InternalIsInputKey( Keys keyData )
		{
			return base.IsInputKey( keyData );
		}





		private void ProcessAutoSizeEdit( )
		{
			if ( ! this.AutoSizeEditInfo.AutoSize || null == this.OwningElement )
				return;

			// A zero-sized box is treated as not yet placed and is not measured.
			if ( this.Bounds.Width == 0 || this.Bounds.Height == 0 )
				return;

			Control parentControl = OwningElement.Owner.GetControl( OwningElement.OwnerContext );

			int width = 0, height = 0;

			// Remember selection information as setting the text might mess that up.
			//
			int selStart = this.SelectionStart;
			int selLength = this.SelectionLength;

			Graphics g = null;
			try
			{
				g = DrawUtility.GetCachedGraphics( this );

				// Start off the actual bounds width and height.
				// Don't use this.Width and this.Height here since that will return last loaned
				// width and height.
				width = this.Bounds.Width;
				height = this.Bounds.Height;

				SizeF guessSize = SizeF.Empty;

				string text = ( null != this.Text ) ? this.Text : string.Empty;
				bool multiLine = this.Multiline;
				if ( multiLine )
				{
					// Set the width to the start size right off the bat
					// because when multiline autoedit we need to wrap the text before measuring
					// the size.
					//
					if ( this.AutoSizeEditInfo.HasStartSize )
						width = Math.Max( width, this.AutoSizeEditInfo.StartSize.Width );

					// When AutoSize is true, need to add newline and the character to 
					// ensure the size of the control is adequate. This is especially
					// important for multiline ones.
					//
					text += "\nWj";
					// Measured at the current or start width so multiline text wraps before its
					// height is taken; the extra "\nWj" reserves one more line.
					guessSize = g.MeasureString( text, this.Font, width );
				}
				else
				{
					// The extra "W" leaves room for one more character before the box must grow.
					text += "W";
					guessSize = g.MeasureString( text, this.Font );
				}

				// Sizes are rounded up. For example, a measured 57.3 by 14.2 gives 58 by 15; a
				// start width of 80 raises that to 80, and a maximum width of 70 then lowers it to
				// 70.
				width  = (int)Math.Ceiling( guessSize.Width );
				height = (int)Math.Ceiling( guessSize.Height );

				if ( this.AutoSizeEditInfo.HasStartSize )
				{
					width  = Math.Max( width,  this.AutoSizeEditInfo.StartSize.Width );

					// The height of a single-line box is never taken from the start or maximum
					// size.
					if ( multiLine )
						height = Math.Max( height, this.AutoSizeEditInfo.StartSize.Height );
				}
            
				if ( this.AutoSizeEditInfo.HasMaxSize )
				{
					if ( this.AutoSizeEditInfo.MaxSize.Width > 0 )
						width = Math.Min( width,  this.AutoSizeEditInfo.MaxSize.Width   );

					// If its not multiline, then ignore the height.
					//
					if ( multiLine && this.AutoSizeEditInfo.MaxSize.Height > 0 )
						height = Math.Min( height, this.AutoSizeEditInfo.MaxSize.Height );
				}

				// Make sure that the text box does not exceed the height of the grid.
				//
				if ( null != parentControl )
				{
					Rectangle parentControlScreenRect = parentControl.RectangleToScreen( parentControl.Bounds );
					Rectangle textBoxScreenRect = parentControl.RectangleToScreen( this.Bounds );

					// The box is cut off at the bottom of the parent control. For example, a
					// parent bottom at 500 and a box top at 460 limit the height to 40.
					int heightForGrid = parentControlScreenRect.Bottom - textBoxScreenRect.Y;
					if ( heightForGrid > 0 && heightForGrid < height )
						height = heightForGrid;

					try
					{
						// When the parent control has no parent, the exception is swallowed and
						// the width is not limited.
						parentControlScreenRect = parentControl.Parent.RectangleToScreen( parentControl.Bounds );
						textBoxScreenRect = parentControl.RectangleToScreen( this.Bounds );

						int widthAfterControl = parentControlScreenRect.Right - textBoxScreenRect.Left;
						width = Math.Min( width, widthAfterControl );
					}
					catch
					{
					}
				}

				// If the text box extends beyond the element, show a border around it.
				// 
				// ------------------------------------------------------------------------------------
				int elementRight = this.OwningElement.Rect.Right - this.Left;
				int elementBottom = this.OwningElement.Rect.Bottom - this.Top;

				if ( width > elementRight || height > elementBottom )
				{
					this.SetBorderStyle( BorderStyle.FixedSingle );
					// Adds 2 pixels in each direction for the single border shown when the box
					// grows past the element.
					width += 2;
					height += 2;
				}
				else
					this.SetBorderStyle( BorderStyle.None );
				// ------------------------------------------------------------------------------------

				// ------------------------------------------------------------------------------------
				if ( width < elementRight )
					width = elementRight;

				if ( height < elementBottom )
					height = elementBottom;
				// ------------------------------------------------------------------------------------

				this.SetBounds( this.Left, this.Top, width, height );

				// Note: we should first set the text and setting the selection start
				// next because if we were to first set the selection start text then
				// text assignment would reset the selection start.
				//
				this.AutoSizeEditInfo.ProcessingAutoEdit = true;
				// The caret is moved to the end before the saved selection is put back.
				if ( null != this.Text && this.Text.Length > 0 )
					this.SelectionStart = this.Text.Length - 1;

				// Now set the selection.
				//
				this.SelectionStart  = selStart;
				this.SelectionLength = selLength;
			}
			finally
			{
				if ( null != g )
					DrawUtility.ReleaseCachedGraphics( g );
			}
		}

		internal bool SetFocusWithValidation( )
		{
			if ( this.Focused )
				return true;

			bool focused = this.Focus( );

			// If the text box couldn't be focused then exit edit mode.
			//
			if ( ! focused && null != this.OwningElement )
				this.OwningElement.Editor.ExitEditMode( true, true );

			return focused;
		}

        internal bool IsOnUserControl( )
        {
            if ( null == this.Parent )
                return false;

            // Walks the whole parent chain, so a UserControl at any level counts.
            for ( Control ctl = this.Parent; null != ctl; ctl = ctl.Parent )
            {
                if ( ctl is System.Windows.Forms.UserControl )
                    return true;
            }

            return false;
        }

        private void ProcessOnLeave( EventArgs e )
        {
            try
            {
                // If the destination control is not on the active form then we
                // should reset the disableOwnerOnLeaveNotification and disableOnLeave
                // flag. That way we will call OnLeaveEditor on the owning editor in
                // the below if-block.
                // 
                bool isOnActiveForm = Infragistics.Win.Utilities.IsControlOnActiveForm(
                    this.OwningElement.Owner.GetControl( this.OwningElement.OwnerContext ) );

                // When focus moved to a control off the active form, both suppression flags are
                // cleared so the owner is told that the editor was left.
                if ( ! isOnActiveForm )
                {
                    this.disableOwnerOnLeaveNotification = false;
                    this.disableOnLeave = false;
                }
            }
            catch { }

            if ( !this.disableOnLeave && ! this.disableOwnerOnLeaveNotification )
            {
                // The reason we are checking for this is because we don't want the text
                // box's OnLeave to fire the Editor's OnLeaveEditor as well in order to 
                // avoid duplicate calling
                //
                if ( ! this.OwningElement.Editor.IsExitingEditMode )
                    this.OwningElement.Owner.OnLeaveEditor( this.OwningElement.Editor );

                // OnLeaveEditor can clear the owning element, so it is checked again before the
                // listener is called.
                if ( null == this.OwningElement )
					return;

                // Call the editor's OnLeave method.
                //
                IEmbeddableTextBoxListener editor = this.OwningElement.Editor as IEmbeddableTextBoxListener;
                if ( null != editor )
                    editor.OnLeave( );
                
				if ( this.OwningElement != this.OwningElement.Editor.ElementBeingEdited )
					this.owningElement.DirtyChildElements( true );

				// Set the owningElement to null after all the code has been run that uses
				// it.
				// 
				if ( null != this.OwningElement && this.OwningElement.Editor.IsExitingEditMode )
					this.owningElement = null;
            }
        }



        internal void SetFont( ref AppearanceData appData, System.Windows.Forms.Control owningControl )
        {
            // The owning control's font is the base the resolved font data is applied to; without
            // a control the current font is used.
            this.Font = null != owningControl ? owningControl.Font : this.Font;
            Font renderFont = appData.FontData.CreateFont( this.Font );

            // The box keeps a clone, so disposing the created font below does not affect the font
            // it displays.
            if ( null != renderFont )
                this.Font = renderFont.Clone( ) as Font;

            if ( null != renderFont )
                renderFont.Dispose( );
        }




        internal void SetBorderStyle( BorderStyle borderStyle )
        {
            bool disableOwnerOnLeaveNotification = this.DisableOwnerOnLeaveNotification;
            try
            {
                // The caller's setting is kept; the flag is cleared afterwards only when this
                // method set it, so leave notifications are held back while the border changes.
                if ( ! disableOwnerOnLeaveNotification )
                    this.DisableOwnerOnLeaveNotification = true;

                this.BorderStyle = borderStyle;
            }
            finally
            {
                if ( ! disableOwnerOnLeaveNotification )
                    this.DisableOwnerOnLeaveNotification = false;
            }
        }

        internal void ApplyAppearance( )
        {
            AppearanceData appData = new AppearanceData( );
            AppearancePropFlags flags = AppearancePropFlags.BackColor | 
                AppearancePropFlags.ForeColor | 
                AppearancePropFlags.FontName |
                AppearancePropFlags.TextHAlign |
                AppearancePropFlags.TextVAlign |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize |

				// Use the themed element alpha to see if we should draw the control itself
				// or the region behind it with an inset.
				//
				AppearancePropFlags.ThemedElementAlpha |
				AppearancePropFlags.Cursor;

			// Without an owner no appearance is resolved and the current colors and font are kept.
			if ( null != this.OwningElement && null != this.OwningElement.Owner )
			{
				this.OwningElement.Owner.ResolveAppearance(
					this.OwningElement.OwnerContext, ref appData, 
					ref flags, EmbeddableEditorArea.Text,
					this.OwningElement.IsHotTracking );

				this.ApplyAppearance( appData );
			}
        }


        protected override void OnClick(EventArgs e)
        {
            if (this.OwningElement != null && this.OwningElement.Editor.IsInEditMode)
            {
                IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
                if (null != textBoxListener)
                    textBoxListener.OnClick();
            }
            base.OnClick (e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (this.OwningElement != null && this.OwningElement.Editor.IsInEditMode)
            {
                IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
                if (null != textBoxListener)
                    textBoxListener.OnDoubleClick();
            }
            base.OnDoubleClick (e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            if (this.OwningElement != null && this.OwningElement.Editor.IsInEditMode)
            {
                IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
                if (null != textBoxListener)
                    textBoxListener.OnMouseHover();
            }
            base.OnMouseHover (e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.OwningElement != null && this.OwningElement.Editor.IsInEditMode)
            {
                IEmbeddableTextBoxListener textBoxListener = this.OwningElement.Editor as IEmbeddableTextBoxListener;
                if (null != textBoxListener)
                    textBoxListener.OnMouseMove(e);
            }
            base.OnMouseMove (e);
        }
    }
}
