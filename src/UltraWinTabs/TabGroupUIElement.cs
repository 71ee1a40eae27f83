using System.Xml.Serialization;
using System.Drawing;
using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabGroupUIElement

	/// <summary>
	/// The TabGroupUIElement holds the child elements of the tab group.
	/// </summary>
	public class TabGroupUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TabGroupUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element for this element.</param>
		/// <param name="tabManager">The TabManager associated with this element.</param>
		public TabGroupUIElement( UIElement parent, TabManager tabManager ) : base(parent)
		{
			this.tabManager = tabManager;
			// Child elements such as the close button look up the TabManager with
			// GetContext(typeof(TabManager), true).
			this.PrimaryContext = tabManager;
		}
		
		/// <summary>
		/// Returns an instance of the tab manager.
		/// </summary>
		public TabManager TabManager
		{
			get
			{
				return this.tabManager;
			}
		}

		/// <summary>
		/// Creates the buttons in the workRectangle. This changes the workRect to 
		/// the 'tab' rectangle. The rectangle returned contains the buttonsize.
		/// </summary>
		/// <param name="oldElements">Used to retrieve element instances from the reusable element pool.</param>
		/// <param name="workRect">Used to place the buttons.</param>
		/// <returns>Adjusted workRect.</returns>
		private Rectangle AddButtons(UIElementsCollection oldElements, Rectangle workRect)
		{
			bool showCloseButton = this.tabManager.TabProvider.ShowCloseButton;

			// skip adding buttons if no close or scroll buttons are visible
			bool showScrollButtons = this.tabManager.IsScrollButtonNeeded();
			// With neither kind of button shown, workRect comes back unchanged.
			if (!showCloseButton &&	!showScrollButtons)
				return workRect;

			Size btnSize = this.tabManager.ButtonSize;

			TabOrientation orient = this.tabManager.TabOrientationResolved;
			VAlign align = this.tabManager.ButtonAlignment;

			// If ShowCloseButtons is true add a close button UIElement
			if (showCloseButton)
			{
				// The close button is placed before the scroll buttons. Each GetButtonRectangle
				// call carves from the same end of workRect, so the close button takes the
				// outermost slot.
				TabCloseButtonUIElement button = 
					ExtractExistingElement(oldElements, typeof(TabCloseButtonUIElement), true) as TabCloseButtonUIElement;

				if (null == button)
				{
					button = new TabCloseButtonUIElement(this);
				}

				button.Rect = GetButtonRectangle( btnSize, orient, ref workRect, align, this.Rect );
				button.ToolTipItem = this.tabManager.ToolTipProvider;

				this.ChildElements.Add(button);
			}

			// Skip creating the button ui element if it isn't going
			// to be used anyway
			if ( showScrollButtons)
			{
				// If Next or Previous arrows are displayed add the button
				TabScrollButtonUIElement buttons =
					ExtractExistingElement(oldElements, typeof(TabScrollButtonUIElement), true) as TabScrollButtonUIElement;

				bool isMultiRow     = this.tabManager.IsMultiRowTabStyle;
				bool isVertTab      = this.tabManager.IsVerticalTab;

				// In multi-row styles the scroll buttons run across the tabs rather than along
				// them, so their orientation is flipped.
				if (isMultiRow)
					isVertTab = !isVertTab;

				Orientation btnOrient = isVertTab ? 
					Orientation.Vertical : Orientation.Horizontal;

				// A reused element is reset to the orientation just computed.
				if (null == buttons)
					buttons =
						new TabScrollButtonUIElement(
							btnOrient,
							this);
				else
					buttons.Reset( btnOrient );


				ScrollButtonTypes scrollButtons = this.tabManager.ScrollButtonTypesResolved;
				
				// Only the scroll button kinds that are enabled become spin button flags.
				SpinButtonTypes spinTypes = (SpinButtonTypes)0;

				if ( 0 != (scrollButtons & ScrollButtonTypes.FirstLast) )
					spinTypes |= SpinButtonTypes.FirstOrLast;

				if ( 0 != (scrollButtons & ScrollButtonTypes.NextPrevious) )
					spinTypes |= SpinButtonTypes.NextOrPreviousItem;

				if ( 0 != (scrollButtons & ScrollButtonTypes.NextPagePreviousPage) )
					spinTypes |= SpinButtonTypes.NextOrPreviousPage;

                // Multi-row styles size the buttons from the Height of the scroll button area, and
                // single-row styles from its Width. The size is applied on the axis that matches
                // the tab direction.
                if (isMultiRow)
				{
					if (this.tabManager.IsVerticalTab)
						btnSize.Width = this.tabManager.ScrollButtonAreaSize.Height;
					else
						btnSize.Height = this.tabManager.ScrollButtonAreaSize.Height;

				}
				else
				{
					if (this.tabManager.IsVerticalTab)
						btnSize.Height = this.tabManager.ScrollButtonAreaSize.Width;
					else
						btnSize.Width = this.tabManager.ScrollButtonAreaSize.Width;

				}

				buttons.SpinButtonTypes = spinTypes;

				buttons.Rect = 
					GetButtonRectangle( btnSize, orient, ref workRect, align, this.Rect );

				// we need to reset the button rects, since our next and prev buttons
				// are on top of each other the index into the collection won't give us
				// the correct rect.
				buttons.DirtyChildElements();

				this.ChildElements.Add( buttons );
			}

			return workRect;
		}

		/// <summary>
		/// Carves a button of btnSize from one end of workRect, shrinks workRect by that size and
		/// returns the button rect. For example, TopLeft with workRect (0,0,200,20) and a 16x16
		/// button gives (184,4,16,16) and leaves a width of 184.
		/// </summary>
		private static Rectangle GetButtonRectangle( Size btnSize, TabOrientation tabOrientation, ref Rectangle workRect, VAlign alignment, Rectangle alignmentRect )
		{
			Rectangle btnRect;

			// With default or bottom alignment the button rect is not adjusted
			bool middleAlignment = false;

			// The flag is set for Default and Bottom. While it is set, the rect built below is
			// used without alignment adjustment.
			if (alignment == VAlign.Default || alignment == VAlign.Bottom)
				middleAlignment = true;


			switch (tabOrientation)
			{
				default:
				case TabOrientation.TopLeft:

					// We don't use RectangleUtility.GetInflatedRect because if the margins 
					// are different at the different side this will cause incorrect drawing. 
					btnRect = new Rectangle(workRect.Right - btnSize.Width,
                        workRect.Bottom - btnSize.Height,
						btnSize.Width,
						btnSize.Height);

					// Adjust the rect in case the alignment is not bottom
					if (!middleAlignment)
						DrawUtility.AdjustVAlign(alignment, ref btnRect, alignmentRect);

					workRect.Width -= btnSize.Width;
					break;

				case TabOrientation.TopRight:

					btnRect = new Rectangle(workRect.Left, 
                        workRect.Bottom - btnSize.Height,
						btnSize.Width,
						btnSize.Height);

					if (!middleAlignment)
						DrawUtility.AdjustVAlign(alignment, ref btnRect, alignmentRect);

					workRect.X += btnSize.Width;
					workRect.Width -= btnSize.Width;
					break;

				case TabOrientation.BottomLeft:

					btnRect = new Rectangle(workRect.Right - btnSize.Width,
						workRect.Y, 
						btnSize.Width, 
						btnSize.Height);

					if (!middleAlignment)
						DrawUtility.AdjustVAlign(alignment, ref btnRect, alignmentRect);

					workRect.Width -= btnSize.Width;
					break;

				case TabOrientation.BottomRight:

					btnRect = new Rectangle(workRect.Left, 
						workRect.Y, 
						btnSize.Width, 
						btnSize.Height);

					if (!middleAlignment)
						DrawUtility.AdjustVAlign(alignment, ref btnRect, alignmentRect);
					
					workRect.X += btnSize.Width;
					workRect.Width -= btnSize.Width;
					break;

				case TabOrientation.LeftTop:

					btnRect = new Rectangle(workRect.Right - btnSize.Width,
                        workRect.Bottom - btnSize.Height, 
						btnSize.Width, 
						btnSize.Height);

					// Adjust the rectangle horizontally if the style if middle adjusted
					if (!middleAlignment)
						DrawUtility.AdjustHAlign(alignment == VAlign.Middle ? HAlign.Center : HAlign.Left, ref btnRect, alignmentRect);

					workRect.Height -= btnSize.Height;
					break;

				case TabOrientation.LeftBottom:

					btnRect = new Rectangle(
						workRect.Right - btnSize.Width,
						workRect.Y,
						btnSize.Width,
						btnSize.Height);

					// Adjust the rectangle horizontally if the style if middle adjusted
					if (!middleAlignment)
						DrawUtility.AdjustHAlign(alignment == VAlign.Middle ? HAlign.Center : HAlign.Left, ref btnRect, alignmentRect);

					workRect.Y += btnSize.Height;
					workRect.Height -= btnSize.Height;
					break;

				case TabOrientation.RightTop:

					btnRect = new Rectangle(workRect.X,
                        workRect.Bottom - btnSize.Height, 
						btnSize.Width, 
						btnSize.Height);

					// Adjust the rectangle horizontally if the style if middle adjusted
					if (!middleAlignment)
						DrawUtility.AdjustHAlign(alignment == VAlign.Middle ? HAlign.Center : HAlign.Right, ref btnRect, alignmentRect);

					workRect.Height -= btnSize.Height;
					break;

				case TabOrientation.RightBottom:

					btnRect = new Rectangle( workRect.X, workRect.Y, btnSize.Width, btnSize.Height);

					// Adjust the rectangle horizontally if the style if middle adjusted
					if (!middleAlignment)
						DrawUtility.AdjustHAlign(alignment == VAlign.Middle ? HAlign.Center : HAlign.Right, ref btnRect, alignmentRect);

					workRect.Y += btnSize.Height;
					workRect.Height -= btnSize.Height;
					break;
			}

			return btnRect;
		}
		/// <summary>
		/// Overridden. Positions child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Cache the collection for old elements that can be reused
			UIElementsCollection oldElements = this.ChildElements;

			// Reset hierarchical elements collections for all tab items 
			// to force it to be initialized again during rect calculation 
			// chain. We cannot simply reset the collections because the
			// CustomElements of the 'parent' items do not have access to 
			// the children and won't be able to check if the children are 
			// being recreated or re-used.
			this.childElementsCollection = null;

			// The element pool above keeps the previous children, so they can be reused after the
			// collection is cleared.
			TabManager	tabManager = this.TabManager;

			// Calculate the inset rect based upon borders
			Rectangle	rectInsideBorders = this.RectInsideBorders;

			// determine the arrow and scroll button rect
			Rectangle clientRect = rectInsideBorders;

			// don't draw anything in an empty rect
			if ( clientRect.Width <= 0 || clientRect.Height <= 0 )
				return;

			// No positioning of child tabs is needed if there are
			// no visible tabs.
			if (this.TabManager.TabProvider.VisibleTabsCount < 1)
				return;


			// get the tab orientation
			TabOrientation tabOrientation = tabManager.TabOrientationResolved;

			// Every row is made thicker by the amount a selected tab grows.
			int extraHeight = tabManager.SelectTabHeightIncrease;

			int tabLineHeight = tabManager.DisplayTabClientEdge ? tabManager.TabLineHeight : 0;

			// cache a rect for the tab active line
			Rectangle tabLineRect = new Rectangle();

			// make a copy of the r and scrollButton 
			Rectangle workRect = clientRect;

			// The tab line takes a strip of tabLineHeight from the side of the area that faces the
			// tab content. The rest is left in workRect.
			if (tabLineHeight > 0)
			{
				switch (tabOrientation)
				{
					case TabOrientation.TopLeft :
					case TabOrientation.TopRight :
					default:
						workRect.Height -= tabLineHeight;
						tabLineRect = new Rectangle( rectInsideBorders.Left, rectInsideBorders.Bottom - tabLineHeight, rectInsideBorders.Width, tabLineHeight );
						break;
					case TabOrientation.BottomLeft :
					case TabOrientation.BottomRight :
						workRect.Y += tabLineHeight;
						workRect.Height -= tabLineHeight;
						tabLineRect = new Rectangle( rectInsideBorders.Left, rectInsideBorders.Top, rectInsideBorders.Width, tabLineHeight );
						break;
					case TabOrientation.LeftTop :
					case TabOrientation.LeftBottom :
						workRect.Width -= tabLineHeight;
						tabLineRect = new Rectangle(rectInsideBorders.Right - tabLineHeight, rectInsideBorders.Top, tabLineHeight, rectInsideBorders.Height );
						break;
					case TabOrientation.RightTop :
					case TabOrientation.RightBottom :
						workRect.X += tabLineHeight;
						workRect.Width -= tabLineHeight;
						tabLineRect = new Rectangle( rectInsideBorders.Left, rectInsideBorders.Top, tabLineHeight, rectInsideBorders.Height );
						break;

				}
			}

			// Allocate the buttons first so the rest of the rect can be distributed
			// upon.
			workRect = AddButtons( oldElements, workRect );

			// if the alignment is horizontal adjust the client area size
			bool isVert = tabManager.IsVerticalTab;

			// Get the extent of the client area (excluding the buttons)
			if ( isVert )
			{
				// Only the extent along the tabs comes from workRect. The cross axis keeps the
				// full client extent, which the row thickness below relies on.
				clientRect.Y		= workRect.Y;
				clientRect.Height	= workRect.Height;
			}
			else
			{
				clientRect.X		= workRect.X;
				clientRect.Width	= workRect.Width;
			}

			// don't position any rows in an empty rect
			if ( clientRect.Width > 0 && clientRect.Height > 0 )
			{
				// cache a rectangle for the row area
				Rectangle rowArea = new Rectangle();

				Point offset = new Point();

				// calculate the offset for each row 
				int tabLineHeightWithOffset = tabManager.TabRowHeight + tabLineHeight + extraHeight;

				int spacing = tabManager.InterRowSpacingResolved;
				switch ( tabOrientation )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						rowArea = new Rectangle(clientRect.Left, clientRect.Top, clientRect.Width, tabLineHeightWithOffset);
						offset = new Point(0, tabLineHeightWithOffset + spacing - tabLineHeight -extraHeight );
						break;

					case TabOrientation.TopLeft:
					default:
						// Top tabs start at the bottom of the area, and the negative offset stacks
						// later rows above earlier ones.
						rowArea = new Rectangle(clientRect.Left, clientRect.Bottom - tabLineHeightWithOffset, clientRect.Width, tabLineHeightWithOffset);
						offset = new Point(0, - ( tabLineHeightWithOffset + spacing - tabLineHeight - extraHeight ));
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						rowArea = new Rectangle(clientRect.Right - tabLineHeightWithOffset, clientRect.Top, tabLineHeightWithOffset, clientRect.Height);
						offset = new Point(-(tabLineHeightWithOffset + spacing - tabLineHeight - extraHeight), 0);
						break;

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						rowArea = new Rectangle(clientRect.Left, clientRect.Top, tabLineHeightWithOffset, clientRect.Height);
						offset = new Point( tabLineHeightWithOffset + spacing - tabLineHeight - extraHeight, 0);
						break;

				}

				ITabItem firstTabItem = tabManager.FirstDisplayedTabItem;

				int count = this.ChildElements.Count;

				int rowCount = tabManager.VisibleTabRowCount;

				// Entries stay null when fewer rows than rowCount can be found. The loop below
				// stops at the first null.
				TabRowUIElement[] oldTabRowElements = new TabRowUIElement[rowCount];

				// first find the first tab of each tab row.
				ITabItem[] tabs4Rows = new ITabItem[rowCount];
				for (int i = 0; i < rowCount; i++)
				{
					tabs4Rows[i] = firstTabItem;

					if (null != firstTabItem)
						firstTabItem = tabManager.GetFirstTabOnNextRow(firstTabItem);
				} // end for


				// A row element is reused when it starts with the same tab. Its slot in the pool
				// is cleared so ExtractExistingElement cannot hand it out a second time.
				if ( oldElements != null )
				{
					for (int i = 0; i < rowCount; i++)
					{
						if (tabs4Rows[i] != null)
						{
							for (int j = 0; j < oldElements.Count; j++)
							{
								if (oldElements[j] is TabRowUIElement)
								{
									TabRowUIElement rowElement = oldElements[j] as TabRowUIElement;
									if (rowElement.FirstDisplayedTabItem == tabs4Rows[i])
									{
										oldElements[j] = null;
										oldTabRowElements[i] = rowElement;
										break;
									}
								}
							}
						}
					}
				}

				for ( int i = 0; i < rowCount; i++ )
				{
					ITabItem tabItem = tabs4Rows[i];

					// In certain cases, not all rows are loaded up yet.  The rowCount variable
					// is set somewhere & is possibly not updated before this method is called.
					if (tabItem == null)
						break;

					// get the row element
					TabRowUIElement			rowElement  = oldTabRowElements[i];

					if ( null == rowElement && null != oldElements	)
					{
						rowElement = 
							ExtractExistingElement(oldElements, typeof(TabRowUIElement), true) as TabRowUIElement;
					}

					if ( null == rowElement )
					{
						rowElement = new TabRowUIElement(this);
					}

					rowElement.Initialize(tabItem);
					rowElement.Rect = rowArea;
					// Every row is inserted at the same index after the buttons, so later rows
					// come before earlier ones in ChildElements.
					this.ChildElements.Insert(count, rowElement);

					rowArea.Offset( offset );
				}
			}

			if (tabLineHeight > 0)
			{
				// The tab line element is created or reused only while a tab line is shown.
				TabLineUIElement tabLine = ExtractExistingElement( oldElements, typeof(TabLineUIElement), true ) as TabLineUIElement;
				if ( null == tabLine )
				{
					tabLine = new TabLineUIElement( this, this.TabManager );
				}

				tabLine.Rect = tabLineRect;
            
				this.ChildElements.Add( tabLine );
			}

		}


		/// <summary>
		/// Used to resolve the specified appearance property for this element.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure on which to base the resolved appearance.</param>
		/// <param name="requestedProps">A bit array of the specific properties of the appearance that the caller is trying to resolve.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            
			this.tabManager.TabProvider.ResolveDefaultAppearance(ref appearance, ref requestedProps);

			// If the group element is being drawn in a non-propertypage
			// mode then clear the themed element alpha since we want 
			// to show any background through that the tabs.
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) &&
				0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
			{
				TabStyle tabStyle = this.tabManager.StyleResolved;

				// Property page styles keep their themed alpha. Every other style makes it
				// transparent so the background shows through.
				if (tabStyle != TabStyle.PropertyPage && tabStyle != TabStyle.PropertyPageSelected)
				{
					appearance.ThemedElementAlpha = Alpha.Transparent;

					requestedProps &= (~AppearancePropFlags.ThemedElementAlpha);
				}
			}

			// call the base method
			base.InitAppearance (ref appearance, ref requestedProps);
		}

        /// <summary>
        /// Hot tracking only runs for a live control, outside a drag and with HotTrack on.
        /// Otherwise only the base verification runs, with the caller's recursive flag.
        /// </summary>
        protected override void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
		{
			Control control = controlElement.Control;

			// If the control is null or not fully initialized don't do anything
			if ( null == control || !control.IsHandleCreated || control.Disposing || control.IsDisposed || this.tabManager.IsDragging || !this.tabManager.TabProvider.HotTrack )
			{
                base.VerifyChildElements(controlElement, recursive);
				return;
			}

			// now call the base class which recreates the child elements if necessary
            base.VerifyChildElements(controlElement, true);


			// Now check the element under the mouse, since we have to redraw any
            // time the element under the mouse changes
			Point point = control.PointToClient(Control.MousePosition);

			ITabItem itemUnderMouse = null;

			// get the element at the specified point
			UIElement eUnderMouse = this.ElementFromPoint( point );

			// if we are over an element then get the item from the context
			if ( null != eUnderMouse )
				itemUnderMouse = eUnderMouse.GetContext(typeof(ITabItem), true) as ITabItem;


			// get the hottrack element since we will need to invalidate
			// it as well
			ITabItem hotTrackItem = this.TabManager.HotTrackTabItem;
                
			// if they are the same, then we are done as we are still 
			// over the same element as we were
			if ( itemUnderMouse == hotTrackItem )
				return;

			// The hot track item is updated even during a paint. Child elements are dirtied only
			// when not drawing.
			this.tabManager.SetHotTrackTabItem( itemUnderMouse );

			// now dirty the child elements of the previous owner and 
			// the new owner (if we are drawing)
			if ( ! this.IsDrawing )
			{
				if ( null != hotTrackItem )
				{
					eUnderMouse = this.tabManager.GetUIElement( hotTrackItem );

					if ( null != eUnderMouse )
						eUnderMouse.DirtyChildElements( true );

				}										  

				// Don't invalidate the area since we dirty the child elements
				// of the row element we invalidate.
				if ( null != itemUnderMouse )
				{
					eUnderMouse = this.tabManager.GetUIElement( itemUnderMouse );

					if ( null != eUnderMouse )
						eUnderMouse.DirtyChildElements( true );
				}
			}
		}

		/// <summary>
		/// Invoked on a mouse move event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

            // Moves are forwarded to the manager only while this element holds the mouse capture.
            if (this.tabManager != null && !this.tabManager.Disposed && this.HasCapture)
				this.tabManager.MouseMoveTabGroup(e);
		}

		/// <summary>
		/// Invoked when capture of the mouse was lost for reasons other
		/// than MouseUp
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			base.OnCaptureAborted ();

            if (this.tabManager != null)
				this.tabManager.ElementCaptureAborted( this );

		}

		/// <summary>
		/// Invoked on a mouse up event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		/// <returns>True if the element supports a CaptureElement and it returns false on the current MouseUp.</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// call the base method first
			bool result = base.OnMouseUp(e);

            // The result becomes true when the manager handles the mouse up, even if the base
            // returned false.
            if (this.tabManager != null && !this.tabManager.Disposed && this.tabManager.MouseUpTabGroup( e ))
				result = true;

			return result;
		}

		/// <summary>
		/// Indicates whether the element can use the ESCAPE key to cancel capture
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			// Whether Escape cancels capture is decided by the drag manager.
			get { return null != this.tabManager ? this.tabManager.DragManager.CancelOnEscape : base.CancelCaptureOnEscape; }
		}

		private TabManager    tabManager = null;
	}

	#endregion // TabGroupUIElement
}
