/*
 * Drives the check editor and option-set editor of the "Choice editors" example form with
 * simulated clicks and keys through Input. It then checks the editor state, the value committed to
 * the host, the painted pixels and the element layout. Helpers find UI elements through
 * ScrollBarTests.Find and ScrollBarTests.Elements, and each test opens the form in its own using
 * block.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class CheckAndOptionTests
	{
		private static Point CheckBox( Control host )
		{
			// The predicate accepts any element, so the first CheckIndicatorUIElement that Find
			// meets is the one clicked.
			return Input.Center( ScrollBarTests.Find( host, typeof( CheckIndicatorUIElement ), delegate( UIElement e ) { return true; } ).Rect );
		}

		private static Rectangle[] OptionRects( Control host )
		{
			// The rectangles are kept in the order Elements returns them, which the tests treat as
			// option index order.
			ArrayList options = ScrollBarTests.Elements( host, typeof( OptionSetOptionButtonUIElement ) );
			Rectangle[] rects = new Rectangle[ options.Count ];
			for ( int i = 0; i < rects.Length; i++ )
				rects[ i ] = ( (UIElement)options[ i ] ).Rect;
			return rects;
		}

		#region CheckEditor

		[Fact]
		public void ClickAndSpaceStepThroughTheStatesInTheOrderOfCalculateNextState()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.CheckEditorHost;
				CheckEditor editor = (CheckEditor)host.Editor;
				int changes = 0;
				// Counts AfterCheckStateChanged raises so the test can check that three toggles
				// raised it three times.
				editor.AfterCheckStateChanged += delegate { changes++; };

				// three states: Unchecked, Checked, Indeterminate, Unchecked
				Input.Click( host, CheckBox( host ) );
				// The first click both enters edit mode and moves Unchecked to Checked.
				Assert.True( editor.IsInEditMode );
				Assert.Equal( CheckState.Checked, editor.CheckState );
				Input.Key( host, Keys.Space );
				Assert.Equal( CheckState.Indeterminate, editor.CheckState );
				Input.Click( host, CheckBox( host ) );
				Assert.Equal( CheckState.Unchecked, editor.CheckState );
				Assert.Equal( 3, changes );

				// other keys leave the state alone (the Tab that brought the focus ends here)
				Input.Key( host, Keys.Tab );
				// After the Tab, the A key is expected to leave the state unchanged.
				Input.Key( host, Keys.A );
				Assert.Equal( CheckState.Unchecked, editor.CheckState );

				// Enter commits the state to the owner
				Input.Key( host, Keys.Space );
				// Space moves Unchecked to Checked. Enter then leaves edit mode and commits, so
				// host.Value becomes Checked.
				Input.Key( host, Keys.Enter );
				Assert.False( editor.IsInEditMode );
				Assert.Equal( CheckState.Checked, host.Value );

				// two states: Checked, Unchecked, Checked
				editor.ThreeState = false;
				// With ThreeState off, a click from Checked goes to Unchecked and Space goes back
				// to Checked, skipping Indeterminate.
				Input.Click( host, CheckBox( host ) );
				Assert.Equal( CheckState.Unchecked, editor.CheckState );
				Input.Key( host, Keys.Space );
				Assert.Equal( CheckState.Checked, editor.CheckState );
			}
		}

		[Fact]
		public void BeforeCheckStateChangedCancelsTheToggle()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.CheckEditorHost;
				CheckEditor editor = (CheckEditor)host.Editor;
				int before = 0, after = 0;
				// The handler cancels every time. So before counts both attempts (the click and
				// the Space, giving 2), while after stays 0.
				editor.BeforeCheckStateChanged += delegate( object sender, CancelEventArgs e ) { before++; e.Cancel = true; };
				editor.AfterCheckStateChanged += delegate { after++; };

				Input.Click( host, CheckBox( host ) );
				Input.Key( host, Keys.Space );
				Assert.Equal( 2, before );
				Assert.Equal( 0, after );
				Assert.Equal( CheckState.Unchecked, editor.CheckState );

				// Enter still commits, and what it commits is the unchanged Unchecked.
				Input.Key( host, Keys.Enter );
				Assert.Equal( CheckState.Unchecked, host.Value );
			}
		}

		[Fact]
		public void TheStateConvertsToAndFromTheOwnersDataType()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.CheckEditorHost;
				// The three owner data types are bool with DBNull as indeterminate,
				// DefaultableBoolean with Default, and CheckState itself.
				CommitsEachState( host, false, true, DBNull.Value );
				CommitsEachState( host, DefaultableBoolean.False, DefaultableBoolean.True, DefaultableBoolean.Default );
				CommitsEachState( host, CheckState.Unchecked, CheckState.Checked, CheckState.Indeterminate );
			}
		}

		// from the unchecked value a click commits the checked one, and another the indeterminate one,
		// which the editor reads back as indeterminate
		private static void CommitsEachState( Example.EditorHostControl host, object uncheckedValue, object checkedValue, object indeterminateValue )
		{
			CheckEditor editor = (CheckEditor)host.Editor;
			// DataType is taken from the unchecked value so that each committed state is converted
			// to that type.
			host.Owner.DataType = uncheckedValue.GetType();
			host.Value = uncheckedValue;

			Input.Click( host, CheckBox( host ) );
			Input.Key( host, Keys.Enter );
			Assert.Equal( checkedValue, host.Value );

			Input.Click( host, CheckBox( host ) );
			Input.Key( host, Keys.Enter );
			Assert.Equal( indeterminateValue, host.Value );

			// Re-entering edit mode should read the committed indeterminate value back as
			// Indeterminate. Space then cycles to Unchecked, which commits as the first value and
			// closes the cycle.
			host.EnterEditMode();
			Assert.Equal( CheckState.Indeterminate, editor.CheckState );
			Input.Key( host, Keys.Space );
			Input.Key( host, Keys.Enter );
			Assert.Equal( uncheckedValue, host.Value );
		}

		[Theory]
		[InlineData( EditCheckStyle.Check )]
		[InlineData( EditCheckStyle.Button )]
		[InlineData( EditCheckStyle.Custom )]
		public void EachStyleDrawsItsStatesWithTheImageAndText( EditCheckStyle style )
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			using ( Bitmap image = new Bitmap( 16, 16 ) )
			{
				// A 16x16 image has 256 pixels. Filling it red lets the test require at least 200
				// red pixels in each paint as proof the image was drawn.
				using ( Graphics g = Graphics.FromImage( image ) )
					g.Clear( Color.Red );

				Example.EditorHostControl host = form.CheckEditorHost;
				( (CheckEditor)host.Editor ).Style = style;
				host.Owner.Appearance = new Appearance();
				host.Owner.Appearance.Image = image;

				Bitmap[] states = new Bitmap[ 3 ];
				CheckState[] values = new CheckState[] { CheckState.Unchecked, CheckState.Checked, CheckState.Indeterminate };
				for ( int i = 0; i < values.Length; i++ )
				{
					host.Value = values[ i ];
					( (IUltraControlElement)host ).MainUIElement.DirtyChildElements();
					states[ i ] = Input.Paint( host );
				}

				try
				{
					// the image and the text are drawn in each state; the states look different
					for ( int i = 0; i < states.Length; i++ )
					{
						Assert.True( Count( states[ i ], Color.Red ) >= 200, values[ i ] + ": no image" );
						// The index wraps with (i + 1) % 3, so Indeterminate is compared with
						// Unchecked. All three pairs must therefore differ.
						Assert.True( Differences( states[ i ], states[ ( i + 1 ) % states.Length ] ) > 0, values[ i ] + " looks like the next state" );
					}

					Rectangle text = ScrollBarTests.Find( host, typeof( TextUIElementBase ), delegate( UIElement e ) { return true; } ).Rect;
					// The text is checked only on the unchecked paint, as some pixel in the text
					// element's rectangle darker than 100.
					Assert.True( Input.Darkest( states[ 0 ], text ) < 100, "no text" );
				}
				finally
				{
					// Disposing in finally releases the painted bitmaps even when an assertion
					// fails.
					foreach ( Bitmap bitmap in states )
						bitmap.Dispose();
				}
			}
		}

		private static int Count( Bitmap bitmap, Color color )
		{
			int count = 0;
			for ( int x = 0; x < bitmap.Width; x++ )
				for ( int y = 0; y < bitmap.Height; y++ )
					if ( bitmap.GetPixel( x, y ).ToArgb() == color.ToArgb() )
						count++;
			return count;
		}

		private static int Differences( Bitmap a, Bitmap b )
		{
			int count = 0;
			for ( int x = 0; x < a.Width; x++ )
				for ( int y = 0; y < a.Height; y++ )
					if ( a.GetPixel( x, y ) != b.GetPixel( x, y ) )
						count++;
			return count;
		}

		#endregion CheckEditor

		#region OptionSetEditor

		[Fact]
		public void ClickOrArrowsAndSpaceSelectAnOptionWhoseDataValueBecomesTheValue()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.OptionSetHost;
				OptionSetEditor editor = (OptionSetEditor)host.Editor;
				Rectangle[] options = OptionRects( host );
				Assert.Equal( 3, options.Length );

				// The third option is expected to carry data value 3, which becomes the editor's
				// Value before any commit.
				Input.Click( host, Input.Center( options[ 2 ] ) );
				Assert.True( editor.IsInEditMode );
				Assert.Equal( 3, editor.Value );
				Input.Key( host, Keys.Enter );
				Assert.Equal( 3, host.Value );

				// the arrows move the focus round the options, Space selects the focused one
				host.EnterEditMode();
				// Up from index 2 moves only the focus, to 1; Value stays 3 until Space selects.
				Input.Key( host, Keys.Up );
				Assert.Equal( 1, editor.FocusedIndex );
				Assert.Equal( 3, editor.Value );
				Input.Key( host, Keys.Space );
				Assert.Equal( 2, editor.Value );
				Input.Key( host, Keys.Down );
				Input.Key( host, Keys.Down );
				// Two Downs from index 1 go 1 to 2 to 0, so the focus wraps round the options.
				Assert.Equal( 0, editor.FocusedIndex );
				Input.Key( host, Keys.Space );
				Input.Key( host, Keys.Enter );
				Assert.Equal( 1, host.Value );

				OptionSetOptionButtonUIElement first = (OptionSetOptionButtonUIElement)ScrollBarTests.Elements( host, typeof( OptionSetOptionButtonUIElement ) )[ 0 ];
				// After the commit, the first option button is expected to draw as checked.
				Assert.Equal( CheckState.Checked, first.CheckState );
			}
		}

		[Fact]
		public void OptionsFillColumnsDownwardsFromTheOriginWithTheItemSpacing()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl host = form.OptionSetHost;
				OptionSetEditor editor = (OptionSetEditor)host.Editor;

				// by default, one column of rows from the top left
				Rectangle[] plain = OptionRects( host );
				int height = plain[ 0 ].Height;
				// By default the options stack at (0, i * height), all with the first option's
				// height.
				for ( int i = 0; i < plain.Length; i++ )
					Assert.Equal( new Point( 0, i * height ), plain[ i ].Location );

				// the origin offsets the items and the spacing widens them; two rows fill the
				// host's height, so the third item starts a second column
				editor.ItemOrigin = new Point( 4, 2 );
				editor.VerticalItemSpacing = 3;
				editor.HorizontalItemSpacing = 10;
				// Worked through: each item is height + 3 tall from y = 2. Two items end at 2 +
				// 2(height + 3), and the extra height / 2 is too little for a third, so the third
				// must start a second column.
				host.Height = 2 + 2 * ( height + 3 ) + height / 2;
				( (IUltraControlElement)host ).MainUIElement.DirtyChildElements();

				Rectangle[] spaced = OptionRects( host );
				Assert.Equal( new Point( 4, 2 ), spaced[ 0 ].Location );
				Assert.Equal( height + 3, spaced[ 0 ].Height );
				// HorizontalItemSpacing is expected to widen each item by its 10 pixels.
				Assert.Equal( plain[ 0 ].Width + 10, spaced[ 0 ].Width );
				Assert.Equal( new Point( 4, spaced[ 0 ].Bottom ), spaced[ 1 ].Location );
				Assert.Equal( spaced[ 0 ].Top, spaced[ 2 ].Top );
				// The second column must begin at or beyond the right edge of the wider item in
				// the first column.
				Assert.True( spaced[ 2 ].Left >= Math.Max( spaced[ 0 ].Right, spaced[ 1 ].Right ) );
			}
		}

		#endregion OptionSetEditor

		#region Read-only owner

		[Fact]
		public void ReadOnlyOwnerKeepsTheCheckStateAndTheSelectedOption()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Choice editors" ) )
			{
				Example.EditorHostControl check = form.CheckEditorHost;
				// With ReadOnly set, neither the click nor Space may move the check state off
				// Unchecked.
				check.Owner.ReadOnly = DefaultableBoolean.True;
				Input.Click( check, CheckBox( check ) );
				Input.Key( check, Keys.Space );
				Assert.Equal( CheckState.Unchecked, ( (CheckEditor)check.Editor ).CheckState );

				Example.EditorHostControl options = form.OptionSetHost;
				options.Owner.ReadOnly = DefaultableBoolean.True;
				options.Focus();
				Input.Key( options, Keys.Down );
				Input.Key( options, Keys.Space );
				Input.Key( options, Keys.Enter );
				// Down, Space and Enter under read-only are expected to leave the committed value
				// at 2.
				Assert.Equal( 2, options.Value );
			}
		}

		#endregion Read-only owner
	}
}
