#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Shared;
using System.Runtime.InteropServices;
using System.Security.Permissions;

#endregion Using directives

namespace Infragistics.Win
{
	#region UltraParentControlDesigner

	/// <summary>
	/// Defines a designer that provides design-time support for us / 3rd party controls that derive from our version of the ParentControlDesigner classes (i.e. UltraParentControlDesigner).
	/// </summary>
	[ ComVisible( false )]
	public
	class UltraParentControlDesigner : System.Windows.Forms.Design.ParentControlDesigner

	{
		#region Private Data

		/// <summary>
		/// Set once the custom verbs have been appended, so later reads of Verbs do not add them a
		/// second time.
		/// </summary>
		private bool								customVerbsAdded			= false;
		private System.Windows.Forms.MouseEventHandler	mouseUpEventHandler;
		private System.Windows.Forms.MouseEventHandler	mouseDownEventHandler;
		private System.EventHandler						 dblClickEventHandler;
		/// <summary>
		/// True only after GetHitTest has claimed a point during the current drag; it gates
		/// forwarding in OnMouseDragMove.
		/// </summary>
		private bool									inDrag						= false;

		#endregion Private Data

		#region Event Handlers

		private void Control_MouseUp( object sender, MouseEventArgs e )
		{
			// A bitwise test, so a release that includes the right button along with others still
			// opens the menu. Subclasses can suppress the menu through AllowContextMenu.
			if ( (e.Button & MouseButtons.Right) == MouseButtons.Right && this.AllowContextMenu )
			{
				// make sure the control is not disposed (for example when ESC is hit inside SmartTag Grip, the designer loads new Web form,
				// thus destroying existing form with our control and leaving this checkbox dismissed, however the control is still alive at this point,
				// thus our handler will be called
				if ( this.Control.IsDisposed )
					return;

				Point p = new Point( e.X, e.Y );

				// OnContextMenu expects screen coordinates, so the client point from the event is
				// converted first.
				p = this.Control.PointToScreen( p );

				this.OnContextMenu( p.X, p.Y );
			}

			return;
		}

		// Select our control when the mouse is pressed on it.
		private void Control_MouseDown( object sender, MouseEventArgs e )
		{
			this.EnsureControlIsSelected();
		}

		private void Control_DoubleClick(object sender, System.EventArgs e)
		{
			this.OnControlDoubleClick(sender, e);
		}

		#endregion Event Handlers

		#region OnControlDoubleClick

		/// <summary>
		/// Called in response to the control being double clicked.
		/// </summary>
		protected virtual void OnControlDoubleClick(object sender, System.EventArgs e)
		{
			// Check the area of the control that was double-clicked. If buttons
			// related UIElement was at that location or one of its parents,
			// just return as we don't want the default action to be carried out
			// in such cases.
			//
			IUltraControlElement ctrl = this.Control as IUltraControlElement;
			if (ctrl != null)
			{
				UIElement mainElement = ctrl.MainUIElement;
				if (mainElement != null)
				{
					// MousePosition is read when the handler runs and is in screen coordinates
					// until converted.
					Point p = System.Windows.Forms.Control.MousePosition;
					p = this.Control.PointToClient(p );
					
					// UIElement.ElementFromPoint accounts for device coordinates.
					//
					mainElement = mainElement.ElementFromPoint(p);
					// If the hit element is disabled, or nothing was hit, the default action runs.
					if (mainElement != null && mainElement.Enabled)
					{
						// Walks from the hit element up to the root. Any button or scroll bar
						// element on that chain suppresses the default action.
						while (mainElement != null)
						{
							if ( mainElement is Infragistics.Win.ButtonUIElementBase 
								|| mainElement is ScrollBarUIElement )
										return;
									
							mainElement = mainElement.Parent;
						}
					}
				}
			}

			this.DoDefaultAction( );
		}

		#endregion OnControlDoubleClick

		#region START UIELEMENT STUFF...
		#region CODE TO ADD TO New Control Registration

