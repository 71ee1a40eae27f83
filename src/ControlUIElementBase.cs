using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using System.Collections;

namespace Infragistics.Win
{

    /// <summary>
    /// Abstract base class for root elements of trees embedded in controls.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "We are deferring disposal of UIElements to their parents, so it is not necessary to suppress finalization.")]
    public abstract partial class ControlUIElementBase : UIElement
    {
		#region Constructors

        /// <summary>
		/// Initializes a new ControlUIElementBase
		/// </summary>
        /// <param name="control">The control where the tree is embedded.</param>
        /// <param name="ultraControl">The UltraControl that wraps the control.</param>
        protected ControlUIElementBase(System.Windows.Forms.Control control,
										IUltraControl ultraControl)
			: base(null)
		{
			this.Initialize(control, 
						  ultraControl,
						  true);

		}

		/// <summary>
		/// Initializes a new ControlUIElementBase
		/// </summary>
		/// <param name="control">The control where the tree is embedded.</param>
		/// <param name="ultraControl">The UltraControl that wraps the control.</param>
		/// <param name="hookEvents">If false, no events are hooked from the control.</param>
		protected ControlUIElementBase(	System.Windows.Forms.Control	control,
									IUltraControl			ultraControl,
									bool					hookEvents)
			: base(null)
		{
			this.Initialize(control, 
							ultraControl,
							hookEvents);
		}
        #endregion //Constructors	

		#region Private Vars

		/// <summary>
		/// Time in milliseconds between hiding a tooltip and disposing it. During this window,
		/// entering another tooltip element shows its tip at once.
		/// </summary>
		private const int ToolTipHideDelay = 200;	// 0.2 seconds

		private System.Windows.Forms.Control	control		= null;
		private IUltraControl	ultraControl				= null;


		// this is the element that wants the mouse to be captured.
		// Since here are two independent mouse capture mechanisms
		// (IUIElement.PrepareForMouseCapture & ISelectionStrategy.OnCapture)
		// only one can be active at any given time and for a given control
		//
		private ISelectionStrategy	strategyWithCapture		= null;
		private UIElement			elementWithCapture		= null;
		private UIElement			lastElementWithFocus	= null;
		private UIElement			lastElementEntered		= null;
		private UIElement			lastElementThatWantedHover = null;


		bool						clickPending			= false;
		bool						ignoreNextClick			= false;
		bool						eventsHooked			= false;

		bool						mouseHoverFired			= false;
		bool						mouseHoverReceived		= false;

		System.Windows.Forms.Cursor	captureCursor			= null;

		private bool				mouseLeft				= false;
		System.Drawing.Point		mouseDownPt;


		bool						elementsChanged			= false;
		bool						inElementEntered		= false;

		System.Windows.Forms.Timer	hoverTimer				= null;

		private bool				lastMouseDownInAdjustableArea			= false;
		private UIElement			lastMouseDownFiredOnElement				= null;

		/// <summary>
		/// -1 means no move time has been recorded. mouseHoverDelay is -1 until it is measured from
		/// the first MouseHover.
		/// </summary>
		int							lastMouseMoveRecievedTime				= -1;
		int							mouseHoverDelay							= -1;

		/// <summary>
		/// 1 or 0 while Draw runs, and -1 at all other times.
		/// </summary>
		int							cachedControlEnabled					= -1;

		/// <summary>
		/// The capture owner and the tooltip state below are static, so they are shared by every
		/// instance. There is one tooltip and one hide timer across all controls.
		/// </summary>
		static ControlUIElementBase	controlElementWithCapture				= null;

		static UIElement			lastToolTipElement						= null;
		static IUltraControl		lastToolTipUltraControl					= null;

		static System.Windows.Forms.Timer	toolTipHideTimer				= null;
		static ToolTip				toolTip									= null;

		private IInkProvider	inkProvider			= null;
		private int				inkProviderListVersion = -1;
		// Allows syncing of the mouse entered element (which causes
		// extra mouse enter/leave events) to be suspended.
		//
		private int				syncMouseEnterSuspendedCount = 0;

		#endregion //Private Vars	

		#region Base Class Overrides

