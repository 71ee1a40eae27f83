/*
 * Tests an editor host control from the example program by showing it on a form and driving it
 * with the Input helpers: painting a value, editing text in place, editor buttons, a tooltip and
 * an image renderer. Each test shows a form, either a bare one from Input.ShowHost or the example
 * form on its "Editors" page, and disposes it through using. The helpers look up UI elements in
 * the host's element tree through ScrollBarTests.Find, given a type and a predicate, and read
 * painted pixels through Input.Paint. After a property change, tests call Refresh before looking
 * up elements or pixels again, so the checks see the new state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Example;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class EditorTests
	{
		#region Helpers

		// the text the editor's element shows when it is not edited
		internal static string DisplayedText( Control host )
		{
			// The predicate accepts every element of the type, so the first match Find returns is
			// used; the result is null when the control shows no such element.
			UIElement text = ScrollBarTests.Find( host, typeof( EditorWithTextDisplayTextUIElement ), delegate( UIElement e ) { return true; } );
			return null == text ? null : ( (TextUIElement)text ).Text;
		}

		/// <summary>
		/// Buttons are matched by reference. Null comes back when the button has no element, which
		/// the add-and-remove test relies on after removing a button.
		/// </summary>
		private static UIElement ButtonElement( Control host, EditorButton button )
		{
			return ScrollBarTests.Find( host, typeof( EditorButtonUIElement ), delegate( UIElement e ) { return ( (EditorButtonUIElement)e ).Button == button; } );
		}

		// the x of the leftmost dark pixel drawn by the control, -1 if none
		private static int LeftmostInk( Control control )
		{
			// Columns are scanned left to right and each column top to bottom, so the first dark
			// pixel found has the smallest x. A 3-pixel margin on every side keeps the control's
			// border from counting. A brightness below 0.3 counts as ink; the bitmap is disposed
			// on every return path.
			using ( Bitmap bitmap = Input.Paint( control ) )
			{
				for ( int x = 3; x < control.Width - 3; x++ )
				{
					for ( int y = 3; y < control.Height - 3; y++ )
					{
						if ( bitmap.GetPixel( x, y ).GetBrightness() < 0.3f )
							return x;
					}
				}
			}

			return -1;
		}

		// converts between an owner's value in cents (int) and the editor's text in units ("12.50")
		private class CentsFilter : IEditorDataFilter
		{
			/// <summary>
			/// Only the two handled cases set Handled; any other direction or value type passes
			/// through unchanged. Owner to editor: 1250 becomes 12.50m and then "12.50". Editor to
			/// owner: "3.75" parses to 3.75m, times 100 gives 375.00m, and the cast gives 375. The
			/// cast truncates, so "1.239" gives 123.
			/// </summary>
			public object Convert( EditorDataFilterConvertArgs args )
			{
				if ( args.Direction == ConversionDirection.OwnerToEditor && args.Value is int )
				{
					args.Handled = true;
					// Dividing by the decimal 100m keeps the cents exact. "0.00" forces two
					// decimals, and the invariant culture writes '.' whatever the machine's
					// culture is.
					return ( (int)args.Value / 100m ).ToString( "0.00", System.Globalization.CultureInfo.InvariantCulture );
				}

				if ( args.Direction == ConversionDirection.EditorToOwner && args.Value is string )
				{
					decimal units;
					args.Handled = true;
					// A failed parse marks the value not valid and returns null, which is how
					// "abc" is refused later in the tests. NumberStyles.Number also accepts a
					// sign, surrounding spaces and thousands separators.
					args.IsValid = decimal.TryParse( (string)args.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out units );
					return args.IsValid ? (object)(int)( units * 100 ) : null;
				}

				return args.Value;
			}
		}

		#endregion Helpers

		#region Render a value

		[Fact]
		public void RendersTheOwnersValueAsTextWithNullTextPasswordCharAndAlignment()
		{
			EditorHostControl host = new EditorHostControl();
			using ( Form form = Input.ShowHost( host, "secret" ) )
			{
				Assert.Equal( "secret", DisplayedText( host ) );
				// The host is 220 pixels wide (set by Input.Host), so unaligned text should start
				// in the first 20 pixels.
				int leftAligned = LeftmostInk( host );
				Assert.InRange( leftAligned, 0, 20 );

				host.Owner.PasswordChar = '*';
				host.Refresh();
				// Each of the six characters of "secret" is masked, giving six asterisks.
				Assert.Equal( "******", DisplayedText( host ) );

				Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
				appearance.TextHAlign = HAlign.Right;
				host.Owner.Appearance = appearance;
				host.Refresh();
				// Right alignment moves all ink past the middle, pixel 110 of 220.
				Assert.True( LeftmostInk( host ) > host.Width / 2 );

				host.Owner.NullText = "(none)";
				host.Value = null;
				Assert.Equal( "(none)", DisplayedText( host ) );
			}
		}

		#endregion Render a value

		#region Edit text in place

		/// <summary>
		/// Entry is by the real pointer (Input.LeftButton, through XTest) with press and release as
		/// separate steps, rather than by calling the handlers directly.
		/// </summary>
		[Fact]
		public void EditsTextInPlaceEnteredByAClickAndCommitsItWithEnter()
		{
			EditorHostControl host = new EditorHostControl();
			using ( Form form = Input.ShowHost( host, "old" ) )
			{
				EditorWithText editor = (EditorWithText)host.Editor;
				int valueChanges = 0, editorValueChanges = 0;
				bool applyChanges = false;
				host.ValueChanged += delegate { valueChanges++; };
				editor.ValueChanged += delegate { editorValueChanges++; };
				editor.BeforeExitEditMode += delegate( object sender, BeforeExitEditModeEventArgs e ) { applyChanges = e.ApplyChanges; };

				// the click lands after the text: the caret goes to its end
				UIElement text = ScrollBarTests.Find( host, typeof( EditorWithTextDisplayTextUIElement ), delegate( UIElement e ) { return true; } );
				// Aiming 10 pixels inside the element's right edge puts the click past the end of
				// "old", so the caret is expected at index 3.
				Point point = new Point( text.Rect.Right - 10, Input.Center( text.Rect ).Y );
				Input.LeftButton( host, point, true );
				Input.LeftButton( host, point, false );
				Assert.True( editor.IsInEditMode );
				Assert.True( editor.TextBox.Visible );
				Assert.True( editor.TextBox.Focused );
				Assert.Equal( "old", editor.TextBox.Text );
				Assert.Equal( 3, editor.TextBox.SelectionStart );

				// SelectAll makes the typed text replace the old text rather than being inserted
				// at the caret.
				editor.TextBox.SelectAll();
				Input.Type( editor.TextBox, "new" );
				Assert.Equal( "new", editor.CurrentEditText );
				// Typing changes the editor's value at once, but the host's value stays as it was
				// until the edit is committed.
				Assert.True( editorValueChanges > 0 );
				Assert.Equal( "old", host.Value );

				Input.Key( editor.TextBox, Keys.Enter );
				Assert.False( editor.IsInEditMode );
				Assert.True( applyChanges );
				Assert.Equal( "new", host.Value );
				// The host raises ValueChanged exactly once, on the commit and not for each typed
				// character.
				Assert.Equal( 1, valueChanges );
				Assert.Equal( "new", DisplayedText( host ) );
			}
		}

		[Fact]
		public void EditEnteredByFocusIsCancelledByEscapeAndCommittedByLeaving()
		{
			EditorHostControl host = new EditorHostControl();
			using ( Form form = Input.ShowHost( host, "old" ) )
			{
				EditorWithText editor = (EditorWithText)host.Editor;

				// Focus alone enters edit mode here, with no click.
				host.Focus();
				Assert.True( editor.IsInEditMode );
				Assert.True( editor.TextBox.Focused );
				Input.Type( editor.TextBox, "er" );
				// Escape drops the typed "er" and leaves edit mode, so the host keeps "old".
				Input.Key( editor.TextBox, Keys.Escape );
				Assert.False( editor.IsInEditMode );
				Assert.Equal( "old", host.Value );

				// Controls[0] is the button that ShowHost adds before the host. Focusing it and
				// then the host again is needed because Escape ended the first edit.
				form.Controls[ 0 ].Focus();
				host.Focus();
				Assert.True( editor.IsInEditMode );
				editor.TextBox.SelectAll();
				Input.Type( editor.TextBox, "left" );
				// Moving the focus away commits the edit, just as Enter does.
				form.Controls[ 0 ].Focus();
				Assert.False( editor.IsInEditMode );
				Assert.Equal( "left", host.Value );
			}
		}

		[Fact]
		public void CancellingBeforeExitEditModeKeepsTheEdit()
		{
			EditorHostControl host = new EditorHostControl();
			using ( Form form = Input.ShowHost( host, "old" ) )
			{
				EditorWithText editor = (EditorWithText)host.Editor;
				// Every attempt to leave edit mode is cancelled, so Enter below leaves both the
				// edit and the value as they were.
				editor.BeforeExitEditMode += delegate( object sender, BeforeExitEditModeEventArgs e ) { e.Cancel = true; };

				host.Focus();
				Input.Type( editor.TextBox, "x" );
				Input.Key( editor.TextBox, Keys.Enter );
				Assert.True( editor.IsInEditMode );
				Assert.Equal( "old", host.Value );
			}
		}

		[Fact]
		public void MaxLengthAndCharacterCasingFromTheOwnerApplyToTyping()
		{
			EditorHostControl host = new EditorHostControl();
			// Both owner properties are set before the form is shown, so they are in place when
			// editing begins.
			host.Owner.MaxLength = 4;
			host.Owner.CharacterCasing = CharacterCasing.Upper;
			using ( Form form = Input.ShowHost( host, null ) )
			{
				EditorWithText editor = (EditorWithText)host.Editor;

				host.Focus();
				Input.Type( editor.TextBox, "abcdef" );
				// Of the six typed characters, only four are kept and they are upper-cased.
				Assert.Equal( "ABCD", editor.TextBox.Text );
				Input.Key( editor.TextBox, Keys.Enter );
				Assert.Equal( "ABCD", host.Value );
			}
		}

		[Fact]
		public void ADataFilterConvertsBetweenTheOwnersAndTheEditorsValuesAndAValueItRejectsIsNotCommitted()
		{
			EditorHostControl host = new EditorHostControl();
			// With DataType int and the cents filter, the owner's value 1250 is shown as "12.50"
			// both in the display and in the text box.
			host.Owner.DataType = typeof( int );
			host.DataFilter = new CentsFilter();
			using ( Form form = Input.ShowHost( host, 1250 ) )
			{
				EditorWithText editor = (EditorWithText)host.Editor;
				Assert.Equal( "12.50", DisplayedText( host ) );

				host.Focus();
				Assert.Equal( "12.50", editor.TextBox.Text );
				editor.TextBox.SelectAll();
				Input.Type( editor.TextBox, "3.75" );
				Input.Key( editor.TextBox, Keys.Enter );
				// The committed "3.75" goes back through the filter as 375.
				Assert.Equal( 375, host.Value );
				Assert.Equal( "3.75", DisplayedText( host ) );

				// a text the filter can't convert is not valid, and Enter leaves the value
				host.EnterEditMode();
				editor.TextBox.SelectAll();
				Input.Type( editor.TextBox, "abc" );
				// The editor reports the text as not valid before Enter is pressed.
				Assert.False( editor.IsValid );
				Input.Key( editor.TextBox, Keys.Enter );
				Assert.Equal( 375, host.Value );

				// without a filter, the editor's own conversion to a non-nullable int refuses it too
				host.DataFilter = null;
				// Making the owner non-nullable tests the refusal without a filter, checked below
				// by the value staying 375.
				host.Owner.Nullable = DefaultableBoolean.False;
				host.EnterEditMode();
				editor.TextBox.SelectAll();
				Input.Type( editor.TextBox, "abc" );
				Assert.False( editor.IsValid );
				Input.Key( editor.TextBox, Keys.Enter );
				Assert.Equal( 375, host.Value );
			}
		}

		#endregion Edit text in place

		#region Editor buttons

		[Fact]
		public void AnEditorButtonClickIsRaisedByTheButtonTheEditorAndTheHost()
		{
			// The "Editors" page of the example form supplies the host, its buttons, the label and
			// the word list these tests use.
			using ( ExampleForm form = Input.ShowExample( "Editors" ) )
			{
				EditorHostControl host = form.TextEditor;
				int buttonClicks = 0, editorClicks = 0;
				EditorButtonBase hostButton = null;
				form.ShowButton.Click += delegate { buttonClicks++; };
				( (EditorWithText)host.Editor ).EditorButtonClick += delegate { editorClicks++; };
				host.EditorButtonClick += delegate( object sender, EditorButtonEventArgs e ) { hostButton = e.Button; };

				// Input.Click calls OnMouseDown, OnMouseUp and OnClick on the host at the centre
				// of the button's element.
				Input.Click( host, Input.Center( ButtonElement( host, form.ShowButton ).Rect ) );
				Assert.Equal( 1, buttonClicks );
				Assert.Equal( 1, editorClicks );
				// The host's event reports the very button object that was clicked.
				Assert.Same( form.ShowButton, hostButton );
				// The example's handler for ShowButton writes the current value into the label.
				Assert.Equal( "The value is Some text", form.EditorLabel.Text );

				Input.Click( host, Input.Center( ButtonElement( host, form.ClearButton ).Rect ) );
				Assert.Null( host.Value );
				// The Clear button sets the value to null and empties the text box.
				Assert.Equal( "", ( (EditorWithText)host.Editor ).TextBox.Text );
			}
		}

		[Fact]
		public void AButtonAddedToAShownEditorAppearsAndClicksAndRemovedGoes()
		{
			EditorHostControl host = new EditorHostControl();
			using ( Form form = Input.ShowHost( host, "x" ) )
			{
				int clicks = 0;
				host.EditorButtonClick += delegate { clicks++; };
				EditorButton button = new EditorButton( "Late" );
				button.Text = "L";

				// Adding to ButtonsLeft on a shown host binds the button to the host's editor and
				// gives it an element in the left half.
				host.ButtonsLeft.Add( button );
				Assert.Same( host.Editor, button.Editor );
				UIElement element = ButtonElement( host, button );
				Assert.NotNull( element );
				Assert.True( element.Rect.Right < host.Width / 2 );
				Input.Click( host, Input.Center( element.Rect ) );
				Assert.Equal( 1, clicks );

				host.ButtonsLeft.Remove( button );
				// Removing the button unbinds it from the editor and its element disappears.
				Assert.Null( button.Editor );
				Assert.Null( ButtonElement( host, button ) );
			}
		}

		[Fact]
		public void AnAutoRepeatEditorButtonRepeatsItsClickWhileHeld()
		{
			EditorHostControl host = new EditorHostControl();
			AutoRepeatEditorButton button = new AutoRepeatEditorButton();
			// These values are set before the form is shown, and they are small against the 300 ms
			// hold below.
			button.InitialDelay = 50;
			button.Interval = 20;
			host.ButtonsRight.Add( button );
			using ( Form form = Input.ShowHost( host, "x" ) )
			{
				int clicks = 0;
				host.EditorButtonClick += delegate { clicks++; };

				Point center = Input.Center( ButtonElement( host, button ).Rect );
				// The real pointer is used because, as Input notes, the library reads the held
				// button from Control.MouseButtons.
				Input.LeftButton( host, center, true );
				try
				{
					Input.Wait( 300 );
				}
				finally
				{
					Input.LeftButton( host, center, false );
				}
				// Several repeats are expected; the bound is kept low to allow for timer slack.
				Assert.True( clicks > 3 );

				// No click may arrive once the button is released, checked over a further 100 ms.
				int held = clicks;
				Input.Wait( 100 );
				Assert.Equal( held, clicks );
			}
		}

		[Fact]
		public void ASpinEditorButtonRaisesTheItemClicked()
		{
			using ( ExampleForm form = Input.ShowExample( "Editors" ) )
			{
				EditorHostControl host = form.TextEditor;
				ArrayList items = new ArrayList();
				host.EditorSpinButtonClick += delegate( object sender, SpinButtonClickEventArgs e ) { items.Add( e.ButtonType ); };

				UIElement up = ScrollBarTests.Find( host, typeof( SpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (SpinScrollButtonUIElement)e ).Direction == ScrollButton.Up; } );
				UIElement down = ScrollBarTests.Find( host, typeof( SpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (SpinScrollButtonUIElement)e ).Direction == ScrollButton.Down; } );

				// after the Clear button, the example spins from the list's start
				Input.Click( host, Input.Center( ButtonElement( host, form.ClearButton ).Rect ) );
				Assert.Null( host.Value );
				Input.Click( host, Input.Center( up.Rect ) );
				Input.Click( host, Input.Center( up.Rect ) );
				Input.Click( host, Input.Center( down.Rect ) );

				// Up is reported as NextItem and Down as PreviousItem. Two steps up and one down
				// end on "alpha" in the example's list.
				Assert.Equal( new object[] { SpinButtonItem.NextItem, SpinButtonItem.NextItem, SpinButtonItem.PreviousItem }, items.ToArray() );
				Assert.Equal( "alpha", host.Value );
			}
		}

		[Fact]
		public void AStateEditorButtonCyclesItsCheckStateUnlessCancelled()
		{
			using ( ExampleForm form = Input.ShowExample( "Editors" ) )
			{
				EditorHostControl host = form.TextEditor;
				StateEditorButton button = form.CapitalsButton;
				bool cancel = false;
				int before = 0, after = 0;
				// Setting e.Cancel from the shared flag lets one handler serve every click.
				host.BeforeEditorButtonCheckStateChanged += delegate( object sender, BeforeCheckStateChangedEventArgs e ) { before++; e.Cancel = cancel; };
				host.AfterEditorButtonCheckStateChanged += delegate { after++; };

				Assert.Equal( CheckState.Unchecked, button.CheckState );
				Input.Click( host, Input.Center( ButtonElement( host, button ).Rect ) );
				Assert.Equal( CheckState.Checked, button.CheckState );
				// When checked, the example shows the text in capitals.
				Assert.Equal( "SOME TEXT", DisplayedText( host ) );

				cancel = true;
				Input.Click( host, Input.Center( ButtonElement( host, button ).Rect ) );
				Assert.Equal( CheckState.Checked, button.CheckState );

				cancel = false;
				Input.Click( host, Input.Center( ButtonElement( host, button ).Rect ) );
				Assert.Equal( CheckState.Unchecked, button.CheckState );
				// The Before event fires for all three clicks, cancelled or not. The After event
				// fires only for the two clicks that changed the state.
				Assert.Equal( 3, before );
				Assert.Equal( 2, after );
			}
		}

		[Fact]
		public void ADropDownEditorButtonDropsItsControlDownAndClosesUp()
		{
			using ( ExampleForm form = Input.ShowExample( "Editors" ) )
			{
				EditorHostControl host = form.TextEditor;
				DropDownEditorButton button = form.WordsButton;
				int dropDowns = 0, closeUps = 0;
				host.BeforeEditorButtonDropDown += delegate { dropDowns++; };
				host.AfterEditorButtonCloseUp += delegate { closeUps++; };

				Input.Click( host, Input.Center( ButtonElement( host, button ).Rect ) );
				// DoEvents lets the dropped-down control show before its state is checked.
				Application.DoEvents();
				Assert.Equal( 1, dropDowns );
				Assert.True( button.IsDroppedDown );
				Assert.True( form.WordList.Visible );
				Assert.True( host.Editor.IsInEditMode );

				// Choosing item 2 closes the list, raises one close-up and puts "gamma" into the
				// value.
				Input.Click( form.WordList, Input.Center( form.WordList.GetItemRectangle( 2 ) ) );
				Application.DoEvents();
				Assert.False( button.IsDroppedDown );
				Assert.Equal( 1, closeUps );
				Assert.Equal( "gamma", host.Value );
			}
		}

		#endregion Editor buttons

		#region Tooltip

		[Fact]
		public void AToolTipShowsAnEditorsValueThroughARendererControl()
		{
			EditorHostControl host = new EditorHostControl();
			using ( Form form = Input.ShowHost( host, "tip text" ) )
			{
				// The form is activated and checked to be the active form before the tooltip is
				// shown.
				Input.Activate( form );
				Assert.Same( form, Form.ActiveForm );
				Infragistics.Win.ToolTip tip = new Infragistics.Win.ToolTip( host );
				try
				{
					Rectangle rect = host.RectangleToScreen( host.ClientRectangle );
					tip.Show( rect, true, false, false, Rectangle.Empty, false, false, host.Editor, host.Owner, host );
					Application.DoEvents();

					EmbeddableEditorRendererControl renderer = null;
					// Each pass overwrites renderer, so the result is the last child cast to the
					// renderer type, or null if that child is of another type.
					foreach ( Control control in tip.Control.Controls )
						renderer = control as EmbeddableEditorRendererControl;

					Assert.NotNull( renderer );
					Assert.True( renderer.Visible );
					Assert.IsType<EditorWithTextUIElement>( renderer.EditorElement );
					Assert.Equal( "tip text", DisplayedText( renderer ) );
				}
				finally
				{
					// Hiding and disposing the tooltip in finally also removes it after a failed
					// assertion.
					tip.Hide();
					tip.Dispose();
				}
			}
		}

		#endregion Tooltip

		#region Image renderer

		[Fact]
		public void AnImageRendererScalesTheImageAsScaleImageSays()
		{
			using ( ExampleForm form = Input.ShowExample( "Editors" ) )
			{
				EditorHostControl host = form.ImageRenderer;
				EmbeddableImageRenderer renderer = (EmbeddableImageRenderer)host.Editor;

				// Before any new value is set, the host's initial image is not scaled.
				ImageUIElement image = (ImageUIElement)ScrollBarTests.Find( host, typeof( ImageUIElement ), delegate( UIElement e ) { return true; } );
				Assert.False( image.Scaled );

				host.Value = ExampleForm.CreateImage( 200 );
				host.Refresh();
				// Elements are looked up again after each Refresh rather than reused.
				image = (ImageUIElement)ScrollBarTests.Find( host, typeof( ImageUIElement ), delegate( UIElement e ) { return true; } );
				Assert.True( image.Scaled );

				// With ScaleImage.Never, the 200-pixel image is drawn unscaled.
				renderer.ScaleImage = ScaleImage.Never;
				host.Refresh();
				image = (ImageUIElement)ScrollBarTests.Find( host, typeof( ImageUIElement ), delegate( UIElement e ) { return true; } );
				Assert.False( image.Scaled );

				renderer.ScaleImage = ScaleImage.Always;
				// ImageConverter turns the 16-pixel image into a byte array. The renderer draws
				// from that array an image of the same 16 by 16 size, scaled because ScaleImage is
				// Always.
				host.Value = new System.Drawing.ImageConverter().ConvertTo( ExampleForm.CreateImage( 16 ), typeof( byte[] ) );
				host.Refresh();
				image = (ImageUIElement)ScrollBarTests.Find( host, typeof( ImageUIElement ), delegate( UIElement e ) { return true; } );
				Assert.True( image.Scaled );
				Assert.Equal( new Size( 16, 16 ), image.Image.Size );
			}
		}

		#endregion Image renderer
	}
}
