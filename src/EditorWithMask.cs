using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>
	/// An embeddable editor that edits a value through an input mask. It draws the mask in the
	/// owner's control and takes the owner's key events: the keys are routed through its
	/// <see cref="KeyActionMappings"/> and typed characters fill the placeholders of the mask.
	/// </summary>
	/// <remarks>
	/// <p class="body">The mask comes from the owner (<see cref="EmbeddableEditorOwnerBase.GetMaskInfo"/>);
	/// when the owner gives none, a default mask for the data type is used. The editor edits
	/// strings, dates and numbers.</p>
	/// </remarks>
	public class EditorWithMask : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase
	{
		#region Constants

		/// <summary>
		/// A mask that starts with this sequence is localized: its date and time separators and
		/// its number characters ($ , . + -) take the characters of the culture.
		/// </summary>
		public const string LOCALIZED_ESCAPE_SEQUENCE = "{LOC}";

		#endregion // Constants

		#region Private Vars

		private Type						expectedType = null;
		private SpinButtonDisplayStyle		spinButtonDisplayStyle = SpinButtonDisplayStyle.None;
		private EditInfo					editInfo = null;
		private KeyActionMappings			keyActionMappings = null;
		private EditContextMenu				editContextMenu = null;
		private EditorCaretManager			caretManager = null;

		// The last element edited, for EnsureInEditMode.
		private EmbeddableUIElementBase		lastElementBeingEdited = null;

		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="EditorWithMask"/>.
		/// </summary>
		public EditorWithMask() : base()
		{
			this.InitializeEditor();
		}

		/// <summary>
		/// Initializes a new <see cref="EditorWithMask"/> with a default owner.
		/// </summary>
		/// <param name="defaultOwner">The owner that gives the settings other owners leave unset.</param>
		public EditorWithMask( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.InitializeEditor();
		}

		private void InitializeEditor()
		{
			this.editInfo = new EditInfo( this );
			this.caretManager = new EditorCaretManager( this );
			// Both constructors run this, so every editor has an edit info and a caret manager.
			this.caretManager.ShowCursor = true;
		}

		#endregion // Constructors

		#region Static Methods

		#region GetCultureChar

		/// <summary>
		/// Returns the character the culture uses for a mask character: the decimal separator for
		/// '.', the group separator for ',', the date separator for '/', the time separator for ':',
		/// the currency symbol for '$' and the signs for '-' and '+'. Any other character is
		/// returned as it is. Returns 0 when the culture has no such character.
		/// </summary>
		internal static char GetCultureChar( char c, IFormatProvider formatProvider )
		{
			// A null provider gives the current culture's format info.
			NumberFormatInfo numberFormat = NumberFormatInfo.GetInstance( formatProvider );
			DateTimeFormatInfo dateFormat = DateTimeFormatInfo.GetInstance( formatProvider );
			string s;

			switch ( c )
			{
				case '.':
					s = numberFormat.NumberDecimalSeparator;
					break;
				case ',':
					s = numberFormat.NumberGroupSeparator;
					break;
				case '/':
					s = dateFormat.DateSeparator;
					break;
				case ':':
					s = dateFormat.TimeSeparator;
					break;
				case '$':
					s = numberFormat.CurrencySymbol;
					break;
				case '-':
					s = numberFormat.NegativeSign;
					break;
				case '+':
					s = numberFormat.PositiveSign;
					break;
				default:
					return c;
			}

			// Only the first character of the culture string is used, so a currency symbol "kr"
			// maps '$' to 'k'. Callers get 0 when the culture string is empty.
			return null != s && s.Length > 0 ? s[ 0 ] : (char)0;
		}

		#endregion // GetCultureChar

		#region GetCultureAMPMDesignator

		/// <summary>
		/// Returns the AM or the PM designator of the culture; "AM" or "PM" when the culture has none.
		/// </summary>
		internal static string GetCultureAMPMDesignator( bool am, IFormatProvider formatProvider )
		{
			DateTimeFormatInfo dateFormat = DateTimeFormatInfo.GetInstance( formatProvider );
			string designator = am ? dateFormat.AMDesignator : dateFormat.PMDesignator;

			// An empty designator falls back to "AM" or "PM", so the mask always has text for the
			// designator.
			if ( null == designator || 0 == designator.Length )
				designator = am ? "AM" : "PM";

			return designator;
		}

		#endregion // GetCultureAMPMDesignator

		#region SupportsDataType

		/// <summary>
		/// Returns true for the data types the editor edits: strings, dates and numbers.
		/// </summary>
		/// <param name="type">The data type.</param>
		public static bool SupportsDataType( Type type )
		{
			if ( null == type )
				return false;

			return typeof( string ) == type || typeof( DateTime ) == type || MaskInfo.IsNumericType( type );
		}

		#endregion // SupportsDataType

		#region IsWithinRange

		/// <summary>
		/// True if the value lies within the minimum and the maximum (either may be null).
		/// </summary>
		internal static bool IsWithinRange( object value, object minValue, object maxValue )
		{
			IComparable comparable = value as IComparable;

			if ( null == comparable )
				return true;

			// Bounds are converted to the value's own type before comparing. A value that is not
			// IComparable always counts as in range.
			object min = EditorWithMask.ConvertForCompare( minValue, value.GetType() );
			object max = EditorWithMask.ConvertForCompare( maxValue, value.GetType() );

			try
			{
				if ( null != min && comparable.CompareTo( min ) < 0 )
					return false;

				if ( null != max && comparable.CompareTo( max ) > 0 )
					return false;
			}
			catch ( ArgumentException )
			{
			}

			// A bound that cannot be compared (ArgumentException) is ignored, and the value counts
			// as in range.
			return true;
		}

		/// <summary>
		/// True if the value lies within the owner's minimum and maximum.
		/// </summary>
		internal virtual bool IsValueInRange( object value, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return EditorWithMask.IsWithinRange( value, owner.GetMinValue( ownerContext ), owner.GetMaxValue( ownerContext ) );
		}

		private static object ConvertForCompare( object bound, Type type )
		{
			if ( null == bound || bound is DBNull )
				return null;

			if ( bound.GetType() == type )
				return bound;

			try
			{
				// Invariant culture, so a string bound such as "10.5" converts the same way under
				// every culture.
				return Convert.ChangeType( bound, type, CultureInfo.InvariantCulture );
			}
			catch ( Exception )
			{
				// A bound that cannot be converted becomes null, which means no limit on that
				// side.
				return null;
			}
		}

		#endregion // IsWithinRange

		#endregion // Static Methods

		#region Properties

		#region ExpectedType

		/// <summary>
		/// The type of the values the editor edits; when not set, the owner's data type is used.
		/// </summary>
		public override Type ExpectedType
		{
			get { return this.expectedType; }
			set { this.expectedType = value; }
		}

		#endregion // ExpectedType

		#region SpinButtonDisplayStyle

		/// <summary>
		/// Where the spin buttons are shown, if at all.
		/// </summary>
		public SpinButtonDisplayStyle SpinButtonDisplayStyle
		{
			get { return this.spinButtonDisplayStyle; }
			set
			{
				// Values outside the enum, combinations included, throw before anything changes.
				if ( ! Enum.IsDefined( typeof( SpinButtonDisplayStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( SpinButtonDisplayStyle ) );

				if ( this.spinButtonDisplayStyle != value )
				{
					this.spinButtonDisplayStyle = value;

					// The child elements are rebuilt only on a change, so the spin buttons appear
					// or disappear.
					if ( null != this.ElementBeingEdited )
						this.ElementBeingEdited.DirtyChildElements( true );
				}
			}
		}

		#endregion // SpinButtonDisplayStyle

		#region EditInfo

		/// <summary>
		/// The edit engine: caret, selection, clipboard and spinning of the mask being edited.
		/// </summary>
		public EditInfo EditInfo
		{
			get { return this.editInfo; }
		}

		#endregion // EditInfo

		#region KeyActionMappings

		/// <summary>
		/// The mappings of keys to <see cref="MaskedEditAction"/>s.
		/// </summary>
		public KeyActionMappings KeyActionMappings
		{
			get
			{
				// Created on first use; the same instance is returned after that.
				if ( null == this.keyActionMappings )
					this.keyActionMappings = new KeyActionMappings();

				return this.keyActionMappings;
			}
		}

		#endregion // KeyActionMappings

		#region EditContextMenu

		internal EditContextMenu EditContextMenu
		{
			get
			{
				if ( null == this.editContextMenu )
					this.editContextMenu = new EditContextMenu( this );

				return this.editContextMenu;
			}
		}

		#endregion // EditContextMenu

		#region MaskedEditElementBeingEdited

		/// <summary>
		/// The <see cref="EditorWithMaskEmbeddableUIElement"/> of the element being edited: the
		/// element itself, or the one it contains (the date editor's element contains one).
		/// </summary>
		internal EditorWithMaskEmbeddableUIElement MaskedEditElementBeingEdited
		{
			get
			{
				EmbeddableUIElementBase element = this.ElementBeingEdited;

				if ( null == element )
					return null;

				EditorWithMaskEmbeddableUIElement maskedElement = element as EditorWithMaskEmbeddableUIElement;

				if ( null != maskedElement )
					return maskedElement;

				maskedElement = element.GetDescendant( typeof( EditorWithMaskEmbeddableUIElement ) ) as EditorWithMaskEmbeddableUIElement;

				// The contained element may not exist until the child elements are built.
				// VerifyChildElements creates them and the search runs again. Without a control
				// element, null is returned.
				if ( null == maskedElement && null != element.ControlElement )
				{
					element.VerifyChildElements( true );
					maskedElement = element.GetDescendant( typeof( EditorWithMaskEmbeddableUIElement ) ) as EditorWithMaskEmbeddableUIElement;
				}

				return maskedElement;
			}
		}

		#endregion // MaskedEditElementBeingEdited

		#region SelectedTextBackColor / SelectedTextForeColor

		internal Color SelectedTextBackColor
		{
			get { return SystemColors.Highlight; }
		}

		internal Color SelectedTextForeColor
		{
			get { return SystemColors.HighlightText; }
		}

		#endregion // SelectedTextBackColor / SelectedTextForeColor

		#region Focus

		/// <summary>
		/// Returns false: the editor draws in its owner's control and has no control of its own.
		/// </summary>
		public override bool CanFocus
		{
			get { return false; }
		}

		/// <summary>
		/// True if the editor is in edit mode and the owner's control has the focus.
		/// </summary>
		public override bool Focused
		{
			get
			{
				Control control = this.EditControl;
				return null != control && control.ContainsFocus;
			}
		}

		/// <summary>
		/// Gives the focus to the owner's control of the element being edited.
		/// </summary>
		/// <returns>True if the control has the focus.</returns>
		public override bool Focus()
		{
			Control control = this.EditControl;

			if ( null == control )
				return false;

			// ContainsFocus is tested first, so focus is not taken from a child control that
			// already has it.
			return control.ContainsFocus || control.Focus();
		}

		private Control EditControl
		{
			get
			{
				// Outside edit mode there is no control, so Focused and Focus both return false.
				if ( ! this.IsInEditMode )
					return null;

				EmbeddableUIElementBase element = this.ElementBeingEdited;

				return null != element && null != element.Owner ? element.Owner.GetControl( element.OwnerContext ) : null;
			}
		}

		/// <summary>
		/// Returns true: the editor takes the owner's key events while in edit mode.
		/// </summary>
		protected override bool WantsOwnerKeyEvents
		{
			get { return true; }
		}

		#endregion // Focus

		#region Selection

		/// <summary>
		/// Returns true: the text of the mask can be selected.
		/// </summary>
		public override bool SupportsSelectableText
		{
			get { return true; }
		}

		/// <summary>
		/// The position of the first selected character.
		/// </summary>
		protected override int SelectionStartInternal
		{
			get { return this.editInfo.SelectionStart; }
			set { this.editInfo.SelectionStart = value; }
		}

		/// <summary>
		/// The number of selected characters.
		/// </summary>
		protected override int SelectionLengthInternal
		{
			get { return this.editInfo.SelectionLength; }
			set { this.editInfo.SelectionLength = value; }
		}

		/// <summary>
		/// The selected text; setting it replaces the selection as if the text were typed.
		/// </summary>
		protected override string SelectedTextInternal
		{
			get { return this.editInfo.SelectedText; }
			set
			{
				// The setter does nothing when the edit info is uninitialized or read-only. A null
				// value pastes an empty string.
				if ( this.editInfo.IsInitialized && ! this.editInfo.ReadOnly )
					this.editInfo.PasteText( null != value ? value : string.Empty );
			}
		}

		/// <summary>
		/// The number of display characters of the mask.
		/// </summary>
		protected override int TextLengthInternal
		{
			get { return this.editInfo.GetTotalNumberOfDisplayChars(); }
		}

		#endregion // Selection

		#region CurrentEditText

		/// <summary>
		/// The text being edited, with its literals.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				if ( ! this.IsInEditMode )
					throw new InvalidOperationException( SR.GetString( "LE_InvalidOperationException_141" ) );

				return this.GetText( MaskMode.IncludeLiterals );
			}
		}

		#endregion // CurrentEditText

		#region Value

		/// <summary>
		/// The value of the element being edited, as the owner's data type.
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
					throw new ArgumentException( SR.GetString( "LE_ArgumentException_15" ) );

				// The value passes through the data filter from owner to editor before it reaches
				// the mask. In edit mode the element being edited is not null.
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor,
					this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

				this.SetEditorValueInternal( value );
			}
		}

		/// <summary>
		/// Puts a value into the mask being edited.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override void SetEditorValueInternal( object newVal )
		{
			if ( ! this.IsInEditMode )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_15" ) );

			this.editInfo.Value = newVal;
		}

		#endregion // Value

		#endregion // Properties

		#region Masks

		#region GetDefaultInputMask

		/// <summary>
		/// Returns the mask used when the owner gives none. This implementation returns null,
		/// in which case the mask is chosen by the data type.
		/// </summary>
		/// <param name="formatProvider">The format provider of the value.</param>
		protected internal virtual string GetDefaultInputMask( IFormatProvider formatProvider )
		{
			return null;
		}

		/// <summary>
		/// Returns the mask used when the owner gives none: <see cref="GetDefaultInputMask(IFormatProvider)"/>,
		/// else a mask for the data type.
		/// </summary>
		internal string GetDefaultInputMask( Type dataType, IFormatProvider formatProvider )
		{
			// A derived class's non-empty default wins over the per-type mask; an empty string
			// counts as none.
			string mask = this.GetDefaultInputMask( formatProvider );

			if ( null != mask && mask.Length > 0 )
				return mask;

			if ( typeof( DateTime ) == dataType )
				return this.CalcDefaultDateMask( formatProvider );

			// The digit counts fit the largest value of each type: 255 has 3 digits, 2147483647
			// has 10, long's maximum has 19 and ulong's has 20. Signed types add '-'.
			if ( typeof( byte ) == dataType )
				return "nnn";
			if ( typeof( sbyte ) == dataType )
				return "-nnn";
			if ( typeof( short ) == dataType )
				return "-nnnnn";
			if ( typeof( ushort ) == dataType )
				return "nnnnn";
			if ( typeof( int ) == dataType )
				return "-nnnnnnnnnn";
			if ( typeof( uint ) == dataType )
				return "nnnnnnnnnn";
			if ( typeof( long ) == dataType )
				return "-nnnnnnnnnnnnnnnnnnn";
			if ( typeof( ulong ) == dataType )
				return "nnnnnnnnnnnnnnnnnnnn";
			// 12 integer and 2 decimal places for decimal; double and float get 4 decimal places.
			if ( typeof( decimal ) == dataType )
				return "-nnnnnnnnnnnn.nn";
			if ( typeof( double ) == dataType || typeof( float ) == dataType )
				return "-nnnnnnnnnnnn.nnnn";

			// Other types, string included, get no default mask.
			return null;
		}

		#endregion // GetDefaultInputMask

		#region CalcDefaultDateMask

		/// <summary>
		/// Returns a localized date mask in the order of the culture's short date pattern, for
		/// example "{LOC}mm/dd/yyyy" for en-US or "{LOC}dd/mm/yyyy" for de-DE (where the date
		/// separator is '.').
		/// </summary>
		/// <param name="formatProvider">The format provider of the culture.</param>
		internal string CalcDefaultDateMask( IFormatProvider formatProvider )
		{
			DateTimeFormatInfo dateFormat = DateTimeFormatInfo.GetInstance( formatProvider );
			string pattern = null != dateFormat.ShortDatePattern ? dateFormat.ShortDatePattern : string.Empty;

			string[] parts = new string[ 3 ];
			int partCount = 0;
			bool day = false, month = false, year = false;
			bool inQuote = false;

			// Quoted text is literal and skipped. For "dddd, MMMM d, yyyy" the loop yields mm, dd
			// and yyyy, giving "{LOC}mm/dd/yyyy". The parts are always joined with '/', which the
			// localized mask maps to the culture's date separator.
			for ( int i = 0; i < pattern.Length; i++ )
			{
				char c = pattern[ i ];

				if ( '\'' == c || '"' == c )
				{
					inQuote = ! inQuote;
					continue;
				}

				if ( inQuote )
					continue;

				if ( 'd' == c && ! day )
				{
					int run = EditorWithMask.RunLength( pattern, i );

					// "ddd" and "dddd" are day names, not days.
					//
					if ( run <= 2 )
					{
						day = true;
						parts[ partCount++ ] = "dd";
					}

					// The whole run is skipped even when it is a day name. Otherwise the tail of
					// "dddd" would be read again and its last "dd" taken as the day.
					i += run - 1;
				}
				else if ( 'M' == c && ! month )
				{
					month = true;
					// Any month run ("M" through "MMMM") becomes the two-digit "mm", so a pattern
					// with month names still gives a numeric month.
					parts[ partCount++ ] = "mm";
					i += EditorWithMask.RunLength( pattern, i ) - 1;
				}
				else if ( 'y' == c && ! year )
				{
					int run = EditorWithMask.RunLength( pattern, i );

					year = true;
					// Only a run of exactly two gives "yy"; "y", "yyy" and "yyyy" all give "yyyy".
					parts[ partCount++ ] = 2 == run ? "yy" : "yyyy";
					i += run - 1;
				}

				// Each part is taken at most once, so the third part ends the scan.
				if ( 3 == partCount )
					break;
			}

			// With fewer than three parts, an empty pattern included, the mask falls back to
			// month/day/year.
			if ( 3 != partCount )
				return EditorWithMask.LOCALIZED_ESCAPE_SEQUENCE + "mm/dd/yyyy";

			return EditorWithMask.LOCALIZED_ESCAPE_SEQUENCE + parts[ 0 ] + "/" + parts[ 1 ] + "/" + parts[ 2 ];
		}

		private static int RunLength( string text, int start )
		{
			int end = start;

			while ( end < text.Length && text[ end ] == text[ start ] )
				end++;

			return end - start;
		}

		#endregion // CalcDefaultDateMask

		#region GetText

		/// <summary>
		/// Returns the text of the mask being edited in the mask mode.
		/// </summary>
		/// <param name="maskMode">Which characters the text includes.</param>
		public string GetText( MaskMode maskMode )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			MaskInfo maskInfo = null != element ? element.MaskInfo : null;

			// Without mask info this throws the same exception as being outside edit mode.
			if ( null == maskInfo )
				throw new InvalidOperationException( SR.GetString( "LE_InvalidOperationException_141" ) );

			return maskInfo.GetText( maskMode );
		}

		#endregion // GetText

		#endregion // Masks

		#region Edit mode

		#region EnsureInEditMode

		/// <summary>
		/// Enters edit mode again on the element last edited when the editor is not in edit mode.
		/// </summary>
		internal void EnsureInEditMode()
		{
			if ( this.IsInEditMode )
				return;

			EmbeddableUIElementBase element = this.lastElementBeingEdited;

			// A disposed element cannot be edited again. Entry may also be cancelled, which the
			// check after it turns into an exception.
			if ( null != element && ! element.Disposed )
				this.EnterEditMode( element );

			if ( ! this.IsInEditMode )
				throw new InvalidOperationException( SR.GetString( "LE_InvalidOperationException_141" ) );
		}

		#endregion // EnsureInEditMode

		#region OnBeforeEnterEditMode

		/// <summary>
		/// Called before edit mode is entered.
		/// </summary>
		protected override void OnBeforeEnterEditMode( ref bool cancel )
		{
			base.OnBeforeEnterEditMode( ref cancel );

			// Only an entry that is not cancelled replaces the element that EnsureInEditMode
			// returns to.
			if ( ! cancel )
				this.lastElementBeingEdited = this.ElementBeingEdited;
		}

		#endregion // OnBeforeEnterEditMode

		#region OnAfterEnterEditMode

		/// <summary>
		/// Called after edit mode is entered: the mask takes the owner's value and the caret goes
		/// to the start.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
			// The element takes the owner's mask and value before the edit info initializes from
			// it. The base is called last, so whatever it raises sees an initialized edit info.
			EditorWithMaskEmbeddableUIElement maskedElement = this.MaskedEditElementBeingEdited;

			if ( null != maskedElement )
				maskedElement.SyncOwnerInfo( true );

			this.editInfo.Initialize();

			if ( null != this.ElementBeingEdited )
				this.ElementBeingEdited.DirtyChildElements( true );

			base.OnAfterEnterEditMode();
		}

		#endregion // OnAfterEnterEditMode

		#region OnAfterExitEditMode

		/// <summary>
		/// Called after edit mode is exited: the element shows the owner's value again.
		/// </summary>
		protected override void OnAfterExitEditMode()
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;

			if ( null != element && ! element.Disposed )
				element.DirtyChildElements( true );

			base.OnAfterExitEditMode();
		}

		#endregion // OnAfterExitEditMode

		#endregion // Edit mode

		#region Keys

		#region IsInputKey

		/// <summary>
		/// True for the keys the key action mappings map in the current state, while in edit mode.
		/// </summary>
		public override bool IsInputKey( Keys keyData )
		{
			if ( ! this.IsInEditMode )
				return false;

			// Mappings depend on the edit state, so a key can be an input key in one state and not
			// in another.
			return this.KeyActionMappings.IsKeyMapped( keyData, (long)this.editInfo.CurrentState );
		}

		#endregion // IsInputKey

		#region OnOwnerKeyDown

		/// <summary>
		/// Performs the actions the key action mappings map the key to.
		/// </summary>
		protected override void OnOwnerKeyDown( object sender, KeyEventArgs e )
		{
			if ( ! this.IsInEditMode )
				return;

			// The editor's KeyDown goes out first, so a handler can claim the key through Handled.
			// A handler may also end edit mode, so both are checked again.
			this.RaiseKeyDownEvent( e );

			if ( e.Handled || ! this.IsInEditMode )
				return;

			EmbeddableUIElementBase element = this.ElementBeingEdited;

			// A key the owner maps itself is left to the owner and never reaches the mask. In edit
			// mode the element being edited is not null.
			if ( null != element.Owner && element.Owner.IsKeyMapped( e.KeyData, element ) )
				return;

			if ( this.editInfo.ProcessKeyDown( e.KeyData, this.KeyActionMappings ) )
				e.Handled = true;
		}

		#endregion // OnOwnerKeyDown

		#region OnOwnerKeyPress

		/// <summary>
		/// Enters a typed character into the mask.
		/// </summary>
		protected override void OnOwnerKeyPress( object sender, KeyPressEventArgs e )
		{
			if ( ! this.IsInEditMode )
				return;

			this.RaiseKeyPressEvent( e );

			if ( e.Handled || ! this.IsInEditMode )
				return;

			// Control characters (Backspace, Ctrl+C...) are handled as keys.
			//
			if ( char.IsControl( e.KeyChar ) )
				return;

			this.editInfo.ProcessChar( e.KeyChar );
			// Every non-control character is marked handled, whether or not the mask accepts it,
			// so the owner never receives it.
			e.Handled = true;
		}

		#endregion // OnOwnerKeyPress

		#region OnOwnerKeyUp

		/// <summary>
		/// Raises the KeyUp event of the editor.
		/// </summary>
		protected override void OnOwnerKeyUp( object sender, KeyEventArgs e )
		{
			if ( this.IsInEditMode )
				this.RaiseKeyUpEvent( e );
		}

		#endregion // OnOwnerKeyUp

		#endregion // Keys

		#region Context menu

		internal void ContextMenu_CutEventHandler()
		{
			// Context menu commands do nothing outside edit mode.
			if ( this.IsInEditMode )
				this.editInfo.Cut();
		}

		internal void ContextMenu_CopyEventHandler()
		{
			if ( this.IsInEditMode )
				this.editInfo.Copy();
		}

		internal void ContextMenu_PasteEventHandler()
		{
			if ( this.IsInEditMode )
				this.editInfo.Paste();
		}

		internal void ContextMenu_SelectAllEventHandler()
		{
			if ( this.IsInEditMode )
				this.editInfo.SelectAll();
		}

		#endregion // Context menu

		#region EditInfo notifications

		/// <summary>
		/// Called by the edit info after the characters changed.
		/// </summary>
		internal void OnEditInfoValueChanged()
		{
			// The element is dirtied before the event, so handlers see a repaint already pending.
			this.DirtyEditElement();
			this.RaiseValueChangedEvent();
		}

		/// <summary>
		/// Called by the edit info after the caret or the selection changed.
		/// </summary>
		internal void OnEditInfoSelectionChanged()
		{
			this.DirtyEditElement();
			this.RaiseSelectionChangedEvent();
		}

		private void DirtyEditElement()
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;

			if ( null != element && ! element.Disposed )
				element.DirtyChildElements( true );
		}

		/// <summary>
		/// Places the system caret.
		/// </summary>
		internal void SetCaretRect( Rectangle caretRect )
		{
			// No caret is placed after the editor is disposed.
			if ( null != this.caretManager && ! this.caretManager.Disposed )
				this.caretManager.CaretRect = caretRect;
		}

		#endregion // EditInfo notifications

		#region Appearance

		/// <summary>
		/// Resolves the appearance of the element from the owner, with the colors of a text box
		/// where the owner sets none.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps,
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement )
		{
			if ( null != maskedEditEmbeddableElement && null != maskedEditEmbeddableElement.Owner )
				maskedEditEmbeddableElement.Owner.ResolveAppearance( maskedEditEmbeddableElement.OwnerContext,
					ref appData, ref requestedProps, EmbeddableEditorArea.Default, maskedEditEmbeddableElement.IsHotTracking );

			// The owner resolves first. Only the colors it left requested get the text box colors,
			// and each flag is cleared once its color is set.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorDisabled ) )
			{
				appData.BackColorDisabled = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) )
			{
				appData.ForeColorDisabled = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}
		}

		/// <summary>
		/// Resolves the appearance of the prompt characters from the owner.
		/// </summary>
		internal void ResolvePromptCharAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps,
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement )
		{
			// No defaults are applied here; flags the owner leaves set stay requested for the
			// caller.
			if ( null != maskedEditEmbeddableElement && null != maskedEditEmbeddableElement.Owner )
				maskedEditEmbeddableElement.Owner.ResolveAppearance( maskedEditEmbeddableElement.OwnerContext,
					ref appData, ref requestedProps, EmbeddableEditorArea.Prompt, maskedEditEmbeddableElement.IsHotTracking );
		}

		#endregion // Appearance

		#region Types

		/// <summary>
		/// True for the types the editor edits.
		/// </summary>
		public override bool CanEditType( Type type )
		{
			// With a data filter any type is accepted; the filter does the conversion.
			if ( null != this.DataFilter )
				return true;

			return EditorWithMask.SupportsDataType( type );
		}

		/// <summary>
		/// True for the types the editor renders.
		/// </summary>
		public override bool CanRenderType( Type type )
		{
			if ( null != this.DataFilter )
				return true;

			return EditorWithMask.SupportsDataType( type );
		}

		#endregion // Types

		#region Elements and size

		/// <summary>
		/// Returns the type of the editor's embeddable element.
		/// </summary>
		public override Type GetEmbeddableElementType()
		{
			return typeof( EditorWithMaskEmbeddableUIElement );
		}

		/// <summary>
		/// Returns the element that shows the editor, reusing the previous element when it fits.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip,
			EmbeddableUIElementBase previousElement )
		{
			// The previous element is reused when it is the one being edited, so its edit state
			// survives. It is also reused when it is exactly EditorWithMaskEmbeddableUIElement (a
			// subclass does not match) under the same parent. Anything else gets a new element.
			if ( null != previousElement
				&& ( previousElement == this.ElementBeingEdited
					|| ( previousElement.GetType() == typeof( EditorWithMaskEmbeddableUIElement ) && previousElement.Parent == parentElement ) ) )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}

			return new EditorWithMaskEmbeddableUIElement( parentElement, owner, this, ownerContext,
				includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		/// <summary>
		/// Returns the size that shows the whole mask, with the borders, padding and buttons.
		/// </summary>
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth )
		{
			// With no owner there is nothing to measure.
			if ( null == owner )
				return Size.Empty;

			MaskInfo maskInfo = new MaskInfo( this, owner, ownerContext );
			Size textSize = maskInfo.CalcFullSize();
			maskInfo.DirtyDisplayCharLocations();

			// The edit area leaves a seventh of the height before the first character, and the
			// caret takes a pixel after the last one.
			//
			Size size = new Size( textSize.Width + ( textSize.Height + 6 ) / 7 + 2, textSize.Height );

			Size padding;
			if ( owner.GetPadding( ownerContext, out padding ) )
			{
				// Padding applies to both sides: a padding of (2, 1) adds 4 to the width and 2 to
				// the height.
				size.Width += padding.Width * 2;
				size.Height += padding.Height * 2;
			}

			// An editor whose element holds this editor's element adds its own borders.
			//
			if ( includeBorders && typeof( EditorWithMaskEmbeddableUIElement ) == this.GetEmbeddableElementType() )
				this.AdjustSizeForOwnerBorders( owner, ownerContext, ref size );

			if ( ! valueOnly )
			{
				if ( SpinButtonDisplayStyle.None != this.SpinButtonDisplayStyle )
					size.Width += SystemInformation.VerticalScrollBarWidth;

				size.Width += this.CalculateButtonExtent( owner, ownerContext );
			}

			return size;
		}

		#region AdjustSizeForOwnerBorders

		protected void AdjustSizeForOwnerBorders(EmbeddableEditorOwnerBase owner, object ownerContext, ref Size size)
		{

			EmbeddableElementDisplayStyle appearanceStyle = owner.GetDisplayStyle( ownerContext );

			if ( appearanceStyle == EmbeddableElementDisplayStyle.Office2000 )
			{
				// Office2000 adds 2 pixels on each side; OfficeXP and Office2003 add 1.
				size.Height += 4;
				size.Width  += 4;
			}
			else if ( appearanceStyle == EmbeddableElementDisplayStyle.OfficeXP ||
				appearanceStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
				size.Height += 2;
				size.Width  += 2;
			}
			else
			{
				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
				// Other styles take the widths of the owner's border style on all four sides.
				owner.GetBorderStyle( ownerContext, out borderStyle );

				UIElementBorderWidths widths = Infragistics.Win.DrawUtility.CalculateBorderWidths( borderStyle, 
					System.Windows.Forms.Border3DSide.All );

				size.Width += widths.Left + widths.Right;
				size.Height += widths.Top + widths.Bottom;
			}
		}

		#endregion // AdjustSizeForOwnerBorders

		#endregion // Elements and size

		#region Clone / InitializeFrom

		/// <summary>
		/// Creates a copy of the editor with the default owner.
		/// </summary>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			EditorWithMask editor = new EditorWithMask( defaultOwner );
			editor.InitializeFrom( this );
			return editor;
		}

		/// <summary>
		/// Copies the settings of another editor.
		/// </summary>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			EditorWithMask sourceEditor = source as EditorWithMask;

			if ( null != sourceEditor )
			{
				// A source of another editor type leaves these fields unchanged.
				this.expectedType = sourceEditor.expectedType;
				this.spinButtonDisplayStyle = sourceEditor.spinButtonDisplayStyle;
			}
		}

		#endregion // Clone / InitializeFrom

		#region Values

		/// <summary>
		/// Returns the value the mask being edited holds: a value of the data type, null when
		/// nothing is entered, or the text when the characters do not make a value.
		/// </summary>
		protected override object GetEditorValue()
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			MaskInfo maskInfo = null != element ? element.MaskInfo : null;

			if ( null == maskInfo )
				return null;

			bool isValid;
			// Validity is not reported here, so an invalid entry returns whatever the mask info
			// gives, the text included.
			return maskInfo.GetValue( out isValid );
		}

		/// <summary>
		/// Returns the text of the mask being edited in its display mode.
		/// </summary>
		protected override string GetDisplayValue()
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			MaskInfo maskInfo = null != element ? element.MaskInfo : null;

			if ( null == maskInfo )
				return null;

			return maskInfo.GetText( maskInfo.DisplayMode );
		}

		/// <summary>
		/// Converts the editor's value to the owner's data type.
		/// </summary>
		protected override object GetAutoConvertedDestinationValue( ConversionDirection direction, object sourceVal,
			Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( ConversionDirection.EditorToOwner != direction )
				return base.GetAutoConvertedDestinationValue( direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext );

			isValidConversion = true;

			// Null and DBNull pass through as valid, and so does any value when the owner has no
			// data type.
			if ( null == sourceVal || sourceVal is DBNull || null == owner.GetDataType( ownerContext ) )
				return sourceVal;

			object value = this.ValueToDataValue( sourceVal, owner, ownerContext );

			// A value that cannot be converted to the data type comes back null and marks the
			// conversion invalid.
			if ( null == value )
				isValidConversion = false;

			return value;
		}

		/// <summary>
		/// A value for the owner is valid when the characters make a value of the data type, it
		/// is not null unless the owner allows null, and it lies within the owner's minimum and
		/// maximum.
		/// </summary>
		protected override bool IsDestinationValueValid( ConversionDirection direction, object destinationVal,
			EmbeddableEditorOwnerBase owner, object ownerContext, out string message )
		{
			if ( ConversionDirection.EditorToOwner != direction )
				return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );

			message = string.Empty;

			EditorWithMaskEmbeddableUIElement element = this.MaskedEditElementBeingEdited;
			MaskInfo maskInfo = null != element ? element.MaskInfo : null;

			if ( null != maskInfo )
			{
				bool isValid;
				maskInfo.GetValue( out isValid );

				// An incomplete mask fails first and is the only case that sets a message. Every
				// other false result leaves the message empty.
				if ( ! isValid )
				{
					message = SR.GetString( "LE_Exception_140" );
					return false;
				}
			}

			// An empty value is valid only when the owner allows null; it is never range-checked.
			if ( null == destinationVal || destinationVal is DBNull )
				return owner.IsNullable( ownerContext );

			return this.IsValueInRange( destinationVal, owner, ownerContext );
		}

		#endregion // Values

		#region Accessibility

		/// <summary>
		/// Creates the accessible object of an element of the editor.
		/// </summary>
		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new EditorWithMaskAccessibleObject( parent, this, owner, ownerContext ).AccessibleObject;
		}

		#region EditorWithMaskAccessibleObject

		/// <summary>
		/// The accessible object of an <see cref="EditorWithMask"/>'s element: an editable text
		/// with the editor buttons as children.
		/// </summary>
		protected class EditorWithMaskAccessibleObject : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase.EditorWithButtonsAccessibleObject
		{
			/// <summary>
			/// Initializes a new <see cref="EditorWithMaskAccessibleObject"/>.
			/// </summary>
			/// <param name="parent">The parent accessible object.</param>
			/// <param name="editor">The editor.</param>
			/// <param name="owner">The owner.</param>
			/// <param name="ownerContext">The owner context.</param>
			public EditorWithMaskAccessibleObject( AccessibleObject parent, EditorWithMask editor, EmbeddableEditorOwnerBase owner, object ownerContext )
				: base( parent, editor, owner, ownerContext )
			{
			}

			/// <summary>
			/// Returns <see cref="AccessibleRole.Text"/>.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Text; }
			}

			/// <summary>
			/// Returns the number of editor buttons.
			/// </summary>
			public override int GetChildCount()
			{
				return this.ButtonLeftCount + this.ButtonRightCount;
			}

			/// <summary>
			/// Returns the editor button at the index: the left buttons, then the right buttons.
			/// </summary>
			public override AccessibleObject GetChild( int index )
			{
				if ( index < 0 )
					return null;

				if ( index < this.ButtonLeftCount )
					return this.GetEditorButtonLeft( index );

				// With two left buttons and one right, indices 0 and 1 are left buttons, 2 is the
				// right button at 0, and 3 is null.
				index -= this.ButtonLeftCount;

				if ( index < this.ButtonRightCount )
					return this.GetEditorButtonRight( index );

				return null;
			}
		}

		#endregion // EditorWithMaskAccessibleObject

		#endregion // Accessibility

		#region OnDispose

		/// <summary>
		/// Releases the caret manager and the context menu.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.caretManager )
			{
				this.caretManager.Dispose();
				// Nulled after disposal so SetCaretRect and a second dispose skip it.
				this.caretManager = null;
			}

			if ( null != this.editContextMenu )
			{
				this.editContextMenu.Dispose();
				this.editContextMenu = null;
			}

			base.OnDispose();
		}

		#endregion // OnDispose
	}
}
