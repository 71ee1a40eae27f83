#region Using directives

using System;
using System.Windows.Forms;
using Infragistics.Win.Design;

using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// An UIElement that represents a tab item.
	/// </summary>
    public class TabItemUIElement : ImageAndTextUIElementEx
    {
		#region Member variables

		private ITabItem tabItem = null;
		private TabManager tabManager = null;
		private System.Windows.Forms.Timer timer = null;

		#endregion // Member variables
        
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The immediate parent to this object.</param>
		/// <param name="tab">The tab item associated with this UIElement. This can be passed as null, and added later by setting the Tab property.</param>
		/// <param name="tabManager">The TabManager object to which this UIElement belongs.</param>
		public TabItemUIElement(UIElement parent, ITabItem tab, TabManager tabManager) : base(parent)
		{
			// The setter does not use tabManager, so it may run before that field is assigned. A
			// null tab leaves the element empty until one is set.
			this.TabItem = tab;
			this.tabManager = tabManager;
		}
		#endregion // Constructor

		#region Properties

		#region TabItem

		/// <summary>
		/// Returns or sets the tab item associated with this UIElement.
		/// </summary>
		public ITabItem TabItem
		{
			get
			{ 
				return this.tabItem; 
			}
			set
			{
				// Assigning the same tab again does nothing, so no children are dirtied.
				if (this.tabItem == value) 
					return;

				this.tabItem = value;
				// The tab item also becomes the element's primary context.
				this.PrimaryContext = value;

				// DirtyChildElements can cause an infinite recursion when called
				// while drawing (e.g. when the tabs have tool tips).
				//
				if ( !this.IsDrawing )
					this.DirtyChildElements( );
			}
		}

		#endregion // TabItem

		#region TabManager

		/// <summary>
		/// Returns the TabManager object to which this UIElement belongs.
		/// </summary>
		public TabManager TabManager
		{
			get
			{ 
				return this.tabManager; 
			}
		}

		#endregion // TabManager

		#region BorderStyle

		/// <summary>
		/// Gets or sets the border style for the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Get the tab manager once instead of much more often
				TabManager tabManager = this.TabManager;

				// The style comes from the manager whenever there is one. Solid is used only
				// without a manager.
				return tabManager == null
					? UIElementBorderStyle.Solid
					: tabManager.BaseBorderStyle;
			}
			set
			{ 
				base.BorderStyle = value; 
			}
		}

		#endregion // BorderStyle
		
		#region CancelCaptureOnEscape
		/// <summary>
		/// Gets whether to give this control a chance to consume the Escape key via PerformAction.
		/// </summary>
		public override bool CancelCaptureOnEscape
		{
			get
			{
				// Escape does not cancel a capture held by this element.
				return false;
			}
		}
        #endregion //CancelCaptureOnEscape

		#region WantsMouseHoverNotification

		// Overrode WantsMouseHoverNotification which indicates whether the UIElement should 
		// be notified about mouse hover.
		//
		/// <summary>
		/// Gets a boolean value indicating if this element should be notified via 
		/// OnMouseHover if the mouse is paused over it.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				// Hover notifications are needed for OnMouseHover, which reports truncated text to
				// the manager.
				return true;
			}
		}

		#endregion // WantsMouseHoverNotification
 
		#region Enabled
		/// <summary>
		/// Returns or sets whether the tab item is enabled. The TabItem associated with this UIElement must also be enabled. 
		/// </summary>
		public override bool Enabled
		{
			get
			{
				bool enbaled = base.Enabled;

				// The element counts as enabled only when both it and its tab item are. Without a
				// tab item it is always disabled.
				if ( enbaled )
				{
					ITabItem tab = this.TabItem;

					if ( null != tab )
						return tab.Enabled;
				}

				return false;
			}
			set
			{
				base.Enabled = value;
			}
		}

		#endregion // Enabled

		#region BorderSides
		/// <summary>
		/// Returns the border(s) that should be drawn for this element. Returned value is a combination of one or more of the left, right, top, and bottom flags.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return this.tabManager.TabBorderSides;
			}
		}
		#endregion // BorderSides

		#region DrawsFocusRect

		/// <summary>
		/// Returns true if the UIElement should display to indicate whether or not it has the input focus.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				// The focus rect is drawn only for the active tab and only when the provider shows
				// focus.
				return this.tabManager.TabProvider.ShowFocus &&
					(this.tabManager.GetTabItemState(this.tabItem) & TabState.Active) == TabState.Active;
			}
		}

		#endregion // DrawsFocusRect

		#region IsSelectedTab
		/// <summary>
		/// Returns true if this tab is currently selected.
		/// </summary>
		private bool IsSelectedTab
		{
			get
			{
				return this.tabItem == this.tabManager.SelectedTabItem;
			}
		}
		#endregion // IsSelectedTab

		#region ClipSelf
		// Overrode ClipSelf property to return true in case of some tab styles because those 
		// tab styles rely on the ClipSelf propety (to be true) to work correctly.
		//
		/// <summary>
		/// Returns true if the element should be clipped to its own region.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				TabManager tabManager = this.TabManager;
				if ( null != tabManager )
				{
					// These styles give the tab a non-rectangular Region. Returning true makes
					// Contains and drawing use that shape.
					switch ( tabManager.StyleResolved )
					{
						case TabStyle.PropertyPage :
						case TabStyle.PropertyPageSelected :
						case TabStyle.Excel :
						case TabStyle.PropertyPageFlat:
						case TabStyle.PropertyPage2003:
							return true;
					}
				}

				return base.ClipSelf;
			}
		}

		#endregion // ClipSelf

		#region Region
		/// <summary>
		/// Returns the region associated with this element.
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				TabManager tabManager = this.TabManager;

				if ( null != tabManager )
				{
					switch ( tabManager.StyleResolved )
					{
						case TabStyle.PropertyPage :
						case TabStyle.PropertyPageSelected :
						{
							Region region = base.Region;
							GraphicsPath path = new GraphicsPath();

							Rectangle r = this.Rect;

							switch ( tabManager.TabOrientationResolved )
							{
								case TabOrientation.TopLeft :
								case TabOrientation.TopRight :
								default :
								{
									// The triangles cut from the two corners on the outer edge
									// have 2-pixel legs at top and left edges and 3-pixel legs at
									// bottom and right edges. For a top tab at (0,0,60,20) they
									// are (0,0),(2,0),(0,2) and (58,0),(60,0),(60,2).
									path.AddPolygon( new Point[] { 
										new Point( r.Left, r.Top ),
										new Point( r.Left + 2, r.Top ),
										new Point( r.Left, r.Top + 2 ) } );
									path.CloseFigure( );

									path.AddPolygon( new Point[] { 
										new Point( r.Right - 2, r.Top ),
										new Point( r.Right, r.Top ),
										new Point( r.Right, r.Top + 2 ) } );
									path.CloseFigure( );
									break;
								}

								case TabOrientation.BottomLeft :
								case TabOrientation.BottomRight :
								{
									path.AddPolygon( new Point[] { 
										new Point( r.Left, r.Bottom - 3 ),
										new Point( r.Left, r.Bottom ),
										new Point( r.Left + 2, r.Bottom ) } );
									path.CloseFigure( );

									path.AddPolygon( new Point[] { 
										new Point( r.Right - 3, r.Bottom ),
										new Point( r.Right, r.Bottom - 3 ),
										new Point( r.Right, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}

								case TabOrientation.LeftTop :
								case TabOrientation.LeftBottom :
								{
									path.AddPolygon( new Point[] { 
										new Point( r.Left, r.Top ),
										new Point( r.Left + 2, r.Top ),
										new Point( r.Left, r.Top + 2 ) } );
									path.CloseFigure( );

									path.AddPolygon( new Point[] { 
										new Point( r.Left, r.Bottom - 3 ),
										new Point( r.Left, r.Bottom ),
										new Point( r.Left + 2, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}

								case TabOrientation.RightTop :
								case TabOrientation.RightBottom :
								{
									path.AddPolygon( new Point[] { 
										new Point( r.Right - 2, r.Top ),
										new Point( r.Right, r.Top ),
										new Point( r.Right, r.Top + 2 ) } );
									path.CloseFigure( );

									path.AddPolygon( new Point[] { 
										new Point( r.Right - 3, r.Bottom ),
										new Point( r.Right, r.Bottom - 3 ),
										new Point( r.Right, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}
							}

							region.Exclude( path );
							path.Dispose( );
							
							return region;
						}

						case TabStyle.Excel :
						{
							Region region = base.Region;
							GraphicsPath path = new GraphicsPath();
							
							Rectangle r = this.Rect;
							// The left edge slants across 7 pixels and the right edge across 8.
							// For a top tab at X = 10, Top = 0, Bottom = 20, the first excluded
							// triangle is (9,20), (17,0), (10,0).
							int offset = 7;

							switch ( tabManager.TabOrientationResolved )
							{
								case TabOrientation.TopLeft :
								case TabOrientation.TopRight :
								default :
								{
									path.AddLines( new Point[] { new Point( r.X - 1, r.Bottom ),
										new Point( r.X + offset, r.Top ),
										new Point( r.X, r.Top ) } );
									// The first triangle is excluded inside each case and the path
									// is reset for reuse. The second triangle is excluded once,
									// after the switch.
									path.CloseFigure( );
									region.Exclude( path );
									path.Reset( );

									path.AddLines( new Point[] { new Point( r.Right - 8, r.Top ),
										new Point( r.Right, r.Top ),
										new Point( r.Right, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}

								case TabOrientation.BottomLeft :
								case TabOrientation.BottomRight :
								{
									path.AddLines( new Point[] { new Point( r.X - 1, r.Top ),
										new Point( r.X + offset, r.Bottom ),
										new Point( r.X, r.Bottom ) } );
									path.CloseFigure( );
									region.Exclude( path );
									path.Reset( );

									path.AddLines( new Point[] { new Point( r.Right - 8, r.Bottom ),
										new Point( r.Right, r.Top ),
										new Point( r.Right, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}

								case TabOrientation.LeftTop :
								case TabOrientation.LeftBottom :
								{
									path.AddLines( new Point[] { new Point( r.Left, r.Top - 1 ),
										new Point( r.Right, r.Top - 1 ),
										new Point( r.Left, r.Top + offset ) } );
									path.CloseFigure( );
									region.Exclude( path );
									path.Reset( );

									path.AddLines( new Point[] { new Point( r.Left, r.Bottom - 8 ),
										new Point( r.Left, r.Bottom ),
										new Point( r.Right, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}

								case TabOrientation.RightTop :
								case TabOrientation.RightBottom :
								{
									path.AddLines( new Point[] { new Point( r.Right, r.Top - 1 ),
										new Point( r.Left, r.Top - 1 ),
										new Point( r.Right, r.Top + offset ) } );
									path.CloseFigure( );
									region.Exclude( path );
									path.Reset( );

									path.AddLines( new Point[] { new Point( r.Right, r.Bottom - 8 ),
										new Point( r.Right, r.Bottom ),
										new Point( r.Left, r.Bottom ) } );
									path.CloseFigure( );
									break;
								}
							}

							// Only need to exclude once
							region.Exclude( path );

							return region;
						}

						case TabStyle.PropertyPageFlat:
						{
							Rectangle r = this.Rect;

							GraphicsPath path; 

							switch ( tabManager.TabOrientationResolved )
							{
								case TabOrientation.TopLeft :
								case TabOrientation.TopRight :
								default :
								{
									// The corners rounded with radius 5 are those on the side
									// where the tabs sit, so a top tab is rounded at its top.
									path = DrawUtility.GetRoundedRectPath( r, 5, Corners.Top ); 
									break;
								}

								case TabOrientation.BottomLeft :
								case TabOrientation.BottomRight :
								{
									path = DrawUtility.GetRoundedRectPath( r, 5, Corners.Bottom ); 
									break;
								}

								case TabOrientation.LeftTop :
								case TabOrientation.LeftBottom :
								{
									path = DrawUtility.GetRoundedRectPath( r, 5, Corners.Left ); 
									break;
								}

								case TabOrientation.RightTop :
								case TabOrientation.RightBottom :
								{
									path = DrawUtility.GetRoundedRectPath( r, 5, Corners.Right ); 
									break;
								}
							}

							// a region of an open figure clips everything away under Mono (libgdiplus)
							path.CloseFigure( );
							Region region = new Region( path );
							path.Dispose( );
							
							return region;
						}

						case TabStyle.PropertyPage2003:
						{
							Rectangle r = this.Rect;
							int size = tabManager.IsVerticalTab ? r.Width : r.Height;
							int slopeExtent = (int)TabUtilities.CalculatePropertyPage2003SlopeExtent( size );

							// The slope extent is derived from the tab's thickness across the
							// strip: its width for vertical tabs, its height otherwise. With a
							// 24-pixel-high top tab, size is 24.
							using( GraphicsPath path = TabUtilities.GetPropertyPage2003Path( tabManager.TabOrientationResolved, r, slopeExtent ) )
							{
								// a region of an open figure clips everything away under Mono (libgdiplus)
								path.CloseFigure( );
								Region region = new Region( path );

								// While a drag is being started, the outline is widened, unioned,
								// widened again and unioned again. The region then covers a band
								// around the tab shape as well as the shape itself.
								if ( tabManager.IsInitiatingDrag )
								{
									using ( Pen pen = new Pen( Color.Black, -1 ) )
									{
										pen.Alignment = PenAlignment.Center;
										path.Widen( pen );

										region.Union( path );

										path.Widen( pen );

										region.Union( path );
									}
								}

								return region;
							}
						}
					}
				}

				// Styles not listed above, and a missing manager, use the base region unchanged.
				return base.Region;
			}
		}
		#endregion // Region

		#region ChildElementRect

		/// <summary>
		/// Gets the ChildElementRect.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The RectInsideBorders property allows you to know what portion of the element
		/// will be available for embedders if they need to draw embedder artifacts.
		/// </p>
		/// </remarks>
		protected override System.Drawing.Rectangle ChildElementRect
		{
			get
			{
				System.Drawing.Rectangle r = base.ChildElementRect;

				// In Comet there is interlacing between the border of the selected
				// tab and the client edge of the tab manager. In 3.0x, this interlacing
				// appears to have been removed. Now, the border moves outwards. In
				// order to simulate that, we need to know that the tab is selected,
				// then adjust the child element rect of the tab so that it does not
				// encroach into the client edge.
				//
				TabManager tabManager = this.TabManager;
				if ( null != tabManager )
				{
					bool isSelected = ( tabManager.TabProvider.GetTabItemState( this.TabItem ) & TabState.Selected ) == TabState.Selected;

					if ( isSelected )
					{
						// Only the selected tab is shrunk. It loses the selection growth plus the
						// client edge line height on the side facing the client area. For a
						// 24-pixel-high top tab with an increase of 2 and a line height of 3, the
						// child rect is 19 high.
						int selectIncrease = tabManager.SelectTabHeightIncrease;
						int clientIncrease = 0;

						// The line height is counted only when the client edge is shown and is
						// positive, so a zero or negative height adds nothing.
						if ( tabManager.DisplayTabClientEdge && tabManager.TabLineHeight > 0 )
							clientIncrease = tabManager.TabLineHeight;

						int totalIncrease = clientIncrease + selectIncrease;

						if ( totalIncrease > 0 )
						{
							switch ( tabManager.TabOrientationResolved )
							{
								case TabOrientation.TopLeft :
								case TabOrientation.TopRight :
								default :
								{
									r.Height -= totalIncrease;

									break;
								}

								case TabOrientation.BottomLeft :
								case TabOrientation.BottomRight :
								{
									r.Height -= totalIncrease;
									// Tabs at the bottom face the client area with their top edge,
									// so the rect is also moved down by the same amount. That
									// moves the removed strip to the top.
									r.Y += totalIncrease;

									break;
								}

								case TabOrientation.LeftTop :
								case TabOrientation.LeftBottom :
								{
									r.Width -= totalIncrease;

									break;
								}

								case TabOrientation.RightTop :
								case TabOrientation.RightBottom :
								{
									r.Width -= totalIncrease;
									// Tabs on the right face the client area with their left edge,
									// so the rect is moved right by the same amount as it shrinks.
									r.X += totalIncrease;

									break;
								}
							}
						}
					}
				}

				return r;
			}
		}

		#endregion // ChildElementRect

		#endregion // Properties

        #region Methods

		#region DrawFocus

		/// <summary>
		/// Draws the focus focus rectangle.
		/// </summary>
		/// <param name="drawParams">Pointer to UIElementDrawParams structure.</param>
		/// <remarks>
		/// Editing Note: This function will draw the focus rectangle for this element. This function will be called on elements that had DrawsFocusRect return true and (HasFocus() || HasCapture()).
		/// </remarks>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			// The focus rectangle sits 2 pixels inside the borders on every side.
			r.Inflate( new Size ( -2, -2 ) );
			drawParams.DrawFocusRectangle(r);
		}
		#endregion // DrawFocus

		#region GetBorderWidths

		/// <summary>
		/// Gets the border widths for the element.
		/// </summary>
		/// <param name="sides">An enum designating which sides of a border this element has. A the sides specified. Note that this mey be combination of one or more values by ORing them together.</param>
		/// <param name="style">An enum of type UIElementBorderStyle that indicates the style to use for the border. The value Default may be specified to use the border style for this element's orientation. This is determined by calling the element's GetBorderStyle passing in the IsHorizontal() of the orientation.</param>
		/// <returns>A UIElementBorderWidths object which contains the widths for the requested element and style.</returns>
		public override UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, System.Windows.Forms.Border3DSide sides)
		{
			// The requested style and sides are ignored. All tabs share the manager's widths.
			return this.tabManager.TabBorderWidths;
		}
		#endregion // GetBorderWidths

		#region InitAppearance

		/// <summary>
		/// Initializes an AppearanceData structure.
		/// </summary>
		/// <param name="appearance">An uninitalized AppearanceData structure to be initialized.</param>
		/// <param name="requestedProps">Bit array specifying the appearance properties needing to be resolved. Those already resolved will be removed from the flags value.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ITabItem tabItem = this.TabItem;

			if ( null != tabItem )
			{
				// Before we called the ResolveAppearance off the tab item, we have to determine
				// the tab's state.
				//
				TabState state = this.tabManager.GetTabItemState( tabItem );                

				// Since we have already determined the state, we can call the Resolve method
				// on the tab item, which requests all the necessary props for its rendering.
				//
				tabItem.ResolveAppearance( state, ref appearance, ref requestedProps );

				// Added special processing for highlighting active tabs and AlphaLevel when
				// MultiRowSelectionStyle is HighlightTabs.
				//
				// ------------------------------------------------------------------------------
				if ( 0 == ( state & TabState.Selected ) 
					&& this.tabManager.IsMultiRowTabStyle 
					&& MultiRowSelectionStyle.HighlightTab == this.tabManager.MultiRowSelectionStyleResolved )
				{
					// Make the background color lighter if the tab is not hot tracked.
					//
					if ( 0 == ( state & TabState.Hot ) || ! this.tabManager.TabProvider.HotTrack )
					{
						// The alpha is set only when the caller asked for it and nothing earlier
						// has set it. The flag is then cleared so the base class does not resolve
						// it again.
						if ( 0 != ( requestedProps & AppearancePropFlags.AlphaLevel ) 
							&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.AlphaLevel ) )
						{
							appearance.AlphaLevel = 127;
							requestedProps = requestedProps & ~AppearancePropFlags.AlphaLevel;
						}
					}
				}
				// ------------------------------------------------------------------------------
			}

			base.InitAppearance (ref appearance, ref requestedProps);
		}
		#endregion // InitAppearance

		#region OnMouseEnter
		/// <summary>
		/// Called when the mouse has entered this object.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
            
			// The auto-select timer starts before the manager is told of the enter.
			this.StartTimer( );

			this.tabManager.MouseEnterTab( this.TabItem );

			// Children are re-laid out on enter only when hot tracking changes how the tab looks.
			if ( this.tabManager.TabProvider.HotTrack )
			{
				// DirtyChildElements can cause an infinite recursion when called
				// while drawing (e.g. when the tabs have tool tips).
				//
				if ( !this.IsDrawing )
					this.DirtyChildElements( );
			}
		}
		#endregion // OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Called when the mouse has left this object.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			// Leaving the tab cancels a pending auto-select.
			this.StopTimer( );

			this.tabManager.MouseLeaveTab( this.TabItem );
            
			// Children are re-laid out on leave only when hot tracking changes how the tab looks.
			if ( this.tabManager.TabProvider.HotTrack )
			{
				// DirtyChildElements can cause an infinite recursion when called
				// while drawing (e.g. when the tabs have tool tips).
				//
				if ( !this.IsDrawing )
					this.DirtyChildElements( );
			}
		}
		#endregion // OnMouseLeave

		#region OnMouseDown
		/// <summary>
		/// Called when there is a MouseDown event.
		/// </summary>
		/// <param name="e">A MouseEventArgs with the details.</param>
		/// <param name="adjustableArea">True if the cursor is currently over any adjustable area of an intersecting element. If adjustableArea is false, this element will be asked for a cursor via GetCursor.</param>
		/// <param name="captureMouseForElement">A reference to an UIElement that will eventually get mouse input. If not null, this element will be the only element to get MouseMove, MouseUp, and KeyDown/Up events.</param>
		/// <returns>True if the element needs the MouseDown event.</returns>
		/// <remarks>
		/// <p class="body">
		/// The captureMouseForElement allows the element to request that it get further mouse input events even if the mouse moves out of the element.
		/// </p>
		/// </remarks>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool leftButton = ( 0 != ( e.Button & System.Windows.Forms.MouseButtons.Left ) );

			// A press cancels any pending auto-select. This happens before the Disposed check, so
			// the timer is stopped even when the manager is gone.
			this.StopTimer( );

			// A disposed manager gets no notifications and the press is not handled.
			if (this.tabManager.Disposed)
				return false;

			// Send the event to the tabManager first.
			//
			ITabItem ti = this.TabItem;

			if ( null != ti && ti.Visible )
			{
				// When the manager handles the press here, the click notification and the base
				// handling are skipped.
				if ( this.tabManager.MouseDownTab( this, ti, e ) )
					return true;
			}

			// Enabled is false whenever there is no tab item, so TabClick never gets null here. It
			// can still get a tab that is not visible.
			if ( leftButton && this.Enabled )
				this.tabManager.TabClick( ti );

			if ( null != ti && ti.Visible )
			{
				if ( this.tabManager.AfterMouseDownTab( this, ti, e ) )
					return true;
			}

			// Only reached when neither manager hook consumed the press.
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion // OnMouseDown	

		#region DrawBorders
		/// <summary>
		/// Draws the borders for the element.
		/// </summary>
		/// <param name="drawParams">Pointer to UIElementDrawParams structure</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// When the manager draws the borders itself, the base borders are skipped.
			if ( this.tabManager.DrawTabBorders( this.TabItem, ref drawParams ) )
				return;

			base.DrawBorders(ref drawParams);
		}
		#endregion // DrawBorders

		#region Timer
		private void StartTimer( )
		{
			// make sure that any old timer is stopped
			//
			this.StopTimer(); 

			// There is no auto-select without a tab, with a disposed manager, with AutoSelect off
			// or during a drag.
			if ( this.TabItem == null || this.tabManager.Disposed )
				return;

			if ( ! this.tabManager.TabProvider.AutoSelect )
				return;

			if ( this.tabManager.IsDragging )
				return;

			this.timer = Utilities.CreateTimer();
			this.timer.Tick += new System.EventHandler(this.OnTimerTick);
			
			int interval = this.tabManager.TabProvider.AutoSelectDelay;
			// A zero or negative AutoSelectDelay becomes 1 ms, because a Windows Forms Timer
			// rejects an Interval below 1.
			if ( interval < 1 )
				interval = 1;

			this.timer.Interval = interval;
			this.timer.Start();
		}

		private void OnTimerTick(object sender, System.EventArgs e)
		{
			// The timer fires once. It is stopped before anything else, and state is checked again
			// because the control may be disposed or a drag may have begun during the delay.
			this.StopTimer();

			if ( null == this.Control || this.Control.IsDisposed || this.tabManager.Disposed )
				return;

			TabManager tabManager = this.tabManager;
			if ( null == tabManager || tabManager.IsDragging )
				return;

			tabManager.AutoSelectTab( this.TabItem );
		}

		private void StopTimer( )
		{
			// Does nothing when no timer exists, so it may be called repeatedly from mouse leave,
			// mouse down and dispose.
			if ( null == this.timer )
				return;

			this.timer.Stop();
			this.timer.Tick -= new System.EventHandler(this.OnTimerTick);
			this.timer.Dispose();
			this.timer = null;
		}
		#endregion // Timer

		#region OnDispose
		/// <summary>
		/// Called when the element is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Stopping the timer here keeps a pending auto-select from reaching an element that is
			// gone.
			this.StopTimer();
			base.OnDispose();
		}
		#endregion // OnDispose
             
		#region OnMouseHover

		// Overrode OnMouseHover.
		//
		/// <summary>
		/// Called when the mouse is hovering over this element. Before this method is called, 
		/// WantsMouseHoverNotification must be checked to see if this element should be 
		/// notified. If WantsMouseHoverNotification returns true, then this method is called. 
		/// The mouse hover behavior can be configured through UIElementsManager. The time 
		/// it takes for the mouse to hover over an element to register it as a mouse hover can 
		/// also be configured through UIElementsManager.MouseHoverTime. There is a 
		/// corresponding OnMouseLeave method.
		/// </summary>
		protected internal override void OnMouseHover( )
		{
			ITabItem tab = this.TabItem;

			if ( null != tab && ! this.tabManager.Disposed )
			{
				// A tab without text counts as fully rendered. Otherwise the text length is
				// compared with the characters actually drawn, which are tracked because
				// PositionChildElements turns tracking on. For "Document1", 9 characters of which
				// 6 were drawn means truncated.
				bool isTextFullyRendered = null != tab.Text ? tab.Text.Length == this.TextElement.CharactersRendered : true;
				this.tabManager.MouseHoverTab( this, tab, isTextFullyRendered );
			}
		}

		#endregion // OnMouseHover

		#region OnClick
		/// <summary>
		/// Called when the left mouse button is clicked.
		/// </summary>
		protected internal override void OnClick()
		{
			base.OnClick();

			ITabItem tab = this.TabItem;
			// Click, double-click, move and hover reach the manager only with a tab item and a
			// live manager.
			if ( null != tab && ! this.tabManager.Disposed )
				this.tabManager.ClickTab( this, tab );
		}
		#endregion // OnClick

		#region OnDoubleClick
		/// <summary>
		/// Called when the left mouse button is double clicked.
		/// </summary>
		/// <param name="adjustableArea">True if the cursor is currently over any adjustable area of an intersecting element.</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			base.OnDoubleClick( adjustableArea );

			ITabItem tab = this.TabItem;
			if ( null != tab && ! this.tabManager.Disposed )
				this.tabManager.DoubleClickTab( this, tab );
		}
		#endregion // OnDoubleClick

		#region OnMouseMove
		/// <summary>
		/// Called when the mouse moves over this element.
		/// </summary>
		/// <param name="e">The MouseEventArgs containing information about the mouse action.</param>
		protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			base.OnMouseMove( e );
	
			ITabItem tab = this.TabItem;

			if ( null != tab && ! this.tabManager.Disposed )
				this.tabManager.MouseMoveTab( this, tab, e );
		}
		#endregion // OnMouseMove

		#region OnMouseUp
		/// <summary>
		/// Called when the mouse button has been released.
		/// </summary>
		/// <param name="e">A MouseEventArgs with the details.</param>
		/// <returns>True if the element wants to handle the event. No additional UIElements will
		/// get the event.</returns>
		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			// The base result is kept, and the manager can only turn it into true.
			bool b = base.OnMouseUp( e );
            
			ITabItem tab = this.TabItem;

			if ( null != tab && ! this.tabManager.Disposed )
			{
				if ( this.tabManager.MouseUpTab( this, tab, e ) )
					return true;
			}

			return b;
		}
		#endregion // OnMouseUp

		#region DrawTheme

		/// <summary>
		/// Draws a themed element.
		/// </summary>
		/// <param name="drawParams">Reference to a structure containing draw specific information. This structure also contains a reference to the UIElement being drawn.</param>
		/// <returns>True if element was drawn.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			TabManager tabManager = this.TabManager;

            // Only the PropertyPage styles draw themed. Returning false lets the element draw
            // itself by other means.
            if ( tabManager.StyleResolved != TabStyle.PropertyPage && tabManager.StyleResolved != TabStyle.PropertyPageSelected )
				return false;

			TabState state = tabManager.GetTabItemState( this.TabItem );
						
			UIElementButtonState buttonState = (this.Enabled ? 0 : UIElementButtonState.Disabled);

			if ( ( state & TabState.Hot ) == TabState.Hot )
			{
				Control control = drawParams.ControlElement.Control;

				// Hot tracking is not shown in the designer.
				if ( control == null || control.Site == null || ! control.Site.DesignMode )
					buttonState |= UIElementButtonState.MouseOver;
			}
            else if ( tabManager.StyleResolved == TabStyle.PropertyPageSelected )
            {
                // In PropertyPageSelected only hot or selected tabs get a themed tab. For the
                // rest, true is returned with nothing drawn, so no other drawing happens for them.
                if ( tabManager.SelectedTabItem != this.TabItem )
                    return true;
            }

			TabLocation tabLocation;
			bool drawLeftBorder = false, drawRightBorder = false;
			Rectangle rect = this.Rect;

			switch ( tabManager.TabOrientationResolved )
			{
				case TabOrientation.TopLeft :
				case TabOrientation.TopRight :
				default :
				{
					// A border is drawn only on a tab that touches the matching end of its parent.
					// For vertical strips, "left" and "right" stand for the top and bottom ends.
					drawLeftBorder = ( rect.Left == this.Parent.Rect.Left );
					drawRightBorder = ( rect.Right == this.Parent.Rect.Right );

					tabLocation = TabLocation.Top;
					break;
				}

				case TabOrientation.BottomLeft :
				case TabOrientation.BottomRight :
				{
					drawLeftBorder = ( rect.Left == this.Parent.Rect.Left );
					drawRightBorder = ( rect.Right == this.Parent.Rect.Right );

					tabLocation = TabLocation.Bottom;
					break;
				}

				case TabOrientation.LeftTop :
				case TabOrientation.LeftBottom :
				{
					drawLeftBorder = ( rect.Top == this.Parent.Rect.Top );
					drawRightBorder = ( rect.Bottom == this.Parent.Rect.Bottom );

					tabLocation = TabLocation.Left;
					break;
				}

				case TabOrientation.RightTop :
				case TabOrientation.RightBottom :
				{
					drawLeftBorder = ( rect.Top == this.Parent.Rect.Top );
					drawRightBorder = ( rect.Bottom == this.Parent.Rect.Bottom );

					tabLocation = TabLocation.Right;
					break;
				}
			}

			return XPThemes.Tab.DrawTabItem( drawLeftBorder, drawRightBorder, false,
				( ( state & TabState.Selected ) == 0 ) ? false : true,
				buttonState, ref drawParams, this.Rect, drawParams.InvalidRect, tabLocation );
		}

		#endregion // DrawTheme

		#region Contains
        
		/// <summary>
		/// Returns a value that indicates whether the element itself contains the given point. If ignore clipping is true, this function returns true regardless of clipping assigned to the element.
		/// </summary>
		public override bool Contains(Point point, bool ignoreClipping )		
		{
			// With ClipSelf, the point must be inside the bounds and also inside the shaped
			// region. The cheap bounds test runs first, and the region fetched here is disposed
			// after the test.
			if ( this.ClipSelf )
			{
				// Don't call the getter multiple times, as it creates a new Region every time.
				if ( base.Contains( point, ignoreClipping ) == false )
					return false;

				using ( Region region = this.Region )
				{
					return region.IsVisible( point );
				}
			}

			return base.Contains( point, ignoreClipping );
		}

		#endregion // Contains

		#region Invalidate
		/// <summary>
		/// Invalidates this instance.
		/// </summary>
		public override void Invalidate ( bool update )
		{
			// If we are using the PropertyPage tab style, we need to invalidate
			// an extra pixel in each direction (one outside of the rect as well).
			// We need to compensate for whacky rendering.
			//
			TabManager tabManager = this.TabManager;

			if ( null != tabManager )
			{
				switch ( tabManager.StyleResolved )
				{
					case TabStyle.PropertyPage :
					case TabStyle.PropertyPageSelected :
					{
						Control control = this.Control;
						UltraControlBase controlBase = control as UltraControlBase;

						// Nothing is invalidated when there is no control or the control is in an
						// update batch.
						if ( control == null || controlBase != null && controlBase.IsUpdating )
							return;

						Rectangle rect = this.Rect;
						// An empty rect invalidates nothing.
						if ( !rect.Size.IsEmpty )
						{
							Rectangle r = rect;

							// The invalidated area is one pixel larger on every side than the
							// rect. For (10,0,60,20) it is (9,-1,62,22). Base invalidation is
							// never called for these styles.
							r.Inflate( 1, 1 );

							control.Invalidate( r );

							if ( update )
								control.Update();
						}
						return;
					}
				}
			}

			base.Invalidate( update );
		}
		#endregion // Invalidate

		#region PositionChildElements
		/// <summary>
		/// Prepares child elements for drawing.
		/// </summary>
		protected override void PositionChildElements()
		{
			TabManager tabManager = this.TabManager;
			ITabItem tabItem = this.TabItem;

			// The consumer may have removed this tab to "hide" it.
			//
			if ( null != tabItem && null != tabManager )
			{
				// The element is its own image-and-text element, so the settings below apply to
				// this element.
				ImageAndTextUIElementEx textElem = this;

				if ( null != textElem )
				{
					bool vertical = tabManager.IsVerticalText;
					bool rotated = tabManager.IsRotatedText;
					bool compress = tabManager.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowCompressed;

					TabState state = tabManager.GetTabItemState( tabItem );
					bool selected = ! ( 0 == ( state & TabState.Selected ) );

					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.AllRender;
					tabItem.ResolveAppearance( state, ref appData, ref flags );

					HAlign hAlign = appData.TextHAlign;
					VAlign vAlign = appData.TextVAlign;
					HAlign hImageAlign = appData.ImageHAlign;
					VAlign vImageAlign = appData.ImageVAlign;

					// Text and image alignments are mapped for vertical and rotated text before
					// they are applied, so the resolved appearance is always given in unrotated
					// terms.
					TabManager.TranslateAlignment( ref hAlign, ref vAlign, vertical, rotated );
					TabManager.TranslateAlignment( ref hImageAlign, ref vImageAlign, vertical, rotated );

					ContentAlignment imageAlign = AppearanceData.ContentAlignmentFromHVAlign( hImageAlign, vImageAlign );

					ImageList imageList = tabManager.GetImageList( tabItem );

					textElem.Image = appData.GetImage( imageList );
					textElem.ImageElement.ColorMaps = tabManager.GetImageColorMapTable( tabItem, appData.Image );
					
					textElem.Padding = tabManager.TabProvider.TabPadding;
					textElem.ScaledImageSize = tabManager.TabProvider.ImageSize;
					textElem.ScaleImage = tabManager.TabProvider.ScaleImages;

					textElem.UseTextPlacement = false;

					// In SingleRowCompressed only the selected tab shows text. The others keep
					// just their image.
					if ( compress && !selected )
					{
						textElem.Text = null;
					}
					else
					{
						textElem.Text = tabItem.Text;
					}
                    
					textElem.TextHAlign = hAlign;
					textElem.TextVAlign = vAlign;
					textElem.ImageHAlign = hImageAlign;
					textElem.ImageVAlign = vImageAlign;

					textElem.DrawsBackColor = true;
					textElem.DrawsImageBackground = true;
					// Needed by OnMouseHover to tell whether the text was cut off.
					textElem.TextElement.TrackCharactersRendered = true;
					textElem.TextElement.FocusableMouseButtons = System.Windows.Forms.MouseButtons.Left;
					
					textElem.RotateText = rotated;
					textElem.Vertical = vertical;

					textElem.HotkeyPrefix = tabManager.TabProvider.HotkeyPrefix;
				}
			}

			// The base positions the children after the properties above are set, and also when
			// there is no tab item or manager.
			base.PositionChildElements();
		}
		#endregion // PositionChildElements

		#region OnCaptureAborted
		/// <summary>
		/// Called when the capture of the mouse has been aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			base.OnCaptureAborted();

			// The manager is told when a capture held by this tab is aborted.
			if ( null != this.tabManager )
				this.tabManager.ElementCaptureAborted( this );
		}
		#endregion // OnCaptureAborted

        #endregion // Methods
	}
}
