/*
 * Extends the WinForms ContextMenu so that, for styles other than Standard and System, showing the
 * menu installs a hook on the current thread. The hook hands each newly created window of the
 * matching class to ContextMenuPopupManager for subclassing. StyleResolved reports the chosen
 * Style only while the hook is installed and falls back to Standard otherwise, and that value
 * drives the border widths and owner-draw setup. OnPopup installs the hook first and then sets
 * OwnerDraw on the IGMenuItem entries. The hook removes itself when the menu loop exits, when a
 * second menu loop begins, when the thread exits and on Dispose. GetBorderWidth, EraseBackground
 * and NonClientPaint are virtual callbacks that the native wrapper uses to size and paint the
 * popup frame.
 */
namespace Infragistics.Win.IGControls
{
	using System;
	using System.Drawing;
	using System.Text;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;
	using Infragistics.Shared;

	[ToolboxItem(false)]
	public class IGContextMenu : ContextMenu
	{
		/// <summary>
		/// The 16x16 default, shared by ShouldSerializeImageSize and ResetImageSize.
		/// </summary>
		internal static readonly Size ImageSizeDefault = new Size( 16, 16 );

		#region Private Variables

		private const bool ShowShortcutsDefault = false;
		private MenuStyle menuStyle							= MenuStyle.OfficeXP;
		private bool      showShortcuts						= ShowShortcutsDefault;
		private Size	  imageSize							= ImageSizeDefault;
		private DefaultableBoolean highlightDisableItems	= DefaultableBoolean.Default;

		private ImageList		  imageList					= null;

		/// <summary>
		/// Held in a field so the delegate passed to SetWindowsHookEx stays reachable for as long
		/// as the native hook can still call it.
		/// </summary>
		private NativeWindowMethods.HookProc hookCallBack	= null;
		/// <summary>
		/// Non-zero only while a hook is installed; StyleResolved and RemoveHookUnsafe both test
		/// it.
		/// </summary>
		private IntPtr hookHandle							= IntPtr.Zero;

		/// <summary>
		/// Marks the first WM_ENTERMENULOOP after an install as this menu's own loop; any later
		/// enter removes the hook.
		/// </summary>
		private bool pendingMenuLoopInit					= false;

		#endregion Private Variables

		#region Constructors

		public IGContextMenu() : base()
		{
		}

		public IGContextMenu(MenuItem[] menuItems) : base(menuItems)
		{
		}

		#endregion // Constructors

		#region Properties

		#region Public Properties

		#region Style

		/// <summary>
		/// Returns or sets the Style of the Menu
		/// </summary>
		public MenuStyle Style
		{
			get
			{
				return this.menuStyle;
			}

			set
			{
				this.menuStyle = value;
			}
		}

		#endregion //Style

		#region StyleResolved

		/// <summary>
		/// Returns the resolved appearance.
		/// </summary>
		public MenuStyle StyleResolved
		{
			get
			{
				// Without a hook, the popup window is never subclassed, so the standard look is
				// reported. This happens when the install failed, when Style is Standard or
				// System, or after the loop ended.
				if (this.hookHandle == IntPtr.Zero)
				{
					return MenuStyle.Standard;
				}
				else
				{
					return this.Style;
				}
			}
		}

		#endregion //StyleResolved

		#region HighlightDisableItems

		/// <summary>
		/// Determines whether disable menus are highlighted.
		/// </summary>
		[
		DefaultValue(DefaultableBoolean.Default)
		]
		public DefaultableBoolean HighlightDisableItems
		{
			get
			{
				return this.highlightDisableItems;
			}
			set
			{
				this.highlightDisableItems = value;
			}
		}

		#endregion //HighlightDisableItems

		#region HighlightDisableItemsResolved

		/// <summary>
		/// Returns the resolved setting of HighlightDisableItems property.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public DefaultableBoolean HighlightDisableItemsResolved
		{
			get
			{
				// An explicit True or False always wins; only Default is resolved from Style.
				if (DefaultableBoolean.Default != this.highlightDisableItems)
				{
					return this.highlightDisableItems;
				}

				// Example: Default with OfficeXP yields False, while Default with Office2003 or
				// Standard falls to the default branch and yields True.
				switch (this.Style)
				{
					case MenuStyle.Office2000:
					case MenuStyle.OfficeXP:
						return DefaultableBoolean.False;
						
					default:
						return DefaultableBoolean.True;
				}
			}
		}

		#endregion //HighlightDisableItemsResolved

		#region ShowShortcuts

		/// <summary>
		/// Returns or sets whether or not shortcuts should be shown
		/// </summary>
		[
		DefaultValue( false )
		]
		public bool ShowShortcuts
		{
			get
			{
				return this.showShortcuts;
			}
			set
			{
				if ( this.showShortcuts == value )
					return;

				this.showShortcuts = value;
			}
		}

		#endregion //ShowShortcuts

		#region ImageSize

