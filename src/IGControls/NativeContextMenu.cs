/*
 * Wraps a single popup window, attached by ContextMenuPopupManager, so that IGContextMenu controls
 * its frame size and painting. The constructor changes the window's style bits, measures through
 * AdjustWindowRectEx the frame those styles imply, and only then assigns the handle. WndProc sends
 * most messages straight to the base. For position messages it swaps the system frame size for the
 * menu's GetBorderWidth, and for WM_NCCALCSIZE it shrinks the client area by the same widths.
 * Erase, non-client paint and WM_PRINT are painted through the menu's EraseBackground and
 * NonClientPaint. WM_NCDESTROY raises DestroyWindow so the manager drops its entry.
 */
namespace Infragistics.Win.IGControls
{
	using System;
    using System.Reflection;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;

	internal sealed class NativeContextMenu : NativeWindow
	{
		// Member variables
		IGContextMenu menu = null;
		/// <summary>
		/// Holds whatever UpdateWindowStyle returns; it is used only to measure the frame through
		/// AdjustWindowRectEx.
		/// </summary>
		NativeWindowMethods.WindowStyle originalWindowStyle = new NativeWindowMethods.WindowStyle( );
		NativeWindowMethods.WindowStyleEx originalWindowStyleEx = new NativeWindowMethods.WindowStyleEx( );

		// Events
        internal event EventHandler DestroyWindow; 

		// special Popups members
		int extraX = 0;
		/// <summary>
		/// The growth AdjustWindowRectEx gives an empty rectangle, which is removed from every
		/// resize. Example: a 2-pixel frame per side moves left to -2 and right to 2, so extraX is
		/// 4.
		/// </summary>
		int extraY = 0;

		/// <summary>
		/// True between WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED.
		/// </summary>
		bool inWindowPosChanging = false;
		/// <summary>
		/// Becomes true at the first WM_PRINT and is not cleared afterwards.
		/// </summary>
		bool wasWmPrintCalled = false;

		// Constructors
		internal NativeContextMenu( IGContextMenu menu, IntPtr hwnd )
		{
			this.menu = menu;

			this.originalWindowStyle = NativeWindowMethods.UpdateWindowStyle( hwnd, NativeWindowMethods.WindowStyle.WS_OVERLAPPED, NativeWindowMethods.WindowStyle.WS_BORDER ); 
			this.originalWindowStyleEx = NativeWindowMethods.UpdateWindowStyleEx( hwnd, NativeWindowMethods.WindowStyleEx.WS_EX_LEFT, NativeWindowMethods.WindowStyleEx.WS_EX_DLGMODALFRAME | NativeWindowMethods.WindowStyleEx.WS_EX_WINDOWEDGE ); 
		
			NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT( );

			NativeWindowMethods.AdjustWindowRectEx( ref rect, this.originalWindowStyle, false, this.originalWindowStyleEx );

			this.extraX = rect.right - rect.left;
			this.extraY = rect.bottom - rect.top;

			// Assigned after the style changes, so WndProc only sees messages sent from here on.
			this.AssignHandle( hwnd );
		}
		
		// Properties
		Point Location 
		{
			get
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT( );
				NativeWindowMethods.GetWindowRect( this.Handle, ref rect );
				return new Point( rect.left, rect.top );
			}
		}

