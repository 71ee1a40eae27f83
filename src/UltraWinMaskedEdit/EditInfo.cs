using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The edit engine of an <see cref="EditorWithMask"/> over the display characters of the
	/// element being edited: the caret, the selection and its pivot, insert and overwrite mode,
	/// the actions of the key action mappings, deleting, the clipboard and spinning.
	/// </summary>
	/// <remarks>
	/// <p class="body">Positions are overall indexes of the display characters of all the
	/// sections, from 0 (before the first character) to the number of display characters
	/// (after the last one). The selection runs from the pivot to the caret.</p>
	/// </remarks>
	public class EditInfo
	{
		#region Private Vars

		private EditorWithMask		maskedEdit = null;
		/// <summary>
		/// The caret and pivot are stored unclamped and read through ClampPosition, because the
		/// number of display characters can change under them.
		/// </summary>
		private int					caret = 0;
		private int					pivot = 0;
		private bool				insertMode = true;

		private InvalidCharEventHandler			invalidCharHandler = null;
		private InvalidOperationEventHandler	invalidOperationHandler = null;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="EditInfo"/> for the editor.
		/// </summary>
		internal EditInfo( EditorWithMask maskedEdit )
		{
			this.maskedEdit = maskedEdit;
		}

		#endregion // Constructor

		#region Events

		/// <summary>
		/// Occurs when a typed character does not fit the mask.
		/// </summary>
		public event InvalidCharEventHandler InvalidChar
		{
			add { this.invalidCharHandler = (InvalidCharEventHandler)Delegate.Combine( this.invalidCharHandler, value ); }
			remove { this.invalidCharHandler = (InvalidCharEventHandler)Delegate.Remove( this.invalidCharHandler, value ); }
		}

		/// <summary>
		/// Occurs when an edit operation breaks the rules of the mask or the editor is read-only.
		/// </summary>
		public event InvalidOperationEventHandler InvalidOperation
		{
			add { this.invalidOperationHandler = (InvalidOperationEventHandler)Delegate.Combine( this.invalidOperationHandler, value ); }
			remove { this.invalidOperationHandler = (InvalidOperationEventHandler)Delegate.Remove( this.invalidOperationHandler, value ); }
		}

		/// <summary>
		/// Raises the <see cref="InvalidChar"/> event and beeps unless the handler says not to.
		/// </summary>
		protected virtual void OnInvalidChar( InvalidCharEventArgs e )
		{
			if ( null != this.invalidCharHandler )
				this.invalidCharHandler( this.maskedEdit, e );

			if ( e.Beep )
				EditInfo.Beep();
		}

		/// <summary>
		/// Raises the <see cref="InvalidOperation"/> event and beeps unless the handler says not to.
		/// </summary>
		protected virtual void OnInvalidOperation( InvalidOperationEventArgs e )
		{
			if ( null != this.invalidOperationHandler )
				this.invalidOperationHandler( this.maskedEdit, e );

			if ( e.Beep )
				EditInfo.Beep();
		}

		private void RaiseInvalidChar( char c, DisplayCharBase displayChar )
		{
			this.OnInvalidChar( new InvalidCharEventArgs( c, displayChar ) );
		}

		private void RaiseInvalidOperation( string messageKey )
		{
			this.OnInvalidOperation( new InvalidOperationEventArgs( SR.GetString( messageKey ) ) );
		}

		// True if the mask is being edited and may be changed; raises InvalidOperation when
		// the editor is read-only.
		//
		private bool CanChangeContent()
		{
			// Not being in edit mode refuses silently. Only read-only raises InvalidOperation.
			if ( ! this.IsInitialized )
				return false;

			if ( this.ReadOnly )
			{
				this.RaiseInvalidOperation( "LE_MaskedEdit_ReadOnly" );
				return false;
			}

			return true;
		}

		private static void Beep()
		{
			// A failure to play the sound is swallowed, so a refused character never throws.
			try
			{
				UltraControlBase.PlaySound( SoundEvents.Asterisk );
			}
			catch ( Exception )
			{
			}
		}

		#endregion // Events

		#region Properties

		#region MaskInfo

		/// <summary>
		/// The mask info of the element being edited, or null when the editor is not in edit mode.
		/// </summary>
		internal MaskInfo MaskInfo
		{
			get
			{
				if ( null == this.maskedEdit || ! this.maskedEdit.IsInEditMode )
					return null;

				EditorWithMaskEmbeddableUIElement element = this.maskedEdit.MaskedEditElementBeingEdited;

				return null != element ? element.MaskInfo : null;
			}
		}

		private DisplayCharBase[] DisplayChars
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				// An empty array when not editing, so callers loop zero times.
				return null != maskInfo ? maskInfo.DisplayChars : new DisplayCharBase[ 0 ];
			}
		}

		#endregion // MaskInfo

		#region IsInitialized

		/// <summary>
		/// True if the editor is in edit mode on a mask that has display characters.
		/// </summary>
		public bool IsInitialized
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				return null != maskInfo && maskInfo.TotalDisplayChars > 0;
			}
		}

		#endregion // IsInitialized

		#region ReadOnly

		/// <summary>
		/// True if the owner does not allow the value to be changed.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;

				if ( null == maskInfo || null == maskInfo.Owner )
					return true;

				// A disabled owner counts as read-only, as does having no mask info or owner.
				return maskInfo.Owner.IsReadOnly( maskInfo.OwnerContext ) || ! maskInfo.Owner.IsEnabled( maskInfo.OwnerContext );
			}
		}

		#endregion // ReadOnly

		#region InsertMode

		/// <summary>
		/// True to insert typed characters, false to overwrite.
		/// </summary>
		public bool InsertMode
		{
			get { return this.insertMode; }
			set { this.insertMode = value; }
		}

		#endregion // InsertMode

		#region Caret and selection

		/// <summary>
		/// The position of the caret.
		/// </summary>
		public int CaretPosition
		{
			get { return this.ClampPosition( this.caret ); }
			set
			{
				this.SetCaret( value );
				// Setting the caret collapses the selection onto it.
				this.pivot = this.caret;
				this.OnSelectionChanged();
			}
		}

		/// <summary>
		/// The position the selection extends from to the caret.
		/// </summary>
		public int PivotPosition
		{
			get { return this.ClampPosition( this.pivot ); }
		}

		/// <summary>
		/// The position of the first selected character.
		/// </summary>
		public int SelectionStart
		{
			get { return Math.Min( this.CaretPosition, this.PivotPosition ); }
			set
			{
				// Keeps the length. The selection becomes forward, with the caret at its end.
				this.Select( value, this.SelectionLength );
			}
		}

		/// <summary>
		/// The number of selected characters.
		/// </summary>
		public int SelectionLength
		{
			get { return Math.Abs( this.CaretPosition - this.PivotPosition ); }
			set { this.Select( this.SelectionStart, value ); }
		}

		/// <summary>
		/// True if any character is selected.
		/// </summary>
		public bool IsAnyTextSelected
		{
			get { return this.SelectionLength > 0; }
		}

		/// <summary>
		/// The selected text, in the clip mode of the mask.
		/// </summary>
		public string SelectedText
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;

				if ( null == maskInfo )
					return string.Empty;

				return maskInfo.GetText( maskInfo.ClipMode, this.SelectionStart, this.SelectionLength );
			}
		}

		/// <summary>
		/// Returns the number of display characters of the mask.
		/// </summary>
		public int GetTotalNumberOfDisplayChars()
		{
			MaskInfo maskInfo = this.MaskInfo;
			return null != maskInfo ? maskInfo.TotalDisplayChars : 0;
		}

		private int ClampPosition( int position )
		{
			return Math.Max( 0, Math.Min( this.GetTotalNumberOfDisplayChars(), position ) );
		}

		#endregion // Caret and selection

		#region Value

		/// <summary>
		/// Returns the value of the editor, or puts a value into the mask being edited.
		/// </summary>
		public object Value
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;

				if ( null == maskInfo )
					return null;

				bool isValid;
				return maskInfo.GetValue( out isValid );
			}
			set
			{
				MaskInfo maskInfo = this.MaskInfo;

				if ( null == maskInfo )
					return;

				maskInfo.InternalRefreshValue( value );

				// A new value puts the caret at 0. Only the content change is raised, not a
				// selection change.
				this.caret = 0;
				this.pivot = 0;

				this.OnContentChanged();
			}
		}

		#endregion // Value

		#region State

		/// <summary>
		/// The <see cref="MaskedEditState"/> flags the key action mappings are matched against.
		/// </summary>
		public MaskedEditState CurrentState
		{
			get
			{
				if ( ! this.IsInitialized )
					return MaskedEditState.UnInitialized;

				MaskedEditState state = MaskedEditState.None;
				int total = this.GetTotalNumberOfDisplayChars();
				int position = this.CaretPosition;

				// At position 0 both Character and FirstCharacter are set. At the end
				// AfterLastCharacter replaces Character.
				if ( position < total )
					state |= MaskedEditState.Character;

				if ( 0 == position )
					state |= MaskedEditState.FirstCharacter;

				if ( position >= total )
					state |= MaskedEditState.AfterLastCharacter;

				// the caret's section is an edit section, or null
				SectionBase section = this.CaretSection;

				// With no edit section the state is both FirstSection and LastSection.
				if ( null == section || null == section.PrevEditSection )
					state |= MaskedEditState.FirstSection;

				if ( null == section || null == section.NextEditSection )
					state |= MaskedEditState.LastSection;

				if ( this.SelectionLength > 0 )
					state |= MaskedEditState.Selected;

				return state;
			}
		}

		#endregion // State

		#endregion // Properties

		#region Sections

		/// <summary>
		/// The edit section the caret is in: the section of the first selected character, else
		/// the edit section of the character after the caret, else of the character before it,
		/// else the nearest edit section.
		/// </summary>
		internal SectionBase CaretSection
		{
			get
			{
				return this.GetSectionAt( this.SelectionLength > 0 ? this.SelectionStart : this.CaretPosition,
					this.SelectionLength > 0 );
			}
		}

		private SectionBase GetSectionAt( int position, bool selection )
		{
			DisplayCharBase[] chars = this.DisplayChars;

			if ( 0 == chars.Length )
				return null;

			// The order of the lookup: the character at the position, then the one before it (only
			// without a selection), then forward, then backward.
			if ( position < chars.Length && chars[ position ].Section.IsEditSection )
				return chars[ position ].Section;

			if ( ! selection && position > 0 && position - 1 < chars.Length && chars[ position - 1 ].Section.IsEditSection )
				return chars[ position - 1 ].Section;

			for ( int i = position; i < chars.Length; i++ )
			{
				if ( chars[ i ].Section.IsEditSection )
					return chars[ i ].Section;
			}

			// The start is capped so a position past the end scans from the last character.
			for ( int i = Math.Min( position, chars.Length ) - 1; i >= 0; i-- )
			{
				if ( chars[ i ].Section.IsEditSection )
					return chars[ i ].Section;
			}

			return null;
		}

		private static int GetFirstEditablePosition( SectionBase section )
		{
			int start = section.StartIndex;
			DisplayCharsCollection chars = section.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
			{
				if ( chars[ i ].IsEditable )
					return start + i;
			}

			// A section with no editable character gives its start.
			return start;
		}

		#endregion // Sections

		#region Initialize

		/// <summary>
		/// Puts the caret at the start, with nothing selected, when edit mode is entered.
		/// </summary>
		internal void Initialize()
		{
			this.caret = 0;
			this.pivot = 0;
			this.insertMode = true;
		}

		#endregion // Initialize

		#region Caret moves

		/// <summary>
		/// Moves the caret, completing the entry of the section the caret leaves.
		/// </summary>
		private void SetCaret( int position )
		{
			position = this.ClampPosition( position );

			// Staying in place completes nothing.
			if ( position == this.caret )
				return;

			SectionBase oldSection = this.GetSectionAt( this.ClampPosition( this.caret ), false );
			this.caret = position;
			SectionBase newSection = this.GetSectionAt( position, false );

			// A section is completed only when the caret leaves it for another one and the editor
			// is writable. The content change is raised only if the text actually changed.
			if ( null != oldSection && oldSection != newSection && ! this.ReadOnly )
			{
				string before = this.MaskInfo.GetText( MaskMode.IncludeBoth );
				oldSection.Complete();

				if ( before != this.MaskInfo.GetText( MaskMode.IncludeBoth ) )
					this.OnContentChanged();
			}
		}

		/// <summary>
		/// Selects a range of characters; the caret goes to its end.
		/// </summary>
		public void Select( int start, int length )
		{
			start = this.ClampPosition( start );
			// A negative length is treated as 0, and both ends are clamped.
			int end = this.ClampPosition( start + Math.Max( 0, length ) );

			this.SetCaret( end );
			// The pivot is set after SetCaret, which compares against the old caret.
			this.pivot = start;
			this.OnSelectionChanged();
		}

		/// <summary>
		/// Selects every character.
		/// </summary>
		public void SelectAll()
		{
			this.Select( 0, this.GetTotalNumberOfDisplayChars() );
		}

		/// <summary>
		/// Puts the caret at a position, with or without extending the selection from the pivot.
		/// </summary>
		internal void SetCaretPosition( int position, bool extendSelection )
		{
			this.SetCaret( position );

			if ( ! extendSelection )
				this.pivot = this.caret;

			this.OnSelectionChanged();
		}

		#endregion // Caret moves

		#region PerformAction

		/// <summary>
		/// Performs a <see cref="MaskedEditAction"/>.
		/// </summary>
		/// <returns>True if the action was performed.</returns>
		public bool PerformAction( MaskedEditAction action )
		{
			if ( ! this.IsInitialized )
				return false;

			int total = this.GetTotalNumberOfDisplayChars();
			int position = this.CaretPosition;

			switch ( action )
			{
				case MaskedEditAction.NextCharacter:
					this.SetCaret( position + 1 );
					break;

				case MaskedEditAction.PrevCharacter:
					this.SetCaret( position - 1 );
					break;

				case MaskedEditAction.FirstCharacter:
					this.SetCaret( 0 );
					break;

				case MaskedEditAction.AfterLastCharacter:
					this.SetCaret( total );
					break;

				case MaskedEditAction.NextSection:
				{
					SectionBase section = this.CaretSection;
					SectionBase next = null != section ? section.NextEditSection : null;

					// With no next edit section the caret goes after the last character, and with
					// no previous one to 0.
					this.SetCaret( null != next ? EditInfo.GetFirstEditablePosition( next ) : total );
					break;
				}

				case MaskedEditAction.PrevSection:
				{
					SectionBase section = this.CaretSection;
					SectionBase prev = null != section ? section.PrevEditSection : null;

					this.SetCaret( null != prev ? EditInfo.GetFirstEditablePosition( prev ) : 0 );
					break;
				}

				case MaskedEditAction.SelectSection:
				{
					SectionBase section = this.GetSectionAt( position, false );

					if ( null == section )
						return false;

					int start = section.StartIndex;
					// Selects the whole section, with the caret at its end and the pivot at its
					// start.
					this.SetCaret( start + section.DisplayChars.Count );
					this.pivot = start;
					break;
				}

				case MaskedEditAction.SetPivot:
					this.pivot = this.caret;
					break;

				// These return directly and raise their own notifications, skipping
				// OnSelectionChanged.
				case MaskedEditAction.Delete:
					return this.Delete();

				case MaskedEditAction.Backspace:
					return this.Backspace();

				case MaskedEditAction.Copy:
					return this.Copy();

				case MaskedEditAction.Cut:
					return this.Cut();

				case MaskedEditAction.Paste:
					return this.Paste();

				case MaskedEditAction.ToggleInsertionMode:
					this.insertMode = ! this.insertMode;
					return true;

				case MaskedEditAction.UpKeyAction:
					return this.Spin( true, false, false );

				case MaskedEditAction.DownKeyAction:
					return this.Spin( false, false, false );

				default:
					return false;
			}

			// The moves above leave the pivot alone, so a move extends the selection unless the
			// mappings follow it with SetPivot.
			this.OnSelectionChanged();
			return true;
		}

		#endregion // PerformAction

		#region ProcessKeyDown

		/// <summary>
		/// Performs the actions the key action mappings map the key to in the current state.
		/// </summary>
		/// <returns>True if any mapping applied.</returns>
		internal bool ProcessKeyDown( Keys keyData, KeyActionMappings mappings )
		{
			if ( null == mappings )
				return false;

			SpecialKeys specialKeys = 0;

			if ( 0 != ( keyData & Keys.Shift ) )
				specialKeys |= SpecialKeys.Shift;

			if ( 0 != ( keyData & Keys.Control ) )
				specialKeys |= SpecialKeys.Ctrl;

			if ( 0 != ( keyData & Keys.Alt ) )
				specialKeys |= SpecialKeys.Alt;

			// The state is taken once, so every mapping is checked against the state before the
			// first action, not after each one.
			long state = (long)this.CurrentState;

			KeyActionMappingBase[] actions = mappings.GetActionMappings( keyData & Keys.KeyCode, state, specialKeys );

			if ( null == actions || 0 == actions.Length )
				return false;

			for ( int i = 0; i < actions.Length; i++ )
			{
				KeyActionMapping mapping = actions[ i ] as KeyActionMapping;

				if ( null != mapping && mappings.IsActionAllowed( mapping.ActionCode, state ) )
					this.PerformAction( mapping.ActionCode );
			}

			// True whenever some mapping matched the key, even if no action was allowed.
			return true;
		}

		#endregion // ProcessKeyDown

		#region ProcessChar

		/// <summary>
		/// Enters a typed character at the caret: it replaces the selection, fills the next
		/// placeholder that takes it (skipping literals, or moving past the literal it matches),
		/// or is refused with the <see cref="InvalidChar"/> event.
		/// </summary>
		/// <returns>True if the character was taken.</returns>
		public bool ProcessChar( char c )
		{
			if ( ! this.CanChangeContent() )
				return false;

			bool changed = false;

			if ( this.SelectionLength > 0 )
			{
				// The selection is deleted first. If the character is then refused, the deletion
				// stays and ContentChanged is still raised.
				this.DeleteSelectionInternal();
				changed = true;
			}

			bool accepted = this.ProcessCharInternal( c, true );

			if ( accepted || changed )
				this.OnContentChanged();

			return accepted;
		}

		private bool ProcessCharInternal( char c, bool raiseInvalidChar )
		{
			DisplayCharBase[] chars = this.DisplayChars;
			int total = chars.Length;
			int position = this.CaretPosition;

			// A sign typed anywhere in a number, its fraction part included, goes to the number.
			//
			if ( '-' == c || '+' == c )
			{
				SectionBase caretSection = this.GetSectionAt( position, false );
				NumberSection signSection = caretSection is FractionPart
					? ( (FractionPart)caretSection ).IntegerSection : caretSection as NumberSection;

				// Only numbers that fill from the right take a sign this way.
				if ( null != signSection && ! signSection.FillsFromLeft )
				{
					int signStart = signSection.StartIndex;
					// The position is made local to the number and clamped to it. The caret does
					// not move for a sign.
					int local = Math.Max( 0, Math.Min( signSection.DisplayChars.Count, position - signStart ) );

					if ( signSection.InsertChar( local, c, this.insertMode ) >= 0 )
						return true;
				}
			}

			// A number (or a fraction part, a date or time section) takes digits at its end
			// while the caret is right after it.
			//
			if ( position > 0 )
			{
				NumberSection numberSection = chars[ position - 1 ].Section as NumberSection;

				// The caret is right after a number's last placeholder, so the digit goes to the
				// end of that number.
				if ( null != numberSection
					&& ( position == total || chars[ position ].Section != numberSection ) )
				{
					int result = numberSection.InsertChar( numberSection.DisplayChars.Count, c, this.insertMode );

					if ( result >= 0 )
					{
						this.caret = numberSection.StartIndex + result;
						this.pivot = this.caret;
						return true;
					}
				}
			}

			for ( int k = position; k < total; k++ )
			{
				DisplayCharBase dc = chars[ k ];

				if ( ! dc.IsEditable )
				{
					// Typing the literal moves the caret past it.
					//
					if ( dc.MatchChar( c ) )
					{
						this.SetCaret( k + 1 );
						this.pivot = this.caret;
						return true;
					}

					continue;
				}

				SectionBase section = dc.Section;
				int start = section.StartIndex;
				// InsertChar takes and returns positions local to the section.
				int result2 = section.InsertChar( k - start, c, this.insertMode );

				if ( result2 >= 0 )
				{
					int newPosition = start + result2;
					NumberSection numberSection = section as NumberSection;

					// Skip the literals that follow, except after a right-aligned number which
					// keeps taking digits at its end.
					//
					if ( null == numberSection || numberSection.FillsFromLeft )
					{
						// Only literals past the section end are skipped. A right-aligned number
						// keeps the caret at its end so it can take more digits.
						while ( newPosition < total && newPosition >= start + section.DisplayChars.Count
							&& ! chars[ newPosition ].IsEditable )
							newPosition++;
					}

					this.caret = Math.Min( total, newPosition );
					this.pivot = this.caret;

					return true;
				}

				// A letter a date or time section refuses may start the next section (the AM/PM
				// designator after the seconds); the section is completed.
				//
				NumberSection dateTimeSection = section as NumberSection;

				if ( null != dateTimeSection && dateTimeSection.IsDateTimeSection && ! char.IsDigit( c ) )
				{
					SectionBase next = section.NextEditSection;
					NumberSection nextNumber = next as NumberSection;

					if ( ( null != nextNumber && nextNumber.IsDateTimeSection ) || next is AMPMSection )
					{
						// The next section is saved so a refused character leaves it unchanged.
						char[] saved = next.SaveState();
						int nextResult = next.InsertChar( 0, c, this.insertMode );

						if ( nextResult >= 0 )
						{
							// The current section is completed only once the next one took the
							// character.
							section.Complete();

							int nextStart = next.StartIndex;
							int nextPosition = nextStart + nextResult;

							while ( nextPosition < total && nextPosition >= nextStart + next.DisplayChars.Count
								&& ! chars[ nextPosition ].IsEditable )
								nextPosition++;

							this.caret = Math.Min( total, nextPosition );
							this.pivot = this.caret;

							return true;
						}

						next.RestoreState( saved );
					}
				}

				// A literal typed right after the caret moved past it is taken.
				//
				for ( int j = position - 1; j >= 0 && ! chars[ j ].IsEditable; j-- )
				{
					if ( chars[ j ].MatchChar( c ) )
						return true;
				}

				// A literal further on moves the caret past it ("." in a number goes to the fraction part).
				//
				for ( int j = k + 1; j < total; j++ )
				{
					if ( ! chars[ j ].IsEditable && chars[ j ].MatchChar( c ) )
					{
						this.SetCaret( j + 1 );
						this.pivot = this.caret;
						return true;
					}
				}

				// The loop ends at the first editable placeholder from the caret: the character is
				// either taken there or refused. Later placeholders are never tried.
				if ( raiseInvalidChar )
					this.RaiseInvalidChar( c, dc );

				return false;
			}

			// There is no editable placeholder from the caret to the end.
			if ( raiseInvalidChar )
				this.RaiseInvalidChar( c, null );

			return false;
		}

		#endregion // ProcessChar

		#region Delete / Backspace

		/// <summary>
		/// Deletes the selection, or the character after the caret.
		/// </summary>
		public bool Delete()
		{
			if ( ! this.CanChangeContent() )
				return false;

			if ( this.SelectionLength > 0 )
			{
				this.DeleteSelectionInternal();
				this.OnContentChanged();
				return true;
			}

			DisplayCharBase[] chars = this.DisplayChars;
			int position = this.CaretPosition;

			// Delete on a literal or at the end does nothing and raises no event.
			if ( position >= chars.Length || ! chars[ position ].IsEditable )
				return false;

			return this.DeleteCharAt( chars, position );
		}

		/// <summary>
		/// Deletes the selection, or the editable character before the caret.
		/// </summary>
		public bool Backspace()
		{
			if ( ! this.CanChangeContent() )
				return false;

			if ( this.SelectionLength > 0 )
			{
				this.DeleteSelectionInternal();
				this.OnContentChanged();
				return true;
			}

			DisplayCharBase[] chars = this.DisplayChars;
			int position = this.CaretPosition;
			int k = position - 1;

			// Backspace skips literals. With only literals before the caret, the caret goes to 0
			// and false is returned.
			while ( k >= 0 && ! chars[ k ].IsEditable )
				k--;

			if ( k < 0 )
			{
				this.SetCaret( 0 );
				this.pivot = this.caret;
				this.OnSelectionChanged();
				return false;
			}

			return this.DeleteCharAt( chars, k );
		}

		// Deletes the editable character at the index within its section, and puts the caret
		// where the section says.
		//
		private bool DeleteCharAt( DisplayCharBase[] chars, int index )
		{
			SectionBase section = chars[ index ].Section;
			int start = section.StartIndex;

			// The section returns the local caret position after the deletion.
			this.caret = start + section.DeleteRange( index - start, 1 );
			this.pivot = this.caret;

			this.OnContentChanged();
			return true;
		}

		private void DeleteSelectionInternal()
		{
			// Assumes edit mode: callers check it through CanChangeContent before calling.
			MaskInfo maskInfo = this.MaskInfo;
			int selectionStart = this.SelectionStart;
			int selectionEnd = selectionStart + this.SelectionLength;
			int newCaret = selectionStart;
			bool first = true;

			for ( int i = 0; i < maskInfo.Sections.Count; i++ )
			{
				SectionBase section = maskInfo.Sections[ i ];
				int start = section.StartIndex;
				int end = start + section.DisplayChars.Count;
				int from = Math.Max( start, selectionStart );
				int to = Math.Min( end, selectionEnd );

				if ( to <= from )
					continue;

				// Each section deletes only its overlap with the selection. The caret goes where
				// the first edit section puts it, or to the selection start.
				int result = start + section.DeleteRange( from - start, to - from );

				if ( first && section.IsEditSection )
				{
					newCaret = result;
					first = false;
				}
			}

			this.caret = this.ClampPosition( newCaret );
			this.pivot = this.caret;
		}

		#endregion // Delete / Backspace

		#region Clipboard

		/// <summary>
		/// Copies the selected text, in the clip mode, to the clipboard.
		/// </summary>
		public bool Copy()
		{
			if ( ! this.IsInitialized || this.SelectionLength <= 0 )
				return false;

			try
			{
				// True keeps the data on the clipboard after the application exits. A busy
				// clipboard makes the copy fail and return false.
				Clipboard.SetDataObject( this.SelectedText, true );
			}
			catch ( Exception )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Copies the selected text to the clipboard and deletes it.
		/// </summary>
		public bool Cut()
		{
			// Cut needs a selection and a writable editor. If the copy fails, the text is not
			// deleted.
			if ( this.SelectionLength <= 0 || ! this.CanChangeContent() )
				return false;

			if ( ! this.Copy() )
				return false;

			this.DeleteSelectionInternal();
			this.OnContentChanged();

			return true;
		}

		/// <summary>
		/// Replaces the selection with the text of the clipboard, entered character by character.
		/// </summary>
		public bool Paste()
		{
			if ( ! this.CanChangeContent() )
				return false;

			string text = null;

			try
			{
				IDataObject data = Clipboard.GetDataObject();

				// Unicode text is preferred, falling back to plain text.
				if ( null != data )
					text = data.GetData( DataFormats.UnicodeText ) as string;

				if ( null == text && null != data )
					text = data.GetData( DataFormats.Text ) as string;
			}
			catch ( Exception )
			{
				text = null;
			}

			if ( null == text || 0 == text.Length )
				return false;

			return this.PasteText( text );
		}

		/// <summary>
		/// Replaces the selection with the text, entered character by character as if typed.
		/// </summary>
		internal bool PasteText( string text )
		{
			MaskInfo maskInfo = this.MaskInfo;

			if ( this.SelectionLength > 0 )
				this.DeleteSelectionInternal();

			bool allTaken = true;

			for ( int i = 0; i < text.Length; i++ )
			{
				char c = text[ i ];

				// Line breaks are dropped.
				if ( '\r' == c || '\n' == c )
					continue;

				// Passing false keeps per-character InvalidChar events quiet, so only the first
				// refused character raises one, below.
				if ( this.ProcessCharInternal( c, false ) )
					continue;

				// A prompt or pad character leaves its placeholder empty; a comma of a number is skipped.
				//
				if ( c == maskInfo.PromptChar || c == maskInfo.PadChar )
				{
					this.SkipPlaceholder();
					continue;
				}

				DisplayCharBase[] chars = this.DisplayChars;
				int position = this.CaretPosition;

				if ( position > 0 && chars[ position - 1 ].Section is NumberSection
					&& c == chars[ position - 1 ].Section.CommaChar )
					continue;

				allTaken = false;
				this.RaiseInvalidChar( c, position < chars.Length ? chars[ position ] : null );
				// Pasting stops at the first refused character. The characters already taken stay,
				// and ContentChanged is raised anyway.
				break;
			}

			this.OnContentChanged();

			if ( ! allTaken )
				this.RaiseInvalidOperation( "LE_MaskedEdit_PasteFailed" );

			return allTaken;
		}

		private void SkipPlaceholder()
		{
			DisplayCharBase[] chars = this.DisplayChars;
			int k = this.CaretPosition;

			while ( k < chars.Length && ! chars[ k ].IsEditable )
				k++;

			// Moves one past the next editable placeholder and leaves that placeholder as it is.
			this.caret = this.ClampPosition( k + 1 );
			this.pivot = this.caret;
		}

		#endregion // Clipboard

		#region Spin

		/// <summary>
		/// True if the section at the caret can be spun up or down within its range and the
		/// owner's minimum and maximum.
		/// </summary>
		public bool CanSpin( bool up )
		{
			if ( ! this.IsInitialized || this.ReadOnly )
				return false;

			SectionBase section = this.CaretSection;

			if ( null == section || ! section.IsSpinnable )
				return false;

			MaskInfo maskInfo = this.MaskInfo;
			// The spin is tried on saved characters and restored in finally, so CanSpin never
			// changes the text, even if spinning throws.
			char[][] state = maskInfo.SaveState();

			try
			{
				return maskInfo.SpinSection( section, up ) && this.IsValueWithinOwnerRange();
			}
			finally
			{
				maskInfo.RestoreState( state );
			}
		}

		/// <summary>
		/// Steps the section at the caret up or down and selects it. A step that leaves the
		/// section's range or the owner's minimum and maximum is refused.
		/// </summary>
		/// <param name="up">True to step up, false to step down.</param>
		/// <param name="wheel">True if the mouse wheel spins.</param>
		/// <param name="fromSpinButton">True if a spin button was clicked.</param>
		/// <returns>True if the section was stepped.</returns>
		public bool Spin( bool up, bool wheel, bool fromSpinButton )
		{
			if ( ! this.CanChangeContent() )
				return false;

			SectionBase section = this.CaretSection;

			if ( null == section || ! section.IsSpinnable )
				return false;

			MaskInfo maskInfo = this.MaskInfo;
			char[][] state = maskInfo.SaveState();

			// A refused step restores the characters and raises InvalidOperation.
			if ( ! maskInfo.SpinSection( section, up ) || ! this.IsValueWithinOwnerRange() )
			{
				maskInfo.RestoreState( state );
				this.RaiseInvalidOperation( "LE_MaskedEdit_SpinOutOfRange" );
				return false;
			}

			int start = section.StartIndex;
			// The spun section is selected, with the caret at its end.
			this.caret = start + section.DisplayChars.Count;
			this.pivot = start;

			this.OnContentChanged();

			return true;
		}

		/// <summary>
		/// True if the value is empty or lies within the owner's minimum and maximum.
		/// </summary>
		private bool IsValueWithinOwnerRange()
		{
			MaskInfo maskInfo = this.MaskInfo;

			if ( null == maskInfo || null == maskInfo.Owner )
				return true;

			bool isValid;
			object value = maskInfo.GetValue( out isValid );

			// A value that does not parse fails the range check, so the spin is refused.
			if ( ! isValid )
				return false;

			// Null and string values are not range checked.
			if ( null == value || value is string )
				return true;

			return this.maskedEdit.IsValueInRange( value, maskInfo.Owner, maskInfo.OwnerContext );
		}

		#endregion // Spin

		#region Notifications

		/// <summary>
		/// Called after the characters changed: the editor raises ValueChanged and the element
		/// is laid out again.
		/// </summary>
		private void OnContentChanged()
		{
			if ( null == this.maskedEdit )
				return;

			this.maskedEdit.OnEditInfoValueChanged();
		}

		/// <summary>
		/// Called after the caret or the selection changed.
		/// </summary>
		private void OnSelectionChanged()
		{
			if ( null == this.maskedEdit )
				return;

			this.maskedEdit.OnEditInfoSelectionChanged();
		}

		#endregion // Notifications

		#region OnAfterDraw

		/// <summary>
		/// Called after the element being edited is drawn: places the caret. Where the system
		/// caret is not available the caret is drawn as a line.
		/// </summary>
		internal void OnAfterDraw( ref UIElementDrawParams drawParams )
		{
			MaskInfo maskInfo = this.MaskInfo;

			if ( null == maskInfo )
				return;

			EditorWithMaskEmbeddableUIElement element = this.maskedEdit.MaskedEditElementBeingEdited;
			MaskedEditUIElement maskedEditElement = null != element
				? element.GetDescendant( typeof( MaskedEditUIElement ) ) as MaskedEditUIElement : null;

			if ( null == maskedEditElement )
				return;

			Rectangle caretRect = maskedEditElement.GetCaretRect( this.CaretPosition );

			this.maskedEdit.SetCaretRect( caretRect );

			// On Windows the system caret is placed above; the caret is drawn as a line only
			// elsewhere.
			if ( NativeWindowMethods.IsWindows )
				return;

			Control control = maskInfo.Control;

			// The line is drawn only while the control has focus and the caret rectangle is not
			// empty.
			if ( null == control || ! control.ContainsFocus || caretRect.IsEmpty )
				return;

			Color color = drawParams.AppearanceData.ForeColor;

			if ( color.IsEmpty || Color.Transparent == color )
				color = SystemColors.WindowText;

			// Alpha is forced to 255 so a translucent fore color still gives a visible caret.
			using ( SolidBrush brush = new SolidBrush( Color.FromArgb( 255, color ) ) )
			{
				// At least one pixel wide, even for a zero-width caret rectangle.
				drawParams.Graphics.FillRectangle( brush, caretRect.X, caretRect.Y, Math.Max( 1, caretRect.Width ), caretRect.Height );
			}
		}

		#endregion // OnAfterDraw
	}
}