		/// <summary>
		/// Initializes the designer with the specified component.
		/// </summary>
		/// <param name="component">The IComponent to associate with the designer.</param>
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			// Only UltraControlBase components get these handlers. Other components go straight to
			// base.Initialize.
			if ( component as UltraControlBase != null )
			{
				UltraControlBase targetControl = (UltraControlBase) component;
                
				// The delegates are kept in fields so Dispose can detach exactly the instances
				// attached here.
				if ( null == this.mouseUpEventHandler)
					this.mouseUpEventHandler = new MouseEventHandler( this.Control_MouseUp );
				
				targetControl.MouseUp += this.mouseUpEventHandler;
				if ( null == this.mouseDownEventHandler ) 
					this.mouseDownEventHandler = new MouseEventHandler( this.Control_MouseDown );	
				targetControl.MouseDown += this.mouseDownEventHandler;

				if ( null == this.dblClickEventHandler )
					this.dblClickEventHandler = new System.EventHandler( this.Control_DoubleClick );	
				targetControl.DoubleClick += this.dblClickEventHandler;
			}

			base.Initialize( component );
		}

		/// <summary>
		/// Disposes this designer.
		/// </summary>
		/// <param name="disposing">A value indicating whether the object is disposing.</param>
		protected override void Dispose( bool disposing )
		{
			// Detaches before base.Dispose, so the control no longer calls back into a disposed
			// designer.
			if ( this.Control as UltraControlBase != null )
			{
				UltraControlBase targetControl = (UltraControlBase)this.Control;

				if ( null != this.mouseUpEventHandler )
					targetControl.MouseUp -= this.mouseUpEventHandler;

				if ( null != this.mouseDownEventHandler )
					targetControl.MouseDown -= this.mouseDownEventHandler;

				if ( null != this.dblClickEventHandler )
					targetControl.DoubleClick -= this.dblClickEventHandler;
			}

			base.Dispose( disposing );
		}
		#endregion CODE TO ADD TO New Control Registration
		#endregion END UIELEMENT STUFF...

		#region START NEW Select the control ...
		/// <summary>
		/// Selects the control that we are designing.
		/// </summary>
		private void EnsureControlIsSelected()
		{
			ISelectionService selSvc = (ISelectionService)this.GetService( typeof( ISelectionService ) );
			if ( null == selSvc )
				return;

			object[ ] selected = new object[ ] { this.Control };

			// Click selection makes the designed control the current selection. Without a
			// selection service, nothing changes.
			selSvc.SetSelectedComponents( selected, SelectionTypes.Click );
		}
		#endregion END NEW Select the control...

		#region Check mouse position ...

		/// <summary>
		/// Checks whether a given point is inside the client rectangle of the control that this designer class represents
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		protected override bool GetHitTest(Point point) 
		{
			UltraControlBase ctrl = this.Control as	UltraControlBase;
				
			// A missing or disposed control falls back to the base hit test. The incoming point is
			// in screen coordinates.
			if (ctrl == null || ctrl.IsDisposed)
			{		
				return base.GetHitTest(point);
			}

			Point pt = this.Control.PointToClient(point);
			if (ctrl.IsPointDesignTimeActive(pt))
			{
				// Marks that the control claimed this point, so OnMouseDragMove forwards moves to
				// it.
				this.inDrag = true;

				return true;
			}
		
			return base.GetHitTest(point);
		}

		#endregion Check mouse position...

		#region Drag-drop override

		/// <summary>
		/// Called when the drag is about to begin. This allows the designer to cancel the drop request.
		/// </summary>
		/// <param name="x">Mouse's X coordinate (in client coordinates of the control that we are designing)</param>
		/// <param name="y">Mouse's Y coordinate (in client coordinates of the control that we are designing)</param>
		protected override void OnMouseDragBegin(int x, int y)
		{
			
			// Cleared at the start and end of every drag. Moves are forwarded only after
			// GetHitTest claims a point again within the current drag.
			this.inDrag = false;
			
			base.OnMouseDragBegin(x, y);
		}

		/// <summary>
		/// Called when the drag ends.
		/// </summary>
		/// <param name="cancel">True if the drag was cancelled.</param>
		protected override void OnMouseDragEnd(bool cancel)
		{
			
			this.inDrag = false;

			base.OnMouseDragEnd(cancel);
		}

