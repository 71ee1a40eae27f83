namespace Infragistics.Win.UltraWinScrollBar
{
	using System;
	using Infragistics.Win;
	using System.Windows.Forms;
	using System.Security;
	using System.Security.Permissions;
	using Infragistics.Win.UltraWinScrollBar;
	using Infragistics.Win.Layout;
	using Infragistics.Win.Design;
	using Infragistics.Shared;

	/// <summary>
	/// A ControlUIElementBase derived class to represent the embedding of the
	/// UltraScrollBar control within an UIElement tree. Simply contains the root
	/// UIElement instance within the UltraScrollBar.
	/// </summary>
	public class UltraScrollBarControlUIElement : ControlUIElementBase
	{
		private ScrollBarUIElement scrollBarUIElement = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">Owning scrollbar control.</param>
		public UltraScrollBarControlUIElement( UltraScrollBar owner ) 
			: base( owner, owner )
		{
		}

		#region PositionChildElements

		/// <summary>
		/// Called when the positions of the child elements need to be adjusted.
		/// </summary>
		protected override void PositionChildElements()
		{
            // The control element always holds exactly one child, the scrollbar element, sized to
            // its whole rect.
            this.ChildElements.Clear();

			// The scrollbar element is reused across layouts and recreated only if missing or
			// disposed.
			if ( null == this.scrollBarUIElement || this.scrollBarUIElement.Disposed )
				this.scrollBarUIElement = new ScrollBarUIElement( this, this.UltraScrollBar.ScrollBarInfo );
			
			this.scrollBarUIElement.Rect = this.Rect;
			this.ChildElements.Add( this.scrollBarUIElement );
		}

		#endregion // PositionChildElements
		
		#region KeyActionMappings
		
		/// <summary>
		/// Returns the collection of KeyActionMappings in effect (overrides 
		/// base class member).
		/// </summary>
		/// <returns>The collection of KeyActionMappings.</returns>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.UltraScrollBar.KeyActionMappings; }
		}

		#endregion // KeyActionMappings

		#region CurrentState
		
		/// <summary>
		/// Returns the current state (overrides base class member).
		/// </summary>
		protected override long CurrentState
		{
			// The control's state is cast to int, then widened to the long the base expects.
			get { return (int)this.UltraScrollBar.CurrentState; }
		}

		#endregion // CurrentState
		
		#region PerformKeyAction
		
		/// <summary>
		/// Called to perform an action when a mapped KeyAction is invoked. 
		/// </summary>
		/// <param name="actionCode">An enum value that was provided as a 
		/// ActionCode when the key mapping was initially set up via a call 
		/// to AddActionMapping.</param>
		/// <param name="shift">Indicates if the shift key is down.</param>
		/// <param name="control">Indicates if the control key is down.</param>
		/// <returns>Returns a boolean indicating whether the action was 
		/// performed or not.</returns>
		protected override bool PerformKeyAction(Enum actionCode, bool shift, bool control)
		{
			// actionCode must be a ScrollBarAction; any other enum type makes this cast throw.
			return this.UltraScrollBar.InternalPerformKeyAction( 
				(Infragistics.Win.UltraWinScrollBar.ScrollBarAction)actionCode, 
				shift, control, false );
		}

		#endregion // PerformKeyAction		

		#region OnPreMouseDown

		/// <summary>
		/// Called before a mouse down message is processed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This will determine if the mouse down event
		/// should be processed or canceled</para>
		/// </remarks>
		/// <param name="msgInfo">Object that contains information about the mouse message being processed.</param>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			// Set focus to the control if necessary and we can. Any exception
			// thrown while setting the focus is ignored.
			//
			if ( ! this.Control.Focused && this.Control.CanSelect )
			{
				// Exceptions from the permission assert or from Focus are swallowed, so a mouse
				// down is never blocked by a focus failure.
				try
				{
					// The UIPermission is asserted only for control types that HasSamePublicKey
					// accepts. Other types call Focus without it.
					if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( this.Control.GetType( ) ) )
					{
						UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
						perm.Assert( );
					}
					
					this.Control.Focus( );
				}
				catch {}
			}

			// The base runs whether or not focus was obtained.
			return base.OnPreMouseDown( ref msgInfo );
		}

		#endregion // OnPreMouseDown

		#region UltraScrollBar
		
		// restrict to derived class type
		/// <summary>
		/// The owning UltraScrollBar.
		/// </summary>
		public UltraScrollBar UltraScrollBar
		{
			// The constructor passes the UltraScrollBar owner as the control, so this cast holds.
			get { return (UltraScrollBar)this.Control; }
		}
		
		#endregion // UltraScrollBar
	}
}
