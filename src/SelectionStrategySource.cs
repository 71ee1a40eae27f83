#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

#endregion


namespace Infragistics.Win
{
	#region SelectionStrategyBase
	/// <summary>
	/// Base class for all SelectionStrategy classes
	/// </summary>
	public abstract class SelectionStrategyBase : ISelectionStrategy
	{
        protected const int dragThreshold = 3;

		private ISelectionManager	selectionManager;

		//Timer used to continously scroll vertically
		protected Timer VerticalScrollTimer;

		//Timer used to continously scroll horzontally
		protected Timer HorizontalScrollTimer;

        protected ISelectableItem	 item;
		protected int				 xPos;
		protected int				 yPos;
		protected SelectState		 state;
        protected bool               ignoreNextMouseMove      = false;
        protected bool               inDragMode               = false;

		/// <summary>
		/// PreDrag means a draggable selected item was pressed and a drag is awaited.
		/// PotentialPreDrag means a press without Ctrl on an item that is selected or not
		/// selectable; the drag timer decides its outcome. CtlClick marks a Ctrl toggle.
		/// </summary>
		protected enum SelectState
		{
			SingleSelect,
			ExtSelect,
			PreDrag,
			PreEdit,
			CtlClick,
            PotentialPreDrag
		}

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		protected SelectionStrategyBase (ISelectionManager selectionManager)
		{
			if (selectionManager == null)
			{
				throw new NullReferenceException (SR.GetString("LE_Exception_92"));
			}

			this.selectionManager = selectionManager;
		}
		#region ISelectionStrategy Implementation

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.ISelectionManager"/> currently in use.
		/// </summary>
		public virtual ISelectionManager SelectionManager
		{
			get{return this.selectionManager;}
		}

		#region OnCancelMode
		/// <summary>
		/// Called when the SelectionManager get the OnMessageWindow with Cancel mode.
		/// </summary>
		public virtual void OnCancelMode()
		{
            // OnDragEnd receives true here, while the mouse-up paths pass false.
            if (this.inDragMode)
            {
                this.SelectionManager.OnDragEnd(true);
                this.inDragMode = false;
                this.SelectionManager.GetControl().Capture = false;
            }

			// Both scroll timers are stopped whether or not a drag was in progress, so no scroll
			// tick runs after cancel mode.
			KillHorizontalScrollTimer();
			KillVerticalScrollTimer();
		}
		#endregion OnCancelMode

		/// <summary>
		/// Returns true if the drag strategy is multi-select.
		/// </summary>
		public virtual bool IsMultiSelect{ get{return false;}}

		/// <summary>
		/// Returns true if the drag strategy is single select.
		/// </summary>
		public virtual bool IsSingleSelect{ get{return false;}}

		#endregion ISelectionStrategy Implementation
		#region OnMouseMessage
		/// <summary>
		/// Called when a the SelectionManager receives a Mouse Message
		/// </summary>
		/// <param name="item">The Item on which the mouse event is fired</param>
		/// <param name="msginfo">The MouseMessageInfo describing the mouse event</param>
		/// <returns></returns>
		public abstract bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msginfo);
		#endregion OnMouseMessage
		
		#region SetTimers

		/// <summary>
		/// Sets the Vertical Timer 
		/// </summary>
		/// <param name="nInterval">indicates the delay for the scroll</param>
		protected void SetVerticalScrollTimer (int nInterval)
		{
			if (VerticalScrollTimer == null)
			{
				VerticalScrollTimer = Utilities.CreateTimer();
				VerticalScrollTimer.Tick += new EventHandler (VerticalScrollTimer_Tick);
			}

			// The timer is restarted only if the interval changed or it is stopped. Stop and Start
			// would reset the countdown, so without this check a steady stream of moves would keep
			// postponing the tick.
			if (nInterval != VerticalScrollTimer.Interval ||
				VerticalScrollTimer.Enabled == false)
			{
				KillVerticalScrollTimer();
				VerticalScrollTimer.Interval = nInterval;
				VerticalScrollTimer.Start ();
			}
		}

		/// <summary>
		/// Called on the Tick event of the VerticalScrollTimer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void VerticalScrollTimer_Tick (object sender, EventArgs e)
		{
			if (this.selectionManager != null && VerticalScrollTimer != null)
			{
				// The timer is stopped before each scroll, so it fires only once per arming. The
				// synthetic move below goes through OnMouseMove and ManageTimers, which restart it
				// only while the cursor still needs scrolling.
				VerticalScrollTimer.Stop ();
				selectionManager.DoDragScrollVertical ( VerticalScrollTimer.Interval );
			}
			else
			{
				KillVerticalScrollTimer ();
				return;
			}

			if (selectionManager != null)
			{
				Control control = this.selectionManager.GetControl();

				// The control may be gone by the time the timer fires, and PointToClient needs a
				// live handle.
				if (control == null || control.IsDisposed)
					return;

				Point p = control.PointToClient (Form.MousePosition);

				// A Move is replayed at the current cursor position with a null item. This lets
				// the selection follow the content while it scrolls under a stationary mouse.
				MouseMessageInfo msginfo = new MouseMessageInfo(Control.MouseButtons, MouseMessageType.Move, p.X, p.Y);
				this.OnMouseMessage(null, ref msginfo);
			}
		}

		/// <summary>
		/// Disables the VerticalScrollTimer
		/// </summary>
		protected void KillVerticalScrollTimer()
		{
			if (VerticalScrollTimer != null)
			{
				VerticalScrollTimer.Stop();
			}
		}


