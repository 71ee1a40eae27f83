#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using PropChangeInfo = Infragistics.Shared.PropChangeInfo;

#endregion // Using directives

namespace Infragistics.Win
{
	#region UltraControlBase Class

	/// <summary>
	/// Control base class.
	/// </summary> 
	public abstract class UltraControlBase : System.Windows.Forms.Control
		, IUltraControl
		, IUltraControlElement
	{
		#region Events

		/// <summary>
		/// Keys for the Events dictionary. Each event needs its own key object so handlers of
		/// different events stay apart.
		/// </summary>
		private static readonly object EVENT_MOUSEENTERELEMENT              = new object();
		private static readonly object EVENT_MOUSELEAVEELEMENT              = new object();
		private static readonly object EVENT_PROPERTYCHANGED                = new object();

		/// <summary>
		/// Fires when the mouse enters an element.
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_E_MouseEnterElement")]
		[LocalizedCategory("LC_Mouse")]
		public event UIElementEventHandler MouseEnterElement
		{
			// this.Events resolves to the EventHandlerDictionary property declared below, not to
			// Component.Events.
			add { this.Events.AddHandler( EVENT_MOUSEENTERELEMENT, value ); }
			remove { this.Events.RemoveHandler( EVENT_MOUSEENTERELEMENT, value ); }
		}
				
		/// <summary>
		/// Fires when the mouse leaves an element.
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_E_MouseLeaveElement")]
		[LocalizedCategory("LC_Mouse")]
		public event UIElementEventHandler MouseLeaveElement
		{
			add { this.Events.AddHandler( EVENT_MOUSELEAVEELEMENT, value ); }
			remove { this.Events.RemoveHandler( EVENT_MOUSELEAVEELEMENT, value ); }
		}

		/// <summary>
		/// Fires when properties of the control where the PropChangeFromPropChange attribute or PropertyNotification attribute is set. 
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_E_PropertyChanged")]
		[LocalizedCategory("LC_Property Changed")]
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.Events.AddHandler( EVENT_PROPERTYCHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_PROPERTYCHANGED, value ); }
		}
		#endregion // Events
		#region Nested Types

		/// <summary>
		/// Accessibility object for <see cref="ControlCollection"/>
		/// </summary>
		public class UltraControlAccessibleObject : Control.ControlAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of <see cref="UltraControlAccessibleObject"/>.
			/// </summary>
			/// <param name="control">The <see cref="Control"/> for which the accessibility object is being created.</param>
			public UltraControlAccessibleObject(Control control) : base(control)
			{
			}

			#endregion Constructor

			#region ControlCollectionAccessibleObject

			/// <summary>
			/// GetChild and HitTest both go through here, so a child is always exposed as the
			/// parent of its own accessible object.
			/// </summary>
			private AccessibleObject GetChildControlAccessibleObject(Control child)
			{
				return child.AccessibilityObject.Parent;
			}

			#endregion ControlCollectionAccessibleObject

			#region ControlAccessibleObject

			/// <summary>
			/// Returns the focused accessibility object of the child control that contains the focus.
			/// </summary>
			protected AccessibleObject GetFocusedChildControl()
			{
				foreach(Control child in this.Owner.Controls)
				{
					if(child.ContainsFocus)
						return child.AccessibilityObject.GetFocused();
				}
				return null;
			}

			/// <summary>
			/// Accessibility object for the control's ControlCollection at the specified index.
			/// </summary>
			/// <param name="index">Index of accessibility object to retrieve.</param>
			protected AccessibleObject GetChildControlAccessibleObject(int index)
			{
				// The index counts visible children only, in Controls order, as GetChildCount
				// does. With children hidden, visible, visible, index 1 returns the third control.
				foreach(Control child in this.Owner.Controls)
				{
					if(child.Visible)
					{
						if(index == 0)
							return GetChildControlAccessibleObject(child);
						--index;
					}
				}
				// Null when the index is negative or past the last visible child.
				return null;
			}

			/// <summary>
			/// Retrieves the child object at the specified index.
			/// </summary>
			/// <returns>
			/// Returns an <see cref="AccessibleObject"/> that represents the accessible child corresponding to the specified index.
			/// </returns>
			public override AccessibleObject GetChild(int index)
			{
				return this.GetChildControlAccessibleObject(index);
			}
		
			/// <summary>
			/// Retrieves the number of children.
			/// </summary>
			/// <returns>
			/// Returns a System.Int32 that represents the number of children belonging to an accessible object.
			/// </returns>
			public override int GetChildCount()
			{
				int count = 0;
				// An invisible owner reports no children, even when some of its child controls are
				// visible.
				if(this.Owner.Visible)
				{
					foreach(Control child in this.Owner.Controls)
					{
						if(child.Visible)
							count++;
					}
				}

				return count;
			}
		
			/// <summary>
			/// Retrieves the object that currently has the keyboard focus.
			/// </summary>
			/// <returns>
			/// A <see cref="AccessibleObject"/> that represents the element that currently has focus.
			/// </returns>
			public override AccessibleObject GetFocused()
			{
				// The base lookup wins. The owner itself is reported as focused only when the base
				// finds nothing and the owner has focus.
				AccessibleObject childObject = base.GetFocused();
				if(childObject != null)
					return childObject;

				childObject = this.GetFocusedChildControl();
				//ignore if the child object is null,while trying to get the focused control
				//childObject may be null while traversing thru the child controls
				if(this.Owner.Focused)
					return this;

				return null;
			}
		
			/// <summary>
			/// Retrieves the child object at the specified screen coordinates.
			/// </summary>
			/// <param name="x">The horizontal coordinate.</param>
			/// <param name="y">Thevertical coordinate.</param>
			/// <returns>
			/// Returns an <see cref="AccessibleObject"/> that represents the child object at the given screen coordinates.
			/// </returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				// The owner's coordinates are read only while it is neither disposed nor
				// disposing; otherwise the base hit test answers.
				if(!this.Owner.IsDisposed && !this.Owner.Disposing)
				{
					// check if the pointused to identify any child object that might be at that location
					Point client = this.Owner.PointToClient(new Point(x, y));
					Control child = this.Owner.GetChildAtPoint(client);
					// Only visible children are returned, which keeps hit testing consistent with
					// GetChild and GetChildCount.
					if(child != null && child.Visible)
						return GetChildControlAccessibleObject(child);
				}

				System.Windows.Forms.AccessibleObject ao = base.HitTest (x, y);
  
				return ao;
			}

			#endregion ControlAccessibleObject
		}

		#endregion Nested Types

		#region Data Members

		private IUIElementDrawFilter    drawFilter = null;
		private IUIElementCursorFilter  cursorFilter = null;
		private IUIElementCreationFilter creationFilter = null;
		private bool					flatMode = false;
		private bool					supportThemes = true;
		private bool                    updating = false;
		private bool					alphaBlendEnabled = true;
		private bool                    isInDrawControl = false;
		private AlphaBlendMode alphaBlendMode = Infragistics.Win.AlphaBlendMode.Optimized;

		private bool					designerChangeNotificationsDisabled = false;
		private bool					designerChangeNotificationSuppressed = false;

		private EventHandlerDictionary	events = null;
		private bool					paintingBackground = false;
		#endregion // Data Members
		#region Constructors

		/// <summary>
		/// Control constructor.
		/// </summary> 
		protected UltraControlBase():base()
		{
			// set the painting styles
			this.SetStyle( ControlStyles.UserPaint, true );
			// With UserPaint and AllPaintingInWmPaint, background painting goes through WM_PAINT.
			// Opaque then skips the background pass, so the control element must cover every
			// pixel.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.Opaque, true );
			// Transparent back colours are off by default. A derived class must turn this style on
			// before OnPaintBackground and OnBackColorChanged take their translucent paths.
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, false );
		}
		#endregion // Constructors

		#region Methods

		#region ScrollControl
		/// <summary>
		/// Scrolls the specified control by the specified amount.
		/// </summary>
		/// <param name="xAmount">The number of pixels to scroll in the horizontal direction.</param>
		/// <param name="yAmount">The number of pixels to scroll in the vertical direction.</param>
		/// <param name="scrollRect">The portion of the control to perform the scroll on.</param>
		/// <param name="clipRect">The rectangle that specifies the portion of the control that is bitblt.</param>
		/// <param name="updateRect">The rectangle that receives the area that must be redrawn after the scroll has occured.</param>
		/// <param name="eraseBackground">Whether to erase the background.</param>
		/// <param name="invalidate">Whether to invalidate the area that is exposed with the scroll.</param>
		/// <param name="scrollChildren">Whether to scroll child elements.</param>
		/// <param name="smoothScrollAmount">How much to smooth the scroll (for smoothed scrolling only).</param>
		/// <returns>The scroll result.</returns>
		protected int ScrollControl(
			int xAmount, int yAmount, 
			Rectangle scrollRect, Rectangle clipRect, 
			ref Rectangle updateRect, 
			bool eraseBackground, bool invalidate, bool scrollChildren, short smoothScrollAmount)
		{
			try
			{
				// The assert lets the native scroll run under partial trust. Any failure,
				// including a security exception, goes to the simple invalidate below.
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

				return DrawUtility.ScrollControl(
					this,
					xAmount, yAmount, 
					scrollRect, clipRect, 
					ref updateRect, 
					eraseBackground, invalidate, scrollChildren, smoothScrollAmount);
			}
			catch
			{
				// use our own simple scroll
				scrollRect.Inflate( Math.Abs(xAmount), Math.Abs(yAmount) );
				// The rectangle was inflated on every side by the scroll amounts, so the repaint
				// covers both where the content came from and where it goes. A 100x50 rect
				// scrolled by (0,-10) invalidates 100x70, starting 10 pixels higher.
				this.Invalidate( scrollRect, eraseBackground );

				return 2;
			}
		}
		#endregion ScrollControl

		#region BeginUpdate/EndUpdate
		/// <summary>
		/// Suspends painting the control.
		/// </summary>
		/// <remarks>
		/// <para class="body">Utility method that can be used to suspend painting the control until 
		/// <see cref="EndUpdate"/> is called. Calling <b>BeginUpdate</b> can be useful when performing a series of updates
		/// on the control and the display should not be updated until the end of that process.</para>
		/// </remarks>
		/// <seealso cref="EndUpdate"/>
		/// <seealso cref="IsUpdating"/>
		public virtual void BeginUpdate()
		{
			// Calls do not nest: one EndUpdate clears the flag however many BeginUpdate calls came
			// before it.
			this.updating = true;
		}

		/// <summary>
		/// Resumes painting the control after a call to BeginUpdate.
		/// </summary>
		/// <remarks>
		/// <para class="body">Utility method which resumes painting the control after painting has been suspended by a previous call to <see cref="BeginUpdate"/>.</para>
		/// </remarks>
		/// <seealso cref="EndUpdate"/>
		/// <seealso cref="IsUpdating"/>
		public virtual void EndUpdate()
		{
			this.updating = false;

			// Without a handle there is nothing to invalidate.
			if ( this.IsHandleCreated )
				this.Invalidate();
		}
		#endregion BeginUpdate/EndUpdate

		#region OnPaint
		/// <summary>
		/// Draws the control's elements unless the control is updating.
		/// </summary>
		/// <param name="pe">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaint( PaintEventArgs pe )
		{
			// While updating, nothing is drawn by the element, but base.OnPaint still runs, so
			// Paint handlers still fire. The double buffer style read here changes when the back
			// colour turns translucent.
			if ( this.ControlUIElement != null && !this.IsUpdating )
				this.ControlUIElement.Draw( pe.Graphics, pe.ClipRectangle, !this.GetStyle( ControlStyles.DoubleBuffer ), this.AlphaBlendMode );

			base.OnPaint( pe );
		}
		#endregion OnPaint

		#region OnPaintBackground
		/// <summary>
		/// Paints the background of the control, drawing the parent behind a translucent back color.
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
			// Re-entry guard used while the parent is painted into this control's Graphics.
			if ( this.paintingBackground )
				return;

			if ( this.GetStyle( ControlStyles.SupportsTransparentBackColor ) )
			{
				// Only a translucent back colour takes this path, and only when the control has
				// turned on SupportsTransparentBackColor. Opaque colours go to the base.
				if ( this.BackColor.A < 255 )
				{
					this.paintingBackground = true;
					UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );

					try
					{
						// The assert lets the parent be painted under partial trust. A
						// SecurityException falls back to a plain fill with the system control
						// colour.
						permission.Assert();

						this.PaintTransparentBackground( e.Graphics, e.ClipRectangle );

						Color backColor = this.BackColor;

						// A fully transparent colour shows only the parent. Any other colour is
						// laid over the parent with its own alpha.
						if ( backColor.A > 0 )
						{
							// The nearest displayable colour is found from the opaque form of the
							// colour, and the original alpha is then put back on it; an alpha of
							// 128 is reapplied as 128.
							Color color = DrawUtility.GetNearestColor( e.Graphics, Utilities.GetNonSystemColor( backColor ) );

							if ( backColor.A < 255 )
								color = Color.FromArgb( backColor.A, color );

							using ( Brush brush = Utilities.CreateSolidBrush( color ) )
							{
								e.Graphics.FillRectangle( brush, e.ClipRectangle );
							}
						}
					}
					catch ( SecurityException )
					{
						e.Graphics.FillRectangle( SystemBrushes.Control, e.ClipRectangle );
					}

					this.paintingBackground = false;
					return;
				}
			}

			base.OnPaintBackground( e );
		}

		private void PaintTransparentBackground( Graphics g, Rectangle clipRectangle )
		{
			// Graphics.Transform returns a copy. It is saved here, reassigned after each parent
			// call, and disposed at the end.
			Matrix transform = g.Transform;

			Rectangle parentRect = clipRectangle;
			parentRect.X += this.Left;
			parentRect.Y += this.Top;

			PaintEventArgs pe = new PaintEventArgs( g, parentRect );

			// The clip is moved into the parent's coordinates and the transform is shifted back by
			// the control's location with Append. For a control at (30,40) with clip (0,0,10,10),
			// the parent paints (30,40,10,10), which lands at (0,0) here.
			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaintBackground( this.Parent, pe );
			g.Transform = transform;

			// The parent's background and foreground are both painted, and each starts from the
			// saved transform, because the parent's painting may change it.
			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaint( this.Parent, pe );
			g.Transform = transform;

			transform.Dispose();
		}
		#endregion OnPaintBackground

		#region IsPointDesignTimeActive
		/// <summary>
		/// Returns whether the point is over an element that is active at design time, such as a scroll bar.
		/// </summary>
		/// <param name="pt">The point in client coordinates.</param>
		/// <returns>True if the point is over a design time active element.</returns>
		protected internal virtual bool IsPointDesignTimeActive( Point pt )
		{
			UIElement element = this.ControlUIElement.ElementFromPoint( pt );

			if ( element != null && element.GetAncestor( typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement ) ) != null )
				return true;

			return false;
		}
		#endregion IsPointDesignTimeActive

		#region ForwardMouseMove
		/// <summary>
		/// Raises the MouseMove handling of the control with the specified arguments.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected internal void ForwardMouseMove( MouseEventArgs e )
		{
			this.OnMouseMove( e );
		}
		#endregion ForwardMouseMove

		#region OnKeyDown
		/// <summary>
		/// Passes unhandled key downs to the main element.
		/// </summary>
		/// <param name="e">A KeyEventArgs that contains the event data.</param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// The base runs first, so KeyDown handlers can set Handled and keep the key from the
			// element.
			base.OnKeyDown( e );

			if ( e.Handled )
				return;

			if ( this.ControlUIElement != null )
				this.ControlUIElement.ProcessKeyDown( this, e );
		}
		#endregion OnKeyDown

		#region SetFocusToNextControl
		/// <summary>
		/// Sets focus to the next control.
		/// </summary>
		/// <param name="forward">Whether the next control should be before or after the current control.</param>
		/// <returns>Whether operation was successful.</returns>
		protected bool SetFocusToNextControl( bool forward )
		{
			bool result = false;

			try
			{
				// A parent form, when there is one, does the selection. Without a form, the
				// container control is used, and any exception makes the method return false.
				Form parentForm = GetParentForm( this );

				if ( parentForm != null )
					return parentForm.SelectNextControl( this, forward, true, true, true );

				IContainerControl containerControl = this.GetContainerControl();
				Control aControl;
				
				if ( containerControl as Control != null )
				{
					aControl = (Control)containerControl;
					result = aControl.SelectNextControl( this, forward, true, true, true );
				}
			}
			catch {result = false;}
			
			return result;
		}
		#endregion SetFocusToNextControl
		
		#region DrawControl
		/// <summary>
		/// Draws one control into the specified graphics object.
		/// </summary>
		/// <param name="controlToDraw">The control to draw</param>
		/// <param name="graphics">The graphics object to draw the control to.</param>
		/// <param name="rect">The client rectangle of the control, in the coordinate system of the graphics object.</param>
		/// <param name="clipRect">The rectangle clipping region, in the coordinate system of the graphics object.</param>
		/// <remarks>This Method will only draw the specified control. If the control you are drawing has child controls,
		/// you should use the <see cref="DrawControl(System.Windows.Forms.Control, System.Drawing.Graphics, System.Drawing.Rectangle, System.Drawing.Rectangle, System.Drawing.Imaging.ImageAttributes)"/>
		/// Method.</remarks>
		protected void DrawControl( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect )
		{
			this.DrawControl( controlToDraw, graphics, rect, clipRect, null );
		}
		
		
		/// <summary>
		/// Draws one control into the specified graphics object, with transparency.
		/// </summary>
		/// <param name="controlToDraw">The control to draw</param>
		/// <param name="graphics">The graphics object to draw the control to.</param>
		/// <param name="rect">The client rectangle of the control, in the coordinate system of the graphics object.</param>
		/// <param name="clipRect">The rectangle clipping region, in the coordinate system of the graphics object.</param>
		/// <param name="opacity">Opacity of the item, 0 indicates transparent, 1 indicates opaque.
		/// Only applied to the control being drawn, not its contained controls.</param>
		/// <remarks>This Method will only draw the specified control. If the control you are drawing has child controls,
		/// you should use the <see cref="DrawControl(System.Windows.Forms.Control, System.Drawing.Graphics, System.Drawing.Rectangle, System.Drawing.Rectangle, System.Drawing.Imaging.ImageAttributes)"/>
		/// Method.</remarks>
		protected void DrawControl( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, float opacity )
		{
			// Opacity must lie in 0 to 1 inclusive. Zero draws nothing, and one draws with no
			// attributes.
			if ( opacity < 0.0f || opacity > 1.0f )
				throw new ArgumentOutOfRangeException( SR.GetString( "LE_ArgumentNullException_9" ) );
			if ( opacity == 0.0f )
				return;
			if ( opacity == 1.0f )
			{
				this.DrawControl( controlToDraw, graphics, rect, clipRect, null );
				return;
			}

			// A new ColorMatrix starts as the identity. Only the alpha scale Matrix33 takes the
			// opacity, so 0.5 halves each pixel's alpha and leaves the colours unchanged.
			System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix();
			cm.Matrix00 = 1.0f;
			cm.Matrix11 = 1.0f;
			cm.Matrix22 = 1.0f;
			cm.Matrix33 = opacity;
			cm.Matrix44 = 1.0f;
      
			// Create an ImageAttributes object and set its color matrix.
			System.Drawing.Imaging.ImageAttributes imageAtt = 
				new System.Drawing.Imaging.ImageAttributes();
			imageAtt.SetColorMatrix( cm );

			this.DrawControl( controlToDraw, graphics, rect, clipRect, imageAtt );
			imageAtt.Dispose();
		}
		

		/// <summary>
		/// Draws one control into the specified graphics object
		/// </summary>
		/// <param name="controlToDraw">The control to draw</param>
		/// <param name="graphics">The graphics object to draw the control to.</param>
		/// <param name="rect">The client rectangle of the control, in the coordinate system of the graphics object.</param>
		/// <param name="clipRect">The rectangle clipping region, in the coordinate system of the graphics object.</param>
		/// <param name="attributes">These attributes can be used to adjust the opacity, gamma, color mapping, etc. 
		/// of the control being drawn. Only applied to the control being drawn, not its contained controls.</param>
		/// <remarks>This Method will only draw the specified control. If the control you are drawing has child controls,
		/// you should use the <see cref="DrawControl(System.Windows.Forms.Control, System.Drawing.Graphics, System.Drawing.Rectangle, System.Drawing.Rectangle, System.Drawing.Imaging.ImageAttributes)"/>
		/// Method.</remarks>
		protected void DrawControl( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, System.Drawing.Imaging.ImageAttributes attributes )
		{
			if ( controlToDraw == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_172" ) );
			if ( graphics == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_173" ) );

			// Nested calls on this control draw nothing. The flag is cleared in finally, so a
			// failed draw does not block later ones.
			if ( this.isInDrawControl )
				return;

			try
			{
				this.isInDrawControl = true;

				Rectangle newRect = rect;
				Rectangle newClipRect = clipRect;

				// This offset moves rect and clipRect into the target's parent coordinates. With
				// the control at (50,20) and rect at (10,10), the offset is (40,10) and newRect
				// starts at (50,20).
				Point offset = new Point( controlToDraw.Location.X - rect.X, controlToDraw.Location.Y - rect.Y );
				newRect.Offset( offset );
				newClipRect.Offset( offset );

				// The control is drawn into a bitmap the size of rect at its own origin, then only
				// the clipped part is copied. With rect (10,10,200,100) and clip (60,30,50,20),
				// the bitmap area (50,20,50,20) lands at (60,30).
				Bitmap bmp = new Bitmap( rect.Width, rect.Height );
				Graphics bmGraphics = Graphics.FromImage( bmp );
				
				try
				{
					this.DrawControlHelper( controlToDraw, bmGraphics, newRect, newClipRect, controlToDraw.Location );
					
					// make the clip rectangle relative to the target control again
					newClipRect.Offset( -controlToDraw.Location.X, -controlToDraw.Location.Y );
					// draw
					graphics.DrawImage( bmp, clipRect, clipRect.Left - rect.Left, clipRect.Top - rect.Top, newClipRect.Width, newClipRect.Height, GraphicsUnit.Pixel, attributes );
				}
				catch {}
				bmGraphics.Dispose();
				bmp.Dispose();
			}
			finally
			{
				this.isInDrawControl = false;
			}
		}
		
		private void DrawControlHelper( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, Point offset )
		{
			// clipRect is in the top control's frame plus its Location. Subtracting the
			// accumulated offset puts it in this control's client coordinates, so a control
			// outside the clip is skipped along with all its children.
			Rectangle rectC = clipRect;
			rectC.Offset( -offset.X, -offset.Y );

			// if we need to draw this element
			if ( rectC.IntersectsWith( controlToDraw.ClientRectangle ) )
			{
				PaintEventArgs pe = new PaintEventArgs( graphics, controlToDraw.ClientRectangle );
				
				this.InvokePaintBackground( controlToDraw, pe );
				this.InvokePaint( controlToDraw, pe );
				// Children are drawn last to first, so the first control in the collection, which
				// is the front of the z-order, is painted last and ends on top.
				for ( int i = controlToDraw.Controls.Count - 1; i >=0; i-- )
				{
					Control childControl = controlToDraw.Controls[i];
					Point newOffset = offset;
					newOffset.Offset( childControl.Location.X, childControl.Location.Y );

					// The graphics is moved to the child's location for the recursive call and
					// moved back in finally, so each sibling starts from the parent's origin.
					graphics.TranslateTransform( childControl.Location.X, childControl.Location.Y );
					try
					{
						this.DrawControlHelper( childControl, graphics, rect, clipRect, newOffset );
					}
					finally
					{
						graphics.TranslateTransform( - childControl.Location.X, - childControl.Location.Y );
					}
				}
			}
		}
		#endregion DrawControl

		#region OnBackColorChanged
		/// <summary>
		/// Updates the painting styles when the back color becomes translucent or opaque.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnBackColorChanged( EventArgs e )
		{
			if ( this.GetStyle( ControlStyles.SupportsTransparentBackColor ) )
			{
				// A translucent colour turns Opaque off and double buffering on, so the background
				// pass runs. Going back to an opaque colour restores both, and the style check
				// skips that work when the control is already opaque.
				if ( this.BackColor.A < 255 )
					this.InitializeBackColorStyles( true );
				else if ( !this.GetStyle( ControlStyles.Opaque ) )
					this.InitializeBackColorStyles( false );
			}

			base.OnBackColorChanged( e );
		}

		private void InitializeBackColorStyles( bool transparent )
		{
			if ( transparent )
			{
				this.SetStyle( ControlStyles.Opaque, false );
				this.SetStyle( ControlStyles.DoubleBuffer, true );
			}
			else
			{
				this.SetStyle( ControlStyles.Opaque, true );
				this.SetStyle( ControlStyles.DoubleBuffer, false );
			}

			// An existing window needs UpdateStyles to apply the change; before the handle exists,
			// the styles are used at creation.
			if ( this.IsHandleCreated )
				this.UpdateStyles();
		}
		#endregion OnBackColorChanged

		#region GetParentForm
		internal static Form GetParentForm( Control control )
		{
			if ( control == null )
				return null;

			try
			{
				// The assert covers the permission demand made by FindForm. Any failure returns
				// null instead of throwing.
				new UIPermission( UIPermissionWindow.AllWindows ).Assert();

				return control.FindForm();
			}
			catch
			{
				return null;
			}
		}
		#endregion GetParentForm

		#region NotifyDesignEnvironmentOfChange
		/// <summary>
		/// Notifies the forms designer that the object being designed has changed so that it can update its model.
		/// </summary>
		protected void NotifyDesignEnvironmentOfChange()
		{
			// While notifications are disabled, only a flag is recorded. Re-enabling them sends
			// one notification for all the changes made in between.
			if ( this.DesignerChangeNotificationsDisabled )
			{
				this.designerChangeNotificationSuppressed = true;
				return;
			}

			if ( this.DesignMode )
			{
				try
				{
					IComponentChangeService componentChangeService = this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;

					if ( componentChangeService != null )
					{
						// Changing must come before Changed. A null member means the whole
						// component changed. Designer exceptions are swallowed, so a property set
						// never fails because of them.
						componentChangeService.OnComponentChanging( this, null );
						componentChangeService.OnComponentChanged( this, null, null, null );
					}
				}
				catch (Exception )
				{
				}
			}
		}
		#endregion NotifyDesignEnvironmentOfChange

		#region OnPropertyChanged

		/// <summary>
		/// Invoked when a propertychange notification is sent.
		/// </summary>
		/// <param name="e">An PropertyChangedEventArgs that contains the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// The designer is notified before any PropertyChanged handler runs.
			this.NotifyDesignEnvironmentOfChange();

			PropertyChangedEventHandler eh = (PropertyChangedEventHandler)Events[ EVENT_PROPERTYCHANGED ];
			if ( eh != null )
				eh(this, e );
		}
		#endregion //OnPropertyChanged

		#region NotifyPropChange
		/// <summary>
		/// Routines using this notification should call so that properties can be notified
		/// </summary>
		/// <param name="propId">The Id of the property that has changed</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Routines using this notification should call so that properties can be notified
		/// </summary>
		/// <param name="propId">The Id of the property that has changed</param>
		/// <param name="trigger">Optional.  The property change notification this change is a result of.
		/// This is typically used if a property changes in response to another property change.
		/// This allows the object being changed to get access to the original change notficiation
		/// that initiated this change</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			// The trigger chains this change to the notification that caused it, so handlers can
			// reach the original change.
			OnPropertyChanged( new PropertyChangedEventArgs( new PropChangeInfo( this, propId, trigger ) ) );
		}
		#endregion NotifyPropChange

		#region OnMouseEnterElement
		/// <summary>
		/// Invoked when the mouse enters an element.
		/// </summary>
		/// <param name="e">An UIElementEventArgs that contains the event data.</param>
		protected virtual void OnMouseEnterElement( UIElementEventArgs e ) 
		{
			UIElementEventHandler eh = (UIElementEventHandler)Events[ EVENT_MOUSEENTERELEMENT ];
			if ( eh != null )
				eh(this, e );
		}
		#endregion OnMouseEnterElement
    
		#region OnMouseLeaveElement
		/// <summary>
		/// Invoked when the mouse leaves an element.
		/// </summary>
		/// <param name="e">An UIElementEventArgs that contains the event data.</param>
		protected virtual void OnMouseLeaveElement( UIElementEventArgs e ) 
		{
			UIElementEventHandler eh = (UIElementEventHandler)Events[ EVENT_MOUSELEAVEELEMENT ];
			if ( eh != null )
				eh(this, e );
		}
		#endregion OnMouseLeaveElement

		#region PlaySound
		/// <summary>
		/// Plays a sound defined in the Windows registry by event and file name.
		/// </summary>
		/// <remarks>
		/// <para class="body">Calling this method will play a sound that is played by the OS for any number of stock operating system sound events.</para>
		/// <para class="body">By default, PlaySound plays the sound asynchronously, however this can be changed by using the
		/// <see cref="PlaySound(SoundEvents, SoundFlags)"/> overload.</para>
		/// <para class="note">Note: Playing sounds may require a MessageBeep Security Permission.</para>
		/// </remarks>
		/// <param name="soundEvent">The operating system associated sound to play.</param>
		/// <seealso cref="SoundEvents"/>
		/// <seealso cref="SoundFlags"/>
		public static void PlaySound( SoundEvents soundEvent )
		{
			UltraControlBase.PlaySound( soundEvent, SoundFlags.Asynchronous );
		}

		/// <summary>
		/// Plays a sound defined in the Windows registry by event and file name.
		/// </summary>
		/// <remarks>
		/// <para class="body">Calling this method will play a sound that is played by the OS for any number of stock operating system sound events.</para>
		/// <para class="body">Sounds may be played synchronously or asynchronously with the <see cref="SoundFlags"/>.</para>
		/// <para class="note">Note: Playing sounds from Imaging may require a MessageBeep Security Permission.</para>
		/// </remarks>
		/// <param name="soundEvent">The system sound to play.</param>
		/// <param name="soundFlags">Flags that specify playback options for the <see cref="SoundEvents"/>.</param>
		/// <seealso cref="SoundEvents"/>
		/// <seealso cref="SoundFlags"/>
		public static void PlaySound( SoundEvents soundEvent, SoundFlags soundFlags )
		{
			try 
			{
				// Any failure, including a missing permission, is swallowed, and no sound plays.
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

				// The sound is always looked up as a system sound name. The resource and file name
				// flags are cleared, so callers cannot turn it into either kind.
				soundFlags |= SoundFlags.SystemSound;
				soundFlags &= ~SoundFlags.Resource;
				soundFlags &= ~SoundFlags.StringSounds;

				StringBuilder szSound = new StringBuilder();

				// Add SystemSound lookup codes
				switch (soundEvent)
				{
					case SoundEvents.Asterisk:
						szSound.Append( "SystemAsterisk" );
						break;
					case SoundEvents.Exclamation:
						szSound.Append( "SystemExclamation" );
						break;
					case SoundEvents.Exit:
						szSound.Append( "SystemExit" );
						break;
					case SoundEvents.Hand:
						szSound.Append( "SystemHand" );
						break;
					case SoundEvents.Question:
						szSound.Append( "SystemQuestion" );
						break;
					case SoundEvents.Start:
						szSound.Append( "SystemStart" );
						break;
				}

				NativeWindowMethods.PlaySoundW( szSound, IntPtr.Zero, (int)soundFlags );
			}
			catch{ }
		}

		/// <summary>
		/// Plays a string inside of the Windows registry by event and file name.
		/// </summary>
		/// <remarks>
		/// <para class="body">Calling this method with a SoundFile will play a .wav file.</para>
		/// <para class="body">Sounds may be played synchronously or asynchronously with the <see cref="SoundFlags"/>.</para>
		/// <para class="note">Note: Playing sounds from Imaging may require a MessageBeep Security Permission.</para>
		/// </remarks>
		/// <param name="soundFile">A string representing the disk location of the sound file.</param>
		/// <seealso cref="SoundFlags"/>
		public static void PlaySound( string soundFile )
		{
			UltraControlBase.PlaySound( soundFile,  SoundFlags.Asynchronous );
		}

		/// <summary>
		/// Plays a string inside of the Windows registry by event and file name.
		/// </summary>
		/// <remarks>
		/// <para class="body">Calling this method with a SoundFile will play a .wav file.</para>
		/// <para class="body">Sounds may be played synchronously or asynchronously with the <see cref="SoundFlags"/>.</para>
		/// <para class="body">Note: Playing sounds from Imaging may require a MessageBeep Security Permission.</para>
		/// </remarks>
		/// <param name="soundFile">A string representing the disk location of the sound file.</param>
		/// <param name="flags">Flags that specify playback options for the desired event.</param>
		/// <seealso cref="SoundFlags"/>
		public static void PlaySound( string soundFile,  SoundFlags flags )
		{
			try 
			{
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

				// The string is always played as a file name, and the resource and system sound
				// flags are cleared.
				flags |= SoundFlags.StringSounds;
				flags &= ~SoundFlags.Resource;
				flags &= ~SoundFlags.SystemSound;
				
				StringBuilder szSound = new StringBuilder( soundFile );
				
				NativeWindowMethods.PlaySoundW( szSound, IntPtr.Zero, (int)flags );

			}
			catch{ }
		}
		#endregion PlaySound
		#endregion // Methods

		#region Properties

		#region Public Properties
		#region Not Browseable
        #region BrowsableAttribute_false
        #region GetSelectionManager

		/// <summary>
		/// Returns reference to the ISelectionManager. You can implement your own ISelectionManager if 
		/// your control is not inheriting from on of the standard containers.
		/// </summary>
		protected virtual ISelectionManager GetSelectionManager()
		{
			// A control that implements ISelectionManager is its own manager. Other controls get
			// null unless a derived class overrides this.
			if ( this is ISelectionManager )
				return (ISelectionManager)this;
			
			return null;
		}
		#endregion GetSelectionManager
        #region IUltraControl_SelectionManager

		/// <summary>
		/// Returns a reference to the control's SelectionManager. Returns null if the 
		/// control is not a container.
		/// </summary>
		ISelectionManager IUltraControl.SelectionManager
		{
			get { return this.GetSelectionManager(); }
		}
		#endregion IUltraControl_SelectionManager
        #region IUltraControl_IsFlatMode

		/// <summary>
		/// Returns whether FlatMode is enabled.
		/// </summary>
		bool IUltraControl.IsFlatMode
		{
			get { return this.FlatMode; }
        }
        #endregion IUltraControl_IsFlatMode
        #region IUltraControl_SupportThemes

		/// <summary>
		/// Returns whether themes are enabled.
		/// </summary>
		bool IUltraControl.SupportThemes
		{
			get { return this.SupportThemes; }
        }
        #endregion IUltraControl_SupportThemes
        #region IUltraControl_DefaultCursor

		/// <summary>
		/// Returns the control's default cursor
		/// </summary>
		Cursor IUltraControl.DefaultCursor
		{
            // Always the base cursor, never the cursor of an element.
            get { return base.Cursor; }
        }
        #endregion IUltraControl_DefaultCursor
        #region FireMouseEvents

		void IUltraControl.FireMouseEnterElement( Infragistics.Win.UIElementEventArgs e )
		{
			this.OnMouseEnterElement( e );
		}

		void IUltraControl.FireMouseLeaveElement( Infragistics.Win.UIElementEventArgs e )
		{
			this.OnMouseLeaveElement( e );
		}
        #endregion FireMouseEvents
        #region IUltraControl_DrawFilter

		/// <summary>
		/// Returns the DrawFilter property
		/// </summary>
		IUIElementDrawFilter IUltraControl.DrawFilter
		{
			get { return this.DrawFilter; }
        }
        #endregion IUltraControl_DrawFilter
        #region IUltraControl_CreationFilter

		/// <summary>
		/// Returns the CreationFilter property
		/// </summary>
		IUIElementCreationFilter IUltraControl.CreationFilter
		{
			get { return this.CreationFilter; }
        }
        #endregion IUltraControl_CreationFilter
        #region IUltraControl_CursorFilter

		/// <summary>
		/// Returns the CursorFilter property
		/// </summary>
		IUIElementCursorFilter IUltraControl.CursorFilter
		{
			get { return this.CursorFilter; }
        }
        #endregion IUltraControl_CursorFilter

        #region IUltraControlElement_MainUIElement

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get { return this.ControlUIElement; }
		}
        #endregion IUltraControlElement_MainUIElement

		#region FlatMode
		/// <summary>
        /// Indicates whether the UI element will get and draw hover and pressed states.
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_P_FlatMode")]
		[LocalizedCategory("LC_Appearance")]
        [DefaultValue(false)]
		public bool FlatMode
		{
			get { return this.flatMode; }

			set
			{
				if ( value != this.flatMode )
				{
					this.flatMode = value;

					// With a handle, the child elements are dirtied so they are rebuilt for the
					// new mode. NotifyPropChange runs either way.
					if ( this.IsHandleCreated )
					{
						// make the elements regenerate after a change
						this.ControlUIElement.DirtyChildElements();
                    }

					this.NotifyPropChange( UltraControlPropIds.FlatMode );
				}				
			}
		}
		#endregion FlatMode

		#region SupportThemes
		/// <summary>
		/// Indicates whether the entire control will support themes.
		/// </summary>
		[LocalizedDescription("LD_UltraControlBase_P_SupportThemes")]
		[LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
		public bool SupportThemes
		{
			get { return this.supportThemes; }

			set
			{
				if (value == this.supportThemes)
					return;

				this.supportThemes = value;

				if ( this.IsHandleCreated)
					this.Invalidate();
			
				this.NotifyPropChange( UltraControlPropIds.SupportThemes );
			}
		}
		#endregion SupportThemes

		#region DrawFilter
		/// <summary>
		/// Returns or sets the IUIElementDrawFilter
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementDrawFilter DrawFilter
		{
			get { return this.drawFilter; }
			
			set 
			{
				if ( value != this.drawFilter )
				{
					this.drawFilter = value;

					// A new filter takes effect on the next paint, and only controls with a handle
					// are invalidated.
					if ( this.IsHandleCreated )
						this.Invalidate();

					this.NotifyPropChange( UltraControlPropIds.DrawFilter );
				}
			}
		}
		#endregion DrawFilter

		#region CreationFilter
		/// <summary>
		/// Returns or sets the IUIElementCreationFilter
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCreationFilter CreationFilter
		{
			get { return this.creationFilter; }
			
			set 
			{
				if ( value != this.creationFilter )
				{
					this.creationFilter = value;

					if ( this.IsHandleCreated )
						this.Invalidate();

					this.NotifyPropChange( UltraControlPropIds.CreationFilter );
				}
			}
		}
		#endregion CreationFilter

		#region CursorFilter
		/// <summary>
		/// Returns or sets the IUIElementCursorFilter
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IUIElementCursorFilter CursorFilter
		{
			get { return this.cursorFilter; }
			
			set 
			{
				if ( value != this.cursorFilter )
				{
					this.cursorFilter = value;
					this.NotifyPropChange( UltraControlPropIds.CursorFilter );
				}
			}
		}
		#endregion CursorFilter
        #endregion BrowsableAttribute_false
		#endregion Not Browseable

		#region Cursor

		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer 
		/// is over a control. The Cursor property still gets or sets the result
		/// of the default OnSetCursor message. The CurrentCursor gets the cursor
		/// that is currently assigned from all the sources, which might be the control
		/// or one of it's elements.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// An element's current cursor takes precedence over the control's own. The setter
				// stores only the base cursor, which BaseCursor returns no matter what the
				// elements show.
				if ( this.ControlUIElement != null )
				{
					Cursor cursor = this.ControlUIElement.CurrentCursor;
					if ( cursor != null )
						return cursor;
				}

				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

        #region BaseCursor
        /// <summary>
		/// Returns the cursor associated with the control (the base control's Cursor property)
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Cursor BaseCursor
		{
			get { return base.Cursor; }
		}
		#endregion //BaseCursor

		#endregion Cursor

		#region AlphaBlendEnabled
		/// <summary>
		/// Indicates whether elements will use alpha blending (when it is available from the OS).
		/// </summary>
		/// <remarks>
		/// <para class="note">This property has been deprecated and replaced by the <see cref="AlphaBlendMode"/> property. When this property is set to true, the <b>AlphaBlendMode</b> is set to <b>Optimized</b>. When
		/// set to false, <b>AlphaBlendMode</b> is set to Disabled. Additionally, the new <b>AlphaBlendMode</b> can be set to <b>UseAlphaChannel</b>.</para>
		/// </remarks>
		/// <seealso cref="AlphaBlendMode"/>
		[Browsable(false)]
		[LocalizedDescription("LD_UltraControlBase_P_AlphaBlendEnabled")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
        [Obsolete("The 'AlphaBlendEnabled' property has been deprecated. The 'AlphaBlendMode' property should be used instead.")]
		public virtual bool AlphaBlendEnabled
		{
			get 
			{ 
				return this.alphaBlendEnabled; 
			}

			set
			{
				// Keeps AlphaBlendMode in step: true maps to Optimized and false to Disabled. The
				// AlphaBlendMode setter does not write back to this field.
				if ( this.alphaBlendEnabled != value )
				{
					this.alphaBlendEnabled = value;
					if ( value )
						this.alphaBlendMode = Infragistics.Win.AlphaBlendMode.Optimized;
					else
						this.alphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;

					// make the elements regenerate after a change
					if ( this.IsHandleCreated )
						this.Invalidate();

					this.NotifyPropChange( UltraControlPropIds.AlphaBlendEnabled );
				}				
			}
		}
		#endregion AlphaBlendEnabled

		#region AlphaBlendMode

		/// <summary>
		/// Indicates whether to use or not use or use only alpha blending (when it is available from the OS) for drawing of the elements.
		/// </summary>
		/// <seealso cref="AlphaBlendEnabled"/>
		[LocalizedDescription("LD_UltraControlBase_P_AlphaBlendMode")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue( typeof( AlphaBlendMode ), "Optimized" )]
		public AlphaBlendMode AlphaBlendMode
		{
			get
			{
				return this.alphaBlendMode;
			}
			set
			{
				// Assigning the mode that is already set changes nothing and raises no
				// notification.
				if ( !this.alphaBlendMode.Equals( value ) )
				{
					this.alphaBlendMode = value;

					if ( this.IsHandleCreated )
						this.Invalidate();

					this.NotifyPropChange( UltraControlPropIds.AlphaBlendMode );
				}
			}
		}

		#endregion AlphaBlendMode

		#region IsUpdating

		/// <summary>
		/// Returns whether the control is performing a batch update.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsUpdating
		{
			get	{ return this.updating; }
		}
		#endregion IsUpdating
		#endregion Public Properties

		#region Non-Public Properties

		#region ControlUIElement

		/// <summary>
		/// Returns the main element of the control.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement
		{
			get;
		}

		#endregion ControlUIElement
		
		#region DesignerChangeNotificationsDisabled

		/// <summary>
		/// Returns or sets whether automatic notifications of changes to the form designer is disabled.
		/// </summary>
		protected internal bool DesignerChangeNotificationsDisabled
		{
     		get { return this.designerChangeNotificationsDisabled; }
            
			set 
			{ 
				if ( this.designerChangeNotificationsDisabled != value )
				{
					this.designerChangeNotificationsDisabled = value;

					// A deferred notification is sent only when re-enabling, and only if a change
					// was held back in the meantime.
					if ( this.designerChangeNotificationSuppressed && false == this.designerChangeNotificationsDisabled )
					{
						this.designerChangeNotificationSuppressed = false;
						this.NotifyDesignEnvironmentOfChange();
					}
				}
			}
		}
		#endregion DesignerChangeNotificationsDisabled

		#region Events

		/// <summary>
		/// Returns the list of event handlers that are attached to this component.
		/// </summary>
		protected new EventHandlerDictionary Events
		{
			get
			{
				// Created on first use with an initial capacity of 8, and shared with derived
				// classes through the protected property.
				if ( this.events == null )
					this.events = new EventHandlerDictionary( 8 );

				return this.events;
			}
		}

		#endregion Events

		#endregion Non-Public Properties
		#endregion Properties

	}
	#endregion  // UltraControlBase
}
