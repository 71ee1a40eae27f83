using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// A UI element that can be resized by clicking and dragging.
    /// </summary>
    public class AdjustableUIElement : UIElement
    {
        #region Private Members

        /// <summary>
        /// mouseData is non-null only while a drag is in progress: from a mouse-down that starts
        /// one until the mouse-up or capture abort that ends it. The bar and move methods test it
        /// first.
        /// </summary>
        private MouseCaptureData mouseData;
		private bool supportsUpDownAdjustments;
		private bool supportsLeftRightAdjustments;

		/// <summary>
		/// True if the last up/down hit test found the point in the bottom border.
		/// </summary>
		protected bool initialUpDownAdjustmentPointInBottomBorder = true;

		/// <summary>
		/// True if the last left/right hit test found the point in the right border.
		/// </summary>
		protected bool initialLeftRightAdjustmentPointInRightBorder = true;

		/// <summary>
		/// Holds the handlers of the ElementAdjusted event. OnElementAdjusted invokes it.
		/// </summary>
		private UIElementAdjustedEventHandler elementAdjustedDelegate = null;

		#endregion Private Members

		#region Virtual properties

        /// <summary>
        /// Returns true if we're willing to accommodate up/down resizes,
        /// false otherwise.
        /// </summary>
        protected bool SupportsUpDownAdjustments
        {
            get
            {
                return this.supportsUpDownAdjustments;
            }
        }

		/// <summary>
		/// Returns true if we'll respond to up/down adjustments that start in the top border.
		/// </summary>
		protected virtual bool SupportsUpDownAdjustmentsFromTopBorder
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true if we'll respond to up/down adjustments that start in the bottom border.
		/// </summary>
		protected virtual bool SupportsUpDownAdjustmentsFromBottomBorder
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Returns true if we're willing to accommodate left/right resizes,
        /// false otherwise.
        /// </summary>
        protected bool SupportsLeftRightAdjustments
        {
            get
            {
                return this.supportsLeftRightAdjustments;
            }
        }

		/// <summary>
		/// Returns true if we'll respond to left/right adjustments that start in the left border.
		/// </summary>
		protected virtual bool SupportsLeftRightAdjustmentsFromLeftBorder
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true if we'll respond to left/right adjustments that start in the right border.
		/// </summary>
		protected virtual bool SupportsLeftRightAdjustmentsFromRightBorder
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Returns true if we should draw a bar that shows where the user's sizing operation will
        /// place the border. Should return false if we do our own drawing while sizing.
        /// </summary>
        protected virtual bool DrawAdjustmentBarWhileSizing
        {
            get
            {
                // Overrides should keep this value fixed for a whole drag. A bar is erased only by
                // inverting it a second time, so a change between two inversions leaves a bar on
                // screen or inverts a clean area.
                return true;
            }
        }
        #endregion Virtual properties

        #region Overridden properties
        /// <summary>
        /// Override that returns true,
        /// because this element is adjustable.
        /// </summary>
        public override bool Adjustable
        {
            get
            {
                return true;
            }
        }
        #endregion Overridden properties

        #region Constructors
        /// <summary>
        /// Constructor. Takes a parent and bools indicating whether we should
        /// resize horizontally and vertically.
        /// </summary>
        public AdjustableUIElement(UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments) : base( parent )
        {
            this.supportsLeftRightAdjustments = supportsLeftRightAdjustments;
            this.supportsUpDownAdjustments = supportsUpDownAdjustments;
            this.mouseData = null;

            // A parent is required because GetAdjustmentRange reads the parent's rectangle and
            // ApplyAdjustment dirties its child elements.
            if( parent == null )
                throw new ArgumentNullException();
		}

		#endregion Constructors

		#region Sizing Support

        #region New
        /// <summary>
        /// Virtual method used to determine whether we're willing too accommodate
        /// an up/down adjustment at the specified point. This base class supports
        /// both top and bottom border adjustments (this eases layout code when we're
        /// trying to size rows that are adjacent to one another).
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public virtual bool SupportsUpDownAdjustmentsFromPoint( Point point )
        {
            // Besides answering, this records in initialUpDownAdjustmentPointInBottomBorder which
            // border was hit. GetAdjustableCursor, GetAdjustmentRange and OnMouseDown read that
            // field right after calling here. On a miss the field keeps its previous value.
            if( !this.SupportsUpDownAdjustments ||
                !this.Adjustable )
            {
                return false;
            }

            Rectangle bottomRect = this.rectValue;
            Rectangle topRect = this.rectValue;

            if( this.SupportsUpDownAdjustmentsFromBottomBorder )
            {
                // A 5-pixel band around the bottom edge, 3 rows inside and 2 outside. E.g. Y = 10
                // and Height = 20 give rows 27 to 31, since Contains excludes the band's own
                // bottom edge.
                bottomRect.Offset( 0, bottomRect.Height - 3 );
                bottomRect.Height = 5;
            }

            if( this.SupportsUpDownAdjustmentsFromTopBorder )
            {
                // A band around the top edge, rows Y-3 to Y+1: 3 outside and 2 inside. E.g. Y = 10
                // gives rows 7 to 11.
                topRect.Offset( 0, -3 );
                topRect.Height = 5;
            }

            bool supports = false;

            if( this.SupportsUpDownAdjustmentsFromBottomBorder &&
                bottomRect.Contains( point ) )
            {
                supports = true;
                this.initialUpDownAdjustmentPointInBottomBorder = true;
            }

            // This is tested after the bottom band. When a short element puts the point in both
            // bands, the top border wins.
            if( this.SupportsUpDownAdjustmentsFromTopBorder &&
                topRect.Contains( point ) )
            {
                supports = true;
                this.initialUpDownAdjustmentPointInBottomBorder = false;
            }

            return supports;
        }

        /// <summary>
        /// Virtual method used to determine whether we're willing too accommodate
        /// a left/right adjustment at the specified point. This base class supports
        /// both right and left border adjustments (this eases layout code when we're
        /// trying to size columns that are adjacent to one another).
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public virtual bool SupportsLeftRightAdjustmentsFromPoint( Point point )
        {
            // Same scheme as SupportsUpDownAdjustmentsFromPoint, horizontally. The hit border is
            // recorded in initialLeftRightAdjustmentPointInRightBorder and kept unchanged on a
            // miss.
            if( !this.SupportsLeftRightAdjustments ||
                !this.Adjustable )
            {
                return false;
            }

            Rectangle leftRect = this.rectValue;
            Rectangle rightRect = this.rectValue;
            
            if(this.SupportsLeftRightAdjustmentsFromRightBorder)
            {
				rightRect.Offset(rightRect.Width - 3, 0);
                rightRect.Width = 5;
            }

            if(this.SupportsLeftRightAdjustmentsFromLeftBorder)
            {
				leftRect.Offset(-3, 0);
                leftRect.Width = 5;
            }

            bool supports = false;

            if( this.SupportsLeftRightAdjustmentsFromRightBorder &&
                rightRect.Contains( point ) )
            {
                supports = true;
                this.initialLeftRightAdjustmentPointInRightBorder = true;
            }

            // This is tested after the right band, so the left border wins when the point lies in
            // both bands.
            if( this.SupportsLeftRightAdjustmentsFromLeftBorder &&
                leftRect.Contains( point ) )
            {
                supports = true;
                this.initialLeftRightAdjustmentPointInRightBorder = false;
            }

            return supports;
        }
        #endregion New

        #region PointInAdjustableArea
        /// <summary>
        /// Overridden. If the point is in a resizing area, return true, else
        /// return false.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool PointInAdjustableArea( Point point )
        {
            // The || short-circuits. When the left/right test hits, the up/down test does not run
            // and its border field is not updated.
            return ( this.SupportsLeftRightAdjustmentsFromPoint( point ) ||
                     this.SupportsUpDownAdjustmentsFromPoint( point ) );
        }
        #endregion PointInAdjustableArea

        #region GetAdjustableCursor
        /// <summary>
        /// Overridden. Returns a resizing cursor if point is in a resizing area,
        /// else returns null.
        /// </summary>
        public override Cursor GetAdjustableCursor( Point point )
        {
            // Both hit tests run before the border fields are read, so the corner case sees fresh
            // values for both.
            if( this.SupportsLeftRightAdjustmentsFromPoint( point ) )
            {
                if( this.SupportsUpDownAdjustmentsFromPoint( point ) )
                {                    
                    // Corners: bottom-right and top-left drag along one diagonal (NWSE),
                    // bottom-left and top-right along the other (NESW).
                    if( this.initialUpDownAdjustmentPointInBottomBorder && this.initialLeftRightAdjustmentPointInRightBorder )
                    {
                        return Cursors.SizeNWSE;
                    }
                    else if( this.initialUpDownAdjustmentPointInBottomBorder && !this.initialLeftRightAdjustmentPointInRightBorder )
                    {
                        return Cursors.SizeNESW;
                    }
                    else if( !this.initialUpDownAdjustmentPointInBottomBorder && this.initialLeftRightAdjustmentPointInRightBorder )
                    {
                        return Cursors.SizeNESW;
                    }
                    else
                    {
                        return Cursors.SizeNWSE;
                    }
                }
                else
                {
                    return Cursors.SizeWE;
                }
            }
            else if( this.SupportsUpDownAdjustmentsFromPoint( point ) )
            {
                return Cursors.SizeNS;                
            }

            return null;
        }
        #endregion GetAdjustableCursor

        #region GetAdjustmentRange
        /// <summary>
        /// Returns structure that identifies how much the item can be
        /// resized up, down, left and right as well as bars that show the limits
        /// of resizing.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="range"></param>
        public override void GetAdjustmentRange( Point point, out UIElementAdjustmentRangeParams range )
        {
            // Deltas are relative to the press point, with negative meaning up or left. A
            // direction whose hit test fails keeps the values of this new range.
            range = new UIElementAdjustmentRangeParams();

            Rectangle bottomRect = this.Rect;
            Rectangle parentRect = this.Parent.Rect;

            if( this.SupportsUpDownAdjustmentsFromPoint( point ) )
            {
                if( this.initialUpDownAdjustmentPointInBottomBorder )
                {
                    // The bottom border may move up until 1 pixel of height is left, and down to
                    // the parent's bottom. E.g. Height 20 gives maxDeltaUp -19.
                    range.maxDeltaUp = -( bottomRect.Height - 1 );
                    range.maxDeltaDown = parentRect.Bottom - bottomRect.Bottom;

                    range.upDownAdjustmentBar.Width = parentRect.Width;
                    range.upDownAdjustmentBar.Height = 0;
                    // The bar is a zero-height line across the parent's full width at the
                    // element's bottom edge, so InvertHorizontalBar draws it as a line.
                    range.upDownAdjustmentBar.Offset( parentRect.Left, bottomRect.Bottom );
                }
                else
                {
                    // From the top border: up as far as the parent's top, and down until 1 pixel
                    // of height is left.
                    range.maxDeltaUp = -( bottomRect.Top - parentRect.Top );
                    range.maxDeltaDown = bottomRect.Height - 1;

                    range.upDownAdjustmentBar.Width = parentRect.Width;
                    range.upDownAdjustmentBar.Height = 0;
                    range.upDownAdjustmentBar.Offset( parentRect.Left, bottomRect.Top );
                }
            }

            if( this.SupportsLeftRightAdjustmentsFromPoint( point ) )
            {
                if( this.initialLeftRightAdjustmentPointInRightBorder )
                {
                    // Same limits as the vertical case: shrink to 1 pixel of width, or grow to the
                    // parent's right edge.
                    range.maxDeltaLeft = -( bottomRect.Width - 1 );
                    range.maxDeltaRight = parentRect.Right - bottomRect.Right;

                    range.leftRightAdjustmentBar.Height = parentRect.Height;
                    range.leftRightAdjustmentBar.Width = 0;
                    range.leftRightAdjustmentBar.Offset( bottomRect.Right, parentRect.Top + 1 );
                }
                else
                {
                    range.maxDeltaLeft = -( bottomRect.Left - parentRect.Left );
                    range.maxDeltaRight = bottomRect.Width - 1;

                    range.leftRightAdjustmentBar.Height = parentRect.Height;
                    range.leftRightAdjustmentBar.Width = 0;
                    range.leftRightAdjustmentBar.Offset( bottomRect.Left, parentRect.Top + 1 );
                }
            }
        }
        #endregion GetAdjustmentRange		
		
		#region BeginSizing
        /// <summary>
        /// Virtual method used to determine whether we should start a sizing operation
        /// based on the parameters of a mouse message. This can be subclassed to reject
        /// left or right mouse button clicks, for example.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected virtual bool CanStartAdjustment( MouseEventArgs e )
        {
            // Returning false makes OnMouseDown return false without starting a drag or capturing
            // the mouse.
            return true;
        }
        #endregion BeginSizing		
        
        #region OnSizingStart
        /// <summary>
        /// Virtual method called when the element sizing data is initialized, indicating
        /// that an adjustment will soon start.
        /// </summary>
        /// <param name="isUpDownAdjustment"></param>
        /// <param name="initialUpDownAdjustmentPointInBottomBorder"></param>
        /// <param name="isLeftRightAdjustment"></param>
        /// <param name="initialLeftRightAdjustmentPointInRightBorder"></param>
        protected virtual void OnElementAdjustmentStart( bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder )
        {
        }
        #endregion OnSizingStart

        #region InvertBar
        /// <summary>
        /// Inverts the horizontal line that tells the user where the resulting
        /// horizontal position will occur.
        /// </summary>
        protected void InvertHorizontalBar()
        {
            // Inversion is reversible: a second inversion at the same place erases the bar. Calls
            // therefore come in pairs: mouse-down draws, each move erases and redraws, and
            // mouse-up or abort erases.
            if( this.mouseData != null &&
                this.DrawAdjustmentBarWhileSizing )
            {
                // No bar is drawn for a direction with no room to move either way.
                if( this.mouseData.range.maxDeltaUp != 0 ||
                    this.mouseData.range.maxDeltaDown != 0 )
                {
                    // A zero-height bar is drawn as a line, a taller one as a filled rectangle.
                    if( this.mouseData.range.upDownAdjustmentBar.Height < 1 )
                        this.InvertLine( this.mouseData.range.upDownAdjustmentBar );
                    else
                        this.InvertRect( this.mouseData.range.upDownAdjustmentBar );
                }
            }
        }

        /// <summary>
        /// Inverts the vertical line that tells the user where the resulting 
        /// vertical position will occur.
        /// </summary>
        protected void InvertVerticalBar()
        {
            if( this.mouseData != null &&
                this.DrawAdjustmentBarWhileSizing )
            {
                if( this.mouseData.range.maxDeltaLeft != 0 ||
                    this.mouseData.range.maxDeltaRight != 0 )
                {
                    if( this.mouseData.range.leftRightAdjustmentBar.Width < 1 )
                        this.InvertLine( this.mouseData.range.leftRightAdjustmentBar );
                    else
                        this.InvertRect( this.mouseData.range.leftRightAdjustmentBar );
                }
            }
        }

        /// <summary>
        /// Inverts a rectangle. Normally is called from InvertHorizontalBar and
        /// InvertVerticalBar.
        /// </summary>
        /// <param name="rect"></param>
        protected virtual void InvertRect( Rectangle rect )
        {
            // ControlPaint draws in screen coordinates, so the rectangle is converted from the
            // control's client coordinates.
            ControlPaint.FillReversibleRectangle( 
                this.Control.RectangleToScreen( rect ),
                Color.Black );
        }

        /// <summary>
        /// Inverts a line drawn from the point in the X,Y dimensions of the
        /// rect. Normally is called from InvertHorizontalBar and
        /// InvertVerticalBar.
        /// </summary>
        /// <param name="rect"></param>
        protected virtual void InvertLine( Rectangle rect )
        {
            // The line runs from the top-left corner by the rectangle's size. A zero-width bar
            // gives a vertical line of its height, and a zero-height bar a horizontal line of its
            // width.
            Point pt1 = this.Control.RectangleToScreen( rect ).Location;
            Point pt2 = pt1;
            pt2.Offset( rect.Width, rect.Height );

            ControlPaint.DrawReversibleLine( pt1, pt2, Color.Black );
        }
        #endregion InvertBar

        #region OnMouseDown
        /// <summary>
        /// Overridden. A press of the left button in the adjustable area starts a sizing
        /// operation: the start point and the adjustment range are kept, the adjustment
        /// bars are drawn and the mouse is captured for this element.
        /// </summary>
        /// <param name="e">MouseEventArgs structure.</param>
        /// <param name="adjustableArea">True if the press is in the adjustable area of the element.</param>
        /// <param name="captureMouseForElement">Set to this element to capture the mouse.</param>
        /// <returns>True if a sizing operation was started.</returns>
        protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            Point point = new Point( e.X, e.Y );

            if( !adjustableArea )
                return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            // other presses in the adjustable area reach the element under the mouse the usual way
            //
            if( e.Button != MouseButtons.Left || !this.CanStartAdjustment( e ) )
                return false;

            // The hit tests also set the border fields passed to OnElementAdjustmentStart. Each
            // field is meaningful only when its direction flag is true.
            bool isUpDownAdjustment = this.SupportsUpDownAdjustmentsFromPoint( point );
            bool isLeftRightAdjustment = this.SupportsLeftRightAdjustmentsFromPoint( point );

            // From here until mouse-up or capture abort, a non-null mouseData marks the drag as in
            // progress.
            this.mouseData = new MouseCaptureData();
            this.mouseData.originalCapturePoint = point;
            this.GetAdjustmentRange( point, out this.mouseData.range );

            this.OnElementAdjustmentStart( isUpDownAdjustment, this.initialUpDownAdjustmentPointInBottomBorder,
                isLeftRightAdjustment, this.initialLeftRightAdjustmentPointInRightBorder );

            // This draws the bars at their start positions. OnMouseUp or OnCaptureAborted inverts
            // them again to erase them.
            this.InvertHorizontalBar();
            this.InvertVerticalBar();

            captureMouseForElement = this;
            return true;
        }
        #endregion OnMouseDown

        #region OnMouseMove
        /// <summary>
        /// Overridden. If there is sizing data in memory,
        /// this moves the adjustment bars within the allowed range.
        /// </summary>
        /// <param name="e">MouseEventArgs structure.</param>
        protected internal override void OnMouseMove( MouseEventArgs e )
        {
            // Moves with no drag in progress are ignored.
            if( this.mouseData == null )
                return;

            // The delta from the press point is clamped per axis: negatives to maxDeltaLeft/Up,
            // positives to maxDeltaRight/Down. E.g. a press at X 100, the mouse at X 40 and
            // maxDeltaLeft -19 give -19.
            Point pt = new Point( e.X - this.mouseData.originalCapturePoint.X,
                                            e.Y - this.mouseData.originalCapturePoint.Y );

            if( pt.X < 0 )
            {
                if( pt.X < this.mouseData.range.maxDeltaLeft )
                    pt.X = this.mouseData.range.maxDeltaLeft;
            }
            else
            {
                if( pt.X > this.mouseData.range.maxDeltaRight )
                    pt.X = this.mouseData.range.maxDeltaRight;
            }

            if( pt.Y < 0 )
            {
                if( pt.Y < this.mouseData.range.maxDeltaUp )
                    pt.Y = this.mouseData.range.maxDeltaUp;
            }
            else
            {
                if( pt.Y > this.mouseData.range.maxDeltaDown )
                    pt.Y = this.mouseData.range.maxDeltaDown;
            }

            // An exception from a handler is swallowed. lastDelta then keeps its previous value.
            try
            {
                // The handlers move the bars by the change from lastDelta, so lastDelta must still
                // hold the previous delta here. It is updated only after both handlers have run.
                if( pt.X != this.mouseData.lastDelta.X )
                    this.OnNewDeltaX( pt.X );

                if( pt.Y != this.mouseData.lastDelta.Y )
                    this.OnNewDeltaY( pt.Y );

                this.mouseData.lastDelta = pt;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called by OnMouseMove, just after we establish that the sizing
        /// data is in memory and that the
        /// mouse is still within its resizing bounds.
        /// </summary>
        /// <param name="newDeltaX"></param>
        protected virtual void OnNewDeltaX( int newDeltaX )
        {
            // just move the bar left/right; overrides may do more.
            //
            this.InvertVerticalBar();
            // Erase at the old position, move by the change since the last delta, then redraw.
            // E.g. lastDelta.X 4 and newDeltaX 10 move the bar 6 pixels right.
            this.mouseData.range.leftRightAdjustmentBar.Offset( newDeltaX - this.mouseData.lastDelta.X, 0 );
            this.InvertVerticalBar();
        }

        /// <summary>
        /// Called by OnMouseMove, just after we establish that the sizing
        /// data is in memory and that the
        /// mouse is still within its resizing bounds.
        /// </summary>
        /// <param name="newDeltaY"></param>
        protected virtual void OnNewDeltaY( int newDeltaY )
        {
            // just move the bar up/down; overrides may do more.
            //
            this.InvertHorizontalBar();
            // Same erase, move and redraw as OnNewDeltaX, vertically.
            this.mouseData.range.upDownAdjustmentBar.Offset( 0, newDeltaY - this.mouseData.lastDelta.Y );
            this.InvertHorizontalBar();
        }
        #endregion OnMouseMove

        #region OnMouseUp
        /// <summary>
        /// Overridden. If there is resizing
        /// data in memory at the time of the mouse-up, this
        /// calls ApplyAdjustment() and OnElementAdjusted() and then discards the 
        /// data.
        /// </summary>
        /// <param name="e">MouseEventArgs structure.</param>
        protected internal override bool OnMouseUp( MouseEventArgs e )
        {
            if( this.mouseData != null )
            {
                // The bars are erased before the resize. The applied delta is the last clamped one
                // from OnMouseMove, not the mouse-up position.
                this.InvertHorizontalBar();
                this.InvertVerticalBar();
                this.ApplyAdjustment( this.mouseData.lastDelta );
                this.OnElementAdjusted( this.mouseData.lastDelta );
                // mouseData is cleared last, so InvertHorizontalBar and InvertVerticalBar still
                // act when called from ApplyAdjustment or OnElementAdjusted overrides.
                this.mouseData = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Virtual method that does the resizing of the element.
        /// </summary>
        /// <param name="delta"></param>
        public virtual void ApplyAdjustment( Point delta )
        {
            // resize the horizontal border
            //
            Rectangle rect = this.Rect;
            // Only the size changes and Location stays. E.g. Width 100 and delta.X -19 give 81.
            rect.Width = rect.Width + delta.X;
            rect.Height = rect.Height + delta.Y;
            this.rectValue = rect;

            // invalidate the parent's child elements, so they get resized
            // on their next positioning.
            //
            this.Parent.DirtyChildElements();
        }

        /// <summary>
        /// Virtual method called when a sizing operation is aborted.
        /// </summary>
        public virtual void OnElementAdjustmentAborted()
        {
        }
        #endregion OnMouseUp
		#endregion Sizing Support

		#region OnElementAdjusted
        /// <summary>
        /// Called after a successful sizing operation. Can be overridden to allow for
        /// validation. Otherwise, raises the ElementAdjusted event.
        /// </summary>
        public virtual void OnElementAdjusted( Point delta )
        {
            // Notify the control, if there is one.
            if( this.elementAdjustedDelegate != null )
            {
                // The event is raised only when the element has a control, which is passed as the
                // sender.
                Control control = this.Control;
				
                if( control != null) 
                {
					this.elementAdjustedDelegate( control, new UIElementAdjustedEventArgs(this, delta) );
                }
            }
        }
        #endregion OnElementAdjusted

		#region OnCaptureAborted
		/// <summary>
		/// Overridden. If there is a sizing operation in progress when we're asked to
		/// abort the capture, it should clean everything up.
		/// </summary>
        protected internal override void OnCaptureAborted()
		{
			// This does the same erase as OnMouseUp, but nothing is applied and no ElementAdjusted
			// event is raised.
			if(this.mouseData != null) 
			{
				// Call the virtual method that does the work
				//
				InvertHorizontalBar();
				InvertVerticalBar();
				OnElementAdjustmentAborted();
				this.mouseData = null;
			}
		}

		#endregion OnCaptureAborted

        #region MouseCaptureData Class
        // class that hangs on to whatever data we need during a resizing process
        //
        private class MouseCaptureData
        {
            internal Point originalCapturePoint;
            /// <summary>
            /// lastDelta starts at (0, 0), which matches the bars as drawn at mouse-down.
            /// </summary>
            internal Point lastDelta;
            internal UIElementAdjustmentRangeParams range = new UIElementAdjustmentRangeParams();
        }
        #endregion MouseCaptureData Class

        #region ElementAdjusted event
        /// <summary>
        /// AdjustableUIElement sizing
        /// </summary>
        public event UIElementAdjustedEventHandler ElementAdjusted
		{
			add 
			{
				// The null branch and += give the same delegate. Handlers run in the order they
				// were added.
				if(this.elementAdjustedDelegate == null)
					this.elementAdjustedDelegate = value;
				else
					this.elementAdjustedDelegate += value;
			}
			remove 
			{
				// Removing a handler that was never added leaves the list unchanged.
				if(this.elementAdjustedDelegate != null)
					this.elementAdjustedDelegate -= value;
			}
		}
		#endregion OnSizingEnd		
    }
}
