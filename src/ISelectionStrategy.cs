using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface of a selection strategy: it turns the mouse messages over selectable items into
	/// selection, activation and drag requests to an <see cref="ISelectionManager"/>.
	/// </summary>
	/// <seealso cref="SelectionStrategyBase"/>
	public interface ISelectionStrategy
	{
		/// <summary>
		/// Returns the <see cref="ISelectionManager"/> the strategy works for.
		/// </summary>
		ISelectionManager SelectionManager { get; }

		/// <summary>
		/// Returns true if the strategy selects several items.
		/// </summary>
		bool IsMultiSelect { get; }

		/// <summary>
		/// Returns true if the strategy selects a single item.
		/// </summary>
		bool IsSingleSelect { get; }

		/// <summary>
		/// Processes a mouse message over an item.
		/// </summary>
		/// <param name="item">The item under the mouse, or null.</param>
		/// <param name="msginfo">The mouse message.</param>
		/// <returns>True if the strategy keeps tracking the mouse.</returns>
		bool OnMouseMessage( ISelectableItem item, ref MouseMessageInfo msginfo );

		/// <summary>
		/// Invoked when mouse tracking is cancelled (for instance when the control loses the capture):
		/// ends any drag and stops the scroll timers.
		/// </summary>
		void OnCancelMode( );
	}
}
