using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Drop down button element for the date, datetime and time editors.
	/// </summary>
	public class DateTimeEditorDropDownButtonUIElement : EditorWithComboDropDownButtonUIElement
    {
		#region DateTimeEditorDropDownButtonUIElement

		/// <summary>
		/// The parent element is stored here so the editor and its owner can be reached from the
		/// mouse and alignment code. It is assigned only in the constructor.
		/// </summary>
		private EmbeddableUIElementBase _editorElement = null;
			

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentElement"></param>
        public DateTimeEditorDropDownButtonUIElement(EmbeddableUIElementBase parentElement)
            : base(parentElement)
        {
			_editorElement = parentElement;
        }
			

		/// <summary>
		/// The DateTimeEditor's DropDownButtonAlignment decides the side only when the parent
		/// element's editor is a DateTimeEditor. In every other case the base class decides.
		/// </summary>
		protected override bool AlignedLeft
		{
			get
			{
				if ( this._editorElement != null )
				{
					DateTimeEditor dtEditor = this._editorElement.Editor as DateTimeEditor;
					if ( null != dtEditor )
						return dtEditor.DropDownButtonAlignment == ButtonAlignment.Left;
				}

				return base.AlignedLeft;
			}

		}
		#endregion   //DateTimeEditorDropDownButtonUIElement
        
        /// <summary>
        /// Called when the mouse is pressed while over the element. If the element is enabled and the left mouse button is pressed then the element is entered in edit mode and the MonthCalendar is displayed in a drop down. Note that this behavior will take place each time for a DateTimeEditor.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        /// <param name="adjustableArea">Specifies whether mouse is over the adjustable area or not of the element.</param>
        /// <param name="captureMouseForElement">Specifies whether to capture the mouse for this element. When this parameter is true mouse events on this control will be sent to this element directly. To send mouse events to another element that belongs to the same control simply assign the other element to this parameter. For example you could do captureMouseForElement = GetDescendant( typeof( SomeElementType ) ) to have the other element receive the mouse event instead. When returning true, it's a good idea to assign this parameter to the current element.</param>
        /// <returns></returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			bool	handledEvent = false;
            // This result is what the left-button path returns, whatever happens to edit mode
            // afterwards.
            handledEvent = this._editorElement.RaiseMouseDownEvent(this, e, true);

			if ((e.Button) == MouseButtons.Left)
			{
				DateTimeEditor	editor = this._editorElement.Editor as DateTimeEditor;


				// Edit mode is entered on click only if the owner allows it for this context.
				if (!editor.IsInEditMode && this._editorElement.Owner.EnterEditModeOnClick(this._editorElement.OwnerContext) )
				{
                    editor.EnterEditMode(this._editorElement); 
					// The EnterEditMode method can fire events which could result in the editor being closed
					// before the method is finished
					//
					if (!editor.IsInEditMode)
						return handledEvent;
				}

				// Focus is forced only when this element is the one being edited. A failed Focus
				// leaves edit mode, so no drop-down follows.
				if (editor.IsInEditMode && this._editorElement == editor.ElementBeingEdited)
				{
					Control owningControl = this._editorElement.Owner.GetControl(this._editorElement.OwnerContext);

					// The owning control could be null.
					//
					if ( owningControl != null && !owningControl.Focus() )
					{
						// We should exit edit mode here and return.
						//
						editor.ExitEditMode(true, true);
					}
				}

				// The editor could have been closed by the events above or by the focus check,
				// so check again to see if we're still in edit mode.
				//
					if (editor.IsInEditMode)
						editor.DropDown();

					// The left button never reaches the base OnMouseDown.
					return handledEvent;
			}
			else
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
    }
}
