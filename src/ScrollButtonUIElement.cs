using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A UIElement that behaves like a scroll button.
	/// </summary>
	public class ScrollButtonUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// This direction is used both by the plain arrow drawing and by the themed scroll button
		/// drawing.
		/// </summary>
		private System.Windows.Forms.ScrollButton scrollButtonType;

		/// <summary>
		/// Indicates if the button should scroll automatically when the user holds down the mouse button.
		/// </summary>
		public bool AutoScrollEnabled
		{
			get
			{
				return this.autoScrollEnabled;
			}
			set
			{
				if (this.autoScrollEnabled == value)
					return;

				
				this.autoScrollEnabled = value;
			}
		}

		// Added DrawFilledScrollArrow property to draw scroll buttons with the old
		// style arrow indicators inside them instead of the new filled style arrows.
		//
		/// <summary>
		/// If on, the scroll button is drawn with filled scrollbars buttons if used in Scrollbar with
		/// UIElementButtonStyle.VS2005 or WindowsXPCommandButton style. Otherwise scroll buttons contain
		/// arrow indicators in the style of FlatScrollBar element.
		/// </summary>
		public virtual bool DrawFilledScrollArrow
		{
			get
			{
				return this.fillScrollArrow;
			}
			set
			{
				if ( this.fillScrollArrow == value )
					return;

				this.fillScrollArrow = value;

				// No invalidate is requested from inside a paint pass. The new arrow style appears
				// on the next paint.
				if ( ! this.IsDrawing )
					this.Invalidate( );
			}
		}

		/// <summary>
		/// Both delays are in milliseconds and are passed straight to System.Threading.Timer.
		/// </summary>
		private int autoFireInterval = 250;
		private bool fillScrollArrow = true;
		private bool autoScrollEnabled = true;
		private int initialAutoRepeatDelay = 250;
		private bool priorityScrolling = false;

		/// <summary>
		/// Initializes a new instance of <see cref="ScrollButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="scrollButtonType">Specifies the direction of scrolling</param>
		public ScrollButtonUIElement(UIElement parent, System.Windows.Forms.ScrollButton scrollButtonType) : base(parent)
		{
			this.scrollButtonType = scrollButtonType;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ScrollButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="scrollButtonType">Specifies the direction of scrolling</param>
		/// <param name="autoFireRepeatInterval">Interval of scrolling in milliseconds</param>
		public ScrollButtonUIElement(UIElement parent, System.Windows.Forms.ScrollButton scrollButtonType, int autoFireRepeatInterval) : base(parent)
		{
			this.autoFireInterval = autoFireRepeatInterval;
			this.scrollButtonType = scrollButtonType;
		}

		/// <summary>
		///  Initializes a new instance of <see cref="ScrollButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The parent uielement</param>
		/// <param name="scrollButtonType"><see cref="System.Windows.Forms.ScrollButton"/> value that determines the direction of scrolling. </param>
		/// <param name="autoFireRepeatInterval">The repeat interval in milliseconds</param>
		/// <param name="initialAutoRepeatDelay">The initial repeat delay in milliseconds</param>
		public ScrollButtonUIElement(UIElement parent, System.Windows.Forms.ScrollButton scrollButtonType, int autoFireRepeatInterval, int initialAutoRepeatDelay) : base(parent)
		{
			// Only this constructor sets initialAutoRepeatDelay. The others keep the 250 ms
			// default.
			Initialize(scrollButtonType, autoFireRepeatInterval, initialAutoRepeatDelay);
		}

		#region ScrollButtonUIElement Methods

		#region DrawsImageBackground

		/// <summary>
		/// Indicates whether the element should draw the background using an Image.
		/// </summary>
		protected virtual bool DrawsImageBackground
		{
			get
			{
				return false;
			}
		}
		#endregion //DrawsImageBackground

		#region PositionChildElements

		/// <summary>
		/// Called by the Position method to position any 'scrollable' child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			return;
		}
		#endregion PositionChildElements

		#region OnClick
		/// <summary>
		/// Called when a mouse click has occured, indicates that Focus did not fire for this click.
		/// Useful if the derived control needs to select something and give focus to its parent only on the first click.
		/// </summary>
		protected internal override void OnClick()
		{
			// Clicks fire only while the left button is down and the element is enabled. Late
			// timer ticks after release or disable therefore do nothing.
			if (this.leftButtonDown && this.Enabled)
			{
				this.FireClickEvent();
			}

			base.OnClick( );

			// Stop the timer in case the UIElement became disabled
			// (i.e. if the user changed the ScrollBounds, the scrollbar moved, and the
			// UIElement became disabled).
			if (!Enabled)
				StopTimer();
		}
		#endregion OnClick

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse button is pressed while over the element.
		/// </summary>
		/// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/></param>
		/// <param name="adjustableArea">Indicates if the mouse was pressed withing the resizable area of the control.</param>
		/// <param name="captureMouseForElement">To capture the mouse pass a reference the uielement that will receive further mouse operations.</param>
		/// <returns>Returns true if the argument has been handled by the control, otherwise, false.</returns>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool retVal = base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			if ( e.Button != MouseButtons.Left || ! retVal )
				return retVal;

			if ( ! this.CanClickButton )
				return retVal;

			// Auto-repeat starts only when the base captured the mouse and AutoScrollEnabled is
			// on. Otherwise the normal click path handles the press.
			if ( null != captureMouseForElement && this.AutoScrollEnabled)
			{
				// The first scroll happens at once on the press, without waiting for
				// InitialAutoRepeatDelay.
				this.OnClick(); 
			
				// Start the timer after we have captured the mouse.
				//
				this.StartTimer( );
			}

			return retVal;
		}
		#endregion OnMouseDown


		#region OnMouseUp
		/// <summary>
		/// Called when the mouse button is released while over this element.
		/// </summary>
		/// <param name="e"><see cref="System.Windows.Forms.MouseEventArgs"/></param>
		/// <returns>Returns true if the argument has been handled by the control, otherwise, false.</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// With auto-scroll off, no timer was started on mouse-down, so the base handles the
			// release unchanged.
			if (!AutoScrollEnabled)
				return base.OnMouseUp(e);
			
			this.ResetButtonState();
			
			base.OnMouseUp (e);
			
			StopTimer();

			// Donot want the focus to goto the parent element when this element is focused
			// i.e - Do not select the entire list element on .  This will ignore the change of focus
			// to the parent element
			return true;
		}
		#endregion //OnMouseUp

		#region DrawForeground

		/// <summary>
		/// Draws the button borders.
		/// </summary>
		/// <param name="drawParams">Draw parameters.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// The XP command button style draws its own arrow and ignores DrawFilledScrollArrow.
			if ( this.ButtonStyle == UIElementButtonStyle.WindowsXPCommandButton )
			{
				drawParams.DrawXPStyleArrowIndicator( this.scrollButtonType, this.ButtonState, this.Rect );
				return;
			}

			// The last argument is the inverse of DrawFilledScrollArrow, so the default true
			// passes false.
			drawParams.DrawArrowIndicator( this.scrollButtonType, this.Rect,
				this.Rect.Size, this.ButtonState, this.ButtonStyle, this.ButtonType,
				this.BaseArrowSizeOnSystemSize, false, ! this.DrawFilledScrollArrow );
		}
		#endregion DrawForeground

		#region DrawTheme
		/// <summary>
		/// Implements the drawing of the element when the Theme is not null or empty.  In this case, the element is being
		/// drawn as a WindowsXP element.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/></param>
		/// <returns>Returns true if successfully painted, otherwise false so other methods get a chance to paint.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{		
			return XPThemes.ScrollBar.DrawScrollButton( this.scrollButtonType,
				ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}

		#endregion DrawTheme

		#region BaseArrowSizeOnSystemSize

		/// <summary>
		/// Indictes whether the default size of the arrow indictor should be based on the system metrics.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns true on the ScrollButtonUIElement.</p>
		/// </remarks>
		protected virtual bool BaseArrowSizeOnSystemSize
		{
			get
			{
				return true;
			}
		}
		#endregion BaseArrowSizeOnSystemSize

		#endregion //ScrollButtonUIElement Methods

		#region CancelCaptureOnEscape

		/// <summary>
		/// Determines whether or not mouse capture should be canceled when the user hits the escape key.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				// Escape does not end capture, so a held scroll button keeps repeating.
				return false;
			}
		}
		#endregion // CancelCaptureOnEscape
		#region OnCaptureAborted

		/// <summary>
		/// Notifies the element that mouse capture has been taken away from this element by another UIElement.
		/// </summary>
		/// <remarks>
		/// <p class="body">Overridden to stop the timer used by the scrolling mechanism.</p>
		/// </remarks>
		protected internal override void OnCaptureAborted()
		{
			// Another element took capture, so the shared timer is stopped here. Otherwise it
			// would keep firing clicks for this button.
			this.StopTimer();

			base.OnCaptureAborted();
		}
		#endregion // OnCaptureAborted

		#region Auto-Scrolling

		#region ScrollButtonDelay
		/// <summary>
		/// This determines the delay between subsequent scrolls while the scroll button
		/// is held down, after the initial delay has passed
		/// </summary>
		public int AutoRepeatDelay
		{
			get
			{
				return this.autoFireInterval;	
			}
			set 
			{	
				// Initial auto repeat delay is InitialAutoRepeatDelay and subsequent auto repeat 
				// delay is AutoRepeatDelay.
				//
				if ( this.autoFireInterval == value )
					return;

				this.autoFireInterval = value;
				
				this.ResetScrollButtonDelay( );
			}
		}

		/// <summary>
		/// If set to true, treats the scrolling as high priority. Alternatively you can also
		/// set the Scrollbar's SmallScrollPriority property.
		/// </summary>
		public bool PriorityScrolling
		{
			get
			{
				return this.priorityScrolling;
			}
			set
			{
				this.priorityScrolling = value;
			}
		}

		/// <summary>
		/// This determines the initial delay when the scroll button is initially pressed down
		/// before it scrolls subsequently i.e scrolling starts after the initial delay
		/// </summary>
		public int InitialAutoRepeatDelay
		{
			get
			{
				return this.initialAutoRepeatDelay;
			}
			set 
			{
				this.initialAutoRepeatDelay = value;
			}
		}
		#endregion			//ScrollButtonDelay
		
		#region ScrollButtonType
		/// <summary>
		/// Used to determine the direction of scrolling
		/// </summary>
		public System.Windows.Forms.ScrollButton ScrollButtonType
		{
			get
			{
				return this.scrollButtonType;
			}
			set
			{
				this.scrollButtonType = value;
			}
		}
		#endregion			//ScrollButtonType

		#region Initialize
		/// <summary>
		/// Initializes the scroll button
		/// </summary>
		/// <param name="scrollButtonType">Used to determine the direction of scrolling</param>
		/// <param name="autoFireRepeatInterval">Determines the delay between scrolls</param>
		/// <param name="initialAutoRepeatDelay">Determines the delay before auto scrolling starts</param>
		public void Initialize(System.Windows.Forms.ScrollButton scrollButtonType, int autoFireRepeatInterval, int initialAutoRepeatDelay)
		{
			this.autoFireInterval = autoFireRepeatInterval;
			this.scrollButtonType = scrollButtonType;	
			this.initialAutoRepeatDelay = initialAutoRepeatDelay;
		}
		#endregion			//Initialize

		#endregion // Auto-Scrolling

		#region OnDoubleClick

		// Overrode the OnDoubleClick method to prevent a double click
		// from calling DoClick twice
		/// <summary>
		/// Called after a double click has occured
		/// </summary>
		/// <param name="adjustableArea">True if the double click occured on an adjustable area</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			// With auto-scroll on, the mouse-down already fired a click, so a double click while
			// the left button is down adds none.
			if (this.autoScrollEnabled && this.leftButtonDown)
				return;

			base.OnDoubleClick(adjustableArea);
		}
		#endregion // OnDoubleClick

		#region Private Methods

		#region StartTimer

		private void StartTimer()
		{
			// Only one shared timer may exist. Disposing the old one and clearing its
			// identification makes any callback still queued from it fail the state check.
			this.StopTimer();

			// The timer only holds a timer identification object rather than a reference
			// to this element, so the element can still be garbage collected.
			// 
			lock ( typeof( ScrollButtonUIElement ) )
			{
				ScrollButtonUIElement.TimerIdentification = new object( );
				// The timer runs its callback on a thread-pool thread, first after
				// initialAutoRepeatDelay and then every autoFireInterval ms. With the defaults of
				// 250 and 250, the press itself scrolls once, the first repeat comes 250 ms later,
				// and then about four repeats follow per second.
				ScrollButtonUIElement.systemTimer = new System.Threading.Timer(new System.Threading.TimerCallback( SystemTimerCallback ), ScrollButtonUIElement.TimerIdentification,
					this.initialAutoRepeatDelay, this.autoFireInterval);
			}
		}
		#endregion StartTimer

		#region TimerClick

		/// <summary>
		/// IsTimerActive is checked again on the UI thread. A call marshalled before mouse-up could
		/// otherwise scroll after the button was released.
		/// </summary>
		private void TimerClick()
		{
			if( IsTimerActive )
			{
				this.OnClick();
			}
		}

		#endregion TimerClick

		#region SystemTimerCallback

		private void SystemTimerCallback( object state )
		{
			// The control is read once, so the dispose check and the invoke use the same instance.
			System.Windows.Forms.Control control = this.Control;

			// If the control has been disposed or is in the process of being disposed,
			// then stop the timer and just return. Do this because BeginInvoke on a 
			// control that has been disposed throws an exception.
			if ( null == control || control.IsDisposed || control.Disposing )
			{
				this.StopTimer( );
				return;
			}

			// The priority path skips TryEnter and the pending-result check, and it uses blocking
			// Invoke. Each tick waits for its click to finish, and thread-pool callbacks can
			// overlap while they wait.
			if ( this.priorityScrolling )
			{
				// If the scrolling was initiated by another object, then don't do anything.
				if ( state != ScrollButtonUIElement.TimerIdentification )
					return;

				// Leaving the button pauses scrolling without stopping the timer. Scrolling
				// resumes when the pointer comes back while the button is still held.
				this.VerifyMouseOverButton( );
				if ( ( this.ButtonState & UIElementButtonState.MouseOver ) != UIElementButtonState.MouseOver )
					return;

				// Control.MouseButtons reads the live button state. This covers a release whose
				// mouse-up never reached this element.
				if ( 0 == ( Control.MouseButtons & MouseButtons.Left ) && this.HasCapture )
				{
					this.ResetCaptureFlags( );
					return;
				}

				if ( control.InvokeRequired )
				{
					// Invoke blocks this pool thread until TimerClick has run on the control's
					// thread.
					control.Invoke( new MethodInvoker( this.TimerClick ) );
				}
				else
				{
					this.TimerClick();
				}
			}
			else
			{
				// This is neccessary to avoid deadlock with the paint code which
				// synchronizes with respect to the control.
				//
				if ( ! System.Threading.Monitor.TryEnter( TimerSynchronization ) )
					return;
			
				// When TryEnter fails, the tick is simply lost rather than delayed, so a busy
				// moment costs one repeat.
				try
				{
					// If the scrolling was initiated by another object, then don't do anything.
					if ( state != ScrollButtonUIElement.TimerIdentification )
						return;

					// If the operation is still in flight don't issue another one. This will
					// avoid constantly queueing up messages if the system is slow.
					//
					if ( null != ScrollButtonUIElement.lastAsyncResult && ! ScrollButtonUIElement.lastAsyncResult.IsCompleted )
						return;

					this.VerifyMouseOverButton( );
					if ( ( this.ButtonState & UIElementButtonState.MouseOver ) != UIElementButtonState.MouseOver )
						return;
			
					// Cancel mouse capture if the left button is not down.
					//
					if ( 0 == ( Control.MouseButtons & MouseButtons.Left ) && this.HasCapture )
					{
						this.ResetCaptureFlags( );
						return;
					}

					// BeginInvoke returns at once. The stored result lets later ticks be dropped
					// while this click is still pending. It is static, so it is shared by all
					// buttons.
					if ( control.InvokeRequired )
						ScrollButtonUIElement.lastAsyncResult = control.BeginInvoke( new MethodInvoker( this.TimerClick ) );
					else
					{
						this.TimerClick();
					}
				}
				finally
				{
					System.Threading.Monitor.Exit( ScrollButtonUIElement.TimerSynchronization );
				}
			}
		}
		#endregion SystemTimerCallback

		#region StopTimer
		private void StopTimer()
		{
			lock ( typeof( ScrollButtonUIElement ) )
			{
				// With no timer running, this returns before the capture check below, so capture
				// is left as it is.
				if ( null == ScrollButtonUIElement.systemTimer )
					return;

				// Invalidate the identification of the timer.
				ScrollButtonUIElement.TimerIdentification = null;
				ScrollButtonUIElement.systemTimer.Dispose( );
				ScrollButtonUIElement.systemTimer = null;
			}					

			// If we still have the mouse capture, then terminate the capture.
			// Cache the control element in the local variable since the control
			// element may become null.
			//
			ControlUIElementBase controlElement = this.ControlElement;
			// Capture is ended only when this element holds it.
			if ( null != controlElement && controlElement.ElementWithMouseCapture == this )
				controlElement.TerminateCapture( );
		}
		#endregion StopTimer

		#region IsTimerActive
		// This will tell us whether the timer has been activated or started.
		//
		private bool IsTimerActive
		{
			get
			{
				// This is true while any scroll button's timer runs, not only one started by this
				// element.
				return null != ScrollButtonUIElement.systemTimer;
			}
		}
		#endregion IsTimerActive

		#region ResetScrollButtonDelay
		/// <summary>
		/// Change restarts the countdown from initialAutoRepeatDelay. Editing AutoRepeatDelay while
		/// a button is held pauses for the initial delay again, even if another button started the
		/// shared timer.
		/// </summary>
		private void ResetScrollButtonDelay()
		{
			lock ( typeof( ScrollButtonUIElement ) )
			{
				if ( null != ScrollButtonUIElement.systemTimer )
					ScrollButtonUIElement.systemTimer.Change( this.initialAutoRepeatDelay, this.autoFireInterval );
			}
		}
		#endregion ResetScrollButtonDelay
		#endregion //Private Methods

		#region Private Vars

		// A single static timer is shared by all scroll buttons so we don't end up
		// with multiple and redundant timers to auto scroll the scroll buttons.
		//
		private static System.Threading.Timer systemTimer = null;
		/// <summary>
		/// A new object is created on each StartTimer and passed as the timer state, so a callback
		/// can tell whether it came from the current timer.
		/// </summary>
		private static object TimerIdentification = null;

		// Added lastAsyncResult so we don't keep posting messages if the last one hasn't
		// been processed yet.
		//
		private static IAsyncResult lastAsyncResult = null;

		/// <summary>
		/// This serializes only non-priority callbacks. It is a separate lock from the type lock
		/// used by start, stop and reset.
		/// </summary>
		private static object TimerSynchronization = new object( );
		#endregion //Private Vars
	}
}
