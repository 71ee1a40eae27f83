#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win
{
    /// <summary>
	/// Handles the display of drag and drop indicators.
	/// </summary>
    public class DragDropIndicatorManager:Infragistics.Shared.DisposableObject
    {		
        /// <summary>
        /// Both indicator controls are created lazily by the DragIndicator and DropIndicator
        /// properties.
        /// </summary>
        private DragIndicatorControl    dragIndicator       = null;
        private DropIndicatorControl    dropIndicator       = null;		

        private Point           offset					    = Point.Empty;
        /// <summary>
        /// Root control of dropSource that hosts indicators not shown in their own form. It is
        /// cleared when DropSource changes, so VerifyParent looks it up again.
        /// </summary>
        private Control         indicatorParent             = null;
        /// <summary>
        /// Non-null once the indicator is hosted in its own top-level form. The form's visibility
        /// and bounds then stand for the indicator's.
        /// </summary>
        private Form            dropIndicatorForm           = null;
        private Form            dragIndicatorForm           = null;
        private Orientation     indicatorOrientation        = Orientation.Vertical;
        private Control         dropSource                  = null;
        /// <summary>
        /// Starts true so the first VerifyParent call goes through the full parenting logic.
        /// </summary>
        private bool            hasDropSourceChanged        = true;
		private Rectangle       dropItemRect                = Rectangle.Empty;

        /// <summary>
		/// Initializes a new instance of DragDropIndicatorManager.
		/// </summary>
		/// <param name="offset">What is the offset of the drag indicator from the cursor location.</param>
		/// <param name="element">The object that represents the specific 'place' that is being dragged. 
		/// Typically you will initialize this with something that supplies visual display information for the Element being dragged.
		/// IE, a UIElement, or the AppearanceData if you will only be displaying a colored rectangle and some text.</param>
		/// <param name="indicatorOrientation">The initial orientation of the indicator.</param>
		/// <param name="dropSource">The control from which the drag originated from.</param>
		public DragDropIndicatorManager( Point offset, UIElement element, Orientation indicatorOrientation, Control dropSource )
        {
            this.offset = offset;			

            // With a null element this creates nothing, so the drag indicator control stays
            // uncreated until it is first needed.
            this.InitializeDragIndicator( element );			

            this.indicatorOrientation = indicatorOrientation;
				
			this.dropSource = dropSource;
        }

        /// <summary>
		/// Specifies how far the point location of the cursor should be from the top left of the drag indicator.
		/// </summary>
		public System.Drawing.Point DragIndicatorOffset 
		{
			get { return this.offset; }			
			set 
			{ 
				// A new offset takes effect at the next ShowDragIndicator; a visible indicator is
				// not moved.
				if ( this.offset == value )
					return;			

				this.offset = value;
			}			
		}

		/// <summary>
		/// Orientation of the drop indicator to display.
		/// </summary>
		public System.Windows.Forms.Orientation DropIndicatorOrientation
		{
			get { return this.indicatorOrientation; }			
			set 
			{ 
				if ( value == this.indicatorOrientation )
					return;								

				// Takes effect at the next ShowDropIndicator, which compares it with the control's
				// orientation.
				this.indicatorOrientation = value;			
			}			
		}

		/// <summary>
		/// The control from which drags originate from.
		/// </summary>
		public Control DropSource
		{
			get { return this.dropSource; }
			set 
			{ 
				// Compared as references, so an overloaded equality cannot treat two different
				// controls as the same.
				if ( (object)value == (object)this.dropSource )
					return;

				this.dropSource = value;			
				this.indicatorParent = null;
				this.hasDropSourceChanged = true;
			}
		}

		/// <summary>
		/// Returns the DragIndicatorControl that can be used for owner drawn dragging.
		/// </summary>
		protected DragIndicatorControl DragIndicator
		{
			get 
			{ 
				if ( null == this.dragIndicator )
				{
					this.dragIndicator = this.CreateDragIndicatorControl();
					this.dragIndicator.Visible = false;
				}

				return this.dragIndicator;			
			}			
		}

		/// <summary>
		/// Returns the DropIndicatorControl that can be used for owner drawn drop indicators.
		/// </summary>
		protected DropIndicatorControl DropIndicator
		{
			get 
			{ 
				if ( null == this.dropIndicator )
				{
					this.dropIndicator = this.CreateDropIndicatorControl();
					this.dropIndicator.Visible = false;
				}

				return this.dropIndicator;			
			}			
		}

		/// <summary>
		/// Returns true if the drag indicator is visible.
		/// </summary>
		public bool IsDragIndicatorVisible
		{
			get
			{
				if ( null == this.dragIndicator )
					return false;
					
				// The form is checked before the control, because Hide only hides the form and
				// leaves the control's own Visible true.
				if ( null != this.dragIndicatorForm )
					return this.dragIndicatorForm.Visible;

				return this.dragIndicator.Visible;						
			}			
		}

		/// <summary>
		/// Returns true if the drop indicator is visible.
		/// </summary>
		public bool IsDropIndicatorVisible		
		{
			get 
			{
				if ( null == this.dropIndicator )
					return false;
					
				if ( null != this.dropIndicatorForm )
					return this.dropIndicatorForm.Visible;

				return this.dropIndicator.Visible;	
			}			
		}
		
		/// <summary>
		/// If the drag indicator is visible, this returns the rectangle of the binding element related to the drag operation.
		/// </summary>
		public Rectangle DragIndicatorRectangle 
		{
			get 
			{ 
				if ( ! this.IsDragIndicatorVisible )
					return Rectangle.Empty;

				// Form bounds are already in screen coordinates. Control bounds are relative to
				// indicatorParent and are converted below.
				if ( null != this.dragIndicatorForm )
					return this.dragIndicatorForm.Bounds;


				// Defensive
				if ( null == this.indicatorParent || 
					this.indicatorParent.Disposing ||
					this.indicatorParent.IsDisposed )
					return Rectangle.Empty;

				return this.indicatorParent.RectangleToScreen( this.dragIndicator.Bounds );					
			}			
		}

		/// <summary>
		/// If the drop indicator is visible, this returns the rectangle of the binding element related to the drop operation.
		/// </summary>
		public Rectangle DropIndicatorRectangle
		{
			get 
			{ 
				if ( ! this.IsDropIndicatorVisible )
					return Rectangle.Empty;

				if ( null != this.dropIndicatorForm )
					return this.dropIndicatorForm.Bounds;

				// Defensive
				if ( null == this.indicatorParent || 
					this.indicatorParent.Disposing ||
					this.indicatorParent.IsDisposed )
					return Rectangle.Empty;


				return this.indicatorParent.RectangleToScreen( this.dropIndicator.Bounds );					
			}			
		}

		/// <summary>
		/// Returns a new instance of the DropIndicatorControl.
		/// </summary>
		/// <returns>A new instance of the DropIndicatorControl.</returns>
		protected virtual DropIndicatorControl CreateDropIndicatorControl()
		{
			return new DropIndicatorControl();
		}

		/// <summary>
		/// Returns a new instance of the DragIndicatorControl.
		/// </summary>
		/// <returns>A new instance of the DragIndicatorControl.</returns>
		protected virtual DragIndicatorControl CreateDragIndicatorControl()
		{
			return new DragIndicatorControl();
		}

		/// <summary>
		/// Returns null off Windows, or when creating the form throws a SecurityException. The
		/// caller then hosts the indicator as a child control.
		/// </summary>
		private Form CreateForm()
		{
			// Off Windows (Mono) a form that is shown takes the focus, which ends the mouse
			// capture of the control the drag started in; the indicators are then child
			// controls of that control's form instead (see VerifyParent).
			if ( !NativeWindowMethods.IsWindows )
				return null;

			try
			{
				System.Security.Permissions.SecurityPermission sp;

				sp = new System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );

				// assert that we can create a form
				sp.Assert();

				return this.CreateIndicatorForm();
			}
			catch ( System.Security.SecurityException )
			{
				return null;
			}
		}

		private Form CreateIndicatorForm()
		{	
			return new IndicatorForm();				
		}	
	
		/// <summary>
		/// Prefers the containing form. If FindForm returns null or throws, walks Parent up to the
		/// topmost control. Returns null only for a null source.
		/// </summary>
		private static Control GetRootParentControl( Control sourceControl )
		{
			if ( null == sourceControl )
				return null;				

			Control control = null;

			try
			{
				control = sourceControl.FindForm();
			}
			catch ( System.Security.SecurityException )
			{
			}

			if ( null == control )
			{
				control = sourceControl;

				try
				{
					while ( null != control.Parent )
						control = control.Parent;
				}
				catch ( System.Security.SecurityException )
				{
				}
			}

			return control;

		}

		/// <summary>
		/// Hides the drag indicator
		/// </summary>
		public void HideDragIndicator()
		{
            // Returns after hiding the form. The control stays Visible, so it shows again together
            // with the form.
            if ( null != this.dragIndicatorForm )
            {
                this.dragIndicatorForm.Visible = false;
                return;
            }

            if ( null != this.dragIndicator )
                this.dragIndicator.Visible = false;														
		}

		/// <summary>
		/// Hides the drop indicator
		/// </summary>
		public void HideDropIndicator()
		{
            if ( null != this.dropIndicatorForm )
            {
                this.dropIndicatorForm.Visible = false;
                return;
            }

            if ( null != this.dropIndicator )
                this.dropIndicator.Visible = false;														
		}

		/// <summary>
		/// Initializes the display information for the drag indicator.
		/// </summary>
		/// <param name="element">The object that represents the specific 'place' that is being dragged. 
		/// Typically you will initialize this with something that supplies visual display information for the Element being dragged.
		/// IE, a UIElement, or the AppearanceData if you will only be displaying a colored rectangle and some text.</param>
		public void InitializeDragIndicator( UIElement element )
		{
			// A null element with no indicator yet is ignored and nothing is created. Otherwise
			// the property creates the indicator on first use.
			if ( null == element && null == this.dragIndicator )
				return;		
		
			this.DragIndicator.Initialize( element );
		}

		/// <summary>
		/// Initializes the display information for the drop indicator.
		/// </summary>
		/// <param name="brush">The brush to use to paint drop indicators.</param>
		public void InitializeDropIndicator( Brush brush )
		{
			this.DropIndicator.Brush = brush;			
		}

        /// <summary>
        /// Any control other than the drag indicator counts as the drop indicator.
        /// </summary>
        private bool IsInSeparateForm( Control indicatorControl )
        {
            if ( indicatorControl == this.dragIndicator )
                return this.dragIndicatorForm != null;

            return this.dropIndicatorForm != null;
        }

        /// <summary>
        /// Disposes of the resources allocated by the manager.
        /// </summary>
        protected override void OnDispose()
        {
            // Forms are disposed first. A form disposes its child controls, so an indicator may
            // already be disposed below.
            if ( null != this.dropIndicatorForm )
            {
                this.dropIndicatorForm.Dispose();
                this.dropIndicatorForm = null;
            }

            if ( null != this.dropIndicator )
            {
				if ( ! this.dropIndicator.IsDisposed && 
					! this.dropIndicator.Disposing )
					this.dropIndicator.Dispose();
				
				this.dropIndicator = null;
            }

            if ( null != this.dragIndicatorForm )
            {
                this.dragIndicatorForm.Dispose();
                this.dragIndicatorForm = null;
            }

            if ( null != this.dragIndicator )
            {
				if ( ! this.dragIndicator.IsDisposed && 
					 ! this.dragIndicator.Disposing )
					this.dragIndicator.Dispose();				
		
				this.dragIndicator = null;
            }

			this.dropSource = null;
			this.indicatorParent = null;
        }
        
		/// <summary>
		/// Makes the drag indicator visible
		/// </summary>
		public void ShowDragIndicator()
		{
            this.ShowDragIndicator( Control.MousePosition );
		}
		/// <summary>
		/// Makes the drag indicator visible.
		/// </summary>
		/// <param name="mouseLocation">The current mouse location.</param>
		public void ShowDragIndicator( Point mouseLocation )
		{		
			// hook up the indicator to it's parent (if it is missing).
			this.VerifyParent( this.DragIndicator );			

			// This is a screen point. It is converted to client coordinates only when the
			// indicator is hosted as a child control.
			Point pt = mouseLocation;

            if ( null != this.indicatorParent )
				pt = this.indicatorParent.PointToClient( pt );

			// The offset is applied after the conversion, so a mouse at client (100,50) with
			// offset (8,16) puts the indicator at (108,66).
			pt.Offset( this.offset.X, this.offset.Y );			

			// move the drag indicator to the appropriate location.
            if ( null != this.dragIndicatorForm )
            {
                if ( ! this.dragIndicatorForm.Visible )
                {
                    this.ShowForm( this.dragIndicatorForm, new Rectangle( pt, this.dragIndicator.Size ) );						
					// When the assert is refused, ShowForm only sets Bounds, so the form is also
					// made visible here.
					this.dragIndicatorForm.Visible = true;
                }
                else if ( this.dragIndicatorForm.Location != pt )
                    this.dragIndicatorForm.Location	= pt;
       
                // The region is copied only once, as a clone, so the form and the control do not
                // share one Region object.
                if ( null == this.dragIndicatorForm.Region && null != this.dragIndicator.Region )
                {					
                    Region region = this.dragIndicator.Region.Clone();

                    this.dragIndicatorForm.Region = region;
                }															
            }
            else
            {
                if ( this.dragIndicator.Location != pt )
				    this.dragIndicator.Location	= pt;
            }

			// Also needed when the indicator is hosted in a form, since the form shows the control
			// as its child.
			if ( ! this.dragIndicator.Visible )
                this.dragIndicator.Visible = true;
        }

		/// <summary>
		/// Shows the drop indicator
		/// </summary>
		/// <param name="dropRect">Rectangle representing the locaton of the pending drop.</param>
		/// <param name="alignment">The alignment of the indicator relative to the drop rectangle.</param>
		public void ShowDropIndicator( Rectangle dropRect, IndicatorAlignment alignment )
		{
			this.VerifyParent( this.DropIndicator );			

			// if we need to change the orientation, or when the size of the dragged
			// item changes, repaint...
			// 
			bool isSameOrientation = this.DropIndicatorOrientation != this.DropIndicator.Orientation;
			// Both flags are true when the orientation or the dragged item's size differs from
			// what the indicator was built for.
			bool isSameLength = this.DropIndicator.ItemSize != dropRect.Size;				

			if ( isSameOrientation || isSameLength )
			{
                // Hidden so that it is shown again through ShowForm below, with its new size and
                // z-order.
                if ( null != this.dropIndicatorForm )
                    this.dropIndicatorForm.Visible = false;
                
                this.DropIndicator.Orientation = this.DropIndicatorOrientation;
				this.DropIndicator.ItemSize = dropRect.Size;
			}			

			// The returned location is treated as screen coordinates.
			Point pt = this.DropIndicator.GetDropIndicatorLocation( dropRect, alignment );			

            if ( null != this.indicatorParent )
                pt = this.indicatorParent.PointToClient( pt );
                
            if ( null != this.dropIndicatorForm )
			{
				// The form's region follows the indicator's whenever its shape may have changed,
				// or the first time the indicator has a region.
				if ( isSameOrientation || isSameLength || ( null == this.dropIndicatorForm.Region && null != this.dropIndicator.Region ) )
				{
					if ( null != this.dropIndicator.Region )
					{
						Region newRegion = this.dropIndicator.Region.Clone();

						this.dropIndicatorForm.Region = newRegion;
					}
				}
				
				if ( ! this.dropIndicatorForm.Visible )
				{
					this.ShowForm( this.dropIndicatorForm, new Rectangle( pt, this.dropIndicator.Size ) );

					if ( ! this.dropIndicatorForm.Visible )
						this.dropIndicatorForm.Visible = true;
				}
				else
				{
					// Moves or resizes the form only when its bounds differ, which avoids
					// redundant window calls.
					Rectangle dropIndicatorBounds = new Rectangle( pt, this.dropIndicator.Size );
					if ( dropIndicatorBounds != this.dropIndicatorForm.Bounds )
						this.dropIndicatorForm.Bounds = dropIndicatorBounds;
				}
			}
			else
			{
				if ( this.dropIndicator.Location != pt )
					this.dropIndicator.Location	= pt;		
			}

			if ( ! this.dropIndicator.Visible )
				this.dropIndicator.Visible = true;
		}

		/// <summary>
		/// If the assert is refused, only the bounds are set. Placement without activation and the
		/// z-order are then not applied.
		/// </summary>
		private void ShowForm( Form form, Rectangle rect )
		{
			try
			{
				System.Security.Permissions.SecurityPermission sp;

				sp = new System.Security.Permissions.SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );

				// assert that we can position the form
				sp.Assert();
				
				this.ShowFormUnsafe(form, rect);
			}
			catch ( System.Security.SecurityException )
			{
				if ( null != form && ! form.IsDisposed && ! form.Disposing )
					form.Bounds = rect;
			}

		}

		/// <summary>
		/// The drag form goes topmost. The drop form is inserted after the visible drag form, so it
		/// sits directly below the drag indicator. Forms of other types are ignored.
		/// </summary>
		private void ShowFormUnsafe( Form form, Rectangle rect )
		{
			IndicatorForm indicatorForm = form as IndicatorForm;

			if ( null == indicatorForm )
				return;
		
			// if the drop indicator is being show and the handle for the drag indicator
			// is valid, insert the drop indicator after the drag indicate
			if ( indicatorForm == this.dragIndicatorForm ||
				null == this.dragIndicatorForm || 
				!this.dragIndicatorForm.IsHandleCreated || 
				!this.dragIndicatorForm.Visible )
			{				
				// use -1 to represent HWND_TOPMOST
				indicatorForm.Show( rect, -1 );
			}
			else
			{												 
				indicatorForm.Show( rect, this.dragIndicatorForm.Handle.ToInt32() );
			}
		}


		/// <summary>
		/// Hosts indicatorControl either in its own top-level form or as a front-most child of the
		/// drop source's root control. A control already in a form is never reparented.
		/// </summary>
		private void VerifyParent( Control indicatorControl )
		{
			// check to see if we're being shown in a separate window at either 
            // something wasn't initialized or something hasn't changed...
			if ( ! this.hasDropSourceChanged && ( this.IsInSeparateForm(indicatorControl) || ( this.indicatorParent != null && indicatorControl.Parent == indicatorParent ) ) )
				return;   

            
            // well, there's a problem if we're a seperate form and we try to reparent
            // so we should just bail in that scenario.
            if ( this.IsInSeparateForm(indicatorControl) )
                return;
			
			// If there is no parent at all, try to (and if it fails fall through to 
            // see if valid parent of the dropSource can be gotten) create a form on
            // which we can display the indicator...
            //
            if ( null == indicatorControl.Parent )
            {
                // Only tried for a control with no parent. A null form falls through to the
                // child-control path.
                Form form = this.CreateForm();
    								
                if (form != null)
                {
                    indicatorControl.Parent	= form;
                    // The form takes the indicator's size, so the indicator fills it.
                    form.Size = indicatorControl.Size;

                    if ( indicatorControl == this.dragIndicator )															
                        this.dragIndicatorForm = form;
                    else
                        this.dropIndicatorForm = form;
									
                    // no need to do anything more with the form
                    return;
                }
            }        

			// if something has changed, we need to update
			if ( null == this.indicatorParent )
				this.indicatorParent = GetRootParentControl( this.dropSource );
		
			// it's base parent changed...we need to reparent the indicator so something doesn't go wrong
			if ( null == indicatorControl.Parent || this.indicatorParent.Parent != indicatorParent )
				indicatorControl.Parent = this.indicatorParent;
		
			// bring the indicator to the front, this will make it
			// it display over all of the other child controls of the parent
			indicatorControl.BringToFront();
				
			// This flag is shared by both indicators. The other one is still reparented, because
			// the early return also requires its Parent to be indicatorParent.
			this.hasDropSourceChanged = false;
		}

		// a simple form to hold the drag indicator.
		private class IndicatorForm : Form
		{
			private const int SWP_NOSIZE = 0x0001;
			private const int SWP_NOACTIVATE = 0x0010;
			private const int SW_SHOWNA = 8;

			internal IndicatorForm()
			{
				this.ControlBox = false;
				this.ShowInTaskbar = false;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.HelpButton = false;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

                // Not selectable and without standard click handling, so the form takes no part in
                // focus.
                this.SetStyle(ControlStyles.Selectable, false);
                this.SetStyle(ControlStyles.StandardClick, false);
                this.SetStyle(ControlStyles.UserMouse, true);

                // Opaque with all painting in WM_PAINT, so there is no background erase and the
                // hosted indicator supplies the pixels.
                this.SetStyle(ControlStyles.Opaque, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			}

			internal void Show( Rectangle rect, int insertAfter ) 
			{
				// Skips the window calls when the form is already shown at these bounds.
				if ( this.Visible && rect == this.Bounds )
					return;
					
				// Width and height are passed only when the size changes; otherwise SWP_NOSIZE
				// keeps the current size and the zeros are ignored. SWP_NOACTIVATE leaves
				// activation where it is.
				if ( rect.Size != this.Size )
				{
                    NativeWindowMethods.SetWindowPos( this.Handle.ToInt32(), insertAfter, rect.X, rect.Y, rect.Width, rect.Height,
												SWP_NOACTIVATE );
				}
                else
                    NativeWindowMethods.SetWindowPos( this.Handle.ToInt32(), insertAfter, rect.X, rect.Y, 0, 0,
                                                SWP_NOSIZE |
                                                SWP_NOACTIVATE );

                // SW_SHOWNA shows the window without activating it, which Form.Show would not
                // avoid.
                NativeWindowMethods.ShowWindow( this.Handle.ToInt32(), SW_SHOWNA );							
			}				
		}		
    }
}
