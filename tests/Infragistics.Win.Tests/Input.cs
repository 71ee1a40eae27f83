using System;
using System.Drawing;
using System.Reflection;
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
