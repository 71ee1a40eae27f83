using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Base class for control based on UltraEditorBase, deals with its common tasks,
    /// The deriving control may opt to use this base class for
    /// convenience even if the control does not show any border and so can not be deriving from the
    /// BorderedUltraControl class.
	/// <para class="body">For a list of supported buttons see <see cref="ButtonsLeft"/> or <see cref="ButtonsRight"/>.</para>
    /// </summary>
    /// <seealso cref="UltraMaskedEdit"/>
    /// <seealso cref="UltraDropDown"/>
    /// <seealso cref="UltraEditorBase"/>
    /// <seealso cref="ColorPickerButton"/>
    public abstract class EditorButtonControlBase : UltraControlBase
    {
        // Declare event keys...
        private static readonly object EVENT_EDITORBUTTONCLICK =
            new object();

        /// <summary>
        /// Each key is a distinct object whose identity alone selects the handler list in Events.
        /// The keys must never be shared between events.
        /// </summary>
        private static readonly object EVENT_AFTEREDITORBUTTONCLOSEUP =
            new object();

        private static readonly object EVENT_BEFOREEDITORBUTTONDROPDOWN =
            new object();

        private static readonly object EVENT_EDITORSPINBUTTONCLICK =
            new object();

        private static readonly object EVENT_INITIALIZEEDITORBUTTONCHECKSTATE =
            new object();

        private static readonly object EVENT_BEFORECHECKSTATECHANGED =
            new object();

        private static readonly object EVENT_AFTERCHECKSTATECHANGED =
            new object();

        /// <summary>
        /// Default means the control expresses no preference, and
        /// EditorButtonOwnerInfo.GetShowInkButton falls back to the base owner behaviour.
        /// </summary>
        private ShowInkButton showInkButton = ShowInkButton.Default;

        /// <summary>
        /// AccessibleObject implementation for <see cref="EditorButtonControlBase"/> controls
        /// </summary>
        protected class EditorButtonControlAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            #region Member Variables
            /// <summary>
            /// The editor's accessible object is created once, on the first GetChild(0), and reused
            /// after that.
            /// </summary>
            private AccessibleObject editor = null;
            #endregion Member Variables

            #region UltraWinEditorsAccessibleObject
            /// <summary>
            /// Initializes a new <see cref="EditorButtonControlAccessibleObject"/>
            /// </summary>
            /// <param name="ownerControl"><see cref="EditorButtonControlBase"/> that owns this instance</param>
            public EditorButtonControlAccessibleObject(EditorButtonControlBase ownerControl)
                : base(ownerControl) { }
            #endregion UltraWinEditorsAccessibleObject

            #region Editor
            private EmbeddableEditorBase Editor 
            {
                // The cast holds because the only constructor takes an EditorButtonControlBase as
                // the owner.
                get { return ((EditorButtonControlBase)base.Owner).InternalEditor; }
            }
            #endregion Editor

            #region Name
            /// <summary>
            /// Gets or sets the Name of this object, if not set returns the
            /// <see cref="AccessibleObject"/>.Name of the editor
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;
                    // An explicit Name wins. Otherwise the embedded editor's name, at child index
                    // 0, is reported.
                    if (name == null && this.GetChildCount() > 0)
                    {
                        // Name should match editors Name when Name is not set
                        name = this.GetChild(0).Name;
                    }
                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }
            #endregion Name

            #region Role
            /// <summary>
            /// Gets the role of this accessible object. If the owner has specified
            /// a non -1 <see cref="Control.AccessibleRole"/> return that value, otherwise return
            /// the role of the editor.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // An AccessibleRole set on the control wins over the editor's role.
                    if (base.Owner.AccessibleRole != AccessibleRole.Default) return base.Owner.AccessibleRole;

                    if (this.GetChildCount() > 0)
                    {
                        // Role should match editors role when owners role is not set
                        return this.GetChild(0).Role;
                    }
                    else
                    {
                        return base.Role;
                    }
                }
            }

            #endregion Role

            #region GetChild
            /// <summary>
            /// Returns a child accessible object by index
            /// </summary>
            /// <param name="index">Index of child object to return</param>
            /// <returns>Child <see cref="AccessibleObject"/></returns>
            public override AccessibleObject GetChild(int index)
            {
                // Child layout: 0 is the editor. For a masked editor, 1 is the selection and 2 is
                // the focus object, the latter only while the control is focused. Base children
                // follow.
                if (index == 0) 
                {
                    if (this.editor == null)
                    {
                        editor = this.Editor.CreateAccessibilityInstance(
                            this, ((EditorButtonControlBase)base.Owner).EditorOwner, base.Owner);
                    }

                    return this.editor;
                }
                // Adjust index to skip editor
                index--;

                bool isMaskedEditor = this.Editor is EditorWithMask;

                if (isMaskedEditor) 
                {
                    if (index == 0)
                    {
                        // Index 1 for a masked editor is the selection, taken from the editor's
                        // own accessible object through GetSelected.
                        return this.GetSelected();
                    }
                    // Adjust index to skip selected text object
                    index--;

                    // The focus child exists only while the control has focus. The indexes of the
                    // base children therefore shift by one as focus comes and goes.
                    if (base.Owner.Focused) 
                    {
                        if (index == 0) // 0 Adjusted
                        {
                           return this.GetFocused();
                        }
                        // Adjust index to skip focus object
                        index--;
                    }
                }

                // Example: masked editor with focus, GetChild(3) goes through 2, 1 and 0 and
                // returns base.GetChild(0). Without focus the same call returns base.GetChild(1).
                return base.GetChild(index);
            }
            #endregion GetChild

            #region GetChildCount
            /// <summary>
            /// Returns the number of children within this <see cref="AccessibleObject"/>
            /// </summary>
            /// <returns>Child count for this control instance</returns>
            public override int GetChildCount()
            {
                // Must count exactly the children GetChild maps, or clients see indexes that don't
                // resolve.
                int childCount = 1;        // Embedded editor object

                EmbeddableEditorBase editor = this.Editor;
                if (editor is EditorWithMask) 
                {
                    childCount++;    // Selected text object

                    if (base.Owner.Focused)
                    {
                        childCount++;    // Focused Object when owner has 
                                         // focus and contains an UltraMaskedEdit embedded editor
                    }

                }
                childCount += base.GetChildCount();

                return childCount;
            }
            #endregion GetChildCount

            #region Value
            /// <summary>
            /// Gets or sets the value of this AccessibleObject.
            /// Returns the value of the editor when no <see cref="Control.AccessibleName"/>
            /// has been set for this instance.
            /// </summary>
            public override string Value
            {
                get
                {
                    // The editor's value is reported, so a screen reader hears the text being
                    // edited rather than the control's own value.
                    if (this.GetChildCount() > 0)
                    {
                        //Value should match editors value when Control does not
                        //specify a value
                        return this.GetChild(0).Value;
                    }
                    return base.Value;
                }
                set
                {
                    // Set editor value to allow Narrator to
                    // always read editors value when using
                    // arrow keys. Setting the owners value will
                    // not cause the editor to be read, only the
                    // Name or Role will get read and not the value
                    // for these cases.
                    if (this.GetChildCount() > 0)
                    {
                        this.GetChild(0).Value = value;
                    }
                    base.Value = value;
                }
            }
            #endregion Value

            #region GetFocused
            /// <summary>
            /// Returns the accessible object that has focus
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject GetFocused()
            {
                // While the control has focus, focus is resolved inside the embedded editor's
                // accessible object.
                if (base.Owner.Focused)
                {
                    return this.GetChild(0).GetFocused();
                }
                return base.GetFocused();

            }
            #endregion GetFocused

            #region GetSelected
            /// <summary>
            /// Returns the accessible object that is selected
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject GetSelected()
            {
                // Get Selected object from embedded editor
                return this.GetChild(0).GetSelected();
            }
            #endregion GetSelected
        }

        #region EditorButtonOwnerInfo

        /// <summary>
        /// Provides the common implementation of <see cref="EmbeddableEditorOwnerBase"/>
        /// for <see cref="EditorButtonControlBase"/> controls.
        /// </summary>
        /// <seealso cref="EmbeddableEditorOwnerBase"/>
        /// <seealso cref="EmbeddableEditorBase"/>
        /// <seealso cref="EmbeddableUIElementBase"/>
        public abstract class EditorButtonOwnerInfo : EmbeddableEditorOwnerBase
        {
            #region Constructor

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="control"><see cref="EditorButtonControlBase"/> the owner info is for</param>
            protected EditorButtonOwnerInfo(EditorButtonControlBase control)
            {
                // Every member of this owner reads its state from this control, so one owner
                // serves exactly one control.
                this.control = control;
            }
            #endregion Constructor

            #region Methods

            /// <summary>
            /// Raises events for embedded editors
            /// </summary>
            /// <param name="ownerContext">Context object of editor type. Currently always null.</param>
            /// <param name="eventId">One of the <see cref="AccessibleEvents"/> values</param>
            public override void AccessibilityNotifyClients(object ownerContext, AccessibleEvents eventId)
            {
                // Editor accessibility events are routed to the control, which drops them until
                // its window handle exists.
                this.control.OnEditorAccessibleEventOccurred(eventId);
            }

            #endregion  // Methods

            #region OnEditorMouseDown
            /// <summary>
            /// Called when an embedded element is clicked
            /// </summary>
            /// <param name="embeddableElem">Embedded UI element that was clicked</param>
            /// <param name="e">Provides additional information for an <see cref="UltraControlBase.EmbeddableElementMouseDown"/> event</param>
            public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
            {
                // The message is eaten unless the control is enabled and the clicked element
                // belongs to this control's own main element.
                Control owner = this.control;

                // Eat the message if we don't end up doing anything, e.g. when
                // this control isn't enabled. Otherwise the message is delivered
                // to the embedded editor.
                //
                bool eatMessage = true;

                // if the editor is disabled we don't really want to allow the editor to do
                // processing like drop down
                //
                if (owner != null && owner.Enabled && embeddableElem != null &&
                            embeddableElem.HasAncestor(((IUltraControlElement)owner).MainUIElement))
                {
                    // we should give the control focus because otherwise the button clicked
                    // context won't be set properly
                    //
                    if (!owner.ContainsFocus)
                        try
                        {
                            // Stays null unless the owner's assembly has the same public key. In
                            // that case focus is requested without the assert.
                            System.Security.Permissions.UIPermission uiPermission = null;

                            // adding assert for scenarios where the assembly might be built with different keys 
                            // than the Win assembly.
                            if (DisposableObject.HasSamePublicKey(owner.GetType()))
                            {
                                uiPermission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
                                uiPermission.Assert();
                            }

                            // Any exception from this focus request is swallowed. Whether the
                            // message is eaten then depends only on ContainsFocus below.
                            owner.Focus();

                            // Only reverts an assert this block actually made.
                            if (uiPermission != null)
                                System.Security.CodeAccessPermission.RevertAssert();
                        }
                        catch (Exception)
                        {
                        }

                    // only eat the message if the editor didn't get focus
                    //
                    eatMessage = !owner.Enabled || !owner.ContainsFocus;

                }

                // Eaten when focus could not be taken, so a click the control did not accept is
                // not processed by the editor, for example by dropping it down.
                e.EatMessage = eatMessage;
            }
            #endregion OnEditorMouseDown

            #region EnterEditModeOnClick
            /// <summary>
            /// Indicates whether or not the associated embedded editor should enter edit mode when clicked
            /// on within the client area of the control
            /// </summary>
            /// <param name="ownerContext">Provided to allow controls to deal with multiple editors and owners simultaneously</param>
            public override bool EnterEditModeOnClick(object ownerContext)
            {
                // A click enters edit mode only once the control holds focus. OnEditorMouseDown
                // tries to give it focus first.
                return this.control.ContainsFocus;
            }
            #endregion // EnterEditModeOnClick

            #region GetControl

            /// <summary>
            /// Returns the control.
            /// </summary>
            /// <param name="ownerContext"></param>
            /// <returns></returns>
            public override Control GetControl(object ownerContext)
            {
                return this.control;
            }

            #endregion  // GetControl

            #region GetEditor

            /// <summary>
            /// Returns the embedded editor.
            /// </summary>
            /// <param name="ownerContext">Context object of editor type. Currently always null.</param>
            /// <returns>The embedded editor associated with this <see cref="EmbeddableEditorOwnerBase"/>.</returns>
            public override EmbeddableEditorBase GetEditor(object ownerContext)
            {
                return this.control.InternalEditor;
            }

            #endregion  // GetEditor

            #region GetEditorElement

            /// <summary>
            /// Returns the EmbeddableUIElement that houses the editor.
            /// </summary>
            /// <param name="ownerContext">Context object of editor type. Currently always null.</param>
            /// <returns>The <see cref="EmbeddableUIElementBase"/> that houses the editor.</returns>
            public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
            {
                // The editor element is the first EmbeddableUIElementBase found under the main
                // element. It is null before the main element exists.
                UIElement mainElement = ((IUltraControlElement)this.control).MainUIElement;

                if (mainElement == null)
                    return null;

                return mainElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
            }

            #endregion  // GetEditorElement

            #region IsEnabled

            /// <summary>
            /// Indicates whether this owner is enabled based on the <see cref="ownerContext"/>.
            /// </summary>
            /// <param name="ownerContext">Provided to allow controls to deal with multiple editors and owners simultaneously</param>
            /// <returns>True if the owner is enabled. By default, this value comes from the control's <see cref="Control.Enabled"/> property.</returns>
            public override bool IsEnabled(object ownerContext)
            {
                return this.control.Enabled;
            }
            #endregion //IsEnabled

            #region DesignMode

            /// <summary>
            /// Indicates whether we are in design mode.
            /// </summary>
            public override bool DesignMode
            {
                get 
                { 
                    return this.control.DesignMode; 
                }
            }
            #endregion //DesignMode

            #region GetShowInkButton

            /// <summary>
            /// Determines whether an ink button will be displayed for an embedded editor.
            /// </summary>
            /// <param name="ownerContext">Provided to allow controls to deal with multiple editors and owners simultaneously</param>
            /// <returns>one of the ShowInkButton enums. Default indicates that you don't really care, Show means the owner wants the embedded
            /// editor to automatically display an ink button on mouse enter - if pen ink is enabled for this editor and Hide means
            /// the owner doesn't want an ink button to be automatically displayed for this editor. Note that showInkButton does not
            /// override IsInkEnabled - both must be true for an ink button to show. In addition, ink should only be enabled for
            /// embedded editors that can only accept one value e.g. Ink doesn't make much sense for UltraMonthViewMulti.</returns>
            public override ShowInkButton GetShowInkButton(object ownerContext)
            {
                // A value set on the control overrides the owner's default. Default defers to the
                // base owner.
                if(this.control.ShowInkButton != ShowInkButton.Default)
                    return this.control.ShowInkButton;
				
				return base.GetShowInkButton(ownerContext);
            }
			#endregion // GetShowInkButton

			#region Private Cariables
            /// <summary>
            /// Set once in the constructor.
            /// </summary>
            private EditorButtonControlBase control;
            #endregion //Private Cariables
        }

        #endregion EditorButtonOwnerInfo

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        protected EditorButtonControlBase()
        {
        }
        #endregion  // Constructor

        #region Abstract Methods

        /// <summary>
        /// The internal editor used by the editor.
        /// </summary>
        protected abstract EmbeddableEditorButtonBase InternalEditor { get; }

        /// <summary>
        /// Indicates whether the internal editor exits.
        /// </summary>
        protected abstract bool HasInternalEditor { get; }

        /// <summary>
        /// The external editor used by the editor.
        /// </summary>
        protected abstract EmbeddableEditorButtonBase ExternalEditor { get; }

        /// <summary>
        /// Indicates whether the external editor exits.
        /// </summary>
        protected abstract bool HasExternalEditor { get; }

        #endregion //Abstract Methods

        #region Base Class Overrides

        #region In UltraMaskedEdit and UltraDropDown Controls
        // ----------------------------------------------------------------
        /// <summary>
        /// The editor button exposed by the editor, this holds the left button collection for the editor.
        /// </summary>
        /// <remarks>
        /// <para class="body">The available editor button types are as follows:</para>
        /// <list type="table">
        ///    <listheader>
        ///       <item>
        ///          <term>Type</term>
        ///          <description>Description</description>
        ///       </item>
        ///    </listheader>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinMaskedEdit.EditorButton"/></term>
        ///       <description>Provides a two state button</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.ColorPickerButton"/></term>
        ///       <description>Displays a ColorPicker and allows it to set the Value of the associated editor. Use the ColorPicker property to specify a default value</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.CheckButton"/></term>
        ///       <description>Provides a three state button</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.CircularButton"/></term>
        ///       <description>Provides a 'circular' button which gets drawn as three smaller buttons in one total button, this button type can't be specified as a default by the ButtonStyle property</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.DropDownButton"/></term>
        ///       <description>Displays an editor or a MRU list and allows it to set the Value of the associated editor</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinMaskedEdit.PopupButton"/></term>
        ///       <description>Displays editing when clicked</description>
        ///    </item>
        /// </list>
        /// <p class="note"><b>NOTE:</b> To work with an individual item in the ButtonsLeft collection you need to access the the underlying editor object. For example:
        /// set ultraTextEditor1.ButtonsLeft(0).Text = "..." would need to be changed to ((ultraTextEditor1.EditorButton)ultraTextEditor1.ButtonsLeft(0)).Text = "...", where ultraTextEditor1.ButtonsLeft(index) is UltraWinMaskedEdit.EditorButton.</p>
        /// </remarks>
        [
        MergableProperty(false),
        LocalizedDescription("LD_EditorButtonControlBase_P_ButtonsLeft"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public EditorButtonsCollection ButtonsLeft
        {
            get
            {
                EmbeddableEditorButtonBase editorButton = this.InternalEditor;
                // Null when there is no internal editor, so callers must check before using the
                // collection.
                return editorButton == null ? null : editorButton.ButtonsLeft;
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the <see cref="ButtonsLeft"/> property should be persisted.
        /// </summary>
        /// <returns>True if the property value has changed from it's default</returns>
        /// <seealso cref="ButtonsLeft"/>
        /// <seealso cref="ResetButtonsLeft"/>
        protected bool ShouldSerializeButtonsLeft()
        {
            // HasInternalEditor is tested first so the check never reads InternalEditor when there
            // is none. Any button means the collection is serialized.
            return this.HasInternalEditor && this.InternalEditor.ButtonsLeft.Count > 0;
        }

        /// <summary>
        /// Resets the <see cref="ButtonsLeft"/> property to its default state
        /// </summary>
        /// <seealso cref="ButtonsLeft"/>
        /// <seealso cref="ShouldSerializeButtonsLeft"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonsLeft()
        {
            // Resetting with no internal editor does nothing.
            if (this.HasInternalEditor)
                this.InternalEditor.ButtonsLeft.Clear();
        }

        // ----------------------------------------------------------------
        /// <summary>
        /// The editor button exposed by the editor, this holds the right button collection for the editor.
        /// </summary>
        /// <remarks>
        /// <para class="body">The available editor button types are as follows:</para>
        /// <list type="table">
        ///    <listheader>
        ///       <item>
        ///          <term>Type</term>
        ///          <description>Description</description>
        ///       </item>
        ///    </listheader>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinMaskedEdit.EditorButton"/></term>
        ///       <description>Provides a two state button</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.ColorPickerButton"/></term>
        ///       <description>Displays a ColorPicker and allows it to set the Value of the associated editor. Use the ColorPicker property to specify a default value</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.CheckButton"/></term>
        ///       <description>Provides a three state button</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.CircularButton"/></term>
        ///       <description>Provides a 'circular' button which gets drawn as three smaller buttons in one total button, this button type can't be specified as a default by the ButtonStyle property</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinEditors.DropDownButton"/></term>
        ///       <description>Displays an editor or a MRU list and allows it to set the Value of the associated editor</description>
        ///    </item>
        ///    <item>
        ///       <term><see cref="Infragistics.Win.UltraWinMaskedEdit.PopupButton"/></term>
        ///       <description>Displays editing when clicked</description>
        ///    </item>
        /// </list>
        /// <p class="note"><b>NOTE:</b> To work with an individual item in the ButtonsRight collection you need to access the the underlying editor object. For example:
        /// set ultraTextEditor1.ButtonsRight(0).Text = "..." would need to be changed to 
        /// ((ultraTextEditor1.EditorButton)ultraTextEditor1.ButtonsRight(0)).Text = "...",
        /// where ultraTextEditor1.ButtonsRight(index) is UltraWinMaskedEdit.EditorButton.</p>
        /// </remarks>
        [
        LocalizedDescription("LD_EditorButtonControlBase_P_ButtonsRight"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        MergableProperty(false)
        ]
        public EditorButtonsCollection ButtonsRight
        {
            get
            {
                EmbeddableEditorButtonBase editorButton = this.InternalEditor;
                return editorButton == null ? null : editorButton.ButtonsRight;
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the <see cref="ButtonsRight"/> property should be persisted.
        /// </summary>
        /// <returns>True if the property value has changed from it's default</returns>
        /// <seealso cref="ButtonsRight"/>
        /// <seealso cref="ResetButtonsRight"/>
        protected bool ShouldSerializeButtonsRight()
        {
            return this.HasInternalEditor && this.InternalEditor.ButtonsRight.Count > 0;
        }

        /// <summary>
        /// Resets the <see cref="ButtonsRight"/> property to its default state
        /// </summary>
        /// <seealso cref="ButtonsRight"/>
        /// <seealso cref="ShouldSerializeButtonsRight"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonsRight()
        {
            if (this.HasInternalEditor)
                this.InternalEditor.ButtonsRight.Clear();
        }
        #endregion //In UltraMaskedEdit and UltraDropDown Controls

        #region ShowInkButton
        /// <summary>
        /// Determines whether an ink button will be displayed when the mouse enters the control.
        /// </summary>
        /// <para class="body">
        /// In order for an ink button to be shown, IsInkEnabled must also be set to true. Please
        /// see the UltraWinScheduler sample for an example of how this property can be used.
        /// Note that setting this property does NOT set control's IsInkEnabled.
        /// </para>
        /// <seealso cref="IsInkEnabled"/>
        [
        LocalizedCategory("LC_Appearance"),
        DefaultValue(ShowInkButton.Default),
        LocalizedDescription("LD_EditorButtonControlBase_P_ShowInkButton")
        ]
        public ShowInkButton ShowInkButton
        {
            get
            {
                return this.showInkButton;
            }

            set
            {
                // There is no equality test, so assigning the current value still dirties the
                // child elements. An undefined value throws before anything is stored.
                if (!System.Enum.IsDefined(typeof(ShowInkButton), value))
                    throw new InvalidEnumArgumentException(
                        "value", (int)value, typeof(ShowInkButton));

                this.showInkButton = value;

                // The UI element may not exist yet. Its children are rebuilt later anyway.
                if (null != this.ControlUIElement)
					this.ControlUIElement.DirtyChildElements();
            }
        }

        #endregion				//ShowInkButton
		#region EditorButton click event handling methods

		/// <summary>
		/// Each handler forwards the editor's event to a protected virtual method, so derived
		/// controls can override it and the control raises its own event with itself as sender.
		/// </summary>
		private void internalOnInitializeCheckState(object sender, InitializeCheckStateEventArgs e)
		{
			this.OnInitializeEditorButtonCheckState(e);
		}

		private void internalOnEditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			this.OnEditorButtonClick(e);
		}

		private void internalOnEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e)
		{
            this.OnBeforeEditorButtonDropDown(e);
		}

		private void internalOnEditorButtonAfterCloseUp(object sender, EditorButtonEventArgs e)
		{
			this.OnAfterEditorButtonCloseUp(e);
		}

		private void internalOnEditorButtonSpinClick(object sender, SpinButtonClickEventArgs e)
		{
			this.OnEditorSpinButtonClick(e);
		}

		private void internalBeforeCheckStateChanged(object sender, BeforeCheckStateChangedEventArgs e)
		{
			this.OnBeforeEditorButtonCheckStateChanged(e);
		}

		private void internalAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
		{
			this.OnAfterEditorButtonCheckStateChanged(e);
		}


		/// <summary>
		/// Undoes the subscriptions made in OnEditorCreated, so a disposed editor stops holding
		/// delegates into this control.
		/// </summary>
		private void OnEditorDisposed(SubObjectBase editor)
		{
            EmbeddableEditorButtonBase editorButton = editor as EmbeddableEditorButtonBase;
            if (editorButton != null)
			{
				editorButton.AfterEditorButtonCloseUp -= new EditorButtonEventHandler(this.internalOnEditorButtonAfterCloseUp);
				editorButton.BeforeEditorButtonDropDown -= new BeforeEditorButtonDropDownEventHandler(this.internalOnEditorButtonDropDown);
				editorButton.EditorButtonClick -= new EditorButtonEventHandler(this.internalOnEditorButtonClick);
				editorButton.EditorSpinButtonClick -= new SpinButtonClickEventHandler(this.internalOnEditorButtonSpinClick);
				editorButton.InitializeEditorButtonCheckState -= new InitializeCheckStateEventHandler(this.internalOnInitializeCheckState);
				editorButton.BeforeEditorButtonCheckStateChanged -= new BeforeCheckStateChangedEventHandler(this.internalBeforeCheckStateChanged);
				editorButton.AfterEditorButtonCheckStateChanged -= new EditorButtonEventHandler(this.internalAfterCheckStateChanged);
				editorButton.AfterEnterEditMode -= new System.EventHandler(this.OnAfterEditorEnterEditMode);
				editorButton.AfterExitEditMode -= new System.EventHandler(this.OnAfterEditorExitEditMode);
			}

			// These two run for every disposed editor, button editor or not.
			editor.SubObjectDisposed -= new SubObjectDisposedEventHandler (this.OnEditorDisposed);
			editor.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnEditorPropertyChanged);
		}

        /// <summary>
        /// Called when an editor is created and needs its properties to be initialized
        /// </summary>
        /// <param name="editor">Reference to the editor that was created and needs ot be initialized</param>
        /// <param name="controlEditor">True if this editor is the current editor for this control</param>
        protected virtual void OnEditorCreated(EmbeddableEditorBase editor, bool controlEditor)
        {
            // Only button editors are wired up. Other editors receive no handlers, not even the
            // dispose hook.
            EmbeddableEditorButtonBase editorButton = editor as EmbeddableEditorButtonBase;
            if (editorButton != null)
            {
                editorButton.AfterEditorButtonCloseUp += new EditorButtonEventHandler(this.internalOnEditorButtonAfterCloseUp);
                editorButton.BeforeEditorButtonDropDown += new BeforeEditorButtonDropDownEventHandler(this.internalOnEditorButtonDropDown);
                editorButton.EditorButtonClick += new EditorButtonEventHandler(this.internalOnEditorButtonClick);
                editorButton.EditorSpinButtonClick += new SpinButtonClickEventHandler(this.internalOnEditorButtonSpinClick);

                editorButton.InitializeEditorButtonCheckState += new InitializeCheckStateEventHandler(this.internalOnInitializeCheckState);
                editorButton.BeforeEditorButtonCheckStateChanged += new BeforeCheckStateChangedEventHandler(this.internalBeforeCheckStateChanged);
                editorButton.AfterEditorButtonCheckStateChanged += new EditorButtonEventHandler(this.internalAfterCheckStateChanged);

                editor.SubObjectDisposed += new SubObjectDisposedEventHandler(this.OnEditorDisposed);
                // Property changes and edit-mode changes are followed only for the control's
                // current editor.
                if (controlEditor)
                    editor.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnEditorPropertyChanged);

                if (controlEditor)
                {
                    editorButton.AfterEnterEditMode += new System.EventHandler(this.OnAfterEditorEnterEditMode);
                    editorButton.AfterExitEditMode += new System.EventHandler(this.OnAfterEditorExitEditMode);
                }

            }
		}

        private void OnAfterEditorEnterEditMode(object sender, System.EventArgs e)
		{
			// Skipped until the window handle exists. -1 sends the reorder notice for the control
			// itself.
			if(this.IsHandleCreated)
				this.AccessibilityNotifyClients(AccessibleEvents.Reorder, -1);
		}

		private void OnAfterEditorExitEditMode(object sender, System.EventArgs e)
		{
			if(this.IsHandleCreated)
				this.AccessibilityNotifyClients(AccessibleEvents.Reorder, -1);
		}

		/// <summary>
		/// Called when a property associated with an editor is changed
		/// </summary>
		/// <param name="propChangeInfo">If is an EditorBase.PropertyId in the PropId, the Trigger is checked for details.</param>
		protected virtual void OnEditorPropertyChanged(PropChangeInfo propChangeInfo)
		{
			PropChangeInfo trigger;

			// we are only interested in one of our PropertyIds
			//
			trigger = propChangeInfo.FindTrigger( null );
			// Only changes whose trigger is an editor-button property dirty the child elements.
			// Other editor changes are ignored here.
			if ( trigger.PropId is EditorButtonPropertyId && this.ControlUIElement != null )
				this.ControlUIElement.DirtyChildElements();
		}

		/// <summary>
		/// Closes the dropdown of all of the editorbutton
		/// </summary>
		public void CloseEditorButtonDropDowns()
		{
			// Both editors are checked. The Has tests keep button collections from being touched
			// when a side has none.
			if (this.HasInternalEditor)
			{
				if (this.InternalEditor.HasButtonsLeft)
					this.CloseDropDownHelper(this.InternalEditor.ButtonsLeft);

				if (this.InternalEditor.HasButtonsRight)
					this.CloseDropDownHelper(this.InternalEditor.ButtonsRight);
			}

			if (this.HasExternalEditor)
			{
				if (this.ExternalEditor.HasButtonsLeft)
					this.CloseDropDownHelper(this.ExternalEditor.ButtonsLeft);

				if (this.ExternalEditor.HasButtonsRight)
					this.CloseDropDownHelper(this.ExternalEditor.ButtonsRight);
			}
		}

		private void CloseDropDownHelper(EditorButtonsCollection buttons)
		{
			EditorButtonBase button;
			DropDownEditorButtonBase dropDownButton;

			EditorButtonsCollection.EditorButtonBaseEnumerator enumerator = buttons.GetEnumerator();
			while (enumerator.MoveNext())
			{
				button = enumerator.Current;

				dropDownButton = button as DropDownEditorButtonBase;

				// Buttons that are not drop-downs, or not dropped down, are left alone.
				if (dropDownButton != null && dropDownButton.IsDroppedDown)
					dropDownButton.CloseUp();
			}
		}
		#endregion //EditorButton click event handling methods
		#region Accessibility
		/// <summary>
		/// Creates a new control instance of accessibility object.
		/// </summary>
		/// <returns><see cref="AccessibleObject"/></returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new EditorButtonControlAccessibleObject(this);
		}

		/// <summary>
		/// Used to notify accessibility of events that have occured
		/// </summary>
		/// <param name="eventId">One of the <see cref="AccessibleEvents"/> values</param>
		protected internal virtual void OnEditorAccessibleEventOccurred(AccessibleEvents eventId)
		{
			// Nothing is sent before the window handle exists.
			if (this.IsHandleCreated == false)return;

			EmbeddableEditorBase editor = this.InternalEditor;

			bool isMaskedEditor = editor is EditorWithMask;

			// The masked-editor indexes 1 and 2 are the positions GetChild gives the selection and
			// focus objects. Events not listed are not forwarded.
			switch (eventId)	 
			{ 
				case (AccessibleEvents.Focus):
				case (AccessibleEvents.StateChange):
					this.AccessibilityNotifyClients(eventId, -1);
					break;
				case ((AccessibleEvents)0x8014): // TextSelectionChanged: send to text selected object
					this.AccessibilityNotifyClients(eventId, isMaskedEditor ? 1 : 0); // Adjust object index for embedded
																					  // editor.
					break;
				case (AccessibleEvents.ValueChange):          // Send to fire root accessible object
					this.AccessibilityNotifyClients(eventId, isMaskedEditor ? 2 : 0); // Adjust object index for embedded
																					  // editor
					break;
			}
		}

		/// <summary>
		/// Called when a control receives input focus.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> object that provides data for this event.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			// Only notify the accessibility system if the editor is a masked edit.
			if (this.InternalEditor is EditorWithMask)
				this.OnEditorAccessibleEventOccurred(AccessibleEvents.Focus);

			base.OnGotFocus(e);
		}
		#endregion Accessibility

		#region EditorButton Events

        #region New Code

        /// <summary>
        /// Occurs when an embedded button is clicked.
        /// </summary>
        [LocalizedDescription("LD_EditorButtonControlBase_E_EditorButtonClick")]
        [LocalizedCategory("LC_Action")]
        public event EditorButtonEventHandler EditorButtonClick
        {
            add
            {
                // Handlers live in the control's Events list under a fixed key and are read back
                // by the matching OnXxx method.
                this.Events.AddHandler(EVENT_EDITORBUTTONCLICK, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_EDITORBUTTONCLICK, value);
            }
        }

        /// <summary>
        /// Occurs when the user clicks a non-dropdown button.
        /// </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_EditorButtonControlBase_E_EditorSpinButtonClick")]
        public event SpinButtonClickEventHandler EditorSpinButtonClick
        {
            add
            {
                this.Events.AddHandler(EVENT_EDITORSPINBUTTONCLICK, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_EDITORSPINBUTTONCLICK, value);
            }
        }

        /// <summary>
        /// Occurs right after a dropdown button has closed up (the default listbox or other editor is no longer visible.
        /// </summary>
        [LocalizedDescription("LD_EditorButtonControlBase_E_AfterEditorButtonCloseUp")]
        [LocalizedCategory("LC_Action")]
        public event EditorButtonEventHandler AfterEditorButtonCloseUp
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTEREDITORBUTTONCLOSEUP, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTEREDITORBUTTONCLOSEUP, value);
            }
        }

        /// <summary>
        /// Occurs before the dropdown is shown, this event can be used to populate editor button dropdowns.
        /// </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_EditorButtonControlBase_E_BeforeEditorButtonDropDown")]
        public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREEDITORBUTTONDROPDOWN, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREEDITORBUTTONDROPDOWN, value);
            }
        }

        /// <summary>
        /// Occurs after the InitializeEditorButtonCheckState event occurs
        /// </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_EditorButtonControlBase_E_InitializeEditorButtonCheckState")]
        public event InitializeCheckStateEventHandler InitializeEditorButtonCheckState
        {
            add
            {
                this.Events.AddHandler(EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value);
            }
        }

        /// <summary>
        /// Occurs before the CheckState of a CheckButton has Changed, as a result of a UI action
        /// </summary>
        [LocalizedCategory("LC_Action")]
        [LocalizedDescription("LD_EditorButtonControlBase_E_BeforeEditorButtonCheckStateChanged")]
        public event BeforeCheckStateChangedEventHandler BeforeEditorButtonCheckStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORECHECKSTATECHANGED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORECHECKSTATECHANGED, value);
            }
        }

        /// <summary>
        /// Occurs after the CheckState of a CheckButton has been changed, as a result of a UI action
        /// </summary>
        [LocalizedDescription("LD_EditorButtonControlBase_E_AfterEditorButtonCheckStateChanged")]
        [LocalizedCategory("LC_Action")]
        public event EditorButtonEventHandler AfterEditorButtonCheckStateChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERCHECKSTATECHANGED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERCHECKSTATECHANGED, value);
            }
        }
        #endregion// New Code

        /// <summary>
        /// Raises the <see cref="BeforeEditorButtonCheckStateChanged"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnBeforeEditorButtonCheckStateChanged(BeforeCheckStateChangedEventArgs e)
        {
            // The lookup gives null when nobody is subscribed, hence the check before invoking.
            BeforeCheckStateChangedEventHandler handler = (BeforeCheckStateChangedEventHandler)Events[EVENT_BEFORECHECKSTATECHANGED];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="AfterEditorButtonCheckStateChanged"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnAfterEditorButtonCheckStateChanged(EditorButtonEventArgs e)
        {
            EditorButtonEventHandler handler = (EditorButtonEventHandler)Events[EVENT_AFTERCHECKSTATECHANGED];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="EditorButtonClick"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnEditorButtonClick(EditorButtonEventArgs e)
        {
            EditorButtonEventHandler handler = (EditorButtonEventHandler)Events[EVENT_EDITORBUTTONCLICK];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="InitializeEditorButtonCheckState"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnInitializeEditorButtonCheckState(InitializeCheckStateEventArgs e)
        {
            InitializeCheckStateEventHandler handler = (InitializeCheckStateEventHandler)Events[EVENT_INITIALIZEEDITORBUTTONCHECKSTATE];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="EditorSpinButtonClick"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnEditorSpinButtonClick(SpinButtonClickEventArgs e)
        {
            SpinButtonClickEventHandler handler = (SpinButtonClickEventHandler)Events[EVENT_EDITORSPINBUTTONCLICK];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="BeforeEditorButtonDropDown"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnBeforeEditorButtonDropDown(BeforeEditorButtonDropDownEventArgs e)
        {
            BeforeEditorButtonDropDownEventHandler handler = (BeforeEditorButtonDropDownEventHandler)Events[EVENT_BEFOREEDITORBUTTONDROPDOWN];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="AfterEditorButtonCloseUp"/> event.
        /// </summary>
        /// <param name="e">Event arguments associated with the event.</param>
        protected virtual void OnAfterEditorButtonCloseUp(EditorButtonEventArgs e)
        {
            EditorButtonEventHandler handler = (EditorButtonEventHandler)Events[EVENT_AFTEREDITORBUTTONCLOSEUP];
            if (handler != null)
                handler(this, e);
        }
        #endregion //EditorButton Events

        #region DataFilter
 
        /// <summary>
        /// Associates an 'IEditorDataFilter' with the editor.  An IEditorDataFilter will be found and associated with
        /// this editor automatically when DataSource/DataMember/DataField properties are set.  This property allows
        /// you to create your own specific format, such as for Currency
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(null)
        ]
        public IEditorDataFilter DataFilter
        {
            get
            {
                // The getter expects both editors to hold the same filter and throws when they
                // differ. The setter below keeps them the same.
                IEditorDataFilter internalFilter = this.InternalEditor.DataFilter;
                if (internalFilter != this.ExternalEditor.DataFilter)
                    throw new Exception("Internal error: internal and external editors don't have same data filter. ");
                return internalFilter;
            }
            set
            {
                // Assign to internal so externa editor is updated automatically
                // through events
                this.InternalEditor.DataFilter = value;

                // Assign to external in case multiple controls are sharing
                // the same internal editor.
                this.ExternalEditor.DataFilter = value;
            }
        }

        #endregion //DataFilter

        #region EditorOwner Property

        /// <summary>
        /// Returns the EditorOwner associated with this editor.
        /// </summary>
        protected abstract EmbeddableEditorOwnerBase EditorOwner { get; }

        #endregion // EditorOwner Property

        #endregion //Base Class Overrides
    }
}
