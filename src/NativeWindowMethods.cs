using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Wrappers around the Win32 window, message, hook, GDI, alpha blending, caret and sound
	/// functions that the library uses.
	/// </summary>
	/// <remarks>
	/// <p class="body">On Windows (<see cref="PlatformID.Win32NT"/>) each method calls the Win32 function
	/// it is named after. On any other platform (Mono's WinForms) no method throws: a method that has a
	/// managed WinForms equivalent does that (window handles are resolved with <see cref="Control.FromHandle"/>,
	/// metrics come from <see cref="SystemInformation"/>), every other method returns the failure value
	/// of the Win32 function (false, <see cref="IntPtr.Zero"/>, 0) and leaves its out data untouched.</p>
	/// </remarks>
	internal sealed class NativeWindowMethods
	{
		#region Constructor

		private NativeWindowMethods( )
		{
		}

		#endregion // Constructor

		#region Constants

		#region Boolean values

		internal const int TRUE							= 1;
		internal const int FALSE						= 0;

		#endregion // Boolean values

		#region Window messages

		internal const int WM_CREATE					= 0x0001;
		internal const int WM_SETREDRAW					= 0x000B;
		internal const int WM_ERASEBACKGROUND			= 0x0014;
		internal const int WM_WINDOWPOSCHANGING			= 0x0046;
		internal const int WM_WINDOWPOSCHANGED			= 0x0047;
		internal const int WM_NCDESTROY					= 0x0082;
		internal const int WM_NCCALCSIZE				= 0x0083;
		internal const int WM_NC_PAINT					= 0x0085;
		internal const int WM_NCLBUTTONDOWN				= 0x00A1;
		internal const int WM_NCRBUTTONDOWN				= 0x00A4;
		internal const int WM_NCMBUTTONDOWN				= 0x00A7;
		internal const int WM_HSCROLL					= 0x0114;
		internal const int WM_VSCROLL					= 0x0115;
		internal const int WM_LBUTTONDOWN				= 0x0201;
		internal const int WM_RBUTTONDOWN				= 0x0204;
		internal const int WM_MBUTTONDOWN				= 0x0207;
		internal const int WM_ENTERMENULOOP				= 0x0211;
		internal const int WM_EXITMENULOOP				= 0x0212;
		internal const int WM_PRINT						= 0x0317;
		internal const int WM_PRINTCLIENT				= 0x0318;

		#endregion // Window messages

		#region SetWindowPos

		internal const int HWND_TOP					= 0;
		internal const int HWND_TOPMOST					= -1;
		internal const int HWND_NOTOPMOST				= -2;

		internal const int SWP_NOSIZE					= 0x0001;
		internal const int SWP_NOMOVE					= 0x0002;
		internal const int SWP_NOZORDER					= 0x0004;
		internal const int SWP_NOACTIVATE				= 0x0010;
		internal const int SWP_SHOWWINDOW				= 0x0040;

		#endregion // SetWindowPos

		#region ShowWindow

		internal const int SW_SHOWNOACTIVATE			= 4;
		internal const int SW_SHOWNA					= 8;

		#endregion // ShowWindow

		#region GetWindow and GetWindowLong

		internal const int GW_OWNER						= 4;

		internal const int GWL_HWNDPARENT				= -8;
		internal const int GWL_STYLE					= -16;
		internal const int GWL_EXSTYLE					= -20;

		#endregion // GetWindow and GetWindowLong

		#region GetDCEx

		internal const int DCX_WINDOW					= 0x00000001;
		internal const int DCX_CACHE					= 0x00000002;
		internal const int DCX_INTERSECTRGN				= 0x00000080;

		#endregion // GetDCEx

		#region GDI

		internal const int SRCCOPY						= 0x00CC0020;

		internal const int AC_SRC_OVER					= 0x00;
		internal const int AC_SRC_ALPHA					= 0x01;

		internal const int ULW_ALPHA					= 0x00000002;

		private const int BI_RGB						= 0;
		private const int DIB_RGB_COLORS				= 0;

		#endregion // GDI

		#region Hooks

		internal const int WH_CALLWNDPROC				= 4;

		#endregion // Hooks

		#endregion // Constants

		#region Structures

		#region RECT

		/// <summary>
		/// The Win32 RECT structure: the left, top, right and bottom edges of a rectangle.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			/// <summary>
			/// Returns the RECT as a <see cref="Rectangle"/>.
			/// </summary>
			internal Rectangle Rect
			{
				get { return Rectangle.FromLTRB( this.left, this.top, this.right, this.bottom ); }
			}
		}

		#endregion // RECT

		#region POINT

		/// <summary>
		/// The Win32 POINT structure.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct POINT
		{
			public int X;
			public int Y;

			/// <summary>
			/// Creates a POINT from its coordinates.
			/// </summary>
			internal POINT( int x, int y )
			{
				this.X = x;
				this.Y = y;
			}

			/// <summary>
			/// Creates a POINT with the coordinates of the specified point.
			/// </summary>
			internal static POINT FromPoint( Point point )
			{
				return new POINT( point.X, point.Y );
			}
		}

		#endregion // POINT

		#region SIZE

		/// <summary>
		/// The Win32 SIZE structure.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct SIZE
		{
			public int cx;
			public int cy;

			/// <summary>
			/// Creates a SIZE from its extents.
			/// </summary>
			internal SIZE( int cx, int cy )
			{
				this.cx = cx;
				this.cy = cy;
			}

			/// <summary>
			/// Creates a SIZE with the extents of the specified size.
			/// </summary>
			internal static SIZE FromSize( Size size )
			{
				return new SIZE( size.Width, size.Height );
			}
		}

		#endregion // SIZE

		#region WINDOWPOS

		/// <summary>
		/// The Win32 WINDOWPOS structure that WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED point to.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct WINDOWPOS
		{
			public IntPtr hwnd;
			public IntPtr hwndInsertAfter;
			public int x;
			public int y;
			public int cx;
			public int cy;
			public int flags;
		}

		#endregion // WINDOWPOS

		#region NCCALCSIZE_PARAMS

		/// <summary>
		/// The Win32 NCCALCSIZE_PARAMS structure that WM_NCCALCSIZE points to when its wParam is TRUE.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct NCCALCSIZE_PARAMS
		{
			/// <summary>The proposed window rectangle; on return, the new client rectangle.</summary>
			public RECT rectProposed;
			public RECT rectBeforeMove;
			public RECT rectClientBeforeMove;
			public IntPtr lppos;
		}

		#endregion // NCCALCSIZE_PARAMS

		#region CWPSTRUCT

		/// <summary>
		/// The Win32 CWPSTRUCT structure that a WH_CALLWNDPROC hook receives in its lParam.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct CWPSTRUCT
		{
			public IntPtr lParam;
			public IntPtr wParam;
			public int message;
			public IntPtr hwnd;
		}

		#endregion // CWPSTRUCT

		#region BLENDFUNCTION

		/// <summary>
		/// The Win32 BLENDFUNCTION structure used by <see cref="UpdateLayeredWindow"/>.
		/// </summary>
		[StructLayout( LayoutKind.Sequential )]
		internal struct BLENDFUNCTION
		{
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		#endregion // BLENDFUNCTION

		#region BITMAPINFOHEADER

		[StructLayout( LayoutKind.Sequential )]
		private struct BITMAPINFOHEADER
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;
			public int biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
		}

		#endregion // BITMAPINFOHEADER

		#region LOGFONT

		/// <summary>
		/// The Win32 LOGFONT structure, as a class so that it can be passed to <see cref="Font.ToLogFont(object)"/>.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
		internal class LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
			public string lfFaceName;

			/// <summary>
			/// Creates a LOGFONT with every field zero (the only use its caller makes of it).
			/// </summary>
			internal LOGFONT( bool fromDefaultFont )
			{
				this.lfFaceName = string.Empty;
			}
		}

		#endregion // LOGFONT

		#endregion // Structures

		#region Enums

		#region WindowStyle

		/// <summary>
		/// Win32 window styles (GWL_STYLE).
		/// </summary>
		[Flags]
		internal enum WindowStyle : int
		{
			WS_OVERLAPPED		= 0x00000000,
			WS_POPUP			= unchecked( (int)0x80000000 ),
			WS_CHILD			= 0x40000000,
			WS_MINIMIZE			= 0x20000000,
			WS_VISIBLE			= 0x10000000,
			WS_DISABLED			= 0x08000000,
			WS_CLIPSIBLINGS		= 0x04000000,
			WS_CLIPCHILDREN		= 0x02000000,
			WS_MAXIMIZE			= 0x01000000,
			WS_CAPTION			= 0x00C00000,
			WS_BORDER			= 0x00800000,
			WS_DLGFRAME			= 0x00400000,
			WS_VSCROLL			= 0x00200000,
			WS_HSCROLL			= 0x00100000,
			WS_SYSMENU			= 0x00080000,
			WS_THICKFRAME		= 0x00040000,
			WS_GROUP			= 0x00020000,
			WS_TABSTOP			= 0x00010000,
			WS_MINIMIZEBOX		= 0x00020000,
			WS_MAXIMIZEBOX		= 0x00010000,
		}

		#endregion // WindowStyle

		#region WindowStyleEx

		/// <summary>
		/// Win32 extended window styles (GWL_EXSTYLE).
		/// </summary>
		[Flags]
		internal enum WindowStyleEx : int
		{
			WS_EX_LEFT				= 0x00000000,
			WS_EX_DLGMODALFRAME		= 0x00000001,
			WS_EX_NOPARENTNOTIFY	= 0x00000004,
			WS_EX_TOPMOST			= 0x00000008,
			WS_EX_ACCEPTFILES		= 0x00000010,
			WS_EX_TRANSPARENT		= 0x00000020,
			WS_EX_MDICHILD			= 0x00000040,
			WS_EX_TOOLWINDOW		= 0x00000080,
			WS_EX_WINDOWEDGE		= 0x00000100,
			WS_EX_CLIENTEDGE		= 0x00000200,
			WS_EX_CONTEXTHELP		= 0x00000400,
			WS_EX_RIGHT				= 0x00001000,
			WS_EX_RTLREADING		= 0x00002000,
			WS_EX_LEFTSCROLLBAR		= 0x00004000,
			WS_EX_CONTROLPARENT		= 0x00010000,
			WS_EX_STATICEDGE		= 0x00020000,
			WS_EX_APPWINDOW			= 0x00040000,
			WS_EX_LAYERED			= 0x00080000,
			WS_EX_NOACTIVATE		= 0x08000000,
		}

		#endregion // WindowStyleEx

		#endregion // Enums

		#region Delegates

		/// <summary>
		/// A Win32 hook procedure (see <see cref="SetWindowsHookEx"/>).
		/// </summary>
		internal delegate int HookProc( int nCode, IntPtr wParam, IntPtr lParam );

		private delegate IntPtr ManagedMessageHandler( Control control, IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam );

		#endregion // Delegates

		#region Private Members

		private static readonly bool isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

		private static MethodInfo controlWndProcMethod = null;

		#endregion // Private Members

		#region Properties

		#region IsWindows

		/// <summary>
		/// True when the Win32 functions are available (the platform is <see cref="PlatformID.Win32NT"/>).
		/// </summary>
		internal static bool IsWindows
		{
			get { return NativeWindowMethods.isWindows; }
		}

		#endregion // IsWindows

		#region CaretBlinkTime

		/// <summary>
		/// Returns the caret blink time in milliseconds; 0 or less when the caret does not blink.
		/// </summary>
		internal static int CaretBlinkTime
		{
			get
			{
				if ( NativeWindowMethods.isWindows )
					return (int)User32.GetCaretBlinkTime( );

				try
				{
					return SystemInformation.CaretBlinkTime;
				}
				catch ( Exception )
				{
					return 0;
				}
			}
		}

		#endregion // CaretBlinkTime

		#region ToolTipOffset

		/// <summary>
		/// Returns the offset from the cursor position at which a tool tip is shown so that it
		/// appears just below the cursor.
		/// </summary>
		internal static Point ToolTipOffset
		{
			get
			{
				try
				{
					Cursor cursor = Cursor.Current;

					if ( null == cursor )
						cursor = Cursors.Default;

					int offset = cursor.Size.Height - cursor.HotSpot.Y;

					if ( offset > 0 )
						return new Point( 0, offset );
				}
				catch ( Exception )
				{
				}

				return new Point( 0, SystemInformation.CursorSize.Height );
			}
		}

		#endregion // ToolTipOffset

		#endregion // Properties

		#region Methods

		#region Window position and visibility

		#region SetWindowPos

		/// <summary>
		/// Changes the size, position, z-order and visibility of a window.
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		/// <param name="hwndInsertAfter">Window to place this window after in the z-order, or HWND_TOP or HWND_TOPMOST.</param>
		/// <param name="x">New left edge.</param>
		/// <param name="y">New top edge.</param>
		/// <param name="cx">New width.</param>
		/// <param name="cy">New height.</param>
		/// <param name="flags">SWP_* flags.</param>
		/// <returns>True on success.</returns>
		internal static bool SetWindowPos( int hwnd, int hwndInsertAfter, int x, int y, int cx, int cy, int flags )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.SetWindowPos( new IntPtr( hwnd ), new IntPtr( hwndInsertAfter ), x, y, cx, cy, flags );

			try
			{
				Control control = NativeWindowMethods.ControlFromHandle( new IntPtr( hwnd ) );

				if ( null == control )
					return false;

				bool move = 0 == ( flags & SWP_NOMOVE );
				bool size = 0 == ( flags & SWP_NOSIZE );

				if ( move && size )
					control.Bounds = new Rectangle( x, y, cx, cy );
				else if ( move )
					control.Location = new Point( x, y );
				else if ( size )
					control.Size = new Size( cx, cy );

				if ( 0 == ( flags & SWP_NOZORDER ) )
					NativeWindowMethods.SetZOrderManaged( control, hwndInsertAfter );

				if ( 0 != ( flags & SWP_SHOWWINDOW ) )
					NativeWindowMethods.ShowManaged( control, 0 != ( flags & SWP_NOACTIVATE ) );

				return true;
			}
			catch ( Exception )
			{
				return false;
			}
		}

		#endregion // SetWindowPos

		#region ShowWindow

		/// <summary>
		/// Sets the show state of a window.
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		/// <param name="cmdShow">SW_* value.</param>
		/// <returns>True if the window was visible before the call.</returns>
		internal static bool ShowWindow( int hwnd, int cmdShow )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.ShowWindow( new IntPtr( hwnd ), cmdShow );

			try
			{
				Control control = NativeWindowMethods.ControlFromHandle( new IntPtr( hwnd ) );

				if ( null == control )
					return false;

				bool wasVisible = control.Visible;

				NativeWindowMethods.ShowManaged( control, SW_SHOWNOACTIVATE == cmdShow || SW_SHOWNA == cmdShow );

				return wasVisible;
			}
			catch ( Exception )
			{
				return false;
			}
		}

		#endregion // ShowWindow

		#region ShowManaged

		/// <summary>
		/// Makes the control visible off Windows. Mono gives a form the keyboard focus when it
		/// shows it; a window shown without activation gives the focus back at once to the
		/// control that had it.
		/// </summary>
		/// <param name="control">The control to show.</param>
		/// <param name="noActivate">True when the window is shown without activation.</param>
		private static void ShowManaged( Control control, bool noActivate )
		{
			Control focused = noActivate && ! control.Visible ? NativeWindowMethods.FocusedControl( Application.OpenForms ) : null;

			control.Visible = true;

			if ( null != focused && ! focused.Focused && focused.CanFocus )
				focused.Focus( );
		}

		/// <summary>
		/// Returns the control among the given ones or their descendants that has the keyboard focus, or null.
		/// </summary>
		private static Control FocusedControl( System.Collections.IEnumerable controls )
		{
			foreach ( Control control in controls )
			{
				if ( control.Focused )
					return control;

				if ( control.ContainsFocus )
					return NativeWindowMethods.FocusedControl( control.Controls );
			}

			return null;
		}

		#endregion // ShowManaged

		#region MakeTopMost

		/// <summary>
		/// Makes a form a topmost window or a normal one without moving or resizing it.
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="topMost">True to place the form above all non-topmost windows; false to remove it from the topmost windows.</param>
		/// <param name="activate">True to activate the form as well.</param>
		internal static void MakeTopMost( Form form, bool topMost, bool activate )
		{
			if ( null == form )
				return;

			if ( NativeWindowMethods.isWindows )
			{
				int flags = SWP_NOMOVE | SWP_NOSIZE;

				if ( !activate )
					flags |= SWP_NOACTIVATE;

				User32.SetWindowPos( form.Handle, new IntPtr( topMost ? HWND_TOPMOST : HWND_NOTOPMOST ), 0, 0, 0, 0, flags );
				return;
			}

			try
			{
				if ( form.TopMost != topMost )
					form.TopMost = topMost;

				if ( activate && form.Visible )
					form.Activate( );
			}
			catch ( Exception )
			{
			}
		}

		#endregion // MakeTopMost

		#region GetWindowRect

		/// <summary>
		/// Retrieves the bounds of a window in screen coordinates.
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		/// <param name="rect">Receives the bounds; left untouched on failure.</param>
		/// <returns>True on success; false off Windows, where only the native context menu's hook calls it.</returns>
		internal static bool GetWindowRect( IntPtr hwnd, ref RECT rect )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetWindowRect( hwnd, ref rect );

			return false;
		}

		#endregion // GetWindowRect

		#region IsWindow

		/// <summary>
		/// Returns true if the handle identifies an existing window; false off Windows, where only
		/// the native context menu's hook calls it.
		/// </summary>
		internal static bool IsWindow( IntPtr hwnd )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.IsWindow( hwnd );

			return false;
		}

		#endregion // IsWindow

		#region GetForegroundWindowApi

		/// <summary>
		/// Returns the handle of the foreground window, or IntPtr.Zero if there is none.
		/// </summary>
		internal static IntPtr GetForegroundWindowApi( )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetForegroundWindow( );

			try
			{
				Form activeForm = Form.ActiveForm;

				if ( null != activeForm && !activeForm.IsDisposed && activeForm.IsHandleCreated )
					return activeForm.Handle;
			}
			catch ( Exception )
			{
			}

			return IntPtr.Zero;
		}

		#endregion // GetForegroundWindowApi

		#region GetWindowApi

		/// <summary>
		/// Returns the window that has the specified relationship (GW_*) to a window, or IntPtr.Zero.
		/// </summary>
		internal static IntPtr GetWindowApi( IntPtr hwnd, int cmd )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetWindow( hwnd, cmd );

			try
			{
				Control control = NativeWindowMethods.ControlFromHandle( hwnd );

				if ( null == control )
					return IntPtr.Zero;

				Control related = null;

				switch ( cmd )
				{
					case GW_OWNER:
						if ( NativeWindowMethods.IsTopLevel( control ) )
							related = ( (Form)control ).Owner;
						break;

				}

				if ( null != related && !related.IsDisposed && related.IsHandleCreated )
					return related.Handle;
			}
			catch ( Exception )
			{
			}

			return IntPtr.Zero;
		}

		#endregion // GetWindowApi

		#region GetWindowLong

		/// <summary>
		/// Returns a GWL_* value of a window: its style, extended style or parent (owner for a top-level window).
		/// </summary>
		internal static int GetWindowLong( IntPtr hwnd, int index )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetWindowLong( hwnd, index );

			try
			{
				Control control = NativeWindowMethods.ControlFromHandle( hwnd );

				if ( null == control )
					return 0;

				switch ( index )
				{
					case GWL_EXSTYLE:
						return (int)NativeWindowMethods.GetWindowStyleExManaged( control );

					case GWL_HWNDPARENT:
					{
						Control parent = NativeWindowMethods.IsTopLevel( control ) ? ( (Form)control ).Owner : control.Parent;

						if ( null != parent && !parent.IsDisposed && parent.IsHandleCreated )
							return parent.Handle.ToInt32( );
						break;
					}
				}
			}
			catch ( Exception )
			{
			}

			return 0;
		}

		#endregion // GetWindowLong

		#region UpdateWindowStyle

		/// <summary>
		/// Adds and removes window styles (GWL_STYLE) of a window.
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		/// <param name="add">Styles to add.</param>
		/// <param name="remove">Styles to remove.</param>
		/// <returns>The styles the window had before the call.</returns>
		/// <remarks>Off Windows the styles of a window cannot be changed: the current styles are returned.</remarks>
		internal static WindowStyle UpdateWindowStyle( IntPtr hwnd, WindowStyle add, WindowStyle remove )
		{
			if ( NativeWindowMethods.isWindows )
			{
				int style = User32.GetWindowLong( hwnd, GWL_STYLE );
				User32.SetWindowLong( hwnd, GWL_STYLE, ( style & ~(int)remove ) | (int)add );
				return (WindowStyle)style;
			}

			return (WindowStyle)NativeWindowMethods.GetWindowLong( hwnd, GWL_STYLE );
		}

		#endregion // UpdateWindowStyle

		#region UpdateWindowStyleEx

		/// <summary>
		/// Adds and removes extended window styles (GWL_EXSTYLE) of a window.
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		/// <param name="add">Extended styles to add.</param>
		/// <param name="remove">Extended styles to remove.</param>
		/// <returns>The extended styles the window had before the call.</returns>
		/// <remarks>Off Windows the styles of a window cannot be changed: the current styles are returned.</remarks>
		internal static WindowStyleEx UpdateWindowStyleEx( IntPtr hwnd, WindowStyleEx add, WindowStyleEx remove )
		{
			if ( NativeWindowMethods.isWindows )
			{
				int style = User32.GetWindowLong( hwnd, GWL_EXSTYLE );
				User32.SetWindowLong( hwnd, GWL_EXSTYLE, ( style & ~(int)remove ) | (int)add );
				return (WindowStyleEx)style;
			}

			return (WindowStyleEx)NativeWindowMethods.GetWindowLong( hwnd, GWL_EXSTYLE );
		}

		#endregion // UpdateWindowStyleEx

		#region AdjustWindowRectEx

		/// <summary>
		/// Enlarges a client rectangle to the window rectangle that a window with the given styles needs.
		/// </summary>
		/// <param name="rect">The client rectangle; receives the window rectangle.</param>
		/// <param name="style">Window styles.</param>
		/// <param name="menu">True if the window has a menu bar.</param>
		/// <param name="styleEx">Extended window styles.</param>
		/// <returns>True on success; false off Windows, where only the native context menu's hook calls it.</returns>
		internal static bool AdjustWindowRectEx( ref RECT rect, WindowStyle style, bool menu, WindowStyleEx styleEx )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.AdjustWindowRectEx( ref rect, (int)style, menu, (int)styleEx );

			return false;
		}

		#endregion // AdjustWindowRectEx

		#region UpdateLayeredWindow

		/// <summary>
		/// Updates the position, size, shape, content and translucency of a layered window.
		/// </summary>
		/// <returns>True on success; always false off Windows, where there are no layered windows to update.</returns>
		internal static bool UpdateLayeredWindow( IntPtr hwnd, IntPtr hdcDest, ref POINT pointDest, ref SIZE size,
			IntPtr hdcSrc, ref POINT pointSrc, int colorKey, ref BLENDFUNCTION blend, int flags )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.UpdateLayeredWindow( hwnd, hdcDest, ref pointDest, ref size, hdcSrc, ref pointSrc, colorKey, ref blend, flags );

			return false;
		}

		#endregion // UpdateLayeredWindow

		#region GetDesktopWindow

		/// <summary>
		/// Returns the handle of the desktop window; IntPtr.Zero off Windows.
		/// </summary>
		internal static IntPtr GetDesktopWindow( )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetDesktopWindow( );

			return IntPtr.Zero;
		}

		#endregion // GetDesktopWindow

		#region GetClassName

		/// <summary>
		/// Copies the window class name of a window into a buffer.
		/// </summary>
		/// <returns>The number of characters copied; 0 on failure (always off Windows, where windows have no Win32 class).</returns>
		internal static int GetClassName( IntPtr hwnd, StringBuilder className, int maxCount )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetClassName( hwnd, className, maxCount );

			return 0;
		}

		#endregion // GetClassName

		#endregion // Window position and visibility

		#region Messages

		#region SendMessage

		/// <summary>
		/// Sends a message to a window and returns the result of its window procedure.
		/// </summary>
		/// <remarks>Off Windows the message goes to the WndProc of the control that owns the handle; IntPtr.Zero if there is none.</remarks>
		internal static IntPtr SendMessage( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.SendMessage( hwnd, msg, wParam, lParam );

			return NativeWindowMethods.SendMessageManaged( hwnd, msg, wParam, lParam );
		}

		#endregion // SendMessage

		#region SendMessageApi

		/// <summary>
		/// Sends a message with an integer wParam to a window and returns the result of its window procedure.
		/// </summary>
		/// <remarks>Off Windows the message goes to the WndProc of the control that owns the handle; IntPtr.Zero if there is none.</remarks>
		internal static IntPtr SendMessageApi( IntPtr hwnd, int msg, int wParam, IntPtr lParam )
		{
			return NativeWindowMethods.SendMessage( hwnd, msg, new IntPtr( wParam ), lParam );
		}

		#endregion // SendMessageApi

		#region RedrawWindowApi

		/// <summary>
		/// Invalidates and optionally repaints a window (and its children with RDW_ALLCHILDREN).
		/// </summary>
		/// <param name="hwnd">Handle of the window.</param>
		/// <param name="updateRect">Pointer to a RECT of the area to redraw in client coordinates, or IntPtr.Zero for the whole window.</param>
		/// <param name="updateRegion">Handle of a region to redraw, or IntPtr.Zero.</param>
		/// <param name="flags">RDW_* flags.</param>
		/// <returns>True on success; false off Windows, where the panel that calls it subclasses nothing.</returns>
		internal static bool RedrawWindowApi( IntPtr hwnd, IntPtr updateRect, IntPtr updateRegion, uint flags )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.RedrawWindow( hwnd, updateRect, updateRegion, flags );

			return false;
		}

		#endregion // RedrawWindowApi

		#endregion // Messages

		#region Hooks

		#region SetWindowsHookEx

		/// <summary>
		/// Installs a hook procedure.
		/// </summary>
		/// <param name="hookId">WH_* hook type.</param>
		/// <param name="hookProc">The hook procedure; the caller keeps it alive while the hook is installed.</param>
		/// <param name="module">Module handle holding the procedure; 0 for a thread hook.</param>
		/// <param name="threadId">Thread to hook.</param>
		/// <returns>The hook handle; IntPtr.Zero on failure (always off Windows, which has no hooks).</returns>
		internal static IntPtr SetWindowsHookEx( int hookId, HookProc hookProc, int module, int threadId )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.SetWindowsHookEx( hookId, hookProc, new IntPtr( module ), threadId );

			return IntPtr.Zero;
		}

		#endregion // SetWindowsHookEx

		#region UnhookWindowsHookEx

		/// <summary>
		/// Removes a hook installed with <see cref="SetWindowsHookEx"/>.
		/// </summary>
		internal static bool UnhookWindowsHookEx( IntPtr hook )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.UnhookWindowsHookEx( hook );

			return false;
		}

		#endregion // UnhookWindowsHookEx

		#region CallNextHookEx

		/// <summary>
		/// Passes hook information to the next hook procedure.
		/// </summary>
		internal static int CallNextHookEx( IntPtr hook, int code, IntPtr wParam, IntPtr lParam )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.CallNextHookEx( hook, code, wParam, lParam );

			return 0;
		}

		#endregion // CallNextHookEx

		#endregion // Hooks

		#region Device contexts and GDI objects

		#region GetDC

		/// <summary>
		/// Returns a device context for the client area of a window (the screen for IntPtr.Zero); IntPtr.Zero off Windows.
		/// </summary>
		internal static IntPtr GetDC( IntPtr hwnd )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetDC( hwnd );

			return IntPtr.Zero;
		}

		#endregion // GetDC

		#region GetDCEx

		/// <summary>
		/// Returns a device context for a window with clipping options (DCX_*); IntPtr.Zero off Windows.
		/// </summary>
		internal static IntPtr GetDCEx( IntPtr hwnd, IntPtr clipRegion, int flags )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetDCEx( hwnd, clipRegion, flags );

			return IntPtr.Zero;
		}

		#endregion // GetDCEx

		#region GetWindowDC

		/// <summary>
		/// Returns a device context for a whole window, non-client area included; IntPtr.Zero off Windows.
		/// </summary>
		internal static IntPtr GetWindowDC( IntPtr hwnd )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.GetWindowDC( hwnd );

			return IntPtr.Zero;
		}

		#endregion // GetWindowDC

		#region ReleaseDC

		/// <summary>
		/// Releases a device context obtained with GetDC, GetDCEx or GetWindowDC.
		/// </summary>
		/// <returns>1 if released, 0 otherwise.</returns>
		internal static int ReleaseDC( IntPtr hwnd, IntPtr hdc )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.ReleaseDC( hwnd, hdc );

			return 0;
		}

		#endregion // ReleaseDC

		#region CreateCompatibleDC

		/// <summary>
		/// Creates a memory device context compatible with a device context (the screen for IntPtr.Zero).
		/// </summary>
		/// <returns>The memory DC; IntPtr.Zero on failure and always off Windows, so that callers take their managed drawing path.</returns>
		internal static IntPtr CreateCompatibleDC( IntPtr hdc )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.CreateCompatibleDC( hdc );

			return IntPtr.Zero;
		}

		#endregion // CreateCompatibleDC

		#region CreateCompatibleBitmap

		/// <summary>
		/// Creates a bitmap compatible with a device context; IntPtr.Zero off Windows.
		/// </summary>
		internal static IntPtr CreateCompatibleBitmap( IntPtr hdc, int width, int height )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.CreateCompatibleBitmap( hdc, width, height );

			return IntPtr.Zero;
		}

		#endregion // CreateCompatibleBitmap

		#region CreateDibSection

		/// <summary>
		/// Creates a 32 bits per pixel, top-down device independent bitmap.
		/// </summary>
		/// <param name="hdc">Device context the bitmap is created for.</param>
		/// <param name="width">Width in pixels.</param>
		/// <param name="height">Height in pixels.</param>
		/// <param name="graphics">Graphics whose resolution the bitmap records, or null.</param>
		/// <returns>The bitmap handle; IntPtr.Zero on failure and always off Windows.</returns>
		internal static IntPtr CreateDibSection( IntPtr hdc, int width, int height, Graphics graphics )
		{
			if ( !NativeWindowMethods.isWindows || width <= 0 || height <= 0 )
				return IntPtr.Zero;

			BITMAPINFOHEADER header = new BITMAPINFOHEADER( );
			header.biSize			= Marshal.SizeOf( typeof( BITMAPINFOHEADER ) );
			header.biWidth			= width;
			header.biHeight			= -height;
			header.biPlanes			= 1;
			header.biBitCount		= 32;
			header.biCompression	= BI_RGB;

			if ( null != graphics )
			{
				// Pixels per meter from dots per inch.
				header.biXPelsPerMeter = (int)( graphics.DpiX / 0.0254f );
				header.biYPelsPerMeter = (int)( graphics.DpiY / 0.0254f );
			}

			IntPtr bits;
			return Gdi32.CreateDIBSection( hdc, ref header, DIB_RGB_COLORS, out bits, IntPtr.Zero, 0 );
		}

		#endregion // CreateDibSection

		#region SelectObject

		/// <summary>
		/// Selects a GDI object into a device context.
		/// </summary>
		/// <returns>The object it replaced; IntPtr.Zero on failure and always off Windows.</returns>
		internal static IntPtr SelectObject( IntPtr hdc, IntPtr gdiObject )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.SelectObject( hdc, gdiObject );

			return IntPtr.Zero;
		}

		#endregion // SelectObject

		#region DeleteObject

		/// <summary>
		/// Deletes a GDI object; false off Windows.
		/// </summary>
		internal static bool DeleteObject( IntPtr gdiObject )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.DeleteObject( gdiObject );

			return false;
		}

		#endregion // DeleteObject

		#region DeleteDC

		/// <summary>
		/// Deletes a memory device context; false off Windows.
		/// </summary>
		internal static bool DeleteDC( IntPtr hdc )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.DeleteDC( hdc );

			return false;
		}

		#endregion // DeleteDC

		#region GetDeviceCaps

		/// <summary>
		/// Returns a capability of a device context (for example BITSPIXEL); 0 off Windows.
		/// </summary>
		internal static int GetDeviceCaps( IntPtr hdc, int index )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.GetDeviceCaps( hdc, index );

			return 0;
		}

		#endregion // GetDeviceCaps

		#region BitBlt

		/// <summary>
		/// Copies a block of pixels from one device context to another.
		/// </summary>
		/// <returns>True on success; false off Windows.</returns>
		internal static bool BitBlt( IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.BitBlt( hdcDest, x, y, width, height, hdcSrc, xSrc, ySrc, rop );

			return false;
		}

		#endregion // BitBlt

		#region BitBltApi

		/// <summary>
		/// Copies a block of pixels from one device context to another (same as <see cref="BitBlt"/>).
		/// </summary>
		/// <returns>True on success; false off Windows.</returns>
		internal static bool BitBltApi( IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop )
		{
			return NativeWindowMethods.BitBlt( hdcDest, x, y, width, height, hdcSrc, xSrc, ySrc, rop );
		}

		#endregion // BitBltApi

		#region AlphaBlend

		/// <summary>
		/// Blends a block of pixels of one device context onto another.
		/// </summary>
		/// <param name="hdcDest">Destination device context.</param>
		/// <param name="x">Destination left.</param>
		/// <param name="y">Destination top.</param>
		/// <param name="width">Destination width.</param>
		/// <param name="height">Destination height.</param>
		/// <param name="hdcSrc">Source device context.</param>
		/// <param name="xSrc">Source left.</param>
		/// <param name="ySrc">Source top.</param>
		/// <param name="widthSrc">Source width.</param>
		/// <param name="heightSrc">Source height.</param>
		/// <param name="blendFunction">The BLENDFUNCTION packed into an int: BlendOp in bits 0-7, BlendFlags in 8-15,
		/// SourceConstantAlpha in 16-23 and AlphaFormat in 24-31.</param>
		/// <returns>True on success; false off Windows.</returns>
		internal static bool AlphaBlend( IntPtr hdcDest, int x, int y, int width, int height,
			IntPtr hdcSrc, int xSrc, int ySrc, int widthSrc, int heightSrc, int blendFunction )
		{
			if ( NativeWindowMethods.isWindows )
				return MsImg32.AlphaBlend( hdcDest, x, y, width, height, hdcSrc, xSrc, ySrc, widthSrc, heightSrc, blendFunction );

			return false;
		}

		#endregion // AlphaBlend

		#region GetRgnBox

		/// <summary>
		/// Retrieves the bounding rectangle of a region.
		/// </summary>
		/// <returns>The region type; 0 (ERROR) on failure and always off Windows, where the rectangle is left untouched.</returns>
		internal static int GetRgnBox( IntPtr region, ref RECT rect )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.GetRgnBox( region, ref rect );

			return 0;
		}

		#endregion // GetRgnBox

		#region SetViewportOrgEx

		/// <summary>
		/// Sets the viewport origin of a device context.
		/// </summary>
		/// <param name="hdc">The device context.</param>
		/// <param name="x">New horizontal origin.</param>
		/// <param name="y">New vertical origin.</param>
		/// <param name="oldOrigin">Receives the previous origin; left untouched on failure.</param>
		/// <returns>True on success; false off Windows.</returns>
		internal static bool SetViewportOrgEx( IntPtr hdc, int x, int y, ref POINT oldOrigin )
		{
			if ( NativeWindowMethods.isWindows )
				return Gdi32.SetViewportOrgEx( hdc, x, y, ref oldOrigin );

			return false;
		}

		#endregion // SetViewportOrgEx

		#endregion // Device contexts and GDI objects

		#region Caret

		#region CreateCaretApi

		/// <summary>
		/// Creates a solid system caret of the given size for a window; does nothing off Windows.
		/// </summary>
		internal static bool CreateCaretApi( IntPtr hwnd, int width, int height )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.CreateCaret( hwnd, IntPtr.Zero, width, height );

			return false;
		}

		#endregion // CreateCaretApi

		#region DestroyCaretApi

		/// <summary>
		/// Destroys the system caret; does nothing off Windows.
		/// </summary>
		internal static bool DestroyCaretApi( )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.DestroyCaret( );

			return false;
		}

		#endregion // DestroyCaretApi

		#region ShowCaretApi

		/// <summary>
		/// Shows the system caret of a window; does nothing off Windows.
		/// </summary>
		internal static bool ShowCaretApi( IntPtr hwnd )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.ShowCaret( hwnd );

			return false;
		}

		#endregion // ShowCaretApi

		#region HideCaretApi

		/// <summary>
		/// Hides the system caret of a window; does nothing off Windows.
		/// </summary>
		internal static bool HideCaretApi( IntPtr hwnd )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.HideCaret( hwnd );

			return false;
		}

		#endregion // HideCaretApi

		#region SetCaretPosApi

		/// <summary>
		/// Moves the system caret, in client coordinates of its window; does nothing off Windows.
		/// </summary>
		internal static bool SetCaretPosApi( int x, int y )
		{
			if ( NativeWindowMethods.isWindows )
				return User32.SetCaretPos( x, y );

			return false;
		}

		#endregion // SetCaretPosApi

		#endregion // Caret

		#region PlaySoundW

		/// <summary>
		/// Plays a sound given by file name or system sound alias.
		/// </summary>
		/// <returns>True on success; false off Windows, where no sound is played.</returns>
		internal static bool PlaySoundW( StringBuilder sound, IntPtr module, int flags )
		{
			// Off Windows there is no PlaySound: the managed SoundPlayer blocks without end when no
			// sound device exists, so nothing is played.
			//
			if ( NativeWindowMethods.isWindows )
				return WinMm.PlaySoundW( sound, module, flags );

			return false;
		}

		#endregion // PlaySoundW

		#region Managed helpers

		#region ControlFromHandle

		private static Control ControlFromHandle( IntPtr hwnd )
		{
			if ( IntPtr.Zero == hwnd )
				return null;

			Control control = Control.FromHandle( hwnd );

			if ( null == control || control.IsDisposed )
				return null;

			return control;
		}

		#endregion // ControlFromHandle

		#region IsTopLevel

		private static bool IsTopLevel( Control control )
		{
			Form form = control as Form;

			return null != form && form.TopLevel;
		}

		#endregion // IsTopLevel

		#region SetZOrderManaged

		private static void SetZOrderManaged( Control control, int hwndInsertAfter )
		{
			Form form = control as Form;

			switch ( hwndInsertAfter )
			{
				case HWND_TOPMOST:
					if ( null != form && form.TopLevel )
					{
						if ( !form.TopMost )
							form.TopMost = true;
					}
					else
						control.BringToFront( );
					return;

				case HWND_TOP:
					control.BringToFront( );
					return;

			}

			// Place the control just below a sibling.
			//
			Control after = NativeWindowMethods.ControlFromHandle( new IntPtr( hwndInsertAfter ) );
			Control parent = control.Parent;

			if ( null == after || null == parent || after.Parent != parent || after == control )
				return;

			int index = parent.Controls.GetChildIndex( control );
			int afterIndex = parent.Controls.GetChildIndex( after );

			parent.Controls.SetChildIndex( control, index < afterIndex ? afterIndex : afterIndex + 1 );
		}

		#endregion // SetZOrderManaged

		#region GetWindowStyleExManaged

		/// <summary>
		/// The extended styles of a control off Windows: of them, only WS_EX_TOPMOST is read there
		/// (DropDownManager.IsTopMost).
		/// </summary>
		private static WindowStyleEx GetWindowStyleExManaged( Control control )
		{
			return NativeWindowMethods.IsTopLevel( control ) && ( (Form)control ).TopMost ? WindowStyleEx.WS_EX_TOPMOST : WindowStyleEx.WS_EX_LEFT;
		}

		#endregion // GetWindowStyleExManaged

		#region SendMessageManaged

		private static IntPtr SendMessageManaged( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam )
		{
			try
			{
				Control control = NativeWindowMethods.ControlFromHandle( hwnd );

				if ( null == control )
					return IntPtr.Zero;

				// Like SendMessage, run the window procedure on the thread that owns the window.
				//
				if ( control.InvokeRequired )
				{
					return (IntPtr)control.Invoke( new ManagedMessageHandler( NativeWindowMethods.DispatchToWndProc ),
						new object[] { control, hwnd, msg, wParam, lParam } );
				}

				return NativeWindowMethods.DispatchToWndProc( control, hwnd, msg, wParam, lParam );
			}
			catch ( Exception )
			{
				return IntPtr.Zero;
			}
		}

		private static IntPtr DispatchToWndProc( Control control, IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam )
		{
			if ( null == NativeWindowMethods.controlWndProcMethod )
			{
				NativeWindowMethods.controlWndProcMethod = typeof( Control ).GetMethod( "WndProc",
					BindingFlags.Instance | BindingFlags.NonPublic, null,
					new Type[] { typeof( Message ).MakeByRefType( ) }, null );
			}

			if ( null == NativeWindowMethods.controlWndProcMethod )
				return IntPtr.Zero;

			object[] args = new object[] { Message.Create( hwnd, msg, wParam, lParam ) };

			// The method is virtual, so the control's own override handles the message.
			//
			NativeWindowMethods.controlWndProcMethod.Invoke( control, args );

			return ( (Message)args[ 0 ] ).Result;
		}

		#endregion // SendMessageManaged

		#endregion // Managed helpers

		#endregion // Methods

		#region Native declarations

		#region User32

		private sealed class User32
		{
			private User32( )
			{
			}

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool SetWindowPos( IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, int flags );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool ShowWindow( IntPtr hwnd, int cmdShow );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool GetWindowRect( IntPtr hwnd, ref RECT rect );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool IsWindow( IntPtr hwnd );

			[DllImport( "user32.dll" )]
			internal static extern IntPtr GetForegroundWindow( );

			[DllImport( "user32.dll" )]
			internal static extern IntPtr GetWindow( IntPtr hwnd, int cmd );

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			internal static extern int GetWindowLong( IntPtr hwnd, int index );

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			internal static extern int SetWindowLong( IntPtr hwnd, int index, int newLong );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool AdjustWindowRectEx( ref RECT rect, int style, [MarshalAs( UnmanagedType.Bool )] bool menu, int styleEx );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool UpdateLayeredWindow( IntPtr hwnd, IntPtr hdcDest, ref POINT pointDest, ref SIZE size,
				IntPtr hdcSrc, ref POINT pointSrc, int colorKey, ref BLENDFUNCTION blend, int flags );

			[DllImport( "user32.dll" )]
			internal static extern IntPtr GetDesktopWindow( );

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			internal static extern int GetClassName( IntPtr hwnd, StringBuilder className, int maxCount );

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			internal static extern IntPtr SendMessage( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool RedrawWindow( IntPtr hwnd, IntPtr updateRect, IntPtr updateRegion, uint flags );

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			internal static extern IntPtr SetWindowsHookEx( int hookId, HookProc hookProc, IntPtr module, int threadId );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool UnhookWindowsHookEx( IntPtr hook );

			[DllImport( "user32.dll" )]
			internal static extern int CallNextHookEx( IntPtr hook, int code, IntPtr wParam, IntPtr lParam );

			[DllImport( "user32.dll" )]
			internal static extern IntPtr GetDC( IntPtr hwnd );

			[DllImport( "user32.dll" )]
			internal static extern IntPtr GetDCEx( IntPtr hwnd, IntPtr clipRegion, int flags );

			[DllImport( "user32.dll" )]
			internal static extern IntPtr GetWindowDC( IntPtr hwnd );

			[DllImport( "user32.dll" )]
			internal static extern int ReleaseDC( IntPtr hwnd, IntPtr hdc );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool CreateCaret( IntPtr hwnd, IntPtr bitmap, int width, int height );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool DestroyCaret( );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool ShowCaret( IntPtr hwnd );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool HideCaret( IntPtr hwnd );

			[DllImport( "user32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool SetCaretPos( int x, int y );

			[DllImport( "user32.dll" )]
			internal static extern uint GetCaretBlinkTime( );
		}

		#endregion // User32

		#region Gdi32

		private sealed class Gdi32
		{
			private Gdi32( )
			{
			}

			[DllImport( "gdi32.dll" )]
			internal static extern IntPtr CreateCompatibleDC( IntPtr hdc );

			[DllImport( "gdi32.dll" )]
			internal static extern IntPtr CreateCompatibleBitmap( IntPtr hdc, int width, int height );

			[DllImport( "gdi32.dll" )]
			internal static extern IntPtr CreateDIBSection( IntPtr hdc, ref BITMAPINFOHEADER header, int usage,
				out IntPtr bits, IntPtr section, int offset );

			[DllImport( "gdi32.dll" )]
			internal static extern IntPtr SelectObject( IntPtr hdc, IntPtr gdiObject );

			[DllImport( "gdi32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool DeleteObject( IntPtr gdiObject );

			[DllImport( "gdi32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool DeleteDC( IntPtr hdc );

			[DllImport( "gdi32.dll" )]
			internal static extern int GetDeviceCaps( IntPtr hdc, int index );

			[DllImport( "gdi32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool BitBlt( IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop );

			[DllImport( "gdi32.dll" )]
			internal static extern int GetRgnBox( IntPtr region, ref RECT rect );

			[DllImport( "gdi32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool SetViewportOrgEx( IntPtr hdc, int x, int y, ref POINT oldOrigin );
		}

		#endregion // Gdi32

		#region MsImg32

		private sealed class MsImg32
		{
			private MsImg32( )
			{
			}

			// The BLENDFUNCTION is passed by value, packed into an int.
			[DllImport( "msimg32.dll" )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool AlphaBlend( IntPtr hdcDest, int x, int y, int width, int height,
				IntPtr hdcSrc, int xSrc, int ySrc, int widthSrc, int heightSrc, int blendFunction );
		}

		#endregion // MsImg32

		#region WinMm

		private sealed class WinMm
		{
			private WinMm( )
			{
			}

			[DllImport( "winmm.dll", CharSet = CharSet.Unicode )]
			[return: MarshalAs( UnmanagedType.Bool )]
			internal static extern bool PlaySoundW( StringBuilder sound, IntPtr module, int flags );
		}

		#endregion // WinMm

		#endregion // Native declarations
	}
}
