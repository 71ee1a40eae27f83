/*
 * Lays out a scrollbar's children from a ScrollBarInfo and its ScrollBarLook: arrow buttons,
 * optional min/max buttons, and a track that fills whatever space the buttons leave. It also
 * reacts to the info's property-change notifications by dirtying, invalidating or re-laying out.
 * Reset links element and info both ways, subscribing to SubObjectPropChanged and setting the
 * info's ScrollBarElement, and undoes both for any previous info. PositionChildElements rebuilds
 * the children on each layout, reusing old button elements where it can and unhooking click
 * handlers from old buttons that were not reused. Button clicks go to OnElementClick, which
 * forwards them to the info.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Class for UIElements used in drawing various types of scrollbars
	/// </summary>
	public class ScrollBarUIElement : UIElement
	{
		#region Member variables
		/// <summary>
		/// Built lazily by AccessibilityInstance and cleared by Reset, so a new ScrollBarInfo gets
		/// its own accessible object.
		/// </summary>
		private System.Windows.Forms.AccessibleObject accessibleObject;
		private ScrollTrackUIElement scrollTrackElement = null;
		private UIElementEventHandler uielementHandler = null;
		/// <summary>
		/// Only Reset assigns this. It becomes null after OnDispose, which is why members check it
		/// even though the constructor rejects null.
		/// </summary>
		ScrollBarInfo	scrollInfo = null;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler	= null;
		#endregion Member variables

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="scrollInfo">The scrollbar info the element displays</param>
		public ScrollBarUIElement( UIElement parent, ScrollBarInfo scrollInfo ) : base( parent )
		{	
			// A non-null info is required at construction. Later members still handle null because
			// disposal clears the field.
			if ( scrollInfo == null )
				throw new ArgumentNullException();

			this.Reset( scrollInfo );
		}


		#endregion Constructor

		#region Base Class Overrides

		#region OnDispose
		//
		protected override void OnDispose() 
		{
			// Passing null unsubscribes from the info's change event and clears the info's
			// back-reference if it still points here. Without this, the info would keep notifying
			// a disposed element.
			this.Reset( null );
			
			base.OnDispose();
		}
		

		#endregion OnDispose

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are kept aside so arrow and min/max elements can be reused by
			// direction. Whatever is left over is unhooked at the end of the method.
			UIElementsCollection oldChildElements = this.ChildElements;

			// Null out the child elements.
			//
			this.childElementsCollection = null;

			// Returning here leaves the element with no children at all.
			if ( this.Disposed || null == this.ScrollInfo || null == this.ScrollLook )
				return;


			// The code is split into multiple methods to make it easier to read
			// and maintain.
			//
			Rectangle rect = this.RectInsideBorders; 

			// The info is told about the resize before any button or track rectangles are
			// computed.
			this.ScrollInfo.ScrollBarResized();

			// Buttons start at the system scrollbar metrics. One dimension is then forced to the
			// bar's thickness, and the other shrinks if space runs short.
			if ( ScrollBarArrowStyle.None != this.ScrollLook.ScrollBarArrowStyle )
			{
				// Here is how we compute button size.
				//
				Size btnSize = new Size( SystemInformation.VerticalScrollBarWidth,
					SystemInformation.HorizontalScrollBarHeight );

				// Figure how many buttons that will fit.
				//
				int numButtons;
				if ( ScrollBarArrowStyle.BothAtEachEnd == this.ScrollLook.ScrollBarArrowStyle )
					numButtons = 4;
				else
					numButtons = 2;

				// Min/max buttons add one button beside each arrow, so the count doubles: 2
				// becomes 4, or 4 becomes 8.
				bool displayMinMax = this.ScrollLook.MinMaxButtonsVisible;
				if ( displayMinMax )
					numButtons *= 2;

				// Extra check that there is enough space for the buttons.
				if ( this.ScrollInfo.Orientation == Orientation.Horizontal )
				{
					// For a horizontal bar, buttons take the full height, and their combined width
					// is checked against the available width.
					btnSize.Height = rect.Height;
					int requiredSpace = btnSize.Width * numButtons;

					if ( requiredSpace > rect.Width )
					{
						// Min/max buttons are dropped only when the shortfall is under half the
						// button count. Example: 4 buttons of 17 px need 68 px. At width 67 the
						// shortfall of 1 is under 2, so two buttons of 67/2 = 33 px remain. At
						// width 50 all four stay at 50/4 = 12 px.
						if ( displayMinMax && (requiredSpace - rect.Width) < (numButtons / 2) )
						{
							displayMinMax = false;
							numButtons /= 2;
							requiredSpace /= 2;
						}

						// Integer division; any leftover pixels stay with the track.
						btnSize.Width = rect.Width / numButtons;
					}
				}
				else
				{
					// The vertical case mirrors the horizontal one, with buttons taking the full
					// width and height being the contested dimension.
					btnSize.Width = rect.Width;
					int requiredSpace = btnSize.Height * numButtons;

					if ( requiredSpace > rect.Height )
					{
						if ( displayMinMax && (requiredSpace - rect.Height) < (numButtons / 2) )
						{
							displayMinMax = false;
							numButtons /= 2;
							requiredSpace /= 2;
						}

						btnSize.Height = rect.Height / numButtons;
					}
				}

				// Add Scroll Arrow and MinMax buttons
				//
				switch ( this.ScrollLook.ScrollBarArrowStyle )
				{
					// rect is passed by ref. Each call carves its buttons off one end, so after
					// the switch rect is the area left for the track.
					case ScrollBarArrowStyle.BothAtEachEnd :
						this.AddButtonsTopLeft( true, ref rect, btnSize, oldChildElements, displayMinMax );
						this.AddButtonsBottomRight( true, ref rect, btnSize, oldChildElements, displayMinMax );
						break;

					case ScrollBarArrowStyle.BothAtLeftTop :
						this.AddButtonsTopLeft( true, ref rect, btnSize, oldChildElements, displayMinMax );
						break;

					case ScrollBarArrowStyle.BothAtRightBottom :
						this.AddButtonsBottomRight( true, ref rect, btnSize, oldChildElements, displayMinMax );
						break;

					// With false, each end gets only its own arrow (Up/Left at the start,
					// Down/Right at the end), plus its min/max button when shown.
					case ScrollBarArrowStyle.OneAtEachEnd :
						this.AddButtonsTopLeft( false, ref rect, btnSize, oldChildElements, displayMinMax );
						this.AddButtonsBottomRight( false, ref rect, btnSize, oldChildElements, displayMinMax );
						break;
					default:
						break;
				}
			}

			// The track is added only when the remaining rectangle has no negative dimension. A
			// zero width or height still gets a track.
			if ( rect.Height >= 0 && rect.Width >= 0 )
			{
				// The track element is created once and kept across layouts; only its rectangle
				// changes.
				if ( this.scrollTrackElement == null )
				{
					this.scrollTrackElement = new ScrollTrackUIElement( this );
				}

				this.scrollTrackElement.Rect = rect;
				this.ChildElements.Add( scrollTrackElement );
			}
			
			// Unhook the remaining scrollArrow and minmax elements from the handler.
			//
			this.UnhookRemainingElements( oldChildElements );
		} 

		#endregion PositionChildElements	
	
		#region InitAppearance

		/// <summary>
		/// Invoked to initialize the appearance the element.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ScrollBarLook scrollLook = this.ScrollLook;

			if ( null != scrollLook )
				scrollLook.ResolveAppearance( ref appearance, ref requestedProps );

		} 
		#endregion InitAppearance

		#region Enabled

		/// <summary>
		/// returns if the element is enabled.
		/// </summary>
		public override bool Enabled
		{
			get 
			{
				// The element is disabled if the base says so. Otherwise it follows the info's
				// EnabledResolved, and it counts as enabled when there is no info.
				if ( false == base.Enabled )
					return false;

				ScrollBarInfo scrollInfo = this.ScrollInfo;
				return null == scrollInfo || scrollInfo.EnabledResolved;
			}
			set
			{
				base.Enabled = value;
			}
		}

		#endregion Enabled	
	
		#region IsAccessibleElement
		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}
		#endregion // IsAccessibleElement


		#region AccessibilityInstance
		/// <summary>
		/// Returns shared accessibility object for the element.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// cache the accessible object
				if (this.accessibleObject == null && null != this.scrollInfo )
				{
					// Created once from the current info and cached until Reset changes the info.
					this.accessibleObject = this.scrollInfo.CreateAccessibilityInstance( null );
				}

				return this.accessibleObject;
			}
		}
		#endregion // AccessibilityInstance
		#endregion Base Class Overrides

		#region Private/Internal Properties

		internal ScrollBarInfo ScrollInfo
		{
			get { return this.scrollInfo; }
		}

		/// <summary>
		/// Returns null when there is no info. Layout and appearance code treat that as nothing to
		/// draw.
		/// </summary>
		internal ScrollBarLook ScrollLook
		{
			get
			{
				if ( null != this.scrollInfo )
					return this.scrollInfo.ScrollBarLook;

				return null;
			}
		}


		/// <summary>
		/// One cached delegate is used for every ElementClick subscription and unsubscription on
		/// the button elements.
		/// </summary>
		private UIElementEventHandler UIElementHandler
		{
			get
			{
				if ( null == this.uielementHandler )
					this.uielementHandler = new UIElementEventHandler( this.OnElementClick );

				return this.uielementHandler;
			}
		}

		/// <summary>
		/// Returns the orientation of the scrollbar.
		/// </summary>
		public Orientation Orientation
		{
			get 
			{ 
				ScrollBarInfo scrollInfo = this.ScrollInfo;

				if ( null == scrollInfo )
					return Orientation.Horizontal;

				return scrollInfo.Orientation; 
			}
		}

		/// <summary>
		/// Cached the same way, so Reset adds and removes the same delegate instance.
		/// </summary>
		private Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
				{
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );
				}

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion Private/Internal Properties

		#region Private Methods

		/// <summary>
		/// Detaches from the old info before attaching to the new one. Passing null only detaches.
		/// </summary>
		protected void Reset( ScrollBarInfo scrollInfo )
		{
			// Hook up and down from the scroll info object.
			// 
			if ( null != this.scrollInfo )
			{
				// The back-reference is cleared only if it still names this element, so another
				// element that has since claimed the info keeps its link.
				this.scrollInfo.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// Remove self as a ScrollBarElement of the scrollinfo.
				//
				if ( this.scrollInfo.ScrollBarElement == this )
					this.scrollInfo.ScrollBarElement = null;
			}

			this.scrollInfo = scrollInfo;
			// The accessible object belongs to the old info, so it is dropped and rebuilt on next
			// access.
			this.accessibleObject = null;
			
			if ( null != this.scrollInfo )
			{
				// Set self as a ScrollBarElement of for the scrollinfo.
				//
				this.scrollInfo.ScrollBarElement = this;

				this.scrollInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}		


		/// <summary>
		/// Places buttons from the leading edge inward; each button sits at rect.Location and rect
		/// then shrinks past it. Vertical order is min(Up), Up, Down, min(Down). Example: rect Y=0,
		/// H=100 with 17 px buttons becomes Y=17, H=83 after the first button.
		/// </summary>
		private void AddButtonsTopLeft( bool bothButtons, ref Rectangle rect, Size btnSize, UIElementsCollection oldElements, bool displayMinMax )
		{

			ScrollBarInfo scrollInfo = this.ScrollInfo;

			if ( null == scrollInfo )
				return;


			ScrollArrowUIElement arrowUIElement	= null;
			MinMaxButtonUIElement minmaxUIElement = null;

			// Do the top/left buttons first.
			//
			if ( Orientation.Vertical == scrollInfo.Orientation )
			{
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Up, oldElements );
					minmaxUIElement.Rect = new System.Drawing.Rectangle( rect.Location, btnSize );
					rect.Y += btnSize.Height;
					rect.Height -= btnSize.Height;
					this.ChildElements.Add( minmaxUIElement );
				}

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Up, oldElements );
				arrowUIElement.Rect = new System.Drawing.Rectangle( rect.Location, btnSize );
				rect.Y += btnSize.Height;
				rect.Height -= btnSize.Height;
				this.ChildElements.Add( arrowUIElement );
				// In the single-arrow case only the Up/Left arrow and its min/max button go at
				// this end.
				if ( !bothButtons )
					return;

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Down, oldElements );
				arrowUIElement.Rect = new System.Drawing.Rectangle( rect.Location, btnSize );
				rect.Y += btnSize.Height;
				rect.Height -= btnSize.Height;
				this.ChildElements.Add( arrowUIElement );
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Down, oldElements );
					minmaxUIElement.Rect = new System.Drawing.Rectangle( rect.Location, btnSize );
					rect.Y += btnSize.Height;
					rect.Height -= btnSize.Height;
					this.ChildElements.Add( minmaxUIElement );
				}
			}
			else
			{
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Left, oldElements );
					minmaxUIElement.Rect = new Rectangle( rect.Location, btnSize );
					rect.X += btnSize.Width;
					rect.Width -= btnSize.Width;
					this.ChildElements.Add( minmaxUIElement );
				}

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Left, oldElements );
				arrowUIElement.Rect = new Rectangle( rect.Location, btnSize );
				rect.X += btnSize.Width;
				rect.Width -= btnSize.Width;
				this.ChildElements.Add( arrowUIElement );
				if ( !bothButtons )
					return;

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Right, oldElements );
				arrowUIElement.Rect = new Rectangle( rect.Location, btnSize );
				rect.X += btnSize.Width;
				rect.Width -= btnSize.Width;
				this.ChildElements.Add( arrowUIElement );
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Right, oldElements );
					minmaxUIElement.Rect = new Rectangle( rect.Location, btnSize );
					rect.X += btnSize.Width;
					rect.Width -= btnSize.Width;
					this.ChildElements.Add( minmaxUIElement );
				}
			}
		}


		/// <summary>
		/// Places buttons from the trailing edge inward: each one sits at rect.Bottom or rect.Right
		/// minus the button size, and only the size shrinks. Example: Y=17, H=83 with 17 px buttons
		/// puts the Down arrow at Y=83, leaving H=66. It relies on ScrollInfo being non-null, which
		/// PositionChildElements checks first.
		/// </summary>
		private void AddButtonsBottomRight( bool bothButtons, ref Rectangle rect, Size btnSize, UIElementsCollection oldElements, bool displayMinMax )
		{
			ScrollArrowUIElement arrowUIElement = null;
			MinMaxButtonUIElement minmaxUIElement = null;
			
			// loc carries rect's cross-axis coordinate (X for vertical, Y for horizontal); only
			// the along-axis coordinate is recomputed per button.
			Point loc = rect.Location;

			if ( Orientation.Vertical == this.ScrollInfo.Orientation )
			{
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Down, oldElements );
					loc.Y = rect.Bottom - btnSize.Height;
					minmaxUIElement.Rect = new Rectangle( loc, btnSize );
					rect.Height -= btnSize.Height;
					this.ChildElements.Add( minmaxUIElement );
				}

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Down, oldElements );
				loc.Y = rect.Bottom - btnSize.Height;
				arrowUIElement.Rect = new Rectangle( loc, btnSize );
				rect.Height -= btnSize.Height;
				this.ChildElements.Add( arrowUIElement );
				if ( !bothButtons )
					return;

				loc.Y = rect.Bottom - btnSize.Height;
				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Up, oldElements );
				arrowUIElement.Rect = new Rectangle( loc, btnSize );
				rect.Height -= btnSize.Height;
				this.ChildElements.Add( arrowUIElement );
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Up, oldElements );
					loc.Y = rect.Bottom - btnSize.Height;
					minmaxUIElement.Rect = new Rectangle( loc, btnSize );
					rect.Height -= btnSize.Height;
					this.ChildElements.Add( minmaxUIElement );
				}
			}
			else
			{
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Right, oldElements );
					loc.X = rect.Right - btnSize.Width;
					minmaxUIElement.Rect = new Rectangle( loc, btnSize );
					rect.Width -= btnSize.Width;
					this.ChildElements.Add( minmaxUIElement );
				}

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Right, oldElements );
				loc.X = rect.Right - btnSize.Width;
				arrowUIElement.Rect = new Rectangle( loc, btnSize );
				rect.Width -= btnSize.Width;
				this.ChildElements.Add( arrowUIElement );
				if ( !bothButtons )
					return;

				arrowUIElement = this.ExtractScrollArrow( ScrollButton.Left, oldElements );
				loc.X = rect.Right - btnSize.Width;
				arrowUIElement.Rect = new Rectangle( loc, btnSize );
				rect.Width -= btnSize.Width;
				this.ChildElements.Add( arrowUIElement );
				if ( displayMinMax )
				{
					minmaxUIElement = this.ExtractMinMaxButton( ScrollButton.Left, oldElements );
					loc.X = rect.Right - btnSize.Width;
					minmaxUIElement.Rect = new Rectangle( loc, btnSize );
					rect.Width -= btnSize.Width;
					this.ChildElements.Add( minmaxUIElement );
				}
			}
		}


		/// <summary>
		/// Returns the first undisposed old arrow with the same direction. Its slot in oldElements
		/// is nulled so it cannot be matched twice and is skipped by UnhookRemainingElements.
		/// </summary>
		private ScrollArrowUIElement ExtractScrollArrow( ScrollButton scrollButton, UIElementsCollection oldElements )
		{
			if ( null != oldElements )
			{
				for ( int i = 0; i < oldElements.Count; i++ )
				{
					ScrollArrowUIElement arrowElement = oldElements[i] as ScrollArrowUIElement;

					if ( null != arrowElement )
					{
						if ( arrowElement.Direction == scrollButton )
						{
							if ( !arrowElement.Disposed )
							{
								oldElements[i] = null;

								if ( null != this.ScrollInfo )
								{
									// Settings are copied from the info on every layout. That is
									// how an AutoRepeatDelay change, which dirties the children,
									// reaches existing arrows.
									arrowElement.AutoRepeatDelay 				= this.ScrollInfo.AutoRepeatDelay;
									arrowElement.PriorityScrolling				= this.ScrollInfo.PriorityScrolling;
								}

								return arrowElement;
							}
						}
					}
				}
			}

			// set props from parent
			ScrollArrowUIElement element;
			element = new ScrollArrowUIElement( this, scrollButton );

			if ( null != this.ScrollInfo )
			{
				element.AutoRepeatDelay 				= this.ScrollInfo.AutoRepeatDelay;
				element.PriorityScrolling				= this.ScrollInfo.PriorityScrolling;
			}

			// Only newly created arrows subscribe here; reused ones keep the subscription they
			// already had.
			element.ElementClick += this.UIElementHandler;
			return element;
		}



		private MinMaxButtonUIElement ExtractMinMaxButton( ScrollButton scrollButton, UIElementsCollection oldElements )
		{
			// Any old min/max button is taken regardless of direction. Reset then retargets it to
			// the requested direction.
			MinMaxButtonUIElement element = (MinMaxButtonUIElement)UIElement.ExtractExistingElement( oldElements, typeof( MinMaxButtonUIElement ), true );

			if ( null != element )
			{
				element.Reset( scrollButton );
				return element;
			}

			element = new MinMaxButtonUIElement( this, scrollButton );

			element.ElementClick += this.UIElementHandler;
			
			return element;
		}



		/// <summary>
		/// Removes the click handler from old arrow and min/max elements still left in the
		/// collection. Slots nulled by ExtractScrollArrow are skipped.
		/// </summary>
		private void UnhookRemainingElements( UIElementsCollection oldElements )
		{
			// unhook the click events for the rest of the existing scroll arrow 
			// elements.
			//
			if ( null != oldElements )
			{
				for ( int i = 0; i < oldElements.Count; i++ )
				{
					if ( null == oldElements[i] )
						continue;

					if ( oldElements[i] is ScrollArrowUIElement )
					{
						((ScrollArrowUIElement)oldElements[i]).ElementClick -= this.UIElementHandler;
					}
					else if ( oldElements[i] is MinMaxButtonUIElement )
					{
						((MinMaxButtonUIElement)oldElements[i]).ElementClick -= this.UIElementHandler;
					}
				}
			}


		}

		private void OnSubObjectPropChange( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			if ( null == this.scrollInfo )
				return;

			// Only changes raised by this element's own info, with a scrollbar property id, are
			// handled.
			if ( propChangeInfo.Source == this.scrollInfo &&
				 propChangeInfo.PropId is ScrollBarPropertyIds )
			{   
				ScrollBarPropertyIds	propId =  (ScrollBarPropertyIds) propChangeInfo.PropId;

				// A ScrollBarLook change carries the look's own property in its trigger, and that
				// inner id is used instead. So, for example, an appearance change inside the look
				// takes the appearance case below.
				if ( ScrollBarPropertyIds.ScrollBarLook == propId &&
					null != propChangeInfo.Trigger &&
					 propChangeInfo.Trigger.PropId is ScrollBarPropertyIds )
					propId = (ScrollBarPropertyIds) propChangeInfo.Trigger.PropId;

				switch ( propId )
				{
					case ScrollBarPropertyIds.AutoRepeatDelay:
						this.DirtyChildElements( !this.IsDrawing );
						break;

					// Ending capture on the control stops any capture-based interaction, such as a
					// thumb drag, which the thumb ends when capture is aborted.
					case ScrollBarPropertyIds.CancelScroll:
					{
						ControlUIElementBase control = this.ControlElement;
						if ( null != control )
							control.TerminateCapture();
						break;
					}
					case ScrollBarPropertyIds.ThumbReposition:
					{
						// Nothing is done until both a thumb and a track exist. The thumb is only
						// dirtied when its computed rectangle actually differs from its current
						// one.
						UIElement thumbElement = this.GetDescendant( typeof( ScrollThumbUIElement ) );
						
						if ( null == thumbElement || null == this.scrollTrackElement )
							break;
						
						Rectangle thumbRectOld = thumbElement.Rect;
						Rectangle thumbRectNew = this.scrollInfo.GetScrollThumbRect( this.scrollTrackElement.Rect );
						
						if ( thumbRectOld == thumbRectNew )
							break;
						
						bool	drawing = this.IsDrawing;
						
						// When not inside a paint, the control is updated synchronously afterwards
						// so the moved thumb shows at once.
						this.scrollTrackElement.DirtyChildElements( !drawing );

						// If not drawing-control, update the control to repaint the things
						if ( !drawing )
							this.ControlElement.Control.Update( );
					}
						break;
				
					case ScrollBarPropertyIds.Visible:
						// Visibility changes the parent's layout, so the parent is dirtied. The
						// flag is true outside drawing, and also during drawing when the info has
						// just become hidden.
						if ( null != this.Parent )
							this.Parent.DirtyChildElements( !this.IsDrawing || 
								( null != this.scrollInfo && !this.scrollInfo.Visible ) );
						break;

					case ScrollBarPropertyIds.Appearance:
					case ScrollBarPropertyIds.ThumbAppearance:
					case ScrollBarPropertyIds.ButtonAppearance:
					case ScrollBarPropertyIds.TrackAppearance:
					{
						// Call our Invalidate method which will invalidate just our area 
						// if based on the Disposition
						//
						if ( !this.IsDrawing && null == propChangeInfo.FindPropId( AppearancePropIds.FontData ) )
							this.Invalidate();
					}
						break;
					case ScrollBarPropertyIds.Minimum:
					case ScrollBarPropertyIds.Maximum:
					case ScrollBarPropertyIds.Value:
					case ScrollBarPropertyIds.LargeChange:
					case ScrollBarPropertyIds.Enabled:
					case ScrollBarPropertyIds.ShowsFocus:
					case ScrollBarPropertyIds.AutoDisable:						
						this.DirtyChildElements( !this.IsDrawing );
						break;
					default:
						// mark all descrendat elements dirty so our Draw method
						// will be invoked
						this.DirtyChildElements( !this.IsDrawing );
						break;
				}
			}
		}
		#endregion Private Methods

		#region Non-Private Methods

		#region OnElementClick

		// Event handler for clicks on up and down buttons
		//
		private void OnElementClick( object sender, UIElementEventArgs e )
		{
			ScrollBarInfo scrollInfo = this.ScrollInfo;

			if ( null == scrollInfo )
				return;

			if ( e.Element is MinMaxButtonUIElement )
			{
				scrollInfo.MinMaxButtonPressed(((MinMaxButtonUIElement)e.Element).Direction);
				scrollInfo.EndScroll();
			}
			else if ( e.Element is ScrollArrowUIElement )
			{
				scrollInfo.SmallIncrement( ((ScrollArrowUIElement)e.Element).Direction );
			}
		}

		#endregion OnElementClick


		#endregion Non-Private Methods

	}
}