		/// <summary>
		/// Called when the mouse moves during drag operation.
		/// </summary>
		/// <param name="x">Mouse's X coordinate (in client coordinates of the control that we are designing)</param>
		/// <param name="y">Mouse's Y coordinate (in client coordinates of the control that we are designing)</param>
		protected override void OnMouseDragMove(int x, int y)
		{
			if (inDrag)
			{
				UltraControlBase ctrl = this.Control as UltraControlBase;
				
				if (ctrl != null && !ctrl.IsDisposed)
				{		
					// x and y go through PointToClient, so they are treated as screen coordinates.
					// The forwarded event reports one click and zero wheel delta.
					Point pt = this.Control.PointToClient(new Point(x, y));

					MouseEventArgs mouse = new MouseEventArgs(Control.MouseButtons, 1, pt.X, pt.Y, 0);

					ctrl.ForwardMouseMove(mouse);
				}
				
			}
			
			// The base drag handling runs whether or not the move was forwarded.
			base.OnMouseDragMove(x, y);
		}

		#endregion Drag-drop override

		#region START NEW Custom Context Menu ...

		#region Design Time Feature Verbs
		/// <summary>
		/// Build the set of designer actions that will be exposed by this designer.
		/// </summary>
		public override System.ComponentModel.Design.DesignerVerbCollection Verbs 
		{
			get 
			{
				System.ComponentModel.Design.DesignerVerbCollection localVerbs = base.Verbs;
				
				if (false == customVerbsAdded)
				{
					if (null != localVerbs)
					{
						// The About verb depends on TargetControl, not Control, so an override of
						// TargetControl decides whether the verb appears.
						if (this.TargetControl is Infragistics.Shared.IUltraLicensedComponent)
						{
							localVerbs.Add( new System.ComponentModel.Design.DesignerVerb( Infragistics.Shared.SR.GetString("UltraControlDesignerVerbAbout"), new EventHandler (this.ShowAboutBox) ) );						
						}

						string verbName = Infragistics.Shared.SR.GetString("UltraControlDesignerVerbCustomPropertyPage");
						localVerbs.Add( new System.ComponentModel.Design.DesignerVerb( verbName, new EventHandler( this.ShowCustomPropertiesDialog ) ) );
						customVerbsAdded = true;
					}
				}

				return localVerbs;
			}
		}

		/// <summary>
		/// This property determines whether the designer hooks up the mouseup
		/// event to show a context menu. Derived classes can override this
		/// property in order to show thier own context menu instead.
		/// </summary>
		public virtual bool AllowContextMenu
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the control that we are providing design-time support for.
		/// </summary>
		public virtual Control TargetControl
		{
			// Subclasses can override this to point the About box, the property page and the About
			// verb check at a control other than the one being designed.
			get
			{
				return this.Control;
			}
		}

		#endregion Design Time Feature Verbs

		#region Event Handlers

		private void ShowAboutBox(object sender, EventArgs e) 
		{
			Infragistics.Shared.IUltraLicensedComponent component = this.TargetControl as Infragistics.Shared.IUltraLicensedComponent;

			if (null != component)
			{
				Infragistics.Shared.AboutDialog dialog = new Infragistics.Shared.AboutDialog(component);
				dialog.ShowDialog();
				dialog.Dispose();
			}
		}

		private void ShowCustomPropertiesDialog(object sender, EventArgs e)
		{
			// The guard checks Control, but the dialog is built for TargetControl.
			if(this.Control == null)
			{
				return;
			}
			
			System.Windows.Forms.Design.IUIService uiSvc;
			UltraPropertyPageDialog dlg = new UltraPropertyPageDialog(this.TargetControl);
			uiSvc = GetService( typeof( IUIService ) ) as IUIService;
			// The dialog is shown through IUIService when the host provides it. Otherwise it is
			// shown as a plain modal dialog.
			if ( uiSvc != null )
			{
				uiSvc.ShowDialog(dlg);
			}
			else
			{
				dlg.ShowDialog();
			}
		}
		#endregion Event Handlers

		#endregion END NEW Custom Context Menu...
	}

	#endregion UltraParentControlDesigner
}
