namespace Infragistics.Win
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// OptionSetButtonUIElement renders option set values as option buttons
    /// </summary>
	public class OptionSetOptionButtonUIElement : OptionButtonWithImageUIElement
	{
		private int		valueListIndex = 0;
        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="valueListIndex">The item corresponding to this element within the index list</param>
		public OptionSetOptionButtonUIElement( UIElement parent, int valueListIndex) : base( parent )
		{
			this.valueListIndex = valueListIndex;
		}

		private OptionSetEmbeddableUIElement OptionSetEmbeddableUIElement
		{
			get
			{
				// cast our parent element to the proper value list element
				return this.parentElement as OptionSetEmbeddableUIElement;
			}
		}

		/// <summary>
		/// Initializes the object with the attributes of an appearance object.
		/// </summary>
		/// <param name="appearance">The appearance object to copy attributes from.</param>
		/// <param name="requestedProps">Flags that indicate which properties should be copied.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.OptionSetEmbeddableUIElement.ResolveOptionElementAppearance( 
				this.valueListIndex,// index 
				ref appearance,     // appearance 
				ref requestedProps );
		}

		/// <summary>
		/// Called when the element is clicked.
		/// </summary>
		protected internal override void OnClick() 
		{
			base.OnClick();
		}


		/// <summary>
		/// Called when the user presses a mouse button.
		/// </summary>
		/// <param name="e">Event parameter</param>
		/// <param name="adjustableArea">Flag indicating if this function is invoked over an element with <see cref="UIElement.AdjustableArea"/> </param>
		/// <param name="captureMouseForElement">bool value that can be set true to have the element that is causing the capture</param>
		/// <returns>Returns true to prevent bubbling of notification to the parent elements if the notification was not processed by this element.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, 
													  bool adjustableArea,
													  ref UIElement captureMouseForElement) 
		{ 		
			bool cancel = this.OptionSetEmbeddableUIElement.RaiseMouseDownEvent( this, e, true ); // Fire MouseDown event
           
			// The MouseDown event is raised through the parent with this button as the source.
			// Base press handling runs only in edit mode, so outside edit mode the button never
			// shows pressed.
			if ( !this.OptionSetEmbeddableUIElement.IsInEditMode )
				return cancel;

			base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			return cancel;
		}

		/// <summary>
		/// A property used to determine whether UI Element should draw the focus rect.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get 
			{
				// The focus rectangle shows only on the focused item, and only while the parent
				// element is the one being edited.
				if ( this.OptionSetEmbeddableUIElement.FocusedIndex == this.valueListIndex )
					if ( this.OptionSetEmbeddableUIElement == this.OptionSetEmbeddableUIElement.Editor.ElementBeingEdited ||
							this.OptionSetEmbeddableUIElement == this.OptionSetEmbeddableUIElement.OptionSetEditor.ElementBeingEdited )
						return true;
				return false;
			}
		}

		/// <summary>
		/// Initializes this item.
		/// </summary>
		/// <param name="valueListIndex">The index of this item within the valuelist at the time of this item's initialization.</param>
		public void Initialize( int valueListIndex )
		{
			// Must be kept in step with the value list: appearance, context and selection all read
			// this index.
			this.valueListIndex = valueListIndex;
		}

		/// <summary>
		/// Returns the index corresponding to this element within the valuelist.
		/// </summary>
		internal int ValueListIndex
		{
			get
			{
				return this.valueListIndex;
			}
		}

		// On a left click the focus is moved to this option and, unless the owner is
		// read-only, the option is selected if it isn't checked already.
		/// <summary>
		/// Called when the mouse button is released.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs">MouseEventArgs</see> associated with the event.</param>
		/// <returns></returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Left )
			{
                // Focus moves to the clicked item without dirtying the layout. Selection happens
                // only when the item is not already checked and the owner is not read-only. A null
                // owner allows selection.
                this.OptionSetEmbeddableUIElement.SetFocusIndexNoDirty( this.valueListIndex );
                
				if ( this.OptionSetEmbeddableUIElement.Owner == null ||
					 !this.OptionSetEmbeddableUIElement.Owner.IsReadOnly( this.OptionSetEmbeddableUIElement.OwnerContext ) )
				{
					if ( this.CheckState != CheckState.Checked )
						this.OptionSetEmbeddableUIElement.SetSelectedItem( this.valueListIndex );
				}
			}

			return base.OnMouseUp( e );
		}

		/// <summary>
		/// Returns a context object that can be of a specified type.
		/// </summary>
		/// <param name="type">The type of the context object required. If null the the object should be returned is the most applicable one.</param>
		/// <param name="checkParentElementContexts">If true then this element's parent element's can also be checked.</param>
		/// <returns></returns>
		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			// Check that we're dealing with a ValueListItem type, one of its base types or null
			if ( type == null || typeof( ValueListItem ) == type || typeof(ValueListItem).IsSubclassOf(type) )
			{
				ValueList valueList = this.OptionSetEmbeddableUIElement.GetValueList() as ValueList;

				if ( valueList != null )
				{
					// We can get destroyed in a losefocus event and GetValueList may return a different 
					// instance than what it returned before. In that case valueListItemIndex may be invalid.
					try
					{
						// An index that no longer fits the current list throws here. The exception
						// is swallowed and the call falls through to the base context.
						ValueListItem valueListItem = valueList.ValueListItems[this.valueListIndex];

						if ( valueListItem != null )
							return valueListItem;

						return null;
					}
					catch
					{
					}
				}
			}
			else if ( typeof( int ) == type || typeof( long ) == type )
			{
				// For int or long requests, the value list index is returned, boxed as an int in
				// both cases.
				return this.valueListIndex;
			}
				
			return base.GetContext(type, checkParentElementContexts);
		}
	}
}
