#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion //Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// Provides support for accessibility.
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>AccessibleObjectWrapper</b> class provides accessiblity for an Ultra control or other class
    /// by wrapping an underlying <see cref="AccessibleObject"/>.</p>
    /// </remarks>
    public abstract class AccessibleObjectWrapper
    {
        private System.Windows.Forms.AccessibleObject accessibleObject;
        private Control marshallingControl;

        private string accessibleName;
        private string accessibleValue;

        #region Constructor

        /// <summary>
        /// <see cref="AccessibleObjectWrapper"/> constructor.
        /// </summary>
        protected AccessibleObjectWrapper()
        {
        }

        #endregion //Constructor

        #region GetMarshallingControl

        /// <summary>
        /// Returns the <see cref="Control"/> object capable of synchronizing calls to the underlying
        /// <see cref="System.Windows.Forms.AccessibleObject"/>.
        /// </summary>
        /// <returns>A <see cref="Control"/> or null.</returns>
        /// <remarks>
        /// <p class="body">All calls through the <see cref="AccessibleObjectWrapper"/> or <see cref="UltraAccessibleObject"/>
        /// are synchronized against the <see cref="MarshallingControl"/>, if one is returned by the derived class. This
        /// allows calls to be handled correctly when forms and controls are created in threads other than the calling thread.</p>
        /// </remarks>
        protected abstract Control GetMarshallingControl();

        #endregion //GetMarshallingControl

        #region Public Properties

        /// <summary>
        /// Returns the <see cref="Control"/> responsible for marshalling cross-thread calls to the underlying object.
        /// </summary>
        /// <remarks>
        /// <p class="body">Every call from the underlying <see cref="AccessibleObject"/> is synchronized using the <b>MarshallingControl</b>.
        /// An object can be returned that is capable of synchronizing asynchronous calls, ensuring that all calls coming from Microsoft Active Accessibility
        /// are handled in the context of the thread when the <b>MarshallingControl</b> was created.</p>
        /// </remarks>
        public Control MarshallingControl
        {
            // The control is cached, but it is queried again whenever the cached one is null or
            // disposed. If GetMarshallingControl keeps returning null, it is called on every read.
            get
            {
                // confirm that marshalling control has not been disposed or otherwise become unavailable
                if (this.marshallingControl == null || this.marshallingControl.IsDisposed)
                    this.marshallingControl = this.GetMarshallingControl();

                return this.marshallingControl;
            }
        }

        /// <summary>
        /// Returns the <see cref="AccessibleObject"/> being wrapped.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>AccessibleObject</b> call is marshalled against the <see cref="MarshallingControl"/>.</p>
        /// </remarks>
        public AccessibleObject AccessibleObject 
        {
            get
            {
                // lazy instantiation
                if (this.accessibleObject == null)
                    this.accessibleObject = CreateAccessibilityInstance();

                return this.accessibleObject;
            }
        }
        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Indicates whether the default action can be performed.
        /// </summary>
        /// <returns>True if the default action can be performed indicated by a DefaultAction value.</returns>
        protected virtual bool CanPerformDefaultAction
        {
            get
            {
                // Only the Unavailable bit blocks the default action. With the default State of
                // None this is always true.
                if ((this.State & AccessibleStates.Unavailable) != 0)
                    return false;

                return true;
            }
        }

        #endregion //Protected Methods

        #region Private

        /// <summary>
        /// Children are checked in index order before this object, so the first matching child wins
        /// over this object having the same state. A child matches if it has any bit of the given
        /// state. With the default child count of -1 the loop never runs and only this object is
        /// checked.
        /// </summary>
        private AccessibleObject GetObjectWithState(AccessibleStates state)
        {
            int childCount = this.GetChildCount();

            for (int i=0; i<childCount; i++)
            {
                AccessibleObject val = this.GetChild(i);

                if (val != null && (val.State & state) != 0)
                    return val;
            }

            // check self
            if ((this.State & state) != 0)
                return this.AccessibleObject;

            return null;
        }
        #endregion //Private

        #region Base Overrides
        #region Public Methods

        /// <summary>
        /// Creates a <see cref="System.Windows.Forms.AccessibleObject"/> instance to be used by this object.
        /// </summary>
        /// <returns>A <see cref="System.Windows.Forms.AccessibleObject"/> instance.</returns>
        protected virtual AccessibleObject CreateAccessibilityInstance()
        {
            // The default instance points back to this wrapper, which lets FromAccessibleObject
            // recover the wrapper from it.
            return new UltraAccessibleObject(this);
        }


        /// <summary>
        /// Performs the default action associated with an object just like the <see cref="UltraAccessibleObject.DoDefaultAction"/>.
        /// </summary>
        public virtual void DoDefaultAction()
        {
            // actual method is empty
        }

        /// <summary>
        /// Retrieves the object the specified index, eg: <b>AccessibleObjectWrapper.GetChild</b>.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>An <see cref="AccessibleObject"/> at the specified index.</returns>
        public virtual AccessibleObject GetChild(int index)
        {
            // By default there are no children, so any index gives null.
            return null;
        }

        /// <summary>
        /// Returns the number of children belonging to the element, eg: <b>AccessibleObjectWrapper.GetChildCount</b>.
        /// </summary>
        /// <returns>An integer containing the number of children belonging to an element.</returns>
        public virtual int GetChildCount()
        {
            // -1 stands for no child information. Every loop over the children in this class
            // treats it as zero children, and Navigate treats it like an empty list.
            return -1;
        }

        /// <summary>
        /// Gets an object that represents the child object with the keyboard focus.
        /// </summary>
        /// <returns>An <see cref="AccessibleObject"/> that represents the child object with the keyboard focus, this object if 
        /// this object itself has the focus, or a null reference if neither this object or a child object has the keyboard focus.</returns>
        public virtual AccessibleObject GetFocused()
        {
            // Children are checked before this object, so a focused child is returned ahead of a
            // focused parent.
            return this.GetObjectWithState(AccessibleStates.Focused);
        }

        /// <summary>
        /// Gets the Help file location along with information indicating where in the Help file information 
        /// about this object can be found, eg: <b>AccessibleObjectWrapper.GetHelpTopic</b>.
        /// </summary>
        /// <param name="fileName">The full path of the Help file associated with this element, or a null reference if the 
        /// Help file name is unknown.</param>
        /// <returns>An identifier of the topic in the Help file, or -1.</returns>
        public virtual int GetHelpTopic(out string fileName)
        {
            // set the filename to null and return
            fileName = null;
            return -1;
        }

        /// <summary>
        /// Gets the currently selected child, eg: <b>AccessibleObjectWrapper.GetSelected</b>.
        /// </summary>
        /// <returns>An <see cref="AccessibleObject"/> that represents the currently selected child or object, or a null reference if nothing is selected.</returns>
        public virtual AccessibleObject GetSelected()
        {
            // Uses the same order as GetFocused: the first selected child in index order, then
            // this object.
            return this.GetObjectWithState(AccessibleStates.Selected);
        }

        /// <summary>
        /// Returns the <see cref="AccessibleObject"/> at the screen location, eg: <b>AccessibleObjectWrapper.HitTest</b>.
        /// </summary>
        /// <param name="x">The horizontal screen coordinate.</param>
        /// <param name="y">The vertical screen coordinate.</param>
        /// <returns>An <see cref="AccessibleObject"/> at the specified location, or null if the location is not 
        /// contained within the accessible element.</returns>
        public virtual AccessibleObject HitTest(int x, int y)
        {
            // Generic implementation checks on the child objects, and then on this
            // object and returns the first AccessibleObject returned. If we need
            // something custom, we'd implement it in the object itself
            //
            int childCount = this.GetChildCount();

            // Returns the first child in index order whose bounds contain the point. Overlapping
            // children later in the list are never reached, and null children are skipped.
            for (int i = 0; i < childCount; i++)
            {
                AccessibleObject val = this.GetChild(i);

                if (val == null)
                    continue;

                if (val.Bounds.Contains(x, y))
                    return val;
            }

            // The default Bounds is Rectangle.Empty, which contains no point, because Contains(x,
            // y) needs 0 <= x < 0. So a wrapper without overridden Bounds never hits itself.
            if (this.Bounds.Contains(x, y))
                return this.AccessibleObject;

            return null;
        }

        /// <summary>
        /// <see cref="System.Windows.Forms.AccessibleObject.Navigate"/>.
        /// </summary>
        /// <param name="navdir">One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.</param>
        /// <returns>A <see cref="AccessibleObject"/> at the specified navigation direction, or null if there is no object in that direction.</returns>
        public virtual AccessibleObject Navigate(AccessibleNavigation navdir)
        {       
            // The spatial and sibling directions always return null here. Only FirstChild and
            // LastChild use the children.
            switch (navdir)
            {
                // return null for anything not handled by ultra
                case AccessibleNavigation.Down:
                case AccessibleNavigation.Up:
                case AccessibleNavigation.Left:
                case AccessibleNavigation.Right:
                case AccessibleNavigation.Next:
                case AccessibleNavigation.Previous:
                    return null;

                case AccessibleNavigation.FirstChild:
                    // A count of 0 or -1 gives null without calling GetChild.
                    if (this.GetChildCount() > 0)
                    {
                        return this.GetChild(0);
                    }
                    else
                    {
                        return null;
                    }

                case AccessibleNavigation.LastChild:
                    int count = this.GetChildCount();
                    if (count > 0)
                    {
                        // The last child is at count - 1; with three children this asks for
                        // GetChild(2).
                        return this.GetChild(count - 1);
                    }
                    else
                    {
                        return null;
                    }
            }

            // Values not listed in the switch also end here with null.
            return null;
        }

        /// <summary>
        /// <see cref="System.Windows.Forms.AccessibleObject.Select"/>.
        /// </summary>
        /// <param name="flags">One of the <see cref="System.Windows.Forms.AccessibleSelection"/> values.</param>
        public virtual void Select(AccessibleSelection flags)
        {
            // actual method is empty - no default behavior
        }
        #endregion Public Methods
        #region Public Properties

        /// <summary>
        /// Gets the location of the accessible object in the screen, eg: <b>AccessibleObjectWrapper.Bounds</b>.
        /// </summary>
        public virtual Rectangle Bounds
        {
            // An empty rectangle means HitTest never matches this object unless a derived class
            // overrides this.
            get
            {
                // return empty rectangle
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// The default action <see cref="string"/>, or null to inherit base object's behavior.
        /// </summary>
        public virtual string DefaultAction
        {
            // Null here, or a false CanPerformDefaultAction, makes
            // UltraAccessibleObject.DefaultAction return null.
            get
            {
                // return null to inherit base behavior
                return null;
            }
        }

        /// <summary>
        /// Gets an <see cref="string"/> that describes the visual appearance of the specified object. Not all
        /// objects have a description. eg: <b>AccessibleObjectWrapper.Description</b>.
        /// </summary>
        public virtual string Description
        {
            get
            {
                // return null to use base behavior
                return null;
            }
        }

        /// <summary>
        /// Gets a description of what the object does or how the object is used, eg: <b>AccessibleObjectWrapper.Help</b>.
        /// </summary>
        /// <returns>A <see cref="string"/> that describes what the object does.</returns>
        public virtual string Help
        {
            get
            {
                // return null to use base behavior
                return null;
            }
        }

        /// <summary>
        /// Gets the object shortcut key or access key for an accessible object, eg: 
        /// <b>AccessibleObjectWrapper.KeyboardShortcut</b>.
        /// </summary>
        public virtual string KeyboardShortcut
        {
            get
            {
                // return null to use base behavior
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the <b>AccessibleObjectWrapper</b> name, eg: <b>AccessibleObjectWrapper.Name</b>.
        /// </summary>
        public virtual string Name
        {
            set
            {
                // The name is kept in this wrapper and returned as set; null stays null.
                accessibleName = value;
            }
            get
            {
                return accessibleName;
            }
        }

        /// <summary>
        /// Gets the parent <see cref="AccessibleObject"/>, eg: <b>AccessibleObjectWrapper.Parent</b>.
        /// </summary>
        public virtual AccessibleObject Parent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the role of the <b>AccessibleObjectWrapper</b>, eg: <b>AccessibleObjectWrapper.Role</b>.
        /// </summary>
        public virtual AccessibleRole Role
        {
            get
            {
                // None is returned unless a derived class overrides this; it is marshalled as an
                // int.
                return AccessibleRole.None;
            }
        }

        /// <summary>
        /// Gets the state of the <b>AccessibleObjectWrapper</b>, eg: <b>AccessibleObjectWrapper.State</b>.
        /// </summary>
        public virtual AccessibleStates State
        {
            get
            {
                // None has no Unavailable bit, so CanPerformDefaultAction stays true by default.
                return AccessibleStates.None;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="string"/> that represents the value of an object, eg: 
        /// <b>AccessibleObjectWrapper.Value</b>
        /// </summary>
        public virtual string Value
        {
            get
            {
                return accessibleValue;
            }
            set
            {
                // The value is kept in this wrapper and returned as set; null stays null.
                accessibleValue = value;
            }
        }
        #endregion Public Properties
        #endregion // Base Overrides

        #region Static Methods

        /// <summary>
        /// Returns the <see cref="AccessibleObjectWrapper"/> for the specified <see cref="System.Windows.Forms.AccessibleObject"/>.
        /// </summary>
        /// <param name="accessibleObject">An <see cref="System.Windows.Forms.AccessibleObject"/> instance.</param>
        /// <returns>An <see cref="AccessibleObjectWrapper"/> containing the specified accessible object.</returns>
        public static AccessibleObjectWrapper FromAccessibleObject(System.Windows.Forms.AccessibleObject accessibleObject)
        {
            // ultra accessible object has reference to wrapper
            if (accessibleObject is UltraAccessibleObject)
                return ((UltraAccessibleObject)accessibleObject).Wrapper;

            return null;
        }
        #endregion // Static Methods

        #region UltraAccessibleObject

        /// <summary>
        /// The wrapped <see cref="AccessibleObject"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>UltraAccessibleObject</b> class wraps an <see cref="AccessibleObject"/> instance and
        /// forwards each call to its <see cref="AccessibleObjectWrapper"/>. If the MarshallingControl is not null and
        /// an invoke is required, then the call will be handled in the context of the MarshallingControl's windows thread.
        /// This elimates any problems with cross thread activity.</p>
        /// </remarks>
        public class UltraAccessibleObject : System.Windows.Forms.AccessibleObject
        {
            /// <summary>
            /// Every override below forwards to this wrapper, either directly or through
            /// MarshallingControl.Invoke.
            /// </summary>
            private AccessibleObjectWrapper wrapper;

            /// <summary>
            /// Initializes a new <see cref="UltraAccessibleObject"/>.
            /// </summary>
            /// <param name="wrapper">Parent object.</param>
            public UltraAccessibleObject(AccessibleObjectWrapper wrapper)
            {
                this.wrapper = wrapper;
            }

            /// <summary>
            /// Reads MarshallingControl, which may ask the derived class for a new control. A null
            /// control means no marshalling, so every call then runs on the caller's thread.
            /// </summary>
            private bool InvokeRequired
            {
                get
                {
                    // The property is read here and again at each Invoke call. A disposed control
                    // may be replaced by the derived class between the two reads.
                    Control c = this.wrapper.MarshallingControl;
                    return c != null && c.InvokeRequired;
                }
            }

            /// <summary>
            /// Returns the <see cref="AccessibleObjectWrapper"/>.
            /// </summary>
            public AccessibleObjectWrapper Wrapper
            {
                get { return this.wrapper; }
            }

            #region Base Overrides
            #region Public Methods

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.DoDefaultAction"/>.
            /// </summary>
            public override void DoDefaultAction()
            {
                // Control.Invoke is synchronous. The calling thread waits until the wrapper method
                // has run on the control's thread, and exceptions thrown there come back to this
                // caller.
                if (InvokeRequired)
                    wrapper.MarshallingControl.Invoke(new MethodInvoker(wrapper.DoDefaultAction));
                else
                    wrapper.DoDefaultAction();
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.GetChild"/>.
            /// </summary>
            /// <param name="index">Zero-based index of the child AccessibleObject to retrieve. </param>
            /// <returns>The child <see cref="System.Windows.Forms.AccessibleObject"/> at the specified <paramref name="index"/> or null.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // If Invoke returns null or something that isn't an AccessibleObject, "as" yields
                // null rather than throwing.
                if (InvokeRequired)
                    return this.wrapper.MarshallingControl.Invoke(new AccessibleObjectIntDelegate(wrapper.GetChild),
                        new object[] { index }) as AccessibleObject;

                return this.wrapper.GetChild(index);
            }

            /// <summary>
            /// Gets the count of child objects of the <see cref="AccessibleObjectWrapper"/> supporting accessibility.
            /// </summary>
            /// <returns>The count of child objects of the <see cref="AccessibleObjectWrapper"/> supporting 
            /// accessibility or -1.</returns>
            public override int GetChildCount()
            {
                if (InvokeRequired)
                    return ((int)this.wrapper.MarshallingControl.Invoke(new IntDelegate(wrapper.GetChildCount), new object[] { }));

                return this.wrapper.GetChildCount();
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.GetFocused"/>.
            /// </summary>
            /// <returns>A <see cref="System.Windows.Forms.AccessibleObject"/> indicating the child object receiving focus, this 
            /// <see cref="System.Windows.Forms.AccessibleObject"/> if this object is receiving focus, or a null reference (<b>null</b> in C#) if no
            /// child or parent of the <see cref="System.Windows.Forms.AccessibleObject"/> has the focus.</returns>
            public override AccessibleObject GetFocused()
            {
                if (InvokeRequired)
                    return this.wrapper.MarshallingControl.Invoke(new AccessibleObjectDelegate(wrapper.GetFocused), new object[]{}) as AccessibleObject;

                return this.wrapper.GetFocused();
            }

            /// <summary>
            /// Runs on the marshalling control's thread. The help topic comes from
            /// base.GetHelpTopic, and the file name goes into the first slot of the caller's
            /// one-element array, because the delegate can only hand back the topic number.
            /// </summary>
            private int GetHelpTopicSynchronized(string[] arr)
            {
                string str;

                int result = base.GetHelpTopic(out str);
                arr[0] = str;

                return result;
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.GetHelpTopic"/>.
            /// </summary>
            /// <param name="fileName">Full path of the help file, or a null reference (<b>null</b> in C#)
            /// if the object does not exist.</param>
            /// <returns>Identifier of the help file topic.</returns>
            public override int GetHelpTopic(out string fileName)
            {
                if (InvokeRequired)
                {
                    // The one-element array carries the file name back across Invoke. Its first
                    // slot is read only after Invoke returns, and Invoke blocks until the call has
                    // run on the control's thread.
                    string[] helpTopicArray = new string[1];
                    
                    // The result is unboxed to int; GetHelpTopicDelegate always returns an int.
                    int result = (int)this.wrapper.MarshallingControl.Invoke(new GetHelpTopicDelegate(this.GetHelpTopicSynchronized), new object[] { helpTopicArray });
                    fileName = helpTopicArray[0];

                    return result;
                }

                // The direct path asks the wrapper itself, whose default sets the file name to
                // null and returns -1.
                return this.wrapper.GetHelpTopic(out fileName);
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.GetSelected"/>.
            /// </summary>
            /// <returns><see cref="System.Windows.Forms.AccessibleObject"/> that represents the child or child control that is 
            /// currently selected, this <see cref="System.Windows.Forms.AccessibleObject"/> if this object itself is selected, 
            /// or a null reference (<b>null</b> in C#) if nothing is selected.</returns>
            public override AccessibleObject GetSelected()
            {
                if (InvokeRequired)
                    return this.wrapper.MarshallingControl.Invoke(new AccessibleObjectDelegate(wrapper.GetSelected), new object[] { }) as AccessibleObject;

                return this.wrapper.GetSelected();
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.HitTest(int, int)"/>
            /// </summary>
            /// <param name="x">Horizontal screen coordinate.</param>
            /// <param name="y">Vertical screen coordinate.</param>
            /// <returns><see cref="System.Windows.Forms.AccessibleObject"/> containing the AccessibleChild object used for testing coordinates.</returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                if (InvokeRequired)
                    return this.wrapper.MarshallingControl.Invoke(new HitTestDelegate(wrapper.HitTest),
                        new object[] { x, y }) as AccessibleObject;

                return this.wrapper.HitTest(x, y);
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Navigate"/>.
            /// </summary>
            /// <param name="navdir">One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.</param>
            /// <returns>A <see cref="System.Windows.Forms.AccessibleObject"/> at the specified navigation direction, or null
            /// if there is no object in that direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                if (InvokeRequired)
                    return this.wrapper.MarshallingControl.Invoke(new NavigationDelegate(wrapper.Navigate),
                        new object[] { navdir }) as AccessibleObject;

                return this.wrapper.Navigate(navdir);
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Select"/>.
            /// </summary>
            /// <param name="flags">One of the <see cref="System.Windows.Forms.AccessibleSelection"/> values.</param>
            public override void Select(AccessibleSelection flags)
            {
                // Select returns nothing, so the result of the marshalled Invoke is ignored.
                if (InvokeRequired)
                    this.wrapper.MarshallingControl.Invoke(new SelectDelegate(wrapper.Select),
                        new object[] { flags });
                
                else
                    wrapper.Select(flags);
            }

            #endregion //Public Methods
            #region Public Properties

            #region Simple

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Bounds"/>.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // Bounds is a struct, so the marshalled result is unboxed. GetBounds exists
                    // only so that the getter can be passed as a delegate.
                    if (InvokeRequired)
                        return (Rectangle)this.wrapper.MarshallingControl.Invoke(
                            new RectangleDelegate(GetBounds), new object[] { });

                    return this.wrapper.Bounds;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.DefaultAction"/>.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    // Both paths filter through GetDefaultAction, so a disabled object reports no
                    // action either way.
                    if (InvokeRequired)
                        return (string)this.wrapper.MarshallingControl.Invoke(new StringGetDelegate(GetDefaultAction),
                            new object[] { });

                    return this.GetDefaultAction();
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Description"/>.
            /// </summary>
            public override string Description
            {
                get
                {
                    // Invoke without an argument array suits a delegate that takes no parameters.
                    if (InvokeRequired)
                        return ((string)this.wrapper.MarshallingControl.Invoke(new StringGetDelegate(GetDescription)));

                    return this.wrapper.Description;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Help"/>.
            /// </summary>
            public override string Help
            {
                get
                {
                    if (InvokeRequired)
                        return ((string)this.wrapper.MarshallingControl.Invoke(new StringGetDelegate(GetHelp)));

                    return this.wrapper.Help;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.KeyboardShortcut"/>.
            /// </summary>
            public override string KeyboardShortcut
            {
                get
                {
                    if (InvokeRequired)
                        return ((string)this.wrapper.MarshallingControl.Invoke(new StringGetDelegate(GetKeyboardShortcut)));

                    return this.wrapper.KeyboardShortcut;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Name"/>.
            /// </summary>
            public override string Name
            {
                get
                {
                    if (InvokeRequired)
                        return ((string)this.wrapper.MarshallingControl.Invoke(new StringGetDelegate(GetName)));

                    return this.wrapper.Name;
                }
                set
                {
                    // The setter also runs on the control's thread when needed, so the wrapper's
                    // stored name is only written there in that case.
                    if (InvokeRequired)
                        this.wrapper.MarshallingControl.Invoke(new StringSetDelegate(SetName), new object[] { value });
                    else
                        this.wrapper.Name = value;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Parent"/>.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    if (InvokeRequired)
                        return this.wrapper.MarshallingControl.Invoke(
                            new AccessibleObjectDelegate(GetParent), new object[]{}) as AccessibleObject;

                    return this.wrapper.Parent;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Role"/>.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // GetRole and GetState return int so that they fit IntDelegate. Invoke returns
                    // the boxed int, which is unboxed and then cast back to the enum.
                    if (InvokeRequired)
                        return (AccessibleRole)((int)this.wrapper.MarshallingControl.Invoke(new IntDelegate(GetRole)));

                    return this.wrapper.Role;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.State"/>.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    if (InvokeRequired)
                        return (AccessibleStates)((int)this.wrapper.MarshallingControl.Invoke(new IntDelegate(GetState)));

                    return this.wrapper.State;
                }
            }

            /// <summary>
            /// <see cref="System.Windows.Forms.AccessibleObject.Value"/>.
            /// </summary>
            public override string Value
            {
                get
                {
                    if (InvokeRequired)
                        return (string)this.wrapper.MarshallingControl.Invoke(new StringGetDelegate(GetValue));

                    return this.wrapper.Value;
                }
                set
                {
                    // Like Name, the value is written to the wrapper on the control's thread when
                    // an invoke is required.
                    if (InvokeRequired)
                        this.wrapper.MarshallingControl.Invoke(new StringSetDelegate(SetValue), new object[] { value });
                    else
                        this.wrapper.Value = value;
                }
            }

            #endregion Simple

            #endregion Public Properties
            #endregion //Base Overrides

            #region Synchronized Delegates

            private delegate AccessibleObject AccessibleObjectDelegate();

            private delegate AccessibleObject AccessibleObjectIntDelegate(int index);

            /// <summary>
            /// Takes the holder array instead of an out parameter; the file name comes back through
            /// its first slot.
            /// </summary>
            private delegate int GetHelpTopicDelegate(string[] stringArray);

            private delegate AccessibleObject HitTestDelegate(int x, int y);

            /// <summary>
            /// Shared by GetChildCount, Role and State, which all travel across Invoke as int.
            /// </summary>
            private delegate int IntDelegate();

            private delegate AccessibleObject NavigationDelegate(AccessibleNavigation navDir);

            private delegate Rectangle RectangleDelegate();

            private delegate void SelectDelegate(AccessibleSelection flags);

            /// <summary>
            /// Shared by every string property getter that is marshalled.
            /// </summary>
            private delegate string StringGetDelegate();
            
            /// <summary>
            /// Shared by the Name and Value setters.
            /// </summary>
            private delegate void StringSetDelegate(string newValue);

            #region Synchronized Simple Methods

            /// <summary>
            /// Property getters and setters can't be bound to a delegate directly, so each
            /// marshalled property goes through a small method like this one.
            /// </summary>
            private Rectangle GetBounds()
            {
                return this.wrapper.Bounds;
            }

            /// <summary>
            /// Both the marshalled and the direct paths of DefaultAction go through here, so they
            /// filter the same way. Null comes back when the wrapper supplies no action, or when
            /// CanPerformDefaultAction is false, for example because the state has the Unavailable
            /// bit.
            /// </summary>
            private string GetDefaultAction()
            {
                // A null action is passed on as null before the enabled check is made.
                string defAction = this.wrapper.DefaultAction;
                
                // null means use base
                if ( defAction == null )
                    return null;

                // don't accept default action if we're not enabled
                if (!this.wrapper.CanPerformDefaultAction)
                    return null;

                return defAction;
            }


            private string GetDescription()
            {
                return this.wrapper.Description;
            }
            
            private string GetHelp()
            {
                return this.wrapper.Help;
            }

            private string GetKeyboardShortcut()
            {
                return this.wrapper.KeyboardShortcut;
            }

            private AccessibleObject GetParent()
            {
                return this.wrapper.Parent;
            }

            private int GetRole()
            {
                // Role is converted to int to fit IntDelegate; the Role property casts it back.
                return ((int)this.wrapper.Role);
            }

            private int GetState()
            {
                // State is converted to int to fit IntDelegate; the State property casts it back.
                return ((int)this.wrapper.State);
            }

            private string GetName()
            {
                return this.wrapper.Name;
            }

            private void SetName(string newName)
            {
                this.wrapper.Name = newName;
            }

            private string GetValue()
            {
                return this.wrapper.Value;
            }

            private void SetValue(string newValue)
            {
                this.wrapper.Value = newValue;
            }

            #endregion Synchronized Simple Methods

            #endregion Synchronized Delegates
        }
        #endregion UltraAccessibleObject
    }
}
