/*
 * Drives the scroll bar control, and a scroll bar element hosted in another control's element
 * tree, with simulated mouse and key input, then checks the value, the events raised and the
 * painted pixels. Elements and Find are a small search over any control's UIElement tree, which
 * the progress bar tests also use. Elements brings the tree up to date and collects every element
 * of a given type in depth-first order. Find returns the first of those that a predicate accepts,
 * or null. The tests locate arrows, track areas, the thumb, the min/max buttons and the splitter
 * this way, then aim input at the centres of their rectangles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class ScrollBarTests
	{
		// all the elements of the control's element tree of the given type
		internal static ArrayList Elements( Control control, Type type )
		{
			// The control is cast to IUltraControlElement to reach its root element.
			// VerifyChildElements runs so that the children are positioned for the current size
			// before their rectangles are read.
			ControlUIElementBase root = ( (IUltraControlElement)control ).MainUIElement;
			root.VerifyChildElements( true );
			ArrayList found = new ArrayList();
			Collect( root, type, found );
			return found;
		}

		private static void Collect( UIElement element, Type type, ArrayList found )
		{
			// A parent is added before its children, so results follow a parent-first, depth-first
			// order, and that order decides which match Find returns.
			if ( type.IsInstanceOfType( element ) )
				found.Add( element );

			// Leaf elements may have no child collection, so null is skipped.
			if ( null != element.ChildElements )
			{
				foreach ( UIElement child in element.ChildElements )
					Collect( child, type, found );
			}
		}

		internal static UIElement Find( Control control, Type type, Predicate<UIElement> match )
		{
			foreach ( UIElement element in Elements( control, type ) )
			{
				if ( match( element ) )
					return element;
			}

			// No match gives null.
			return null;
		}

		[Fact]
		public void ScrollsByArrowsTrackThumbKeysAndMinMaxButtons()
		{
			using ( Form form = new Form() )
			{
				UltraScrollBar bar = new UltraScrollBar();
				bar.SetBounds( 10, 10, 300, 18 );
				// With range 0..100, a small change of 1 and a large change of 10, each input
				// below moves the value by a known amount.
				bar.Minimum = 0;
				bar.Maximum = 100;
				bar.SmallChange = 1;
				bar.LargeChange = 10;
				bar.MinMaxButtonsVisible = true;
				form.Controls.Add( bar );
				Input.Show( form );
				Application.DoEvents();

				int scrolls = 0, valueChanges = 0;
				bar.Scroll += delegate { scrolls++; };
				bar.ValueChanged += delegate { valueChanges++; };

				// The arrow is picked by its button type, not by its position.
				UIElement rightArrow = Find( bar, typeof( ScrollArrowUIElement ), delegate( UIElement e ) { return ( (ScrollArrowUIElement)e ).ScrollButtonType == ScrollButton.Right; } );
				Input.MouseDown( bar, Input.Center( rightArrow.Rect ), MouseButtons.Left );
				Input.MouseUp( bar, Input.Center( rightArrow.Rect ), MouseButtons.Left );
				Assert.Equal( 1, bar.Value );
				Assert.True( scrolls > 0 );
				Assert.True( valueChanges > 0 );

				// The track sub-area to the right of the thumb pages forward: 1 + 10 = 11.
				UIElement pageRight = Find( bar, typeof( ScrollTrackSubAreaUIElement ), delegate( UIElement e ) { return ( (ScrollTrackSubAreaUIElement)e ).Direction == ScrollButton.Right; } );
				Input.MouseDown( bar, Input.Center( pageRight.Rect ), MouseButtons.Left );
				Input.MouseUp( bar, Input.Center( pageRight.Rect ), MouseButtons.Left );
				Assert.Equal( 11, bar.Value );

				UIElement thumb = Find( bar, typeof( ScrollThumbUIElement ), delegate( UIElement e ) { return true; } );
				Point start = Input.Center( thumb.Rect );
				Input.MouseDown( bar, start, MouseButtons.Left );
				// A 40-pixel drag only has to move the value past 11; the exact amount depends on
				// the track length.
				Input.MouseMove( bar, new Point( start.X + 40, start.Y ), MouseButtons.Left );
				Input.MouseUp( bar, new Point( start.X + 40, start.Y ), MouseButtons.Left );
				Assert.True( bar.Value > 11 );

				// End goes to MaximumDragValue rather than Maximum; Home, Right and PageDown then
				// give 0, 1 and 11.
				Input.Key( bar, Keys.End );
				Assert.Equal( bar.MaximumDragValue, bar.Value );
				Input.Key( bar, Keys.Home );
				Assert.Equal( 0, bar.Value );
				Input.Key( bar, Keys.Right );
				Assert.Equal( 1, bar.Value );
				Input.Key( bar, Keys.PageDown );
				Assert.Equal( 11, bar.Value );

				// Of the min/max buttons on the 300-pixel bar, the one past x = 150 is taken as
				// the max button.
				UIElement maxButton = Find( bar, typeof( MinMaxButtonUIElement ), delegate( UIElement e ) { return e.Rect.X > 150; } );
				Input.Click( bar, Input.Center( maxButton.Rect ) );
				Assert.Equal( bar.MaximumDragValue, bar.Value );
				// 91 = Maximum 100 − LargeChange 10 + 1, the value MaximumDragValue gives for
				// these settings.
				Assert.Equal( 91, bar.Value );
			}
		}

		[Fact]
		public void ContextMenuItemsScrollAsTheirNamesSay()
		{
			using ( Form form = new Form() )
			{
				UltraScrollBar bar = new UltraScrollBar();
				bar.SetBounds( 10, 10, 300, 18 );
				bar.UseDefaultContextMenu = true;
				form.Controls.Add( bar );
				Input.Show( form );
				Application.DoEvents();

				ScrollContextMenu menu = bar.ScrollContextMenu;
				// The cursor is placed at the bar's centre (150, 9 on a 300 × 18 bar) before the
				// popup; Scroll Here later scrolls to that point.
				Cursor.Position = bar.PointToScreen( new Point( 150, 9 ) );
				// OnPopup is protected, so it is raised by reflection before the items are looked
				// up, as a real popup would raise it.
				typeof( ContextMenu ).GetMethod( "OnPopup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic )
					.Invoke( menu, new object[] { EventArgs.Empty } );

				MenuItem rightEdge = null, pageLeft = null, scrollRight = null, scrollHere = null;
				// Items are matched by their text; any item not found stays null.
				foreach ( MenuItem item in menu.MenuItems )
				{
					if ( item.Text == "Right Edge" ) rightEdge = item;
					if ( item.Text == "Page Left" ) pageLeft = item;
					if ( item.Text == "Scroll Right" ) scrollRight = item;
					if ( item.Text == "Scroll Here" ) scrollHere = item;
				}

				rightEdge.PerformClick();
				Assert.Equal( bar.MaximumDragValue, bar.Value );
				pageLeft.PerformClick();
				// Page Left from the right edge subtracts one LargeChange.
				Assert.Equal( bar.MaximumDragValue - bar.LargeChange, bar.Value );
				bar.Value = 0;
				scrollRight.PerformClick();
				Assert.Equal( bar.SmallChange, bar.Value );
				scrollHere.PerformClick();
				// Scroll Here aims at the middle of the bar, so the value lands near the middle of
				// the range; the band allows for the sizes of the thumb and the arrows.
				Assert.InRange( bar.Value, 35, 55 );
			}
		}

		[Fact]
		public void ScrollBarElementAndSplitterWorkInsideAHostsElementTree()
		{
			// The example form's element host shows a scroll bar element and a splitter inside its
			// own element tree.
			using ( Example.ExampleForm form = new Example.ExampleForm() )
			{
				Input.Show( form );
				Application.DoEvents();
				Example.ElementHostControl host = form.ElementHost;

				UIElement rightArrow = Find( host, typeof( ScrollArrowUIElement ), delegate( UIElement e ) { return ( (ScrollArrowUIElement)e ).ScrollButtonType == ScrollButton.Right; } );
				Input.MouseDown( host, Input.Center( rightArrow.Rect ), MouseButtons.Left );
				Input.MouseUp( host, Input.Center( rightArrow.Rect ), MouseButtons.Left );
				// Arrow input reaches the hosted element through the host control, and the value
				// is read from the host's ScrollInfo.
				Assert.Equal( 1, host.ScrollInfo.Value );

				UIElement splitter = Find( host, typeof( SplitterUIElement ), delegate( UIElement e ) { return true; } );
				Point start = Input.Center( splitter.Rect );
				int before = host.SplitterPosition;
				Input.MouseDown( host, start, MouseButtons.Left );
				Input.MouseMove( host, new Point( start.X + 30, start.Y ), MouseButtons.Left );
				Input.MouseUp( host, new Point( start.X + 30, start.Y ), MouseButtons.Left );
				// The splitter follows the mouse pixel for pixel: a 30-pixel drag moves it by 30.
				Assert.Equal( before + 30, host.SplitterPosition );
			}
		}

		[Fact]
		public void PaintsArrowsTrackAndThumb()
		{
			using ( Example.ExampleForm form = new Example.ExampleForm() )
			{
				Input.Show( form );
				Application.DoEvents();
				UltraScrollBar bar = form.HorizontalScrollBar;

				using ( Bitmap bitmap = Input.Paint( bar ) )
				{

					// the arrow glyph is dark on the light button face; the thumb and the track differ
					UIElement arrow = Find( bar, typeof( ScrollArrowUIElement ), delegate( UIElement e ) { return true; } );
					UIElement thumb = Find( bar, typeof( ScrollThumbUIElement ), delegate( UIElement e ) { return true; } );
					// Track sub-areas 4 pixels wide or less are skipped, so the centre sample
					// lands on a real stretch of track.
					UIElement track = Find( bar, typeof( ScrollTrackSubAreaUIElement ), delegate( UIElement e ) { return e.Rect.Width > 4; } );
					// A darkest value below 100 shows that a glyph is drawn on the button face.
					Assert.True( Input.Darkest( bitmap, arrow.Rect ) < 100 );
					Assert.NotEqual( bitmap.GetPixel( Input.Center( thumb.Rect ).X, Input.Center( thumb.Rect ).Y ), bitmap.GetPixel( Input.Center( track.Rect ).X, Input.Center( track.Rect ).Y ) );

					// without a theme (under Mono) the arrow button is a raised 3D button of the system colours
					Rectangle button = arrow.Rect;
					// Right and Bottom are exclusive, so Right − 1 and Bottom − 1 are the button's
					// last pixels. The five samples run from the outer light edge, through the
					// face, to the outer dark edge.
					Assert.Equal( SystemColors.ControlLight.ToArgb(), bitmap.GetPixel( button.Left, button.Top ).ToArgb() );
					Assert.Equal( SystemColors.ControlLightLight.ToArgb(), bitmap.GetPixel( button.Left + 1, button.Top + 1 ).ToArgb() );
					Assert.Equal( SystemColors.Control.ToArgb(), bitmap.GetPixel( button.Left + 2, button.Top + 2 ).ToArgb() );
					Assert.Equal( SystemColors.ControlDark.ToArgb(), bitmap.GetPixel( button.Right - 2, button.Bottom - 2 ).ToArgb() );
					Assert.Equal( SystemColors.ControlDarkDark.ToArgb(), bitmap.GetPixel( button.Right - 1, button.Bottom - 1 ).ToArgb() );
				}
			}
		}
	}
}
