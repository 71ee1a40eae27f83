/*
 * Keeps one shared registry that maps popup window handles to NativeContextMenu wrappers, so each
 * popup window is wrapped at most once. Subclass takes a lock on the type, creates the shared
 * manager on first use, and passes the handle to AddItem. AddItem skips handles that are not live
 * windows or are already in the table. AddItem also wires each new wrapper's DestroyWindow event
 * to OnDestroyWindow, which removes the entry under the same lock so the table drops handles whose
 * windows are gone.
 */
namespace Infragistics.Win.IGControls
{
	using System;
	using System.Collections;

	internal class ContextMenuPopupManager
	{
		/// <summary>
		/// Created once by GetManager and never reset, so a single instance serves every
		/// IGContextMenu.
		/// </summary>
		static ContextMenuPopupManager manager				= null;
		
		Hashtable menus										= null;
		
		EventHandler destroyWindowHandler					= null;
		

		private ContextMenuPopupManager( )
		{
		}

		private EventHandler DestroyWindowHandler 
		{
			get
			{
				if ( this.destroyWindowHandler == null )
				{
					this.destroyWindowHandler = new EventHandler( this.OnDestroyWindow );
				}

				return this.destroyWindowHandler;
			}
		}

		private void OnDestroyWindow( object sender, System.EventArgs e )
		{
			// Uses the same type lock as Subclass, so a removal cannot interleave with an add made
			// on another thread.
			lock ( typeof( ContextMenuPopupManager ) )
			{
				NativeContextMenu popup = sender as NativeContextMenu;
				
				if ( popup != null )
				{
					this.Menus.Remove( popup.Handle );
				}
			}
		}

		private Hashtable Menus
		{
			get 
			{
				if ( this.menus == null ) 
				{
					this.menus = new Hashtable( 5 );
                }
				
				return this.menus;
			}
		}

		private void AddItem( IGContextMenu contextMenu, IntPtr hwnd )
		{
			if ( ! NativeWindowMethods.IsWindow( hwnd ) )
			{
				return;
			}

			NativeContextMenu popup = ContextMenuPopupManager.manager.FindItem( hwnd );
						
			if ( popup != null )
			{
				return;
			}

			popup = new NativeContextMenu( contextMenu, hwnd );
			
			// The table is keyed by the raw handle, and the FindItem check above keeps
			// Hashtable.Add from throwing on a duplicate key.
			this.Menus.Add( hwnd, popup );
			
			popup.DestroyWindow += this.DestroyWindowHandler;
		}

		private NativeContextMenu FindItem( IntPtr hwnd )
		{
			if ( ! this.Menus.ContainsKey( hwnd ) )
			{
				return null;
			}

			return this.Menus[ hwnd ] as NativeContextMenu;
		}

		private static ContextMenuPopupManager GetManager( )
		{
			if ( ContextMenuPopupManager.manager == null )
			{
				ContextMenuPopupManager.manager = new ContextMenuPopupManager( );
			}

			return ContextMenuPopupManager.manager;
		}

		internal static void Subclass( IGContextMenu contextMenu, IntPtr hwnd )
		{
			lock ( typeof( ContextMenuPopupManager ) )
			{
				ContextMenuPopupManager manager = ContextMenuPopupManager.GetManager( );

				manager.AddItem( contextMenu, hwnd );
			}
		}
	}
}