		/// <summary>
		/// Sets the Horizontal Scroll Timer.
		/// </summary>
		/// <param name="nInterval">indicates the delay for the scroll</param>
		protected void SetHorizontalScrollTimer (int nInterval)
		{
			if (HorizontalScrollTimer == null)
			{
				HorizontalScrollTimer = Utilities.CreateTimer();
				HorizontalScrollTimer.Tick += new EventHandler (HorizontalScrollTimer_Tick);
			}

			// The timer is restarted only if the interval changed or it is stopped. Stop and Start
			// would reset the countdown, so without this check a steady stream of moves would keep
			// postponing the tick.
			if (nInterval != HorizontalScrollTimer.Interval ||
				HorizontalScrollTimer.Enabled == false)
			{
				KillHorizontalScrollTimer();
				HorizontalScrollTimer.Interval = nInterval;
				HorizontalScrollTimer.Start ();
			}
		}

		/// <summary>
		/// Called on the Tick event of the HorizontalScrollTimer
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void HorizontalScrollTimer_Tick (object sender, EventArgs e)
		{
			// The timer is stopped before each scroll, so it fires only once per arming. The
			// synthetic move below goes through OnMouseMove and ManageTimers, which restart it
			// only while the cursor still needs scrolling.
			if (this.selectionManager != null && HorizontalScrollTimer != null)
			{
				HorizontalScrollTimer.Stop ();
				selectionManager.DoDragScrollHorizontal ( HorizontalScrollTimer.Interval );
			}
			else
			{
				KillHorizontalScrollTimer ();
				return;
			}

			if (selectionManager != null)
			{
				Control control = this.selectionManager.GetControl();

				if (control == null || control.IsDisposed)
					return;

				Point p = control.PointToClient (Form.MousePosition);

				MouseMessageInfo msginfo = new MouseMessageInfo(Control.MouseButtons, MouseMessageType.Move, p.X, p.Y);
				this.OnMouseMessage(null, ref msginfo);
			}
		}

		/// <summary>
		/// Disables the HorizontalScrollTimer
		/// </summary>
		protected void KillHorizontalScrollTimer()
		{
			if (HorizontalScrollTimer != null)
			{
				HorizontalScrollTimer.Stop();
			}
		}
		#endregion SetTimers

		#region ManageTimers
		/// <summary>
		/// helper routine to manage horizontal and vertical scroll timers
		/// </summary>
		/// <param name="point">The point currently being processed.</param>
		protected virtual void ManageTimers(Point point)
		{
			int nInterval = 0;

			// The selection manager fills in nInterval. The two axes are decided independently, so
			// both timers can run at once.
			bool boResult = this.SelectionManager.DoesDragNeedScrollHorizontal (point, ref nInterval);
			if (boResult)
			{
				this.SetHorizontalScrollTimer (nInterval);
			}
			else
			{
				this.KillHorizontalScrollTimer();
			}

			boResult = this.SelectionManager.DoesDragNeedScrollVertical (point, ref nInterval);
			if (boResult)
			{
				this.SetVerticalScrollTimer (nInterval);
			}
			else
			{
				this.KillVerticalScrollTimer();
			}
		}

		#endregion ManageTimers

        #region CanItemBeNavigatedTo
        /// <summary>
        /// Returns true if the item can pe selected w/current modifier keys
        /// </summary>
        /// <param name="selectableItem"></param>
        /// <param name="shiftKeyDown"></param>
        /// <param name="ctlKeyDown"></param>
        /// <returns></returns>
        public virtual bool CanItemBeNavigatedTo(ISelectableItem selectableItem, bool shiftKeyDown, bool ctlKeyDown)
        {
            return selectableItem.IsTabStop;
        }

        #endregion CanItemBeNavigatedTo

        #region ProcessKeyBoardItem

