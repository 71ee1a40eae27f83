using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface of the object, usually a control, that owns selectable items and carries out the
	/// selection, activation and dragging that a selection strategy (see
	/// <see cref="SelectionStrategyBase"/>) decides on from the mouse and keyboard input.
	/// </summary>
	public interface ISelectionManager
	{
		#region Control

		/// <summary>
		/// Returns the control that holds the items; the strategy captures the mouse on it.
		/// </summary>
		/// <returns>The control.</returns>
		Control GetControl( );

		/// <summary>
		/// Returns the selection strategy that processes the mouse messages over the item.
		/// </summary>
		/// <param name="item">The item under the mouse.</param>
		/// <returns>The strategy, or null if the item is not to be selected with the mouse.</returns>
		ISelectionStrategy GetSelectionStrategy( ISelectableItem item );

		#endregion Control

		#region Activation

		/// <summary>
		/// Activates the item.
		/// </summary>
		/// <param name="item">The item to activate.</param>
		/// <returns>True if the activation was cancelled or caused an action (such as entering edit
		/// mode) after which the strategy must not go on with the mouse message.</returns>
		bool ActivateItem( ISelectableItem item );

		#endregion Activation

		#region Selection

		/// <summary>
		/// Selects the item.
		/// </summary>
		/// <param name="item">The item to select.</param>
		/// <param name="clearExistingSelection">True to clear the other selected items first.</param>
		/// <returns>True if the selection was cancelled.</returns>
		bool SelectItem( ISelectableItem item, bool clearExistingSelection );

		/// <summary>
		/// Unselects the item.
		/// </summary>
		/// <param name="item">The item to unselect.</param>
		/// <param name="clearExistingSelection">True to clear the other selected items as well.</param>
		void UnselectItem( ISelectableItem item, bool clearExistingSelection );

		/// <summary>
		/// Selects the items from the pivot item to the item.
		/// </summary>
		/// <param name="item">The item that ends the range.</param>
		/// <param name="clearExistingSelection">True to clear the other selected items first.</param>
		void SelectRange( ISelectableItem item, bool clearExistingSelection );

		/// <summary>
		/// Unselects the items from the pivot item to the item.
		/// </summary>
		/// <param name="item">The item that ends the range.</param>
		/// <param name="clearExistingSelection">True to clear the other selected items as well.</param>
		void UnselectRange( ISelectableItem item, bool clearExistingSelection );

		/// <summary>
		/// Returns whether the item can be selected together with the items already selected.
		/// </summary>
		/// <param name="item">The item.</param>
		bool IsItemSelectableWithCurrentSelection( ISelectableItem item );

		/// <summary>
		/// Returns whether selecting the item exceeded the maximum number of selected items.
		/// </summary>
		/// <param name="item">The item being selected.</param>
		bool IsMaxSelectedItemsExceeded( ISelectableItem item );

		/// <summary>
		/// Records the current selection as the initial selection, to which a range selection made
		/// with the Ctrl key held down is added.
		/// </summary>
		/// <param name="item">The item on which the selection starts.</param>
		void SetInitialSelection( ISelectableItem item );

		/// <summary>
		/// Clears the initial selection recorded by <see cref="SetInitialSelection"/>.
		/// </summary>
		void ClearInitialSelection( );

		/// <summary>
		/// Sets the pivot item, where range selections start.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="isRangeSelect">True if the item is being range selected (the Shift key is down).</param>
		void SetPivotItem( ISelectableItem item, bool isRangeSelect );

		/// <summary>
		/// Returns the pivot item for ranges that end on the item.
		/// </summary>
		/// <param name="item">The item.</param>
		ISelectableItem GetPivotItem( ISelectableItem item );

		/// <summary>
		/// Enters the mode in which a range selection follows the order of the items across rows
		/// ("snakes") rather than forming a rectangle.
		/// </summary>
		/// <param name="item">The item on which the mode is entered.</param>
		void EnterSnakingMode( ISelectableItem item );

		#endregion Selection

		#region Items under the mouse

		/// <summary>
		/// Returns the item nearest to a point, in client coordinates of the control.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <param name="lastItem">The item last processed.</param>
		/// <returns>The nearest item, or null.</returns>
		ISelectableItem ItemNearestPoint( Point point, ISelectableItem lastItem );

		/// <summary>
		/// Gives the manager the chance to replace an item with the item that is to be selected
		/// instead of it.
		/// </summary>
		/// <param name="item">The item; on return, the item to use.</param>
		void TranslateItem( ref ISelectableItem item );

		#endregion Items under the mouse

		#region Dragging

		/// <summary>
		/// Invoked when a drag of the selected items starts.
		/// </summary>
		/// <param name="item">The item on which the drag started.</param>
		/// <param name="point">The point, in client coordinates, where the mouse went down.</param>
		/// <returns>True if the drag starts; false if it is cancelled.</returns>
		bool OnDragStart( ISelectableItem item, Point point );

		/// <summary>
		/// Invoked when the mouse moves during a drag.
		/// </summary>
		/// <param name="msgInfo">The mouse message.</param>
		void OnDragMove( ref MouseMessageInfo msgInfo );

		/// <summary>
		/// Invoked when a drag ends.
		/// </summary>
		/// <param name="cancelled">True if the drag was cancelled.</param>
		void OnDragEnd( bool cancelled );

		/// <summary>
		/// Invoked when the mouse button is released.
		/// </summary>
		/// <param name="msgInfo">The mouse message.</param>
		void OnMouseUp( ref MouseMessageInfo msgInfo );

		/// <summary>
		/// Returns whether the control must scroll horizontally because a drag is at the point.
		/// </summary>
		/// <param name="point">The mouse position, in client coordinates.</param>
		/// <param name="timerInterval">Returns the interval, in milliseconds, between scrolls.</param>
		bool DoesDragNeedScrollHorizontal( Point point, ref int timerInterval );

		/// <summary>
		/// Returns whether the control must scroll vertically because a drag is at the point.
		/// </summary>
		/// <param name="point">The mouse position, in client coordinates.</param>
		/// <param name="timerInterval">Returns the interval, in milliseconds, between scrolls.</param>
		bool DoesDragNeedScrollVertical( Point point, ref int timerInterval );

		/// <summary>
		/// Scrolls the control horizontally during a drag.
		/// </summary>
		/// <param name="timerInterval">The interval of the scroll timer, in milliseconds.</param>
		void DoDragScrollHorizontal( int timerInterval );

		/// <summary>
		/// Scrolls the control vertically during a drag.
		/// </summary>
		/// <param name="timerInterval">The interval of the scroll timer, in milliseconds.</param>
		void DoDragScrollVertical( int timerInterval );

		#endregion Dragging
	}
}