		/// <summary>
		/// Returns sets the size of the images for the menu
		/// </summary>
		public Size ImageSize
		{
			get
			{
				return this.imageSize;
			}
			set
			{
				if ( value == this.imageSize )
					return;

				// Zero is allowed; a negative width or height throws and keeps the previous size.
				if (value.Width < 0 || value.Height < 0)
					throw new ArgumentOutOfRangeException("Width and Height must be at least 0.");

				this.imageSize = value;
			}
		}


		/// <summary>
		/// [Serialization] Called to see if the ImageSize should be serialized for the IGContextMenu
		/// </summary>
		/// <returns>True - serialize the image size</returns>
		protected bool ShouldSerializeImageSize()
		{
			return this.imageSize != ImageSizeDefault;
		}


		/// <summary>
		/// Resets the ImageSize for the menu
		/// </summary>
		public void ResetImageSize()
		{
			// Goes through the setter, so the equality shortcut and range check still apply.
			this.ImageSize = ImageSizeDefault;
		}

		#endregion // ImageSize

		#region ImageList

		/// <summary>
		/// Returns or sets the imagelist
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				this.imageList = value;
			}
		}

		#endregion

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Protected/Internal Methods

		#region OnPopup

		/// <summary>
		/// raises the Popup event
		/// </summary>
		protected override void OnPopup(EventArgs e)
		{
			base.OnPopup(e);

			// Standard and System keep normal menu drawing, so no hook is installed for them.
			if ( this.Style != MenuStyle.Standard &&
			     this.Style != MenuStyle.System	)
				this.InstallHook( );

			// Runs after InstallHook, so StyleResolved already reflects whether the hook is in
			// place.
			this.InitializeOwnerDrawState( );
		}

		#endregion // OnPopup

		#region Dispose

		/// <summary>
		/// Disposes the class
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// RemoveHook swallows its own failures, so base.Dispose always runs afterwards.
			this.RemoveHook( );

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region GetBorderWidth

		/// <summary>
		/// Returns the menu border widths
		/// </summary>
		protected internal virtual UIElementBorderWidths GetBorderWidth( )
		{
			UIElementBorderWidths borderWidths			= new UIElementBorderWidths( );

			// Standard and Office2000 get a 3-pixel frame on every side; every other style gets 1
			// pixel at the sides and 2 at the top and bottom. NativeContextMenu uses these widths
			// for window sizing, the client area and the WM_PRINT offset.
			switch ( this.StyleResolved )
			{
				case MenuStyle.Standard:
				case MenuStyle.Office2000:
				{
					borderWidths.Left			= 3;
					borderWidths.Right			= 3;
					borderWidths.Top			= 3;
					borderWidths.Bottom			= 3;
					break;
				}
				case MenuStyle.OfficeXP:
				case MenuStyle.Office2003:
				default:
				{
					borderWidths.Left			= 1;
					borderWidths.Right			= 1;
					borderWidths.Top			= 2;
					borderWidths.Bottom			= 2;
					break;
				}
			}

			return borderWidths;
		}

		#endregion // GetBorderWidth

		#region EraseBackground

		/// <summary>
		/// Erases the menu background
		/// </summary>
		protected internal virtual bool EraseBackground( PaintEventArgs e )
		{
			return true;
		}

		#endregion // EraseBackground

		#region NonClientPaint
		protected internal virtual bool NonClientPaint( PaintEventArgs e, Rectangle displayRect )
		{
			// Each branch clears the whole area and then draws either a one-pixel solid border or
			// a raised 3D border. Styles not listed draw nothing, yet true is returned in every
			// case, which tells the caller the frame was handled.
			switch ( this.Style )
			{
				case MenuStyle.Office2003:
				{
					e.Graphics.Clear( Office2003Colors.MenuDroppedBackColor );
					Color menuBorderColor		= Office2003Colors.PopupMenuBorder;
					ControlPaint.DrawBorder( e.Graphics, displayRect, menuBorderColor, ButtonBorderStyle.Solid );
					break;
				}
				case MenuStyle.OfficeXP:
				{
					e.Graphics.Clear( XPItemColor.MenuDroppedBackColor );
					Color menuBorderColor		= XPItemColor.MenuDroppedBorder;
					ControlPaint.DrawBorder( e.Graphics, displayRect, menuBorderColor, ButtonBorderStyle.Solid );
					break;
				}
				case MenuStyle.Standard:
				case MenuStyle.Office2000:
				{
					e.Graphics.Clear( SystemColors.Control );
					ControlPaint.DrawBorder3D( e.Graphics, displayRect, Border3DStyle.Raised, Border3DSide.All );
					break;
				}
			}

			return true;
		}

		#endregion // NonClientPaint
		
		#endregion // Protected/Internal Methods

		#region Private Methods

		#region ResetOwnerDrawState

		/// <summary>
		/// Resets the owner draw state of all the menus
		/// </summary>
		private void ResetOwnerDrawState( bool value, Menu.MenuItemCollection items )
		{
			foreach ( MenuItem mi in items )
			{
				if ( mi is IGMenuItem )
				{
						// When the resolved style is Standard, separator items with the text "-"
						// keep system drawing; every other IGMenuItem takes the passed value.
						if ( StyleResolved == MenuStyle.Standard && mi.Text == "-" )
							mi.OwnerDraw = false;
						else
							mi.OwnerDraw = value;
				}

				// Recurses into every item's submenu, whatever the item's type, so the whole tree
				// is covered.
				this.ResetOwnerDrawState( value, mi.MenuItems );
			}
		}
		#endregion // ResetOwnerDrawState
		
		#region InitializeOwnerDrawState
		private void InitializeOwnerDrawState( )
		{
			// The first pass clears OwnerDraw across the tree; the second sets it to true for
			// every style except System.
			this.ResetOwnerDrawState( false, this.MenuItems );
			this.ResetOwnerDrawState( ( this.Style != MenuStyle.System ), this.MenuItems );
		}
		#endregion // InitializeOwnerDrawState
		
		#region InstallHook
		private bool InstallHook( )
		{
			// Set before the hook exists, so the WM_ENTERMENULOOP that follows this popup is not
			// taken for a later loop.
			this.pendingMenuLoopInit = true;

			try
			{	// Try and install the hook
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				// The assert grants unmanaged-code permission for this call. Any exception,
				// including a failed assert, makes the method return false and leaves the menu
				// unhooked.
				sp.Assert( );

				this.InstallHookUnsafe( );

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion // InstallHook
		
		#region RemoveHook
		private void RemoveHook( )
		{
			try
			{	// If we have a hook remove it
				SecurityPermission sp = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				sp.Assert( );

				this.RemoveHookUnsafe( );
			}
			catch
			{
			}
		}
		#endregion // RemoveHook
		
		#region InstallHookUnsafe
		private void InstallHookUnsafe( )
		{
			// Reinstalling first removes the current hook, so a menu never holds more than one.
			if ( this.hookHandle != IntPtr.Zero )
			{
				this.RemoveHookUnsafe( );
			}

			if ( this.hookCallBack == null )
			{
				this.hookCallBack = new NativeWindowMethods.HookProc( this.HookProc ); 
			}

			// Paired with the unsubscribe in RemoveHookUnsafe, so a thread that ends while the
			// menu is open still unhooks.
			Application.ThreadExit += new EventHandler( this.OnApplicationThreadExit ); 

			// Installs a hook for the current thread only, with no module handle, so it sees
			// messages sent to windows on this thread.
			this.hookHandle = NativeWindowMethods.SetWindowsHookEx( NativeWindowMethods.WH_CALLWNDPROC, 
																	this.hookCallBack, 
																	0, 
																	AppDomain.GetCurrentThreadId( ) );	
		}
		#endregion // InstallHookUnsafe
		
		#region RemoveHookUnsafe
		private void RemoveHookUnsafe( )
		{
			if ( this.hookHandle != IntPtr.Zero )
			{
				Application.ThreadExit -= new EventHandler( this.OnApplicationThreadExit ); 

				NativeWindowMethods.UnhookWindowsHookEx( this.hookHandle );
				this.hookHandle = IntPtr.Zero;
			}
		}
		#endregion // RemoveHookUnsafe
		
		#region HookProc
		private int HookProc( int ncode, IntPtr wParam, IntPtr lParam )
		{
			// lParam points to a CWPSTRUCT that describes the message about to be delivered.
			NativeWindowMethods.CWPSTRUCT  cwp = (NativeWindowMethods.CWPSTRUCT) Marshal.PtrToStructure( lParam, typeof( NativeWindowMethods.CWPSTRUCT ) ); 

			switch ( cwp.message )
			{
				case NativeWindowMethods.WM_CREATE:
				{
					StringBuilder buffer = new StringBuilder( 40 );
					NativeWindowMethods.GetClassName( cwp.hwnd, buffer, buffer.Capacity ); 
					
					// Only windows whose class name matches this fixed class are subclassed; all
					// other windows pass through untouched.
					if ( buffer.ToString( ).Trim( ) == "#32768" )
					{
						ContextMenuPopupManager.Subclass( this, cwp.hwnd );
					}

					break;
				}
				case NativeWindowMethods.WM_ENTERMENULOOP:
				{
					if ( this.pendingMenuLoopInit == true )
					{
						this.pendingMenuLoopInit = false;
					}
					else
					{
						this.RemoveHook( );
					} 
					break;
				}
				case NativeWindowMethods.WM_EXITMENULOOP:
					this.RemoveHook( );
					break;
			}

			// Always forwards to the next hook, even after RemoveHook has cleared hookHandle
			// during this same call.
			return NativeWindowMethods.CallNextHookEx( this.hookHandle, ncode, wParam, lParam );
		}
		#endregion // HookProc
		
		#region OnApplicationThreadExit
		private void OnApplicationThreadExit( object sender, EventArgs e )
		{
			this.RemoveHook( );
		}
		#endregion // OnApplicationThreadExit
		
		#endregion // Private Methods

		#endregion // Methods
	}
}
