using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using Infragistics.Win;

namespace Infragistics.Win
{
	/// <summary>
	/// IGPanel extends <see cref="System.Windows.Forms.Panel"/> that supports autoscrolling with DockPadding. 
	/// </summary>
	[ToolboxItem(false)]
	public class IGPanel : Panel
	{
		/// <summary>
		/// PanelSubClasser handles the redrawing of the panel while it scrolls.
		/// </summary>
		private object subClasser = null;

		/// <summary>
		/// Once set, this stays true and VerifyAutoScroll never tries to subclass this panel again.
		/// </summary>
		private bool securityExceptionEncountered = false;

		/// <summary>
		/// Prevents the paint background from getting called again while its already drawing the background.
		/// </summary>
		private bool paintingBackground = false;

	
		
		/// <summary>
		/// Creates an instance of the IGPanel class.
		/// </summary>
		public IGPanel ( ) : base( )
		{
			// All painting goes through WM_PAINT into a back buffer, and the panel repaints fully
			// on resize.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Gets/sets whether to enable autoscroll on the panel. Autoscroll will have a scroll thumb for its display when set to true.
		/// </summary>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		public override bool AutoScroll
		{
			get		{ return base.AutoScroll; }
			set		
			{
				base.AutoScroll = value;
				// Called after the base setter so that CanScroll reads the new value.
				this.VerifyAutoScroll();
			}
		}
		
		/// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">If disposing equals true, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources will be disposed.	
        /// If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects. Only unmanaged resources will be disposed. </param>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal; during finalization the subclasser is not touched. A
			// SecurityException leaves disposal going on without deactivation.
			if ( disposing && this.subClasser != null )
			{
                try
                {
                    SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

                    sp.Assert();
                    this.DeactivateSubClasser();
                    this.subClasser = null;
                    CodeAccessPermission.RevertAssert();
                }
                catch (SecurityException)
                {
                }
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Called when the control is first created.
		/// </summary>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		protected override void OnCreateControl()
		{

			base.OnCreateControl();

			this.VerifyAutoScroll();
		}

		/// <summary>
		/// Fires when VisibleChanges on the control.
		/// </summary>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		protected override void OnVisibleChanged( System.EventArgs e )
		{
			base.OnVisibleChanged( e );
			this.VerifyAutoScroll();
		}

		/// <summary>
		/// Determines if SubClasswing is necessary based on its properties.
		/// </summary>
		protected virtual bool CanScroll
		{
			get
			{
                bool r = true;
				// Subclassing is wanted only for a visible, live, non-design-time panel with a
				// handle and AutoScroll on.
				return 	!this.DesignMode && 
						!this.IsDisposed && 
						!this.Disposing &&
						this.Visible && 
						this.IsHandleCreated &&
						this.AutoScroll == r;
			}
		}

		/// <summary>
		/// Determines if this control can be subclassed based on the security permissions granted.
		/// </summary>
		protected bool CanSubclass
		{
			get
			{
				return !this.securityExceptionEncountered;
			}
		}

		/// <summary>
		/// Determines whether this control is reflecting its scrollable setting off the Panel's scrollable setting.  
		/// </summary>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		protected void VerifyAutoScroll( )
		{
			// Off Windows no WM_VSCROLL/WM_HSCROLL reach the panel (Mono scrolls it with scroll bar
			// controls of its own), and a NativeWindow assigned to its handle would get each of its
			// messages a second time and outlive it: there is nothing to subclass for.
			if ( this.securityExceptionEncountered == true || !NativeWindowMethods.IsWindows )
				return;

			bool canScroll = this.CanScroll;

			// Nothing to do when scrolling is not wanted and no subclasser exists. An existing
			// subclasser is always revisited so that it can be switched off.
			if ( ! ( canScroll || this.subClasser != null ) )
				return;

			try
			{
				PermissionSet ps = new PermissionSet( null );
                
				ps.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
				ps.AddPermission( new UIPermission( UIPermissionWindow.SafeTopLevelWindows ) );

				// Both permissions are asserted so that callers without them can still have the
				// subclasser activated or deactivated.
				ps.Assert();    

				if ( ! canScroll )
					this.DeactivateSubClasser();
				else
					this.ActivateSubClasser();

                CodeAccessPermission.RevertAssert();
                CodeAccessPermission.RevertAssert();
			}
			catch ( System.Security.SecurityException )
			{
				// A denied permission disables subclassing for the rest of this panel's life;
				// scrolling then falls back to plain Panel behaviour.
				this.securityExceptionEncountered = true;
			}
		}

		/// <summary>
		/// Activates the Control's extended WndProc subclasser
		/// </summary>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		private void ActivateSubClasser( )
		{
			// The subclasser is created once and reused. Deactivating only flips Active; the
			// handle stays assigned.
			if ( this.subClasser == null )
				this.subClasser = new PanelSubClasser( this );

			PanelSubClasser psc = this.subClasser as PanelSubClasser;

			psc.Active = true;
		}

		/// <summary>
		/// De-activates the Control's extended WndProc subclasser
		/// </summary>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		private void DeactivateSubClasser( )
		{
			PanelSubClasser psc = this.subClasser as PanelSubClasser;

			if ( psc != null )
				psc.Active = false;
		}

		/// <summary>
		/// Paints the background of the panel. If BackColor is semi-transparent, it will paint the back color after the parent draws the background. If the parent's background cannot be drawn, the area will be filled with the system control color.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Re-entry guard: PaintTransparentBackground asks the parent to paint, which can lead
			// back into this method.
			if (this.paintingBackground)
				return;

			// The transparent path applies only when transparent back colours are enabled and
			// alpha is below 255. Opaque colours go to the base.
			if (this.GetStyle(ControlStyles.SupportsTransparentBackColor))
			{
				// First draw the parent stuff
                if (this.BackColor.A < 255)
                {
                    this.paintingBackground = true;

                    UIPermission uiPermission = new UIPermission(UIPermissionWindow.AllWindows);

                    try
                    {
                        uiPermission.Assert();

                        this.PaintTransparentBackground(e.Graphics, e.ClipRectangle);

                        Color backColor = this.BackColor;

                        // With alpha 0 only the parent's drawing shows.
                        if (backColor.A > 0)
                        {
                            // The nearest displayable colour loses the alpha, so it is reapplied.
                            // For example, BackColor with alpha 128 is blended half over the
                            // parent.
                            Color paintColor = DrawUtility.GetNearestColor( e.Graphics, Utilities.GetNonSystemColor(backColor));

                            if (backColor.A < 255)
                                paintColor = Color.FromArgb(backColor.A, paintColor);

                            Brush brush = Utilities.CreateSolidBrush(paintColor);

                            try
                            {
                                e.Graphics.FillRectangle(brush, e.ClipRectangle);
                            }
                            finally
                            {
                                if (brush != null)
                                    brush.Dispose();
                            }
                        }
                    }
                    catch (SecurityException)
                    {
                        // Without window permission the parent cannot be drawn beneath, so the
                        // area gets the control colour instead.
                        e.Graphics.FillRectangle(SystemBrushes.Control, e.ClipRectangle);
                    }

                    this.paintingBackground = false;

                    return;
                }
            }

			// Draw what the base wants to paint
			base.OnPaintBackground(e);

		}


		/// <summary>
		/// Handle painting the transparency effect by letting the parent paint beneath this control.
		/// </summary>
		/// <param name="g">Graphics object to paint to.</param>
		/// <param name="clipRectangle">Clip rectangle to paint to.</param>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission. 
        /// </exception>
		protected void PaintTransparentBackground(System.Drawing.Graphics g, Rectangle clipRectangle )
		{
			Matrix transform = g.Transform;
            // The clip is moved into parent coordinates. For example, a panel at (10,20) with clip
            // (0,0,50,50) asks the parent for (10,20,50,50).
            Rectangle bounds = clipRectangle;
            bounds.X += base.Left;
            bounds.Y += base.Top;
			PaintEventArgs e = new PaintEventArgs( g, bounds );

			// Appended after the current transform, so that parent coordinates land at the panel's
			// origin.
			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );

			this.InvokePaintBackground( this.Parent, e );

			// Restored between background and paint so the offset is not applied twice.
			g.Transform = transform;

			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );

