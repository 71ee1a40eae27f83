using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class ColorPickerTests
	{
		// the user types the text into the editor's text box and presses Enter
		private static void Type( Example.EditorHostControl host, string text )
		{
			ColorPickerEditor editor = (ColorPickerEditor)host.Editor;
			host.EnterEditMode();
			// Selecting all makes the typed text replace the current text.
			editor.TextBox.SelectAll();
			Input.Type( editor.TextBox, text );
			Assert.Equal( text, editor.TextBox.Text );
			Input.Key( editor.TextBox, Keys.Enter );
			Assert.False( editor.IsInEditMode );
		}

		private static Color Swatch( Control host )
		{
			// The colour box element is the swatch drawn beside the text.
			return ( (ColorBoxUIElement)ScrollBarTests.Find( host, typeof( ColorBoxUIElement ), delegate( UIElement e ) { return true; } ) ).Color;
		}

		// clicks the drop-down button and returns the dropped-down picker
		private static TabbedColorPicker DropDown( Example.EditorHostControl host )
		{
			UIElement button = ScrollBarTests.Find( host, typeof( EditorWithTextBaseDropDownButtonUIElement ), delegate( UIElement e ) { return true; } );
			Input.Click( host, Input.Center( button.Rect ) );
			// The drop-down form must show before the open forms are searched.
			Application.DoEvents();
			Assert.True( host.Editor.IsDroppedDown );
			return Picker();
		}

		// the picker that is dropped down
		private static TabbedColorPicker Picker()
		{
			foreach ( Form form in Application.OpenForms )
			{
				// The drop-down form hosts the picker as its first control. Hidden forms are
				// skipped because a closed-up drop-down can stay open.
				if ( form.Visible && form.Controls.Count > 0 && form.Controls[ 0 ] is TabbedColorPicker )
					return (TabbedColorPicker)form.Controls[ 0 ];
			}

			return null;
		}

		// clicks the tab of the given index and returns the control on its page
		private static Control SelectTab( TabbedColorPicker picker, int index )
		{
			// The picker's first control is its TabControl, and each page holds one control.
			TabControl tabs = (TabControl)picker.Controls[ 0 ];
			Input.Click( tabs, Input.Center( tabs.GetTabRect( index ) ) );
			Application.DoEvents();
			Assert.Equal( index, tabs.SelectedIndex );
			return tabs.TabPages[ index ].Controls[ 0 ];
		}

		private static CustomColorBoxChildElement Box( CustomColorBox box, CustomColor color )
		{
			return (CustomColorBoxChildElement)ScrollBarTests.Find( box, typeof( CustomColorBoxChildElement ), delegate( UIElement e ) { return ( (CustomColorBoxChildElement)e ).CustomColor == color; } );
		}

		private static void ClickItem( ListBox list, int index )
		{
			// Scrolling the item to the top puts its rectangle inside the list, so the click lands
			// on it.
			list.TopIndex = index;
			Point point = Input.Center( list.GetItemRectangle( index ) );
			Input.MouseDown( list, point, MouseButtons.Left );
			Input.MouseUp( list, point, MouseButtons.Left );
			Application.DoEvents();
		}

		#region Typing

		[Fact]
		public void TypedColourNamesAndColorFormsGiveThatColour()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.ColorPickerHost;

				Type( host, "Red" );
				Assert.Equal( Color.Red, host.Value );
				Assert.Equal( Color.Red, Swatch( host ) );

				// The ARGB form Color.ToString writes is parsed back, alpha included.
				Type( host, "Color [A=128, R=10, G=20, B=30]" );
				Assert.Equal( Color.FromArgb( 128, 10, 20, 30 ), host.Value );
				Assert.Equal( Color.FromArgb( 128, 10, 20, 30 ), Swatch( host ) );

				Type( host, "Color [Blue]" );
				Assert.Equal( Color.Blue, host.Value );
				Assert.Equal( Color.Blue, Swatch( host ) );
			}
		}

		[Fact]
		public void TextThatIsNoColourGivesTheDefaultColor()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.ColorPickerHost;
				( (ColorPickerEditor)host.Editor ).DefaultColor = Color.Gray;

				// An unknown word, an unknown name in the Color form and a non-numeric component
				// all fall back to DefaultColor.
				foreach ( string text in new string[] { "no colour", "Color [Nonsense]", "Color [A=x, R=1, G=2, B=3]" } )
				{
					// Resetting to Red each time shows that Gray comes from the fallback and not
					// from the previous round.
					host.Value = Color.Red;
					Type( host, text );
					Assert.Equal( Color.Gray, host.Value );
				}
			}
		}

		#endregion Typing

		#region Drop-down

		[Fact]
		public void DropDownChoosesFromTheCustomPaletteTheWebListAndTheSystemList()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.ColorPickerHost;
				ColorPickerEditor editor = (ColorPickerEditor)host.Editor;

				// the web colour of the value shows on the web page
				TabbedColorPicker picker = DropDown( host );
				ColorListBox web = (ColorListBox)SelectTab( picker, 1 );
				Assert.Equal( Color.SteelBlue, web.Color );

				// a click in the custom palette chooses the colour and closes up
				CustomColorBox palette = (CustomColorBox)SelectTab( picker, 0 );
				// Box 17 of this palette is red.
				CustomColorBoxChildElement red = Box( palette, palette.ColorBoxes[ 17 ] );
				Assert.Equal( Color.Red, red.Color );
				Input.Click( palette, Input.Center( red.Rect ) );
				Assert.False( editor.IsDroppedDown );
				Assert.Equal( Color.Red, editor.Value );
				Assert.Equal( Color.Red, Swatch( host ) );

				// The same picker instance is shown again, so the earlier reference stays usable.
				DropDown( host );
				ClickItem( (ColorListBox)SelectTab( picker, 1 ), web.Items.IndexOf( Color.Salmon ) );
				Assert.False( editor.IsDroppedDown );
				Assert.Equal( Color.Salmon, editor.Value );

				DropDown( host );
				ColorListBox system = (ColorListBox)SelectTab( picker, 2 );
				ClickItem( system, system.Items.IndexOf( SystemColors.Highlight ) );
				Assert.False( editor.IsDroppedDown );
				Assert.Equal( SystemColors.Highlight, editor.Value );
				Assert.Equal( SystemColors.Highlight, Swatch( host ) );

				// The drop-down sets only the editor's value. Enter commits it to the host.
				Input.Key( editor.TextBox, Keys.Enter );
				Assert.Equal( SystemColors.Highlight, host.Value );
			}
		}

		[Fact]
		public void CustomBoxesKeepAColourChosenThroughMoreColors()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.ColorPickerHost;
				ColorPickerEditor editor = (ColorPickerEditor)host.Editor;

				// the last two rows are the custom colours; a right click opens More Colors on one
				CustomColorBox palette = (CustomColorBox)SelectTab( DropDown( host ), 0 );
				// Boxes 48 and 49 are the first two custom colour boxes.
				CustomColor first = palette.ColorBoxes[ 48 ], second = palette.ColorBoxes[ 49 ];
				Color chosen = ChooseThroughMoreColors( palette, first, 0 );
				// ARGB values are compared because the dialog's colour carries no name.
				Assert.Equal( chosen.ToArgb(), first.Color.ToArgb() );

				// the drop-down stays open under the dialog, and the colour becomes the value on closing up
				Assert.True( editor.IsDroppedDown );
				host.ExitEditMode( true );
				Assert.Equal( chosen.ToArgb(), ( (Color)host.Value ).ToArgb() );
				palette = (CustomColorBox)SelectTab( DropDown( host ), 0 );
				Color other = ChooseThroughMoreColors( palette, second, 1 );
				Assert.NotEqual( chosen.ToArgb(), other.ToArgb() );
				Assert.Equal( other.ToArgb(), second.Color.ToArgb() );
				// Choosing the second box leaves the first box's colour unchanged.
				Assert.Equal( chosen.ToArgb(), first.Color.ToArgb() );

				// dropped down again, the box still has it; chosen from the box, it becomes the value
				host.ExitEditMode( true );
				palette = (CustomColorBox)SelectTab( DropDown( host ), 0 );
				// CustomColors[0] is the first custom box, box 48.
				Assert.Equal( chosen.ToArgb(), palette.CustomColors[ 0 ].Color.ToArgb() );
				Input.Click( palette, Input.Center( Box( palette, first ).Rect ) );
				Assert.False( editor.IsDroppedDown );
				Assert.Equal( chosen.ToArgb(), ( (Color)editor.Value ).ToArgb() );
				Assert.Equal( chosen.ToArgb(), Swatch( host ).ToArgb() );

				// another colour editor's picker shares the custom colours
				Assert.Equal( chosen.ToArgb(), new ColorPickerEditor().CustomColors[ 0 ].Color.ToArgb() );
			}
		}

		// Right-clicks the custom box and, in the colour dialog that opens, clicks the base colour
		// of the given column in the second row and OK. Returns the colour the dialog showed as chosen.
		private static Color ChooseThroughMoreColors( CustomColorBox palette, CustomColor color, int baseColor )
		{
			// The right click shows the dialog modally and blocks until it closes, so a timer on
			// the same thread finds and drives it.
			Color chosen = Color.Empty;
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form dialog = null;
				foreach ( Form form in Application.OpenForms )
				{
					// The last visible modal form found is taken as the dialog.
					if ( form.Modal && form.Visible )
						dialog = form;
				}

				if ( null == dialog )
					return;

				// Stopped before the dialog is used so that further ticks do not act on it again.
				timer.Stop();

				try
				{
					Control baseColors = null, preview = null;
					Button ok = null;
					foreach ( Control control in dialog.Controls )
					{
						// The base colour grid is found by its type's name, and the preview by
						// being a plain Panel.
						if ( control.GetType().Name == "BaseColorControl" )
							baseColors = control;
						else if ( control.GetType() == typeof( Panel ) )
							preview = control;
						else if ( control is Button && control.Text == "OK" )
							ok = (Button)control;
					}

					// with the real mouse, whose clicks pass the drop-down's message filter
					foreach ( Control swatch in baseColors.Controls )
					{
						// The base colours sit in 25-pixel columns starting at x 12, and y 50 lies
						// in the second row. Column 1 is hit at (37, 50).
						if ( swatch.Bounds.Contains( 12 + 25 * baseColor, 50 ) )
						{
							Input.LeftButton( swatch, new Point( 5, 5 ), true );
							Input.LeftButton( swatch, new Point( 5, 5 ), false );
						}
					}

					// The preview is read after the swatch click and before OK closes the dialog.
					chosen = preview.BackColor;
					Input.LeftButton( ok, new Point( 5, 5 ), true );
					Input.LeftButton( ok, new Point( 5, 5 ), false );
				}
				catch ( Exception e )
				{
					// a failure here must not leave the modal dialog open
					failure = e;
					// Cancelling closes the dialog, so the right click returns and the failure is
					// rethrown below.
					dialog.DialogResult = DialogResult.Cancel;
				}
			};

			Point point = Input.Center( Box( palette, color ).Rect );
			timer.Start();
			Input.MouseDown( palette, point, MouseButtons.Right );
			Input.MouseUp( palette, point, MouseButtons.Right );
			// The right click has returned, so the dialog is closed and the timer is no longer
			// needed.
			timer.Dispose();

			if ( null != failure )
				throw failure;

			// Empty means no modal dialog was found while the right click ran.
			Assert.NotEqual( Color.Empty, chosen );
			return chosen;
		}

		// a key on the real keyboard, once the form's messages have run
		private static void Press( Keys key )
		{
			Input.Press( key );
			// The wait lets the form process the key's messages before the next assert.
			Input.Wait( 50 );
		}

		[Fact]
		public void KeysDropThePickerMoveInItsTabAndChooseOrLeaveTheColour()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.ColorPickerHost;
				ColorPickerEditor editor = (ColorPickerEditor)host.Editor;
				host.Value = Color.FromArgb( 255, 128, 0 );
				host.Focus();
				Input.Activate( form );

				// F4 drops the palette, the tab of a colour with no name, its focus on the value's colour
				// (the 19th, in the third row of eight)
				Press( Keys.F4 );
				Assert.True( editor.IsDroppedDown );
				CustomColorBox palette = Picker().CustomColorBox;
				CustomColorBoxUIElement element = palette.CustomColorBoxUIElement;
				Assert.Same( palette.ColorBoxes[ 18 ], element.FocusedColorBox );

				Press( Keys.Right );
				// Right moves one box. Down moves a row of eight, from 19 to 27.
				Assert.Same( palette.ColorBoxes[ 19 ], element.FocusedColorBox );
				Press( Keys.Down );
				Assert.Same( palette.ColorBoxes[ 27 ], element.FocusedColorBox );
				Press( Keys.Left );
				Press( Keys.Up );
				Press( Keys.Up );
				// Left gives 26, then two Ups give 18 and 10.
				Assert.Same( palette.ColorBoxes[ 10 ], element.FocusedColorBox );

				// on the first row Up stays; Enter chooses the box and closes up
				Press( Keys.Up );
				// From 10, Up gives 2, and the second Up stays on the first row.
				Press( Keys.Up );
				Assert.Same( palette.ColorBoxes[ 2 ], element.FocusedColorBox );
				Press( Keys.Enter );
				Assert.False( editor.IsDroppedDown );
				Assert.Equal( palette.ColorBoxes[ 2 ].Color, editor.Value );

				// on the web list, a web colour's tab, Down moves the selection; Escape leaves the value
				editor.Value = Color.SteelBlue;
				// Alt+Down on the text box also drops the picker.
				Input.Key( editor.TextBox, Keys.Alt | Keys.Down );
				Assert.True( editor.IsDroppedDown );
				ColorListBox web = (ColorListBox)( (TabControl)Picker().Controls[ 0 ] ).SelectedTab.Controls[ 0 ];
				Press( Keys.Down );
				// SteelBlue is selected on dropping, and Down moves one item past it.
				Assert.Equal( web.Items.IndexOf( Color.SteelBlue ) + 1, web.SelectedIndex );
				Press( Keys.Escape );
				Assert.False( editor.IsDroppedDown );
				// Escape closes up without taking the selection.
				Assert.Equal( Color.SteelBlue, editor.Value );

				Press( Keys.F4 );
				Press( Keys.Down );
				Press( Keys.Enter );
				Assert.False( editor.IsDroppedDown );
				// The same list instance is shown again, so its items can be indexed.
				Assert.Equal( web.Items[ web.Items.IndexOf( Color.SteelBlue ) + 1 ], editor.Value );
			}
		}

		#endregion Drop-down

		#region Tooltips

		// the text of the tooltip shown for the control, or null when none shows
		// (the tooltip's form carries its text as its accessible name)
		private static string ToolTipShown( Control control )
		{
			ToolTipForm tipForm = PopupTests.TipWindow();
			// A tip shown for another control counts as none.
			return null != tipForm && tipForm.OwningControl == control ? tipForm.AccessibleName : null;
		}

		// lets the timers run until a tooltip shows for the control, for at most two seconds
		private static string WaitForToolTip( Control control )
		{
			// WaitUntil gives up after two seconds, and a null result then fails the caller's
			// assert.
			Input.WaitUntil( delegate { return null != ToolTipShown( control ); }, 2000 );
			return ToolTipShown( control );
		}

		[Fact]
		public void PaletteColoursShowTheirNamesInTooltips()
		{
			using ( Form form = new Form() )
			{
				CustomColorBox palette = new CustomColorBox();
				palette.DisplayStyle = CustomColorBoxDisplayStyle.Office2003;
				palette.Location = new Point( 10, 10 );
				form.Controls.Add( palette );
				Input.Show( form );

				// the library shows tooltips only over the active form
				Input.Activate( form );
				Assert.Same( form, Form.ActiveForm );

				// after the delay, the name of the colour under the pointer
				CustomColorBoxChildElement darkBlue = Box( palette, palette.ColorBoxes[ 5 ] );
				Input.MouseMove( palette, Input.Center( darkBlue.Rect ), MouseButtons.None );
				// Nothing shows at once, because the first tooltip waits for the delay.
				Assert.Null( ToolTipShown( palette ) );
				Assert.Equal( "Dark Blue", WaitForToolTip( palette ) );

				// moving on, the next tooltip shows at once
				CustomColorBoxChildElement indigo = Box( palette, palette.ColorBoxes[ 6 ] );
				Input.MouseMove( palette, Input.Center( indigo.Rect ), MouseButtons.None );
				Application.DoEvents();
				// DoEvents alone is enough here, with no wait for a delay.
				Assert.Equal( "Indigo", ToolTipShown( palette ) );

				CustomColorBoxChildElement more = Box( palette, palette.MoreColorsItem );
				Input.MouseMove( palette, Input.Center( more.Rect ), MouseButtons.None );
				Application.DoEvents();
				Assert.Equal( "More Colors...", ToolTipShown( palette ) );

				// the Visual Studio style, which the colour picker drops down, shows none, not even
				// at once as the next tooltip would
				palette.DisplayStyle = CustomColorBoxDisplayStyle.VisualStudio;
				Input.MouseMove( palette, Input.Center( Box( palette, palette.ColorBoxes[ 5 ] ).Rect ), MouseButtons.None );
				Application.DoEvents();
				// The colour is the one that showed "Dark Blue" in the other style.
				Assert.Null( ToolTipShown( palette ) );
			}
		}

		#endregion Tooltips
	}
}