		Size Size 
		{
			get
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT( );
				NativeWindowMethods.GetWindowRect( this.Handle, ref rect );
				return new Size( rect.right - rect.left, rect.bottom - rect.top );		
			}
		}

		Rectangle DesktopBounds 
		{
			get
			{
				NativeWindowMethods.RECT rect = new NativeWindowMethods.RECT( );
				NativeWindowMethods.GetWindowRect( this.Handle, ref rect );
				return rect.Rect;
			}
		}

		Rectangle DisplayRectangle 
		{
			get
			{
				// A rectangle at the origin with the size of the whole window, frame included.
				return new Rectangle( Point.Empty, this.Size ); 
			}
		}

		// Methods
		private void OnDestroyWindow( EventArgs e )
		{
			if ( this.DestroyWindow == null )
			{
				return;
			}

			this.DestroyWindow( this, e );
		}

		//= WndProc ==============================================
		protected override void WndProc( ref Message m )
		{
			// pre-process
			switch ( m.Msg )
			{
				case NativeWindowMethods.WM_ERASEBACKGROUND:
				case NativeWindowMethods.WM_NCDESTROY:
				case NativeWindowMethods.WM_NCCALCSIZE:
				{
					break;
				}
				case NativeWindowMethods.WM_WINDOWPOSCHANGING:
				{
					this.inWindowPosChanging = true;
					break;
				}
				case NativeWindowMethods.WM_WINDOWPOSCHANGED:
				{
					this.inWindowPosChanging = false;
					break;
				}
				case NativeWindowMethods.WM_PRINT:
				{
					this.wasWmPrintCalled = true;
					break;
				}
				case NativeWindowMethods.WM_NC_PAINT:
				{
					// Once WM_PRINT has been seen, non-client paints that arrive during a position
					// change get default handling instead of the custom frame.
					if ( this.wasWmPrintCalled == true && this.inWindowPosChanging == true )
					{
						base.WndProc( ref m );
						return;
					}

					break;
				}
				default:
				{
					base.WndProc( ref m );
					return;
				}
			}


			// Only the messages that passed the filter above reach this switch.
			switch ( m.Msg )
			{
				case NativeWindowMethods.WM_NCDESTROY:
				{
					// Raised before base processing, while Handle is still assigned, so the
					// manager's Remove on popup.Handle finds its key.
					this.OnDestroyWindow( EventArgs.Empty );
					break; 
				}
				case NativeWindowMethods.WM_PRINT:
				{
					Rectangle newBounds = this.DisplayRectangle;
					Bitmap		bitmap		= null;

					// set up
					PaintEventArgs paintArgs		= null;
						
					Graphics		bitmapGraphics  = null;

					// non client graphics
					Graphics nonClientGraphics  = null;
					IntPtr   nonClientDC        = IntPtr.Zero;

					IntPtr nonClientHandle	= IntPtr.Zero;

					try
					{
						// create bitmap:
						bitmap				= new Bitmap( newBounds.Width, newBounds.Height );
						// Composes the frame and the client area off screen in a bitmap the size
						// of the window, then copies the result in one draw.
						bitmapGraphics      = Graphics.FromImage( bitmap ); 
						paintArgs			= new PaintEventArgs( bitmapGraphics, newBounds );
						this.menu.EraseBackground( paintArgs );
						this.menu.NonClientPaint( paintArgs, newBounds );

						// get the DC
						//
						UIElementBorderWidths borderWidths = this.menu.GetBorderWidth( );
						nonClientDC						   = bitmapGraphics.GetHdc( );
						NativeWindowMethods.POINT Pt     = new NativeWindowMethods.POINT( );
						Pt.X							   = borderWidths.Left;
						Pt.Y							   = borderWidths.Top;
				
						// Moves the viewport origin to the client corner; the old origin comes
						// back in Pt, and the second call restores it.
						NativeWindowMethods.SetViewportOrgEx( nonClientDC, Pt.X, Pt.Y, ref Pt ); 
						int msg							   = NativeWindowMethods.WM_PRINTCLIENT;
						
						nonClientHandle					   = m.HWnd;

						// The window prints its client area into the bitmap, offset past the
						// border widths.
						NativeWindowMethods.SendMessage( nonClientHandle, msg, nonClientDC, m.LParam ); 
										
						NativeWindowMethods.SetViewportOrgEx( nonClientDC, Pt.X, Pt.Y, ref Pt ); 
						
						bitmapGraphics.ReleaseHdc( nonClientDC );
						nonClientDC = IntPtr.Zero;

						// The wParam of WM_PRINT is the target DC, and the composed bitmap is
						// drawn onto it.
						nonClientGraphics = Graphics.FromHdc( m.WParam ); 
						
						// On success the method returns without calling base.WndProc; an exception
						// falls through to the break and default printing.
						nonClientGraphics.DrawImage( bitmap, newBounds, 0, 0, newBounds.Width, newBounds.Height, GraphicsUnit.Pixel );

						// return
						return;
					}
					catch
					{
					}
					finally
					{	// clean up
						if ( nonClientDC != IntPtr.Zero )
						{
							bitmapGraphics.ReleaseHdc( nonClientDC ); 
						}

						if ( paintArgs != null )
						{
							paintArgs.Dispose( );
						}

						if ( bitmapGraphics != null )
						{
							bitmapGraphics.Dispose( ); 
						}

						if ( nonClientGraphics != null )
						{
							nonClientGraphics.Dispose( ); 
						}

						if ( bitmap != null )
						{
							bitmap.Dispose( ); 
						}
					}
					break;
				}
				case NativeWindowMethods.WM_NC_PAINT:
				{
					IntPtr dc                 = IntPtr.Zero;
					Graphics dcGraphics       = null;
					IntPtr windowHandle		  = m.HWnd;

					try
					{
						// wParam is the update region. The method first tries a window DC clipped
						// to that region and falls back to the whole window DC.
						dc = NativeWindowMethods.GetDCEx( windowHandle, m.WParam, NativeWindowMethods.DCX_WINDOW | NativeWindowMethods.DCX_CACHE | NativeWindowMethods.DCX_INTERSECTRGN ); 

						if ( dc == IntPtr.Zero )
						{
							dc = NativeWindowMethods.GetWindowDC( windowHandle ); 
						}

						NativeWindowMethods.RECT rect1 = new NativeWindowMethods.RECT( );
						Rectangle clipBounds;

						// A zero result means no usable region box, so the whole window is
						// repainted. Otherwise the box is treated as screen coordinates, clipped
						// and made window-relative. Example: box (110,210)-(150,260) on a window
						// at (100,200) becomes (10,10)-(50,60).
						if ( NativeWindowMethods.GetRgnBox( m.WParam, ref rect1 ) == 0 )
						{
							clipBounds = this.DisplayRectangle;
						}
						else
						{
							clipBounds = rect1.Rect;
							clipBounds.Intersect( this.DesktopBounds );
							Point location = this.Location;
							clipBounds.Offset( -location.X, -location.Y );
						}

						if ( dc != IntPtr.Zero )
						{
							dcGraphics				= Graphics.FromHdc( dc );
							PaintEventArgs paintArgs	= new PaintEventArgs( dcGraphics, clipBounds );
		
							// A true result skips default painting; false leads to the base call
							// below.
							if ( this.menu.NonClientPaint( paintArgs, this.DisplayRectangle ) )
							{
								m.Result = IntPtr.Zero;
								return;
							}
						}
					}
					finally
					{
						if ( dcGraphics != null )
						{
							dcGraphics.Dispose( );
						}

						if ( dc != IntPtr.Zero )
						{
							NativeWindowMethods.ReleaseDC( windowHandle, dc ); 
						}
					}

					break;
				}
				case NativeWindowMethods.WM_ERASEBACKGROUND:
				{
					Graphics g = null;
					
					try
					{
						g = Graphics.FromHdc( m.WParam );

						Rectangle displayRect = this.DisplayRectangle;

						// set up paint event args
						PaintEventArgs e			= new PaintEventArgs( g, displayRect );

						// Either way the message never reaches the base; a false result leaves
						// m.Result unchanged.
						if ( this.menu.EraseBackground( e ) )
						{
							m.Result = new IntPtr( 0 );
							return;
						}
					}
					finally
					{
						if ( g != null )
						{
							g.Dispose( );
						}
					}
					return;
				}
				case NativeWindowMethods.WM_WINDOWPOSCHANGING:
				case NativeWindowMethods.WM_WINDOWPOSCHANGED:
				{
					NativeWindowMethods.WINDOWPOS pos = (NativeWindowMethods.WINDOWPOS)m.GetLParam( typeof( NativeWindowMethods.WINDOWPOS ) );

					// Moves that don't resize are left as they are.
					if ( ( pos.flags & NativeWindowMethods.SWP_NOSIZE ) != 0 )
					{
						break;
					}

					UIElementBorderWidths borderWidths	= this.menu.GetBorderWidth( );

					// Replaces the system frame with the menu border. Example: with extraX 6 and
					// OfficeXP borders of 1 and 1, a cx of 120 becomes 116.
					pos.cx								-= this.extraX;
					pos.cy								-= this.extraY;

					pos.cx								+= borderWidths.Left + borderWidths.Right;
					pos.cy								+= borderWidths.Top + borderWidths.Bottom;

					// Writes the change back into lParam, so the system uses the adjusted size.
					Marshal.StructureToPtr( pos, m.LParam, false );
		
					break;
				}
				case NativeWindowMethods.WM_NCCALCSIZE:
				{
					// Only a wParam of 1 carries NCCALCSIZE_PARAMS. The proposed rectangle shrinks
					// by the border widths to become the client area, so with OfficeXP left 0 and
					// right 100 become 1 and 99.
					if ( m.WParam.ToInt32( ) == 1 )
					{
						NativeWindowMethods.NCCALCSIZE_PARAMS ncp = (NativeWindowMethods.NCCALCSIZE_PARAMS)m.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );
					
						UIElementBorderWidths widths	= this.menu.GetBorderWidth(  );

						ncp.rectProposed.left			+= widths.Left;
						ncp.rectProposed.right			-= widths.Right;
						ncp.rectProposed.top			+= widths.Top;
						ncp.rectProposed.bottom			-= widths.Bottom;

						Marshal.StructureToPtr( ncp, m.LParam, false );
					}

					break;
				}
			}

			// Messages handled above that did not return reach default processing here, with any
			// lParam changes in place.
			base.WndProc( ref m );
		}

		// set up logging
		[Conditional("DEBUG")]
		private static void Log( MethodBase callingMethod, String message )
		{
			// Compiled in only in DEBUG builds; it writes the method's type name, method name and
			// message to the debug output.
			System.Diagnostics.Debug.WriteLine( callingMethod.DeclaringType.Name +  "." + 
						      callingMethod.Name + ": " + message ); 
		}
	}
}
