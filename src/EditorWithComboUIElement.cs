namespace Infragistics.Win
{
	/// <summary>
	/// UIElement for an 'EditorWithCombo'.
	/// </summary>
	public class EditorWithComboUIElement : EditorWithTextAndDropDownUIElementBase
	{
		private EditorWithCombo							editorWithCombo				= null;

		/// <summary>
		/// Initializes a new instance of the EditorWithComboUIElement class.
		/// </summary>
		public EditorWithComboUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, EditorWithCombo editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip ) : base ( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{ 
			// Keeps the editor under its combo type so combo-only members such as ButtonAlignment
			// and ButtonDisplayStyle can be read without a cast.
			this.editorWithCombo = editor;
		}

		/// <summary>
		/// Creates the struct element used to represent the dropdown button for this editor.
		/// </summary>
		/// <param name="oldElements">Elements for the current editor that were not positioned. The elements are removed from this collection as they are reused and added to the return collection. What is left in the collection is then disposed at the end of the calling function.</param>
		/// <returns>The struct element used to represent the dropdown button for this editor.</returns>
		protected override EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton( UIElementsCollection oldElements )
		{
			// Reuses a dropdown button left over from the previous layout. Extracting it removes
			// it from oldElements, so it is not disposed with the leftovers. A new button is
			// created only when none is left.
			EditorWithComboDropDownButtonUIElement ddButtonElement = (EditorWithComboDropDownButtonUIElement)UIElement.ExtractExistingElement( oldElements, typeof( EditorWithComboDropDownButtonUIElement ) , true );
			if ( null == ddButtonElement )
				ddButtonElement = new EditorWithComboDropDownButtonUIElement( this );

			return ddButtonElement;
		}

		/// <summary>
		/// Returns the location of the dropdown button on the owning control.
		/// </summary>
		protected internal override ButtonAlignment ButtonAlignment
		{
			get{ return this.editorWithCombo.ButtonAlignment; }
		}

		/// <summary>
		/// Applys the default dropdown button appearance to the specified appearance structure and property flags
		/// <seealso cref="ButtonBase.ApplyDefaultButtonAppearance"/>
		/// </summary>
		protected override void ApplyDefaultButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// When no combo editor was supplied, the appearance is left as it came in.
			if ( null != this.editorWithCombo )
				this.editorWithCombo.ApplyDefaultButtonAppearance( ref appData,	ref requestedProps );
		}

		/// <summary>
		/// Gets a value indicating whether the dropdown button should be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This read only property returns a value indicating whether the dropdown button should be displayed. True indicates it should, false indicates it should not.  Based on the value of <see cref="EmbeddableEditorButtonUIElement.Owner"/>'<see cref="EmbeddableEditorBase.ButtonDisplayStyle"/> and the state of the control or the element, it returns true or false</p>
		/// </remarks>
		protected override bool IncludeDropDownButton
		{
			get
			{
				// Never and Always decide outright. Every other style depends on the owner's
				// active state, hot tracking, mouse-over and edit mode.
				if ( ButtonDisplayStyle.Never == this.editorWithCombo.ButtonDisplayStyle )
					return false;
				
				if ( ButtonDisplayStyle.Always == this.editorWithCombo.ButtonDisplayStyle )
					return true;

				// From here the owner's answer decides: True shows the button and False hides it.
				// Only Default falls through to the hot-tracking checks.
				DefaultableBoolean drawAsActive = this.Owner.DrawAsActive( this.OwnerContext );

				// If the embeddable element is drawing and flagged as active
				// then return true
				//
				if ( DefaultableBoolean.True == drawAsActive )
					return true;

				// If the embeddable element is drawing and flagged as not active
				// then return false
				//
				if ( DefaultableBoolean.False == drawAsActive )
					return false;

				bool hotTracking = this.Owner.IsHotTrackingEnabled( this.OwnerContext );
				
				// With hot tracking off and no active state from the owner, the button is hidden
				// even while the mouse is over the element or it is in edit mode.
				if ( ! hotTracking )
					return false;

				// If this element does not contain the mouse and we are
				// not in editmode then return false
				//
				if ( ! this.IsMouseOver && ! this.IsInEditMode)
					return false;
				
				return true;
			}
		}
	}
}
