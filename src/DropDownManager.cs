#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

#endregion // Using directives

namespace Infragistics.Win
{
	#region DropDownManager
    /// <summary>
    /// Class that manages the behavior of displaying a data area in a drop down form.
    /// </summary>
    [ComVisible(false)]
    public sealed class DropDownManager : IMessageFilter
	{
		#region Constructors

		// <summary>
		// Constructs a DropDownManager.
		// </summary>
		// <param name="owner"> The owner control that will be dropping the data area down</param>
		// <param name="dropdownControl">The data area control that is going to be displayed in the drop down form.
		// The caller is responsible for creating the controlcreating the control, and so should some guarantee that the
		// control will remain alive for as long as the drop down is to be shown.</param>
		// <param name="editControl">The edit control that might be hosting the data area control, although it does not have to.</param>
		// <param name="closeUpHandler">The EventHandler that will be fired when the drop down form closes itself up.</param>
		// <param name="previous">The reference to the previous drop down form created.</param>
        // <param name="exclusionArea">The area not covered by the drop down form.</param>
        // <param name="location">The preferred location for the drop down control.</param>
        // <param name="alignRight">Indicates whether the drop down form should try to align right edges rather than left edges</param>
        // <param name="eatMouseMessageOnAutoCloseup">Indicates whether to close up and then eat the mouse message or to close up and not processh the message</param>		
		private DropDownManager(Control owner,Control dropdownControl,Control editControl,EventHandler closeUpHandler,DropDownManager previous,Rectangle exclusionArea,Size dropDownSize, Point location, bool alignRight, bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition, bool eatMouseMessageOnAutoCloseup)
		{
			// The managers form a stack through previousManager, with currentManager as the top.
			// The form is created here, but it may stay null when permissions do not allow one.
			this.dropdownControl = dropdownControl;
			this.editControl = editControl;
			this.owner = owner;
			this.previousManager = previous;
			this.closeUpHandler = closeUpHandler;
            this.exclusionArea = exclusionArea;
            this.alignRight = alignRight;
			this.requestedRect = new Rectangle( location, dropDownSize );
            this.dropDownPosition = dropDownPosition;
            this.ignoreClicksInExclusionArea = ignoreClicksInExclusionArea;
            this.eatMouseMessageOnAutoCloseup = eatMouseMessageOnAutoCloseup;
			// Close runs this handler once and then removes it, so each drop down's handler fires
			// only for its own close up.
			this.CloseUp += closeUpHandler;
			this.CreateForm();
		}
		#endregion //Constructors	

		#region Private data
		private Form form;
		private Control owner;
		private Control dropdownControl;
		private Control editControl;
		private Control originalParent;
		private EventHandler closeUpHandler;
		private bool droppedDown;
		private bool messageFilterActive;
		private bool eatMouseMessageOnAutoCloseup;
		private readonly DropDownManager previousManager;
		private Control ownerform;
		private Control parentform;
		private Rectangle droprect;
		private Rectangle exclusionArea;
		private bool alignRight;
		private Rectangle requestedRect;
		private DropDownPosition dropDownPosition;
		private bool ignoreClicksInExclusionArea;
		private bool ignoreMessageFilterMessages;

		/// <summary>
		/// Top of the stack of open drop downs. Every static lookup starts here and walks down
		/// through previousManager.
		/// </summary>
		private static DropDownManager currentManager = null;

		private static ActivationChangedEventHandler activationChangedDelegate = null;
		private static ActivationChangeHookManager activationChangeHookManager = null;
		/// <summary>
		/// Static, so the value from the latest DropDown call applies to every open drop down, not
		/// only the newest one.
		/// </summary>
		private static bool autoCloseUp = true;
		private static bool autoCloseUpSuspended = false;
		/// <summary>
		/// Screen position of a click that would have closed the drop down while auto close up was
		/// suspended. It is Point.Empty when there is none.
		/// </summary>
		private static Point pendingCloseUpLocation = Point.Empty;
        private static InvokeHelperForm beginInvokeHelperForm = null;
        private static bool applicationExitHooked = false;
        private static bool suspendCloseOnDeactivate = false;

		private const int WM_ACTIVATE = 0x0006;
		private const int WM_ACTIVATEAPP = 0x001C;
		private const int WM_MDIACTIVATE = 0x0222;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCRBUTTONDOWN = 0x00A4;
		private const int WM_NCMBUTTONDOWN = 0x00A7;
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MINIMIZE = 0xF020;
		private const int WA_ACTIVE = 1;
		private const int WA_CLICKACTIVE = 2;
		private const int GWL_HWNDPARENT = -8;
		private const int GWL_EXSTYLE = -20;
		private const int WS_EX_TOPMOST = 0x00000008;
		private const int GW_OWNER = 4;
		private const int WH_CALLWNDPROC = 4;
		private const int HWND_TOP = 0;
		private const int HWND_TOPMOST = -1;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOACTIVATE = 0x0010;
		private const int SW_SHOWNA = 8;
		#endregion //Private Data

		#region Events
		private event EventHandler CloseUp;
		#endregion //Events

		#region Public Members

		#region ActivationChanged

		/// <summary>
		/// Event for hooking activation changes
		/// </summary>
		public static event ActivationChangedEventHandler ActivationChanged
		{
			add
			{
				// activation change hooking is an 'unmanaged code' permission
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				// The demand comes before the lock, so a caller without the permission is never
				// added and the hook is never set for it.
				permission.Demand();

				lock(typeof(DropDownManager))
				{
					// just add the event
					//
					if (DropDownManager.activationChangedDelegate == null)
						DropDownManager.activationChangedDelegate = value;
					else
						DropDownManager.activationChangedDelegate += value;

					// One hook manager serves the whole process. SetHook does nothing when the
					// hook is already set or an earlier attempt failed.
					if (DropDownManager.activationChangeHookManager == null)
						DropDownManager.activationChangeHookManager = new ActivationChangeHookManager();

					// set the hook
					DropDownManager.activationChangeHookManager.SetHook();
				}				
			}
			remove
			{
				lock(typeof(DropDownManager))
				{
					// remove the event
					//
					if (DropDownManager.activationChangedDelegate != null)
						DropDownManager.activationChangedDelegate -= value;

					// remove the hook if there are no subscribers
					if (DropDownManager.activationChangedDelegate == null && DropDownManager.activationChangeHookManager != null)
						DropDownManager.activationChangeHookManager.ReleaseHook();
				}								
			}
		}
		#endregion //ActivationChanged

		#region AutoCloseUpSuspended

		/// <summary>
		/// Indicates whether the drop down auto-closeup feature is currently suspended.
		/// </summary>
		public static bool AutoCloseUpSuspended
		{
			get{ return autoCloseUpSuspended; }
		}

		#endregion // AutoCloseUpSuspended		
	
		#region BeginInvokeHelperForm

		/// <summary>
		/// Retrieves a helper form whose <see cref="Control.BeginInvoke(Delegate)"/> is used to queue
		/// method calls to the message queue.
		/// </summary>
		private static System.Windows.Forms.Form BeginInvokeHelperForm
		{
			get
			{
				// The form is created on first use and disposed when the application exits.
				if (beginInvokeHelperForm == null)
					beginInvokeHelperForm = new InvokeHelperForm();
				return beginInvokeHelperForm;
			}
		}
		
		#endregion //BeginInvokeHelperForm

        #region IsDroppedDown

        /// <summary>
        /// Determines whether a drop down form for the control passed in is currently active.
        /// </summary>
        /// <param name="owner">The owner control.  Specifying null will check any drop down manager.</param>
        /// <returns>True if the drop has been shown via the DropDownManager and the form has not been
        /// closed via a call to CloseDropDown</returns>
        public static bool IsDroppedDown(Control owner)
        {
            if (null != currentManager)
            {
                // A null owner means the top drop down. Otherwise the chain is walked down to the
                // first manager with that owner. For example, with a stack C over B over A, the
                // owner of A gets A's state.
                if (null == owner || owner == currentManager.owner)
                    return currentManager.droppedDown;
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        return manager.droppedDown;
                }
            }
            return false;
        }

        #endregion //IsDroppedDown

        #region GetDropDownScreenRect

