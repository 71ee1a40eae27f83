using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win
{
    /// <summary>
    /// Manage the caret on behalf of the current control.
    /// </summary>
    /// <remarks>
    /// <para>The treeview control has multiple contexts that need a caret.
    /// <list type="table">
    /// <listheader>
    /// <term>Name</term>
    /// <description>Description</description>
    /// </listheader>
    /// <item>
    /// <term>When in edit mode</term>
    /// <description>
    /// The editor will supply the caret information. The CaretRect can be specified by the Editor with hooks in it's draw code to
    /// call back to the treeview.
    /// </description>
    /// </item>
    /// <item>
    /// <term>1.5 Style how</term>
    /// <description>
    ///  The treeview will support 1.5 style where the treenodes with focus will fly thru with the caret.
    /// </description>
    /// </item>
    /// </list>
    /// </para>
    /// <para>Besides there being multiple contenxts, there is also the requirement to hide the caret when the treeview or
    /// editor lose focus. This will also be handled here.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "caret")] //Spelling is Correct
    internal class CaretManager : Infragistics.Shared.DisposableObject
    {
        #region Member Vars

        // is the caret created? This is used to provide an additiona level of security
		// because the crete and destroy methods can throw.
        private bool isCaretCreated = false;

        // this is the position that the caret should be at, but may not since
        // the current control may have lost or gained capture depending on events in the operating system
        private Rectangle caretPos = InvalidRect;

        // whether the caret should be visible
        private bool showCursor = false;

		// Keep track of the last control that activated the caret.
        private Control control = null;

        /// <summary>
        /// Sentinel position that no real caret rectangle will equal. Its zero size makes
        /// CreateCaret return before asking the system for a caret, so no caret appears until a
        /// real rectangle is set.
        /// </summary>
        private static readonly Rectangle InvalidRect = new Rectangle(int.MaxValue, int.MaxValue, 0,0);
        #endregion //Member Vars

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CaretManager"/> class.
        /// </summary>
        internal CaretManager()
        {
        }

        #endregion // Constructor/Destructor

        #region Properties

            #region CaretRect

		/// <summary>
		/// THe CaretRect defines the size of the caret for the next time the control gains focus.
		/// </summary>
        internal Rectangle CaretRect
        {
            get
            { return this.caretPos; }
            set
            {
				// With no control the value is dropped, not stored, so the getter keeps returning
				// the previous position.
				if (this.control == null)
					return; // nothing to do...

                // CreateCaret stores the rectangle even when the control has no handle or focus,
                // so it is applied once the control gets focus.
                this.CreateCaret( value );
            }
        }
            #endregion // CaretRect

            #region CurrentControl

        /// <summary>
        /// Returns the <see cref="Control"/> whose focus is controlling the current state of the caret.
        /// </summary>
        internal Control CurrentControl
        {
            get{ return this.control; }
        }

            #endregion // Control

        #endregion

        #region Methods

            #region Activate
        /// <summary>
        /// Activates the caret for the sepcifed control.
        /// </summary>
        /// <remarks>
        /// <para>This will allow the caret to flyto whereever the caretPos is when the <paramref name="control"/> gains focus.</para>
        /// </remarks>
        /// <param name="control"></param>
        internal void Activate( Control control )
        {
            this.VerifyNotDisposed();

            // first deactivate the current control
            this.Deactivate();

            // now activate a new control
            this.HookControl( control );

            // pretend we're re-setting it.
            CreateCaret( this.caretPos );
        }
            #endregion // Activate
		
            #region Deactivate
        /// <summary>
        /// Turns off the caret so it doesn't appear on the Control that was passed into <see cref="Activate"/>.
        /// </summary>
        internal void Deactivate()
        {
			// Unhook first so no focus or handle event can recreate the caret while it is being
			// torn down. UnhookControl leaves the control field set, which DestroyCaret still
			// needs for the handle.
			this.UnhookControl();

			this.DestroyCaret();

			// Reset after destroying so the next Activate starts from the zero-size sentinel and
			// shows nothing until CaretRect is assigned.
			this.caretPos = InvalidRect;
        }

            #endregion // Deactivate
		
        #endregion // Methods

        #region Overrides

            #region OnDispose
        /// <summary>
        /// Releases any resources in use by this instance.
        /// </summary>
        protected override void OnDispose()
        {
            // Deactivating unhooks the control's events, so the control stops calling into this
            // instance once it is disposed.
            this.Deactivate();
        }
            #endregion // OnDispose

        #endregion // Overrides

        #region IBehaviors

		#region ShowCursor

        /// <summary>
        /// Hides or shows the blinking cursor. If false, will not show the caret for embeddable editors.
        /// </summary>
        /// <remarks>
        /// <para>There is no user API to blink the caret. The behavior of the caret blinking is determined solely by the gui. Set this to false to always hide it.</para>
        /// </remarks>
        /// <returns> A Boolean value. If true, caret will be visible, if false, caret will never be visible.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "caret")] //Spelling is Correct
        internal bool ShowCursor
        {
            get
            { return this.showCursor; }
            set
            {
                // An unchanged value returns early, avoiding a needless destroy and recreate of
                // the caret.
                if ( this.showCursor == value )
                    return;

                this.showCursor = value;

                if ( this.isCaretCreated )
                {
                    // Destroying clears isCaretCreated, so the next CreateCaret cannot take its
                    // same-rectangle early return. It then recreates the caret with the new
                    // visibility.
                    this.DestroyCaret();
                    this.CreateCaret( this.caretPos );
                }
            }
        }        
		#endregion // ShowCursor

        #endregion // IBehaviors

        #region Implementation

            #region CreateCaret
        /// <summary>
        /// Creates the caret for the specified control. If there is an existing control, then it will be DestroyCaret-ed first.
        /// </summary>
        /// <param name="rect"></param>
        [SuppressMessage("Microsoft.Security", "CA2102:CatchNonClsCompliantExceptionsInGeneralHandlers")]
        private void CreateCaret( Rectangle rect )
        {
            if ( this.control == null )
                return;// nothing to do...

            // Already created at this exact rectangle, so there is nothing to apply.
            if ( this.isCaretCreated && rect == this.caretPos )
                return; // nothing to do since it already is created.

            // A caret's size is fixed when it is created. A size change needs a destroy and
            // create, while a pure move only needs SetCaretPos. For example, (10,5,1,16) to
            // (30,5,1,16) only moves, but (30,5,2,16) recreates.
            Rectangle oldValue = this.caretPos;

            // save this off prior to calling functions that may throw.
            // This will allow this function to be re-entered properly -- behaves like a flip-flop.
            this.caretPos = rect;

            // the caret is only shown while the control has a handle and the focus
            if ( !this.control.IsHandleCreated || !this.control.Focused )
                return;

			// Only SecurityException is swallowed. Any other exception propagates, but the finally
			// block still runs.
			try
			{
                SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                // The assert ends the code access security stack walk here, so callers further up
                // do not need unmanaged code permission for the caret calls.
                permission.Assert();

                if ( oldValue.Size != rect.Size || !this.isCaretCreated )
                {
                    if ( this.isCaretCreated )
                        this.DestroyCaret();

                    // A zero or negative size creates no caret. Returning here still runs the
                    // finally block, which sets isCaretCreated.
                    if ( rect.Width <= 0 || rect.Height <= 0 )
                        return;

                    NativeWindowMethods.CreateCaretApi( this.control.Handle, rect.Width, rect.Height );

                    // When ShowCursor is false the caret is created but kept hidden. It only
                    // becomes visible after the ShowCursor setter recreates it.
                    if ( !this.ShowCursor )
                        NativeWindowMethods.HideCaretApi( this.control.Handle );
                }
                else if ( this.ShowCursor )
                    NativeWindowMethods.HideCaretApi( this.control.Handle );

                NativeWindowMethods.SetCaretPosApi( rect.X, rect.Y );

                if ( this.ShowCursor )
                    NativeWindowMethods.ShowCaretApi( this.control.Handle );
			}
            catch( SecurityException ) 
            { 
            }
            finally
            {
				// The caret is flagged as created here so it always happens, even if the operating system threw an exception.
				this.isCaretCreated = true;
            }
        }
            #endregion // CreateCaret

            #region DestroyCaret
        /// <summary>
        /// Destroys the caret if it exists at all.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2102:CatchNonClsCompliantExceptionsInGeneralHandlers")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DestroyCaret()
        {
            // if we haven't created the caret, there's nothing to do.
            if ( !this.isCaretCreated )
                return;

            // The finally block clears the flag even if a native call throws, so a failed destroy
            // is not retried.
            try
            {
                SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                permission.Assert();

                NativeWindowMethods.HideCaretApi( this.control.Handle );
                NativeWindowMethods.DestroyCaretApi();
			}
            catch( SecurityException ) 
            {
            }
            finally
            {
                this.isCaretCreated = false;
            }
        }
            #endregion // DestroyCaret
		
            #region HookControl

        /// <summary>
        /// Hook all the events necessary to turn off the caret when the control is not focused.
        /// </summary>
        /// <param name="control"></param>
        private void HookControl( Control control )
        {
            // Stored before the checks, so passing null clears the tracked control.
            this.control = control;

			if ( this.control == null )
				return;

			// A disposed control is neither hooked nor kept, so CreateCaret sees no control and
			// does nothing.
			if ( this.control.IsDisposed || this.control.Disposing )
			{
				this.control = null;
				return;
			}

            // UnhookControl removes exactly these five handlers. A delegate made from the same
            // method and target compares equal, so the removal matches.
            control.Disposed += new EventHandler( OnControlDisposed );
            control.GotFocus += new EventHandler( OnControlGotFocus );
            control.LostFocus += new EventHandler( OnControlLostFocus );
            control.HandleCreated += new EventHandler( OnControlHandleCreated );
            control.HandleDestroyed += new EventHandler( OnControlHandleDestroyed );
        }
            #endregion // HookControl

            #region UnhookControl

        /// <summary>
        /// Unhook all the events necessary to turn off the caret when the control is not focused.
        /// </summary>
        private void UnhookControl()
        {
            // The control field is deliberately not cleared here, so CurrentControl still returns
            // the old control after Deactivate.
            if ( this.control == null )
                return;

            this.control.Disposed -= new EventHandler( OnControlDisposed );
            this.control.GotFocus -= new EventHandler( OnControlGotFocus );
            this.control.LostFocus -= new EventHandler( OnControlLostFocus );
            this.control.HandleCreated -= new EventHandler( OnControlHandleCreated );
            this.control.HandleDestroyed -= new EventHandler( OnControlHandleDestroyed );
        }
            #endregion // UnhookControl

        #endregion // Implementation

        #region Event Handlers
        #region OnControlDisposed
        private void OnControlDisposed( object sender, System.EventArgs e )
        {
            this.Deactivate();
        }
		#endregion // OnControlDisposed

		#region OnControlGotFocus
        /// <summary>
        /// The caret is only created while the control has focus, so gaining focus restores it at
        /// the stored position.
        /// </summary>
        private void OnControlGotFocus( object sender, System.EventArgs e )
        {
			this.CreateCaret( this.caretPos );
        }
		#endregion // OnControlGotFocus
		
		#region OnControlLostFocus
        private void OnControlLostFocus( object sender, System.EventArgs e )
        {
			// Only the caret is destroyed, and caretPos is kept, so the caret returns to the same
			// place when focus comes back.
			this.DestroyCaret();
        }
		#endregion // OnControlLostFocus
		
		#region OnControlHandleCreated
        private void OnControlHandleCreated( object sender, System.EventArgs e )
        {
			// A control that is already focused when its handle is created gets its caret here,
			// because CreateCaret skipped it while there was no handle.
			this.CreateCaret( this.caretPos );
        }
		#endregion // OnControlHandleCreated

		#region OnControlHandleDestroyed
        private void OnControlHandleDestroyed( object sender, System.EventArgs e )
        {
			// Only the flag is cleared, so the next CreateCaret builds a new caret for the new
			// handle instead of assuming one exists.
			this.isCaretCreated = false;
        }
		#endregion // OnControlHandleDestroyed
		
	#endregion // Event Handlers

    }

    /// <summary>
    /// A <see cref="CaretManager"/> that activates the caret for the control of the element
    /// being edited while its editor is in edit mode.
    /// </summary>
    internal class EditorCaretManager : CaretManager
    {
        #region Member Vars

        // the editor whose edit mode drives the caret
        private EmbeddableEditorBase editor = null;

        #endregion //Member Vars

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorCaretManager"/> class.
        /// </summary>
        /// <param name="editor">The editor whose edit mode activates and deactivates the caret.</param>
        internal EditorCaretManager( EmbeddableEditorBase editor )
        {
            this.editor = editor;

            // These subscriptions keep this instance referenced from the editor until OnDispose
            // removes them.
            editor.AfterEnterEditMode += new EventHandler( OnAfterEditorEnterEditMode );
            editor.AfterExitEditMode += new EventHandler( OnAfterEditorExitEditMode );
        }

        #endregion // Constructor

        #region OnDispose
        /// <summary>
        /// Releases any resources in use by this instance.
        /// </summary>
        protected override void OnDispose()
        {
            // Unsubscribe before the base deactivates, so edit mode changes no longer re-activate
            // a disposed manager.
            this.editor.AfterEnterEditMode -= new EventHandler( OnAfterEditorEnterEditMode );
            this.editor.AfterExitEditMode -= new EventHandler( OnAfterEditorExitEditMode );

            base.OnDispose();
        }
        #endregion // OnDispose

        #region Event Handlers

        #region OnAfterEditorEnterEditMode
        private void OnAfterEditorEnterEditMode( object sender, System.EventArgs e )
        {
            // Activate deactivates any previous control first, so moving to another element moves
            // the caret. No caret shows until the editor sets CaretRect.
            Control control = this.editor.ElementBeingEdited.Control;

            this.Activate( control );
        }
        #endregion // OnAfterEditorEnterEditMode

        #region OnAfterEditorExitEditMode
        private void OnAfterEditorExitEditMode( object sender, System.EventArgs e )
        {
            this.Deactivate();
        }
        #endregion // OnAfterEditorExitEditMode

        #endregion // Event Handlers
    }
}
