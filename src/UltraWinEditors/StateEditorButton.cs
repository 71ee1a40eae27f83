/*
 * Holds a check state on an editor button and shows it as a checkbox, a pressed-state button or a
 * radio button, with the two tri-state styles adding Indeterminate. The CheckState and Checked
 * setters route changes through the internal InitCheckState overload. That overload raises
 * BeforeCheckStateChanged, where handlers may cancel or replace the new state, then stores the
 * state through the public overload, which notifies a property change, and then raises
 * AfterCheckStateChanged. The accessibility members use CheckEditor.CalculateNextState to describe
 * or perform the next state, entering edit mode first when acting. DisplayStyle also sets the
 * preferred width and the toggle element's ThreeState flag.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    public class StateEditorButton : Infragistics.Win.UltraWinEditors.EditorButton
		{
		#region Private Members

		private const System.Windows.Forms.CheckState CheckStateDefault = System.Windows.Forms.CheckState.Unchecked;
		private const StateButtonDisplayStyle DisplayStyleDefault = StateButtonDisplayStyle.CheckBox;
		/// <summary>
		/// Width reserved for the check or radio indicator; CalculatePreferredSize adds this plus
		/// one pixel, so 14 in all.
		/// </summary>
		internal const int IndicatorExtent = 13;

		private System.Windows.Forms.CheckState checkState = System.Windows.Forms.CheckState.Unchecked;
        private StateButtonDisplayStyle displayStyle;
		
		/// <summary>
		/// Backing delegates for the three events, combined and removed by the custom accessors
		/// below.
		/// </summary>
		private InitializeCheckStateEventHandler initializeDelegate;
		private EditorButtonEventHandler afterCheckStateChanged;
		private BeforeCheckStateChangedEventHandler beforeCheckStateChanged;

		#endregion

		#region Constructors

		public StateEditorButton()
		{
		}

		public StateEditorButton(string key) : base(key)
		{
		}

		#endregion

		#region CheckState

		[
		LocalizedDescription("LD_StateEditorButton_P_CheckState"),
		LocalizedCategory("LC_Behavior"),
		DefaultValue(System.Windows.Forms.CheckState.Unchecked)
		]
		public CheckState CheckState
		{
			get
			{
				return this.checkState;
			}
			set
			{
				// Comparing before validation means an unchanged value returns at once, so no
				// events fire for a no-op set.
				if (this.CheckState == value)
					return;

				if (!Enum.IsDefined(typeof(System.Windows.Forms.CheckState), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(System.Windows.Forms.CheckState));

				// Passes the element being edited so event handlers get its owner and owner
				// context; with no editor or no element, both are null.
				this.InitCheckState( value, this.Editor == null ? null : this.Editor.ElementBeingEdited );
			}
		}

		[
		LocalizedDescription("LD_StateEditorButton_P_Checked"),
		LocalizedCategory("LC_Behavior"),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool Checked
		{
			get
			{
				// Indeterminate counts as checked here, so setting Checked to true on an
				// Indeterminate button changes nothing.
				return this.CheckState != System.Windows.Forms.CheckState.Unchecked;
			}
			set
			{
				if (value == this.Checked)
					return;

				// Goes through the CheckState setter, so the Before and After events still fire
				// and handlers can cancel.
				this.CheckState = value ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
			}
		}

		#endregion // CheckState

		#region DisplayStyle

        [
        LocalizedDescription("LD_StateEditorButton_P_DisplayStyle"),
        LocalizedCategory("LC_Appearance"),
        DefaultValue(StateButtonDisplayStyle.CheckBox)
        ]
        public StateButtonDisplayStyle DisplayStyle
        {
            get
            {
                return this.displayStyle;
            }
            set
            {
                if (this.displayStyle == value)
                    return;

                if (!Enum.IsDefined(typeof(StateButtonDisplayStyle), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(StateButtonDisplayStyle));

                this.displayStyle = value;

                this.NotifyPropChange(EditorButtonPropertyId.DisplayStyle);
            }
        }

        /// <summary>
        /// The tri-state styles belong both to their base group and to IsThreeState; RadioButton is
        /// never three-state.
        /// </summary>
        internal bool IsStateButtonStyle { get { return this.displayStyle == StateButtonDisplayStyle.StateButton || this.displayStyle == StateButtonDisplayStyle.StateButtonTriState; } }
        internal bool IsCheckBoxStyle { get { return this.displayStyle == StateButtonDisplayStyle.CheckBox || this.displayStyle == StateButtonDisplayStyle.CheckBoxTriState; } }
        internal bool IsRadioButtonStyle { get { return this.displayStyle == StateButtonDisplayStyle.RadioButton; } }
        internal bool IsThreeState { get { return this.displayStyle == StateButtonDisplayStyle.StateButtonTriState || this.displayStyle == StateButtonDisplayStyle.CheckBoxTriState; } }

		#endregion // DisplayStyle

		#region AccessibleRole
        //	Accessibility

		protected override AccessibleRole AccessibleRole { get { return this.IsRadioButtonStyle ? AccessibleRole.RadioButton : AccessibleRole.CheckButton; } }

		#endregion // AccessibleRole

		#region GetDefaultAction

		/// <summary>
		/// Returns the default action to be performed for a specified editor button's accessible object.
		/// </summary>
		/// <param name="buttonAccessibleObject">An editor button's accessible object.</param>
		protected override string GetDefaultAction(System.Windows.Forms.AccessibleObject buttonAccessibleObject)
		{
			EditorButtonBase.EditorButtonBaseAccessibleObject buttonAO = AccessibleObjectWrapper.FromAccessibleObject(buttonAccessibleObject) as EditorButtonBase.EditorButtonBaseAccessibleObject;
			if (buttonAO == null)
				return null;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject editorAO = buttonAO.InternalParent;
			if (editorAO == null)
				return null;

            // Outside edit mode the state comes from InitializeCheckState handlers, seeded with
            // Unchecked; inside edit mode the stored state is used.
            CheckState state = CheckState.Unchecked;
            if (!editorAO.IsInEditMode)
            {
                InitializeCheckStateEventArgs initialize = new InitializeCheckStateEventArgs(this, editorAO.Owner, editorAO.OwnerContext, CheckState.Unchecked);
                this.OnInitializeCheckState(initialize);
                state = initialize.CheckState;
            }
            else
            {
                state  = this.CheckState;
            }

            // The reported action is the state after one activation; for example Checked becomes
            // Indeterminate only when three-state, otherwise Unchecked.
            state = Infragistics.Win.CheckEditor.CalculateNextState(state, this.IsThreeState);

            switch (state)
            {
                case CheckState.Checked:
                // Any unexpected state falls in with Checked and reports the check action.
                default:
                    return SR.GetString("AccessibleActionCheck");

                case CheckState.Unchecked:
					return SR.GetString("AccessibleActionUncheck");

                case CheckState.Indeterminate:
					return SR.GetString("AccessibleActionSetIndeterminate");
            }
		}

		#endregion // GetDefaultAction

		#region Clone

		public override object Clone()
		{
			StateEditorButton copy = new StateEditorButton();
			copy.InitializeFrom(this);
			return copy;
		}

		#endregion // Clone

		#region InitializeFrom

		protected internal override void InitializeFrom(EditorButtonBase button)
		{
			base.InitializeFrom(button);

			StateEditorButton stateButton = button as StateEditorButton;
			if (stateButton == null)
				return;

			// Copies the fields directly, bypassing the setters, so cloning raises no events or
			// property notifications.
			this.checkState = stateButton.checkState;
			this.displayStyle = stateButton.displayStyle;
		}

		#endregion // InitializeFrom

		#region CreateInstanceDescriptor

		protected override System.ComponentModel.Design.Serialization.InstanceDescriptor CreateInstanceDescriptor(System.ComponentModel.ITypeDescriptorContext context)
		{
			System.Type type = typeof(StateEditorButton);
			
			// A non-empty key selects the string constructor; a null or empty key selects the
			// parameterless one.
			if (this.Key != null && this.Key.Length > 0)
			{
				System.Reflection.ConstructorInfo info = type.GetConstructor(new System.Type[] {typeof(string)} );
				return new InstanceDescriptor(info, new object[] { this.Key }, false);
			}
			else
			{
				System.Reflection.ConstructorInfo info = type.GetConstructor(new System.Type[0]);
				return new InstanceDescriptor(info, new object[0], false);
			}
		}

		#endregion // CreateInstanceDescriptor

		#region CreateUIElement

        protected internal override Infragistics.Win.UIElement CreateUIElement(Infragistics.Win.UIElement previousElement, Infragistics.Win.UIElement parentElement)
        {
            UIElement element = base.CreateUIElement(previousElement, parentElement);

            EditorButtonUIElement buttonElement = element as EditorButtonUIElement;
            if (buttonElement != null)
            {
                // Toggle type lets the element hold a pressed state, and ThreeState uses the same
                // test as IsThreeState.
                buttonElement.ButtonType = Infragistics.Win.UIElementButtonType.Toggle;
                buttonElement.ThreeState = this.displayStyle == StateButtonDisplayStyle.CheckBoxTriState || this.displayStyle == StateButtonDisplayStyle.StateButtonTriState;
            }

            return element;
        }

		#endregion // CreateUIElement

        #region CalculatePreferredSize

        protected override Size CalculatePreferredSize(EditorButtonInfo buttonInfo)
		{
            Size size = base.CalculatePreferredSize(buttonInfo);

            // Only checkbox and radio styles widen the button, and only with text or an image; a
            // base width of 20 becomes 34.
            if (!this.IsStateButtonStyle)
            {
                if (this.HasText || this.HasImage)
                    size.Width += StateEditorButton.IndicatorExtent + 1;
            }

            return size;
        }

        #endregion // CalculatePreferredSize

        #region InitCheckState

        /// <summary>
		/// Initializes the checkstate for a state editor button.
		/// </summary>
		/// <param name="newState">The new check state of the button.</param>
		public void InitCheckState(CheckState newState)
		{
			// Validates and stores without raising Before or After events, and notifies even when
			// the value is unchanged.
			if (!Enum.IsDefined(typeof(System.Windows.Forms.CheckState), newState))
				throw new System.ComponentModel.InvalidEnumArgumentException("newState", (int)newState, typeof(System.Windows.Forms.CheckState));
			
			this.checkState = newState;

			this.NotifyPropChange(EditorButtonPropertyId.CheckState);
		}

		/// <summary>
		/// Initializes the checkstate for a state editor button.
		/// </summary>
		/// <param name="newState">The new check state of the button.</param>
		/// <param name="editorElement">The editor element being initialized.</param>
		internal void InitCheckState(CheckState newState, EmbeddableUIElementBase editorElement)
		{
			// Same state returns before any event, so handlers are never asked about a non-change.
			if (newState == this.checkState)
				return;

			BeforeCheckStateChangedEventArgs beforeCheckStateChanged = new BeforeCheckStateChangedEventArgs(this, newState, editorElement == null ? null : editorElement.Owner, editorElement == null ? null : editorElement.OwnerContext);

			// Handlers may cancel or substitute NewCheckState; a substituted undefined value makes
			// the public overload throw.
			this.OnBeforeCheckStateChanged(beforeCheckStateChanged);

			if (beforeCheckStateChanged.Cancel)
				return;

			// call the InitCheckState with the new checkstate
			this.InitCheckState(beforeCheckStateChanged.NewCheckState);

			// Fires only when not cancelled and after the new state is stored and notified.
			this.OnAfterCheckStateChanged(new EditorButtonEventArgs(this, editorElement == null ? null : editorElement.Owner, editorElement == null ? null : editorElement.OwnerContext));
		}

		#endregion // InitCheckState

        #region DoDefaultAction

        protected override void DoDefaultAction(System.Windows.Forms.AccessibleObject buttonAccessibleObject)
		{
			EditorButtonBase.EditorButtonBaseAccessibleObject buttonAO = AccessibleObjectWrapper.FromAccessibleObject(buttonAccessibleObject) as EditorButtonBase.EditorButtonBaseAccessibleObject;
			if (buttonAO == null)
				return;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject editorAO = buttonAO.InternalParent;
			if (editorAO == null)
				return;

			// If edit mode cannot be entered, the state is left untouched.
			if (!editorAO.EnterEditMode())
				return;

            switch (this.DisplayStyle)
            {
                case StateButtonDisplayStyle.StateButtonTriState:
                case StateButtonDisplayStyle.CheckBoxTriState:
                    // Tri-state styles cycle through all three states with CalculateNextState.
                    this.CheckState = Infragistics.Win.CheckEditor.CalculateNextState(this.CheckState, true);
                    break;

                case StateButtonDisplayStyle.StateButton:
                case StateButtonDisplayStyle.CheckBox:
                case StateButtonDisplayStyle.RadioButton:
                    // Two-state styles flip Checked; from Indeterminate, Checked is true, so the
                    // result is Unchecked.
                    this.Checked = !this.Checked;
                    break;
            }
        }

		#endregion // DoDefaultAction

		#region Events

		#region InitializeCheckState

		/// <summary>
		/// Occurs when the associated ultra editor needs to determine the state button's initial checkstate.
		/// </summary>
		/// <seealso cref="System.ComponentModel.ISupportInitialize"/>
		/// <seealso cref="UltraCheckEditor.InitializeCheckState"/>
		/// <seealso cref="UltraCheckEditor.CheckState"/>
		protected virtual void OnInitializeCheckState( InitializeCheckStateEventArgs e )
		{
			if ( null != this.initializeDelegate )
				initializeDelegate( this, e );
		}

		/// <summary>
		/// Gives code outside the class a way to raise InitializeCheckState through the overridable
		/// OnInitializeCheckState.
		/// </summary>
		internal void InvokeInitializeCheckState( InitializeCheckStateEventArgs e )
		{
			this.OnInitializeCheckState( e );
		}

		/// <summary>
		/// Event initializes the state button
		/// </summary>
		public event InitializeCheckStateEventHandler InitializeCheckState
		{
			add
			{
				// The first handler is stored directly and later ones are combined; removal is
				// skipped when nothing is attached.
				if ( null == this.initializeDelegate )
				{
					initializeDelegate = value;
				}
				else
				{
					this.initializeDelegate += value;
				}
			}
			remove
			{
				if ( null != this.initializeDelegate )
				{
					initializeDelegate -= value;
				}
			}
		}


		#endregion InitializeCheckState

		#region AfterCheckStateChanged

		/// <summary>
		/// Event triggered after the checkstate has been changed.
		/// </summary>
		public event EditorButtonEventHandler AfterCheckStateChanged
		{
			add
			{
				// Same add and remove pattern as InitializeCheckState, for the after-change
				// handlers.
				if ( null == this.afterCheckStateChanged)
				{
					afterCheckStateChanged = value;
				}
				else
				{
					this.afterCheckStateChanged += value;
				}
			}
			remove
			{
				if ( null != this.afterCheckStateChanged )
				{
					afterCheckStateChanged -= value;
				}
			}
		}
		#endregion AfterCheckStateChanged

		#region BeforeCheckStateChanged

		/// <summary>
		/// Event triggered before the checkstate has been changed.
		/// </summary>
		public event BeforeCheckStateChangedEventHandler BeforeCheckStateChanged
		{
			add
			{
				// Same add and remove pattern, for the handlers that may cancel or replace a
				// pending state.
				if ( null == this.beforeCheckStateChanged)
				{
					beforeCheckStateChanged = value;
				}
				else
				{
					this.beforeCheckStateChanged += value;
				}
			}
			remove
			{
				if ( null != this.beforeCheckStateChanged )
				{
					beforeCheckStateChanged -= value;
				}
			}
		}
		#endregion BeforeCheckStateChanged

		#region OnAfterCheckStateChanged

		/// <summary>
		/// Fires the AfterCheckStateChanged event.
		/// </summary>
		/// <param name="e">The EditorButtonEventArgs</param>
		protected internal virtual void OnAfterCheckStateChanged(EditorButtonEventArgs e)
		{

			// Raised by the internal InitCheckState overload after the state is stored.
			if (this.afterCheckStateChanged != null)
				this.afterCheckStateChanged( this, e );
		}

		#endregion OnAfterCheckStateChanged

		#region OnBeforeCheckStateChanged

		/// <summary>
		/// Fires the BeforeCheckStateChanged event.
		/// </summary>
		/// <param name="e">An OnBeforeCheckStateChangedEventArgs.</param>
		protected internal virtual void OnBeforeCheckStateChanged(BeforeCheckStateChangedEventArgs e)
		{
			// Raised before the state is stored; handlers see the proposed state and can set
			// Cancel.
			if (this.beforeCheckStateChanged != null)
				this.beforeCheckStateChanged( this, e );    
		}

		#endregion OnBeforeCheckStateChanged

		#endregion Events
    }
}
