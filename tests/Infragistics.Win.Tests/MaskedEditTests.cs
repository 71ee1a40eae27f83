/*
 * xUnit tests that drive a masked editor hosted on a form with simulated keys, typing, mouse and
 * clipboard, then check its text in each MaskMode, its caret and selection, its typed value and
 * what it paints. Host puts the mask and data type on the host's owner before the host goes on the
 * form. Edit must run before any test reads EditInfo or types, since it shows the form and brings
 * the editor into edit mode. DrawnText reads the painted characters back in screen order. Some
 * tests build a bare Form, others use the editors of the example's "Masked editors" page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Example;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class MaskedEditTests
	{
		#region Helpers

		// a host of the editor on the form, with the mask and the data type set on its owner
		internal static EditorHostControl Host( Form form, EmbeddableEditorBase editor, string mask, Type dataType )
		{
			EditorHostControl host = new EditorHostControl( editor );
			host.Owner.MaskInput = mask;
			host.Owner.DataType = dataType;
			return Input.Host( form, host );
		}

		// shows the form and gives the host the focus: the editor enters edit mode
		internal static EditorWithMask Edit( Form form, EditorHostControl host )
		{
			// The form is shown once only; later calls find it visible and go straight to the
			// focus step.
			if ( ! form.Visible )
				Input.Show( form );

			// A host that already has the focus gets no new focus change from Focus(), so edit
			// mode is entered directly; otherwise taking the focus is what starts edit mode.
			if ( host.Focused )
				host.EnterEditMode();
			else
				host.Focus();

			// Lets the queued focus messages run so the edit mode check below sees their effect.
			Application.DoEvents();
			Assert.True( host.Editor.IsInEditMode );
			// The cast assumes the hosted editor is an EditorWithMask and throws
			// InvalidCastException otherwise.
			return (EditorWithMask)host.Editor;
		}

		// the characters the host's element draws, once the control has painted
		internal static string DrawnText( Control control )
		{
			// Refresh paints at once, so the element tree holds current rectangles before it is
			// searched.
			control.Refresh();
			ArrayList elements = ScrollBarTests.Elements( control, typeof( DisplayCharUIElement ) );
			// Sorting by left edge puts the characters in reading order for a single-line editor.
			elements.Sort( new LeftToRight() );
			StringBuilder sb = new StringBuilder();

			foreach ( DisplayCharUIElement element in elements )
			{
				char c = element.DisplayChar.GetDrawChar();

				// A draw char of '\0' adds nothing, so such characters leave no gap or filler in
				// the result.
				if ( '\0' != c )
					sb.Append( c );
			}

			return sb.ToString();
		}

		/// <summary>
		/// Orders elements by the X of their rectangles only; it is meant for one line of
		/// characters.
		/// </summary>
		private class LeftToRight : IComparer
		{
			public int Compare( object x, object y )
			{
				return ( (UIElement)x ).Rect.X.CompareTo( ( (UIElement)y ).Rect.X );
			}
		}

		internal static UIElement Find( Control control, Type type )
		{
			// The predicate accepts every element, so the result is simply the element of the
			// given type that ScrollBarTests.Find returns.
			return ScrollBarTests.Find( control, type, delegate( UIElement e ) { return true; } );
		}

		#endregion Helpers

		#region Parse a mask

		[Fact]
		public void MaskIsParsedIntoSectionsAndEachMaskModeGivesItsText()
		{
			using ( Form form = new Form() )
			{
				// The mask parses to five sections: "A", the escaped literal "#", "a<&C", the
				// literal "-", and "#9".
				EditorHostControl host = Host( form, new EditorWithMask(), @">A\#a<&C-#9", typeof( string ) );
				host.Owner.MaskDataMode = MaskMode.IncludeLiterals;
				host.Owner.MaskDisplayMode = MaskMode.IncludeLiteralsWithPadding;
				host.Owner.PadChar = '*';
				EditorWithMask editor = Edit( form, host );

				SectionsCollection sections = editor.MaskedEditElementBeingEdited.MaskInfo.Sections;
				Assert.Equal( new Type[] { typeof( DisplayCharsEditSection ), typeof( LiteralSection ), typeof( DisplayCharsEditSection ),
					typeof( LiteralSection ), typeof( DisplayCharsEditSection ) }, SectionTypes( sections ) );

				// > and < set the case of the characters after them; "C" takes any character
				Input.Type( host, "xyQZ5" );
				// Tracing "xyQZ5": "A" and "a" come after ">" so x and y become X and Y; "<"
				// lowers Q and Z for "&" and "C"; "#" takes 5 and the optional "9" stays empty,
				// shown as "_" only in the prompt modes.
				Assert.Equal( "XYqz5", editor.GetText( MaskMode.Raw ) );
				Assert.Equal( "X#Yqz-5", editor.GetText( MaskMode.IncludeLiterals ) );
				Assert.Equal( "XYqz5_", editor.GetText( MaskMode.IncludePromptChars ) );
				Assert.Equal( "X#Yqz-5_", editor.GetText( MaskMode.IncludeBoth ) );

				// the data mode gives the value, the display mode the text shown out of edit mode
				Input.Key( host, Keys.Enter );
				// The committed value uses the data mode IncludeLiterals, so the empty "9" adds
				// nothing.
				Assert.Equal( "X#Yqz-5", host.Value );
				// The display mode pads the empty "9" with the PadChar '*'.
				Assert.Equal( "X#Yqz-5*", DrawnText( host ) );

				// numbers, dates and times are sections of their own
				host.Value = null;
				host.Owner.MaskInput = "{LOC}-nn,nnn.nn mm/dd/yyyy hh:mm:ss tt";
				// The host still has the focus, so EnterEditMode parses the new mask into the same
				// editor instance.
				host.EnterEditMode();
				sections = editor.MaskedEditElementBeingEdited.MaskInfo.Sections;
				Assert.Equal( new Type[] { typeof( NumberSection ), typeof( LiteralSection ), typeof( FractionPart ), typeof( LiteralSection ),
					typeof( MonthSection ), typeof( LiteralSection ), typeof( DaySection ), typeof( LiteralSection ), typeof( YearSection ),
					typeof( LiteralSection ), typeof( HourSection ), typeof( LiteralSection ), typeof( MinuteSection ), typeof( LiteralSection ),
					typeof( SecondSection ), typeof( LiteralSection ), typeof( AMPMSection ) }, SectionTypes( sections ) );
				// The group separator of "-nn,nnn" is not shown while the number is empty, leaving
				// six positions for the sign and five digits.
				Assert.Equal( "______.__ __/__/____ __:__:__ __", editor.GetText( MaskMode.IncludeBoth ) );
			}
		}

		private static Type[] SectionTypes( SectionsCollection sections )
		{
			// Runtime types in section order, so Assert.Equal compares the whole sequence at once.
			Type[] types = new Type[ sections.Count ];

			for ( int i = 0; i < sections.Count; i++ )
				types[ i ] = sections[ i ].GetType();

			return types;
		}

		#endregion Parse a mask

		#region Type into the mask

		[Fact]
		public void TypingIntoThePhoneMaskFillsPlaceholdersSkipsLiteralsAndRefusesAMisfit()
		{
			using ( ExampleForm form = Input.ShowExample( "Masked editors" ) )
			{
				EditorHostControl host = form.PhoneEditor;
				EditorWithMask editor = Edit( form, host );
				ArrayList refused = new ArrayList();
				editor.EditInfo.InvalidChar += delegate( object sender, InvalidCharEventArgs e ) { refused.Add( e.Char ); };

				Input.Type( host, "555" );
				// After "555" the caret skips the literals ") " and waits at 6, the first
				// placeholder of the middle section.
				Assert.Equal( "(555) ___-____", editor.GetText( MaskMode.IncludeBoth ) );
				Assert.Equal( 6, editor.EditInfo.CaretPosition );

				Input.Type( host, "x" );
				// "#" takes only digits: the 'x' is reported through InvalidChar and the text does
				// not change.
				Assert.Equal( new object[] { 'x' }, refused.ToArray() );
				Assert.Equal( "(555) ___-____", editor.GetText( MaskMode.IncludeBoth ) );

				Input.Type( host, "1234567" );
				Assert.Equal( "(555) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );

				Input.Key( host, Keys.Enter );
				// The example's data mode leaves the literals out of the value while the display
				// shows them.
				Assert.Equal( "5551234567", host.Value );
				Assert.Equal( "(555) 123-4567", DrawnText( host ) );
			}
		}

		[Fact]
		public void ArrowsHomeEndSectionJumpsAndShiftSelectAsTheKeyTableSays()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "(###) ###-####", typeof( string ) );
				host.Value = "5551234567";
				EditorWithMask editor = Edit( form, host );
				EditInfo info = editor.EditInfo;

				Input.Key( host, Keys.End );
				// End goes to 14, the length of "(555) 123-4567".
				Assert.Equal( 14, info.CaretPosition );
				Input.Key( host, Keys.Left );
				Assert.Equal( 13, info.CaretPosition );
				Input.Key( host, Keys.Control | Keys.Left );
				// From 13, inside the last section, Ctrl+Left lands at 6, the start of the middle
				// section, and Ctrl+Right from 6 lands at 10, the start of the last one.
				Assert.Equal( 6, info.CaretPosition );
				Input.Key( host, Keys.Control | Keys.Right );
				Assert.Equal( 10, info.CaretPosition );
				Input.Key( host, Keys.Home );
				Assert.Equal( 0, info.CaretPosition );
				Input.Key( host, Keys.Right );
				// Home goes to 0, before "(", and one Right moves to 1.
				Assert.Equal( 1, info.CaretPosition );
				Assert.Equal( 0, info.SelectionLength );

				// Shift extends the selection from the pivot
				Input.Key( host, Keys.Shift | Keys.Right );
				Input.Key( host, Keys.Shift | Keys.Right );
				Input.Key( host, Keys.Shift | Keys.Right );
				Assert.Equal( 1, info.SelectionStart );
				// Three Shift+Right from 1 cover positions 1 to 3.
				Assert.Equal( "555", info.SelectedText );
				Input.Key( host, Keys.Shift | Keys.End );
				// The selection now spans literals too, yet SelectedText leaves them out.
				Assert.Equal( "5551234567", info.SelectedText );

				// Tab selects the next section, Shift+Tab the previous one
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Tab );
				// From Home the first Tab selects the middle section, not the first.
				Assert.Equal( "123", info.SelectedText );
				Input.Key( host, Keys.Tab );
				Assert.Equal( "4567", info.SelectedText );
				Input.Key( host, Keys.Shift | Keys.Tab );
				Assert.Equal( "123", info.SelectedText );
			}
		}

		[Fact]
		public void DeleteAndBackspaceRemoveCharactersAndTheSelection()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "(###) ###-####", typeof( string ) );
				host.Value = "5551234567";
				EditorWithMask editor = Edit( form, host );

				// Delete removes the character after the caret, the section closes the gap
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Right );
				Input.Key( host, Keys.Delete );
				// The caret is at 1; Delete removes that "5" and the remaining "55" move left,
				// leaving the gap at the section's end.
				Assert.Equal( "(55_) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );

				// Backspace removes the editable character before the caret, past the literals
				Input.Key( host, Keys.Control | Keys.Right );
				Input.Key( host, Keys.Back );
				// Ctrl+Right puts the caret at 6; Backspace passes the literals ") " to position
				// 3, which is already empty, so only the caret moves.
				Assert.Equal( "(55_) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );
				Assert.Equal( 3, editor.EditInfo.CaretPosition );
				Input.Key( host, Keys.End );
				Input.Key( host, Keys.Back );
				// From 14, Backspace clears position 13, the "7", and leaves the caret there.
				Assert.Equal( "(55_) 123-456_", editor.GetText( MaskMode.IncludeBoth ) );

				// either key removes a selection
				Input.Key( host, Keys.Shift | Keys.Left );
				Input.Key( host, Keys.Shift | Keys.Left );
				Input.Key( host, Keys.Shift | Keys.Left );
				Input.Key( host, Keys.Delete );
				// Three Shift+Left from 13 select positions 10 to 12, "456", which Delete empties.
				Assert.Equal( "(55_) 123-____", editor.GetText( MaskMode.IncludeBoth ) );
				Input.Key( host, Keys.Shift | Keys.Home );
				Input.Key( host, Keys.Back );
				// Shift+Home selects from 10 back to 0, and Backspace empties all of it.
				Assert.Equal( "(___) ___-____", editor.GetText( MaskMode.IncludeBoth ) );
			}
		}

		[Fact]
		public void InsertModeShiftsTheSectionAndOverwriteModeReplaces()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "(###) ###-####", typeof( string ) );
				// The space leaves the first section as "55" with its last place empty.
				host.Value = "55 1234567";
				EditorWithMask editor = Edit( form, host );
				Assert.True( editor.EditInfo.InsertMode );

				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Right );
				Input.Type( host, "9" );
				// Insert mode puts the 9 at 1 and shifts "55" right into the empty place.
				Assert.Equal( "(955) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );

				// a full section takes no more characters in insert mode
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Right );
				Input.Type( host, "1" );
				// The refused "1" leaves the caret at 1, where the overwrite below replaces the 9.
				Assert.Equal( "(955) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );

				Input.Key( host, Keys.Insert );
				Assert.False( editor.EditInfo.InsertMode );
				Input.Type( host, "1" );
				Assert.Equal( "(155) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );
			}
		}

		[Fact]
		public void AClickPutsTheCaretAndADragSelects()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "(###) ###-####", typeof( string ) );
				host.Value = "5551234567";
				EditorWithMask editor = Edit( form, host );

				ArrayList chars = ScrollBarTests.Elements( host, typeof( DisplayCharUIElement ) );
				chars.Sort( new LeftToRight() );
				// Indexes 3 and 8 are the third "5" and the "3" of "(555) 123".
				Rectangle fourth = ( (UIElement)chars[ 3 ] ).Rect;
				Rectangle ninth = ( (UIElement)chars[ 8 ] ).Rect;

				Input.Click( host, new Point( fourth.Left + 1, fourth.Top + fourth.Height / 2 ) );
				// A click just inside the left edge of a character puts the caret before it.
				Assert.Equal( 3, editor.EditInfo.CaretPosition );

				// off Windows the caret is drawn as a line where it stands
				Rectangle caret = ( (MaskedEditUIElement)Find( host, typeof( MaskedEditUIElement ) ) ).GetCaretRect( 3 );
				int line = 0;
				using ( Bitmap bitmap = Input.Paint( host ) )
				{
					for ( int y = caret.Top; y < caret.Bottom; y++ )
					{
						// ToArgb compares the colour values only, since Color equality also looks
						// at whether a colour is named.
						if ( SystemColors.WindowText.ToArgb() == bitmap.GetPixel( caret.X, y ).ToArgb() )
							line++;
					}
				}
				// Every pixel down the caret column must be the text colour, that is, a
				// full-height line.
				Assert.Equal( caret.Height, line );

				Input.MouseDown( host, new Point( fourth.Left + 1, fourth.Top + 2 ), MouseButtons.Left );
				Input.MouseMove( host, new Point( ninth.Right - 1, ninth.Top + 2 ), MouseButtons.Left );
				Input.MouseUp( host, new Point( ninth.Right - 1, ninth.Top + 2 ), MouseButtons.Left );
				Assert.Equal( 3, editor.EditInfo.SelectionStart );
				// Dragging from before position 3 to after position 8 selects "5) 123", and
				// SelectedText drops the literals, giving "5123".
				Assert.Equal( "5123", editor.EditInfo.SelectedText );
			}
		}

		[Fact]
		public void ReadOnlyOwnerAndAPasteThatDoesNotFitRaiseInvalidOperation()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "(###) ###-####", typeof( string ) );
				host.Value = "5551234567";
				host.Owner.ReadOnly = DefaultableBoolean.True;
				EditorWithMask editor = Edit( form, host );
				ArrayList messages = new ArrayList();
				editor.EditInfo.InvalidOperation += delegate( object sender, InvalidOperationEventArgs e ) { messages.Add( e.Message ); };

				Input.Type( host, "1" );
				Input.Key( host, Keys.Delete );
				// With a read-only owner the typed character and the Delete each raise
				// InvalidOperation once.
				Assert.Equal( 2, messages.Count );
				Assert.Equal( "(555) 123-4567", editor.GetText( MaskMode.IncludeBoth ) );

				// a pasted text fills the placeholders up to the first character that does not fit
				host.Owner.ReadOnly = DefaultableBoolean.False;
				messages.Clear();
				int refused = 0;
				editor.EditInfo.InvalidChar += delegate { refused++; };
				Clipboard.SetText( "98x7" );
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Shift | Keys.End );
				Input.Key( host, Keys.Control | Keys.V );
				// Over a full selection, 9 and 8 fill the first two places, 'x' stops the paste so
				// 7 never enters, and the rest of the selection is left empty.
				Assert.Equal( "(98_) ___-____", editor.GetText( MaskMode.IncludeBoth ) );
				Assert.Equal( 1, refused );
				Assert.Single( messages );
			}
		}

		#endregion Type into the mask

		#region Numbers

		[Fact]
		public void NumberMaskOfTheExampleShiftsDigitsInTogglesTheSignAndFillsTheFraction()
		{
			using ( ExampleForm form = Input.ShowExample( "Masked editors" ) )
			{
				EditorHostControl host = form.NumberEditor;
				EditorWithMask editor = Edit( form, host );
				// The example editor starts at 1234.5, right-aligned in its integer places.
				Assert.Equal( "___1,234.5_", editor.GetText( MaskMode.IncludeBoth ) );

				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Shift | Keys.End );
				Input.Key( host, Keys.Delete );
				// Once the number is empty the group separator is no longer shown.
				Assert.Equal( "_______.__", editor.GetText( MaskMode.IncludeBoth ) );

				// digits come in at the right and shift the others left
				Input.Type( host, "1" );
				Assert.Equal( "______1.__", editor.GetText( MaskMode.IncludeBoth ) );
				Input.Type( host, "2345" );
				Assert.Equal( "__12,345.__", editor.GetText( MaskMode.IncludeBoth ) );

				Input.Type( host, "-" );
				// The minus goes into the leading empty place and makes the value negative.
				Assert.Equal( "_-12,345.__", editor.GetText( MaskMode.IncludeBoth ) );
				Input.Type( host, ".5" );
				// ".5" moves input to the fraction; the value is a decimal, so it compares with
				// the m literal.
				Assert.Equal( -12345.5m, editor.Value );
				Input.Type( host, "-" );
				// A second minus turns the sign back to positive.
				Assert.Equal( 12345.5m, editor.Value );

				Input.Key( host, Keys.Enter );
				Assert.Equal( 12345.5m, host.Value );
			}
		}

		[Fact]
		public void ValueComesBackAsTheOwnersDataType()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "-nnnnn", typeof( int ) );
				EditorWithMask editor = Edit( form, host );
				Input.Type( host, "42-" );
				// Assert.Equal on a boxed value passes only if it is an int, so this also checks
				// the owner's DataType; the sign may be typed after the digits.
				Assert.Equal( -42, editor.Value );
				Input.Key( host, Keys.Enter );
				Assert.Equal( -42, host.Value );

				host.Owner.MaskInput = "nnn.nn";
				host.Owner.DataType = typeof( double );
				host.Value = null;
				// The host keeps the focus, so Edit takes its EnterEditMode path with the new
				// mask.
				editor = Edit( form, host );
				Input.Type( host, "3.25" );
				Input.Key( host, Keys.Enter );
				Assert.Equal( 3.25d, host.Value );
			}
		}

		[Fact]
		public void DigitsBeyondTheSectionAndASignWithoutOneAreRefused()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = Host( form, new EditorWithMask(), "nnn", typeof( int ) );
				EditorWithMask editor = Edit( form, host );
				int refused = 0;
				editor.EditInfo.InvalidChar += delegate { refused++; };

				Input.Type( host, "1234-" );
				Assert.Equal( 123, editor.Value );
				// "4" finds the section full and "-" finds no sign in "nnn": two refusals.
				Assert.Equal( 2, refused );

				// a value too large for the section leaves it empty
				editor.Value = 5000;
				// 5000 needs four digits, more than the section's three, so nothing is shown.
				Assert.Equal( "___", editor.GetText( MaskMode.IncludeBoth ) );
			}
		}

		#endregion Numbers

		#region Spin

		[Fact]
		public void SpinButtonsAndUpDownKeysStepWithinTheOwnersMinAndMax()
		{
			using ( Form form = new Form() )
			{
				EditorWithMask editor = new EditorWithMask();
				// The spin style is set before hosting so the spin button elements exist when the
				// host is laid out.
				editor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnRight;
				EditorHostControl host = Host( form, editor, "nnn", typeof( int ) );
				host.Owner.MinValue = 0;
				host.Owner.MaxValue = 3;
				host.Value = 1;
				Edit( form, host );
				int refusals = 0;
				editor.EditInfo.InvalidOperation += delegate { refusals++; };

				UIElement up = ScrollBarTests.Find( host, typeof( EditorWithMaskSpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (EditorWithMaskSpinScrollButtonUIElement)e ).Direction == ScrollButton.Up; } );
				Input.MouseDown( host, Input.Center( up.Rect ), MouseButtons.Left );
				Input.MouseUp( host, Input.Center( up.Rect ), MouseButtons.Left );
				// From 1 the up button steps once, to 2.
				Assert.Equal( 2, editor.Value );

				Input.Key( host, Keys.Up );
				Assert.Equal( 3, editor.Value );
				Input.Key( host, Keys.Up );
				Assert.Equal( 3, editor.Value );
				// At MaxValue 3 a further Up is refused with one InvalidOperation and the value
				// stays.
				Assert.Equal( 1, refusals );

				UIElement down = ScrollBarTests.Find( host, typeof( EditorWithMaskSpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (EditorWithMaskSpinScrollButtonUIElement)e ).Direction == ScrollButton.Down; } );
				Input.MouseDown( host, Input.Center( down.Rect ), MouseButtons.Left );
				Input.MouseUp( host, Input.Center( down.Rect ), MouseButtons.Left );
				Input.Key( host, Keys.Down );
				Input.Key( host, Keys.Down );
				// Down button to 2, then two Down keys to 0, the MinValue.
				Assert.Equal( 0, editor.Value );
				Input.Key( host, Keys.Down );
				Assert.Equal( 0, editor.Value );
				// The step below MinValue is the second refusal.
				Assert.Equal( 2, refusals );
			}
		}

		#endregion Spin

		#region Clipboard

		// right-clicks the mask: the editor's menu shows (Mono runs it in a loop of its own),
		// the item is picked from it and the menu is closed
		private static void PickFromContextMenu( EditorHostControl host, string text )
		{
			// The menu's Popup event marks that it really showed before any item is clicked.
			ContextMenu menu = ( (EditorWithMask)host.Editor ).EditContextMenu;
			Point point = Input.Center( Find( host, typeof( MaskedEditUIElement ) ).Rect );
			bool shown = false, picked = false;
			EventHandler onPopup = delegate { shown = true; };
			menu.Popup += onPopup;

			// the menu's loop takes posted calls (a timer does not tick there)
			MethodInvoker pick = delegate
			{
				foreach ( MenuItem item in menu.MenuItems )
				{
					// Only an enabled item whose text matches, and only after the popup, is
					// clicked.
					if ( shown && item.Text == text && item.Enabled )
					{
						item.PerformClick();
						picked = true;
					}
				}

				// Escape closes the menu whether or not an item was clicked, which ends the menu's
				// loop.
				Input.Press( Keys.Escape );
			};

			// A worker thread waits, then posts pick to the host's thread; it starts before the
			// right-click so its call arrives while the menu's own loop runs.
			System.Threading.Thread poster = new System.Threading.Thread( delegate()
			{
				System.Threading.Thread.Sleep( 100 );
				host.BeginInvoke( pick );
			} );

			poster.Start();
			Input.MouseDown( host, point, MouseButtons.Right );
			Input.MouseUp( host, point, MouseButtons.Right );
			// Join and DoEvents make sure the posted call has been sent and all queued messages
			// have run before the check.
			poster.Join();
			Application.DoEvents();
			// The handler is removed so later calls do not stack up handlers on the same menu.
			menu.Popup -= onPopup;
			Assert.True( picked );
		}

		[Fact]
		public void CutCopyPasteAndSelectAllFromKeysAndTheContextMenu()
		{
			using ( ExampleForm form = Input.ShowExample( "Masked editors" ) )
			{
				EditorHostControl host = form.PhoneEditor;
				host.Value = "5551234567";
				EditorWithMask editor = Edit( form, host );

				PickFromContextMenu( host, "Select All" );
				// Select All covers all 14 display positions, literals included.
				Assert.Equal( 14, editor.EditInfo.SelectionLength );
				PickFromContextMenu( host, "Copy" );
				// The copied text leaves the literals out.
				Assert.Equal( "5551234567", Clipboard.GetText() );

				// Ctrl+X cuts the selected section, Ctrl+V pastes over the selection
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Tab );
				Input.Key( host, Keys.Control | Keys.X );
				Assert.Equal( "123", Clipboard.GetText() );
				// From Home, Tab selects the middle section, and the cut leaves it empty.
				Assert.Equal( "(555) ___-4567", editor.GetText( MaskMode.IncludeBoth ) );
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Right );
				Input.Key( host, Keys.Shift | Keys.Right );
				Input.Key( host, Keys.Shift | Keys.Right );
				Input.Key( host, Keys.Shift | Keys.Right );
				Input.Key( host, Keys.Control | Keys.V );
				// Positions 1 to 3 are selected and the pasted "123" replaces "555".
				Assert.Equal( "(123) ___-4567", editor.GetText( MaskMode.IncludeBoth ) );

				// Ctrl+C copies in the clip mode; the menu cuts and pastes at the caret
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Shift | Keys.End );
				Input.Key( host, Keys.Control | Keys.C );
				// The middle section is empty, so the copy holds "123" and "4567".
				Assert.Equal( "1234567", Clipboard.GetText() );
				PickFromContextMenu( host, "Cut" );
				Assert.Equal( "(___) ___-____", editor.GetText( MaskMode.IncludeBoth ) );
				Input.Key( host, Keys.Home );
				PickFromContextMenu( host, "Paste" );
				// From Home the menu's paste fills placeholders in order across the literals:
				// "1234567" takes the first section, the middle one and one place of the last.
				Assert.Equal( "(123) 456-7___", editor.GetText( MaskMode.IncludeBoth ) );
			}
		}

		#endregion Clipboard

		#region Commit and cancel

		[Fact]
		public void EscapeCancelsAndLeavingWithAnIncompleteValueKeepsTheOldOne()
		{
			using ( ExampleForm form = Input.ShowExample( "Masked editors" ) )
			{
				EditorHostControl host = form.PhoneEditor;
				host.Value = "5551234567";
				EditorWithMask editor = Edit( form, host );

				Input.Key( host, Keys.End );
				Input.Key( host, Keys.Back );
				Input.Type( host, "9" );
				Input.Key( host, Keys.Escape );
				Assert.False( editor.IsInEditMode );
				// Escape throws the edits away and leaves edit mode, so the host keeps its old
				// value.
				Assert.Equal( "5551234567", host.Value );
				// Outside edit mode GetText throws InvalidOperationException.
				Assert.Throws<InvalidOperationException>( delegate { editor.GetText( MaskMode.Raw ); } );

				// leaving the control commits, but a value missing required characters is not taken
				host.EnterEditMode();
				Input.Key( host, Keys.End );
				Input.Key( host, Keys.Back );
				// Clearing the last required digit makes the text invalid.
				Assert.False( editor.IsValid );
				form.NumberEditor.Focus();
				Application.DoEvents();
				Assert.False( editor.IsInEditMode );
				// Moving the focus to another editor ends edit mode without taking the invalid
				// text.
				Assert.Equal( "5551234567", host.Value );
			}
		}

		#endregion Commit and cancel
	}
}
