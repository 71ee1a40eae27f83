/*
 * xUnit tests for tooltips, drop downs and their shadow forms, context menu styles, panel
 * scrolling, the IG buttons and the image capture dialog, mostly on the example's "Popups" page.
 * Results are read from visible forms, screenshots and pixel checks, and from messages fed to
 * window procedures or through Application.FilterMessage. xUnit builds a new PopupTests for each
 * test and calls Dispose after it, so a drop down left open is closed between tests. Some tests
 * post work with BeginInvoke because a menu, dialog or click runs a loop of its own and does not
 * return until it ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.IGControls;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class PopupTests : IDisposable
	{
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_LBUTTONUP = 0x0202;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_SYSCHAR = 0x0106;

		// no drop down outlives its test: Mono doesn't dispose a disposed form's owned forms
		public void Dispose()
		{
			DropDownManager.CloseDropDown( null );
		}

		// the visible tooltip window, or null
		internal static ToolTipForm TipWindow()
		{
			// Returns the first open ToolTipForm that is visible.
			foreach ( Form form in Application.OpenForms )
			{
				if ( form is ToolTipForm && form.Visible )
					return (ToolTipForm)form;
			}

			return null;
		}

		private static Bitmap ScreenShot( Rectangle screenRect )
		{
			// Copies from the screen, so it holds whatever is shown there, including windows in
			// front; the caller disposes the bitmap.
			Bitmap bitmap = new Bitmap( screenRect.Width, screenRect.Height );
			using ( Graphics g = Graphics.FromImage( bitmap ) )
				g.CopyFromScreen( screenRect.Location, Point.Empty, screenRect.Size );
			return bitmap;
		}

		// the number of bands of rows with dark (text) pixels inside the border of the bitmap
		private static int TextLines( Bitmap bitmap )
		{
			int lines = 0;
			bool inLine = false;
			// Rows 0-1 and the last two rows, like the two columns at each side, are skipped as
			// border.
			for ( int y = 2; y < bitmap.Height - 2; y++ )
			{
				bool ink = HasInk( bitmap, new Rectangle( 2, y, bitmap.Width - 4, 1 ) );
				// A line is counted where a row with ink follows one without: ink rows no, yes,
				// yes, no, yes count 2.
				if ( ink && !inLine )
					lines++;
				inLine = ink;
			}

			return lines;
		}

		private static bool HasInk( Bitmap bitmap, Rectangle rect )
		{
			return Input.Darkest( bitmap, rect ) < 102;
		}

		private static bool HasColor( Bitmap bitmap, Rectangle rect, Predicate<Color> match )
		{
			// Scans column by column and stops at the first matching pixel.
			for ( int x = rect.Left; x < rect.Right; x++ )
				for ( int y = rect.Top; y < rect.Bottom; y++ )
					if ( match( bitmap.GetPixel( x, y ) ) )
						return true;
			return false;
		}

		private static IntPtr MakeLParam( Point point )
		{
			// Packs y into the high word and x into the low 16 bits: (20, 10) gives 0xA0014.
			return new IntPtr( ( point.Y << 16 ) | ( point.X & 0xffff ) );
		}

		// a left button message to the control's window procedure, as the message loop
		// delivers it, with the real pointer where the click happens
		private static void SendMouseMessage( Control control, int msg, Point point )
		{
			// The real pointer is moved first so code that reads Cursor.Position agrees with the
			// message.
			Cursor.Position = control.PointToScreen( point );
			// A wParam of 1 is the left-button flag carried by the down message; up and move carry
			// 0.
			Input.WndProc( control, msg, new IntPtr( WM_LBUTTONDOWN == msg ? 1 : 0 ), MakeLParam( point ) );
		}

		[Fact]
		public void HoveringAnElementWithToolTipInfoShowsItsLinesUntilTheMouseLeaves()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				Input.Activate( form );
				Example.ElementHostControl host = form.TipHost;
				Point point = new Point( 40, 30 );
				Input.MouseMove( host, point, MouseButtons.None );
				Input.MouseHover( host, point );

				ToolTipForm tip = TipWindow();
				Assert.NotNull( tip );
				// AccessibleName holds the tip's lines joined by newlines.
				Assert.Equal( "A host of its own elements\nScroll value: 0\nDrag the splitter to size the bar", tip.AccessibleName );
				// The tip opens below the hovered point.
				Assert.True( tip.Top > host.PointToScreen( point ).Y );
				using ( Bitmap bitmap = Input.Paint( tip ) )
					Assert.Equal( 3, TextLines( bitmap ) );

				Input.MouseLeave( host, new Point( point.X, host.Height + 30 ) );
				Assert.False( tip.Visible );
			}
		}

		[Fact]
		public void ToolTipShowsOnlyWhileItsApplicationIsActiveAndHidesAfterItsAutoPopDelay()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			using ( ToolTip toolTip = new ToolTip( form.PopupsPanel ) )
			{
				toolTip.ToolTipText = "First line\nSecond line";
				toolTip.AutoPopDelay = 100;
				Cursor.Position = form.PopupsPanel.PointToScreen( new Point( 180, 20 ) );

				toolTip.Show();
				// Before its application is active the tooltip does not show.
				Assert.False( toolTip.Control.Visible );

				Input.Activate( form );
				toolTip.Show();
				Assert.True( toolTip.Control.Visible );
				// Once shown the tip's left edge is at the pointer and its top below it.
				Assert.Equal( Cursor.Position.X, toolTip.Control.Left );
				Assert.True( toolTip.Control.Top > Cursor.Position.Y );
				using ( Bitmap bitmap = Input.Paint( toolTip.Control ) )
					Assert.Equal( 2, TextLines( bitmap ) );

				// AutoPopDelay is 100 ms; the wait allows up to two seconds for it to hide.
				Assert.True( Input.WaitUntil( delegate { return ! toolTip.Control.Visible; }, 2000 ) );
			}
		}

		[Fact]
		public void ToolTipLeavesTheKeyboardWithTheFocusedControl()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			using ( ToolTip toolTip = new ToolTip( form.PopupsPanel ) )
			{
				Input.Activate( form );
				IGCheckBox check = form.ShadowCheckBox;
				check.Focus();
				toolTip.ToolTipText = "A tip";
				Cursor.Position = form.PopupsPanel.PointToScreen( new Point( 180, 20 ) );
				toolTip.Show();
				Assert.True( toolTip.Control.Visible );
				Assert.True( check.Focused );

				Input.Press( Keys.Space );
				// The check box starts checked, so Space unchecking it shows the key reached the
				// focused check box, not the tip.
				Assert.True( Input.WaitUntil( delegate { return ! check.Checked; }, 1000 ) );
			}
		}

		[Fact]
		public void DropDownShowsBelowTheButtonAndAClickOutsideClosesIt()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				IGButton button = form.DropDownButton;
				Input.Click( button, new Point( 10, 10 ) );

				Assert.True( DropDownManager.IsDroppedDown( button ) );
				Form dropDown = form.DropDownList.FindForm();
				Assert.NotSame( form, dropDown );
				Assert.True( dropDown.Visible );
				Assert.True( form.DropDownList.Visible );
				Rectangle buttonRect = button.RectangleToScreen( button.ClientRectangle );
				// The drop down is a form of its own, exactly the button's width, 80 high,
				// directly below it.
				Assert.Equal( new Rectangle( buttonRect.Left, buttonRect.Bottom, buttonRect.Width, 80 ), dropDown.Bounds );

				// a click on the status label, through the message filters as the message loop
				// delivers it: the drop down closes and the click goes no further
				Label outside = form.PopupsStatus;
				Point point = new Point( 20, 10 );
				Cursor.Position = outside.PointToScreen( point );
				Message down = Message.Create( outside.Handle, WM_LBUTTONDOWN, new IntPtr( 1 ), MakeLParam( point ) );
				// FilterMessage returning true means the click was consumed by the drop down's
				// filter.
				Assert.True( Application.FilterMessage( ref down ) );

				Assert.False( DropDownManager.IsDroppedDown( button ) );
				Assert.False( form.DropDownList.Visible );
				// Closing up disposes the drop down's form.
				Assert.True( dropDown.IsDisposed );
				Assert.Equal( "Closed up", form.PopupsStatus.Text );
			}
		}

		[Fact]
		public void DropDownLeavesTheKeyboardWithItsOwnerWhichClosesItOnEscape()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				Input.Activate( form );
				IGButton button = form.DropDownButton;
				button.Focus();
				Input.Click( button, new Point( 10, 10 ) );
				Application.DoEvents();
				Assert.True( DropDownManager.IsDroppedDown( button ) );
				// The button keeps the focus while the drop down is open, so it receives the
				// Escape below.
				Assert.True( button.Focused );

				Input.Press( Keys.Escape );
				Assert.True( Input.WaitUntil( delegate { return ! DropDownManager.IsDroppedDown( button ); }, 1000 ) );
				Assert.True( button.Focused );
				Assert.Equal( "Closed up", form.PopupsStatus.Text );
			}
		}

		[Fact]
		public void DropDownClosesUpWhenItsFormIsDeactivated()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			using ( Form other = new Form() )
			{
				other.Show();
				Input.Activate( form );
				Input.Click( form.DropDownButton, new Point( 10, 10 ) );
				Assert.True( DropDownManager.IsDroppedDown( form.DropDownButton ) );

				Input.Activate( other );
				// Activating another form closes the drop down, checked with up to two seconds to
				// allow for the activation to arrive.
				Assert.True( Input.WaitUntil( delegate { return ! DropDownManager.IsDroppedDown( form.DropDownButton ); }, 2000 ) );
				Assert.Equal( "Closed up", form.PopupsStatus.Text );
			}
		}

		[Fact]
		public void MessagesForAClosedPanelPassAnOpenDropDownsFilter()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				IntPtr closedPanel;
				using ( Form other = new Form() )
				{
					IGPanel panel = new IGPanel();
					panel.AutoScroll = true;
					other.Controls.Add( panel );
					Input.Show( other );
					// The panel's form is disposed at the end of this using, so closedPanel is the
					// handle of a window that no longer exists.
					closedPanel = panel.Handle;
				}

				Input.Click( form.DropDownButton, new Point( 10, 10 ) );
				Message move = Message.Create( closedPanel, WM_MOUSEMOVE, IntPtr.Zero, IntPtr.Zero );
				// The message is not consumed and the drop down stays open.
				Assert.False( Application.FilterMessage( ref move ) );
				Assert.True( DropDownManager.IsDroppedDown( form.DropDownButton ) );
			}
		}

		[Fact]
		public void DropDownFormGetsShadowsThatGoAwayWithIt()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				Input.Click( form.DropDownButton, new Point( 10, 10 ) );
				Form dropDown = form.DropDownList.FindForm();
				Application.DoEvents();

				// The shadows are found among the drop down's owned forms by their edges.
				Form[] shadows = dropDown.OwnedForms;
				Form right = null, bottom = null;
				foreach ( Form shadow in shadows )
				{
					if ( shadow.Visible && shadow.Left == dropDown.Right )
						right = shadow;
					if ( shadow.Visible && shadow.Top == dropDown.Bottom )
						bottom = shadow;
				}

				// beside the drop down's right edge and below its bottom edge, round the corner
				Assert.NotNull( right );
				Assert.NotNull( bottom );
				Assert.Equal( dropDown.Bottom, right.Bottom );
				// The bottom shadow reaches past the drop down's right edge by the right shadow's
				// width, closing the corner.
				Assert.Equal( dropDown.Right + right.Width, bottom.Right );
				Assert.True( bottom.Left > dropDown.Left );
				using ( Bitmap shot = ScreenShot( right.Bounds ) )
					Assert.Equal( SystemColors.ControlDark.ToArgb(), shot.GetPixel( 0, right.Height / 2 ).ToArgb() );

				DropDownManager.CloseDropDown( form.DropDownButton );
				Assert.True( dropDown.IsDisposed );
				// Closing the drop down disposes each of its shadows too.
				foreach ( Form shadow in shadows )
					Assert.True( shadow.IsDisposed );
			}
		}

		[Fact]
		public void ContextMenuItemsDrawInEachStyleAndClickingOneRaisesItsClick()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				IGContextMenu menu = form.PopupsMenu;
				IGMenuItem copy = (IGMenuItem)menu.MenuItems[ 0 ];
				// A pure red check, used to find the item's image in the screenshot.
				Predicate<Color> red = delegate( Color c ) { return c.R > 200 && c.G < 60 && c.B < 60; };

				// what the item measured and where it was drawn (Mono asks an owner-drawn item for
				// its size only when its MeasureItem has a handler)
				MeasureItemEventArgs measured = null;
				Rectangle bounds = Rectangle.Empty;
				copy.MeasureItem += delegate( object sender, MeasureItemEventArgs e ) { measured = e; };
				copy.DrawItem += delegate( object sender, DrawItemEventArgs e ) { bounds = e.Bounds; };

				// System, where the menu draws its items itself, comes last; off Windows, where the menu
				// can't hook its window, the other styles draw their items as Standard does
				for ( int i = form.MenuStyleButtons.Length - 1; i >= 0; i-- )
				{
					// Clicking the style's radio button sets menu.Style.
					Input.Click( form.MenuStyleButtons[ i ], new Point( 5, 5 ) );
					MenuStyle style = menu.Style;
					Point screen = form.PopupsPanel.PointToScreen( new Point( 150, 20 ) );
					Bitmap shot = null;
					measured = null;
					// Cleared so the status shows whether this round's click reached the item.
					form.PopupsStatus.Text = "";

					// while the menu shows: look at it, then click its first item
					form.BeginInvoke( new MethodInvoker( delegate
					{
						Application.DoEvents();
						shot = ScreenShot( new Rectangle( screen, new Size( 200, 100 ) ) );

						// The item's centre is worked out from the show point and the bounds its
						// DrawItem reported, then turned into form client coordinates; System
						// raises no DrawItem and reuses the bounds recorded in an earlier round.
						Point item = form.PointToClient( new Point( screen.X + bounds.X + bounds.Width / 2, screen.Y + bounds.Y + bounds.Height / 2 ) );
						SendMouseMessage( form, WM_LBUTTONDOWN, item );
						SendMouseMessage( form, WM_LBUTTONUP, item );

						// had the click missed, one outside closes the menu
						if ( form.PopupsStatus.Text == "" )
						{
							// A click at the form's origin closes the menu so Show returns and the
							// status check below fails instead of the test hanging.
							SendMouseMessage( form, WM_LBUTTONDOWN, Point.Empty );
							SendMouseMessage( form, WM_LBUTTONUP, Point.Empty );
						}
					} ) );
					menu.Show( form.PopupsPanel, new Point( 150, 20 ) );

					using ( shot )
					{
						// The image column is the item's leftmost 24 pixels and the shortcut its
						// rightmost 40.
						Rectangle imageArea = new Rectangle( bounds.X, bounds.Y, 24, bounds.Height );
						Rectangle shortcutArea = new Rectangle( bounds.Right - 40, bounds.Y, 40, bounds.Height );

						if ( MenuStyle.System == style )
						{
							// A menu drawing its own items asks no MeasureItem and draws no red
							// image.
							Assert.Null( measured );
							Assert.False( HasColor( shot, imageArea, red ) );
						}
						else
						{
							// The drawn item is as high as it measured.
							Assert.Equal( measured.ItemHeight, bounds.Height );
							Assert.True( HasColor( shot, imageArea, red ), style + ": image" );
						}

						Assert.True( HasInk( shot, shortcutArea ), style + ": shortcut" );
					}

					Assert.Equal( "Clicked Copy", form.PopupsStatus.Text );
				}
			}
		}

		[Fact]
		public void PanelScrollsItsContent()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				IGPanel panel = form.PopupsPanel;
				// The vertical scroll bar's width is cut off the right so only content is
				// compared.
				Rectangle content = panel.RectangleToScreen( new Rectangle( 0, 0, panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, panel.ClientSize.Height ) );
				int top = form.CaptureButton.Top;

				using ( Bitmap before = ScreenShot( content ) )
				{
					// One notch down of the wheel (-120).
					Input.MouseWheel( panel, new Point( 100, 50 ), -120 );
					Application.DoEvents();

					int scrolled = top - form.CaptureButton.Top;
					Assert.True( scrolled > 0 );
					// AutoScrollPosition is negative by the distance scrolled.
					Assert.Equal( -scrolled, panel.AutoScrollPosition.Y );

					// what the screen showed lower down it now shows that much higher
					using ( Bitmap after = ScreenShot( content ) )
					{
						// Every fourth pixel in both directions is compared, shifted up by the
						// scrolled distance.
						for ( int y = scrolled; y < content.Height; y += 4 )
							for ( int x = 0; x < content.Width; x += 4 )
								Assert.Equal( before.GetPixel( x, y ), after.GetPixel( x, y - scrolled ) );
					}
				}
			}
		}

		[Fact]
		public void IGButtonsCheckAndClickAsWinFormsButtonsDo()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				IGCheckBox shadow = form.ShadowCheckBox;
				Input.Click( shadow, new Point( 5, 5 ) );
				// The check box starts checked, so the first click clears it and the second sets
				// it again.
				Assert.False( shadow.Checked );
				Input.Click( shadow, new Point( 5, 5 ) );
				Assert.True( shadow.Checked );

				IGRadioButton last = form.MenuStyleButtons[ form.MenuStyleButtons.Length - 1 ];
				Input.Click( last, new Point( 5, 5 ) );
				foreach ( IGRadioButton radio in form.MenuStyleButtons )
					Assert.Equal( radio == last, radio.Checked );
				// Each radio button's Tag holds the MenuStyle it selects.
				Assert.Equal( (MenuStyle)last.Tag, form.PopupsMenu.Style );

				// Alt+D clicks the drop down button by its mnemonic, unless the button can't be selected
				IGButton button = form.DropDownButton;
				// WM_SYSCHAR with 'd' in wParam is what Alt+D produces.
				Message altD = Message.Create( form.PopupsPanel.Handle, WM_SYSCHAR, new IntPtr( 'd' ), IntPtr.Zero );
				// PreProcessMessage returns true when the mnemonic was handled and the button
				// clicked.
				Assert.True( form.PopupsPanel.PreProcessMessage( ref altD ) );
				Assert.True( DropDownManager.IsDroppedDown( button ) );
				DropDownManager.CloseDropDown( button );

				button.Enabled = false;
				// A disabled button's mnemonic is not handled and nothing drops down.
				Assert.False( form.PopupsPanel.PreProcessMessage( ref altD ) );
				Assert.False( DropDownManager.IsDroppedDown( button ) );
			}
		}

		[Fact]
		public void ImageCaptureDialogCapturesTheRegionUnderThePointer()
		{
			using ( Example.ExampleForm form = Input.ShowExample( "Popups" ) )
			{
				// an empty part of the page, in a colour of its own, away from the dialog
				TabPage page = form.Pages.SelectedTab;
				page.BackColor = Color.Magenta;
				Application.DoEvents();
				Point target = page.PointToScreen( new Point( 400, 300 ) );

				// while the dialog shows: press on its screen picture, drag to the target and let go
				MethodInvoker drag = null;
				drag = delegate
				{
					ImageCaptureDialog dialog = null;
					foreach ( Form open in Application.OpenForms )
					{
						if ( open is ImageCaptureDialog && open.Visible )
							dialog = (ImageCaptureDialog)open;
					}

					if ( null == dialog )
					{
						// The dialog may not be showing yet, so the delegate posts itself again
						// until it is.
						form.BeginInvoke( drag );
						return;
					}

					Control screenPicture = null;
					foreach ( Control control in dialog.Controls )
					{
						// The dialog's PictureBox is the screen picture; with several, the last
						// one found is used.
						if ( control is PictureBox )
							screenPicture = control;
					}

					Input.MouseDown( screenPicture, new Point( 8, 8 ), MouseButtons.Left );
					Input.MouseMove( screenPicture, screenPicture.PointToClient( target ), MouseButtons.Left );
					Input.MouseUp( screenPicture, screenPicture.PointToClient( target ), MouseButtons.Left );
				};
				form.BeginInvoke( drag );
				// The click opens the dialog and returns only after it closes, so the posted drag
				// runs inside the dialog's loop.
				Input.Click( form.CaptureButton, new Point( 10, 10 ) );

				Bitmap image = (Bitmap)form.CapturedImage.Image;
				Assert.NotNull( image );
				Assert.Equal( new Size( 32, 32 ), image.Size );
				for ( int x = 0; x < image.Width; x++ )
					for ( int y = 0; y < image.Height; y++ )
						Assert.Equal( Color.Magenta.ToArgb(), image.GetPixel( x, y ).ToArgb() );
			}
		}
	}
}
