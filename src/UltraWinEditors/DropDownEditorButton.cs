using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// The base class for editor buttons which provide dropdown functionality in their UIElement's.
    /// </summary>
    /// <seealso cref="DropDownEditorButton"/>
    public abstract class DropDownEditorButtonBase : Infragistics.Win.UltraWinEditors.EditorButton
	{
		#region Private Members

		private DefaultableBoolean rightAlignDropDown;

		private Infragistics.Win.UltraWinEditors.EditorButtonEventHandler afterCloseUpDelegate;
		private Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler beforeDropDownDelegate;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="EditorButton"/> instance.
		/// </summary>
		protected DropDownEditorButtonBase()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="EditorButton"/> instance.
		/// </summary>
		/// <param name="key">The key of the created button.</param>
		protected DropDownEditorButtonBase(string key) : base(key)
		{
		}

		#endregion

		#region RightAlignDropDown
        /// <summary>
		/// Gets or sets a value indicating whether the dropdown's right edge should be aligned with the editor button when dropped down.
		/// </summary>
		/// <value>
		/// A <see cref="DefaultableBoolean"/> enumerator:
		///		<list type="table">
		///			<item>
		///				<term><b>True, Default</b></term> 
		///				<description>Aligns the right edge of the dropdown with the right edge of a button which is aligned to the right side of the bounding rect otherwise it aligns it to the left.</description>
		///			</item>
		///			<item>
		///				<term><b>False</b></term> 
		///				<description>Aligns the left edge of the dropdown with the left edge of the editor button.</description>
		///			</item>
		///		</list>
		/// </value>
		/// <exception cref="ArgumentException"/>
		/// <remarks>
		/// <p class="body">The <see cref="RightAlignDropDown"/> property determines where the dropdown is positioned relative to the EditorButton that was clicked.</p>
		/// </remarks>
		[LocalizedDescription("LD_DropDownEditorButtonBase_P_RightAlignDropDown")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean RightAlignDropDown
		{
			get
			{
				return this.rightAlignDropDown;
			}
			set
			{
				// The equality check comes before validation, so assigning the current value never
				// throws or notifies.
				if (value == this.rightAlignDropDown)
					return;

				// InvalidEnumArgumentException derives from ArgumentException, which matches the
				// documented exception.
				if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.rightAlignDropDown = value;

				this.NotifyPropChange(EditorButtonPropertyId.RightAlignDropDown);
			}
		}
		#endregion //RightAlignDropDown

		#region IsDroppedDown
		/// <summary>
		/// Indicates whether the associated (owning) editor's dropdown button is dropped down.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract bool IsDroppedDown
		{
			get;
		}

		#endregion //IsDroppedDown

		#region AccessibleRole
        //	Accessibility

		protected override AccessibleRole AccessibleRole { get { return AccessibleRole.ButtonDropDown; } }

		#endregion // AccessibleRole

		#region GetDefaultAction

		/// <summary>
		/// Returns the default action to be performed for a specified editor button's accessible object.
		/// </summary>
		/// <param name="buttonAccessibleObject">An editor button's accessible object.</param>
		protected override string GetDefaultAction(System.Windows.Forms.AccessibleObject buttonAccessibleObject)
		{
			EditorButtonBase.EditorButtonBaseAccessibleObject buttonAO = AccessibleObjectWrapper.FromAccessibleObject(buttonAccessibleObject) as EditorButtonBase.EditorButtonBaseAccessibleObject;
			// Null means no default action when the accessible object cannot be resolved to an
			// editor button inside an editor.
			if (buttonAO == null)
				return null;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject editorAO = buttonAO.InternalParent;
			if (editorAO == null)
				return null;

			// The close-up action is reported only while the editor is in edit mode and dropped
			// down. In every other state the drop-down action is offered.
			return editorAO.IsInEditMode && this.IsDroppedDown ? SR.GetString("AccessibleActionCloseUp") : SR.GetString("AccessibleActionDropDown");
		}

		#endregion // GetDefaultAction

		#region InitializeFrom
		protected internal override void InitializeFrom(Infragistics.Win.UltraWinEditors.EditorButtonBase button)
        {
            base.InitializeFrom(button);

			DropDownEditorButtonBase copy = button as DropDownEditorButtonBase;
			if (copy == null)
				return;

			// The field is copied directly, so no property change notification is raised during
			// initialization.
			this.rightAlignDropDown = copy.rightAlignDropDown;
		}
		#endregion //InitializeFrom

		#region OnAfterCloseUp
		/// <summary>
		/// Called when the associated editor's dropdown control is closed up.
		/// </summary>
		/// <param name="e">An <see cref="EditorButtonEventArgs"/> object containing information about the event.</param>
		protected virtual void OnAfterCloseUp(EditorButtonEventArgs e)
		{
			if (null != this.afterCloseUpDelegate)
				this.afterCloseUpDelegate(this, e);
		}
		#endregion //OnAfterCloseUp

		#region OnBeforeDropDown
		/// <summary>
		/// Called just before the associated editor's dropdown control is dropped down.
		/// </summary>
		/// <param name="e">A <see cref="BeforeEditorButtonDropDownEventArgs"/> object containing information about the event.</param>
		protected virtual void OnBeforeDropDown(BeforeEditorButtonDropDownEventArgs e)
		{
			if (null != this.beforeDropDownDelegate)
				this.beforeDropDownDelegate(this, e);
		}
		#endregion //OnBeforeDropDown

        #region CalculatePreferredSize
        protected override Size CalculatePreferredSize(EditorButtonInfo buttonInfo)
		{
            Size size = base.CalculatePreferredSize(buttonInfo);
			// Ten extra width units are added only when text or an image is shown. For example, a
			// base width of 20 becomes 30, and a glyph-only button keeps its base size.
			if (this.HasText || this.HasImage)
				size.Width += 10;

			return size;
        }
        #endregion CalculatePreferredSize

        #region DoDefaultAction
		
		protected override void DoDefaultAction(System.Windows.Forms.AccessibleObject buttonAccessibleObject)
		{
			EditorButtonBase.EditorButtonBaseAccessibleObject buttonAO = AccessibleObjectWrapper.FromAccessibleObject(buttonAccessibleObject) as EditorButtonBase.EditorButtonBaseAccessibleObject;
			if (buttonAO == null)
				return;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject editorAO = buttonAO.InternalParent;
			if (editorAO == null)
				return;

			if (editorAO.IsInEditMode && this.IsDroppedDown)
			{
				this.CloseUp();
			}
			else
			{
				// DropDown throws outside edit mode, so edit mode is entered first. If the editor
				// refuses, nothing happens.
				if (!editorAO.EnterEditMode())
					return;

				this.DropDown();
			}
		}

		#endregion // DoDefaultAction

		#region Events

		#region AfterCloseUp
		/// <summary>
		/// Occurs after the dropdown part of the editor has been closed up.
		/// </summary>
		public event EditorButtonEventHandler AfterCloseUp
		{
			add
			{
				if (null == this.afterCloseUpDelegate)
				{
					this.afterCloseUpDelegate = value;
				}
				else
				{
					this.afterCloseUpDelegate += value;
				}
			}
			remove
			{
				if (null != this.afterCloseUpDelegate)
				{
					this.afterCloseUpDelegate -= value;
				}
			}
		}
		#endregion //AfterCloseUp

		#region BeforeDropDown
		/// <summary>
		/// Occurs before an editor drops down its dropdown control.
		/// </summary>
		public event BeforeEditorButtonDropDownEventHandler BeforeDropDown
		{
			add
			{
				if (null == this.beforeDropDownDelegate)
				{
					this.beforeDropDownDelegate = value;
				}
				else
				{
					this.beforeDropDownDelegate += value;
				}
			}
			remove
			{
				if (null != this.beforeDropDownDelegate)
				{
					this.beforeDropDownDelegate -= value;
				}
			}
		}
		#endregion //BeforeDropDown

		/// <summary>
		/// Hides the associated dropdown control.
		/// </summary>
		public abstract void CloseUp();

		/// <summary>Returns a copy of the object</summary>
		public abstract override object Clone();

		/// <summary>
		/// Drops down the associated dropdown control.
		/// </summary>
		public abstract void DropDown();

		protected abstract override System.ComponentModel.Design.Serialization.InstanceDescriptor CreateInstanceDescriptor(System.ComponentModel.ITypeDescriptorContext context);
		#endregion // Events
	}

    /// <summary>
    /// Class for the editor buttons that provide dropdown functionality in their UIElement's.
    /// </summary>
    /// <seealso cref="DropDownEditorButtonBase"/>
    public class DropDownEditorButton : Infragistics.Win.UltraWinEditors.DropDownEditorButtonBase
		{
		#region Private Members
		private System.Windows.Forms.Control control;
		private bool isDroppedDown = false;
		#endregion //Private Members

		#region Constructors
		/// <summary>
		/// Initializes a new <see cref="EditorButton"/> instance.
		/// </summary>
		public DropDownEditorButton()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="EditorButton"/> instance.
		/// </summary>
		/// <param name="key">The key of the created button.</param>
		public DropDownEditorButton(string key) : base(key)
		{
		}
		#endregion // Constructors

		#region Control
		/// <summary>
		/// Gets or sets the <see cref="Control"/> which provides the dropdown functionality when this button is clicked.
		/// </summary>
		/// <value>
		/// A reference to the <see cref="Control"/> which is hosted in the dropdown portion of the button.
		/// </value>
		/// <remarks>
		/// <p class="body">Indicates the control to be displayed when the corresponding EditorButton is clicked by the user.</p>
		/// </remarks>
		/// <exception cref="System.InvalidOperationException">
		/// Thrown when the property is changed while the control is dropped down.
		/// </exception>
		[LocalizedDescription("LD_DropDownEditorButton_P_Control")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(null)]
		public System.Windows.Forms.Control Control
		{
			get
			{
				return this.control;
			}
			set
			{
				if (this.control == value)
					return;

				// Swapping the control while it is shown would leave the manager and the static
				// table holding the old one.
				if (this.isDroppedDown)
					throw new System.InvalidOperationException("The 'Control' property cannot be changed while the control is dropped down.");

				this.control = value;

				// The newly assigned control is hidden so it does not appear in its parent until
				// it is dropped down.
				HideControl( this.Control );

				this.NotifyPropChange(EditorButtonPropertyId.Control);
			}
		}
		#endregion //Control

		#region IsDroppedDown
		/// <summary>
		/// Indicates whether the associated control is dropped down.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsDroppedDown
		{
			get
			{
				return this.isDroppedDown
							? true
							: false;
			}
		}
		#endregion //IsDroppedDown

		#region Clone
		/// <summary>
		/// Creates and returns a copy of this object.
		/// </summary>
		public override object Clone()
		{
			DropDownEditorButton copy = new DropDownEditorButton();
			copy.InitializeFrom(this);
			return copy;
		}
		#endregion //Clone

		#region InitializeFrom
		protected internal override void InitializeFrom(Infragistics.Win.UltraWinEditors.EditorButtonBase button)
		{
			base.InitializeFrom(button);

			DropDownEditorButton copy = button as DropDownEditorButton;
			if (copy == null)
				return;

			// The same Control instance is shared with the source, not copied. isDroppedDown is
			// not copied, so a clone starts closed.
			this.control = copy.control;		
		}
		#endregion
								 
		#region CreateInstanceDescriptor

		protected override System.ComponentModel.Design.Serialization.InstanceDescriptor CreateInstanceDescriptor(System.ComponentModel.ITypeDescriptorContext context)
		{
			System.Type type = typeof(DropDownEditorButton);
			
			// A null or empty key uses the parameterless constructor, so the generated code never
			// passes an empty key.
			if (this.Key != null && this.Key.Length > 0)
			{
				System.Reflection.ConstructorInfo info = type.GetConstructor(new System.Type[] {typeof(string)} );
				// Passing false marks the descriptor incomplete, so serialization still writes the
				// remaining properties after the constructor call.
				return new InstanceDescriptor(info, new object[] { this.Key }, false);
			}
			else
			{
				System.Reflection.ConstructorInfo info = type.GetConstructor(new System.Type[0]);
				return new InstanceDescriptor(info, new object[0], false);
			}
		}

		#endregion // CreateInstanceDescriptor

		#region CloseUp
		/// <summary>
		/// Hides the associated <see cref="Control"/>.
		/// </summary>
		public override void CloseUp()
		{
			if (!this.isDroppedDown)
				return;

			// The flag is cleared before closing. OnCloseUp, called back by the manager, clears it
			// again and also unregisters the control and raises AfterCloseUp.
			this.isDroppedDown = false;

			if (null != this.Editor)
			{
				EmbeddableUIElementBase elementBeingEdited = this.Editor.ElementBeingEdited;

				if (null != elementBeingEdited)
				{
					System.Windows.Forms.Control editControl = elementBeingEdited.Owner.GetControl(elementBeingEdited.OwnerContext);
					DropDownManager.CloseDropDown(editControl);
				}
			}
		}
		#endregion //CloseUp

		#region DropDown
		/// <summary>
		/// Drops down the associated <see cref="Control"/>.
		/// </summary>
		public override void DropDown()
		{
			if (this.isDroppedDown)
				return;

			if (null == this.Editor || null == this.Control)
				return;

			// Precondition: callers must enter edit mode first, as DoDefaultAction does. A missing
			// editor or Control is a silent no-op instead.
			if ( !this.Editor.IsInEditMode )
				throw new System.InvalidOperationException("The associated editor must be in edit mode to be dropped down.");

			EmbeddableUIElementBase editorElement = this.Editor.ElementBeingEdited;

			if (null != editorElement)
			{
				System.Windows.Forms.Control ownerControl = editorElement.Owner.GetControl(editorElement.OwnerContext);

				// A disposed or disposing host cannot show a dropdown, so the call quietly does
				// nothing.
				if (null == ownerControl || ownerControl.IsDisposed || ownerControl.Disposing)
					return;

				System.Drawing.Rectangle bounds = editorElement.Rect;

				System.Drawing.Rectangle screenRect = ownerControl.RectangleToScreen(bounds);

				// indicates whether to align the right edge of the dropdown
				// with its corresponding editor button
				bool alignRightEdge;

				if ( this.RightAlignDropDown == DefaultableBoolean.False )
					alignRightEdge = false;
				else
				{
					EmbeddableEditorButtonBase buttonEditor = this.Editor as EmbeddableEditorButtonBase;
					// Default is treated like True. A button on the right side of the editor
					// aligns right, one on the left aligns left. An editor that isn't an
					// EmbeddableEditorButtonBase always aligns right.
					alignRightEdge = buttonEditor == null ? true : buttonEditor.ButtonsRight.Contains( this );
				}

				Point dropDownLocation;

				// Both corners use screenRect.Bottom, so the dropdown is anchored below the editor
				// element, not below the button.
				if (alignRightEdge)
					dropDownLocation = new Point(screenRect.Right, screenRect.Bottom);
				else
					dropDownLocation = new Point(screenRect.Left, screenRect.Bottom);

				BeforeEditorButtonDropDownEventArgs beforeDropDownEventArgs = new BeforeEditorButtonDropDownEventArgs( this, editorElement.Owner, editorElement.OwnerContext, dropDownLocation );

				this.OnBeforeDropDown( beforeDropDownEventArgs );

				if ( beforeDropDownEventArgs.Cancel )
					return;

				// make sure the editor is still in edit mode and
				// it's element being edited is the same 
				// because the event could conceivably change things
				if ( null == this.Editor
					|| this.Editor.ElementBeingEdited != editorElement )
					return;

				// DropDownManager.DropDown receives the handler's possibly changed Location, while
				// screenRect (the editor element's bounds in screen coordinates) is passed
				// separately, and the control keeps its own Size.
				DropDownManager.DropDown(ownerControl, this.Control, null, new EventHandler(this.OnCloseUp)
					, screenRect, this.Control.Size, beforeDropDownEventArgs.Location, alignRightEdge, true, true, true, DropDownPosition.BelowExclusionRect);

				// check if it was successfully dropped
				//
				this.isDroppedDown = (this.Control != null && DropDownManager.IsDroppedDown(ownerControl));

				if (this.isDroppedDown)
				{
					// The control is registered before it gets focus, so FromControl can already
					// map it back to this button while focus moves into it.
					AddToDropDownList(this, this.control);
					this.Control.Focus();
				}
			}
		}
		#endregion DropDown

		#region OnCloseUp
		//Generic EventHandler for handling the CloseUp event.
		private void OnCloseUp(object sender, EventArgs e)
		{
			// This runs however the dropdown closes, so it is where the static table entry is
			// removed. Leaving it out would let FromControl return this button after close.
			this.isDroppedDown = false;

			RemoveFromDropDownList(this, this.control);

			EmbeddableUIElementBase elementBeingEdited = null;

			// The event args carry a null owner and context when the editor is no longer in edit
			// mode.
			if (null != this.Editor && this.Editor.IsInEditMode)
				elementBeingEdited = this.Editor.ElementBeingEdited;

			this.OnAfterCloseUp( new EditorButtonEventArgs( this, elementBeingEdited == null ? null : elementBeingEdited.Owner, elementBeingEdited == null ? null : elementBeingEdited.OwnerContext ) );
		}
		#endregion OnCloseUp
		
		#region AddToDropDownList
		//AddToDropDownList - adds the DropDownEditorButton and control to the private hashtable
		private static void AddToDropDownList(DropDownEditorButton button, System.Windows.Forms.Control droppedDownControl)
		{
			// Hashtable.Add throws on a duplicate key, so one Control can be registered by only
			// one dropped-down button at a time.
			DropDownList.Add(droppedDownControl, button);
		}
		#endregion AddToDropDownList

		#region RemoveFromDropDownList
		//RemoveFromDropDownList - remove the Control from the private hashtable
		private static void RemoveFromDropDownList(DropDownEditorButton button, System.Windows.Forms.Control droppedDownControl)
		{
			// Hashtable.Remove on a key that is absent does nothing, so a repeated close is
			// harmless.
			DropDownList.Remove(droppedDownControl);
		}
		#endregion RemoveFromDropDownList

		#region DropDownList - Retrieve the Control/DropDownList hashtable
		//DropDownList property. Retrieves the hashtable containing the 
		// control and DropDownEditorButton
		private static System.Collections.Hashtable DropDownList
		{
			get
			{
				if(dropDownTable == null)
				{
					// Created lazily with a small capacity. The table is static and shared by
					// every DropDownEditorButton in the process.
					dropDownTable = new Hashtable(4);
				}

				return dropDownTable;
			}
		}
		#endregion DropDownList

		#region FromControl - get the button that the control is part of
		/// <summary>
		/// Returns the button that the control passed is a part of.
		/// </summary>
		/// <param name="control">The control to check.</param>
		public static DropDownEditorButton FromControl(System.Windows.Forms.Control control)
		{
			// The field is tested before the property so a lookup never creates the table.
			if (dropDownTable != null && DropDownList.Count > 0)
			{
				ICollection keys = dropDownTable.Keys;

				// The first key that is the control or one of its ancestors wins. Hashtable order
				// is unspecified, so overlapping registrations give no guaranteed result.
				foreach (System.Windows.Forms.Control dropDownControl in keys)
				{
					if (control == dropDownControl
						||
						DropDownManager.IsChildControl(dropDownControl, control)
						)
					{
						DropDownEditorButton button = DropDownList[dropDownControl] as DropDownEditorButton;
						return (button);
					}
				}
			}

			return (null);
		}

		#endregion

		#region HideControl
		private static void HideControl( Control control )
		{
			if ( null == control )
				return;

			// Going through TypeDescriptor lets a property descriptor registered for Visible, such
			// as a designer's shadow property, receive the change. Otherwise the control's own
			// property is set.
			System.ComponentModel.PropertyDescriptorCollection propDescs = System.ComponentModel.TypeDescriptor.GetProperties( control );

			System.ComponentModel.PropertyDescriptor propDesc = null == propDescs ? null : propDescs[ "Visible" ];

			if ( null != propDesc )
				propDesc.SetValue( control, false );
			else
				control.Visible = false;
		}
		#endregion // HideControl

		#region DropDownList HashTable
		//Maintain a hashtable of the DropDownEditorButtons and the controls that should be displayed as the dropdown control
		private static System.Collections.Hashtable dropDownTable = null;
		#endregion
     }
}
