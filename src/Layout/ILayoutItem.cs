using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Interface of an item that a layout manager (see <see cref="LayoutManagerBase"/>) lays out:
	/// it gives the sizes the layout manager allocates space from.
	/// </summary>
	/// <seealso cref="LayoutItemsCollection"/>
	public interface ILayoutItem
	{
		/// <summary>
		/// Returns the size the item would like to have.
		/// </summary>
		Size PreferredSize { get; }

		/// <summary>
		/// Returns the smallest size the item can have.
		/// </summary>
		Size MinimumSize { get; }

		/// <summary>
		/// Returns whether the item is visible; items that are not visible take no space.
		/// </summary>
		bool IsVisible { get; }
	}
}