			this.InvokePaint( this.Parent, e );

			// The Transform getter returns a copy, so it is disposed once put back.
			g.Transform = transform;
			transform.Dispose();
		}

		/// <summary>
		/// PanelSubClasser customizes the WndPorc handler on the panel control for customized autoscroll functionality.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
        [SuppressUnmanagedCodeSecurity]
		private class PanelSubClasser :
			System.Windows.Forms.NativeWindow
		{
			private const uint RDW_INVALIDATE		= 0x0001;
			private const uint RDW_INTERNALPAINT	= 0x0002;
			private const uint RDW_ERASE			= 0x0004;
			private const uint RDW_ALLCHILDREN		= 0x0080;
			private const uint RDW_UPDATENOW		= 0x0100;
			private const uint RDW_FRAME			= 0x0400;

			private IGPanel panel;
			private bool active;
			
			/// <summary>
			/// This class is intended to subclass a control on its created delegate.  
			/// </summary>
			internal PanelSubClasser( IGPanel panel )
			{
				this.panel = panel;
				// Starts receiving the panel's messages at once, already active.
				this.AssignHandle( panel.Handle );

				this.active = true;
			}

			/// <summary>
			/// Determines if the panel is going to be Suclassed or not.
			/// </summary>
			internal bool Active
			{
				get	
				{
					return this.active;
				}

				set
				{
					this.active = value;
				}
			}
		
			/// <summary>
			/// Suspends redrawing while the panel scrolls and then redraws the panel and its children in one pass.
			/// </summary>
			protected override void WndProc( ref System.Windows.Forms.Message m )
			{
				// While inactive every message passes straight through.
				if ( this.active == false )
				{
					base.WndProc( ref m );
					return;
				}

				switch ( m.Msg )
				{
					case NativeWindowMethods.WM_VSCROLL:
					case NativeWindowMethods.WM_HSCROLL:
						// Redrawing is suspended while the base handles the scroll. Then the
						// panel, its frame and all its children are invalidated, erased and
						// painted at once, in one pass.
						NativeWindowMethods.SendMessageApi( m.HWnd, NativeWindowMethods.WM_SETREDRAW, NativeWindowMethods.FALSE, IntPtr.Zero );
						base.WndProc( ref m );
						NativeWindowMethods.SendMessageApi( m.HWnd, NativeWindowMethods.WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero );
						NativeWindowMethods.RedrawWindowApi( m.HWnd, IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE | RDW_INTERNALPAINT | RDW_ERASE | RDW_ALLCHILDREN | RDW_UPDATENOW | RDW_FRAME );
						break;
					default:
						base.WndProc( ref m );
						break;
				} 
			}
		}
	}
}
