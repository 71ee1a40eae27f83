#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTabs
{



	/// <summary>
	/// Performs the common operations of dragging a tab.
	/// </summary>
	public class TabDragManager : Infragistics.Shared.DisposableObject
	{
		#region DisposableObject overrides

		/// <summary>
		/// Performs the actual release of managed resources.
		/// </summary>
		protected override void OnDispose()
		{
			// Disposing ends any drag in progress, so the scroll timer and the indicator manager
			// are released.
			this.CancelDrag();
		}

		#endregion //DisposableObject overrides

		// Instance members

		private TabManager      tabManager          = null;
		private Control         dragSourceControl   = null;

		private ITabItem        tabBeingDragged     = null;
		private bool            isDragging          = false;

		private ITabItem        dropTab             = null;

		private DragDropIndicatorManager   indicatorManager = null;

		private Timer           scrollTimer         = null;
		private TabHitTestInfo	lastHitTest;
		private Point           lastPoint;
		private bool            isValidDropLocation = false;
		private bool            isDropPointBeforeDropTab = false;

		/// <summary>
		/// Initializes a new instance of the TabDragManager class.
		/// </summary>
		/// <param name="manager">The associated tab manager object.</param>
		public TabDragManager( TabManager manager )
		{
			if ( null == manager )
				throw new ArgumentNullException( "manager", "A valid 'TabManager' must be specified." );

			this.tabManager = manager;
		}

		/// <summary>
		/// Returns a boolean indicating if we are currently in a drag operation.
		/// </summary>
		public virtual bool IsDragging
		{
			get
			{
				return this.isDragging;
			}
		}

		/// <summary>
		/// Gets the tabItem being dragged.
		/// </summary>
		public ITabItem Tab
		{
			get
			{
				return tabBeingDragged;
			}
		}

		/// <summary>
		/// Gets the TabManager object associated with this Manager.
		/// </summary>
		public TabManager TabManager
		{
			get
			{
				return this.tabManager;
			}
		}

		/// <summary>
		/// Gets the manager responsible for the lifetime of the IndicatorControl.
		/// </summary>
		protected DragDropIndicatorManager IndicatorManager
		{
			get
			{
				return this.indicatorManager;
			}
		}

		/// <summary>
		/// Gets the <see cref="Timer"/> used time scrolling of the TabManager.
		/// </summary>
		protected System.Windows.Forms.Timer ScrollTimer
		{
			get
			{
				if (null == this.scrollTimer)
				{
					// Created on first access, so reading ScrollTimer always yields a timer. Use
					// HasScrollTimer to test for one without creating it.
					this.scrollTimer = Utilities.CreateTimer();
					this.scrollTimer.Tick += new System.EventHandler(this.OnScrollTimerTick);
				}

				return this.scrollTimer;
			}
		}

		/// <summary>
		/// Gets a boolean value indicating whether the Manager has a ScrollTimer.
		/// </summary>
		protected bool HasScrollTimer
		{
			get
			{
				return null != this.scrollTimer;
			}
		}

		/// <summary>
		/// Gets the control that owns the tab that is being dragged.
		/// </summary>
		protected Control DragSourceControl
		{
			get
			{
				return this.dragSourceControl;
			}
		}


		/// <summary>
		/// Used to initiate the drag operation.
		/// </summary>
		/// <param name="tabOffset">The offset of the mouse from the top-left corner of the dragged tab at the time the drag operation starts.</param>
		/// <param name="tabToDrag">The tabItem being dragged.</param>
		/// <param name="tabElement">The UIElement for the tab being dragged.</param>
		/// <returns>True if the drag operation started successfully, false otherwise.</returns>
		public bool StartDrag( System.Drawing.Point tabOffset, ITabItem tabToDrag, UIElement tabElement )
		{
			// Call InitiateDrag to allow cancellation of the drag operation or change the indicator.
			this.isDragging = InitiateDrag(tabOffset, tabToDrag, tabElement);

			if (this.isDragging)
			{
				// ProcessMouseMove does nothing while dragSourceControl is null, so a drag that
				// fails to start ignores mouse moves.
				this.tabBeingDragged = tabToDrag;
				this.dragSourceControl = tabElement.Control;
			}
			else
			{
				this.dragSourceControl = null;
				this.tabBeingDragged = null;
			}

			return this.isDragging;
		}


		/// <summary>
		/// Performs initialization of the drag operation.
		/// </summary>
		/// <param name="tabOffset">The offset of the mouse from the top-left corner of the tab at the time the drag operation starts.</param>
		/// <param name="tabToDrag">The tabItem being dragged.</param>
		/// <param name="tabElement">The UIElement for the tab being dragged.</param>
		/// <returns>True if the drag operation started successfully, false otherwise.</returns>
		/// <remarks>The default implementation initializes the IndicatorManager.</remarks>
		protected virtual bool InitiateDrag(System.Drawing.Point tabOffset, ITabItem tabToDrag, UIElement tabElement)
		{
			// The indicator orientation is the opposite of the tab orientation. Vertical tabs get
			// a horizontal indicator, which lies across the gap between two stacked tabs.
			Orientation orientation = tabManager.IsVerticalTab ? Orientation.Horizontal : Orientation.Vertical;
			this.indicatorManager = new DragDropIndicatorManager( tabOffset, tabElement, orientation, tabElement.Control );
			return true;
		}

		/// <summary>
		/// Processes the event of the ScrollTimer.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnScrollTimerTick(object sender, System.EventArgs e)
		{
			// Scrolls one item per tick, in the direction from the latest hit test. Once
			// IsDragging is false, ticks do nothing.
			if (this.IsDragging && this.lastHitTest.ScrollDirection != DragScrollDirection.None)
			{
				ScrollType type = this.lastHitTest.ScrollDirection == DragScrollDirection.Next ? 
									ScrollType.NextItem : ScrollType.PreviousItem;
				this.TabManager.ScrollTabs(type, 1);
			}
		}

		/// <summary>
		/// Maps the distance from the visible tab area to a tick interval in milliseconds. A larger
		/// distance gives a shorter interval, so scrolling gets faster: 10 gives 500, 150 gives 100
		/// and 350 gives 25.
		/// </summary>
		private int GetScrollInterval(int distance)
		{
			if (distance < 20)
			{
				return 500;
			}
			else if (distance < 100)
			{
				return 200;
			}
			else if (distance < 200)
			{
				return 100;
			}
			else if (distance < 300)
			{
				return 50;
			}
			else
			{
				return 25;
			}
		}

		/// <summary>
		/// Forces the control to repaint if it has initiated the drag operations
		/// and is not yet disposed. We need to do this to ensure that the drag 
		/// and drop indicator images are erased.
		/// </summary>
		private void ForceControlUpdate()
		{
			// Update is skipped when the control is gone or being disposed.
			if( null == this.dragSourceControl || 
				this.dragSourceControl.IsDisposed || 
				this.dragSourceControl.Disposing )
				return;

			this.dragSourceControl.Update();
		}

		/// <summary>
		/// A method used to process the move of the mouse during the
		/// execution of the drag operation.
		/// </summary>
		/// <param name="e">The MouseEventArgs associated with the move.</param>
		public virtual void ProcessMouseMove(MouseEventArgs e)
		{
			// If there is no drag source control then return
			if (null == this.dragSourceControl)
				return;

			// Get the position of the mouse.
			System.Drawing.Point mousePoint = Control.MousePosition;

			// convert the location to our local control's client coordinates
			System.Drawing.Point point = this.dragSourceControl.PointToClient(mousePoint);

			// If the client position of the mouse hasn't changed, then there's nothing to do.
			if (point == this.lastPoint)
				return;

			// The old indicator area is invalidated before the indicator moves, so its previous
			// image gets repainted.
			if( null != this.indicatorManager && this.indicatorManager.IsDragIndicatorVisible )
			{
				// If the drag indicator is currently visible, then we need to 
				// invalidate the area where the indicator is drawn since the indicator
				// will appear in a new location.
				
				UIElement tabGroup = this.tabManager.TabGroupElement;

				if( tabGroup != null )
				{
					Control targetControl = tabGroup.Control;

					if( null != targetControl &&
						!targetControl.IsDisposed &&
						targetControl.IsHandleCreated )
					{
						Rectangle invalidRect = 
							targetControl.RectangleToClient(
							this.indicatorManager.DragIndicatorRectangle );

						// make it a little bigger than it actually is
						invalidRect.Inflate(5,5);

						// inflate the rect by the tab spacing so we capture any
						//neighbors that might be overlapping
						int spacing = this.tabManager.InterTabSpacingResolved;
						// Negative spacing means neighbouring tabs overlap. For example, a spacing
						// of -3 widens the area by another 3 pixels on each side.
						if (spacing < 0)
						{
							invalidRect.Inflate(-spacing, -spacing);
						}

						// Nothing is invalidated when the indicator lies wholly outside the tab
						// group.
						if (invalidRect.IntersectsWith(tabGroup.Rect))
						{
							targetControl.Invalidate( invalidRect, false );
						}
					}
				}
			}

			// now get the element at the point
			TabHitTestInfo hitTest = this.TabManager.HitTest(point);
			UIElement		element = hitTest.Element;
			ITabItem		tab = hitTest.Tab;

			// No tab under the mouse means no valid drop. The drop indicator is hidden and the No
			// cursor is shown.
			if (null == element || null == tab)
			{
				this.isValidDropLocation = false;
				this.dropTab = null;

				if (null != this.indicatorManager)
				{
					if (this.indicatorManager.IsDropIndicatorVisible)
					{
						// Pending paints are flushed while the indicator is still shown, so its
						// image is erased before it is hidden.
						this.ForceControlUpdate();
					}

					this.indicatorManager.HideDropIndicator();
				}

				if (Cursor.Current != Cursors.No)
					Cursor.Current = Cursors.No;

				// A negative distance means the point is inside the tab area, so no scrolling
				// happens there.
				if (hitTest.ScrollDirection == DragScrollDirection.None ||
					hitTest.Distance < 0)
				{
					// if we're no longer over the scroll area, 
					// then turn off the scrolling timer
					if (this.HasScrollTimer)
					{
						this.ScrollTimer.Enabled = false;
					}
				}
				else
				{
					// we are over the scroll area, so start and update the timer 
					// so the scrolling speeds up the closer we get to the edge
					int interval = this.GetScrollInterval(hitTest.Distance);
					// The timer is only touched when it is missing, stopped or running at another
					// rate. This access creates the timer when it does not exist yet.
					if (!this.HasScrollTimer || !this.ScrollTimer.Enabled || this.ScrollTimer.Interval != interval)
					{
						this.ScrollTimer.Interval = interval;
						this.ScrollTimer.Enabled = true;
					}
				}
			}
			else
			{
				// Hovering over a tab stops any auto-scrolling.
				if (this.HasScrollTimer)
				{
					this.ScrollTimer.Enabled = false;
				}

				this.isValidDropLocation = true;
				this.dropTab = tab;

				// set up the original rect to be the tab itself
				System.Drawing.Rectangle elementRect = element.Rect;

				// depending on the orientation of the tabs, we use either
				// the top/left or bottom/right of the element to determine
				// drop indicator where the indicator is going to appear
				// so we first get the whole rect of the tab row
				Rectangle rowRect;
				bool isVerticalTab = this.TabManager.IsVerticalTab;
				// The tab rect is stretched across the whole row on the cross axis, so the
				// indicator spans the row and not just the tab.
				if (null != element.Parent)
				{
					rowRect = element.Parent.Rect;

					// stretch the rect to fill the tab row...
					if (isVerticalTab)
					{
						elementRect.X = rowRect.X;
						elementRect.Width = rowRect.Width;
					}
					else
					{
						elementRect.Y = rowRect.Y;
						elementRect.Height = rowRect.Height;
					}
				}

				// now convert to screen coordinates so that
				// indicator will align properly.
				System.Drawing.Rectangle indicatorRect =
					this.dragSourceControl.RectangleToScreen(elementRect);

				IndicatorAlignment align;
				// The half of the tab under the mouse picks Near or Far. The Far side is widened
				// by one pixel so the indicator covers the border.
				if (isVerticalTab)
				{
					if (e.Y < elementRect.Y + elementRect.Height / 2)
						align = IndicatorAlignment.Near;
					else
					{
						indicatorRect.Height += 1; // account for borders
						align = IndicatorAlignment.Far;
					}

				}
				else
				{
					if (e.X < elementRect.X + elementRect.Width / 2)
					{
						align = IndicatorAlignment.Near;
					}
					else
					{
						indicatorRect.Width += 1; // account for borders
						align = IndicatorAlignment.Far;
					}
				}

				TabOrientation tabOrient = this.TabManager.TabOrientationResolved;
				// In the left-to-right or top-to-bottom layouts, Near means before the drop tab.
				// In the reversed layouts, Far means before it.
				switch (tabOrient)
				{
					case TabOrientation.TopLeft:
					case TabOrientation.BottomLeft:
					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
						this.isDropPointBeforeDropTab = align == IndicatorAlignment.Near;
						break;
					case TabOrientation.TopRight:
					case TabOrientation.BottomRight:
					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
						this.isDropPointBeforeDropTab = align == IndicatorAlignment.Far;
						break;
				}

				// now make any adjust for spacing between tabs
				if ( null != this.indicatorManager )
				{
					int spacing = this.tabManager.InterTabSpacingResolved;

					if (0 != spacing)
					{
						int rowNumber = this.tabManager.GetTabItemRowNumber(tab);

						// for SingleLine styles we need to adjust the position. Since there will be not rows
						// in this case, the index will be 0.
						if ((this.isDropPointBeforeDropTab && this.tabManager.GetFirstVisibleTabOnRow(rowNumber) != tab) ||
							(!this.isDropPointBeforeDropTab && this.tabManager.GetLastVisibleTabOnRow(rowNumber) != tab))
						{
							switch (tabOrient)
							{
								case TabOrientation.TopLeft:
								case TabOrientation.BottomLeft:
								default:
									if (this.isDropPointBeforeDropTab)
										indicatorRect.X -= spacing - spacing/2;
									else
										indicatorRect.X += spacing/2;
									break;
								case TabOrientation.TopRight:
								case TabOrientation.BottomRight:
									if (this.isDropPointBeforeDropTab)
										indicatorRect.X += spacing - spacing/2;
									else
										indicatorRect.X -= spacing/2;
									break;
								case TabOrientation.LeftTop:
								case TabOrientation.RightTop:
									if (this.isDropPointBeforeDropTab)
										indicatorRect.Y -= spacing - spacing/2;
									else
										indicatorRect.Y += spacing/2;
									break;
								case TabOrientation.LeftBottom:
								case TabOrientation.RightBottom:
									if (this.isDropPointBeforeDropTab)
										indicatorRect.Y += spacing - spacing/2;
									else
										indicatorRect.Y -= spacing/2;
									break;
							}
						}
					}

					// now we can just show the indicator
					this.indicatorManager.ShowDropIndicator(indicatorRect, align);

					// if we're at a new tab location, then repaint
					if (this.lastHitTest.Element != hitTest.Element)
					{
						this.ForceControlUpdate();
					}
				}

				if (Cursor.Current != Cursors.Arrow)
					Cursor.Current = Cursors.Arrow;
			}

			// cache the information about the last hit test
			this.lastHitTest = hitTest;

			if (null != this.indicatorManager)
			{
				// The drag image follows the mouse in screen coordinates, whether or not the
				// current point is a valid drop.
				indicatorManager.ShowDragIndicator( mousePoint );
			}

			// cache the last point
			this.lastPoint = point;
		}

		/// <summary>
		/// A method used to cancel the drag and end the drag operation.
		/// </summary>
		public virtual void CancelDrag()
		{
			this.DragEnded();
		}

		/// <summary>
		/// A method used to end the drag operation.
		/// </summary>
		protected virtual void DragEnded()
		{
			// turn off the drag flag
			this.isDragging = false;

			// dispose of the timer
			if (this.HasScrollTimer)
			{
				// The timer is disposed and the field cleared, so a later drag creates a new
				// timer.
				this.scrollTimer.Enabled = false;
				this.scrollTimer.Dispose();
				this.scrollTimer = null;
			}

			// dispose of the indicator manager
			if (null != this.indicatorManager)
			{
				indicatorManager.Dispose();
				indicatorManager = null;
			}

			this.isValidDropLocation = false;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Gets whether the drag operation should be cancelled when the user presses the escape key.
		/// </summary>
		public virtual bool CancelOnEscape
		{ get { return true; } }

		/// <summary>
		/// A method called by the framework to process the drop of the item
		/// being dragged.
		/// </summary>
		public virtual void ProcessDrop()
		{
			if (this.isValidDropLocation)
			{
				ITabItem movedTab = this.tabBeingDragged;
				// Dropping a tab onto itself leaves the order unchanged. The drag still ends
				// below.
				if (movedTab != this.dropTab)
				{
					this.TabManager.MoveTabItem(movedTab, this.dropTab,
						this.isDropPointBeforeDropTab
						? RelativePosition.BeforeItem
						: RelativePosition.AfterItem);
				}
			}			

			// The drag ends on every drop, valid or not.
			this.DragEnded();
		}
			
	}

	/// <summary>
	/// Structure used to get information about the tab at a 
	/// specified point. Used with drag/drop operations.
	/// </summary>
	public struct TabHitTestInfo
	{
		/// <summary>
		/// A default instance has a null tab and element, distance 0 and an empty row rect.
		/// </summary>
		private ITabItem tab;
		private UIElement tabElement;
		private DragScrollDirection scrollDirection;
		private int distance;
		private Rectangle rowAreaRect;

		/// <summary>
		/// The tab at the specified location.
		/// </summary>
		public ITabItem Tab
		{
			get { return this.tab; }
			set { this.tab = value; }
		}
		/// <summary>
		/// The element at the specified location.
		/// </summary>
		public UIElement Element
		{
			get { return this.tabElement; }
			set { this.tabElement = value; }
		}
		/// <summary>
		/// Identifies the scroll direction if the point is within
		/// range of a scroll button.
		/// </summary>
		public DragScrollDirection ScrollDirection
		{
			get { return this.scrollDirection; }
			set { this.scrollDirection = value; }
		}

		/// <summary>
		/// Gets the distance the item is from the visible tabs area when
		/// ScrollDirection is set to Next, Previous or None. Negative means 'inside'.
		/// </summary>
		public int Distance
		{
			get { return this.distance; }
			set { this.distance = value; }
		}

		/// <summary>
		/// Gets the rectangle of the area containing the tab.
		/// </summary>
		public Rectangle RowAreaRect
		{
			get { return this.rowAreaRect; }
			set { this.rowAreaRect = value; }
		}
	}

}