        /// <summary>
        /// Process an item that was selected using a keyboard.
        /// </summary>
        /// <param name="item">The item that needs to be selected.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <returns>True to indicate that the item should still get the active cell.</returns>
        public abstract bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control);

        /// <summary>
        /// Process an item that was selected using a keyboard.
        /// </summary>
        /// <param name="item">The item that needs to be selected.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <param name="forceToggle">If true then the action triggered from a spacebar is processed.</param>
        /// <returns>True to indicate that the item should still get the active cell.</returns>
        public abstract bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control, bool forceToggle);

        #endregion ProcessKeyBoardItem
        
        #region IsLeftButtonDown
        /// <summary>
		/// Returns true if the left mouse button is currently pressed.
		/// </summary>
		/// <returns></returns>
		internal bool IsLeftButtonDown()
		{
			// Other buttons held together with the left one do not change the result.
			return ((int)MouseButtons.Left == ((int)Control.MouseButtons & (int)MouseButtons.Left));
		}
        #endregion IsLeftButtonDown

        #region OnDragStartCanceled
        protected virtual void OnDragStartCanceled()
        {
            Control sourceControl;
            
            if (this.SelectionManager != null)
            {
                sourceControl = this.SelectionManager.GetControl();
            }
            else
            {
                sourceControl = null;
            }
            if (sourceControl != null)
            {
                sourceControl.Capture = false;
            }
        }
        #endregion OnDragStart

        #region DragStart
		/// <summary>
		/// Helper routine to initiate a Drag
		/// </summary>
		internal void DragStart()
		{
			if (this.SelectionManager != null && this.item != null)
			{
				// if the selection manager doesn't cancel then have it 
				// do something as part of the drag/drop initiation
				//
				bool boResult = this.SelectionManager.OnDragStart ( this.item, new Point(this.xPos, this.yPos) );
				
				if (boResult)
				{
					// Later moves go to DragMove until mouse up or cancel mode clears this flag.
					this.inDragMode = true;
				}
				else
				{
                    this.OnDragStartCanceled();
				}
			}
		}
		#endregion DragStart

		#region DragMove
		/// <summary>
		/// Helper routine to process a Drag
		/// </summary>
		/// <param name="msgInfo">Information about the msg being processed</param>
		internal void DragMove(MouseMessageInfo msgInfo)
		{
			if (this.SelectionManager != null)
			{
				// manage the scroll timers
				//
				this.ManageTimers(new Point(msgInfo.X, msgInfo.Y));

				// let the selection manager know that a drag is in effect
				//
				this.SelectionManager.OnDragMove( ref msgInfo );
			}
		}
		#endregion DragMove

		protected void SetState ( SelectState state )
		{
			this.state = state;
		}

		///<summary>
		/// Returns whether a drag/drop should be initiated based on the current mouse coordinates
		///</summary>
		/// <param name="xPos">current X coordinate</param>
		/// <param name="yPos">current Y coordinate</param>
		protected virtual bool ShouldStartDrag (int xPos, int yPos)
		{
			// The comparison is strict and per axis against the press point. For a press at
			// (10,10), a move to (13,10) is still a click, while (14,10) or (10,6) starts a drag.
			if (Math.Abs (xPos - this.xPos) > dragThreshold || Math.Abs (yPos - this.yPos) > dragThreshold )
				return true;

			return false;
		}

	}
	#endregion SelectionStrategyBase

	#region SelectionStrategyExtended
	
	/// <summary>
	/// Implements the standard multi select model.
	/// </summary>
	public class SelectionStrategyExtended : SelectionStrategyBase
	{
		protected bool select = true;

        private System.Timers.Timer dragTimer = null;
        private bool isInManualDragMode = false;
        private bool selectionDragEventCancelled = false;

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		public SelectionStrategyExtended (ISelectionManager selectionManager)
			: base (selectionManager)
		{
		}

		#region IsMultiSelect
		/// <summary>
		/// Returns true indicating extended selection.
		/// </summary>
		public override bool IsMultiSelect{ get{return true;}}
		#endregion IsMultiSelect

		#region IsDiscontiguousAllowed
		/// <summary>
		/// Returns true indicating cotrols may be discontigously selected
		/// </summary>
		public virtual bool IsDiscontiguousAllowed{ get{return true;}}
		#endregion IsDiscontiguousAllowed


		#region OnMouseMessage
		/// <summary>
		/// Called when the SelectionManager receives a MouseMessage
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		/// <returns></returns>
		public override bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			if (msginfo.MouseMessageType == MouseMessageType.Down)
			{
				return this.OnMouseDown(item, ref msginfo);
			}
			else if (msginfo.MouseMessageType == MouseMessageType.Up)
			{
				// The strategy handles mouse up first, and the selection manager's OnMouseUp is
				// called afterwards. Any result except Down returns false apart from this one.
				bool boResult = this.OnMouseUp(item, ref msginfo);
				this.SelectionManager.OnMouseUp(ref msginfo);
				return boResult;
			}
			else if (msginfo.MouseMessageType == MouseMessageType.Move)
			{
				this.OnMouseMove(item, ref msginfo);
			}
			return false;
		}

        /// <summary>
        /// Called when a mouse button is pressed over an item.
        /// </summary>
        /// <param name="item">The item that the mouse message is about</param>
        /// <param name="msginfo">Informations about which cells the mouse message refers</param>
        public virtual bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
        {
            return this.OnMouseDown(item, ref msginfo, false);
        }

        /// <summary>
        /// Returns true if the item can pe selected w/current modifier keys
        /// </summary>
        /// <param name="selectableItem"></param>
        /// <param name="shiftKeyDown"></param>
        /// <param name="ctlKeyDown"></param>
        /// <returns></returns>
        public override bool CanItemBeNavigatedTo(ISelectableItem selectableItem, bool shiftKeyDown, bool ctlKeyDown)
        {                        
            if (!base.CanItemBeNavigatedTo(selectableItem, shiftKeyDown, ctlKeyDown))
                return false;
   
            // With no modifiers any tab stop can be reached. Shift or Ctrl also needs the item to
            // fit the current selection.
            return (!shiftKeyDown && !ctlKeyDown ||
                    this.SelectionManager.IsItemSelectableWithCurrentSelection( selectableItem ));
        }

        /// <summary>
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		/// <param name="forceDrag">True to initiate a drag/drop regardless of modifier keys and selection state.</param>
		public bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo, bool forceDrag)
		{
            isInManualDragMode = false;
			bool shift = false;
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				shift = true;
			}

			bool ctrl = false;
			// Ctrl only counts when discontiguous selection is allowed, so
			// SelectionStrategyContiguous handles Ctrl presses as plain presses. The same rule
			// applies in OnMouseUp, OnMouseMove and the keyboard path.
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.IsDiscontiguousAllowed)
			{
				ctrl = true;
			}

			if (shift || ctrl)
			{
				// With a modifier held, a press on an item that cannot join the current selection
				// is ignored completely: no capture is taken, no press point is recorded and the
				// state does not change.
				if (!this.SelectionManager.IsItemSelectableWithCurrentSelection( item ))
				{
					return false;
				}
			}

			// This press point is the origin for ShouldStartDrag and for the point handed to
			// OnDragStart.
			this.xPos = msginfo.X;
			this.yPos = msginfo.Y;
            
			this.item = item;
			this.select = true;

			try
			{
				// A failure to take capture is swallowed so the press still goes on to activation
				// and selection.
				SelectionManager.GetControl().Capture = true;
			}
			catch(Exception) { }
			
			
			// A true result from ActivateItem ends the press early, as the comment below explains.
			// The item may no longer be valid after that.
			bool boResult = this.SelectionManager.ActivateItem ( item );

			if (boResult)
			{
				// if the activate triggerred something then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
				//
				return false;
			}

			// handle clicking on (either by a mouse or keyboard) on a currently selected item
            //
            if (item.IsSelected || !item.IsSelectable || forceDrag)
			{
				// if the item is currently selected and is draggable and the ctrl key is not
				// pressed, then this may be the beginning of a drag, so go into predrag
				// mode which will unselect any other selected items when a mouseup is received
				//
				if (item.IsDraggable )
				{
					this.SetState(SelectState.PreDrag);
				}
                // if the control key is pressed then we will need to selected/unselect the
                // item so we wont initiate predrag logic
                //
                else if (ctrl == false)
                {
                    this.SetState(SelectState.PotentialPreDrag);
                    // PotentialPreDrag is the only state that creates dragTimer. The move handler
                    // calls dragTimer.Stop() in this state, so it relies on that. If the button is
                    // still held 750 ms after the press without crossing the drag threshold,
                    // DragTimerFired decides what happens next.
                    this.dragTimer = new System.Timers.Timer();
                    this.dragTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.DragTimerFired);
                    this.dragTimer.SynchronizingObject = this.SelectionManager.GetControl();
                    this.dragTimer.Interval = 750;
                    this.selectionDragEventCancelled = false;
                    this.dragTimer.Start();
                }
                // this item can't be dragged so go into extselect mode
                else
                {
                    this.SetState(SelectState.ExtSelect);
                }

				// if the shift key is pressed then select item
                //
				if (shift && (this.state == SelectState.PreDrag ||
								this.state == SelectState.PotentialPreDrag))
				{
					this.SelectionManager.ClearInitialSelection();    
			
					if (ctrl)
					{
						this.SelectionManager.SetInitialSelection(item);
		
						// With Ctrl, the range takes the selected state of the pivot item, so the
						// same gesture can extend either a selection or an unselection.
						this.select = this.SelectionManager.GetPivotItem(item).IsSelected;
						
						if (this.select)
						{
							this.SelectionManager.SelectRange(item, false);
						}
						else
						{
							this.SelectionManager.UnselectRange(item, false);
						}
					}
					else
					{
						this.SelectionManager.SelectRange(item, true);
					}
			
					return false;
				}
			}
			else
			{
				this.SetState(SelectState.ExtSelect);
			}
			
			this.SelectionManager.SetPivotItem(item, shift);

			//Already seleted item cannot become primary
			if (item.IsSelected && item.IsDraggable)
			{
				if (ctrl)
					this.select = false;

				return false;
			}

			if (ctrl)
			{
				// With forceDrag the PreDrag or PotentialPreDrag state set above is kept, so an
				// auto-drag strategy can still drag after a Ctrl press.
				if (!forceDrag)
					this.SetState(SelectState.CtlClick);

                // Ctrl alone toggles the pressed item. Ctrl+Shift copies the pivot item's state
                // onto the range instead.
                if (!shift)
				{
					this.select = !item.IsSelected;
				}
				else
				{
					this.select = this.SelectionManager.GetPivotItem(item).IsSelected;
				}
			}
			else
			{
				//first one was selected so dont select it
				if (item.IsSelected)
				{
					return false;
				}
			}
			
			this.SelectionManager.ClearInitialSelection();    
			
			if (ctrl)
			{
				this.SelectionManager.SetInitialSelection(item);
			}
		
			if (shift)
			{
				if (ctrl)
				{
					if (this.select)
					{
						this.SelectionManager.SelectRange(item, false);
					}
					else
					{
						this.SelectionManager.UnselectRange(item, false);
					}
				}
				else
				{
					this.SelectionManager.SelectRange(item, true);
				}

			}
			else
			{
				if (ctrl)
				{
					if (this.select)
					{
						this.SelectionManager.SelectItem(item, false);
					}
					else
					{
						this.SelectionManager.UnselectItem(item, false);
					}
					
				}
				else
				{
					this.SelectionManager.SelectItem (item, true);
				}
			}

			// A false result here tells the caller the selection limit was hit even though the
			// selection already changed.
			if (this.select && this.SelectionManager.IsMaxSelectedItemsExceeded(item))
			{
				return false;
			}
			
			return true;
        }

        /// <summary>
        /// Runs on the UI thread because SynchronizingObject is the control. If OnDragStart returns
        /// true, selectionDragEventCancelled is set and the next move switches to range selection.
        /// If it returns false, isInManualDragMode is set and the next move releases capture and
        /// stops.
        /// </summary>
        internal void DragTimerFired(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.SelectionManager.OnDragStart(this.item, new Point(this.xPos, this.yPos)))
            {
                this.selectionDragEventCancelled = true;
            }
            else
            {
                this.isInManualDragMode = true;
            }

            this.dragTimer.Stop();
        }
		#endregion OnMouseDown

		#region OnMouseUp
		/// <summary>
		/// Called when a mouse button is depressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		public virtual bool OnMouseUp(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
            // Timers are stopped first so no drag-timer or scroll tick can act after the button is
            // released.
            if (this.dragTimer != null)
            {
                this.dragTimer.Stop();
            }

			this.KillHorizontalScrollTimer();
			this.KillVerticalScrollTimer();

			if (this.inDragMode)
			{
				// call the selection manager to let it know if we are 
				// starting a drag or a drop
				//
				this.SelectionManager.OnDragEnd  ( false );

				this.inDragMode = false;
				this.SelectionManager.GetControl().Capture = false;

				return true;
			}
			else
			{
			
				this.ignoreNextMouseMove = false;

				// In other states the selection was already applied on press or move. Only capture
				// is released, and the state goes back to ExtSelect.
				if (this.state != SelectState.PreDrag &&
                    this.state != SelectState.PotentialPreDrag)
				{
					this.SelectionManager.GetControl().Capture = false;
					this.SetState (SelectionStrategyExtended.SelectState.ExtSelect);
					return false;
				}

				this.SelectionManager.GetControl().Capture = false;

				this.SelectionManager.TranslateItem (ref item);

				// make sure we didnt change the item on mouse up
				//
                if (item == null || item.GetType() != this.item.GetType())
                {
                    return false;
                }

				bool shift = false;
                if (this.state == SelectState.PreDrag ||
                    this.state == SelectState.PotentialPreDrag)
                {
				    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
				    {
					    shift = true;
				    }
                    // A Shift click in a pre-drag state keeps the range already built on mouse
                    // down.
                    if (shift) return false;
                }

				this.SelectionManager.SetPivotItem(item, false);

				bool ctrl = false;
				if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.IsDiscontiguousAllowed)
				{
					ctrl = true;
				}

				// This is a click on a pre-dragged item that never became a drag. Without Ctrl it
				// collapses the selection to that item. With Ctrl it applies the toggle decided on
				// mouse down.
				if (ctrl)
				{
					if (this.select)
					{
						this.SelectionManager.SelectItem(item, false);
					}
					else
					{
						this.SelectionManager.UnselectItem(item, false);
					}
					
				}
				else
				{
					this.SelectionManager.SelectItem(item, true);
				}
				return true;
			}
		}

        protected override void OnDragStartCanceled()
        {
            // we cant clear the capture because that would stop mouse move
            // events from being raised
        }
		#endregion OnMouseUp

		#region OnMouseMove
		/// <summary>
		/// Called when the mouse has moved over the an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">MouseMessage params</param>
		public virtual void OnMouseMove(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			if (this.inDragMode)
			{
				this.DragMove(msginfo);
				return;
			}

            bool drag = false;

            // isInManualDragMode means the selection manager declined the timed drag start.
            // Capture is dropped and the gesture ends.
            if (this.state == SelectState.PotentialPreDrag && this.isInManualDragMode)
            {
                SelectionManager.GetControl().Capture = false;
                this.SetState(SelectionStrategyExtended.SelectState.ExtSelect);

                return;
            }
            else if (this.state == SelectState.PreDrag ||
                     this.state == SelectState.PotentialPreDrag)
			{
				// if the control is pre draggable and the user has dragged sufficiently in 
				// either the x, or y direction then initiate a drag
				//
				if (this.ShouldStartDrag (msginfo.X, msginfo.Y))
				{
                    // Once DragStart succeeds, inDragMode routes every later move to DragMove. If
                    // it is declined, the state is already ExtSelect.
                    if (this.state == SelectState.PreDrag)
                    {
					    this.DragStart();
					    this.SetState(SelectionStrategyExtended.SelectState.ExtSelect);
					    return;
                    }
                    else
                    {
                        // Crossing the threshold before the timer fires cancels the timed drag
                        // start, and the gesture turns into range selection.
                        drag = true;
                        this.dragTimer.Stop();
                    }
				}
			}

			Point point = new Point(msginfo.X, msginfo.Y);

			// Scrolling during range selection only runs while the left button is held, and it is
			// updated before the ignore check, so skipped moves still drive scrolling.
			if (this.IsLeftButtonDown() == false)
			{
				this.KillHorizontalScrollTimer();
				this.KillVerticalScrollTimer();
			}
			else
			{
				this.ManageTimers(point);
			}

			// Each selection change sets ignoreNextMouseMove, so the move after it is skipped
			// once. The flag is also cleared by mouse up and by a press on SelectionStrategyNone.
			if (this.ignoreNextMouseMove || !IsLeftButtonDown())
			{
				this.ignoreNextMouseMove = false;
				return;
			}

			// The target comes from the point, not from the item passed in, so synthetic moves
			// from the scroll timers (item null) still resolve to an item.
			item = this.SelectionManager.ItemNearestPoint(point, this.item);
			this.SelectionManager.TranslateItem (ref item);

            bool skipItemCheck = false;
			
            if (this.state == SelectState.PotentialPreDrag)
            {
                if (this.selectionDragEventCancelled || drag)
                {
                    // the drag didn't get cancelled so we need to do the rectangle select code
                    //
                    this.SetState(SelectionStrategyExtended.SelectState.ExtSelect);
                    skipItemCheck = true;
                }
            }

            // Repeating the range for the item already under the cursor is skipped, except right
            // after leaving PotentialPreDrag.
            if (!skipItemCheck && (item == null || item == this.item))
            {
                return;
            }

			this.item = item;

			bool boResult = this.SelectionManager.ActivateItem ( item );

			if (boResult)
			{
				// if the activate triggerred something then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
				return;
			}

			bool ctrl = false;
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control && this.IsDiscontiguousAllowed)
			{
				ctrl = true;
			}

			if (ctrl)
			{
				if (this.select)
				{
					this.SelectionManager.SelectRange(item, false);
				}
				else
				{
					this.SelectionManager.UnselectRange(item, false);
				}
					
			}
			else
			{
				this.SelectionManager.SelectRange(item, true);
			}

			if (this.select)
			{
				// The limit check still runs after a drag extends the range.
				this.SelectionManager.IsMaxSelectedItemsExceeded(item);
			}
			// This makes the next move a no-op, as explained at the ignore check above.
			this.ignoreNextMouseMove = true;
		}
		#endregion OnMouseMove
		
        #region ProcessKeyBoardItem

        /// <summary>
        /// Process an item that was selected using a keyboard.
        /// </summary>
        /// <param name="item">The item that needs to be selected.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <returns>True to indicate that the item should still get the active cell.</returns>
        public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control)
        {
            return this.ProcessKeyBoardItem(item, shift, control, false);
        }

        /// <summary>
        /// Process an item that was selected using a keyboard.
        /// </summary>
        /// <param name="item">The item that needs to be selected.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <param name="forceToggle">If true then the action triggered from a spacebar is processed.</param>
        /// <returns>True to indicate that the item should still get the active cell.</returns>
        public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control, bool forceToggle)
		{
            bool extSelect = shift;
            // The space bar (forceToggle) toggles like Ctrl, but only when discontiguous selection
            // is allowed. On SelectionStrategyContiguous neither one toggles.
            bool ctlToggle = (control || forceToggle) && this.IsDiscontiguousAllowed;

            // An item that cannot join the current selection stops a Shift navigation before
            // activation.
            if (extSelect && !this.SelectionManager.IsItemSelectableWithCurrentSelection(item))
				return false;

			bool boResult = this.SelectionManager.ActivateItem ( item );

			if (boResult)
			{
				// if the activate triggered anything then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
                //
				return false;
			}

            // if the user is pressing control without shift then they are trying to 
            // scroll around so just bail before changing the selection, unless the
            // spacebar was pressed
            //
            if (extSelect == false && ctlToggle == true && forceToggle == false)
            {
                return true;
            }

			this.item = item;
			this.select = true;

			this.SetState(SelectionStrategyExtended.SelectState.ExtSelect);

			this.SelectionManager.SetPivotItem(item, extSelect);

            // if this item is already selected and we're just going to start a drag then
            // we wont add it to the appropriate selectionmanager collection
            //
            if (!ctlToggle &&
                item.IsSelected &&
                item.IsDraggable)
            {
                if (forceToggle)
				    return false;
			}
            
            if (ctlToggle)
            {
				this.SetState(SelectionStrategyExtended.SelectState.CtlClick);

                if (!extSelect)
				{
					this.select = !item.IsSelected;
				}
				else
				{
					this.select = this.SelectionManager.GetPivotItem(item).IsSelected;
				}

                // When a toggle would select past the limit, it is refused before the selection is
                // touched.
                if (this.select && this.SelectionManager.IsMaxSelectedItemsExceeded(item))
		            return false;
			}

            // Ctrl keeps the initial selection across steps. Only Ctrl without Shift starts a new
            // one from this item.
            if (!ctlToggle)
				this.SelectionManager.ClearInitialSelection();    
			
			if (ctlToggle && !extSelect)
			{
				this.SelectionManager.SetInitialSelection(item);
			}
		
			if (extSelect)
			{
				if (ctlToggle)
				{
					// Shift+Ctrl navigation is the only path that enters snaking mode before
					// applying the range.
					this.SelectionManager.EnterSnakingMode(item);

					if (this.select)
					{
						this.SelectionManager.SelectRange(item, false);
					}
					else
					{
						this.SelectionManager.UnselectRange(item, false);
					}
				}
				else
				{
					this.SelectionManager.SelectRange(item, true);
				}
			}
			else
			{
				if (ctlToggle)
				{
					if (this.select)
					{
						this.SelectionManager.SelectItem(item, false);
					}
					else
					{
						this.SelectionManager.UnselectItem(item, false);
					}
					
				}
				else
				{
					this.SelectionManager.SelectItem (item, true);
				}
			}

            // False tells the caller the limit was exceeded after the change was made.
            if (this.select && this.SelectionManager.IsMaxSelectedItemsExceeded(item))
		       return false;
    			
			return true;
		}

		#endregion ProcessKeyBoardItem

	}
	#endregion SelectionStrategyExtended

	#region SelectionStrategyContiguous
	
	/// <summary>
	/// Implements standard single select model.
	/// </summary>
	public class SelectionStrategyContiguous : SelectionStrategyExtended
	{

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		public SelectionStrategyContiguous (ISelectionManager selectionManager)
			: base (selectionManager)
		{
		}

		/// <summary>
		/// Returns false indicating that discontigous selection is not allowed
		/// </summary>
		public override bool IsDiscontiguousAllowed{ get{return false;}}
	}
	#endregion SelectionStrategyContiguous

	#region SelectionStrategyExtendedAutoDrag
	
	/// <summary>
	/// Implements the standard multi select model.
	/// </summary>
	public class SelectionStrategyExtendedAutoDrag : SelectionStrategyExtended
	{

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		public SelectionStrategyExtendedAutoDrag (ISelectionManager selectionManager)
			: base (selectionManager)
		{
		}

		#region OnMouseDown
        /// <summary>
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		public override bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			// forceDrag sends even an unselected item through the pre-drag branch. A single press
			// then selects it and arms a drag.
			return base.OnMouseDown (item, ref msginfo, true);
		}
		#endregion OnMouseDown

	}
	#endregion SelectionStrategyExtendedAutoDrag

	#region SelectionStrategyNone
	
	/// <summary>
	/// Implements selection strategy where no selection is allowed.
	/// </summary>
	public class SelectionStrategyNone : SelectionStrategyBase
	{
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		public SelectionStrategyNone (ISelectionManager selectionManager)
			: base (selectionManager)
		{
		}

		#region OnMouseMessage
		/// <summary>
		/// Called when a the SelectionManager receives a Mouse Message
		/// </summary>
		/// <param name="item">The Item on which the mouse event is fired</param>
		/// <param name="msginfo">The MouseMessageInfo describing the mouse event</param>
		/// <returns></returns>
		public override bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			if (msginfo.MouseMessageType == MouseMessageType.Down)
			{
				return this.OnMouseDown (item, ref msginfo);
			}
			else if (msginfo.MouseMessageType == MouseMessageType.Up)
			{
				// call the selection manager to let it know if we are 
				// starting a drag or a drop
				//
				this.SelectionManager.OnDragEnd  ( false );

				this.inDragMode = false;
				this.SelectionManager.GetControl().Capture = false;

				this.SelectionManager.OnMouseUp (ref msginfo);

			}

			if (msginfo.MouseMessageType == MouseMessageType.Move)
			{
				this.OnMouseMove(item, ref msginfo);
			}

			return false;
		}
		#endregion OnMouseMessage
		
        #region ProcessKeyBoardItem
        /// <summary>
        /// Processes an item that was selected using the keyboard. Returns true to indicate that
        /// the item should get the active cell.
        /// </summary>
        /// <param name="item">The <see cref="ISelectableItem"/> that was selected using the keyboard.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <param name="forceToggle">If true then the action triggered from a spacebar is processed.</param>
        /// <returns></returns>
        public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control, bool forceToggle)
        {
            // The space bar does nothing when no selection is allowed.
            if (forceToggle)
                return false;
                
            return this.ProcessKeyBoardItem(item, shift, control);
        }
        
        /// <summary>
		/// Processes an item that was selected using the keyboard. Returns true to indicate that
		/// the item should get the active cell.
		/// </summary>
		/// <param name="item">The <see cref="ISelectableItem"/> that was selected using the keyboard.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <returns></returns>
		public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control)
		{
			// Keyboard navigation here only activates. Selection never changes.
			bool boResult = this.SelectionManager.ActivateItem ( item );

			if (boResult)
			{
				// if the activate triggerred something then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
				//
				return false;
			}

			this.item = item;




			return true;
		}

		#endregion ProcessKeyBoardItem

		#region OnMouseDown
		/// <summary>
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		public virtual bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			this.xPos = msginfo.X;
			this.yPos = msginfo.Y;

			// Capture is taken only for a left-button press. The press point is recorded for every
			// button.
			if (this.IsLeftButtonDown())
			{
				this.ignoreNextMouseMove = false;
			
				try
				{
					SelectionManager.GetControl().Capture = true;
				}
				catch(Exception) { }
			}
			
			bool boResult = this.SelectionManager.ActivateItem ( item );

			if (boResult)
			{
				// if the activate triggerred something then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
				//
				return false;
			}

			this.item = item;

			return true;
		}
		#endregion OnMouseDown

		#region OnMouseMove
		/// <summary>
		/// Called when the mouse has moved over the an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">MouseMessage params</param>
		public virtual void OnMouseMove(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			if (this.inDragMode)
			{
                this.DragMove(msginfo);
                return;
			}
            
            // Any move beyond the threshold from the last press calls DragStart, with no state or
            // button check, until a drag is in progress.
            if (ShouldStartDrag (msginfo.X, msginfo.Y))
			{
				this.DragStart();
			}
		}
		#endregion OnMouseMove
	}
	#endregion SelectionStrategyNone

	#region SelectionStrategySingle
    
	/// <summary>
	/// Implements standard single select model.
	/// </summary>
	public class SelectionStrategySingle : SelectionStrategyBase
	{
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		public SelectionStrategySingle (ISelectionManager selectionManager) : base (selectionManager)
		{
		}

		#region IsSingleSelect
		/// <summary>
		/// Returns true indicating single selection.
		/// </summary>
		public override bool IsSingleSelect { get { return true; } }
		#endregion IsSingleSelect
		
		#region OnMouseMessage
		/// <summary>
		/// Called when the SelectionManager receives a MouseMessage
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		/// <returns></returns>
		public override bool OnMouseMessage(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			if (msginfo.MouseMessageType == MouseMessageType.Down)
			{
				return this.OnMouseDown(item, ref msginfo);
			}
			else if (msginfo.MouseMessageType == MouseMessageType.Up)
			{
				// OnDragEnd is called only for an active drag, but capture is always released on
				// mouse up.
				if (this.inDragMode)
				{
					this.SelectionManager.OnDragEnd  ( false );
					this.inDragMode = false;
				}
				this.SelectionManager.GetControl().Capture = false;
					
				this.SelectionManager.OnMouseUp(ref msginfo);

			}
			if (msginfo.MouseMessageType == MouseMessageType.Move)
			{
				this.OnMouseMove(item, ref msginfo);
			}
			return false;
		}
		#endregion OnMouseMessage
		
		#region OnMouseDown
		/// <summary>
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		public virtual bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
            return OnMouseDown(item, ref msginfo, false);
		}

        /// <summary>	
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		/// <param name="forceDrag">True to initiate a drag/drop regardless of modifier keys and selection state.</param>
		public virtual bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo, bool forceDrag)
		{
			this.xPos = msginfo.X;
			this.yPos = msginfo.Y;

			this.item = item;

			try
			{
				SelectionManager.GetControl().Capture = true;
			}
			catch(Exception) { }

			
			bool boResult = this.SelectionManager.ActivateItem ( item );

			if (boResult)
			{
				// if the activate triggerred something then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
				//
				return false;
			}

			// A press on an item that is already selected never reselects it. It only arms a drag
			// (PreDrag) or an edit (PreEdit).
			if (item.IsSelected)
			{
				if (item.IsDraggable)
				{
					this.SetState(SelectState.PreDrag);
				}
				else
				{
					this.SetState(SelectState.PreEdit);
				}
				return true;
			}
			else
			{
				this.SetState(SelectState.SingleSelect);	
			}

			this.SelectionManager.SelectItem(item, true);

            if (forceDrag && item.IsDraggable)
            {
                this.SetState(SelectState.PreDrag);
            }
			return true;
		}
		#endregion OnMouseDown

		#region OnMouseMove
		/// <summary>
		/// Called when the mouse has moved over the an item.
		/// </summary>
		/// <param name="e">MouseEventArgs param of the Control.MouseMove event.</param>
		public virtual void OnMouseMove(MouseEventArgs e)
		{
			if (this.state == SelectState.PreDrag)
			{
				// if the control is pre draggable and the user has dragged sufficiently in 
				// either the x, or y direction then initiate a drag
				//
				if (this.ShouldStartDrag (e.X, e.Y))
				{
					this.DragStart();
				}
			}
		}

		/// <summary>
		/// Called when the mouse has moved over the an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">MouseMessage params</param>
		public virtual void OnMouseMove(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			if (this.inDragMode)
			{
				this.DragMove(msginfo);
				return;
			}

			// Moves that report the same item are ignored, so the drag threshold is only checked
			// once the reported item changes.
			if (item == this.item)
			{
				return;
			}

			if (this.state == SelectState.PreDrag)
			{
				// if the control is pre draggable and the user has dragged sufficiently in 
				// either the x, or y direction then initiate a drag
				//
				if (this.ShouldStartDrag (msginfo.X, msginfo.Y))
				{
					this.DragStart();
					return;
				}
			}

			Point point = new Point(msginfo.X, msginfo.Y);

			this.ManageTimers (point);

            this.SelectItemAtPoint(point);
		}

        /// <summary>
        /// Selects the item currently oover the position passed in.
        /// </summary>
        /// <param name="point"></param>
        protected virtual void SelectItemAtPoint(Point point)
        {
            // Timers are stopped here because a release or a skipped move ends auto-scroll for
            // this gesture.
            if (this.ignoreNextMouseMove || !IsLeftButtonDown())
            {
                this.ignoreNextMouseMove = false;

                this.KillHorizontalScrollTimer();
                this.KillVerticalScrollTimer();

                return;
            }

            ISelectableItem currentItem = this.SelectionManager.ItemNearestPoint(point, this.item);
            
            // Only an item of the same type as the current one is selected, so dragging across
            // different kinds of item leaves the selection alone.
            if (currentItem == null || currentItem == item ||
                currentItem.GetType() != item.GetType()) 
                return;

            bool abortMouseMove = this.SelectionManager.SelectItem(currentItem, true);
            
            // When SelectItem returns true, the current item is kept, so the next move tries the
            // same target again.
            if (!abortMouseMove)
                this.item = currentItem;
        }

		#endregion OnMouseMove
		
		#region OnMouseUp
		/// <summary>
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="e">MouseEventArgs param of the Control.MouseUp event.</param>
		public virtual bool OnMouseUp(MouseEventArgs e)
		{
			this.SelectionManager.OnDragEnd ( false );
			this.inDragMode = false;

			this.SelectionManager.GetControl().Capture = false;

			return false;
		}
		#endregion OnMouseUp

        #region ProcessKeyBoardItem

        /// <summary>
        /// Processes an item that was selected using the keyboard. Returns true to indicate that
        /// the item should get the active cell.
        /// </summary>
        /// <param name="item">The <see cref="ISelectableItem"/> that was selected using the keyboard.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <param name="forceToggle">If true then the action triggered from a spacebar is processed.</param>
        /// <returns></returns>
        public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control, bool forceToggle)
        {
            // The space-bar toggle does nothing in single selection.
            if (forceToggle)
                return false;

            return this.ProcessKeyBoardItem(item, shift, control);
        }

		/// <summary>
		/// Processes an item that was selected using the keyboard. Returns true to indicate that
		/// the item should get the active cell.
		/// </summary>
		/// <param name="item">The <see cref="ISelectableItem"/> that was selected using the keyboard.</param>
        /// <param name="shift">True if the shift key is down.</param>
        /// <param name="control">True if the control key is down.</param>
        /// <returns></returns>
        public override bool ProcessKeyBoardItem(ISelectableItem item, bool shift, bool control)
		{
			// The item is recorded before activation, so it is kept even when activation ends
			// processing early.
			this.item = item;

			bool boResult = this.SelectionManager.ActivateItem ( item );
			
			if (boResult)
			{
				// if the activate triggerred something then get out of here since it might have
				// removed the item from the items collection. This happens when we have the 
				// edit mode cell style set to onmousedown for example.
				return false;
			}

			this.SetState(SelectState.SingleSelect);

			if (item.IsSelected)
				return true;

			this.SelectionManager.SelectItem(item, true);

			return true;
		}

		#endregion ProcessKeyBoardItem
	}
	#endregion SelectionStrategySingle
    
	#region SelectionStrategySingleAutoDrag
	
	/// <summary>
	/// Implements standard single select model.
	/// </summary>
	public class SelectionStrategySingleAutoDrag : SelectionStrategySingle
	{
		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="selectionManager">A object that implements <see cref="Infragistics.Win.ISelectionManager"/> interface.</param>
		public SelectionStrategySingleAutoDrag (ISelectionManager selectionManager) : base (selectionManager)
		{
		}

        #region OnMouseDown
        /// <summary>
		/// Called when a mouse button is pressed over an item.
		/// </summary>
		/// <param name="item">The item that the mouse message is about</param>
		/// <param name="msginfo">Informations about which cells the mouse message refers</param>
		public override bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
		{
			// forceDrag puts a newly selected draggable item into PreDrag, so the press that
			// selects it can also start a drag.
			return this.OnMouseDown (item, ref msginfo, true);
		}
		#endregion OnMouseDown

	}
	#endregion SelectionStrategySingleAutoDrag
}
