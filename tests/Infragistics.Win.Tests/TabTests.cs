/*
 * Drives the tab strip on the example form's "Tabs" page through drawing, selection, hot tracking,
 * scrolling, drag-and-drop reordering, close buttons, tooltips, sizing modes, and disabled and
 * hidden tabs. Each check looks at the UI elements the strip lays out and the events it raises.
 * Each test opens its own example form, whose five tabs start as General, Pictures, Layout, Colors
 * and fonts, and Advanced. The helpers find a tab's element by its text, count dark pixels in a
 * drawn bitmap, list tab texts and widths, and ask an element's tooltip item for its text.
 * Elements are found through ScrollBarTests.Find, and mouse and key input goes through Input, so
 * clicks and keys pass through the strip's own handling.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinScrollBar;
using Example;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class TabTests
	{
		/// <summary>
		/// Returns the first TabItemUIElement whose tab has this text. The result is null when the
		/// tab has no element, as after it is closed or hidden.
		/// </summary>
		private static TabItemUIElement TabElement( TabStripControl strip, string text )
		{
			return (TabItemUIElement)ScrollBarTests.Find( strip, typeof( TabItemUIElement ), delegate( UIElement e ) { return ( (TabItemUIElement)e ).TabItem.Text == text; } );
		}

		// the number of dark pixels in the part of the bitmap
		private static int DarkPixels( Bitmap bitmap, Rectangle rect )
		{
			// Counts pixels darker than 0.4 brightness, column by column. The rectangle must lie
			// inside the bitmap, because GetPixel throws for points outside it.
			int dark = 0;
			for ( int x = rect.Left; x < rect.Right; x++ )
				for ( int y = rect.Top; y < rect.Bottom; y++ )
					if ( bitmap.GetPixel( x, y ).GetBrightness() < 0.4f )
						dark++;
			return dark;
		}

		[Fact]
		public void DrawsTheTabsInEveryStyleLayoutAndLocation()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				// Fixed bounds keep the bitmap, made once from the strip's size, right for every
				// combination drawn below.
				strip.SetBounds( 10, 10, 260, 120 );

				using ( Bitmap bitmap = new Bitmap( strip.Width, strip.Height ) )
				{
					// Each TabStyle is tried with each TabLocation, in single-row and multi-row
					// form, and each combination is drawn into the same bitmap.
					foreach ( TabStyle style in Enum.GetValues( typeof( TabStyle ) ) )
						foreach ( TabLocation location in Enum.GetValues( typeof( TabLocation ) ) )
							foreach ( bool multiRow in new bool[] { false, true } )
							{
								strip.TabInfo.Settings.TabStyle = style;
								strip.TabInfo.Settings.TabLocation = location;
								strip.TabInfo.MultiRow = multiRow;
								strip.DrawToBitmap( bitmap, new Rectangle( 0, 0, strip.Width, strip.Height ) );

								// the text of the first tab is drawn, across the tabs when they are on the left or right
								TextUIElementBase text = (TextUIElementBase)ScrollBarTests.Find( strip, typeof( TextUIElementBase ), delegate( UIElement e ) { return ( (TextUIElementBase)e ).Text == "General"; } );
								// This names the failing combination in the assertion message.
								string combination = style + " " + location + ( multiRow ? " multi-row" : " single row" );
								// More than 20 dark pixels inside the text's clip rectangle is
								// taken as proof that the text was drawn.
								Assert.True( DarkPixels( bitmap, text.ClipRect ) > 20, combination );
								// On the left or right the text runs vertically, so its rectangle
								// is taller than it is wide. At the top or bottom it is not taller
								// than wide.
								Assert.Equal( location == TabLocation.Left || location == TabLocation.Right, text.Rect.Height > text.Rect.Width );
								// At this size the test expects the five tabs to take two rows in
								// multi-row mode and one row otherwise.
								Assert.Equal( multiRow ? 2 : 1, strip.TabInfo.VisibleTabRowCount );
							}
				}
			}
		}

		[Fact]
		public void SelectsByClickAndKeysAndHotTracksTheTabUnderTheMouse()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				ArrayList changing = new ArrayList();
				ArrayList changed = new ArrayList();
				// Records each tab the selection is about to move to, and cancels any move to
				// Layout.
				info.SelectedTabItemChanging += delegate( object sender, TabManager.SelectedTabItemChangingEventArgs e ) { changing.Add( e.TabItem.Text ); e.Cancel = e.TabItem.Text == "Layout"; };
				// Records only completed changes, as previous>new.
				info.SelectedTabItemChanged += delegate( object sender, TabManager.SelectedTabItemChangedEventArgs e ) { changed.Add( e.PreviousSelectedTabItem.Text + ">" + e.TabItem.Text ); };

				Input.Click( strip, Input.Center( TabElement( strip, "Pictures" ).Rect ) );
				Assert.Equal( "Pictures", info.SelectedTabItem.Text );
				Assert.Equal( "Selected: Pictures", form.SelectedTabLabel.Text );

				// the handler cancels the change to Layout, by click or by key
				Input.Click( strip, Input.Center( TabElement( strip, "Layout" ).Rect ) );
				// Right from Pictures would reach Layout. The handler cancels that move as it
				// cancelled the click, so Pictures stays selected.
				Input.Key( strip, Keys.Right );
				Assert.Equal( "Pictures", info.SelectedTabItem.Text );

				// End jumps to the last tab, Left steps back one tab, and Home goes to the first
				// tab.
				Input.Key( strip, Keys.End );
				Assert.Equal( "Advanced", info.SelectedTabItem.Text );
				Input.Key( strip, Keys.Left );
				Assert.Equal( "Colors and fonts", info.SelectedTabItem.Text );
				Input.Key( strip, Keys.Home );
				Assert.Equal( "General", info.SelectedTabItem.Text );

				// Layout appears twice among the Changing entries, once for the click and once for
				// the key. It appears in no Changed entry, because both moves were cancelled.
				Assert.Equal( new string[] { "Pictures", "Layout", "Layout", "Advanced", "Colors and fonts", "General" }, changing.ToArray() );
				Assert.Equal( new string[] { "General>Pictures", "Pictures>Advanced", "Advanced>Colors and fonts", "Colors and fonts>General" }, changed.ToArray() );

				// the tab under the mouse is hot
				Input.MouseMove( strip, Input.Center( TabElement( strip, "Pictures" ).Rect ), MouseButtons.None );
				Assert.Equal( "Pictures", info.HotTrackTabItem.Text );
				Assert.Equal( TabState.Hot, info.GetTabItemState( info.HotTrackTabItem ) );
				Input.MouseMove( strip, Input.Center( TabElement( strip, "General" ).Rect ), MouseButtons.None );
				Assert.Equal( "General", info.HotTrackTabItem.Text );
				// The selected tab, when it is also under the mouse, reports both flags.
				Assert.Equal( TabState.Hot | TabState.Selected, info.GetTabItemState( info.HotTrackTabItem ) );
				// A point near the bottom-left corner is expected to be off every tab, so no tab
				// is hot.
				Input.MouseMove( strip, new Point( 5, strip.Height - 5 ), MouseButtons.None );
				Assert.Null( info.HotTrackTabItem );
			}
		}

		[Fact]
		public void ScrollButtonsAndTrackMoveTheFirstDisplayedTab()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				// NextPrevious together with Thumb gives arrow buttons and a track with a thumb.
				// At 300 pixels wide, the fifth tab is out of view.
				info.ScrollButtonTypes = ScrollButtonTypes.NextPrevious | ScrollButtonTypes.Thumb;
				strip.Width = 300;
				// DoEvents lets the strip lay out again at the new width before its elements are
				// searched.
				Application.DoEvents();

				ArrayList scrolling = new ArrayList();
				int scrolled = 0;
				// cancel starts as true, so the handler refuses the first scroll.
				bool cancel = true;
				info.TabScrolling += delegate( object sender, TabScrollingEventArgs e ) { scrolling.Add( e.ScrollType ); e.Cancel = cancel; };
				info.TabScrolled += delegate( object sender, TabScrolledEventArgs e ) { scrolled++; };

				Assert.Equal( "General", info.FirstDisplayedTabItem.Text );
				Assert.False( info.IsTabItemInView( info.Tabs[4] ) );

				UIElement next = ScrollBarTests.Find( strip, typeof( SpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (SpinScrollButtonUIElement)e ).Direction == ScrollButton.Right; } );
				Input.Click( strip, Input.Center( next.Rect ) );
				// The first displayed tab is unchanged and TabScrolled was not raised, because the
				// scroll was cancelled.
				Assert.Equal( "General", info.FirstDisplayedTabItem.Text );
				Assert.Equal( 0, scrolled );

				cancel = false;
				Input.Click( strip, Input.Center( next.Rect ) );
				Assert.Equal( "Pictures", info.FirstDisplayedTabItem.Text );
				Assert.Equal( 1, scrolled );
				// TabScrolling was raised for both clicks, the cancelled one and the one allowed,
				// each as Next.
				Assert.Equal( new ScrollType[] { ScrollType.Next, ScrollType.Next }, scrolling.ToArray( typeof( ScrollType ) ) );

				// a click on the track beside the thumb scrolls a page, the thumb drags the tabs along
				UIElement pageNext = ScrollBarTests.Find( strip, typeof( ScrollTrackSubAreaUIElement ), delegate( UIElement e ) { return ( (ScrollTrackSubAreaUIElement)e ).Direction == ScrollButton.Right; } );
				Input.Click( strip, Input.Center( pageNext.Rect ) );
				Assert.True( info.IsTabItemInView( info.Tabs[4] ) );
				Assert.Equal( ScrollType.NextPage, scrolling[2] );
				Assert.Equal( 2, scrolled );

				UIElement thumb = ScrollBarTests.Find( strip, typeof( ScrollThumbUIElement ), delegate( UIElement e ) { return true; } );
				UIElement track = ScrollBarTests.Find( strip, typeof( ScrollTrackUIElement ), delegate( UIElement e ) { return true; } );
				// Pressing on the thumb and dragging it to the left edge of the track scrolls back
				// until General is first again.
				Point start = Input.Center( thumb.Rect );
				Input.MouseDown( strip, start, MouseButtons.Left );
				Input.MouseMove( strip, new Point( track.Rect.Left, start.Y ), MouseButtons.Left );
				Input.MouseUp( strip, new Point( track.Rect.Left, start.Y ), MouseButtons.Left );
				Assert.Equal( "General", info.FirstDisplayedTabItem.Text );

				// back a page from the first tab scrolls nothing
				Assert.False( info.ScrollTabs( ScrollType.PreviousPage, 1 ) );
			}
		}

		[Fact]
		public void DraggingATabShowsTheIndicatorsAndMovesIt()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				ArrayList events = new ArrayList();
				// Both handlers log the tab, its relative position and the other tab, so the order
				// and content of the two events can be checked at the end.
				info.TabItemMoving += delegate( object sender, TabManager.TabItemMovingEventArgs e ) { events.Add( "moving " + e.TabItem.Text + " " + e.RelativePosition + " " + e.RelativeTab.Text ); };
				info.TabItemMoved += delegate( object sender, TabManager.TabItemMovedEventArgs e ) { events.Add( "moved " + e.TabItem.Text + " " + e.RelativePosition + " " + e.RelativeTab.Text ); };

				Point start = Input.Center( TabElement( strip, "General" ).Rect );
				Rectangle layout = TabElement( strip, "Layout" ).Rect;
				// The drop point lies 5 pixels inside Layout's right edge, which the strip is
				// expected to read as After Layout.
				Point drop = new Point( layout.Right - 5, start.Y );

				Input.MouseDown( strip, start, MouseButtons.Left );
				// A 10-pixel move with the button held down is enough to start the drag.
				Input.MouseMove( strip, new Point( start.X + 10, start.Y ), MouseButtons.Left );
				Assert.True( info.IsDragging );
				Input.MouseMove( strip, drop, MouseButtons.Left );

				// under Mono the indicators are child controls of the form
				Control dragIndicator = DesignTests.Find<DragIndicatorControl>( form, null );
				Control dropIndicator = DesignTests.Find<DropIndicatorControl>( form, null );
				Assert.True( dragIndicator.Visible );
				Assert.True( dropIndicator.Visible );
				// The drop indicator is placed in the form's coordinates, so Layout's top-right
				// corner is converted from the strip to the screen and then to the form.
				Point dropPoint = form.PointToClient( strip.PointToScreen( new Point( layout.Right, layout.Top ) ) );
				// The indicator may sit up to 10 pixels left of Layout's right edge.
				Assert.InRange( dropIndicator.Left, dropPoint.X - 10, dropPoint.X );

				Input.MouseUp( strip, drop, MouseButtons.Left );
				Assert.False( info.IsDragging );
				// Releasing the button ends the drag and disposes both indicator controls rather
				// than only hiding them.
				Assert.True( dragIndicator.IsDisposed );
				Assert.True( dropIndicator.IsDisposed );

				// General now follows Layout, and the other tabs keep their order.
				Assert.Equal( new string[] { "Pictures", "Layout", "General", "Colors and fonts", "Advanced" }, TabTexts( info ) );
				Assert.Equal( new string[] { "moving General After Layout", "moved General After Layout" }, events.ToArray() );
			}
		}

		/// <summary>
		/// Reads the text of every tab in the Tabs collection in collection order, including hidden
		/// tabs that are still in the collection.
		/// </summary>
		private static string[] TabTexts( TabInfo info )
		{
			string[] texts = new string[info.Tabs.Count];
			for ( int i = 0; i < texts.Length; i++ )
				texts[i] = info.Tabs[i].Text;
			return texts;
		}

		// the tooltip text the element's tooltip item gives when the mouse rests on it
		private static string ToolTipText( Control control, UIElement element )
		{
			// The tooltip item works in screen coordinates, so the element's center is converted
			// from the control's coordinates.
			Point point = control.PointToScreen( Input.Center( element.Rect ) );
			// A fresh ToolTipInfo at that point is passed in. The text comes back null when the
			// element offers no tooltip.
			return element.ToolTipItem.GetToolTipInfo( point, element, null, new ToolTipInfo( point ) ).ToolTipText;
		}

		[Fact]
		public void CloseButtonClosesTheSelectedTabAndTabsGiveToolTips()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				strip.Width = 300;
				Application.DoEvents();

				// At 300 pixels wide the strip shows a close button and a Next scroll button, and
				// the Colors and fonts tab is only partly shown.
				UIElement close = ScrollBarTests.Find( strip, typeof( TabCloseButtonUIElement ), delegate( UIElement e ) { return true; } );
				UIElement next = ScrollBarTests.Find( strip, typeof( SpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (SpinScrollButtonUIElement)e ).Direction == ScrollButton.Right; } );
				TabItemUIElement cut = TabElement( strip, "Colors and fonts" );
				// A clip rectangle narrower than the element means the tab is cut off at the edge.
				Assert.True( cut.ClipRect.Width < cut.Rect.Width );

				// a tab's own tooltip, the whole text of a cut tab, none for a tab shown whole
				Assert.Equal( "The tab with an image", ToolTipText( strip, TabElement( strip, "Pictures" ) ) );
				Assert.Equal( "Colors and fonts", ToolTipText( strip, cut ) );
				Assert.Null( ToolTipText( strip, TabElement( strip, "General" ) ) );
				Assert.Equal( "Close", ToolTipText( strip, close ) );
				Assert.Equal( "Next", ToolTipText( strip, next ) );

				// With ShowToolTips off, even a tab's own tooltip text is gone.
				info.Settings.ShowToolTips = false;
				Assert.Null( ToolTipText( strip, TabElement( strip, "Pictures" ) ) );

				// The close button acts on the selected tab, General. That tab is hidden but stays
				// in Tabs, the selection moves on to Pictures, and the hidden tab gets no element.
				Input.Click( strip, Input.Center( close.Rect ) );
				Assert.False( info.Tabs[0].Visible );
				Assert.Equal( "Pictures", info.SelectedTabItem.Text );
				Assert.Equal( "Selected: Pictures", form.SelectedTabLabel.Text );
				Assert.Null( TabElement( strip, "General" ) );

				info.Settings.ShowCloseButton = false;
				// Turning the setting off removes the close button element from the layout.
				Assert.Null( ScrollBarTests.Find( strip, typeof( TabCloseButtonUIElement ), delegate( UIElement e ) { return true; } ) );
			}
		}

		/// <summary>
		/// Takes each tab's width from the info's own size calculation, in collection order, rather
		/// than from its UI element.
		/// </summary>
		private static int[] TabWidths( TabInfo info )
		{
			int[] widths = new int[info.Tabs.Count];
			for ( int i = 0; i < widths.Length; i++ )
				widths[i] = info.GetTabItemSize( info.Tabs[i] ).Width;
			return widths;
		}

		[Fact]
		public void SizesTheTabsAndRowsAsTheSettingsSay()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				// The Flat style and no close button give the layout that the numbers below
				// expect.
				info.Settings.TabStyle = TabStyle.Flat;
				info.Settings.ShowCloseButton = false;
				strip.Width = 300;

				info.Settings.TabSizing = TabSizing.Fixed;
				info.Settings.TabWidth = 80;
				// Fixed sizing gives every tab exactly TabWidth.
				Assert.Equal( new int[] { 80, 80, 80, 80, 80 }, TabWidths( info ) );

				info.Settings.TabSizing = TabSizing.AutoSize;
				info.Settings.MaxTabWidth = 60;
				// Autosized tabs are capped at MaxTabWidth. Each tab is expected to be wider than
				// 40 pixels and no wider than 60, after which the cap is set back to 0.
				Assert.True( Array.TrueForAll( TabWidths( info ), delegate( int width ) { return width <= 60 && width > 40; } ) );
				info.Settings.MaxTabWidth = 0;

				// justified tabs fill the row but for the 2 pixels the Flat style leaves before and after them
				info.Settings.TabSizing = TabSizing.Justified;
				int total = 0;
				foreach ( int width in TabWidths( info ) )
					total += width;
				// For example, a 300-pixel strip less 2 pixels on each side leaves 296 pixels for
				// all the tabs together.
				Assert.Equal( strip.Width - 4, total );

				// two tabs a row on three rows, of which two show, with scroll buttons for the third
				info.Settings.TabSizing = TabSizing.TabsPerRow;
				info.Settings.TabsPerRow = 2;
				info.MultiRow = true;
				// Five tabs at two per row need three rows. The fifth tab sits alone in row 3, so
				// row numbers count from 1.
				Assert.Equal( 3, info.TabRowCount );
				Assert.Equal( 2, info.VisibleTabRowCount );
				Assert.Equal( 3, info.GetTabItemRowNumber( info.Tabs[4] ) );
				// Only two of the three rows show, so a scroll button area appears to reach the
				// third.
				Assert.True( info.ScrollButtonAreaSize.Height > 0 );
				// the scroll buttons, stacked across the rows, fit in the tab area even with one row
				info.MaxVisibleTabRows = 1;
				UIElement buttons = ScrollBarTests.Find( strip, typeof( TabScrollButtonUIElement ), delegate( UIElement e ) { return true; } );
				// The button element must lie inside its parent's rectangle.
				Assert.True( buttons.Parent.Rect.Contains( buttons.Rect ) );
				info.MaxVisibleTabRows = 3;
				Assert.Equal( 3, info.VisibleTabRowCount );
				// With all three rows visible there is no scroll button area, and the tab area is
				// three rows high plus 1 pixel.
				Assert.Equal( Size.Empty, info.ScrollButtonAreaSize );
				Assert.Equal( 3 * info.TabRowHeight + 1, info.TabAreaSize.Height );
			}
		}

		[Fact]
		public void ScrollButtonsShowWhenTheTabsDoNotFitOrTheSettingsAsk()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;

				// At 600 pixels all five tabs fit, so the default setting shows no scroll buttons.
				strip.Width = 600;
				Assert.Null( ScrollBarTests.Find( strip, typeof( TabScrollButtonUIElement ), delegate( UIElement e ) { return true; } ) );
				Assert.True( info.IsTabItemInView( info.Tabs[4] ) );

				// At 250 pixels the tabs no longer fit, and the scroll buttons appear.
				strip.Width = 250;
				Assert.NotNull( ScrollBarTests.Find( strip, typeof( TabScrollButtonUIElement ), delegate( UIElement e ) { return true; } ) );
				Assert.False( info.IsTabItemInView( info.Tabs[4] ) );

				// None hides the buttons even though some tabs are out of view.
				info.Settings.ScrollButtons = TabScrollButtons.None;
				Assert.Null( ScrollBarTests.Find( strip, typeof( TabScrollButtonUIElement ), delegate( UIElement e ) { return true; } ) );

				// Always shows the buttons even when every tab fits.
				info.Settings.ScrollButtons = TabScrollButtons.Always;
				strip.Width = 600;
				Assert.NotNull( ScrollBarTests.Find( strip, typeof( TabScrollButtonUIElement ), delegate( UIElement e ) { return true; } ) );
			}
		}

		[Fact]
		public void DisabledTabsAreSkippedAndHiddenTabsLeftOut()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				( (TabStripTab)info.Tabs[1] ).Enabled = false;
				( (TabStripTab)info.Tabs[3] ).Visible = false;
				// Tabs[1], Pictures, is now disabled. Tabs[3], Colors and fonts, is hidden and has
				// no element.
				Assert.Null( TabElement( strip, "Colors and fonts" ) );

				Input.MouseMove( strip, Input.Center( TabElement( strip, "Layout" ).Rect ), MouseButtons.None );
				Assert.Equal( "Layout", info.HotTrackTabItem.Text );

				// A disabled tab still has an element, but it never becomes hot and a click on it
				// does not select it.
				TabItemUIElement disabled = TabElement( strip, "Pictures" );
				Input.MouseMove( strip, Input.Center( disabled.Rect ), MouseButtons.None );
				Assert.Null( info.HotTrackTabItem );
				Input.Click( strip, Input.Center( disabled.Rect ) );
				Assert.Equal( "General", info.SelectedTabItem.Text );

				// Right skips both the disabled and the hidden tab: General goes to Layout, then
				// to Advanced, and stays on Advanced because it is the last tab.
				Input.Key( strip, Keys.Right );
				Assert.Equal( "Layout", info.SelectedTabItem.Text );
				Input.Key( strip, Keys.Right );
				Assert.Equal( "Advanced", info.SelectedTabItem.Text );
				Input.Key( strip, Keys.Right );
				Assert.Equal( "Advanced", info.SelectedTabItem.Text );
			}
		}

		[Fact]
		public void TabsMoveOnlyWhereTheProviderAndTheTabAllowAndTheHandlerAgrees()
		{
			using ( ExampleForm form = Input.ShowExample( "Tabs" ) )
			{
				TabStripControl strip = form.TabStrip;
				TabStripInfo info = strip.TabInfo;
				bool cancel = true;
				int moving = 0;
				// Counts the times TabItemMoving is raised, and cancels the move while cancel is
				// true.
				info.TabItemMoving += delegate( object sender, TabManager.TabItemMovingEventArgs e ) { moving++; e.Cancel = cancel; };
				string[] order = TabTexts( info );

				Point start = Input.Center( TabElement( strip, "General" ).Rect );
				Rectangle layout = TabElement( strip, "Layout" ).Rect;
				Point drop = new Point( layout.Right - 5, start.Y );

				// the handler cancels the move
				Input.MouseDown( strip, start, MouseButtons.Left );
				// The release past the drop point asks to move General after Layout, and the
				// handler cancels it.
				Input.MouseMove( strip, drop, MouseButtons.Left );
				Input.MouseMove( strip, new Point( drop.X + 1, drop.Y ), MouseButtons.Left );
				Input.MouseUp( strip, new Point( drop.X + 1, drop.Y ), MouseButtons.Left );
				// TabItemMoving was raised once, for the single drop, and the order is unchanged.
				Assert.Equal( 1, moving );
				Assert.Equal( order, TabTexts( info ) );

				// the provider or the tab refuses the drag
				cancel = false;
				// With moving turned off on the strip, the same gesture never starts a drag.
				info.AllowTabMoving = false;
				Input.MouseDown( strip, start, MouseButtons.Left );
				Input.MouseMove( strip, drop, MouseButtons.Left );
				Assert.False( info.IsDragging );
				Input.MouseUp( strip, drop, MouseButtons.Left );

				info.AllowTabMoving = true;
				( (TabStripTab)info.Tabs[0] ).AllowMoving = false;
				Input.MouseDown( strip, start, MouseButtons.Left );
				Input.MouseMove( strip, drop, MouseButtons.Left );
				Assert.False( info.IsDragging );
				Input.MouseUp( strip, drop, MouseButtons.Left );

				// Neither refused gesture raised TabItemMoving, and no drag indicator was left on
				// the form.
				Assert.Equal( 1, moving );
				Assert.Equal( order, TabTexts( info ) );
				Assert.Null( DesignTests.Find<DragIndicatorControl>( form, null ) );
			}
		}

		[Fact]
		public void NullTabsAreRefused()
		{
			// A TabStripInfo on its own, with no control, is enough to check how it validates its
			// arguments.
			TabStripInfo info = new TabStripInfo();
			Assert.Throws<ArgumentNullException>( delegate { info.Tabs.Add( null ); } );
			Assert.Throws<ArgumentNullException>( delegate { info.MoveTabItem( null, null, RelativePosition.After ); } );
			Assert.Throws<ArgumentNullException>( delegate { info.DirtyTabItem( null, true, true, true ); } );
		}
	}
}