        /// <summary>
        /// Retrieves the boundaries of the drop-down specified.
        /// </summary>
        /// <param name="owner">The owner control of the desired drop-down.</param>
        /// <returns>The bounding region of the drop-down in question.  If no drop-down for the owner is found, 
        /// an empty rectangle is returned.  If the owner is null, the top-most drop-down is used.</returns>
        public static Rectangle GetDropDownScreenRect(Control owner)
        {
            if (null != currentManager)
            {
                if (null == owner || owner == currentManager.owner)
                    return currentManager.GetDropDownRect();
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        return manager.GetDropDownRect();
                }
            }
            return Rectangle.Empty;
        }

        #endregion //GetDropDownScreenRect

        #region GetExclusionScreenRect

        /// <summary>
        /// Retrieves the exclusion area of the drop-down specified.
        /// </summary>
        /// <param name="owner">The owner control of the desired drop-down.</param>
        /// <returns>The exclusion area of the drop-down in question.  If no drop-down for the owner is found, 
        /// an empty rectangle is returned.  If the owner is null, the top-most drop-down is used.</returns>
        public static Rectangle GetExclusionScreenRect(Control owner)
        {
            if (null != currentManager)
            {
                if (null == owner || owner == currentManager.owner)
                    return currentManager.GetExclusionRect();
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        return manager.GetExclusionRect();
                }
            }
            return Rectangle.Empty;
        }

        #endregion //GetExclusionScreenRect

        #region SetExclusionScreenRect

        /// <summary>
        /// Sets the exclusion rectangle of the drop-down specified.
        /// </summary>
        /// <param name="owner">The owner control of the desired drop-down.</param>
        /// <param name="newExclusionRect">The new exclusion rectangle for the drop-down.</param>
        public static void SetExclusionScreenRect(Control owner, Rectangle newExclusionRect)
        {
            if (null != currentManager)
            {
                // This method does not stop at the first match. Every manager in the chain whose
                // owner matches gets the new rectangle.
                if (null == owner || owner == currentManager.owner)
                    currentManager.SetExclusionRect(newExclusionRect);
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        manager.SetExclusionRect(newExclusionRect);
                }
            }
        }

        #endregion //SetExclusionScreenRect

        
        #region GetOriginalRequestedScreenRect

        /// <summary>
        /// Retrieves the original requested boundaries of the drop-down specified.
        /// </summary>
        /// <param name="owner">The owner control of the desired drop-down.</param>
        /// <returns>The original requested bounding rectangle of the drop-down in question.  If no drop-down for the owner is found, 
        /// an empty rectangle is returned.  If the owner is null, the top-most drop-down is used.</returns>
        public static Rectangle GetOriginalRequestedScreenRect(Control owner)
        {
            if (null != currentManager)
            {
                if (null == owner || owner == currentManager.owner)
                    return currentManager.GetOriginalRequestedRect();
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        return manager.GetOriginalRequestedRect();
                }
            }
            return Rectangle.Empty;
        }

        #endregion //GetOriginalRequestedScreenRect

        #region ResetDropDownPositionAndSize
        /// <summary>
        /// Resets the coordinates and size of the drop-down passed in.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="newDropDownRect"></param>
        /// <param name="newExclusionRect"></param>
        /// <returns></returns>
        public static Rectangle ResetDropDownPositionAndSize(Control owner,
            Rectangle newDropDownRect, Rectangle newExclusionRect)
        {
            if (null == currentManager)
                return Rectangle.Empty;
            DropDownManager manager = null;
            if (null == owner || owner == currentManager.owner)
                manager = currentManager;
            else
            {
                DropDownManager m = currentManager;
                while (null != m.previousManager)
                {
                    m = m.previousManager;
                    if (owner == m.owner)
                    {
                        manager = m;
                        break;
                    }
                }
            }
            if (null == manager)
                return Rectangle.Empty;
            bool repositionDropdown = false;
            bool resizeExclusion = false;
            // Rectangle.Empty in either argument keeps the current value. Only a real change makes
            // the drop down be positioned and sized again.
            if (newDropDownRect != Rectangle.Empty && !newDropDownRect.Equals(manager.requestedRect))
            {
                manager.requestedRect = newDropDownRect;
                repositionDropdown = true;
            }
            if (newExclusionRect != Rectangle.Empty && !newExclusionRect.Equals(manager.exclusionArea))
            {
                manager.exclusionArea = newExclusionRect;
                resizeExclusion = true;
            }
            if (repositionDropdown || resizeExclusion)
                manager.PositionAndSizeDropDown();
            // This is in screen coordinates even when the drop down is a child control of the
            // owner's form.
            return manager.GetDropDownRect();
        }

        #endregion //ResetDropDownPositionAndSize	

		#region CloseDropDown

		/// <summary>
		/// Closes the drop down via code
		/// </summary>
		/// <param name="owner">The owner of the drop-down; null will close any open drop downs.</param>
		public static void CloseDropDown(Control owner)
		{
            if (null != currentManager)
            {
                // A null owner closes the whole stack.
                if (null == owner)
                    DropDownManager.InternalCloseDropDown(null);
                else
                {
                    // The drop down closes only when the owner is in the chain, so an unknown
                    // owner leaves every drop down open.
                    DropDownManager manager = currentManager;
                    while (null != manager)
                    {
                        if (owner == manager.owner)
                        {
                            DropDownManager.InternalCloseDropDown(owner);
                            break;
                        }
                        manager = manager.previousManager;
                    }
                }
            }
		}
        #region InternalCloseDropDown

        /// <summary>
        /// Closes managers from the top of the stack down to and including the first one with this
        /// owner. When none matches, every manager is closed and the stack becomes empty.
        /// </summary>
        private static void InternalCloseDropDown(Control owner)
        {
            if (null == currentManager)
                return;
            DropDownManager manager = currentManager;
            while (null != manager)
            {
                manager.Close();

                if (owner == manager.owner)
                    break;
                manager = manager.previousManager;
            }
            // The manager below the last one closed becomes the top, whatever Close set while
            // unwinding.
            if (manager != null)
                currentManager = manager.previousManager;
            else
                currentManager = null;
        }

        #endregion //InternalCloseDropDown			
        #endregion //CloseDropDown

        #region DropDown

        /// <summary>
		/// Drops down the data area.
		/// </summary>
		/// <param name="owner">The owner control that is hosting the data area.</param>
		/// <param name="dropdownControl">The component that will be displayed in the drop down form.</param>
		/// <param name="editControl">The edit control that could be hosting the data area.</param>
		/// <param name="closeUpHandler">The event handler that will be fired when the drop down closes itself up.</param>
        /// <param name="exclusionArea">The area that will not be covered by the drop down</param>
        /// <param name="dropDownSize">The requested size for the drop down - this might change based on available screen real estate</param>
        /// <param name="location">The preferred location for the drop down.</param>
        /// <param name="alignRight">Indicates whether the drop down should try to align to the right rather than the left.</param>
		public static void DropDown(   Control owner,
			Control dropdownControl, 
			Control editControl,
			EventHandler closeUpHandler,
			Rectangle exclusionArea,
			Size dropDownSize,
            Point location,
			bool alignRight )
		{
			// Defaults are: close existing drop downs, close up automatically on outside clicks,
			// let clicks in the exclusion area close it too, and drop below the exclusion area.
			DropDownManager.DropDown( owner,
				dropdownControl, 
				editControl,
				closeUpHandler,
				exclusionArea,
				dropDownSize,
		         location,
				alignRight,
				true, 
				true,
				false,
				DropDownPosition.BelowExclusionRect );
		}

		/// <summary>
		/// Drops down the data area.
		/// </summary>
		/// <param name="owner">The owner control that is hosting the data area.</param>
		/// <param name="dropdownControl">The component to show in the drop down form.</param>
		/// <param name="editControl">The edit control that could be hosting the data area.</param>
		/// <param name="closeUpHandler">The event handler that will be fired when the drop down closes itself up.</param>
		/// <param name="exclusionArea">The area that will not be covered by the data area</param>
        /// <param name="dropDownSize">The requested size for the drop down - this might change based on available screen real estate</param>
        /// <param name="location">The preferred location for the drop down.</param>
        /// <param name="alignRight">The value to use for the right to left setting of the drop down form.</param>
        /// <param name="clearExisting">Determines whether existing drop downs should be closed before this one is shown. If this is false, the drop down may be hidden.</param>
        /// <param name="autoCloseUp">Determines whether the data aread drop down should automatically close up when the user clicks outside.</param>
        /// <param name="ignoreClicksInExclusionArea">Will ignore clicks within the drop down's exclusion area.  Has no effect if autoCloseUp is false.</param>
        /// <param name="dropDownPosition">The preferred <see cref="Infragistics.Win.DropDownPosition"/> of the displayed drop down control.</param>	
		public static void DropDown(   Control owner,
			Control dropdownControl, 
			Control editControl,
			EventHandler closeUpHandler,
			Rectangle exclusionArea,
            Size dropDownSize, 
            Point location,
			bool alignRight, 
			bool clearExisting, 
			bool autoCloseUp, 
			bool ignoreClicksInExclusionArea,
			DropDownPosition dropDownPosition )
		{
			// By default the click that closes the drop down is eaten, so it does not also reach
			// the window under the mouse.
			DropDownManager.DropDown( owner, 
				dropdownControl, 
				editControl, 
				closeUpHandler, 
				exclusionArea, 
				dropDownSize, 
                location,
				alignRight, 
				clearExisting, 
				autoCloseUp, 
				ignoreClicksInExclusionArea,
				dropDownPosition,
				true );
		}
        
		/// <summary>
		/// Drops down the data area.
		/// </summary>
		/// <param name="owner">The owner control that is hosting the data area.</param>
		/// <param name="dropdownControl">The component that will be displayed in the drop down form.</param>
		/// <param name="editControl">The edit control that could be hosting the data area.</param>
		/// <param name="closeUpHandler">The event handler that will be fired when the drop down closes itself up.</param>
        /// <param name="exclusionArea">The area that will not be covered by the data area</param>
        /// <param name="dropDownSize">The requested size for the drop down - this might change based on available screen real estate</param>
        /// <param name="location">The preferred location for the drop down.</param>
        /// <param name="alignRight">The value to use for the right to left setting of the drop down form.</param>
        /// <param name="clearExisting">Determines whether existing drop downs should be closed before this one is shown. If this is false, the drop down may be hidden.</param>
        /// <param name="autoCloseUp">Determines whether the data aread drop down should automatically close up when the user clicks outside.</param>
        /// <param name="ignoreClicksInExclusionArea">Will ignore clicks within the drop down's exclusion area.  Has no effect if autoCloseUp is false.</param>
        /// <param name="dropDownPosition">The preferred <see cref="Infragistics.Win.DropDownPosition"/> of the displayed drop down control.</param>
        /// <param name="eatMouseMessageOnAutoCloseup">Determines whether mouse messages should be eaten when the drop down is closed due to autoCloseUp.</param>
		public static void DropDown(   Control owner,
			Control dropdownControl, 
			Control editControl,
			EventHandler closeUpHandler,
			Rectangle exclusionArea,
            Size dropDownSize, 
            Point location,
			bool alignRight, 
			bool clearExisting, 
			bool autoCloseUp, 
			bool ignoreClicksInExclusionArea,
			DropDownPosition dropDownPosition,
			bool eatMouseMessageOnAutoCloseup )
		{
            if (null != currentManager)
            {
                if (clearExisting)
				{
					// When the owner sits on a drop down form, the open drop downs stay and the
					// new one stacks on top of them. Otherwise they are all closed first.
					DropDownManager.HandleClosingOfOpenDropDowns(owner);
				}
                    
            }
			// This is set before the new manager exists and applies to the drop downs already open
			// below it.
			DropDownManager.autoCloseUp = autoCloseUp;

            // The new manager is pushed with the old top as its previous manager. Its form was
            // created in the constructor, before ShowDropDown positions it.
            DropDownManager.currentManager = new DropDownManager(owner, dropdownControl, editControl, closeUpHandler, DropDownManager.currentManager, exclusionArea, dropDownSize, location, alignRight, ignoreClicksInExclusionArea, dropDownPosition, eatMouseMessageOnAutoCloseup );
            DropDownManager.currentManager.ShowDropDown();
            // Hooked once per process, so the helper form is disposed at exit.
            if (false == DropDownManager.applicationExitHooked)
            {
                DropDownManager.applicationExitHooked = true;
                Application.ApplicationExit += new EventHandler(OnApplicationExit);
            }
		}
		#endregion DropDown

		#region HandleClosingOfOpenDropDowns
		private static void HandleClosingOfOpenDropDowns( Control owner )
		{
			try
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.SafeTopLevelWindows );
				permission.Assert();

				// If the owner control is itself hosted on a drop down form, the open
				// drop downs are left open.
				//
				Form ownerForm = owner.FindForm( );
				// Any failure here, including a null owner, falls to the catch below, which closes
				// every open drop down.
				if ( !( ownerForm is DropDownForm ) )
					DropDownManager.InternalCloseDropDown( null );
			}
			catch
			{
				DropDownManager.InternalCloseDropDown( null );			
			}
			finally
			{
				// Runs on every path, so the assert never outlives this method.
				CodeAccessPermission.RevertAssert();
			}
		}
		#endregion //HandleClosingOfOpenDropDowns

		#region HideDropDown

		/// <summary>
		/// Hides the drop-down
		/// </summary>
		/// <param name="owner">The owner of the drop-down; specify null to hide all of the drop-downs.</param>
		public static void HideDropDown(Control owner)
		{
            if (null != currentManager)
			{
				// Every manager in the chain whose owner matches is hidden, not only the first.
				if (null == owner || owner == currentManager.owner) 
                    currentManager.HideDropDown();
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        manager.HideDropDown();
                }
            }
		}

		#endregion HideDropDown

		#region UnHideDropDown

		/// <summary>
		/// UnHides the drop down
		/// </summary>
		/// <param name="owner">The owner of the drop-down; specify null to hide all of the drop-downs.</param>
		public static void UnHideDropDown(Control owner)
		{
            if (null != currentManager)
			{
				if (null == owner || owner == currentManager.owner) 
                    currentManager.UnHideDropDown();
                DropDownManager manager = currentManager;
                while (null != manager.previousManager)
                {
                    manager = manager.previousManager;
                    if (owner == manager.owner)
                        manager.UnHideDropDown();
                }
            }
		}
		#endregion UnHideDropDown		

		#region ResumeAutoCloseUp

		/// <summary>
		/// Resumes the auto-closeup feature of the drop down that was previously suspended.
		/// </summary>
		/// <returns></returns>
		public static Point ResumeAutoCloseUp()
		{
			// Returns where a close-up click landed during the suspension, or Point.Empty.
			// Clearing it means a second call returns Point.Empty.
			autoCloseUpSuspended = false;
			Point result = DropDownManager.pendingCloseUpLocation;
			pendingCloseUpLocation = Point.Empty;

			return result;
		}
		#endregion //ResumeAutoCloseUp

		#region SuspendAutoCloseUp

		/// <summary>
		/// Suspends the drop down from auto closing up when a user clicks outside the data area.
		/// </summary>
		public static void SuspendAutoCloseUp()
		{
			// Clears a location left over from an earlier suspension that was never resumed.
			DropDownManager.pendingCloseUpLocation = Point.Empty;
			DropDownManager.autoCloseUpSuspended = true;
		}
		#endregion //SuspendAutoCloseUp

        #region SuspendCloseOnDeactivate

        internal static void SuspendCloseOnDeactivate()
        {
            // While this is set, neither PreFilterMessage nor DelayedCloseOnDeactivate closes the
            // drop down.
            DropDownManager.suspendCloseOnDeactivate = true;
        }
        #endregion //SuspendCloseOnDeactivate

        #region ResumeCloseOnDeactivate

        internal static void ResumeCloseOnDeactivate()
        {
            DropDownManager.suspendCloseOnDeactivate = false;
        }
        #endregion //ResumeCloseOnDeactivate

		#endregion //Public Members
	
		#region Private Members

		#region RaiseActivationChangedEvent

		// raised when activation changes occur through an application hook
		internal static void RaiseActivationChangedEvent(ActivationChangedEventArgs e)
		{
			if(DropDownManager.activationChangedDelegate != null)
			{
				// The sender is null because the event is static.
				DropDownManager.activationChangedDelegate(null, e);
			}
		}
		#endregion //RaiseActivationChangedEvent

        #region OnApplicationExit

        private static void OnApplicationExit(object sender, System.EventArgs e)
        {
            if (null != beginInvokeHelperForm)
            {
                beginInvokeHelperForm.Dispose();
                beginInvokeHelperForm = null;
            }
        }

        #endregion //OnApplicationExit

        private void ShowDropDown()
        {
            // When the drop down control comes from an assembly with the same public key,
            // the required permissions are asserted rather than demanded.
            bool embeddedInPublicAssembly = null != this.dropdownControl &&
                Infragistics.Shared.DisposableObject.HasSamePublicKey(this.dropdownControl.GetType());

            try
            {
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);

                if (embeddedInPublicAssembly)
                    permission.Assert();
                else
                    permission.Demand();

                // The owner's form is used rather than its top level control so that
                // the mdi child form is found when it is not the active mdi child.
                //
                DropDownManager manager = this; 
                // The bottom manager's owner decides the owner form, so nested drop downs all
                // attach to the same top-level window.
                while (null != manager.previousManager)
                    manager = manager.previousManager;
                this.ownerform = FindContainer(manager.owner);
                // This throw enters the catch, which closes all drop downs instead of showing one
                // with no window to attach to.
                if (null == this.ownerform)
                    throw new NullReferenceException();

                if (embeddedInPublicAssembly)
                    CodeAccessPermission.RevertAssert();
			}
            catch
            {				
				// Any failure, including a denied demand, closes every open drop down and shows
				// nothing.
				DropDownManager.CloseDropDown(null);
                return;
            }

            // without a drop down form, drop down right off the owner's form
            this.parentform = form == null ? this.ownerform : form;

            // initialize the rectangle - which might change based on available screen real estate
			PositionAndSizeDropDown();	
	
			try
			{
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
				permission.Assert();
				// The parent is stored so Close can give the control back to it.
				this.originalParent = this.dropdownControl.Parent;
				CodeAccessPermission.RevertAssert();
			}
			catch
			{
                //irrelevent, they can't remove the component anyway
			}

            // The control is hidden before it is re-parented, so it does not flash at its old
            // position in the new parent.
            this.dropdownControl.Visible = false;
            this.dropdownControl.Parent = this.parentform;            

			if (form != null)
			{
                this.dropdownControl.Visible = true;
                // Filling the form makes the control take the size PositionAndSizeDropDown gave
                // the form.
                this.dropdownControl.Dock = DockStyle.Fill;
				// Lay out the form before it is shown so that the drop down control
				// calculates its scrollbars for the final size.
				//
				form.PerformLayout();

				try
		        {
			        SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                    if (embeddedInPublicAssembly)
                        permission.Assert();
                    else
                        permission.Demand();

                
                    // The form matches the owner's topmost state; otherwise a topmost owner would
                    // cover its own drop down.
                    bool topMost = DropDownManager.IsTopMost(form.Owner);
			        // The form is shown without being activated, so the owner keeps focus and is
			        // not deactivated.
			        ShowNoActivate(form, droprect.Location, topMost);

                    if (embeddedInPublicAssembly)
                        CodeAccessPermission.RevertAssert();
		        }
                catch( System.Exception )
		        {
					if (embeddedInPublicAssembly)
                        CodeAccessPermission.RevertAssert();

                    // Without unmanaged code the form can only be shown by making it visible,
                    // which activates it, so focus is handed back to the owner form below.
                    if (DropDownManager.IsTopMost(form.Owner))
                        form.TopMost = true;

					form.Visible = true;
					
					// Auto close up is suspended around the focus change, so the drop down form's
					// deactivation does not close it. A suspension made by a caller is left in
					// place.
					bool autoCloseUpSuspendedState = DropDownManager.autoCloseUpSuspended;
					if ( !autoCloseUpSuspendedState )
						DropDownManager.autoCloseUpSuspended = true;

					try
					{
						if (embeddedInPublicAssembly)
						{
							UIPermission uiPermission = null;
							uiPermission = new UIPermission( UIPermissionWindow.AllWindows );

							uiPermission.Assert();
						}
			
						ownerform.Focus( );
					}
					catch {}
					finally
					{
						if ( !autoCloseUpSuspendedState )
							DropDownManager.autoCloseUpSuspended = false;
					}
		        }
			}
			else
			{
				// Without a form the control is a child of the owner form, and BringToFront keeps
				// it above its siblings.
				this.dropdownControl.Visible = true;
				this.dropdownControl.BringToFront();
			}

            // Each manager adds its filter only once.
            if (false == this.messageFilterActive)
            {
				try
				{
					// Assert both SecurityPermission.UnmanagedCode and UIPermission.AllWindows permissions.
					//
					if ( embeddedInPublicAssembly )
					{
						PermissionSet set = new PermissionSet( null );
						set.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
						set.AddPermission( new UIPermission( UIPermissionWindow.AllWindows ) );
						set.Assert( );
					}
					else
					{
						SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						permission.Assert();
					}

		            Utilities.AddMessageFilter(this);
		            this.messageFilterActive = true;
                    this.ignoreMessageFilterMessages = false;
					CodeAccessPermission.RevertAssert();
				}
				catch
				{
				}
			}

            // These handlers are removed in Close, which finds the same form again from the bottom
            // manager's owner.
            if (ownerform is Form)
            {
                Form ownerAsForm = (Form)ownerform;
                ownerAsForm.Deactivate += new EventHandler(OnOwnerFormDeactivated);
                ownerAsForm.Closed += new EventHandler(OnOwnerFormDeactivated);
                ownerAsForm.LocationChanged += new EventHandler(OnOwnerMovedSized);
                ownerAsForm.Resize += new EventHandler(OnOwnerMovedSized);
            }	
            // Set last, because Close does nothing until it is true.
            this.droppedDown = true;
        }

		private void PositionAndSizeDropDown()
		{
			// initialize for the owner - there may be no exclusionArea
            Rectangle validExclusion;
            // For example, with no exclusion area and a requested location of (100,200), the
            // screen is found from a 2x2 rectangle at (100,200).
            if (this.exclusionArea.IsEmpty)
                validExclusion = new Rectangle(this.requestedRect.Location, new Size( 2, 2));
            else
                validExclusion = this.exclusionArea;

            // find the screen for the owner control
            Screen screenOfControl = Utilities.ScreenFromRectangle(validExclusion);

            // use the working area when the requested location or the exclusion area lies
            // within it, otherwise the bounds of the screen
            Rectangle screenRect;
            // The working area leaves out taskbars. It is used only when the anchor lies inside
            // it; otherwise the drop down may use the whole screen.
            if (this.exclusionArea.IsEmpty && screenOfControl.WorkingArea.Contains(this.requestedRect.Location))
                screenRect = screenOfControl.WorkingArea;
            else if (false == this.exclusionArea.IsEmpty && screenOfControl.WorkingArea.Contains(this.exclusionArea))
                screenRect = screenOfControl.WorkingArea;
            else
                screenRect = screenOfControl.Bounds;

            this.droprect = this.requestedRect;
            // Here the location is taken as the right edge. For example, X 500 with a width of 200
            // gives X 300.
            if (DropDownPosition.LeftOfExclusionRect == this.dropDownPosition || this.alignRight)
                this.droprect.X -= this.requestedRect.Width;

            Rectangle validClientRect = this.exclusionArea;

            if (null == this.form)
            {
                // Without a form the control lives in the owner form's client area, so every
                // rectangle becomes client coordinates and the area is clipped to the client
                // rectangle.
                this.droprect = this.parentform.RectangleToClient(this.droprect);
                validClientRect = this.parentform.RectangleToClient(this.exclusionArea);
                screenRect = this.parentform.RectangleToClient(screenRect);

				// Need to intersect the client area rectangle with the parent form's drawing
				// area rectangle.
				//
				screenRect.Intersect( this.parentform.ClientRectangle );
            }

            // if the drop down is not entirely within the available area, then adjust
            //
            if (false == screenRect.Contains(this.droprect))
            {
                // first make sure that we fit as big as possible in the available area
                this.droprect.Height = Math.Min(this.droprect.Height, screenRect.Height);
                // The drop down first shrinks to the available area. For example, a 300 high drop
                // down in a 250 high area becomes 250 high.
                this.droprect.Width = Math.Min(this.droprect.Width, screenRect.Width);

                if (validClientRect.IsEmpty)
                {
                    // the drop down might be off the bottom of the screen
                    if (this.droprect.Bottom > screenRect.Bottom)
                        this.droprect.Y = screenRect.Bottom - this.droprect.Height;
                    // otherwise - off the top edge
                    else if (this.droprect.Top < screenRect.Top)
                        this.droprect.Y = screenRect.Top;
                }
				else if ( DropDownPosition.BelowExclusionRect == this.dropDownPosition )
                {
                    if (this.droprect.Bottom > screenRect.Bottom)
                    {
                        // For example, on a screen from 0 to 768 with the exclusion area from 600
                        // to 620, there are 600 pixels above and 148 below. A 300 high drop down
                        // then moves above it to Y 300. With more room below, it stays below and
                        // its height becomes 148.
                        if (validClientRect.Top - screenRect.Top > screenRect.Bottom - validClientRect.Bottom)
                        {
                            // if there is more space above the control, resize to fit
                            this.droprect.Height = Math.Min(this.droprect.Height, validClientRect.Top - screenRect.Top);
                            this.droprect.Y = validClientRect.Top - this.droprect.Height;
                        }
                        else
                        {
                            // keep the drop down below and shrink it to fit
                            this.droprect.Height = screenRect.Bottom - validClientRect.Bottom;
                        }
                    }
				}
				else if ( DropDownPosition.LeftOfExclusionRect == this.dropDownPosition )
				{
					// It flips to the right of the exclusion area only when it runs off the left
					// edge and there is more room on the right.
					if ( this.droprect.Left < screenRect.Left && ( screenRect.Right - validClientRect.Right ) > ( validClientRect.Left - screenRect.Left ) )
						this.droprect.X = validClientRect.Right;
				}
				else if ( DropDownPosition.RightOfExclusionRect == this.dropDownPosition )
				{
					// It flips to the left of the exclusion area only when it runs off the right
					// edge and there is more room on the left.
					if ( this.droprect.Right > screenRect.Right && ( validClientRect.Left - screenRect.Left ) > ( screenRect.Right - validClientRect.Right ) )
						this.droprect.X = validClientRect.Left - this.droprect.Width;
				}
                
				if ( DropDownPosition.BelowExclusionRect == this.dropDownPosition )
				{
					// Move it horizontally if it falls outside of the visible area horizontally.
					// 
					if ( this.droprect.Right > screenRect.Right )
						this.droprect.X = screenRect.Right - this.droprect.Width;
					else if ( this.droprect.Left < screenRect.Left )
						this.droprect.X = screenRect.Left;
				}

				if ( DropDownPosition.LeftOfExclusionRect == this.dropDownPosition || DropDownPosition.RightOfExclusionRect == this.dropDownPosition )
				{
					// Move it up if it falls outside of the visible area vertically.
					//
					if ( this.droprect.Bottom > screenRect.Bottom )
					{
						// For example, a bottom at 900 on a screen ending at 768 moves the drop
						// down up 132. Y is clamped at 0.
						int newTop = this.droprect.Bottom - screenRect.Bottom;
						this.droprect.Y = Math.Max( 0, this.droprect.Y - newTop );
					}
				}
            }

            if (null != this.form)
            {
                // The minimum size is set before the size, because a larger minimum would override
                // the size given next.
                InitializeMinimumSize();
                this.form.Size = this.droprect.Size;
                this.form.Location = this.droprect.Location;
                this.form.PerformLayout();
            }
            else
            {
                this.dropdownControl.Location = this.droprect.Location;
                this.dropdownControl.Size = this.droprect.Size;
            }

		}

		/// <summary>
		/// Initializes the window's minimum size when shown in a partial trust environment.
		/// </summary>
		private void InitializeMinimumSize( )
		{
			DropDownFormBase dropDownForm = this.form as DropDownFormBase;

			// Only forms of the base, partial trust type are adjusted. Full trust forms and a
			// missing form return here.
			if ( null == dropDownForm || dropDownForm.IsFullTrust )
				return;

			// If a window's minimum size is larger than the requested size, the title bar
			// may be lost when the window is restored. To compensate for this, set the
			// minimum size to 1x1 in that case.
			Size minimizedWindowSize = SystemInformation.MinimizedWindowSize;
			Size desiredSize = this.droprect.Size;

			// For example, a minimized size of 160x28 against a 120x100 drop down is wider, so the
			// minimum becomes 1x1.
			if ( minimizedWindowSize.Width > desiredSize.Width ||
				minimizedWindowSize.Height > desiredSize.Height )
			{
				dropDownForm.MinimumSize = new Size( 1, 1 );
			}
		}

		private void ShowNoActivate(Form form, Point location, bool topMost)
		{
			// With HWND_TOPMOST the form joins the topmost band; with HWND_TOP it only goes above
			// other normal windows.
			int insertAfter = topMost ? HWND_TOPMOST : HWND_TOP;
			IntPtr hwnd = form.Handle;

			// SWP_NOSIZE keeps the size already set, and SWP_NOACTIVATE with SW_SHOWNA shows the
			// window without taking activation.
			NativeWindowMethods.SetWindowPos(hwnd.ToInt32(), insertAfter, location.X, location.Y, 0, 0, SWP_NOSIZE | SWP_NOACTIVATE );
			NativeWindowMethods.ShowWindow(hwnd.ToInt32(), SW_SHOWNA );
		}

        private void CreateForm()
        {
            try
            {
                // Null when neither permission is available. The drop down control then goes
                // straight onto the owner's form.
                this.form = this.CreateDropDownForm();

                // If the form is null, no one can use dropdowncontrol anyways
                //
                if (null == this.form)
                    return;

                this.form.Visible = false;
                // FindContainer may return a control that is not a Form, and then the form has no
                // owner.
                this.form.Owner = this.FindContainer( this.owner ) as Form;

                // do not have the window show up in the task bar
                this.form.MaximizeBox = false;
                this.form.MinimizeBox = false;
                this.form.ControlBox = false;
                this.form.FormBorderStyle = FormBorderStyle.None;
                this.form.ShowInTaskbar = false;
                this.form.StartPosition = FormStartPosition.Manual;

                // If someone else disposes the form, the drop down closes. Close removes this
                // handler before disposing the form itself.
                this.form.Disposed += new EventHandler(this.OnFormDisposed);
            }
            catch (System.Exception )
            {
                // A partly set up form is discarded, so the drop down falls back to having no
                // form.
                if (null != this.form)
                {
                    this.form.Dispose();
                    this.form = null;
                }
            }
        }

        /// <summary>
        /// Creates the drop down form - a full trust form if unmanaged code permission is available,
        /// otherwise a partial trust form if window permission is available.
        /// </summary>
        /// <returns></returns>
        private Form CreateDropDownForm()
        {
			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			try
			{
				// Asserting and then demanding succeeds only when this assembly itself holds
				// unmanaged code permission, whatever its callers hold.
				permission.Assert();
				permission.Demand();
			}
			catch
			{
				// in a partial trust situation, if we don't have full trust, we can't create an unmanaged window
				CodeAccessPermission.RevertAssert();
				UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
				try
				{
					uiPermission.Assert();
					uiPermission.Demand();
				}
				catch
				{
					// Without window permission there is no form at all.
					return null;
				}
				return new DropDownManager.DropDownFormBase(this);
			}
			return CreateUnmanagedDropDownForm();
        }

		// separate method to avoid class load by virtue of demand and catch code paths
		private Form CreateUnmanagedDropDownForm()
		{
			return new DropDownManager.DropDownForm(this);
		}

		private void Close()
		{
            // This makes Close run once. Later calls, such as from the stack walk in
            // InternalCloseDropDown, return here.
            if (false == this.droppedDown)
                return;
            this.droppedDown = false;

			Control parent = null;

			// always remove the message filter for any drop down that is closed
            this.RemoveMessageFilter();
			try
			{
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
				permission.Assert();

 				DropDownManager manager = this; 
				// This is the same bottom-owner lookup as in ShowDropDown, so the same form's
				// handlers are removed.
				while (null != manager.previousManager)
					manager = manager.previousManager;
 				parent = FindContainer(manager.owner);

				CodeAccessPermission.RevertAssert();
			}
			catch
			{
			}
            if (null != parent)
            {
                if (parent is Form)
                {
                    Form parentAsForm = (Form)parent;
                    parentAsForm.Deactivate -= new EventHandler(OnOwnerFormDeactivated);
                    parentAsForm.Closed -= new EventHandler(OnOwnerFormDeactivated);
                    parentAsForm.LocationChanged -= new EventHandler(OnOwnerMovedSized);
                    parentAsForm.Resize -= new EventHandler(OnOwnerMovedSized);
                }
            }

            // if the drop down is a form, then close it as well
            //
            if (null != form)
            {
                // Unhooked before the form is disposed below, so that disposal does not call
                // CloseDropDown again.
                this.form.Disposed -= new EventHandler(this.OnFormDisposed);
                // hide the form first so that 
				// its size can be reset back (like in case of EmbeddableEditors)
				this.form.Hide();

				// Undocking lets the control take a size of its own again after it leaves the
				// form.
				this.dropdownControl.Dock = DockStyle.None;
            }
            this.dropdownControl.Visible = false;
            try
            {
                UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
                permission.Assert();
                this.dropdownControl.Parent = this.originalParent;
                CodeAccessPermission.RevertAssert();
            }
            catch
            {
                // This is irrelevent, so do not have to respond to the exception
            }

            if (null != this.form)
            {
                this.form.Dispose();
                this.form = null;
            }

			// The owner's window repaints the area the drop down covered before the close up
			// handler runs.
			if ( null != parent )
				parent.Update();
            if (null != this.CloseUp)
            {
				try
				{
					this.CloseUp(this, new EventArgs());
				}
				finally
				{
					// remove the handler - each closeup should have its own 
					// attached and removed 
					this.CloseUp -= closeUpHandler;

					// Only reset the currently active manager if it's us.
					//
					if ( this == currentManager )
						currentManager = null;
				}
            }

			// The manager below this one becomes the top of the stack.
			currentManager = this.previousManager;
			// The drop down below gets its message filter back if it was removed, so outside
			// clicks close it again.
			if ( null != this.previousManager && ! this.previousManager.messageFilterActive )
			{
				try
				{
					CodeAccessPermission.RevertAssert();
					SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					permission.Assert();
					Utilities.AddMessageFilter(previousManager);
					previousManager.messageFilterActive = true;
					previousManager.ignoreMessageFilterMessages = false;
				}
				catch
				{
				}
			}
        }

        internal static bool IsChildControl(Control control, IntPtr hWnd)
        {
            // FromChildHandle also finds the control for a native child window that has no control
            // of its own. An unknown handle gives false.
            Control cursorControl = Control.FromHandle(hWnd);
            if (null == cursorControl)
                cursorControl = Control.FromChildHandle(hWnd);
            if (null == cursorControl)
                return false;
            return IsChildControl(control, cursorControl);
        }

        internal static bool IsChildControl(Control control, Control childControl)
        {
            // Searches every descendant depth first. The control itself does not count as its own
            // child.
            for (int i = 0; i < control.Controls.Count; ++i)
            {
                Control child = control.Controls[i];
                if (childControl == child)
                    return true;
                if (IsChildControl(child, childControl))
                    return true;
            }
            return false;
        }

        #region OnFormDisposed

        private void OnFormDisposed(object sender, System.EventArgs e)
        {
            DropDownManager.CloseDropDown(this.owner);
        }
        #endregion //OnFormDisposed			

        #region OnOwnerFormDeactivated

        private void OnOwnerFormDeactivated(object sender, System.EventArgs e)
		{
			try
			{
				PermissionSet set = new PermissionSet( null );
				set.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
				set.AddPermission( new UIPermission( UIPermissionWindow.AllWindows ) );
				set.Assert( );

				IntPtr foregroundHwnd = NativeWindowMethods.GetForegroundWindowApi( );

				// The drop down stays open while the owner's top level window or one of
				// its owner windows is the foreground window.
				//
				Control topLevelControl = this.FindContainer( this.owner );
				IntPtr hwnd = topLevelControl != null ? topLevelControl.Handle : IntPtr.Zero;
				IntPtr ownerHwnd = topLevelControl != null ? NativeWindowMethods.GetWindowApi( hwnd, GW_OWNER ) : IntPtr.Zero;
				// Walks the owner chain of the top-level window. Every window in it except the
				// last is compared here, and the last is compared below.
				while ( IntPtr.Zero != ownerHwnd )
				{
					if ( hwnd == foregroundHwnd )
						return;

					hwnd = ownerHwnd;
					ownerHwnd = NativeWindowMethods.GetWindowApi( ownerHwnd, GW_OWNER );
				}

				if ( Form.ActiveForm == this.form || Form.ActiveForm == this.FindContainer( this.owner ) || this.form.Handle == foregroundHwnd || hwnd == foregroundHwnd )
					return;

				CodeAccessPermission.RevertAssert();
			}
			catch
			{
				// Without unmanaged code, the same test uses only Form.ActiveForm and the managed
				// Owner chains.
				try
				{
					CodeAccessPermission.RevertAssert();
					UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
					permission.Assert();

					Form af = Form.ActiveForm;
					Form ownerForm = this.FindContainer( this.owner ) as Form;

					if ( af == this.form || af == ownerForm )
						return;

					// The active form or one of its owners is the drop down form or the owner form
					while ( null != af )
					{
						if ( af == this.form || af == ownerForm )
							return;

						af = af.Owner;
					}

					// The active form is the owner form or one of its owners
					af = Form.ActiveForm;
					for ( ; null != ownerForm; ownerForm = ownerForm.Owner )
					{
						if ( af == ownerForm )
							return;
					}

					CodeAccessPermission.RevertAssert();
				}
				catch ( SecurityException ) { }
			}

			// The close up is delayed so that focus changes made in response to the
			// deactivation are processed first.
			if ( null != this.form && this.form.IsHandleCreated && ! this.form.Disposing && ! this.form.IsDisposed )
				this.form.BeginInvoke( new MethodInvoker( this.DelayedCloseUp ) );
			else
				DropDownManager.CloseDropDown( this.owner );
		}

        #endregion //OnOwnerFormDeactivated
 
		#region DelayedCloseUp
		private void DelayedCloseUp()
		{
			// The form may have been disposed before this queued call runs, and then nothing is
			// closed.
			if ( null != this.form && ! this.form.Disposing && ! this.form.IsDisposed )
				DropDownManager.CloseDropDown( this.owner );
		}
		#endregion //DelayedCloseUp
		
        #region OnOwnerMovedSized

        private void OnOwnerMovedSized(object sender, System.EventArgs e)
		{
			// this doesn't work if the client app uses its own IMessageListener - then
			// this event never gets fired - the client needs to call CloseDropDown explicitly
			// in the WndProc where it handles this move
            if (!this.messageFilterActive)
				DropDownManager.CloseDropDown(this.owner);
		}
		#endregion

        #region GetDropDownRect

        private Rectangle GetDropDownRect()
		{
			// Without a form, droprect is in the parent's client coordinates and is converted
			// here; with a form it is already in screen coordinates. A disposed parent gets the
			// client rectangle as it is.
			if (null == this.form && false == this.parentform.IsDisposed)
				return this.parentform.RectangleToScreen(this.droprect);            
			else
                return this.droprect;
		}
        #endregion GetDropDownRect

        #region GetOriginalRequestedRect

        private Rectangle GetOriginalRequestedRect()
        {
            return this.requestedRect;
        }
        #endregion GetOriginalRequestedRect

        #region GetExclusionRect

        private Rectangle GetExclusionRect()
        {
            return this.exclusionArea;
        }
        #endregion GetExclusionRect

		#region SetExclusionRect
		private void SetExclusionRect(Rectangle newExclusionRect)
		{
			this.exclusionArea = newExclusionRect;
		}
		#endregion //SetExclusionRect

        #region AddMessageFilter
        internal void AddMessageFilter()
        {
            if (false == this.messageFilterActive)
            {
                try
                {
                    SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    permission.Assert();

                    Utilities.AddMessageFilter(this);
                    this.messageFilterActive = true;
                    this.ignoreMessageFilterMessages = false;
                    CodeAccessPermission.RevertAssert();
                }
                catch
                {
                }
            }
        }
        #endregion //AddMessageFilter

        #region RemoveMessageFilter
        internal void RemoveMessageFilter()
        {
            if (true == this.messageFilterActive)
            {
                // the filter is removed later through the message queue; until then
                // its messages are ignored
                this.ignoreMessageFilterMessages = true;
                // Until the queued call runs, PreFilterMessage returns false at once for this
                // manager.
                DropDownManager.BeginInvokeHelperForm.BeginInvoke( new MethodInvoker(this.RemoveMessageFilterHelper) );
            }
        }

        internal void RemoveMessageFilterHelper()
        {
            // Does nothing if the filter is already removed.
            if (true == this.messageFilterActive)
            {
                try
                {
                    SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    permission.Assert();

                    Utilities.RemoveMessageFilter(this);
                    this.messageFilterActive = false;
                    this.ignoreMessageFilterMessages = false;
                    CodeAccessPermission.RevertAssert();
                }
                catch
                {
                }
            }
        }



		#endregion RemoveMessageFilter

        #region HideDropDown

        private void HideDropDown()
        {
            if (null == this.form)
                this.dropdownControl.Hide();
            else
                this.form.Hide();
        }

        #endregion HideDropDown

        #region UnHideDropDown

        private void UnHideDropDown()
        {
            if (null == this.form)
                this.dropdownControl.Show();
            else
            {
				try
				{
					SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					permission.Assert();

                    bool topMost = (this.form != null) && DropDownManager.IsTopMost( this.form.Owner );
					ShowNoActivate(this.form, this.droprect.Location, topMost);
				}
				catch( System.Exception )
				{
					// The earlier state is saved so an outer suspension is not ended here. Showing
					// the form may activate it, and the suspension keeps that from closing the
					// drop down.
					bool ignoreSuspendState = DropDownManager.suspendCloseOnDeactivate;
					
					if ( !ignoreSuspendState )
						DropDownManager.SuspendCloseOnDeactivate();

					this.form.Show();

					if ( !ignoreSuspendState )
						DropDownManager.ResumeCloseOnDeactivate();
				}
            }
        }

        #endregion Hide


        #region FindContainer
        private Control FindContainer(Control control)
        {
           // Without a form, the top-most ancestor is used. A control with no parent gives null.
           Control form = control.FindForm();
           if (null != form)
              return form;

           for (Control c = control; c.Parent != null; c = c.Parent)
           {
              if ( null == c.Parent.Parent )
                 return c.Parent;
           }
           return null;
        }
        #endregion FindContainer


		static internal bool IsTopMost( Form form )
		{
			if ( null == form )
				return false;

			// if the parent is an mdi child, check it's parent's setting
			if ( form.IsMdiChild )
			{
				// An MDI child counts as topmost when its MDI parent is topmost.
				Form parentMdi = form.MdiParent;
				if ( null != parentMdi && form != parentMdi && IsTopMost(parentMdi) )
					return true;
			}

			if ( form.IsHandleCreated )
			{ 
				try
				{
					SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					permission.Assert();

					// The window's extended style shows its actual topmost state. form.TopMost
					// below is the fallback when the native call is not permitted.
					return IsTopMostApi(form.Handle);
				}
				catch( SecurityException )
				{
					// ignore it - if the call fails, we can still use our form.TopMost so give it
					// a chance
				}
			}
			// but if that doesn't check, or the api security fails, also return
			// whether or not it is topMost as well
			return form.TopMost;
		}

		static private bool IsTopMostApi( IntPtr hwnd )
		{
			int windowLong = NativeWindowMethods.GetWindowLong( hwnd, GWL_EXSTYLE );
			return 0 != (windowLong & WS_EX_TOPMOST);
		}

		#region IMessageFilter

		// IMessageFilter implementation
		bool IMessageFilter.PreFilterMessage(ref Message msg)
		{
            // A dialog shown from the drop down (a ColorDialog, say) runs its own loop on Windows,
            // which these messages do not pass; off Windows they come here, and must not close it.
            if (this.ignoreMessageFilterMessages || DropDownManager.suspendCloseOnDeactivate)
                return false;

            // A drop down with no form is never closed by this filter.
            if (null == this.form)
                return false;

            switch (msg.Msg)
            {
                // Any application or MDI activation closes the drop down, and the message still
                // passes on.
                case WM_ACTIVATEAPP:
                case WM_MDIACTIVATE:
                    DropDownManager.CloseDropDown(this.owner);
                    return false;
            }

            // The drop down only closes automatically when a user clicks outside of it if requested.
            if (false == DropDownManager.autoCloseUp)
                return false;

            // if the drop down control has been disposed, there is nothing to do
            if (this.dropdownControl.IsDisposed)
                return false;

            // The drop down control itself was clicked so ignore
            if (msg.HWnd == this.dropdownControl.Handle)
                return false;

            // If an edit control is present in the owner, then clicking in it shouldn't close the drop window.
            if (null != this.editControl)
            {
                if (msg.HWnd == this.editControl.Handle)
                    return false;
            }

            // A child of the drop down control was clicked so there is no need to go any further because we won't
            // want to close, so get the hell out.
            if (false == this.dropdownControl.IsDisposed && DropDownManager.IsChildControl(this.dropdownControl, msg.HWnd))
                return false;

            bool autoCloseUp = false;
            bool eatMessage = false;

			switch ( msg.Msg )
			{
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:
				{
					// If the mouse message happened in the drop down exclusion area, take no action, since
					// clicking there doesn't signal the close up state
					if (this.ignoreClicksInExclusionArea && this.exclusionArea.Contains(Control.MousePosition))
						return false;
					if (null != this.form && msg.HWnd == this.form.Handle)
						return false;

					try
					{
						SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						permission.Assert();

                        IntPtr hwndChild = msg.HWnd;
                        IntPtr hwnd = msg.HWnd;
                        // Walks up through GWL_HWNDPARENT, which gives the parent of a child
                        // window and the owner of a top-level one. hwndChild ends as the last
                        // window before the chain runs out.
                        while (IntPtr.Zero != hwnd)
						{
                            // If the click was in the drop down form or one of its children,
                            // we don't want to close.
                            if ( this.dropdownControl.Handle == hwnd || (null != this.form && this.form.Handle == hwnd) || DropDownManager.IsChildControl( this.dropdownControl, hwnd))
                                return false;
                            hwndChild = hwnd;
                            hwnd = new IntPtr(NativeWindowMethods.GetWindowLong(hwnd, GWL_HWNDPARENT));
						}
                        hwnd = hwndChild;
                        // The windows owned from there are checked too, so a click in a popup
                        // owned by the drop down form does not close it.
                        while (IntPtr.Zero != hwnd)
                        {
                            if (this.dropdownControl.Handle == hwnd || (null != this.form && this.form.Handle == hwnd) || DropDownManager.IsChildControl(this.dropdownControl, hwnd))
								return false;
							hwnd = NativeWindowMethods.GetWindowApi( hwnd, GW_OWNER );
                        }

						// Handle the child drop down case where the child drop down is a
						// combo box list.
						//
						if ( hwndChild == msg.HWnd )
						{
							System.Text.StringBuilder sb = new System.Text.StringBuilder(40);
							NativeWindowMethods.GetClassName( msg.HWnd, sb, sb.Capacity );
							string className = sb.ToString( ).Trim( );

							if ( "ComboLBox" == className )
								return false;
						}

				        CodeAccessPermission.RevertAssert();

					}
					catch( SecurityException ) 
					{
					}
               
					// Only client-area clicks may be eaten. Non-client clicks close the drop down
					// but still reach their window.
					autoCloseUp = true;
					eatMessage = this.eatMouseMessageOnAutoCloseup;
					break;
				}
				case WM_NCLBUTTONDOWN:
				case WM_NCRBUTTONDOWN:
				case WM_NCMBUTTONDOWN:
				{
					autoCloseUp = true;
					break;
				}
				case WM_SYSCOMMAND:
				{
					// Minimizing the owner form or one of its parent forms closes the drop down.
					//
					if ( SC_MINIMIZE == (int)msg.WParam )
					{
						Form parent = this.ownerform as Form != null ? (Form)this.ownerform : this.ownerform != null ? this.ownerform.FindForm( ) : null;
						Control control = Control.FromHandle( msg.HWnd );
						// Closes up when the window being minimized is the owner form or one of
						// its parent forms.
						while ( null != parent && false == autoCloseUp )
						{
							if ( parent == control )
								autoCloseUp = true;

							parent = parent.ParentForm;
						}
					}
					break;
				}
			}

            if (autoCloseUp)
            {
				if ( DropDownManager.autoCloseUpSuspended )
				{
					// The click is remembered and passed on, so the control that suspended auto
					// close up still receives it.
					DropDownManager.pendingCloseUpLocation = Control.MousePosition;
					eatMessage = false;
				}
				else
				{
					DropDownManager.CloseDropDown( this.owner );	// close the child and all ancestors that are indirect parents of theirs
					// walk up the list for any non-closed ancestors
                    DropDownManager current = DropDownManager.currentManager;

					// Keeps closing the remaining drop downs until the click lands inside one of
					// them, or in an exclusion area that ignores clicks.
					while (null != current)
					{
						// if the user clicked in another open drop down, then don't continue
						if ( current.GetDropDownRect().Contains( Control.MousePosition ) )
						{
                            current = null;
                            break;
						}
						else if ( current.GetExclusionRect().Contains( Control.MousePosition ) && current.ignoreClicksInExclusionArea )
						{
                            // a click in the prior drop down's exclusion area leaves it open
							current = null;
							break;
						}
						DropDownManager.CloseDropDown(current.owner);
						current = DropDownManager.currentManager;
					}
				}
            }

            // True swallows the message, so no control receives it.
            return eatMessage;
		}

		#endregion IMessageFilter

		#endregion Private Members

		#region Event Arguments

		/// <summary>
		/// Event arguments for the <see cref="DropDownManager.ActivationChanged"/> event
		/// </summary>
		public sealed class ActivationChangedEventArgs : EventArgs
		{
			private int hookCode;
			private ActivationChangeType type;
			private IntPtr hwndActivated;
			private IntPtr hwndDeactivated;

			/// <summary>
			/// ActivationChanged Event Arguments
			/// </summary>
			/// <param name="hookCode"></param>
			/// <param name="type"></param>
			/// <param name="hwndActivated"></param>
			/// <param name="hwndDeactivated"></param>
			public ActivationChangedEventArgs(System.Int32 hookCode, ActivationChangeType type, IntPtr hwndActivated, IntPtr hwndDeactivated)
			{
				this.hookCode = hookCode;
				this.type = type;
				this.hwndActivated = hwndActivated;
				this.hwndDeactivated = hwndDeactivated;
			}

			/// <summary>
			/// The event hook code
			/// </summary>
			public int HookCode
			{
				get{ return this.hookCode; }
			}

			/// <summary>
			/// The activation type that generated this event
			/// </summary>
			public ActivationChangeType Type
			{
				get{ return this.type; }
			}

			/// <summary>
			/// The window activated
			/// </summary>
			public IntPtr HwndActivated
			{
				get{ return this.hwndActivated; }
			}		

			/// <summary>
			/// The window deactivated
			/// </summary>
			public IntPtr HwndDeactivated
			{
				get{ return this.hwndDeactivated; }
			}		
		}
		#endregion //Event Arguments

		#region DropDownForm

		#region DropDownFormBase

		/// <summary>A form used to display a data area.</summary>
		public class DropDownFormBase : Form
		{
			private DropDownManager dropDownManager = null;
			private Form formWithActivation = null;

			/// <summary>
			/// Constructs a form for the specified drop down manager.
			/// </summary>
			/// <param name="dropDownManager">The owning drop down manager.</param>
			public DropDownFormBase(DropDownManager dropDownManager)
			{
				this.dropDownManager = dropDownManager;
			}

			/// <summary>
			/// Releases the resources of the form.
			/// </summary>
			/// <param name="disposing"></param>
			protected override void Dispose(bool disposing)
			{
				// The handlers on the owned form are removed, so they never reach a disposed drop
				// down form.
				this.UnhookFormWithActivation();
				base.Dispose(disposing);
			}

			/// <summary>
			/// Closes the drop down after the form is deactivated.
			/// </summary>
			/// <param name="e"></param>
			protected override void OnDeactivate(System.EventArgs e)
			{
				base.OnDeactivate(e);
				// Topmost forms never close on deactivation. The close is queued, so activation
				// settles before it is checked.
				if (null != this.dropDownManager && false == this.TopMost && false == DropDownManager.AutoCloseUpSuspended && !this.IsDisposed && !this.Disposing && this.IsHandleCreated)
					this.BeginInvoke(new MethodInvoker(this.DelayedCloseOnDeactivate));
			}
        
			#region ProcessDialogKey
			/// <summary>
			/// Looks for dialog keys
			/// </summary>
			/// <param name="keyData"></param>
			/// <returns></returns>
			protected override bool ProcessDialogKey(Keys keyData)
			{
				// Alt + F4 does not close the drop down form
				if ( keyData == (Keys.Alt | Keys.F4) )
				{
					// Returning true marks the key as processed, so Alt+F4 never closes the drop
					// down form.
					return true;
				}

				return base.ProcessDialogKey(keyData);
			}
			#endregion // ProcessDialogKey		

			#region IsFullTrust
			/// <summary>Indicates whether I am running as a full trust component.</summary>
			protected internal virtual bool IsFullTrust
			{ // default returns false;
				get{return false;}
			}
			#endregion IsFullTrust	
			
			#region DelayedCloseOnDeactivate
			private void DelayedCloseOnDeactivate()
			{
				// A null form means the manager has already closed.
				if (null == this.dropDownManager.form)
					return;

				if ( DropDownManager.suspendCloseOnDeactivate )
					return;

				try
				{
					try
					{
						// If the active form is owned by this form, keep the drop down open and
						// watch that form's deactivation instead.
						//
						Form f = Form.ActiveForm;
						while (null != f)
						{
							if (f == this)
							{
								// When the owned form is deactivated in turn, the same check is
								// repeated.
								this.formWithActivation = Form.ActiveForm;
								this.formWithActivation.Deactivate += new EventHandler(this.OnFormWithActivationDeactivate);
								this.formWithActivation.Disposed += new EventHandler(this.OnFormWithActivationDisposed);
								return;
							}
							f = f.Owner;
						}

						if ( Utilities.IsActiveFormRelated( this.dropDownManager.dropdownControl ) )
							return;
					}
					catch
					{

					}
				}
				finally
				{
					Debug.IndentLevel--;
				}
				DropDownManager.CloseDropDown(this.dropDownManager.owner);
			}
			#endregion DelayedCloseOnDeactivate

			#region OnFormWithActivationDeactivate
			private void OnFormWithActivationDeactivate(object sender, System.EventArgs e)
			{
				if (null == this.formWithActivation)
					return;
				this.UnhookFormWithActivation();
            
				// The close waits until the owned form has lost activation and is checked again.
				if ( null != this.dropDownManager && false == this.TopMost )
					this.BeginInvoke(new MethodInvoker(this.DelayedCloseOnDeactivate));
			}
			#endregion OnFormWithActivationDeactivate

			#region OnFormWithActivationDisposed
			private void OnFormWithActivationDisposed(object sender, System.EventArgs e)
			{
				this.UnhookFormWithActivation();
			}
			#endregion OnFormWithActivationDeactivate


			#region UnhookFormWithActivation
			private void UnhookFormWithActivation()
			{
				if (null == this.formWithActivation)
					return;
				this.formWithActivation.Deactivate -= new EventHandler(this.OnFormWithActivationDeactivate);
				this.formWithActivation.Disposed -= new EventHandler(this.OnFormWithActivationDisposed);
				this.formWithActivation = null;
			}
			#endregion UnhookFormWithActivation

		}
		#endregion //DropDownFormBase

		#region DropDownForm
		/// <summary>An internal form implementation that is declared public so it can be used in full-trust environments.</summary>
		public class DropDownForm : DropDownFormBase
		{
			/// <summary>
			/// Constructs a full trust form for the specified drop down manager.
			/// </summary>
			/// <param name="dropDownManager">The owning drop down manager.</param>
			public DropDownForm(DropDownManager dropDownManager): base(dropDownManager)
			{ // just inherit
			}

			/// <summary>Indicates that this form runs as a full trust component.</summary>
			protected internal override bool IsFullTrust
			{
				get{return true;}
			}
		}
		#endregion // DropDownForm

		#endregion DropDownForm

		#region ActivationChangeHookManager
		private class ActivationChangeHookManager
		{
			#region Private Variables

			private NativeWindowMethods.HookProc hookProc;
			private bool  hookfailed = false;
			private IntPtr hookHandle = IntPtr.Zero;

			#endregion //Private Variables

			#region Constructor

			internal ActivationChangeHookManager()
			{
				// The delegate is kept in a field so the garbage collector does not reclaim it
				// while the native hook still calls it.
				this.hookProc = new NativeWindowMethods.HookProc( this.HookProc );
			}
			#endregion //Constructor

			#region SetHook

			internal void SetHook()
			{
				// A failed attempt is never retried, and an existing hook is not set twice.
				if ( this.hookfailed || this.hookHandle != IntPtr.Zero )
					return;

				try
				{
					// set the hook, if it fails to be set, don't try to set it every time
					//
					SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					permission.Assert();


					// A WH_CALLWNDPROC hook with no module and the current thread id sees only the
					// messages sent to this thread's windows.
					this.hookHandle = NativeWindowMethods.SetWindowsHookEx(	WH_CALLWNDPROC,
						this.hookProc,
						0,
						AppDomain.GetCurrentThreadId() );

					CodeAccessPermission.RevertAssert();
				}
				catch
				{
					this.hookfailed = true;
				}
			}
			#endregion //SetHook

			#region ReleaseHook

			internal void ReleaseHook()
			{
				if ( this.hookfailed || this.hookHandle == IntPtr.Zero )
					return;

				try
				{
					// release the hook
					//
					SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					permission.Assert();

					NativeWindowMethods.UnhookWindowsHookEx( this.hookHandle );
					this.hookHandle = IntPtr.Zero;

					CodeAccessPermission.RevertAssert();
				}
				catch 
				{}
			}

			#endregion
	
			#region HookProc
			//
			// window procedure hook for the current thread
			//
			private int HookProc(int ncode, IntPtr wParam, IntPtr lParam)
			{
				NativeWindowMethods.CWPSTRUCT cwp  = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeWindowMethods.CWPSTRUCT));
			
				switch (cwp.message)
				{
					// Check for activation messages first
					case WM_ACTIVATE:
					{
						IntPtr hwndActivated   = IntPtr.Zero;
						IntPtr hwndDeactivated = IntPtr.Zero;
						// The low word of wParam holds the activation state. WA_ACTIVE or
						// WA_CLICKACTIVE means cwp.hwnd is being activated and lParam is the other
						// window; any other state swaps the two.
						int param = cwp.wParam.ToInt32() & 0xFFFF;

						switch (param)
						{
							case WA_ACTIVE:
							case WA_CLICKACTIVE:
							{
								hwndActivated = cwp.hwnd;
								hwndDeactivated = cwp.lParam;
								break;
							}
							default:
							{
								hwndActivated = cwp.lParam;
								hwndDeactivated = cwp.hwnd;
								break;
							}
						}

						DropDownManager.RaiseActivationChangedEvent(new ActivationChangedEventArgs(ncode,
							ActivationChangeType.Activate,
							hwndActivated,
							hwndDeactivated));
						break;
					}
					case WM_ACTIVATEAPP:
					{
						IntPtr hwndActivated = IntPtr.Zero;
						IntPtr hwndDeactivated = IntPtr.Zero;

						// A zero wParam means the application owning cwp.hwnd is losing
						// activation.
						if (cwp.wParam == IntPtr.Zero)
							hwndDeactivated = cwp.hwnd;
						else
							hwndActivated = cwp.hwnd;

						DropDownManager.RaiseActivationChangedEvent(new ActivationChangedEventArgs(ncode,
							ActivationChangeType.ActivateApp,
							hwndActivated,
							hwndDeactivated));
						break;
					}

					case WM_MDIACTIVATE:
					{
						// For WM_MDIACTIVATE, wParam is the child being deactivated and lParam the
						// child being activated.
						IntPtr hwndActivated   = cwp.lParam;
						IntPtr hwndDeactivated = cwp.wParam;

						DropDownManager.RaiseActivationChangedEvent(new ActivationChangedEventArgs(ncode,
							ActivationChangeType.MDIActivate,
							hwndActivated,
							hwndDeactivated));
						break;
					}
				}

				// Pass the hook information to the next hook procedure in current hook chain.
				//
				return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);
			}
			#endregion //HookProc
		}
		#endregion //ActivationChangeHookManager

		#region InvokeHelperForm
		/// <summary>
		/// A private use helper form used to queue method calls via BeginInvoke.
		/// </summary>
		private class InvokeHelperForm : System.Windows.Forms.Form
		{
			internal InvokeHelperForm()
			{
				// The handle is created up front because BeginInvoke needs one, and this form is
				// never shown.
				this.CreateHandle( );
			}
		}
		#endregion //InvokeHelperForm

		#region ActivationChangeType
		/// <summary>
		/// Enumerated list of activation types for the <see cref="DropDownManager.ActivationChanged"/> event.
		/// </summary>
		public enum ActivationChangeType
		{
			/// <summary>
			/// WM_ACTIVATE
			/// </summary>
			Activate		= 0,
			/// <summary>
			/// WM_ACTIVATEAPP
			/// </summary>
			ActivateApp		= 1,
			/// <summary>
			/// WM_MDIACTIVATE
			/// </summary>
			MDIActivate		= 2,
		};
		#endregion //ActivationChangeType

		/// <summary>
		/// Delegate for the <see cref="DropDownManager.ActivationChanged"/> event.
		/// </summary>
		public delegate void ActivationChangedEventHandler(object sender, ActivationChangedEventArgs e);
	}
	#endregion //DropDownManager
}