        /// <summary>
        /// Returns the AccessibleObject instance for the control.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( this.control != null && !this.control.IsDisposed )
					return this.control.AccessibilityObject;
				else
					return null;

			}
		}

        /// <summary>
        /// Returns the <see cref="System.Windows.Forms.Control"/> instance for the control embedding this element.
        /// </summary>
        public override System.Windows.Forms.Control Control
		{
			get
			{
				return this.control;
			}
		}



		/// <summary>
		/// The timer drives hover for elements after the control's own MouseHover. Once hover has
		/// fired for the current target, ticks do nothing until the target changes.
		/// </summary>
		private void OnHoverTimer_Tick(object sender, EventArgs e)
		{
			// Pending element changes are applied before hit testing, so the hover goes to the
			// current tree.
			this.VerifyIfElementsChanged(true);
			this.StopHoverTimer();

			if ( this.mouseHoverFired )
				return;

			if ( this.Control == null ||
				this.Control.IsDisposed ||
				this.Control.Disposing )
				return;

			System.Drawing.Point p = this.control.PointToClient(Control.MousePosition);

			UIElement element = this.ElementFromPoint( p );

			

			if ( element != null )
				this.NotifyMouseHover( element );


		}

		/// <summary>
        /// Draws the element and its descendants to the specified graphics.
		/// </summary>

		public override void Draw(
			System.Drawing.Graphics graphics,
			Rectangle			invalidRectangle,
			bool				doubleBuffer,
			AlphaBlendMode		alphaBlendMode)
		{
			Draw (graphics, invalidRectangle, doubleBuffer, alphaBlendMode, Size.Empty);
		}

		/// <summary>
		/// Draws the element and its descendants to the specified graphics.
		/// </summary>
		public void Draw(
			System.Drawing.Graphics graphics,
			Rectangle			invalidRectangle,
			bool				doubleBuffer,
			AlphaBlendMode		alphaBlendMode,
			Size				elementSize)
		{
			// A non-empty elementSize lays the tree out at that size, starting at (0,0). Otherwise
			// the rect follows the control's client area.
			if (elementSize != Size.Empty)
				this.Rect = new Rectangle(new Point(0,0), elementSize);
			else if (this.control != null && this.control.ClientRectangle != this.rectValue)
				this.Rect = this.control.ClientRectangle;

			try
			{
				// Enabled is cached for the length of the paint so that the Enabled getter, which
				// every element can ask, does not query the control again. 1 means enabled, 0
				// means disabled, and -1 means not cached.
				this.cachedControlEnabled = this.Control.Enabled ? 1 : 0;

				base.Draw (graphics, invalidRectangle, doubleBuffer, alphaBlendMode);

				this.VerifyIfElementsChanged(false);
			}
			finally
			{
				// Reset in finally so an exception during painting cannot leave a stale Enabled
				// value that outlives the Draw call.
				this.cachedControlEnabled	= -1;
			}

			// After drawing at an explicit size, the rect is returned to the control's client area
			// so hit testing matches the control again.
			if (elementSize != Size.Empty && this.control != null && this.control.ClientRectangle != this.rectValue)
				this.Rect = this.control.ClientRectangle;
		}
		/// <summary>
		/// Returns a boolean indicating whether the element is enabled. Overrides UIElement.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				if (this.control != null)
				{
					// A cached value is only present during Draw. At any other time the control is
					// asked directly.
					if (1 == this.cachedControlEnabled)
						return true;
					else if (0 == this.cachedControlEnabled)
						return false;

					return this.control.Enabled;
				}

				return base.Enabled;
			}
			set
			{
				if (this.control != null)
					this.control.Enabled = value;
			}
		}

		/// <summary>
		/// Returns the cursor of the element, or the default cursor of the control if none is set.
		/// </summary>
		public override Cursor Cursor
		{
			get 
			{ 
				Cursor cursor = base.Cursor;
			
				if (cursor != null)
					return cursor;

				// With no cursor on the element, the UltraControl's default cursor is used.
				// ultraControl is never null after Initialize.
				return this.ultraControl.DefaultCursor; 
			}

		}

        /// <summary>
		/// This is an internal API and is subject to change in subsequent releases of the assembly. Please do not use this API in your code, as it may no longer exist or change behavior in the next release.
		/// </summary>
		/// <param name="type">The type of the context to look for.</param>
		/// <param name="checkParentElementContexts">Specifies whether the contexts of the parent elements are checked.</param>
		/// <returns>The matching context or null.</returns>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (null != this.control)
			{
				// A null type matches the control itself. The control is checked before the
				// element's own contexts, and the UltraControl is checked last.
				if (null == type || UIElement.IsContextOfType(this.control, type) == true)
					return this.control;
			}

			object context = base.GetContext(type, checkParentElementContexts);
			if (context != null)
				return context;

			if (null != this.ultraControl &&
				UIElement.IsContextOfType(this.ultraControl, type) == true)
				return this.ultraControl;

			return null;
		}

		/// <summary>
		/// Called by the element framework to initialize the appearance properties requested by 
		/// elements. Derived classes can override this method to initialize new appearance
		/// properties that can be requested by elements. The derived implementation should
		/// first call this methods and then initialize its own properties.
		/// </summary>
		/// <param name="appearance">An AppearanceData whose properties will be initialized.</param>
		/// <param name="requestedProps">A combination of flags specifying the properties to initialize.</param>
		protected override void InitAppearance(
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				// Only colors that are requested and not already set are taken from the control.
				// Their request bits are cleared so they are not resolved again.
				appearance.BackColor = this.Control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = this.Control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Flags the element as having its children or their attributes changed.
		/// </summary>
		protected override void InternalSetElementsChanged()
		{
			this.elementsChanged = true;
		}


		/// <summary>
		/// Indicates if the element is accessible from within the scope of its parent container (override of UIElement.IsAccessibleElement). 
		/// </summary>
		public override bool IsAccessibleElement
		{ 
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Invoked when capture was taken away from the element 
		/// and it was not done through a call to IUIElement.ReleaseCapture.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
		}

		/// <summary>
		/// Called when the element is disposed. Unhooks the control's events and releases capture.
		/// </summary>
		protected override void OnDispose() 
		{
			// unhook control events
			//
			if ( this.control != null && this.eventsHooked )
			{
				// remove this flag so that if this function gets called multiple
				// times (because of concurrency) we will be safe (we don't 
				// want to remove our event handlers multiple times).
				//
				this.eventsHooked = false;

				this.control.MouseDown		-= new MouseEventHandler(ProcessMouseDown);
				this.control.MouseMove		-= new MouseEventHandler(ProcessMouseMove);
				this.control.MouseUp		-= new MouseEventHandler(ProcessMouseUp);
				this.control.MouseHover		-= new EventHandler(ProcessMouseHover);
				this.control.MouseEnter		-= new EventHandler(ProcessMouseEnter);
				this.control.MouseLeave		-= new EventHandler(ProcessMouseLeave);
				this.control.Resize			-= new EventHandler(ProcessResize);
				this.control.GotFocus		-= new EventHandler(ProcessGotFocus);
				this.control.LostFocus		-= new EventHandler(ProcessLostFocus);
				this.control.Click			-= new EventHandler(ProcessClick);
				this.control.DoubleClick	-= new EventHandler(ProcessDoubleClick);
				this.control.FontChanged	-= new EventHandler(ProcessFontChanged);
				this.control.VisibleChanged	-= new EventHandler(ProcessVisibleChanged);
				this.control.Disposed		-= new EventHandler(ProcessDisposed);
				this.control.ParentChanged	-= new EventHandler(ProcessParentChanged);
			}

			// Capture state is cleared without calling OnCaptureAborted or OnCancelMode, and
			// Windows capture is not released here.
			this.elementWithCapture = null;
			this.captureCursor = null;
			this.strategyWithCapture = null;

			// The static capture record must not keep pointing at a disposed instance.
			if ( controlElementWithCapture == this )
				controlElementWithCapture = null;

			// dispose the hover timer
			//
			if ( this.hoverTimer != null )
			{
				this.hoverTimer.Tick -= new EventHandler(this.OnHoverTimer_Tick);
				this.hoverTimer.Dispose();
				this.hoverTimer = null;
			}

			base.OnDispose ();
		}
        #endregion // Base Class Overrides

		#region Internal Properties

		/// <summary>
		/// Returns the control element that currently has the mouse captured.
		/// </summary>
		public static ControlUIElementBase ControlElementWithMouseCapture
		{
			get
			{
				return controlElementWithCapture;
			}
		}

		/// <summary>
		/// Returns the element that currently has the mouse captured.
		/// </summary>
		public UIElement ElementWithMouseCapture 
		{
 			get 
 			{
				VerifyCapture();
				return this.elementWithCapture; 
 			}
		}
		
        /// <summary>
        /// Returns the element under the mouse.
        /// </summary>
		public UIElement LastElementEntered
		{
			get { return this.lastElementEntered; }
		}

		/// <summary>
		/// Returns the UltraControl that wraps the control.
		/// </summary>
		public IUltraControl UltraControl
		{
			get { return this.ultraControl; }
		}

		internal UIElement LastElementWithFocus
		{
			get { return this.lastElementWithFocus; }
			set { this.lastElementWithFocus = value; }
		}
		
		#endregion // Internal Properties

		#region Public Properties

		/// <summary>
		/// Returns the cursor that should be displayed for the current mouse position.
		/// </summary>
		public virtual System.Windows.Forms.Cursor CurrentCursor
		{
			get
			{
				this.VerifyIfElementsChanged(true);

				// While the mouse is captured use the cursor saved when capture started.
				if ((this.MouseCaptured) && (this.captureCursor != null))
					return this.captureCursor;
            

				Control ctrl = this.control;
				if (ctrl == null || !ctrl.Created)
					return null;

				if (ctrl.IsDisposed)
					return null;

				Cursor cursor = null;

				Point		mousePositionToControl	= ctrl.PointToClient( Control.MousePosition );

				// Check whether the element under the cursor (or its parent chain) is
				// adjustable. If so then use that element's cursor
				//
				UIElement	element					= this.AdjustableElementFromPoint(mousePositionToControl);
				// An adjustable element's cursor takes priority. When it yields null, the plain
				// element cursor below is used. The filter may change either one.
				IUIElementCursorFilter cursorFilter = this.ultraControl.CursorFilter;

				if ( element != null )
				{
					cursor = element.GetAdjustableCursor( mousePositionToControl );

					if ( cursorFilter != null )
						cursorFilter.BeforeSetCursor(element, true, ref cursor);

					if (null != cursor)
						return cursor;
				}

				element = this.ElementFromPoint( mousePositionToControl );

				// if we didn't find an adjustable element then use the cursor property
				// of this element or its parent chain
				// 
				if ( element != null )
				{
					cursor = element.Cursor;

					if ( cursorFilter != null )
						cursorFilter.BeforeSetCursor(element, false, ref cursor);
				}

				return cursor;
			}
		}

		#endregion // Public Properties

		#region Private Properties

		private bool MouseCaptured
		{
			get
			{
				return ( this.elementWithCapture != null ||
						 null != this.strategyWithCapture );
			}
		}

		private ISelectionStrategy StrategyWithCapture
		{
			get
			{
				this.VerifyCapture();
				return this.strategyWithCapture;
			}
		}
		#endregion // Private Properties

		#region Public Methods

		/// <summary>
		/// Sets the element that will receive mouse messages while the mouse is being tracked.
		/// </summary>
		/// <param name="element">Element that wants to receive messages.</param>
		public void CaptureMouseForElement( UIElement element )
		{
			if ( element == null )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_16"));

			if ( element.ControlElement != (UIElement)this )
				throw new ArgumentException(SR.GetString("LE_ArgumentException_176"));

			this.VerifyCapture();

			// Capturing again for the element that already holds capture is a no-op. Any other
			// existing capture, including one held by another control element, is ended as aborted
			// first.
			if (controlElementWithCapture == this && this.elementWithCapture == element)
				return;

			this.TerminateCapture();

			// The control may not allow us to capture it.
			try
			{
				// Setting Capture can throw. The element capture is still recorded, and
				// VerifyCapture later aborts it if the window never got capture.
				this.control.Capture = true;
			}
			catch ( Exception ) { }

			this.elementWithCapture = element;
			controlElementWithCapture = this;

			// Save the current cursor.
			//
			this.captureCursor = element.Cursor;
			

		}

		/// <summary>
		/// Returns the IInkProvider that services the control. If this element 
		/// doesn't contain a control or there is no provider for it then
		/// the default base ink provider is returned.
		/// </summary>
		/// <returns>An IInkProvider</returns>
		public IInkProvider GetInkProvider()
		{
			// see if the provider list version number has changed
			// if not our previous value is valid
			if (this.inkProviderListVersion != InkProviderManager.InkProviderListVersion)
			{
				// get an ink provider and cache it along with the list version number
				this.inkProvider = InkProviderManager.GetInkProvider(this.Control);
				// The provider is cached together with the list version. A registration change or
				// reparenting bumps the version, which forces a new lookup.
				this.inkProviderListVersion = InkProviderManager.InkProviderListVersion;
			}

				return this.inkProvider;
		}


		/// <summary>
		/// Removes window capture and sets the element to be captured to null.
		/// </summary>
		public void TerminateCapture()
		{
			if (!this.MouseCaptured)
				return;

			this.TerminateCapture(true);
		}


		#endregion // Public Methods

		#region Protected Methods

		/// <summary>
		/// Responds to control's GotFocus event.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Parameters for the event.</param>
		protected virtual void OnGotFocus(object sender, EventArgs e)
		{
			if ( this.lastElementWithFocus != null )
				this.lastElementWithFocus.Invalidate();
		}

		/// <summary>
		/// Called when the ink provider registration changes
		/// </summary>
		/// <param name="inkProvider">Specifies the ink provider</param>
		/// <param name="inkProviderListVersion">Specifies the ink providers list version number</param>
		protected internal virtual void OnInkProviderRegistrationChanged(IInkProvider inkProvider, int inkProviderListVersion)
		{
			this.inkProvider				= inkProvider;
			this.inkProviderListVersion		= inkProviderListVersion;

			// The cache is replaced directly with the supplied provider and version, and the
			// children are dirtied so they repaint with it.
			this.DirtyChildElements(true);
		}

		/// <summary>
		/// Called when something in an ink provider changed
		/// </summary>
		/// <param name="invalidate">Specifies whether to invalidate the element</param>
		protected internal virtual void OnInkProviderStateChange(bool invalidate)
		{
			this.DirtyChildElements(invalidate);
		}

		/// <summary>
		/// Responds to control's LostFocus event.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">Parameters for the event.</param>
		protected virtual void OnLostFocus(object sender, EventArgs e)
		{
			// Repaint the this.lastElementWithFocus if any
			//
			if ( this.lastElementWithFocus != null )
				this.lastElementWithFocus.Invalidate();

			// Terminate capture if we are currently tracking the mouse
			//
			if ( this.MouseCaptured )
				this.TerminateCapture(true);
		}

		/// <summary>
		/// Called prior to a MouseDown message being processed by the owner control.
		/// Derived classes can override to perform pre-processing.
		/// </summary>
		/// <param name="msgInfo">Mouse message info.</param>
		protected virtual bool OnPreMouseDown(ref MouseMessageInfo  msgInfo)
		{
			return false;
		}
		
		/// <summary>
		/// Responds when a key is pressed.
		/// </summary>
		/// <param name="actionCode">The action mapped to the key.</param>
		/// <param name="shiftKeyDown">True if the shift key is down.</param>
		/// <param name="ctlKeyDown">True if the control key is down.</param>
		/// <returns>True if the action was handled.</returns>
		protected virtual bool PerformKeyAction(System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			return false;
		}

		/// <summary>
		/// Suspends the syncing of the element under the mouse.
		/// </summary>
		protected void SuspendSyncMouseEnter()
		{
			this.syncMouseEnterSuspendedCount++;
		}

		/// <summary>
		/// Resumes the syncing of the element under the mouse and syncs it
		/// once the last suspension has been resumed.
		/// </summary>
		protected void ResumeSyncMouseEnter()
		{
			// Extra resumes beyond the number of suspends are ignored. Only the last resume
			// triggers a sync.
			if ( this.syncMouseEnterSuspendedCount > 0 )
			{
				this.syncMouseEnterSuspendedCount--;

				if ( this.syncMouseEnterSuspendedCount == 0 )
					this.SyncMouseEntered();
			}
		}

		/// <summary>
		/// Indicates if the syncing of the element under the mouse is suspended.
		/// </summary>
		protected bool IsSyncMouseEnterSuspended
		{
			get { return this.syncMouseEnterSuspendedCount > 0; }
		}

		#endregion // Protected Methods

		#region Private Methods
		#region CheckMouseHoverStatus

		private void CheckMouseHoverStatus(  UIElement element )
		{
			// only process if this.OnMouseHover has been called
			// since the last mouse move message
			//
			if ( !this.mouseHoverReceived )
				return;

			// With no element, or no element wanting hover, the target and fired flag are cleared,
			// so the next target starts a fresh wait.
			if ( element == null)
			{
				this.StopHoverTimer();
				this.lastElementThatWantedHover = null;
				this.mouseHoverFired	= false;
				return;
			}

			UIElement wantsHoverElement = element.ElementToReceiveMouseHover;

			if ( wantsHoverElement == null)
			{
				this.StopHoverTimer();
				this.lastElementThatWantedHover = null;
				this.mouseHoverFired	= false;
				return;
			}

			// A new hover target clears the fired flag and starts a fresh wait. The same target
			// only restarts a running timer, so moving within it delays the hover.
			if ( this.lastElementThatWantedHover != wantsHoverElement )
			{
				this.mouseHoverFired			= false;
				this.lastElementThatWantedHover = wantsHoverElement;
				this.StartHoverTimer();
				return;
			}

			// Must restart hover timer 
			//
			this.RestartHoverTimer();
		}
		#endregion CheckMouseHoverStatus

		#region ElementEntered

		private void ElementEntered(UIElement element)
		{
			ElementEntered(element, false);
		}

		/// <summary>
		/// Leave notifications walk up from the last entered element to the common ancestor. Enter
		/// notifications then go down from below the ancestor to the new element. For example, with
		/// last A&gt;B&gt;C and new A&gt;B&gt;D, C gets the leave and D gets the enter, while A and
		/// B get nothing.
		/// </summary>
		private void ElementEntered(UIElement element, bool triggerMouseLeavesOnly)
		{
			this.CheckMouseHoverStatus(element);

			// if some one else sent us here by sending us an explicit
			// notification to get this element then return without 
			// checking for a change
			//
			if (element == this.lastElementEntered)
				return;

			// Prevent infinite recursion
			//
			if (this.inElementEntered)
				return;

			try
			{
				this.inElementEntered = true;

			// Find the common ancestor of the two elements.
			// 
			# region most recently entered element (when non-zero) and its ancestors.

			UIElement commonAncestor = UIElement.GetCommonAncestor( element, this.lastElementEntered );

			// Notify the last entered element and its ancestors that the mouse left them
			while ( this.lastElementEntered != null && 
				this.lastElementEntered != commonAncestor )
			{
				this.lastElementEntered.OnMouseLeave();						
				if ( this.lastElementEntered.ToolTipItem != null )
					MouseLeaveToolTipElement( this.UltraControl, this.lastElementEntered );													
				this.ultraControl.FireMouseLeaveElement( new UIElementEventArgs( this.lastElementEntered ) );
				if ( this.lastElementEntered != null )
					this.lastElementEntered = this.lastElementEntered.Parent;
			}
			#endregion most recently entered element (when non-zero) and its ancestors.

			// When only leaves are wanted, lastElementEntered is left at the common ancestor
			// reached by the loop, not at the new element.
			if ( triggerMouseLeavesOnly )
				return;

			// Save the element.
			//
			this.lastElementEntered = element;

			if ( element != null ) 
			{
				// Push the element's ancestor onto the stack since
				// we'll be stepping backwards through the tree (typically only 
				// have to push one element)
				//
				Stack childStack = new Stack();
				// The new element's parent chain is pushed until the common ancestor is reached,
				// so the pops run outermost first. This relies on commonAncestor being on
				// element's parent chain, or null.
				while ( commonAncestor != element )
				{
					childStack.Push(element);
					element = element.Parent;
				}

				// pop off the elements from the stack and notify them
				while (childStack.Count > 0)
				{
					element = (UIElement)childStack.Pop();

					// Always call OnMouseEnter for the whole chain of elements the
					// mouse traversed.
					//
					element.OnMouseEnter();
					
					this.ultraControl.FireMouseEnterElement( new UIElementEventArgs( element ) );

					if ( element.ToolTipItem != null )
						MouseEnterToolTipElement( this.UltraControl, element );
				}
			}
			}
			finally
			{
				this.inElementEntered = false;
			}
		}
		#endregion ElementEntered		

		#region Initialize

		private void Initialize(System.Windows.Forms.Control control,
									IUltraControl ultraControl,
									bool hookEvents)
		{
			// Both arguments are required. Events are hooked only when hookEvents is true, and
			// eventsHooked records this so unhooking happens only once.
			if (ultraControl == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_6"));

			if (control == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_7"));

			this.ultraControl				= ultraControl;
			this.control					= control; 
			this.elementWithCapture			= null;
			this.lastElementEntered			= null;
			this.lastElementThatWantedHover = null;
			this.captureCursor				= null;
			this.strategyWithCapture		= null;
			this.elementsChanged			= false;
			this.ignoreNextClick			= false;
			this.clickPending				= false;

			// hook control events
			//
			if ( hookEvents && this.control != null )
			{
				this.eventsHooked = true;

				this.control.MouseDown		+= new MouseEventHandler(ProcessMouseDown);
				this.control.MouseMove		+= new MouseEventHandler(ProcessMouseMove);
				this.control.MouseUp		+= new MouseEventHandler(ProcessMouseUp);
				this.control.MouseHover		+= new EventHandler(ProcessMouseHover);
				this.control.MouseEnter		+= new EventHandler(ProcessMouseEnter);
				this.control.MouseLeave		+= new EventHandler(ProcessMouseLeave);
				this.control.Resize			+= new EventHandler(ProcessResize);
				this.control.GotFocus		+= new EventHandler(ProcessGotFocus);
				this.control.LostFocus		+= new EventHandler(ProcessLostFocus);
				this.control.Click			+= new EventHandler(ProcessClick);
				this.control.DoubleClick	+= new EventHandler(ProcessDoubleClick);
				this.control.FontChanged	+= new EventHandler(ProcessFontChanged);
				this.control.VisibleChanged	+= new EventHandler(ProcessVisibleChanged);
				this.control.Disposed		+= new EventHandler(ProcessDisposed);

				// Subscribe to the parent changed event so we can clear
				// the inkProviderListVersion cached value
				//
				this.control.ParentChanged	+= new EventHandler(ProcessParentChanged);
			}
		}
		#endregion Initialize

		#region NotifyMouseHover

		private void NotifyMouseHover( UIElement element )
		{
			if ( element == null )
				return;

			this.lastElementThatWantedHover = element.ElementToReceiveMouseHover;

			if ( this.lastElementThatWantedHover != null )
			{
				UIElement target = this.lastElementThatWantedHover;

				// The flag is set before OnMouseHover, so the hover timer does not fire a second
				// hover for the same target.
				this.mouseHoverFired	= true;

				target.OnMouseHover();
					
				if ( target.ToolTipItem != null )
					MouseHoverToolTipElement( this.UltraControl, target );
			}
		}
		#endregion NotifyMouseHover

		#region ProcessClick

		// When we receive a click through windows message we don't know if it
		// was generated by a mouse click or a programmatic click since
		// there is no button property to query.
		//
		internal void ProcessClick( object sender, EventArgs e )
		{
			// Any click still pending from an earlier capture is dropped when a new Click arrives.
			// It is set again below if capture is still active.
			this.clickPending = false;

			if ( this.control == null || !this.control.Enabled ) 
			{
				this.ignoreNextClick = false;
				return;
			}

			// If we are currently tracking the mouse (drag op, colsize, etc.) then we
			// don't want to send notifications yet because this.lastElementEntered will
			// be wrong (it represents the element under the mouse's current position on
			// the last windows move message we received.
			//
			// Instead, set this flag so the click is sent when the mouse
			// button is released.
			//
			if ( this.MouseCaptured )
			{
				this.clickPending = true;
				return;
			}

			// If we are not currently tracking the mouse then it is safe to send 
			// the notifications right now.
			//
			// make sure the mouse entered element is up to date
			//
			this.SyncMouseEntered();
			if ( this.lastElementEntered != null && !this.ignoreNextClick )
			{
				this.lastElementEntered.OnClick();
			}

			this.ignoreNextClick = false;
		}
		#endregion ProcessClick

		#region ProcessDoubleClick

		internal void ProcessDoubleClick( object sender, EventArgs e )
		{
			if ( this.control == null ||
				!this.control.Enabled ) 
				return;

			// A double-click goes to the element that received the last mouse down, along with
			// whether that down was in its adjustable area. Only when there is none does it go to
			// the element under the mouse.
			if ( this.lastMouseDownFiredOnElement != null )
				this.lastMouseDownFiredOnElement.OnDoubleClick(this.lastMouseDownInAdjustableArea);
			else
			{
				// Make sure mouse entered element is correct
				//
				this.SyncMouseEntered();
				if (null != this.lastElementEntered)
					this.lastElementEntered.OnDoubleClick(false);
			}
		}
		#endregion ProcessDoubleClick

		#region ProcessFontChanged

		private void ProcessFontChanged( object sender, EventArgs e )
		{
            this.OnFontChanged();
		}

		/// <summary>
		/// Virtual method that gets called when the <see cref="System.Windows.Forms.Control.FontChanged"/> event of the <see cref="Control"/> instance fires.
		/// </summary>
		protected virtual void OnFontChanged()
		{
			this.DirtyChildElements(true);
		}
		#endregion ProcessFontChanged

		#region ProcessGotFocus

		private void ProcessGotFocus(object sender, System.EventArgs e)
		{
			this.OnGotFocus( sender, e );
		}

		#endregion ProcessGotFocus		

		#region ProcessKeyDown
		/// <summary>
		/// Responds to key messages during the tracking of the mouse using the 
		/// client side selection strategies and when an element has highlighted 
		/// text (typically is in edit mode.)
		/// </summary>
		/// <param name="sender">Sender of the notification.</param>
		/// <param name="e">Event parameters</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ProcessKeyDown(object sender, KeyEventArgs e)
		{
			// Escape aborts the capture unless the element with capture
			// doesn't allow cancelling on escape.
			//
			if ( Keys.Escape == e.KeyCode && this.MouseCaptured 
				&& ( null != this.strategyWithCapture || null != this.elementWithCapture &&
					 this.elementWithCapture.CancelCaptureOnEscape ) )
			{
				// Escape always cancels a strategy capture. An element capture is cancelled only
				// if the element allows it via CancelCaptureOnEscape.
				this.TerminateCapture( true );
				return;
			}

			// get the key action mappings for the control
			//
			KeyActionMappingsBase actionMappings = KeyActionMappings;

			if (actionMappings == null)
				return;

			// Add the combination of the special keys
			//
			SpecialKeys specialKeys = SpecialKeys.None;

			if (e.Shift)
				specialKeys |= SpecialKeys.Shift;

			if (e.Control)
				specialKeys |= SpecialKeys.Ctrl;

			if (e.Alt)
				specialKeys |= SpecialKeys.Alt;

			// Get the key action mapping
			//
			KeyActionMappingBase[] mappings = actionMappings.GetActionMappings(
				e.KeyCode,
				this.CurrentState,
				specialKeys);

			if (mappings != null && mappings.Length > 0)
			{
				// Loop through any mapping and perform the associated action
				//
				for (int i = 0; i < mappings.Length; i++)
				{
					// if the action was handled then set Handled to true
					//
					if ( this.PerformKeyAction(mappings[i].ActionCode, e.Shift, e.Control) )
					{
						// Every mapped action is performed, and Handled is set if any one of them
						// reports it handled.
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// This is an internal API and is subject to change in subsequent releases of the assembly. Please do not use this API in your code, as it may no longer exist or change behavior in the next release.
		/// </summary>
		protected virtual long CurrentState
		{
			get { return 0; }
		}

		/// <summary>
		/// Indicates if the control is in print mode
		/// </summary>
		public virtual bool IsPrint
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the key action mappings of the control.
		/// </summary>
		protected virtual KeyActionMappingsBase KeyActionMappings
		{
			get { return null; }
		}
		#endregion ProcessKeyDown

		#region ProcessLostFocus

		private void ProcessLostFocus(object sender, System.EventArgs e)
		{
			this.OnLostFocus( sender, e );
		}
		#endregion ProcessLostFocus

		#region ProcessMouseEnter

		private void ProcessMouseEnter(object sender, EventArgs e)
		{
			this.mouseLeft = false;

			// Entering the control also counts as the start of the hover wait, so a hover with no
			// prior move can still be measured.
			if ( -1 == this.mouseHoverDelay )
				this.lastMouseMoveRecievedTime = System.Environment.TickCount;

			// Hover state is reset on entry. Timer-based hovers wait until the control raises
			// MouseHover again.
			this.mouseHoverReceived = false;

			// add null check
			//
			if ( this.control == null || !this.control.Enabled ) 
				return;

			this.VerifyCapture();

			if (!this.MouseCaptured)
				this.SyncMouseEntered();
		}
		#endregion ProcessMouseEnter

		#region ProcessMouseHover

		private void ProcessMouseHover(object sender, EventArgs e)
		{
			// add this call to make sure we are in sync before
			// we proceed
			//
			this.VerifyIfElementsChanged(true);

			// Initialize or update the mouse delay
			//
			if ( -1 == this.mouseHoverDelay && this.lastMouseMoveRecievedTime >= 0 )
			{
				// Measures the hover delay once, as the time from the last mouse move or enter to
				// the first MouseHover. For example, a move at tick 10000 and a hover at tick
				// 10400 give 400 ms, which later becomes the hover timer interval.
				// Environment.TickCount can wrap between the two readings, so a negative
				// difference is turned positive rather than stored as a negative delay.
				int absDelay = System.Environment.TickCount - this.lastMouseMoveRecievedTime;

				// Protect us from mapping overflow
				//
				if ( absDelay < 0 )
					absDelay = -absDelay;
					
				this.mouseHoverDelay = absDelay;
			}

			this.mouseHoverReceived = true;

			// check if window is enabled
			if ( this.control == null || !this.control.Enabled ) 
				return;

			this.VerifyCapture();

			// If we are tracking the mouse, ignore the message since we will give
			// notification when the capture is finished.
			//
			if (this.MouseCaptured)
				return;

			if ( this.Control == null ||
				this.Control.IsDisposed ||
				this.Control.Disposing )
				return;

			// Get the cursor position in logical units.
			//
			System.Drawing.Point p = this.control.PointToClient(Control.MousePosition);

			// find the element under the mouse
			//
			this.lastElementThatWantedHover = null;
			// Clearing the target and fired flag makes NotifyMouseHover treat this as a fresh
			// hover, even for the same element.
			this.mouseHoverFired = false;

			this.NotifyMouseHover( this.ElementFromPoint( p ) );
		}
		#endregion ProcessMouseHover

		#region ProcessMouseLeave

		private void ProcessMouseLeave(object sender, EventArgs e)
		{
			this.mouseLeft = true;

			this.StopHoverTimer();

			this.mouseHoverReceived = false;

			// add null check
			//
			if ( this.control == null || !this.control.Enabled ) 
				return;

			this.VerifyCapture();

			// Outside capture, leaving the control fires leave notifications only. No element is
			// marked entered.
			if ( !this.MouseCaptured )
				this.SyncMouseEntered( true );
		}
		#endregion ProcessMouseLeave

		#region ProcessMouseMove

		private void ProcessMouseMove(object sender, MouseEventArgs e)
		{
			// add this call to make sure we are in sync before
			// we proceed
			//
			this.VerifyIfElementsChanged(true);

			// The time of a move is only recorded while the hover delay is still unmeasured (-1).
			// Once it is known, the value is never updated again.
			if ( -1 == this.mouseHoverDelay )
				this.lastMouseMoveRecievedTime = System.Environment.TickCount;

			// check if window is enabled
			if ( this.control == null || !this.control.Enabled ) 
				return;

			// Verify that we didn't lose the mouse.
			this.VerifyCapture();

			// If we are tracking the mouse for a client side operation, send the message
			// to the element that requested the capture
			//
			if (this.elementWithCapture != null )
			{
				// A capturing element that has been disposed has its capture aborted. The move
				// then goes through normal hit testing.
				if ( this.elementWithCapture.Disposed )
					this.TerminateCapture( true );
				else
				{
				this.elementWithCapture.OnMouseMove( e );
				return;
			}
			}

			UIElement element = this.ElementFromPoint( new Point(e.X, e.Y) );

			// If we are tracking the mouse for a client side selection operation,
			// send the message to the selection strategy
			//
			if ( null != this.strategyWithCapture )
			{
				// If we are currently tracking a click operation, then don't send message if 
				// the mouse is still within 2 pixels horizontally and 2 pixels vertically of the 
				// mouse down.  This is to compensate for the fact that when you just click
				// the mouse the mouse may move a pixel.
				//
				if ( !this.mouseDownPt.IsEmpty )
				{
					// Moves of less than 2 pixels on both axes from the mouse-down point are not
					// forwarded to the strategy. For example, down at (10,10) and a move to (11,9)
					// gives deltas of 1 and 1 and is dropped, while (12,10) gives deltaX 2 and is
					// sent. A mouse-down point of (0,0) counts as empty, so the check is skipped
					// there.
					int deltaX = this.mouseDownPt.X - e.X,
						deltaY = this.mouseDownPt.Y - e.Y;

					deltaX = deltaX > 0 ? deltaX : deltaX * -1;
					deltaY = deltaY > 0 ? deltaY : deltaY * -1;

					if ( deltaX < 2 && deltaY < 2 )
					{
						return;
					}
				}

				// Initialize the structure the we will pass to the this.strategyWithCapture.
				//
				MouseMessageInfo msgInfo = new MouseMessageInfo(e.Button, MouseMessageType.Move, e.X, e.Y);

				ISelectableItem selectableItem = null;
				if ( element != null )
					selectableItem = element.SelectableItem;

				// Send the message.
				//
				this.strategyWithCapture.OnMouseMessage( selectableItem, ref msgInfo );
				return;
			}

			// Update the status on what element is hot.
			//
			this.ElementEntered( element );

			// If element is not null, pass the message onto the element.
			//
			if ( element != null) 
			{
				element.OnMouseMove( e );

				// Check if the element or its parent chain want mouse hover
				// notifications
				//
				this.CheckMouseHoverStatus( element );
			}
			}
		#endregion ProcessMouseMove

		#region ProcessMouseUp

		private void ProcessMouseUp(object sender, MouseEventArgs e)
		{
			UIElement propagationTarget = null;

			// Clearing the mouse-down point to (0,0) makes it empty, which turns off the
			// small-move filter in ProcessMouseMove.
			this.mouseDownPt.X = 0;
			this.mouseDownPt.Y = 0;

			// If we are tracking the mouse in anyway (IUIElement.CaptureMouse or ISelectionStrategy.StartCapture)
			// then pass the mouse up to the one that has the capture
			//
			if ( this.elementWithCapture != null)
			{
				// A reference to the capturing element is kept because TerminateCapture clears
				// elementWithCapture. Passing false means OnCaptureAborted is not called for a
				// normal release.
				propagationTarget = this.elementWithCapture;

				// Retain a reference to the element being captured. We may need to call its OnClick.
				//
				this.TerminateCapture(false);

					// Send the notification and check the return value to see if we'll be ignoring the
					// next click (because the proc didn't handle it.)
					//
					this.ignoreNextClick = propagationTarget.OnMouseUp( e );
			}
			else if (this.strategyWithCapture != null )
			{
				// Initialize the structure the we will pass to the this.strategyWithCapture.
				//
				ISelectionStrategy strategy = this.strategyWithCapture;

				// The strategy is copied before capture ends, since TerminateCapture nulls the
				// field. With false, OnCancelMode is not called, and the strategy still receives
				// the Up message below.
				this.TerminateCapture(false);

				MouseMessageInfo msgInfo = new MouseMessageInfo(e.Button, MouseMessageType.Up, e.X, e.Y);
				
				ISelectableItem selectableItem = null;

				// first make sure any pending elements changes are handled
				//
				this.VerifyIfElementsChanged(true);

				// get the element under the cursor	
				//
				propagationTarget = this.ElementFromPoint( new Point(e.X, e.Y) );
				
				if ( propagationTarget != null )
					selectableItem = propagationTarget.SelectableItem;

				// Send the message.
				//
				strategy.OnMouseMessage(selectableItem, ref msgInfo);
				// The strategy path returns here, so a pending click is not delivered to an
				// element after a strategy capture.
				return;
			}
			else
			{
				// make sure the mouse entered element is up to date
				//
				this.SyncMouseEntered();

				propagationTarget = this.lastElementEntered;

				if (propagationTarget != null)
					this.ignoreNextClick = propagationTarget.OnMouseUp( e );
			}

			// See if there was a click pending from the control and is still valid.
			//
			if ( this.clickPending && propagationTarget != null )
			{
				this.clickPending = false;

				// Send the notification if needed.
				//
				if ( this.ignoreNextClick )
				{
					this.ignoreNextClick = false;
					return;
				}

				propagationTarget.OnClick();
			}
		}
		#endregion ProcessMouseUp

		#region ProcessParentChanged

		private void ProcessParentChanged( object sender, EventArgs e)
		{
			// unless we set the flag to int.MinValue
			// the ink provider lookup will not search
			// for a new one if the object was reparented.
			//
			this.inkProviderListVersion = int.MinValue;

			// After reparenting, the cached ink provider version is set to int.MinValue so the
			// next GetInkProvider looks the provider up again. Children are only dirtied once a
			// window handle exists.
			if ( this.control.IsHandleCreated )
				DirtyChildElements(true);
		}
        #endregion //ProcessParentChanged

        #region ProcessResize

		private void ProcessResize(object sender, System.EventArgs e)
		{
			// Resize events before the control is created are ignored. The rect is synced at Draw
			// time instead.
			if (!this.Control.Created)
				return;

			this.Rect = this.control.ClientRectangle;

			this.Invalidate();
		}
		#endregion ProcessResize

		#region ProcessVisibleChanged

		private void ProcessVisibleChanged( object sender, EventArgs e )
		{
			// make sure the mouse entered element is correct
			//
			this.SyncMouseEntered();
		}
		#endregion ProcessVisibleChanged

		#region RestartHoverTimer

		// Restarts the hover timer if it is running
		//
		private void RestartHoverTimer()
		{
			if ( this.hoverTimer != null && this.hoverTimer.Enabled )
			{
				this.StartHoverTimer();
			}
		}
		#endregion RestartHoverTimer

		#region StartHoverTimer

		private void StartHoverTimer()
		{
			if ( this.control == null || this.control.Disposing ||
				this.control.IsDisposed || !this.control.IsHandleCreated )
				return;

			if ( this.hoverTimer == null )
			{
				// The timer is created once, disabled, and kept. Later calls only stop and restart
				// it. It is unhooked and disposed in OnDispose.
				this.hoverTimer = Utilities.CreateTimer();
				this.hoverTimer.Enabled = false;
				this.hoverTimer.Tick += new EventHandler (this.OnHoverTimer_Tick);
			}
			else if (this.hoverTimer.Enabled)
				this.hoverTimer.Stop();


			// Reset the interval
			//
			if ( this.mouseHoverDelay > 0 )
				this.hoverTimer.Interval = this.mouseHoverDelay;
			else
				this.hoverTimer.Interval = 2000;


			// The interval is the measured hover delay when it is positive, otherwise 2000 ms.
			// Starting a running timer first stops it, so each call restarts the full wait.
			this.hoverTimer.Start();
		}
		#endregion StartHoverTimer

        #region StopHoverTimer

		private void StopHoverTimer()
		{
			if ( this.hoverTimer != null && this.hoverTimer.Enabled )
			{
				this.hoverTimer.Stop();
			}
		}
		#endregion StopHoverTimer	

		#region SyncMouseEntered

		private void SyncMouseEntered()
		{
			SyncMouseEntered( false );
		}
		private void SyncMouseEntered( bool triggerMouseLeavesOnly )
		{
			// While suspended, nothing is synced. ResumeSyncMouseEnter performs the deferred sync
			// when the count returns to zero.
			if ( this.IsSyncMouseEnterSuspended )
				return;

			if (this.control != null && !this.control.IsDisposed)
			{
				// Get the mouse position
				//
				System.Drawing.Point mousePositionToControl ;

				// A point at int.MinValue cannot hit any element. A disposing or hidden control
				// therefore resolves to no element, and only leaves are fired.
				if ( this.control.Disposing || !this.control.Visible )
					mousePositionToControl = new Point(int.MinValue, int.MinValue);
				else
					mousePositionToControl = this.control.PointToClient( Control.MousePosition );
                
				UIElement element = null;

				// When the control has a Region, a point outside it counts as being over no
				// element, even inside the client rectangle.
				if (!this.control.Visible)
					element = null;
				else
					if (this.control.Region != null && !this.control.Region.IsVisible( mousePositionToControl ))
					element = null;
				else if (this.lastElementEntered != null &&
					this.lastElementEntered.PointInElement( mousePositionToControl ))
					element = this.lastElementEntered.ElementFromPoint( mousePositionToControl );
				else
				element = this.ElementFromPoint( mousePositionToControl );

				this.ElementEntered( element, triggerMouseLeavesOnly );
			}
		}
		#endregion SyncMouseEntered

		#region TerminateCapture

		private void TerminateCapture(bool aborted)
		{
			// The static record is cleared even when this instance holds no capture, as long as
			// the record points at this instance.
			if (controlElementWithCapture == this)
				controlElementWithCapture = null;

			if ( this.elementWithCapture != null)
			{
				UIElement	element = this.elementWithCapture;

				this.elementWithCapture = null;
				this.captureCursor		= null;

				if (null != this.control && this.control.Capture)
					this.control.Capture			= false;

				if (aborted)
					element.OnCaptureAborted();

				
			}

			if ( this.strategyWithCapture != null )
			{
				ISelectionStrategy	strategy = this.strategyWithCapture;

				this.strategyWithCapture	= null;
				this.captureCursor			= null;

				if (null != this.control && this.control.Capture)
					this.control.Capture		= false;

				if (aborted)
					strategy.OnCancelMode();
			}

			// While captured, mouse moves went only to the capturer, so the element under the
			// mouse is re-synced once capture ends.
			this.SyncMouseEntered();
		}
		#endregion TerminateCapture

		#region VerifyCapture

		private void VerifyCapture()
		{
			// controlElementWithCapture is static, so at most one control element in the process
			// is recorded as holding capture. Another instance's capture is re-verified first, and
			// if that check throws, the record is dropped.
			if ( controlElementWithCapture != null && controlElementWithCapture != this)
			{
				try
				{
					controlElementWithCapture.VerifyCapture();
				}
				catch ( Exception )
				{
					controlElementWithCapture = null;
				}
			}

			// Terminate capture whether or not we have an element with capture
			//
			if (this.MouseCaptured)
			{
			// If the window no longer has Windows capture, the element or strategy capture is
			// aborted. OnCaptureAborted or OnCancelMode is then called.
			if ( this.control == null || !this.control.Capture )
				this.TerminateCapture(true);
			}
		}
		#endregion VerifyCapture

		#region ProcessDisposed

		private void ProcessDisposed(object sender, EventArgs e)
		{
			// Failures while ending capture on a disposed control are swallowed, so the timer stop
			// and the event unhooking below still run.
			try
			{
			this.TerminateCapture();
			this.SyncMouseEntered( true );
			}
			catch { }

			this.StopHoverTimer();

			// unhook control events
			//
			if ( this.eventsHooked && this.control != null )
			{
				// The flag is cleared before unhooking, so OnDispose will not unhook the same
				// handlers a second time.
				this.eventsHooked = false;

				this.control.MouseDown		-= new MouseEventHandler(this.ProcessMouseDown);
				this.control.MouseMove		-= new MouseEventHandler(this.ProcessMouseMove);
				this.control.MouseUp		-= new MouseEventHandler(this.ProcessMouseUp);
				this.control.MouseHover		-= new EventHandler(this.ProcessMouseHover);
				this.control.MouseEnter		-= new EventHandler(this.ProcessMouseEnter);
				this.control.MouseLeave		-= new EventHandler(this.ProcessMouseLeave);
				this.control.Resize			-= new EventHandler(this.ProcessResize);
				this.control.GotFocus		-= new EventHandler(this.ProcessGotFocus);
				this.control.LostFocus		-= new EventHandler(this.ProcessLostFocus);
				this.control.Click			-= new EventHandler(this.ProcessClick);
				this.control.DoubleClick	-= new EventHandler(this.ProcessDoubleClick);
				this.control.FontChanged	-= new EventHandler(this.ProcessFontChanged);
				this.control.VisibleChanged	-= new EventHandler(this.ProcessVisibleChanged);
				this.control.Disposed		-= new EventHandler(this.ProcessDisposed);
				this.control.ParentChanged	-= new EventHandler(this.ProcessParentChanged);
			}
		}
		#endregion ProcessDisposed

		#region VerifyIfElementsChanged

		private void VerifyIfElementsChanged( bool verify )
		{
			if ( this.elementsChanged )
			{
				// The flag is cleared before verifying, so reentrant calls from
				// VerifyChildElements or SyncMouseEntered do not repeat the work.
				this.elementsChanged = false;

				// First, verify children if necessary and if desired.
				//
				if ( verify )
					this.VerifyChildElements(true);

				// Then sync up the mouse entered element.
				//
				if (!this.mouseLeft)
				{
					this.VerifyCapture();
					// Syncing is skipped while any control element holds capture, because mouse
					// notifications then belong to the capturer.
					if ( controlElementWithCapture == null )
						this.SyncMouseEntered();
				}
			}
		}
		#endregion VerifyIfElementsChanged		

		#region ToolTip Handling
		#region Timer and Tooltip form Creation
		private static System.Windows.Forms.Timer ToolTipHideTimer
		{
			get
			{
				if ( null == ControlUIElementBase.toolTipHideTimer )
				{
					ControlUIElementBase.toolTipHideTimer = Utilities.CreateTimer();
					ControlUIElementBase.toolTipHideTimer.Tick += new EventHandler(OnToolTipHideTimerTick);
				}

				return toolTipHideTimer;
			}
		}

		private static void OnToolTipHideTimerTick( object sender, EventArgs e )
		{
			// The tick disposes both the timer and the tooltip and forgets the last element, so
			// the next tip needs a hover again.
			ControlUIElementBase.HideToolTipImmediately( );
		}

		private static void HideToolTipImmediately( )
		{
			ControlUIElementBase.DisposeToolTipTimer( );
			ControlUIElementBase.DisposeToolTip( );

			ControlUIElementBase.lastToolTipElement = null;			 
			ControlUIElementBase.lastToolTipUltraControl = null;
		}

		private static void DisposeToolTip( )
		{
			if ( null != ControlUIElementBase.toolTip )
			{
				ControlUIElementBase.toolTip.Hide( );
				ControlUIElementBase.toolTip.Dispose( );
				ControlUIElementBase.toolTip = null;
			}
		}

		private static void DisposeToolTipTimer( )
		{
			if ( null != ControlUIElementBase.toolTipHideTimer )
			{
				ControlUIElementBase.toolTipHideTimer.Enabled = false;
				ControlUIElementBase.toolTipHideTimer.Dispose( );
				ControlUIElementBase.toolTipHideTimer = null;
			}
		}

		private static void HideToolTip( )
		{
			if ( null != ControlUIElementBase.toolTip )
			{
				ControlUIElementBase.toolTip.Hide( );
			}

			// Hiding is immediate, but disposal and clearing of the last tooltip element wait for
			// ToolTipHideDelay. That window is what MouseEnterToolTipElement uses.
			ControlUIElementBase.ToolTipHideTimer.Interval = ControlUIElementBase.ToolTipHideDelay;
			ControlUIElementBase.ToolTipHideTimer.Enabled = true;
		}
		
		private static UIElement LastToolTipElement
		{
			get
			{
				return ControlUIElementBase.lastToolTipElement;
			}
		}
		#endregion Timer and Tooltip form Creation

		#region ToolTip Element Handling
		private static void MouseEnterToolTipElement( IUltraControl ultraControl, UIElement element )
		{
			if ( null == element || null == element.ToolTipItem )
				return;

			// The hide timer only exists during the 200 ms after leaving a tooltip element.
			// Entering another tooltip element in that window shows its tip at once, without
			// waiting for hover.
			if ( null == ControlUIElementBase.toolTipHideTimer ) 
				return;

			// Moving to an element of a different UltraControl ends the current tooltip instead of
			// carrying it over.
			if ( lastToolTipUltraControl != ultraControl )
			{
				HideToolTipImmediately( ); 
				return;
			}
			
			System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;

			ToolTipInfo ttInfo = new ToolTipInfo( point );

			ToolTipInfo ttInfoReturned = element.ToolTipItem.GetToolTipInfo( point,	
				element, ControlUIElementBase.lastToolTipElement, ttInfo );
			
			if ( null == ttInfoReturned.ToolTipText || ttInfoReturned.ToolTipText.Length == 0 )
				return;

			// The pending hide is cancelled so the tip now being shown is not disposed by the
			// earlier timer.
			DisposeToolTipTimer( );

			ControlUIElementBase.ShowToolTip( ultraControl, element, ttInfoReturned );
		}

		private static void MouseLeaveToolTipElement( IUltraControl ultraControl, UIElement element )
		{
			if ( element == ControlUIElementBase.lastToolTipElement )
			{
				ControlUIElementBase.HideToolTip();
			}
		}

		private static void MouseHoverToolTipElement( IUltraControl ultraControl, UIElement element )
		{
			// Hovering the element whose tip is already showing does not rebuild it.
			if ( element == ControlUIElementBase.LastToolTipElement )
				return;

			// An element that holds mouse capture gets no tooltip on hover.
			if ( null != ControlElementWithMouseCapture && 
				ControlElementWithMouseCapture.ElementWithMouseCapture == element )
				return;

			System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;

			ToolTipInfo ttInfo = new ToolTipInfo( point );

			ToolTipInfo ttInfoReturned = element.ToolTipItem.GetToolTipInfo( System.Windows.Forms.Control.MousePosition,	
				element, ControlUIElementBase.lastToolTipElement, ttInfo );
			
			if ( null == ttInfoReturned.ToolTipText || ttInfoReturned.ToolTipText.Length == 0 )
				return;

			ControlUIElementBase.ShowToolTip( ultraControl, element, ttInfoReturned );
		}
		#endregion ToolTip Element Handling

		#region ToolTip Show
		private static void ShowToolTip( IUltraControl ultraControl, UIElement element, ToolTipInfo toolTipInfo )
		{
			// The tooltip is created once, for the control of the first element shown, and reused
			// for later elements.
			if ( null == ControlUIElementBase.toolTip )
				ControlUIElementBase.toolTip = new ToolTip( element.Control );

			ControlUIElementBase.lastToolTipElement = element;
			ControlUIElementBase.lastToolTipUltraControl = ultraControl;

			ToolTip tooltip = ControlUIElementBase.toolTip;
			
			// New tooltip type -- has text, backcolor, forecolor
			tooltip.ToolTipText = toolTipInfo.ToolTipText;

			// BackColor
			if ( toolTipInfo.BackColor.IsEmpty )
				tooltip.BackColor = System.Drawing.SystemColors.Info;
			else 
				tooltip.BackColor = toolTipInfo.BackColor;

			// ForeColor
			if ( toolTipInfo.ForeColor.IsEmpty )
				tooltip.ForeColor = System.Drawing.SystemColors.InfoText;
			else 
				tooltip.ForeColor = toolTipInfo.ForeColor;

			// Show right away
			tooltip.InitialDelay = 0;
			tooltip.AutoPopDelay = 0;
			tooltip.BorderStyle = toolTipInfo.BorderStyle;
			
			// Use the specified font or a default one
			if ( toolTipInfo.Font != null )
				tooltip.Font = toolTipInfo.Font;
			else
			{
				Font defaultFont = new Font( "Tahoma", 8 );
				tooltip.Font = defaultFont;
				defaultFont.Dispose( );
			}

			// Set the owner so the Z-Ordering of the tooltip is proper. For example
			// if the developer brings the form forward, then the tooltip for some reason 
			// would still stay behind sometimes. So set the owner of the tooltip to
			// be the main form. 
			// 
			if ( null != tooltip.OwningControl )
			{
				try
				{
					// FindForm failures are swallowed. The tip is then shown without an owner
					// rather than not at all.
					tooltip.Owner = tooltip.OwningControl.FindForm( );
				}
				catch
				{
				}
			}

			// Show the label
			
			bool adjustLeft = toolTipInfo.AdjustLeft != DefaultableBoolean.False,
				 adjustTop = toolTipInfo.AdjustTop != DefaultableBoolean.False,
				 adjustWidth = toolTipInfo.AdjustWidth != DefaultableBoolean.False,
				 excludeX	= toolTipInfo.ExcludeX != DefaultableBoolean.False,
				excludeY = toolTipInfo.ExcludeY != DefaultableBoolean.False;

			// Editor and Tooltip support for embeddable editors.
			//
			bool embeddableEditorSpecified = null != toolTipInfo.Editor,
				 embeddableEditorOwnerSpecified = null != toolTipInfo.EditorOwner;
				
			// The editor-based Show overload is used only when both an editor and an editor owner
			// are supplied. Otherwise the text overload is used.
			if ( !embeddableEditorSpecified || !embeddableEditorOwnerSpecified )
			{
				// Without both an editor and an editor owner the tooltip shows its text.
				//
				tooltip.Show( 
					new System.Drawing.Rectangle( toolTipInfo.Location, toolTipInfo.Size ), 
					toolTipInfo.MaxWidth,				
					adjustLeft,
					adjustTop,
					adjustWidth,
					toolTipInfo.ExclusionRect, 
					excludeX, excludeY, 
					toolTipInfo.Size.IsEmpty || toolTipInfo.CalculateEmbeddableEditorSize != DefaultableBoolean.False
						? toolTipInfo.Location : System.Drawing.Point.Empty,
					toolTipInfo.AlignRight );
			}
			else
			{
				bool topAssumesEmbeddableEditorSize = toolTipInfo.CalculateEmbeddableEditorSize != DefaultableBoolean.False;

				// Calculate the preferred size of the tooltip editor element iff top assumes its size or
				// size not specified.
				// 
				tooltip.Show( 
					new System.Drawing.Rectangle( toolTipInfo.Location, toolTipInfo.Size ), 
					topAssumesEmbeddableEditorSize,
					adjustLeft,
					adjustTop,
					toolTipInfo.ExclusionRect, 
					excludeX, excludeY,
					toolTipInfo.Editor,
					toolTipInfo.EditorOwner,
					toolTipInfo.EditorOwnerContext,
					toolTipInfo.AlignRight );
			}
		}
		#endregion ToolTip Show
		#endregion ToolTip Handling
		#endregion // Private Methods	
	}
}
