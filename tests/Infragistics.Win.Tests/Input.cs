using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

// the tests share one screen, pointer and focus: they run one at a time
[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

namespace Infragistics.Win.Tests
{
	// Mouse and key input through a control's own handlers, as WinForms delivers it.
	internal static class Input
	{
		// the real pointer goes where the event happens: the control element reads it
		private static void MovePointer( Control control, Point point )
		{
			Cursor.Position = control.PointToScreen( point );
		}

		private static void Call( Control control, string method, object args )
		{
			// The exact argument type picks the overload, so args of a subclass find no method and
			// Invoke fails on null. Invoke dispatches virtually, so a control's override runs.
			MethodInfo info = typeof( Control ).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { args.GetType() }, null );
			info.Invoke( control, new object[] { args } );
		}

		internal static void MouseDown( Control control, Point point, MouseButtons button )
		{
			MovePointer( control, point );
			// Down and up count as one click; move and wheel carry none.
			Call( control, "OnMouseDown", new MouseEventArgs( button, 1, point.X, point.Y, 0 ) );
		}

		internal static void MouseMove( Control control, Point point, MouseButtons button )
		{
			MovePointer( control, point );
			Call( control, "OnMouseMove", new MouseEventArgs( button, 0, point.X, point.Y, 0 ) );
		}

		internal static void MouseUp( Control control, Point point, MouseButtons button )
		{
			MovePointer( control, point );
			Call( control, "OnMouseUp", new MouseEventArgs( button, 1, point.X, point.Y, 0 ) );
		}

		internal static void MouseHover( Control control, Point point )
		{
			MovePointer( control, point );
			Call( control, "OnMouseHover", EventArgs.Empty );
		}

		// the point, outside the control, is where the pointer went
		internal static void MouseLeave( Control control, Point point )
		{
			MovePointer( control, point );
			Call( control, "OnMouseLeave", EventArgs.Empty );
		}

		internal static void MouseWheel( Control control, Point point, int delta )
		{
			MovePointer( control, point );
			Call( control, "OnMouseWheel", new MouseEventArgs( MouseButtons.None, 0, point.X, point.Y, delta ) );
		}

		internal static void Click( Control control, Point point )
		{
			MouseDown( control, point, MouseButtons.Left );
			MouseUp( control, point, MouseButtons.Left );
			Call( control, "OnClick", EventArgs.Empty );
		}

		internal static void Key( Control control, Keys keyData )
		{
			// Each call gets its own KeyEventArgs, so Handled set in KeyDown does not carry to
			// KeyUp. No KeyPress is raised: characters go through Type.
			Call( control, "OnKeyDown", new KeyEventArgs( keyData ) );
			Call( control, "OnKeyUp", new KeyEventArgs( keyData ) );
		}

		// a message to the control's window procedure, as the message loop delivers it
		internal static void WndProc( Control control, int msg, IntPtr wParam, IntPtr lParam )
		{
			// This is looked up by name only, which holds while Control declares a single WndProc;
			// a second overload would make the lookup ambiguous.
			MethodInfo wndProc = typeof( Control ).GetMethod( "WndProc", BindingFlags.Instance | BindingFlags.NonPublic );
			wndProc.Invoke( control, new object[] { Message.Create( control.Handle, msg, wParam, lParam ) } );
		}

		// characters typed into a control, as WinForms delivers them: WM_CHAR to its window procedure
		internal static void Type( Control control, string text )
		{
			// One WM_CHAR per UTF-16 unit, so a character outside the BMP goes as two.
			foreach ( char c in text )
				WndProc( control, 0x102, (IntPtr)c, IntPtr.Zero );
		}

		[DllImport( "libXtst.so.6" )]
		private static extern int XTestFakeButtonEvent( IntPtr display, uint button, bool isPress, IntPtr delay );

		[DllImport( "libXtst.so.6" )]
		private static extern int XTestFakeMotionEvent( IntPtr display, int screen, int x, int y, IntPtr delay );

		// the left button pressed or released on the real pointer, at the point of the control: the
		// X server sends the window under it the button event, which reaches the control's handlers
		// as WinForms delivers it, and the library reads the button as held (Control.MouseButtons)
		internal static void LeftButton( Control control, Point point, bool down )
		{
			Point screen = control.PointToScreen( point );
			XTestFakeMotionEvent( Display, -1, screen.X, screen.Y, IntPtr.Zero );
			XTestFakeButtonEvent( Display, 1, down, IntPtr.Zero );
			// XSync waits until the server has handled both fake events before the state is
			// polled.
			XSync( Display, false );

			// The poll lasts at most 200 × 5 ms, about a second, and returns without error if the
			// button state never matches.
			for ( int i = 0; i < 200 && ( MouseButtons.Left == ( Control.MouseButtons & MouseButtons.Left ) ) != down; i++ )
			{
				Application.DoEvents();
				Thread.Sleep( 5 );
			}

			Application.DoEvents();
		}

		[DllImport( "libX11" )]
		private static extern IntPtr XOpenDisplay( IntPtr name );

		// the tests' own connection to the X server of the forms (xvfb-run's DISPLAY)
		private static IntPtr display = IntPtr.Zero;

		private static IntPtr Display
		{
			get
			{
				// The display is opened from DISPLAY on first use and kept for the run; while it
				// fails to open, every use tries again.
				if ( IntPtr.Zero == display )
					display = XOpenDisplay( IntPtr.Zero );

				return display;
			}
		}

		[DllImport( "libX11" )]
		private static extern int XSetInputFocus( IntPtr display, IntPtr window, int revertTo, IntPtr time );

		[DllImport( "libX11" )]
		private static extern int XSync( IntPtr display, bool discard );

		[DllImport( "libX11" )]
		private static extern IntPtr XDefaultRootWindow( IntPtr display );

		[DllImport( "libX11" )]
		private static extern IntPtr XInternAtom( IntPtr display, string name, bool onlyIfExists );

		[DllImport( "libX11" )]
		private static extern int XChangeProperty( IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int elements );

		// makes the form the active window (Form.ActiveForm), as a window manager does when the user
		// clicks it: xvfb-run has none. The window gets the X input focus, and the root window's
		// _NET_ACTIVE_WINDOW names it, from which Mono takes the active form and raises the forms'
		// Activated and Deactivate
		internal static void Activate( Form form )
		{
			IntPtr window = form.Handle;
			XSetInputFocus( Display, window, 2, IntPtr.Zero );
			// One 32-bit item, the window handle, is written as the property's value.
			XChangeProperty( Display, XDefaultRootWindow( Display ), XInternAtom( Display, "_NET_ACTIVE_WINDOW", false ), new IntPtr( 33 ), 32, 0, ref window, 1 );
			XSync( Display, false );

			// Nothing polls for the activation: a short pause and one pass of the message loop are
			// all it gets.
			Thread.Sleep( 20 );
			Application.DoEvents();
		}

		[DllImport( "libX11" )]
		private static extern byte XKeysymToKeycode( IntPtr display, IntPtr keysym );

		[DllImport( "libXtst.so.6" )]
		private static extern int XTestFakeKeyEvent( IntPtr display, uint keycode, bool isPress, IntPtr delay );

		// a modifier key (Keys.ShiftKey or Keys.ControlKey) pressed or released on the keyboard, over the
		// control, as the library reads it (Control.ModifierKeys): the X server's XTest extension
		// makes the key event, whose state the X11 driver records
		internal static void Modifier( Control control, Keys key, bool down )
		{
			MovePointer( control, new Point( control.Width / 2, control.Height / 2 ) );

			// Any key other than Keys.ControlKey is sent as Shift.
			IntPtr keysym = (IntPtr)( Keys.ControlKey == key ? 0xffe3 : 0xffe1 );
			XTestFakeKeyEvent( Display, XKeysymToKeycode( Display, keysym ), down, IntPtr.Zero );
			XSync( Display, false );

			Keys modifier = Keys.ControlKey == key ? Keys.Control : Keys.Shift;
			// Same bound as LeftButton: about a second, then it returns with whatever state there
			// is.
			for ( int i = 0; i < 200 && ( ( Control.ModifierKeys & modifier ) == modifier ) != down; i++ )
			{
				Application.DoEvents();
				Thread.Sleep( 5 );
			}
		}

		// a key pressed and released on the keyboard (Escape, Enter, Space, F4 or an arrow): the X
		// server sends it to the window that has the keyboard, which may be one the library's code
		// shows in a loop of its own
		internal static void Press( Keys key )
		{
			// Keys missing from the switch, such as Space, pass their Keys value on as the keysym.
			int keysym = (int)key;
			switch ( key )
			{
				case Keys.Escape: keysym = 0xff1b; break;
				case Keys.Enter: keysym = 0xff0d; break;
				case Keys.F4: keysym = 0xffc1; break;
				case Keys.Left: keysym = 0xff51; break;
				case Keys.Up: keysym = 0xff52; break;
				case Keys.Right: keysym = 0xff53; break;
				case Keys.Down: keysym = 0xff54; break;
			}

			// The keycode is 0 when no key of the server's keyboard map gives the keysym.
			byte keycode = XKeysymToKeycode( Display, (IntPtr)keysym );
			XTestFakeKeyEvent( Display, keycode, true, IntPtr.Zero );
			XTestFakeKeyEvent( Display, keycode, false, IntPtr.Zero );
			// Nothing is pumped here: the key waits for whichever message loop runs next, a modal
			// one included.
			XSync( Display, false );
		}

		// shows a test's form at the screen's top left, where the pointer can reach all of it
		// (the screen of xvfb-run is small, and new forms otherwise cascade off it)
		internal static void Show( Form form )
		{
			form.StartPosition = FormStartPosition.Manual;
			form.Location = Point.Empty;
			form.Show();
			Application.DoEvents();
		}

		// the example's form, shown with the page of the given text selected
		internal static Example.ExampleForm ShowExample( string page )
		{
			Example.ExampleForm form = new Example.ExampleForm();
			Show( form );

			// With no tab of that text the selection stays as it was; with two, the last one wins.
			foreach ( TabPage tab in form.Pages.TabPages )
			{
				if ( tab.Text == page )
					form.Pages.SelectedTab = tab;
			}

			Application.DoEvents();
			return form;
		}

		// places an editor host of the example's on the form, at its top left
		internal static Example.EditorHostControl Host( Form form, Example.EditorHostControl host )
		{
			host.SetBounds( 10, 10, 220, 22 );
			form.Controls.Add( host );
			return host;
		}

		// a form showing the editor host with the value, after a button which has the focus
		internal static Form ShowHost( Example.EditorHostControl host, object value )
		{
			Form form = new Form();
			Button other = new Button();
			other.SetBounds( 10, 50, 75, 23 );
			// The button comes first in tab order and takes the focus on Show, so the host is not
			// in edit mode until it is focused.
			other.TabIndex = 0;
			form.Controls.Add( other );
			host.TabIndex = 1;
			host.Value = value;
			Host( form, host );
			Show( form );
			return form;
		}

		// lets the forms' messages and timers run until the condition holds, for at most the given time
		internal static bool WaitUntil( Func<bool> done, int milliseconds )
		{
			// The deadline is wall-clock time, checked about every 10 ms. done is asked once more
			// after it, so a condition met in the last pass still counts, and a zero wait still
			// checks once.
			DateTime end = DateTime.Now.AddMilliseconds( milliseconds );
			while ( ! done() && DateTime.Now < end )
			{
				Application.DoEvents();
				Thread.Sleep( 10 );
			}

			return done();
		}

		// lets the forms' messages and timers run for the given time
		internal static void Wait( int milliseconds )
		{
			// The condition is never met, so this always runs the full time.
			WaitUntil( delegate { return false; }, milliseconds );
		}

		// the control as it draws itself
		internal static Bitmap Paint( Control control )
		{
			Bitmap bitmap = new Bitmap( control.Width, control.Height );
			control.DrawToBitmap( bitmap, new Rectangle( 0, 0, control.Width, control.Height ) );
			return bitmap;
		}

		// the brightness (0 to 255) of the darkest pixel of the bitmap in the rectangle
		internal static int Darkest( Bitmap bitmap, Rectangle rect )
		{
			int darkest = 255;
			// The loops are clamped to the bitmap, so a rectangle wholly outside it leaves 255.
			// Brightness is HSL lightness, truncated: pure red is 0.5 and gives 127.
			for ( int x = Math.Max( 0, rect.Left ); x < Math.Min( bitmap.Width, rect.Right ); x++ )
				for ( int y = Math.Max( 0, rect.Top ); y < Math.Min( bitmap.Height, rect.Bottom ); y++ )
					darkest = Math.Min( darkest, (int)( bitmap.GetPixel( x, y ).GetBrightness() * 255 ) );
			return darkest;
		}

		internal static Point Center( Rectangle rect )
		{
			// Integer halves round down: (10, 10, 21, 23) gives (20, 21).
			return new Point( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );
		}
	}
}
