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
			MethodInfo info = typeof( Control ).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { args.GetType() }, null );
			info.Invoke( control, new object[] { args } );
		}

		internal static void MouseDown( Control control, Point point, MouseButtons button )
		{
			MovePointer( control, point );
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
			Call( control, "OnKeyDown", new KeyEventArgs( keyData ) );
			Call( control, "OnKeyUp", new KeyEventArgs( keyData ) );
		}

		// characters typed into a control, as WinForms delivers them: WM_CHAR to its window procedure
		internal static void Type( Control control, string text )
		{
			MethodInfo wndProc = typeof( Control ).GetMethod( "WndProc", BindingFlags.Instance | BindingFlags.NonPublic );
			foreach ( char c in text )
				wndProc.Invoke( control, new object[] { Message.Create( control.Handle, 0x102, (IntPtr)c, IntPtr.Zero ) } );
		}

		// the window system's record of the left button, which the library reads (Control.MouseButtons)
		// to tell that a button is held: under Mono, the X11 driver's state of the pointer's buttons
		internal static void HoldLeftButton( bool held )
		{
			FieldInfo state = X11Driver.GetField( "MouseState", BindingFlags.Static | BindingFlags.NonPublic );
			state.SetValue( null, held ? MouseButtons.Left : MouseButtons.None );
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
			IntPtr display = (IntPtr)X11Driver.GetField( "DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic ).GetValue( null );
			IntPtr window = form.Handle;
			XSetInputFocus( display, window, 2, IntPtr.Zero );
			XChangeProperty( display, XDefaultRootWindow( display ), XInternAtom( display, "_NET_ACTIVE_WINDOW", false ), new IntPtr( 33 ), 32, 0, ref window, 1 );
			XSync( display, false );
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

			IntPtr display = (IntPtr)X11Driver.GetField( "DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic ).GetValue( null );
			IntPtr keysym = (IntPtr)( Keys.ControlKey == key ? 0xffe3 : 0xffe1 );
			XTestFakeKeyEvent( display, XKeysymToKeycode( display, keysym ), down, IntPtr.Zero );
			XSync( display, false );

			Keys modifier = Keys.ControlKey == key ? Keys.Control : Keys.Shift;
			for ( int i = 0; i < 200 && ( ( Control.ModifierKeys & modifier ) == modifier ) != down; i++ )
			{
				Application.DoEvents();
				Thread.Sleep( 5 );
			}
		}

		private static Type X11Driver
		{
			get { return typeof( Control ).Assembly.GetType( "System.Windows.Forms.XplatUIX11" ); }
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

		internal static Point Center( Rectangle rect )
		{
			return new Point( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );
		}
	}
}
