using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Example
{
	/// <summary>
	/// An editor host of the caller's own, as a program that embeds the library's editors
	/// writes it: a control derived from EditorButtonControlBase whose element tree holds the
	/// element of any EmbeddableEditorBase, with an owner that supplies the control's Value
	/// and the settings a caller sets on it. Focus or a click enters edit mode, leaving the
	/// control or Enter commits the edit to Value, Escape cancels it.
	/// </summary>
	public class EditorHostControl : EditorButtonControlBase
	{
		#region Members

		private EmbeddableEditorBase editor;
		private EditorHostOwner owner;
		private EditorHostUIElement root;
		private object value;

		// the value read from the editor when it exits edit mode applying its changes
		private bool committing;
		private object committedValue;

		// set while the control takes the focus back from the editor that left edit mode
		private bool takingFocusBack;

		/// <summary>
		/// Occurs when Value changes.
		/// </summary>
		public event EventHandler ValueChanged;

		#endregion Members

		#region Constructors

		/// <summary>
		/// Creates a host of an EditorWithText.
		/// </summary>
		public EditorHostControl() : this( null )
		{
		}

		/// <summary>
		/// Creates a host of the given editor (an EditorWithText when null).
		/// </summary>
		public EditorHostControl( EmbeddableEditorBase editor )
		{
			this.owner = new EditorHostOwner( this );
			this.SetStyle( ControlStyles.Selectable, true );
			this.editor = null != editor ? editor : new EditorWithText( this.owner );
			this.editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler( this.OnEditorBeforeExitEditMode );
			this.editor.AfterEnterEditMode += new EventHandler( this.OnEditorAfterEnterEditMode );
			this.editor.AfterExitEditMode += new EventHandler( this.OnEditorAfterExitEditMode );
			this.editor.KeyDown += new KeyEventHandler( this.OnEditorKeyDown );
			this.OnEditorCreated( this.editor, true );
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// The hosted editor.
		/// </summary>
		public EmbeddableEditorBase Editor
		{
			get { return this.editor; }
		}

		/// <summary>
		/// The owner of the editor: the settings a caller gives the editor.
		/// </summary>
		public EditorHostOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// The value the editor shows and edits.
		/// </summary>
		public object Value
		{
			get { return this.value; }
			set
			{
				if ( this.editor.IsInEditMode && ! this.committing )
					this.editor.Value = value;

				if ( Object.Equals( value, this.value ) )
					return;

				this.value = value;

				if ( null != this.root )
					this.root.DirtyChildElements();

				if ( null != this.ValueChanged )
					this.ValueChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The element of the editor in the control's element tree.
		/// </summary>
		public EmbeddableUIElementBase EditorElement
		{
			get
			{
				this.ControlUIElement.VerifyChildElements();

				return this.owner.GetEditorElement( this );
			}
		}

		#endregion Properties

		/// <summary>
		/// Lays out and draws the editor's element again, after the owner's settings changed.
		/// </summary>
		public override void Refresh()
		{
			if ( null != this.root )
				this.root.DirtyChildElements();

			base.Refresh();
		}

		#region EditorButtonControlBase

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root || this.root.Disposed )
					this.root = new EditorHostUIElement( this );

				return this.root;
			}
		}

		protected override EmbeddableEditorOwnerBase EditorOwner
		{
			get { return this.owner; }
		}

		protected override EmbeddableEditorButtonBase InternalEditor
		{
			get { return this.editor as EmbeddableEditorButtonBase; }
		}

		protected override bool HasInternalEditor
		{
			get { return this.editor is EmbeddableEditorButtonBase; }
		}

		protected override EmbeddableEditorButtonBase ExternalEditor
		{
			get { return this.editor as EmbeddableEditorButtonBase; }
		}

		protected override bool HasExternalEditor
		{
			get { return false; }
		}

		#endregion EditorButtonControlBase

		#region Edit mode

		/// <summary>
		/// Puts the editor in edit mode on the control's element and gives it the focus.
		/// </summary>
		public bool EnterEditMode()
		{
			EmbeddableUIElementBase element = this.EditorElement;

			if ( null == element || ! this.Enabled || ! this.editor.CanEditType( this.owner.GetDataType( this ) ) )
				return false;

			return this.editor.IsInEditMode || this.editor.EnterEditMode( element );
		}

		/// <summary>
		/// Takes the editor out of edit mode, applying its value to Value or dropping it.
		/// Returns false when BeforeExitEditMode cancelled.
		/// </summary>
		public bool ExitEditMode( bool applyChanges )
		{
			return this.ExitEditMode( applyChanges, true );
		}

		// the focus moves into the editor's drop down (its own or a button's)
		private bool IsDroppedDown
		{
			get { return this.editor.IsDroppedDown || DropDownManager.IsDroppedDown( this ); }
		}

		// keepFocus: the focus stays in the control (false when it is leaving the control)
		private bool ExitEditMode( bool applyChanges, bool keepFocus )
		{
			if ( ! this.editor.IsInEditMode )
				return true;

			bool hadFocus = keepFocus && this.ContainsFocus;

			if ( ! this.editor.ExitEditMode( false, applyChanges ) )
				return false;

			// the editor's text box had the focus: the control keeps it
			if ( hadFocus && ! this.Focused )
			{
				this.takingFocusBack = true;

				try
				{
					this.Focus();
				}
				finally
				{
					this.takingFocusBack = false;
				}
			}

			return true;
		}

		// an editor that edits in a control of its own (a text box) gets the focus
		private void OnEditorAfterEnterEditMode( object sender, EventArgs e )
		{
			if ( this.ContainsFocus && this.editor.CanFocus && ! this.editor.Focused )
				this.editor.Focus();
		}

		private void OnEditorBeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			this.committing = false;

			if ( ! e.ApplyChanges || ! this.editor.IsValid )
				return;

			this.committedValue = this.editor.Value;
			this.committing = true;
		}

		private void OnEditorAfterExitEditMode( object sender, EventArgs e )
		{
			if ( ! this.committing )
				return;

			try
			{
				this.Value = this.committedValue;
			}
			finally
			{
				this.committing = false;
				this.committedValue = null;
			}
		}

		// keys the editor passes on: Enter commits, Escape cancels
		private void OnEditorKeyDown( object sender, KeyEventArgs e )
		{
			if ( e.Handled || ! this.editor.IsInEditMode || this.editor.IsDroppedDown )
				return;

			if ( e.KeyData == Keys.Enter && ! this.owner.IsMultiLine( this ) )
			{
				this.ExitEditMode( true );
				e.Handled = true;
			}
			else if ( e.KeyData == Keys.Escape )
			{
				this.ExitEditMode( false );
				e.Handled = true;
			}
		}

		#endregion Edit mode

		#region Focus and keys

		protected override void OnGotFocus( EventArgs e )
		{
			base.OnGotFocus( e );

			if ( this.takingFocusBack )
				return;

			// a click enters edit mode where it lands (OnEditorMouseDown), after the focus
			if ( ! this.editor.IsInEditMode && MouseButtons.None == Control.MouseButtons )
				this.EnterEditMode();
			else if ( this.editor.IsInEditMode && this.editor.CanFocus && ! this.editor.Focused )
				this.editor.Focus();
		}

		protected override void OnLeave( EventArgs e )
		{
			if ( ! this.IsDroppedDown )
				this.ExitEditMode( true, false );
			base.OnLeave( e );
		}

		protected override bool IsInputKey( Keys keyData )
		{
			if ( this.editor.IsInEditMode && this.editor.IsInputKey( keyData ) )
				return true;

			return base.IsInputKey( keyData );
		}

		// keys that reach the control itself (editors without a text box of their own)
		// go to the owner, whose key events an editor in edit mode listens to
		protected override void OnKeyDown( KeyEventArgs e )
		{
			if ( this.editor.IsInEditMode )
				this.owner.RaiseKeyDown( e );

			if ( ! e.Handled )
				this.OnEditorKeyDown( this, e );

			if ( ! e.Handled )
				base.OnKeyDown( e );
		}

		protected override void OnKeyPress( KeyPressEventArgs e )
		{
			if ( this.editor.IsInEditMode )
				this.owner.RaiseKeyPress( e );

			if ( ! e.Handled )
				base.OnKeyPress( e );
		}

		protected override void OnKeyUp( KeyEventArgs e )
		{
			if ( this.editor.IsInEditMode )
				this.owner.RaiseKeyUp( e );

			if ( ! e.Handled )
				base.OnKeyUp( e );
		}

		protected override void OnEnabledChanged( EventArgs e )
		{
			// a modal dialog disables the form (Mono's way of showing one): that is no reason to
			// leave the edit, only the control's own or a container's being disabled is
			Form form = this.FindForm();

			if ( ! this.Enabled && ( null == form || form.Enabled ) )
				this.ExitEditMode( true, false );

			if ( null != this.root )
				this.root.DirtyChildElements();

			base.OnEnabledChanged( e );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && null != this.editor )
				this.editor.ExitEditMode( true, false );

			base.Dispose( disposing );
		}

		#endregion Focus and keys

		#region EditorHostOwner

		/// <summary>
		/// The owner of the hosted editor: it supplies the control's Value and the settings
		/// below; a setting left at its default ("not set") falls back to the editor's default.
		/// </summary>
		public class EditorHostOwner : EditorButtonControlBase.EditorButtonOwnerInfo
		{
			private EditorHostControl host;

			/// <summary>Text shown when the value is null or DBNull (null: not set).</summary>
			public string NullText = null;
			/// <summary>Character shown in place of each character of the text (0: not set).</summary>
			public char PasswordChar = (char)0;
			/// <summary>Appearance of the editor: colours, alignment, font, image (null: not set).</summary>
			public AppearanceBase Appearance = null;
			/// <summary>Largest number of characters the user may enter (0: not set).</summary>
			public int MaxLength = 0;
			/// <summary>Casing of the characters the user enters.</summary>
			public CharacterCasing CharacterCasing = CharacterCasing.Normal;
			/// <summary>Mask of the mask editors (null: not set).</summary>
			public string MaskInput = null;
			/// <summary>How the mask editors give the value to the owner.</summary>
			public MaskMode MaskDataMode = MaskMode.Raw;
			/// <summary>How the mask editors display the value when not in edit mode.</summary>
			public MaskMode MaskDisplayMode = MaskMode.Raw;
			/// <summary>Pad character of the mask editors (0: not set).</summary>
			public char PadChar = (char)0;
			/// <summary>Type of the value (null: not set).</summary>
			public Type DataType = null;
			/// <summary>Smallest value (null: not set).</summary>
			public object MinValue = null;
			/// <summary>Largest value (null: not set).</summary>
			public object MaxValue = null;
			/// <summary>Format provider used to display the value (null: not set).</summary>
			public IFormatProvider FormatProvider = null;
			/// <summary>Value list of the editor (null: not set).</summary>
			public IValueList ValueList = null;
			/// <summary>Whether the value must be one of the value list.</summary>
			public DefaultableBoolean SelectFromListOnly = DefaultableBoolean.Default;
			/// <summary>Whether a value not in the value list shows as the null text where the value must be selected from the list (default: as SelectFromListOnly).</summary>
			public DefaultableBoolean DisplayFromListOnly = DefaultableBoolean.Default;
			/// <summary>Whether a typed text that matches no item of the value list is refused.</summary>
			public DefaultableBoolean ValueMustBeInList = DefaultableBoolean.Default;
			/// <summary>Whether typing completes the text from the items of the value list.</summary>
			public DefaultableBoolean AutoEdit = DefaultableBoolean.Default;
			/// <summary>Whether the value may be null.</summary>
			public DefaultableBoolean Nullable = DefaultableBoolean.Default;
			/// <summary>Whether the user may not change the value.</summary>
			public DefaultableBoolean ReadOnly = DefaultableBoolean.Default;

			/// <summary>
			/// Creates the owner of the given host's editor.
			/// </summary>
			public EditorHostOwner( EditorHostControl host ) : base( host )
			{
				this.host = host;
			}

			public override object GetValue( object ownerContext )
			{
				return this.host.Value;
			}

			// the host has one owner context: the editor's context of it, in which the combo
			// keeps the index of its value's item
			private object editorContext;

			public override object GetEditorContext( object ownerContext )
			{
				return this.editorContext;
			}

			public override void SetEditorContext( object ownerContext, object editorContext )
			{
				this.editorContext = editorContext;
			}

			public override bool GetNullText( object ownerContext, out string nullText )
			{
				if ( null != this.NullText )
				{
					nullText = this.NullText;
					return true;
				}

				return base.GetNullText( ownerContext, out nullText );
			}

			public override bool GetPasswordChar( object ownerContext, out char passwordChar )
			{
				if ( 0 != this.PasswordChar )
				{
					passwordChar = this.PasswordChar;
					return true;
				}

				return base.GetPasswordChar( ownerContext, out passwordChar );
			}

			public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
			{
				if ( null != this.Appearance )
					this.Appearance.MergeData( ref appearance, ref requestedProps );

				// the text box of an editor in edit mode takes its colours from the owner alone:
				// give it the colours of a window's text
				if ( EmbeddableEditorArea.Text == area )
				{
					if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
						appearance.BackColor = System.Drawing.SystemColors.Window;

					if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
						appearance.ForeColor = System.Drawing.SystemColors.WindowText;

					requestedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor );
				}

				// false: the editor fills in its defaults for what is left
				return base.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea );
			}

			public override bool GetMaxLength( object ownerContext, out int maxLength )
			{
				if ( this.MaxLength > 0 )
				{
					maxLength = this.MaxLength;
					return true;
				}

				return base.GetMaxLength( ownerContext, out maxLength );
			}

			public override CharacterCasing GetCharacterCasing( object ownerContext )
			{
				if ( CharacterCasing.Normal != this.CharacterCasing )
					return this.CharacterCasing;

				return base.GetCharacterCasing( ownerContext );
			}

			public override bool GetMaskInfo( object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode )
			{
				// the modes apply to the editor's default mask too (MaskInput null)
				if ( null != this.MaskInput || MaskMode.Raw != this.MaskDataMode || MaskMode.Raw != this.MaskDisplayMode )
				{
					mask = this.MaskInput;
					dataMode = this.MaskDataMode;
					displayMode = this.MaskDisplayMode;
					clipMode = MaskMode.Raw;
					return true;
				}

				return base.GetMaskInfo( ownerContext, out mask, out dataMode, out displayMode, out clipMode );
			}

			public override bool GetPadChar( object ownerContext, out char padChar )
			{
				if ( 0 != this.PadChar )
				{
					padChar = this.PadChar;
					return true;
				}

				return base.GetPadChar( ownerContext, out padChar );
			}

			public override Type GetDataType( object ownerContext )
			{
				if ( null != this.DataType )
					return this.DataType;

				return base.GetDataType( ownerContext );
			}

			public override object GetMinValue( object ownerContext )
			{
				if ( null != this.MinValue )
					return this.MinValue;

				return base.GetMinValue( ownerContext );
			}

			public override object GetMaxValue( object ownerContext )
			{
				if ( null != this.MaxValue )
					return this.MaxValue;

				return base.GetMaxValue( ownerContext );
			}

			public override void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
			{
				base.GetFormatInfo( ownerContext, out format, out provider );

				if ( null != this.FormatProvider )
					provider = this.FormatProvider;
			}

			public override IValueList GetValueList( object ownerContext )
			{
				if ( null != this.ValueList )
					return this.ValueList;

				return base.GetValueList( ownerContext );
			}

			public override bool MustSelectFromList( object ownerContext )
			{
				if ( DefaultableBoolean.Default != this.SelectFromListOnly )
					return DefaultableBoolean.True == this.SelectFromListOnly;

				return base.MustSelectFromList( ownerContext );
			}

			public override bool MustDisplayFromList( object ownerContext )
			{
				if ( DefaultableBoolean.Default != this.DisplayFromListOnly )
					return DefaultableBoolean.True == this.DisplayFromListOnly;

				return base.MustDisplayFromList( ownerContext );
			}

			public override bool EnsureValueIsInList( object ownerContext )
			{
				if ( DefaultableBoolean.Default != this.ValueMustBeInList )
					return DefaultableBoolean.True == this.ValueMustBeInList;

				return base.EnsureValueIsInList( ownerContext );
			}

			public override bool GetAutoEdit( object ownerContext )
			{
				if ( DefaultableBoolean.Default != this.AutoEdit )
					return DefaultableBoolean.True == this.AutoEdit;

				return base.GetAutoEdit( ownerContext );
			}

			public override bool IsNullable( object ownerContext )
			{
				if ( DefaultableBoolean.Default != this.Nullable )
					return DefaultableBoolean.True == this.Nullable;

				return base.IsNullable( ownerContext );
			}

			public override bool IsReadOnly( object ownerContext )
			{
				if ( DefaultableBoolean.Default != this.ReadOnly )
					return DefaultableBoolean.True == this.ReadOnly;

				return base.IsReadOnly( ownerContext );
			}

			// a click on the control that already has the focus enters edit mode too
			public override void OnEditorMouseDown( EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e )
			{
				base.OnEditorMouseDown( embeddableElem, e );

				if ( ! e.EatMessage && ! this.host.Editor.IsInEditMode )
					this.host.EnterEditMode();
			}

			// the editor's text box lost the focus to another control: commit
			public override void OnLeaveEditor( EmbeddableEditorBase editor )
			{
				if ( ! this.host.ContainsFocus && ! this.host.IsDroppedDown )
					this.host.ExitEditMode( true, false );
			}
		}

		#endregion EditorHostOwner

		#region EditorHostUIElement

		// the control's element: the editor's element inside the borders
		private class EditorHostUIElement : ControlUIElementBase
		{
			private EditorHostControl host;
			private EmbeddableUIElementBase editorElement;

			public EditorHostUIElement( EditorHostControl host ) : base( host, host )
			{
				this.host = host;
			}

			protected override void PositionChildElements()
			{
				this.editorElement = this.host.Editor.GetEmbeddableElement( this, this.host.Owner, this.host, this.editorElement );

				this.ChildElements.Clear();
				this.editorElement.Rect = this.RectInsideBorders;
				this.ChildElements.Add( this.editorElement );
			}
		}

		#endregion EditorHostUIElement
	}
}
