/*
 * A context menu for an UltraScrollBar with a "scroll here" item, jump-to-edge items, page items
 * and single-step items. On each popup it records the mouse position in the scroll bar's client
 * coordinates and sets the item texts from resource strings according to the bar's orientation.
 * Each item handler picks Left/Up or Right/Down from the orientation and calls the scroll bar's
 * ScrollBarInfo, then EndScroll; Scroll Here goes through the scroll bar instead, using the
 * position recorded at popup time.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.IGControls;

#endregion Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Context menu used for UltraScrollBar
	/// </summary>
	[ToolboxItem(false)]
	public class ScrollContextMenu : IGContextMenu
	{
		/// <summary>
		/// May be null; every handler checks it before use.
		/// </summary>
		private UltraScrollBar	scrollBar;

		/// <summary>
		/// Recorded when the menu pops up, not when an item is chosen, because by then the mouse is
		/// over the menu item.
		/// </summary>
		private Point position;
		private MenuItem scrollHereMenuItem;
		private MenuItem topLeftEdgeMenuItem;
		private MenuItem bottomRightEdgeMenuItem;
		private MenuItem pageUpLeftMenuItem;
		private MenuItem pageDownRightMenuItem;
		private MenuItem scrollUpLeftMenuItem;
		private MenuItem scrollDownRightMenuItem;
		private bool isDisposed;

		/// <summary>
		/// Creates the context menu of the scroll bar, with its items wired to the handlers below.
		/// </summary>
		/// <param name="scrollBar">The scroll bar the menu scrolls.</param>
		public ScrollContextMenu( UltraScrollBar scrollBar ) : base()
		{
			this.scrollBar = scrollBar;

			// Only this item gets its text here. The orientation-dependent texts are set in
			// OnPopup, so they follow orientation changes between popups.
			this.scrollHereMenuItem = new IGMenuItem( Infragistics.Shared.SR.GetString( "ScrollContextMenuScrollHere" ), new EventHandler( this.OnScrollHere ) );
			this.topLeftEdgeMenuItem = new IGMenuItem( string.Empty, new EventHandler( this.OnTopLeftEdge ) );
			this.bottomRightEdgeMenuItem = new IGMenuItem( string.Empty, new EventHandler( this.OnBottomRightEdge ) );
			this.pageUpLeftMenuItem = new IGMenuItem( string.Empty, new EventHandler( this.OnPageUpLeft ) );
			this.pageDownRightMenuItem = new IGMenuItem( string.Empty, new EventHandler( this.OnPageDownRight ) );
			this.scrollUpLeftMenuItem = new IGMenuItem( string.Empty, new EventHandler( this.OnScrollUpLeft ) );
			this.scrollDownRightMenuItem = new IGMenuItem( string.Empty, new EventHandler( this.OnScrollDownRight ) );

			// Items come in groups separated by "-" items: Scroll Here; the two edges; the two
			// page moves; the two small steps.
			this.MenuItems.AddRange( new MenuItem[] {
				this.scrollHereMenuItem, new IGMenuItem( "-" ),
				this.topLeftEdgeMenuItem, this.bottomRightEdgeMenuItem, new IGMenuItem( "-" ),
				this.pageUpLeftMenuItem, this.pageDownRightMenuItem, new IGMenuItem( "-" ),
				this.scrollUpLeftMenuItem, this.scrollDownRightMenuItem } );
		}

		/// <summary>
		/// Returns or sets the right to left setting
		/// </summary>
		public override RightToLeft RightToLeft 
		{
			// Reads the scroll bar's setting. A value assigned through the setter reaches the base
			// but is not what this getter returns.
			get { return this.scrollBar.RightToLeft; } 
			set { base.RightToLeft = value; }
		}
		#region OnPopup overridden

		/// <summary>
		/// Fires the 'Popup' event.
		/// </summary>
		/// <param name="e">Event data</param>
		protected override void OnPopup( EventArgs e )
		{
			if ( null != this.scrollBar )
			{
				// For a disposing or disposed bar, the position is cleared and Scroll Here is
				// disabled. The texts are still updated.
				if ( this.scrollBar.Disposing || this.scrollBar.IsDisposed )
				{
					this.position = Point.Empty;
					this.scrollHereMenuItem.Enabled = false;
				}
				else
				{
					this.position = this.scrollBar.PointToClient( Control.MousePosition );
					// Scroll Here is enabled only when the mouse is inside the bar's client area.
					// For example, a menu opened from the keyboard with the mouse elsewhere leaves
					// it disabled.
					this.scrollHereMenuItem.Enabled = this.scrollBar.ClientRectangle.Contains( this.position );
				}

				// Set menu item text
				//
				bool horiz = this.scrollBar.Orientation == Orientation.Horizontal;

				this.topLeftEdgeMenuItem.Text = Infragistics.Shared.SR.GetString(  horiz ? 
					"ScrollContextMenuLeftEdge" : "ScrollContextMenuTop" );

				this.bottomRightEdgeMenuItem.Text = Infragistics.Shared.SR.GetString( horiz ? 
					"ScrollContextMenuRightEdge" : "ScrollContextMenuBottom" );

				this.pageUpLeftMenuItem.Text = Infragistics.Shared.SR.GetString( horiz ? 
					"ScrollContextMenuPageLeft" : "ScrollContextMenuPageUp" );

				this.pageDownRightMenuItem.Text = Infragistics.Shared.SR.GetString( horiz ? 
					"ScrollContextMenuPageRight" : "ScrollContextMenuPageDown" );

				this.scrollUpLeftMenuItem.Text = Infragistics.Shared.SR.GetString( horiz ? 
					"ScrollContextMenuScrollLeft" : "ScrollContextMenuScrollUp" );

				this.scrollDownRightMenuItem.Text = Infragistics.Shared.SR.GetString( horiz ? 
					"ScrollContextMenuScrollRight" : "ScrollContextMenuScrollDown" );
			}

			base.OnPopup( e );
		}

		#endregion OnPopup overridden

		#region Dispose overridden

		/// <summary>
		/// Overridden. Disposes the object including any child objects or components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Recorded before the base disposes, so IsDisposed is already true while base disposal
			// runs.
			isDisposed = true;
			

			base.Dispose( disposing );
		}

		#endregion Dispose overridden

		#region IsDisposed

		/// <summary>
		/// Returns true if the context menu has been disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return this.isDisposed; }
		}

		#endregion // IsDisposed

		#region UltraScrollBar

		/// <summary>
		/// Returns the scrollbar the context menu belongs to.
		/// </summary>
		public UltraScrollBar UltraScrollBar
		{
			get { return this.scrollBar; }
		}

		#endregion // UltraScrollBar

		#region OnScrollHere

		private void OnScrollHere( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			// Uses the client position captured in OnPopup. After a disposed bar's popup this is
			// Point.Empty, but the item is then disabled.
			this.scrollBar.ScrollHere( this.position );
		}

		#endregion OnScrollHere
	
		#region OnTopLeftEdge

		private void OnTopLeftEdge( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			// Horizontal bars map to Left and vertical bars to Up. The same mapping is used by
			// every "up/left" handler below.
			ScrollButton dir = Orientation.Horizontal == this.scrollBar.Orientation ? 
				ScrollButton.Left : ScrollButton.Up;

			ScrollBarInfo scrollBarInfo = this.scrollBar.ScrollBarInfo;
			// The same call a min/max button click makes in ScrollBarUIElement, followed by
			// EndScroll.
			scrollBarInfo.MinMaxButtonPressed( dir );
			scrollBarInfo.EndScroll( );
		}

		#endregion OnTopLeftEdge
	
		#region OnBottomRightEdge

		private void OnBottomRightEdge( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			ScrollButton dir = Orientation.Horizontal == this.scrollBar.Orientation ? 
				ScrollButton.Right : ScrollButton.Down;

			ScrollBarInfo scrollBarInfo = this.scrollBar.ScrollBarInfo;
			scrollBarInfo.MinMaxButtonPressed( dir );
			scrollBarInfo.EndScroll( );
		}

		#endregion OnBottomRightEdge
	
		#region OnPageUpLeft

		private void OnPageUpLeft( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			ScrollButton dir = Orientation.Horizontal == this.scrollBar.Orientation ? 
				ScrollButton.Left : ScrollButton.Up;

			ScrollBarInfo scrollBarInfo = this.scrollBar.ScrollBarInfo;
			// A page move uses LargeIncrement in the chosen direction.
			scrollBarInfo.LargeIncrement( dir );
			scrollBarInfo.EndScroll( );
		}

		#endregion OnPageUpLeft
	
		#region OnPageDownRight

		private void OnPageDownRight( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			ScrollButton dir = Orientation.Horizontal == this.scrollBar.Orientation ? 
				ScrollButton.Right : ScrollButton.Down;

			ScrollBarInfo scrollBarInfo = this.scrollBar.ScrollBarInfo;
			scrollBarInfo.LargeIncrement( dir );
			scrollBarInfo.EndScroll( );
		}

		#endregion OnPageDownRight
	
		#region OnScrollUpLeft

		private void OnScrollUpLeft( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			ScrollButton dir = Orientation.Horizontal == this.scrollBar.Orientation ? 
				ScrollButton.Left : ScrollButton.Up;

			ScrollBarInfo scrollBarInfo = this.scrollBar.ScrollBarInfo;
			// A single step uses SmallIncrement. Unlike an arrow click in ScrollBarUIElement, the
			// menu then calls EndScroll.
			scrollBarInfo.SmallIncrement( dir );
			scrollBarInfo.EndScroll( );
		}

		#endregion OnScrollUpLeft
	
		#region OnScrollDownRight

		private void OnScrollDownRight( object sender, EventArgs e )
		{
			if ( null == this.scrollBar )
				return;

			ScrollButton dir = Orientation.Horizontal == this.scrollBar.Orientation ? 
				ScrollButton.Right : ScrollButton.Down;

			ScrollBarInfo scrollBarInfo = this.scrollBar.ScrollBarInfo;
			scrollBarInfo.SmallIncrement( dir );
			scrollBarInfo.EndScroll( );
		}

		#endregion OnScrollDownRight
	}
}
