namespace Infragistics.Win
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Drawing.Design;
    using Infragistics.Shared;

	/// <summary>
	/// Summary description for OptionSetEmbeddableUIElement.
	/// </summary>
	public class OptionSetEmbeddableUIElement : EmbeddableUIElementBase
	{
		private object lastOwnerValue = null;
		private bool isInPositionChildElements = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement">The parent element</param>
		/// <param name="owner">The owner of the editor</param>
		/// <param name="editor">The editor</param>
		/// <param name="ownerContext">The owner context</param>
		/// <param name="includeEditElements">True to include the edit elements</param>
		/// <param name="reserveSpaceForEditElements">True to reserve space for the edit elements</param>
		/// <param name="drawOuterBorders">True to draw the outer borders</param>
		/// <param name="isToolTip">True if the element is displayed in a tooltip</param>
		public OptionSetEmbeddableUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, 
											 object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, 
											 bool drawOuterBorders, bool isToolTip ) 
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		internal IValueList GetValueList()
		{	
			IValueList valueList = null;
			
			valueList = this.Owner.GetValueList( this.OwnerContext );
		
			// The list is activated for this editor only while in edit mode. Returns null when the
			// owner supplies no list, and callers must check for that.
			if ( null != valueList &&
				 this.IsInEditMode )
				valueList.Activate(this.OptionSetEditor);
			
			return valueList;
		}

		
		#region Private methods

		internal void SetSelectedItem(int selectedItemIndex)
		{
			IValueList valueList = this.GetValueList();
			
			if ( valueList == null )
				return;

            OptionSetOptionButtonUIElement old = null;

            // deselect all other options
            for (int i=0; i<this.ChildElements.Count; i++)
            {
                if (i != selectedItemIndex)
                {
                    old = this.OptionElementFromIndex(i);

                    if (old != null &&
                        old.CheckState != CheckState.Unchecked)
                        old.CheckState = CheckState.Unchecked;
                }

            }

			// Order matters. The index is stored in the owner context, which layout reads back
			// outside edit mode, and on the value list, which layout reads in edit mode. Only then
			// are the children dirtied and rebuilt, so the new pressed state is laid out. With no
			// value list, nothing changes.
			this.Owner.SetEditorContext( this.OwnerContext, selectedItemIndex );

			// make sure valuelist reflects the currently selected item
			valueList.SelectedItemIndex = selectedItemIndex;

			// dirty our child elements upon which we base our appearance of button up/down
			this.DirtyChildElements( true );
			
			// recreate child elements if necessary, to make sure we reflect proper preferred size
			this.VerifyChildElements( true );
		}

		internal OptionSetEditor OptionSetEditor
		{
			get
			{
				return this.Editor as OptionSetEditor;
			}
		}
		#endregion Private methods

		internal void IncrementFocus()
        {
            int oldFocusedIndex = this.FocusedIndex;
			// Focus wraps. With 3 items, index 2 goes to 0, and no focus (-1) also goes to 0.
			if ( this.FocusedIndex == -1 || this.FocusedIndex >= this.ChildElements.Count - 1 )
				this.FocusedIndex = 0;
			else
				this.FocusedIndex = this.FocusedIndex + 1;

            // Both the new and the old item are invalidated so both focus rectangles repaint.
            this.OptionElementFromIndex(this.FocusedIndex).Invalidate();
            if (oldFocusedIndex != -1) this.OptionElementFromIndex(oldFocusedIndex).Invalidate();
        }

		internal void DecrementFocus()
        {
            int oldFocusedIndex = this.FocusedIndex;
			
            // Focus wraps backwards. With 3 items, index 0 or no focus (-1) goes to 2.
            if ( this.FocusedIndex <= 0 )
				this.FocusedIndex = this.ChildElements.Count - 1;
			else
				this.FocusedIndex = this.FocusedIndex - 1;

            this.OptionElementFromIndex(this.FocusedIndex).Invalidate();
            if (oldFocusedIndex != -1) this.OptionElementFromIndex(oldFocusedIndex).Invalidate();
        }

		internal void ToggleFocusedElement()
		{
			// A read-only owner blocks keyboard selection; with no focused item (-1) nothing is
			// selected.
			if ( this.Owner != null && this.Owner.IsReadOnly(this.OwnerContext) )
				return;

			if ( this.FocusedIndex >= 0 )
			{
				this.SetSelectedItem(this.FocusedIndex);
                this.DirtyChildElements();
			}
		}

        internal void SetFocusIndexNoDirty( int index )
        {
            this.OptionSetEditor.SetFocusIndexNoDirty( index );
        }
	

		#region Overrides

		internal int FocusedIndex
		{
			get
			{
                return this.OptionSetEditor.FocusedIndex;
			}
			set
			{
                this.OptionSetEditor.FocusedIndex = value;
			}
		}


        /// <summary>
		/// Initializes the object with the attributes of an appearance object
		/// </summary>
		/// <param name="appearance">The appearance object to copy attributes from</param>
		/// <param name="requestedProps">Flags that indicate which properties should be copied</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // Image backgrounds are never resolved for the option set element itself.
            requestedProps &= ~AppearancePropFlags.ImageBackground;

			Owner.ResolveAppearance( OwnerContext, ref appearance, ref requestedProps);
        }

		/// <summary>
		/// Called when the user presses a mouse button.
		/// </summary>
		/// <param name="e">Event parameter</param>
		/// <param name="adjustableArea">Flag indicating if this function is invoked over an element with <see cref="UIElement.AdjustableArea"/> </param>
		/// <param name="captureMouseForElement">bool value that can be set true to have the element that is causing the capture</param>
		/// <returns>Returns true to prevent bubbling of notification to the parent elements if the notification was not processed by this element.</returns>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, 
													bool adjustableArea,
													ref UIElement captureMouseForElement)
		{ 		
			if (this.Owner != null &&
				this.Owner.DesignMode )
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			bool cancel = this.RaiseMouseDownEvent( this, e, true ); // Fire MouseDown event
           
			if ( !this.IsInEditMode )
				return cancel;
			else 
				return cancel;
		}

		/// <summary>
		/// Draws the focus. 
		/// </summary>
		/// <param name="drawParams">Draw parameters</param>
		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{
			// do nothing for OptionSet elements, since we will always draw focus for child elements
		}

		/// <summary>
		/// Determines the appearance for a particular option by resolving the value list's 
		/// item appearance and then the owner's item appearance.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		internal void ResolveOptionElementAppearance( int index, ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
			// Items never resolve an image background or BackColor2. The value list's item
			// appearance is resolved before the owner's ItemAppearance.
			requestedProps &= ~AppearancePropFlags.ImageBackground;
			requestedProps &= ~AppearancePropFlags.BackColor2;

			this.GetValueList().ResolveItemAppearance( index, ref appearance, ref requestedProps );

			this.Owner.ResolveAppearance( this.OwnerContext
				, ref appearance
				, ref requestedProps
				, EmbeddableEditorArea.Custom
				, false
				, "ItemAppearance" );
		}

		/// <summary>
		/// Used for positioning the contained child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Re-entrancy guard: PositionChildElements calls back into layout code
			// (VerifyChildElements, ChildElements), so a nested call returns at once. The finally
			// block clears the flag on every exit, including the early return when there is no
			// value list.
			if (this.isInPositionChildElements)
				return;

			try
			{
				this.isInPositionChildElements = true;

				UIElementsCollection oldElements = this.childElementsCollection;

				// we need to make the collection null to force a call to GetChild in case
				// InitChildElementsCollection is called which ordinarily won't call GetChild if the
				// collection is non-null.
				if ( this.childElementsCollection != null )
					this.childElementsCollection = null;

				if ( this.GetValueList() == null )
					return;
                                
				int currentYElement = 0;
				Size childElementSize = new Size(0,0);
				OptionSetOptionButtonUIElement childElement = null;

				int currentRightMost = 0;
                
				Graphics g = DrawUtility.GetCachedGraphics( this.Control );
				int lastIndex = -1;
				int lastIndexRepeatCount = 0;
				bool pressedValueExists = false;
				bool valueInvalid = false;
                bool selectedIndexFound = false;
				int lastSelectedIndex = -1;

				for( int i= 0; i < this.GetValueList().ItemCount; i++ )
				{
					bool itemPressed = false;

					// avoid infinite loop
					if (lastIndex == i)
						lastIndexRepeatCount ++;
					else
						lastIndexRepeatCount = 0;
					
					if ( lastIndexRepeatCount > 2 )
						break;
					
					lastIndex = i;

					// get the appearance for this item
					AppearanceData appearance = new AppearanceData();

					AppearancePropFlags flags = (AppearancePropFlags)0;
					flags = AppearancePropFlags.AllRender;

					this.GetValueList().ResolveItemAppearance( i, ref appearance, ref flags );

					this.Owner.ResolveAppearance( this.OwnerContext
						, ref appearance
						, ref flags
						, EmbeddableEditorArea.Custom
						, false
						, "ItemAppearance" );

					object currentValue = null;

					// compute the right datavalue for whether we're currently editing or viewing
					if ( this.Editor.IsInEditMode &&
						(this.Editor.ElementBeingEdited == (EmbeddableUIElementBase)this ) )
					{
						OptionSetEditor editor = this.Editor as OptionSetEditor;

						if ( editor != null )
							currentValue = editor.CurrentValue;
						else
							currentValue = this.Editor.Value;

						// Initialize selectedIndex to force setting the border of the newly selected item
						lastSelectedIndex = this.GetValueList().SelectedItemIndex;

						valueInvalid = currentValue == null || currentValue == System.DBNull.Value ;
                        // A null or DBNull value with no selected index means no item is pressed;
                        // this is recomputed for each item.
                        selectedIndexFound =  valueInvalid  &&  lastSelectedIndex == -1;
					}
					else
					{
						currentValue = this.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext );
                        // Remembered so OnBeforeDraw can tell when the owner's value has changed
                        // since this layout.
                        this.lastOwnerValue = currentValue;
						
						object multipleElementsContext = this.Owner.GetEditorContext( this.OwnerContext );

						// Initialize selectedIndex to force setting the border of the item for selectedIndex
						// on first pass through.
						if ( multipleElementsContext != null && multipleElementsContext is int )
						{
							lastSelectedIndex = (int)multipleElementsContext ;

							// A stored index can outlive a shorter value list; an out-of-range
							// index is treated as no selection.
							if ( lastSelectedIndex >= this.GetValueList().ItemCount )
								lastSelectedIndex = -1;
						}
					}

					// determine whether the checkbox for this item is pressed
					bool valuePress = true;

                    // Pressed state follows two rules. If the remembered selection index holds a
                    // value equal to the current value, only that index is pressed, and the value
                    // match below is skipped for every item. This keeps duplicate values in the
                    // list from lighting the wrong button. Otherwise the first item whose value
                    // equals the current value is pressed. Null matches null and DBNull matches
                    // DBNull.
                    if ( !pressedValueExists && !selectedIndexFound)
					{
						object valueListItem = lastSelectedIndex == -1 ? null : 
							this.GetValueList().GetValue( lastSelectedIndex );

						if ( lastSelectedIndex > -1 &&
                                    ( ( null == valueListItem && null == currentValue ) ||
                                        ( ( valueListItem == System.DBNull.Value && currentValue == System.DBNull.Value ) ||
                                        ( null != valueListItem && valueListItem.Equals( currentValue ) ) ) ) )
						{
							if (lastSelectedIndex == i)
							{
								// set the pressed flag depending on whether the option is the last one selected
								// so it uses the "up" appearance (no borders around a basic option button thus far)
								itemPressed = true;

								// set the pressedValueExists flag to true so no other option buttons will display
								// themselves as pressed
                                pressedValueExists = true;
							}				
							
							valuePress = false;
						}
                        
						if ( valuePress )
						{
							valueListItem = this.GetValueList().GetValue(i);

							if ( null == valueListItem && null == currentValue ||

								( valueListItem == System.DBNull.Value && currentValue == System.DBNull.Value ||
								( null != valueListItem && valueListItem.Equals( currentValue ) ) ) )
							{
								// set the pressed flag depending on whether the option is the last one selected
								// so it uses the "up" appearance (no borders around a basic option button thus far)
								itemPressed = true;

								// set the pressedValueExists flag to true so no other option buttons will display
								// themselves as pressed
								pressedValueExists = true;
							}	
						}
					}

					// attempt to retrieve the proper OptionSetOptionButtonUIElement now, reusing our old elements
					// whenever possible

                     int valueListItemIndex = i;

					childElement = this.GetOptionSetOptionButtonUIElement( oldElements, this.GetValueList().GetText( i ), (System.Drawing.Image)appearance.Image, itemPressed, valueListItemIndex);
				   
					// transparency code was ecopied from OptionButton code
					System.Drawing.Color transparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );

					if ( transparentColor != System.Drawing.Color.Transparent )
					{
						System.Drawing.Imaging.ColorMap[] maps = new System.Drawing.Imaging.ColorMap[ 1 ];
						maps[ 0 ] = new System.Drawing.Imaging.ColorMap();
						
						// for efficiency sake we don't track the image transparency color separately
						// from the background itself so we just use that color for the transparency.
						maps[ 0 ].NewColor = System.Drawing.Color.Transparent;
						// Pixels of the owner's transparent colour are drawn as Transparent in the
						// item image.
						maps[ 0 ].OldColor = transparentColor;

						childElement.ImageElement.ColorMaps = maps;
					}

                    // Compute the alignment from the resolved appearance
					childElement.ImageAlign = this.ResolveImageAlignment( appearance );
					
					childElement.TextIndentation = this.OptionSetEditor.TextIndentation;

					// CreateFont may return null when the appearance sets no font; in that case
					// the control font is used. A created font is disposed right after measuring.
					System.Drawing.Font font = appearance.FontData.CreateFont( this.Control.Font );

					if ( null != font )
					{
						childElementSize = childElement.GetPreferredSize( font, g );
						font.Dispose();
					}
					else
						childElementSize = childElement.GetPreferredSize( this.Control.Font, g );

					Rectangle childRect = new Rectangle(0,0,0,0);
					childRect.Size = childElementSize;

					childRect.Width += this.OptionSetEditor.HorizontalItemSpacing;

					// currentYElement is the value list index of the first item in the current
					// column. That item starts at the top, to the right of the previous item.
					// Using indices this way relies on ChildElements holding the items in value
					// list order, which holds because the collection is cleared first and items
					// are appended in order.
					if ( i == currentYElement )
					{
						if ( i == 0 )         
							childRect.Location = new Point( this.RectInsideBorders.Left + this.OptionSetEditor.ItemOrigin.X, this.RectInsideBorders.Top + this.OptionSetEditor.ItemOrigin.Y );
							
						else
						{
							// start the next column to the right of the previous one
							int offset = this.OptionElementFromIndex(currentYElement-1).Rect.Right - this.RectInsideBorders.Left;
							childRect.Location = new Point( this.RectInsideBorders.Left + this.OptionSetEditor.ItemOrigin.X + offset, this.RectInsideBorders.Top + this.OptionSetEditor.ItemOrigin.Y );																		
						}
					}
					else // time to wrap around...
						childRect.Location = new Point( this.OptionElementFromIndex(this.ChildElements.Count - 1).Rect.Left, this.OptionElementFromIndex(i-1).Rect.Bottom );
					
					// scale all children along with the widest one
					if ( currentRightMost < childRect.Width )
						currentRightMost = childRect.Width;
					// Each item takes the width of the widest item met so far in its column;
					// HorizontalItemSpacing is already part of that width.
					childRect.Width = currentRightMost;

					// if we're too far down, reset Height, Width and start fill in across the next column...
					if ( childRect.Bottom > this.RectInsideBorders.Bottom )
					{
						// The element fetched for this item has already been taken out of
						// oldElements, so the retry in the next column creates a new one.
						// pressedValueExists is cleared so the retry can press the item again.
						childElement = null;
						
						// if we're starting a new row, make sure RightMost is large enough
						childRect.Width = currentRightMost;
						currentRightMost = 0;

						currentYElement = i;  // wrap around...

						// need to redo the same object for this browser
						i--;

						pressedValueExists = false;
					}
					else
					{
						// factor in vertical element spacing
						childRect.Height += this.OptionSetEditor.VerticalItemSpacing;

						// forbid horizontal scrolling so make sure children don't exceed the right limit
						int widthToRemove = childRect.Right - this.RectInsideBorders.Right;
						// Overflow past the right edge is cut off, plus 2 more pixels. For
						// example, Right 210 against an inside right edge of 200 shrinks the width
						// by 12. An item whose left edge already lies beyond the edge ends the
						// layout, and the remaining items get no element.
						if ( widthToRemove > 0 )
							childRect.Width -= ( widthToRemove + 2 );

						childElement.Rect = childRect;

                        if (childElement.Rect.Left > this.RectInsideBorders.Right)
						{
							childElement = null;
                            break;
						}
						else
							this.ChildElements.Add( childElement );
					}
				}

				if ( g != null )
					DrawUtility.ReleaseCachedGraphics( g );

                // Child elements are verified before the hotkey setting is applied to each item's
                // text element.
                this.VerifyChildElements(true);

                // Honor the HotkeyPrefix setting
                //
                foreach ( OptionSetOptionButtonUIElement  oneOSEBUIElement in this.ChildElements )
                {
                    if ( null != oneOSEBUIElement )
                    {
                        Infragistics.Win.TextUIElementBase tue = oneOSEBUIElement.GetDescendant( typeof( Infragistics.Win.TextUIElementBase ) ) as TextUIElementBase;
                        bool show = this.Owner.ShowHotkeyPrefix( this.OwnerContext );
                        tue.HotkeyPrefix = show ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
                    }
                }
			}
			finally
			{
				this.isInPositionChildElements = false;
			} 
		}

		private System.Drawing.ContentAlignment ResolveImageAlignment( AppearanceData appearance )
		{
			// if vertical alignment is specified explicitly, honor it, otherwise go with centered
			switch ( appearance.ImageHAlign )
			{
				// Any horizontal alignment other than Center or Right, including the default, maps
				// to left. Any vertical alignment other than Top or Bottom maps to middle.
				case HAlign.Center:

					if ( appearance.ImageVAlign == VAlign.Top )
						return System.Drawing.ContentAlignment.TopCenter;

					if ( appearance.ImageVAlign == VAlign.Bottom )
						return System.Drawing.ContentAlignment.BottomCenter;

					return System.Drawing.ContentAlignment.MiddleCenter;

				case HAlign.Right:

					if ( appearance.ImageVAlign == VAlign.Top )
						return System.Drawing.ContentAlignment.TopRight;

					if ( appearance.ImageVAlign == VAlign.Bottom )
						return System.Drawing.ContentAlignment.BottomRight;

					return System.Drawing.ContentAlignment.MiddleRight;

				default:

					if ( appearance.ImageVAlign == VAlign.Top )
						return System.Drawing.ContentAlignment.TopLeft;

					if ( appearance.ImageVAlign == VAlign.Bottom )
						return System.Drawing.ContentAlignment.BottomLeft;

					return System.Drawing.ContentAlignment.MiddleLeft;
		
			}
		}

        #endregion Overrides

		private OptionSetOptionButtonUIElement GetOptionSetOptionButtonUIElement( UIElementsCollection oldElements, string text, 
																				 System.Drawing.Image image, bool pressed, 
																				 int ValueListIndex)
		{
			OptionSetOptionButtonUIElement obe = null;

			if ( oldElements != null )
			{
				for (int i = 0; i < oldElements.Count; i ++)
				{
					if ( oldElements[i] != null )
					{
						obe = (OptionSetOptionButtonUIElement)oldElements[i];

						if ( obe != null && obe.ValueListIndex == ValueListIndex )
						{
							// The slot is cleared so one old element is never handed out twice.
							// Elements are matched by value list index, not by text.
							oldElements[i] = null;

							obe.Text = text;
							obe.InternalSetImage(image);

							if ( pressed )
								obe.CheckState = CheckState.Checked;
							else
								obe.CheckState = CheckState.Unchecked;
						
							return obe;
						}
					}
				}
			}

			obe = new OptionSetOptionButtonUIElement( this, ValueListIndex ); 
			obe.Text			= text;
			obe.Image			= image;
		
			if ( pressed )
				obe.CheckState = CheckState.Checked;
			else
				obe.CheckState = CheckState.Unchecked;
							
			return obe;
		}

		private OptionSetOptionButtonUIElement OptionElementFromIndex( int index )
		{
			return this.ChildElements[index] as OptionSetOptionButtonUIElement;
		}

		/// <summary>
		/// Called before an element's draw method is called. This method
		/// is called for both resizable and non resizable elements.
		/// </summary>
		protected override void OnBeforeDraw()
		{			
			// only need to dirty the elements if we're in viewable mode
			if (this.Owner != null &&  !this.IsInEditMode )
			{
				object currentValue = this.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext );

				// If currentValue is different than the last owner value and we're not currently in PositionChildElements, 
				// then we want to refresh our collection.
				if ( currentValue != (this.lastOwnerValue) && (!this.isInPositionChildElements))
				{
					this.lastOwnerValue = currentValue;
					this.childElementsCollectionDirty = true;
				}
			}

			base.OnBeforeDraw();
		}
	}
}
