#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;
#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// EditorWithTextAndDropDownBase class providese an EditorWithTextBase w/ drop-down buttons.
	/// </summary>
	public abstract class EditorWithTextAndDropDownBase : EditorWithText, IEmbeddableTextBoxListener
	{		
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="EditorWithTextAndDropDownBase"/>.
		/// </summary>
		protected EditorWithTextAndDropDownBase() : base() { }

		/// <summary>
		/// Initializes a new <see cref="EditorWithTextAndDropDownBase"/>.
		/// </summary>
		/// <param name="defaultOwner">The default owner of the editor.</param>
		protected EditorWithTextAndDropDownBase(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		#endregion // Constructors

		#region Private Non-Static Members

		/// <summary>
		/// Width GetSize uses for the ideal drop-down size, that is, when neither full nor
		/// valueOnly is requested.
		/// </summary>
		private const int idealDropWidth = 121;

		/// <summary>
		/// Default for <see cref="SetFocusToEditControlOnCloseUp"/>.
		/// </summary>
		private bool setFocusToEditControlOnCloseUp = true;

		/// <summary>
		/// DropDown_CloseUp event handler.
		/// </summary>
		private EventHandler closeUpEventHandler = null;

		private ButtonAlignment buttonAlignment = Infragistics.Win.ButtonAlignment.Right;

		private bool includeDropDownButton = true;

		#endregion // Private Non-Static Members

		#region Abstract Methods

		/// <summary>
		/// Property: The control that should given to the dropDownManager when a dropdown button is pressed.
		/// </summary>
		protected abstract System.Windows.Forms.Control ControlToDrop
		{
			get;
		}

		/// <summary>
		/// Property: returns the value to be stored in control to DropValue.
		/// </summary>
		protected abstract object ControlToDropValue
		{
			get;
		}

		/// <summary>
		/// Property: returns true if we should commit the ControlToDropValue.
		/// </summary>
		protected abstract bool ShouldCommitControlToDropValue
		{
			get;
		}

		/// <summary>
		/// CreateEmbeddableUIElement: Returns the derived class specific UIElement.
		/// </summary>
		/// <param name="parentElement">Parent Element.</param>
		/// <param name="owner">The owner of the embeddable UI element to create.</param>
		/// <param name="ownerContext">The owner context of the embeddable UI element to create.</param>
		/// <param name="includeEditElements">Specifies whether elements of the embeddable UI element which are only active when the editor is active should get created, too.</param>
		/// <param name="reserveSpaceForEditElements">Specifies whether space for elements of the embeddable UI element which are only active when the editor is active should be reserved even when those elements are not present.</param>
		/// <param name="drawOuterBorders">Specifies whether the embeddable UI element should draw its outer borders.</param>
		/// <param name="isToolTip">Specifies whether the embeddable element is going to get displayed as part of a tooltip.</param>
		/// <returns>Returns the editor specific UIElement.</returns>
		protected abstract EditorWithTextAndDropDownUIElementBase CreateEmbeddableUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip);

		#endregion // Abstract Methods

		#region Overridden Base Class Methods

        #region CanFocus

        /// <summary>
        /// Determines whether the control can receive focus.
        /// </summary>
        public override bool CanFocus
        {
            get { return true; }
        }
        #endregion CanFocus

		#region Focused

		/// <summary>
		/// Returns true if the editor is both in edit mode and focused.
		/// </summary>
		public override bool Focused
		{
			get 
			{ 
				// Outside edit mode this is false even if the text box happens to have focus.
				if (!this.IsInEditMode)
					return false;

				return ((Control)TextBox).Focused; 
			}
		}

		#endregion // Focused

		#region Focus

		/// <summary>
		/// Attempts to focus the editor.
		/// </summary>
		/// <returns>Returns true if the editor is focused.</returns>
		/// <remarks>
		/// <p class="body">For the <b>Focus</b> method to succeed, the editor must be in edit mode and the 
		/// <see cref="Control.CanFocus"/> property of the associated control must be true.
		/// When the editor is not active, the method will always return false.</p>
		/// </remarks>
		/// <seealso cref="Focused"/>
		/// <seealso cref="EnterEditMode"/>
		/// <seealso cref="ExitEditMode"/>
		/// <seealso cref="Control.Focus"/>
		public override bool Focus()
		{
			if (!this.IsInEditMode)
				return false;

			// Focus is set through the text box with validation. Outside edit mode the method
			// returns false without trying.
			return TextBox.SetFocusWithValidation();
		}

		#endregion // Focus

		#region IsValid

		/// <summary>
		/// Returns true if the current editor value is valid.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				// Reading IsValid outside edit mode throws rather than returning false.
				if (!this.IsInEditMode)
					throw new ArgumentException(SR.GetString("LE_ArgumentException_14")); 

				bool isValid = base.IsValid;

				// If property wasn't valid, check if we have set the editor value
				//
				if (!isValid)
				{
					// Without a data filter handling the conversion, an editor value
					// makes the editor valid.
					//
					if (this.DataFilter == null || this.dfCache.CanHandle[3] != DefaultableBoolean.True)
					{
						if (this.EditorValue != null)
							isValid = true;
					}
				}

				return isValid;
			}
		}

		#endregion // IsValid

		#region CurrentEditText

		/// <summary>
		/// Returns the current text of the editor. This may differ from what the DisplayText property returns
		/// since the contents of the edit control only gets applied when the editor commits the value.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				if (!IsInEditMode)
					throw new System.InvalidOperationException(SR.GetString("LE_InvalidOperationException_138"));

				// This is the live text box text, which may not have been committed to the value
				// yet.
				return ((Control)TextBox).Text;
			}
		}

		#endregion // CurrentEditText

		#region ShouldSelectAllTextOnFocus

		/// <summary>
		/// Returns false; the text is not selected when the editor gets the focus.
		/// </summary>
		internal protected override bool ShouldSelectAllTextOnFocus
		{
			get { return false; }
		}

		#endregion //ShouldSelectAllTextOnFocus	

		#region SupportsAutoSizeEdit

		/// <summary>
		/// Returns true if the editor supports autosize in the UltraGrid edit cell.
		/// </summary>
		public override bool SupportsAutoSizeEdit
		{ 
			get { return false; }
		}

		#endregion // SupportsAutoSizeEdit

		#region SupportsDropDown

		/// <summary>
		/// Indicates whether the EditorWithTextAndDropDownBase has dropdown support
		/// </summary>
		public override bool SupportsDropDown
		{
			get { return true; }
		}

		#endregion // SupportsDropDown

		#region SupportsSelectableText

		/// <summary>
		/// True if the edit control supports selectable text when the editor is not in edit mode.
		/// </summary>
		public override bool SupportsSelectableText
		{
			get { return true; }
		}

		#endregion // SupportsSelectableText		

		#endregion Overridden Base Class Methods

		#region IEmbeddableTextBoxListener Implementation

		void IEmbeddableTextBoxListener.OnTextChanged()
		{
			bool ignoreChange;
			// Run the text through the data filter from display to editor. The ignoreChange result
			// decides whether that filtered value or the raw text box text becomes EditorValue.
			object val = GetDataFilteredDestinationValue(ConversionDirection.DisplayToEditor, out ignoreChange, ElementBeingEdited.Owner, ElementBeingEdited.OwnerContext);

			if ( !ignoreChange )
				val = ((Control)this.TextBox).Text;
		
			// Call EditorValue so that we do not have to worry about setting the TextDisplayState.
			//
			this.EditorValue = val;

			// ValueChanged is raised on every text change, after EditorValue has been assigned.
			RaiseValueChangedEvent();

		}
        
		void IEmbeddableTextBoxListener.OnLeave()
		{
			// We need to close up the dropdown, if its dropped down.
			//
			if (this.IsDroppedDown == true)
			{
				// Close an open drop-down when the text box loses focus, so it is not left showing
				// after the editor has been left.
				this.CloseUp();
			}
		}

		void IEmbeddableTextBoxListener.OnKeyDown(KeyEventArgs e)
		{
			this.OnEmbeddableTextBoxListenerKeyDown(e);
		}

		void IEmbeddableTextBoxListener.OnKeyUp(KeyEventArgs e)
		{
			
		}

		void IEmbeddableTextBoxListener.OnMouseWheel(MouseEventArgs e)
		{
			
		}

		#endregion //IEmbeddableTextBoxListener Implementation

		#region Owner Handlers

		/// <summary>
		/// Called when an owner's KeyDown event fires. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnOwnerKeyDown(object sender, KeyEventArgs e)
		{
			if (!this.IsInEditMode)
				return;

			// Owner key events go through the same path as key events from the text box. Nothing
			// happens outside edit mode.
			IEmbeddableTextBoxListener ilistener = this as IEmbeddableTextBoxListener;
			ilistener.OnKeyDown(e);
		}

		/// <summary>
		/// Called when an owner's KeyUp event fires. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnOwnerKeyUp(object sender, KeyEventArgs e)
		{
			if (!this.IsInEditMode)
				return;
		}

        #endregion // Owner Handlers

        #region Internal Methods

        /// <summary>
		/// Invoked after an editor has entered edit mode and after its EditorWithTextBaseUIElement has been displayed.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
            // Also dirty the other child elements so the child elements
            // get updated when the UI is displayed.
            //
            this.ElementBeingEdited.DirtyChildElements(true);

			// Base class will handle firing the event now.
			//
			base.OnAfterEnterEditMode();
		}

		#endregion // Internal Methods

		#region GetSize

		/// <summary>
		/// Returns the width and height of the editor.
		/// </summary>
		/// <param name="owner">The EmbeddableEditorOwnerBase for which the size should be calculated.</param>
		/// <param name="ownerContext">The owner context for which the size should be calculated.</param>
		/// <param name="valueOnly">True to return the size of just the embeddable UI element. False to return the size of the embeddable UI element plus any edit elements (like spin buttons, drop-down buttons, etc.).</param>
		/// <param name="full">True to return the full size of the editor-with-dropdown based on current value, font, etc... False to return the ideal size in drop-down mode.</param>
		/// <param name="includeBorders">True to include borders in the calculated size.</param>
		/// <param name="maxTextWidth">The maximum possible text width which can exist when height is calculated. This is typically based on the column width in the context of a ValueList or UltraGridColumn.</param>
		/// <returns>Returns the width and height of the editor.</returns>
		public override Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth)
		{
			// Get the computed size w/ the above defined flags applied.
			// 
			Size size = this.InternalGetSize(owner, ownerContext, valueOnly, full, false, maxTextWidth, false, false);
			// Owner borders are added only when asked for. Without them, the Office style padding
			// below makes up for the area around the buttons.
			if (includeBorders)
				this.AdjustSizeForOwnerBorders(owner, ownerContext, ref size);

			EmbeddableElementDisplayStyle displayStyle = owner.GetDisplayStyle(ownerContext);
			// If no borders are included, we want to tack on two extra pixels around the edit
			// control itself to compensate for the lack of the area around The DropDown/Spin buttons.
			//
			if (!includeBorders)
			{
				if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
				{
					size.Height += 4;
					size.Width += 4;
				}
				else if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP || displayStyle == EmbeddableElementDisplayStyle.Office2003)
				{
					size.Height += 2;
					size.Width += 2;
				}
			}

			// When not full, the width is replaced outright, so the style padding above only
			// affects the height. Example: valueOnly is false, padding is 1 and the scroll bar
			// width is 17, giving 121 + 2 + 2 + 17 = 142.
			if (!full)
				size.Width = valueOnly ? 100 : idealDropWidth;

			Size buttonPadding = System.Drawing.Size.Empty;
			owner.GetPadding(ownerContext, out buttonPadding);
			// Padding is applied on both sides; for example, a padding of 3 x 1 adds 6 to the
			// width and 2 to the height.
			size.Width += buttonPadding.Width * 2;
			size.Height += buttonPadding.Height * 2;

			// add one pixel on each side to allow for BorderStyle.FixedSingle & 2-pixel caret
			//
			size.Width += 2;

			// Reserve room for the drop-down button. Its width is taken as the system vertical
			// scroll bar width.
			if (!valueOnly)
				size.Width += System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;

			return size;
		}
		
		#endregion // GetSize	

		#region GetEmbeddableElementType

		/// <summary>
		/// GetEmbeddableElementType: Returns the type of the EmbeddableUIElement.
		/// </summary>
		/// <returns>Returns the type of the EmbeddableUIElement.</returns>
		public override Type GetEmbeddableElementType()
		{
			return typeof( EditorWithTextAndDropDownUIElementBase );
		}

		#endregion // GetEmbeddableElementType

		#region EditorWithTextUIElement

		/// <summary>
		/// Protected read only property. This is a replacement for obtaining the edit dropdown element in one call
		/// rather than via 3 calls by going through the editors element element heirarchy.
		/// </summary>
		protected internal override Infragistics.Win.EditorWithTextUIElement EditorWithTextUIElement
		{ 
			get 
			{
				EditorWithTextUIElement editElement = 
					this.ElementBeingEdited.GetDescendant(typeof(EditorWithTextUIElement))	as EditorWithTextUIElement;

				return editElement; 
			} 
		}

		#endregion // EditorWithTextUIElement

		#region GetEmbeddableElement

		/// <summary>
		/// Returns the embeddable element for the current state of the editor.  
		/// </summary>
		/// <param name="parentElement">Parent for the embeddable element that should get created.</param>
		/// <param name="owner">Owner for which the embeddable element is being obtained.</param>
		/// <param name="ownerContext">Owner context for which the embeddable element is being obtained.</param>
		/// <param name="includeEditElements">Pass true to create the element with child elements that may only be shown when the editor is active.</param>
		/// <param name="reserveSpaceForEditElements">Pass true to create the element with space for child elements that may only be shown when the editor is active.</param>
		/// <param name="drawOuterBorders">Pass true to create the embeddable element with outer borders.</param>
		/// <param name="isToolTip">Pass true to create the embeddable element for the tool tip.</param>
		/// <param name="previousElement">Optional EmbeddabmeUIElement with which the semantics of the new element must be compatible. Can be null.</param>
		/// <returns>The EmbeddableUIElementBase</returns>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			EditorWithTextAndDropDownUIElementBase elem = null;

			// for derived interestion of elements, e.g., between DateTimeEditor and CheckBoxDateTime
			// we will try to use the existing one
			if ( null != previousElement )
			{
				// previousElement is compatible when its type is the embeddable element type or
				// derives from it.
				if ( previousElement.GetType().IsSubclassOf( this.GetEmbeddableElementType() ) || previousElement.GetType() == this.GetEmbeddableElementType() )
				{
					elem = previousElement as EditorWithTextAndDropDownUIElementBase;
				}
			}

			// if the element we were handed is what we need to draw currently we just return it 
			//
			if ( null != previousElement && this.ElementBeingEdited == previousElement )
			{
				// The element currently being edited is always reused, whatever its exact type,
				// after being initialized with the new arguments.
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}
			
			// We will try to use the previous element since we don't need to reallocate and
			// use up as much memory 
			//
			// compatibile previous element is not current, try to recycle its memory
			if ( null != elem && elem.Parent == parentElement && previousElement.GetType() == this.GetEmbeddableElementType() )
			{
				// The elements will get reinitialized when pushed into the cache and then popped out.
				// If we end up just reinitializing the existing element then it will not get
				// reinitialized so this will need to explicitly reinitialize the element.
				//
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement;
			}

			// No reusable element was found, so the derived class creates one.
			return this.CreateEmbeddableUIElement( parentElement, owner, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		#endregion // GetEmbeddableElement

		#region Protected Methods

		/// <summary>
		/// Initializes the control to drop with the current value held onto by the editor.
		/// </summary>
		protected virtual void InitControlToDropValue()
		{

		}

		#endregion // Protected Methods

		#region CloseUpEventHandler

		private EventHandler CloseUpEventHandler
		{
			get
			{
				// The delegate is created once and the same instance is handed to DropDownManager
				// on every drop-down.
				if (this.closeUpEventHandler == null)
				{
					this.closeUpEventHandler = new EventHandler(this.DropDown_CloseUp);
				}

				return this.closeUpEventHandler;
			}
		}

		#endregion // CloseUpEventHandler

		#region Toggle dropdown state by keyboard

		private void ToggleDropDownStateByKeyboard()
		{
			if (this.IsDroppedDown)
			{
				this.CloseUp();
			}
			else if (this.ElementBeingEdited != null)
			{
				// Dropping down needs ElementBeingEdited because DoDropDown dereferences it, so
				// with no element the toggle does nothing.
				this.DropDown();
			}
		}


		#endregion // Toggle dropdown state by keyboard

		#region DropDown_CloseUp

		private void DropDown_CloseUp(object sender, EventArgs e)
		{
			this.CloseUp();
		}


		#endregion // DropDown_CloseUp

		#region DoDropDown

		/// <summary>
		/// Displays the drop down editor portion of the editor.  Note that this is not the same 
		/// as InitValueList which processes the list items of the the DropDown_EmbeddableUIElement.
		/// Returns false if the drop down could not be shown.
		/// </summary>
		/// <returns></returns>
		protected override bool DoDropDown()
		{
			// A disabled or read-only owner never drops down; returning false here leaves the
			// button state untouched.
			if (!this.ElementBeingEdited.Owner.IsEnabled(ElementBeingEdited.OwnerContext) ||
				this.ElementBeingEdited.Owner.IsReadOnly(ElementBeingEdited.OwnerContext) )
				return false;

			// May be null when the element has no drop-down button; every use below is guarded.
			EditorWithTextBaseDropDownButtonUIElement dropDownButton = this.ElementBeingEdited.GetDescendant(typeof(EditorWithTextBaseDropDownButtonUIElement))  as EditorWithTextBaseDropDownButtonUIElement;

			// Push the down button to indicate that it's dropped down. To do this, we are going to
			// push the drop down button even if we did not drop it down, but later, if are not 
			// able to drop it down, we will un-push it.
			// 
			if ( null != dropDownButton )
			{
				// The button is drawn as pushed before the checks below. If the editor is not in
				// edit mode, its state becomes MouseOver and the method returns false without
				// dropping down.
				dropDownButton.Pushed = true;
				dropDownButton.ButtonState = UIElementButtonState.MouseDownAndOver;
			}

			// If we can't get the focus, then bail...
			//
			if (!this.IsInEditMode)
			{
				if ( null != dropDownButton )
					dropDownButton.ButtonState = UIElementButtonState.MouseOver;

				return false;
			}


			// turn off the onlosefocus processing. The user may have moved over to an outlook bar or a panel on an
			// ultratoolbar, both of which do an activate on thir ownercontrol when they are clicked.
			// This will cause the editor to LoseFocus, which will mean that the caret won't be restored automatically.
			// Instead we take over the onlosefocus handling in the dropped down control.
			//
			this.TextBox.DisableOwnerOnLeaveNotification = true;

			// Calculate the rectangles to drop the editor from.
			//
			// Calculate the bottom right point of the element from which the drop down is positioned.
			//
			Point p = this.ElementBeingEdited.Control.PointToScreen(new Point(this.ElementBeingEdited.Rect.Right, this.ElementBeingEdited.Rect.Bottom));
			// Drop two pixels below the bottom-right corner of the edited element so the dropped
			// control does not overlap its lower edge.
			p.Y += 2;

			// for smart Embeddable, need to exclude the outer borders when displaying it in a drop down
			// as this will screw up the look in some styles.  This will also allow clicking to toggle the
			// dropdown open & closed.  This will also make the excluded region match the listbox's region
			// in the vaue list and in the combo
			//
			Rectangle r= this.ElementBeingEdited.Control.RectangleToScreen( this.ElementBeingEdited.RectInsideBorders);

			// Load the control with the current editor value before it is shown, so it never
			// appears with stale content.
			this.InitControlToDropValue();

			// Drop the dropdown... pass in the container corontol ofthe editor as the parent.
			DropDownManager.DropDown( this.ElementBeingEdited.Control,
				this.ControlToDrop,
				this.TextBox, 
				this.CloseUpEventHandler, r, 
				this.ControlToDrop.Size,
				p, true, true, true, false,
				DropDownPosition.BelowExclusionRect);

			((TextBoxBase)this.TextBox).SelectAll();

			// Set the down button's state back...
			//
			if ( null != dropDownButton )
				dropDownButton.ButtonState = 0;

			// dirty the child elements
			//
			this.ElementBeingEdited.DirtyChildElements(true);

			return true;
		}

		#endregion // DoDropDown

		#region DoCloseUp

		/// <summary>
		/// Closes up the drop down portion of the editor.
		/// </summary>
		protected override void DoCloseUp()
		{
			// turn off the SetFocus call when we're in a form thats going to be closed.
			// This way we leave the control in -tab- focused mode and the underlying control (the grid)
			// will map any keyboard messages we eat here to the control.
			//
			bool okToSetFocusToEditor = true; 
			Form activeForm;
			Form parentForm;
						
			try
			{
				// we want the Active Window. SystemInformation.ActiveWindow returns the control that
				// has focus which is not neccessairly a form. Other controls can also get activated
				activeForm = Form.ActiveForm;
				// Any exception from Form.ActiveForm or the parent lookup is swallowed, and
				// okToSetFocusToEditor then stays true.
				parentForm = UltraControlBase.GetParentForm( this.ElementBeingEdited.Owner.GetControl( this.ElementBeingEdited.OwnerContext ) );

				// Focus goes back to the editor only when its owner's form is the active form.
				// Otherwise focus is left where it is, so a form that is closing does not get
				// activated again.
				if ( null == parentForm || parentForm != activeForm )
					okToSetFocusToEditor = false;
			}
			catch
			{
			}

			// Focus is restored before CloseDropDown runs, and the drop-down value is committed
			// only after the dropped control is closed.
			if ( okToSetFocusToEditor == true && this.SetFocusToEditControlOnCloseUp == true )
			{
				Form f = UltraControlBase.GetParentForm( this.TextBox );
				if ( f != null && f == Form.ActiveForm )
					TextBox.SetFocusWithValidation();
			}

			// Unwire the dropdown control, which will take the focus away from the editor.
			// (the drop down, which is only going to be a child of the editor in our case, won't be
			// shown now.
			//
			DropDownManager.CloseDropDown( this.ElementBeingEdited.Control );


			// If the sub class wants us to take a value from the control we dropped down and
			// use it to set the EditorValue, then do so now.
			//
			if ( this.ShouldCommitControlToDropValue == true )
			{
				// The value is set only when the derived class asks for it, and ValueChanged is
				// raised only after the value is set.
				this.SetEditorValueInternal( this.ControlToDropValue );

				this.RaiseValueChangedEvent();
			}

			((TextBoxBase)TextBox).SelectAll();

			// Reset the flag indicating if the onlosefocus message is supposed to be ignored
			// or not. This won't take affect untill everything's back to normal even though
			// the focus isn't switched back to us yet... So its is legal.
			//
			TextBox.DisableOwnerOnLeaveNotification = false;

			// Unpush the dropdown button.
			//
			EditorWithTextBaseDropDownButtonUIElement dropDownButton = 
				this.ElementBeingEdited.GetDescendant(typeof(EditorWithTextBaseDropDownButtonUIElement))  as EditorWithTextBaseDropDownButtonUIElement;

			// Look the button up again rather than reuse a reference from DoDropDown, because the
			// child elements may have been rebuilt in between.
			if ( null != dropDownButton )
			{
				dropDownButton.Pushed = false;

				// Invalidate the button
				dropDownButton.Invalidate();
			}
		}

		#endregion // DoCloseUp

        #region OnBeforeDropDown

        /// <summary>
        /// Called before the embddable editor's dropdown is dropped down. If this method sets cancel to true, then
        /// the dropdown won't be dropped down.
        /// </summary>
        protected override void OnBeforeDropDown(ref bool cancel)
        {
            base.OnBeforeDropDown( ref cancel );
			
            // if they want to cancel then just return
            if ( cancel == true )
                return;
        }

        #endregion OnBeforeDropDown   

		#region SetFocusToEditControlOnCloseUp

		/// <summary>
		/// Indicates whether the focus should be set to the edit control when closing up.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool SetFocusToEditControlOnCloseUp
		{
			get
			{
				return this.setFocusToEditControlOnCloseUp;
			}

			set
			{
				if (this.setFocusToEditControlOnCloseUp != value)
				{
					this.setFocusToEditControlOnCloseUp = value;
				}
			}
		}

		#endregion // SetFocusToEditControlOnCloseUp

		#region OnAfterDropDown

		/// <summary>
		/// Called after the embddable editor's dropdown is dropped down.
		/// </summary>
		protected override void OnAfterDropDown( )
		{
			base.OnAfterDropDown( );
		}

		#endregion // OnAfterDropDown

		#region OnAfterCloseUp

		/// <summary>
		/// Called after the editor's dropdown portion is closed up..
		/// </summary>
		protected override void OnAfterCloseUp()
		{
			base.OnAfterCloseUp();

			// The null check is needed here because after a close-up the editor may no longer have
			// an element being edited.
			if ( this.ElementBeingEdited != null)
			{
				// Inform the UIElementsClassifier to do a complete invalidation.
				this.ElementBeingEdited.DirtyChildElements();
			}
		}

		#endregion // OnAfterCloseUp

		#region OnEmbeddableTextBoxListenerKeyDown

		/// <summary>
		/// Called when the edit control receives a KeyDown message.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this method handles the key, it is recommended that it sets the KeyEventArgs.Handled property to true.</p>
		/// </remarks>
		/// <param name="e">Contains information about the KeyDown event.</param>
		protected virtual void OnEmbeddableTextBoxListenerKeyDown(KeyEventArgs e)
		{
			// Alt+Down and Alt+Up toggle the drop-down whatever other modifiers are held. Other
			// keys pressed with Alt are left unhandled.
			if ((e.KeyData & Keys.Alt) == Keys.Alt)
			{
				if (e.KeyCode == Keys.Down 
					|| e.KeyCode == Keys.Up)
				{
					this.ToggleDropDownStateByKeyboard();
                    // Handle the message to prevent it from being passed to the grid.
                    // This would cause the cell to exit edit mode.
                    e.Handled = true;
				}
			}
			else if (e.KeyData == Keys.F4 || (e.KeyData == Keys.Escape && this.IsDroppedDown))
			{
				// F4 must be pressed with no modifiers. Escape toggles only while dropped down, so
				// it closes the drop-down and never opens it; otherwise Escape passes on
				// unhandled.
				this.ToggleDropDownStateByKeyboard();
				// Handle the message to prevent it from being passed to the grid.
				e.Handled = true;
			}

			// Dirty the child elements since state of the edit control could
			// have changed.
			//
			this.ElementBeingEdited.DirtyChildElements(true);
		}

		#endregion // OnEmbeddableTextBoxListenerKeyDown

        #region ResolveRemainingDefaults
        internal void ResolveRemainingDefaults(ref AppearanceData appearance, AppearancePropFlags requestedProps)
        {
            // Only properties that are requested and not already set get a system default. Because
            // requestedProps is passed by value, clearing a flag here only stops later checks in
            // this method and is not seen by the caller.
            if (0 != (requestedProps & AppearancePropFlags.BackColor) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = System.Drawing.SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColor2) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = System.Drawing.SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColorDisabled) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
            {
                appearance.BackColorDisabled = System.Drawing.SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColorDisabled2) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled2))
            {
                appearance.BackColorDisabled2 = System.Drawing.SystemColors.Window;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled2;
            }

            if (0 != (requestedProps & AppearancePropFlags.ForeColor) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = System.Drawing.SystemColors.ControlText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.ForeColorDisabled) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
            {
                appearance.ForeColorDisabled = System.Drawing.SystemColors.InactiveCaptionText;
                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }

            if (0 != (requestedProps & AppearancePropFlags.BorderColor) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = System.Drawing.SystemColors.WindowText;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextHAlign) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextVAlign) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.ImageHAlign) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.ImageVAlign) &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }
        }
        #endregion //ResolveRemainingDefaults

		#region ApplyDefaultButtonAppearance

		internal void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Unlike ResolveRemainingDefaults, requestedProps is passed by ref here, so the caller
			// sees which flags were resolved and removed.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appData.BackColor = System.Drawing.SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appData.ForeColor = System.Drawing.SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorDisabled ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
			{
				appData.BackColorDisabled = System.Drawing.SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColorDisabled;
			}
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
			{
				appData.ForeColorDisabled = System.Drawing.SystemColors.ControlDark;
				requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
			}
		}

		#endregion // ApplyDefaultButtonAppearance

		#region ButtonAlignment
		/// <summary>
		/// Specifies the relationship between the button and the editor element
		/// </summary>
		public ButtonAlignment ButtonAlignment
		{
			get
			{
				return this.buttonAlignment;
			}
			set
			{
				if ( this.buttonAlignment != value )
				{
					this.buttonAlignment = value;

					// refresh the elements
					//
					if ( null != this.ElementBeingEdited )
						this.ElementBeingEdited.DirtyChildElements(true);
				}
			}
		}

		#endregion // ButtonAlignment

		#region IncludeDropDownButton

		/// <summary>
		/// Specifies whether the drop down button is accessible to the user/developer.
		/// </summary>
		public bool IncludeDropDownButton
		{
			get
			{
				return this.includeDropDownButton;
			}
			set
			{
				this.includeDropDownButton = value;
			}
		}

		#endregion // IncludeDropDownButton

        #region InitializeFrom
        /// <summary>
        /// Copies the settings of the source editor into the current editor.
        /// </summary>
        /// <param name="source">The source editor who's settings should be copied.</param>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom( source );

            EditorWithTextAndDropDownBase editor = source as EditorWithTextAndDropDownBase;

            if ( editor == null )
                return;

            // Only ButtonAlignment is copied from a source of this type; IncludeDropDownButton and
            // SetFocusToEditControlOnCloseUp keep their current values.
            this.buttonAlignment = editor.buttonAlignment;
        }
        #endregion //InitializeFrom

		#region CreateAccessibilityInstance


		/// <summary>
		/// Creates an accessibility object to be associated w/ the specified editor.
		/// </summary>
		/// <param name="parent">The parent of the resulting object.</param>
		/// <param name="owner">The owner of the editor whose AccessibleObject is being created.</param>
		/// <param name="ownerContext">The owner-specific context for the editor whose AccessibleObject is being created.</param>
		/// <returns>The AccessibilityObject desired.</returns>
		public override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new EditorWithTextAndDropDownAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
		}

		/// <summary>
		/// Accesibility object for the current editor.
		/// </summary>
		protected class EditorWithTextAndDropDownAccessibleObject : EditorWithText.EditorWithTextAccessibleObject
		{
			private Infragistics.Win.EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject dropdownButton;

			/// <summary>
			/// Initializes a new <see cref="EditorWithTextAndDropDownAccessibleObject"/>
			/// </summary>
			/// <param name="parent">The parent of the editor's accessiblity object.</param>
			/// <param name="editor">The editor being represented by the accessibility object.</param>
			/// <param name="owner">The owner of the editor whose AccessibleObject is being created.</param>
			/// <param name="ownerContext">The owner-specific context for the editor whose AccessibleObject is being created.</param>
			public EditorWithTextAndDropDownAccessibleObject(AccessibleObject parent, EditorWithTextAndDropDownBase editor, EmbeddableEditorOwnerBase owner, object ownerContext) : base ( parent, editor, owner, ownerContext) {}

			/// <summary>
			/// Returns the role of this object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.ComboBox;
				}
			}

			#region GetChild

			/// <summary>
			/// Returns the accessibility object for the specified child.
			/// </summary>
			/// <param name="index">The index of the child object to be returned. 0 represents the parent object.</param>
			/// <returns>The accessibility object for the specified child.</returns>
			public override AccessibleObject GetChild(int index) 
			{
				// With the button on the left it is child 0 and the base children shift up by one.
				// With the button on the right it follows the last base child. Example: with 2
				// base children and the button on the right, index 2 is the button.
				bool buttonOnLeft = ((EditorWithTextAndDropDownBase)this.Editor).ButtonAlignment == ButtonAlignment.Left;

				if ( buttonOnLeft && index == 0 )
					return this.DropDownButton;

				if ( buttonOnLeft )
					index--;

				int childCount = base.GetChildCount();
				if ( index == childCount && !buttonOnLeft )
					return this.DropDownButton;

				return base.GetChild( index );
			}

			#endregion GetChild

			#region GetChildCount

			/// <summary>
			/// Returns the number children for this accessibility object.
			/// </summary>
			/// <returns>The number of children.</returns>
			public override int GetChildCount()
			{ 
				// One extra child is counted for the drop-down button, whichever side it is on.
				return base.GetChildCount() + 1;			
			}

			#endregion GetChildCount

			#region GetChildUIElement

			/// <summary>
			/// Returns the child UIElement that is associated with an accessibility object.
			/// </summary>
			/// <param name="child">The child for which the UIElement is to be associated.</param>
			/// <returns>UIElement</returns>
			protected internal override UIElement GetChildUIElement( AccessibleObjectWrapper child ) 
			{
				// This is a reference comparison with the cached button object, so the same
				// instance must be returned every time. With no UIElement the result is null.
				if ( this.dropdownButton != null && this.dropdownButton == child)
					return this.UIElement == null ? null : this.UIElement.GetDescendant(typeof(EditorWithTextBaseDropDownButtonUIElement))		as EditorWithTextBaseDropDownButtonUIElement;
 
				return base.GetChildUIElement(child);
			}

			#endregion // GetChildUIElement

			#region DropDownButton

			// Added the DropDownButtonAccessibleObject.
			//
			private System.Windows.Forms.AccessibleObject DropDownButton
			{
				get
				{
					// Created on first use and kept, so GetChildUIElement can recognise the button
					// object.
					if ( this.dropdownButton == null )
						this.dropdownButton = new Infragistics.Win.EmbeddableEditorBase.EmbeddableEditorAccessibleObject.DropDownButtonAccessibleObject( this );

					return this.dropdownButton.AccessibleObject;
				}
			}

			#endregion DropDownButton
		}

		#endregion // CreateAccessibilityInstance

		#region IsDestinationValueValid

		/// <summary>
		/// Checks whether the specified value is valid as determined by the editor.
		/// </summary>
		/// <remarks>
		/// <p class="body">For most editors this method will check to see if the editor supports the specified type and that it is formatted in a valid way. For 
		/// the UltraCombo it will also verify that value specified is in its list when the ValidationMember on the LimitToList property is set to true.</p>
		/// <p class="body">If an exception object is returned in the message parameter, this means that a validation was attempted but that it failed.</p>
		/// </remarks>
		/// <param name="direction">Direction of the conversion. For 
		/// <b>IsDestinationValueValid</b> this will tell the method if it should
		/// validate as if its going from the editor to the owner (EditorToOwner) or going from the owner to the editor
		/// (OwnerToEditor).</param>
		/// <param name="destinationVal">The new value as determined by the data filter.</param>
		/// <param name="owner">The owner for which the validation is to be done.</param>
		/// <param name="ownerContext">The owner context for which the editor's settings are used.</param>
		/// <param name="message">Contains information regarding why the conversion failed.</param>
		/// <returns>True if successful; otherwise false.</returns> 
		protected override bool IsDestinationValueValid(ConversionDirection direction, object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message)
		{
			message = string.Empty;

			// Going from editor to owner, a null value is valid only when the owner of the element
			// being edited is nullable. A non-null value is always accepted here, and the message
			// stays empty.
			if ( direction == ConversionDirection.EditorToOwner )
				return null != destinationVal || this.ElementBeingEdited.Owner.IsNullable(this.ElementBeingEdited.OwnerContext); 
	
			return base.IsDestinationValueValid ( direction, destinationVal, owner, ownerContext, out message );
		}

		#endregion // IsDestinationValueValid
	}
}
