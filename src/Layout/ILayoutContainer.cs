using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Interface of a container whose items a layout manager (see <see cref="LayoutManagerBase"/>)
	/// lays out: it gives the area to lay the items out in and positions each item where the layout
	/// manager places it.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <i>containerContext</i> passed to the layout manager's methods is
	/// passed back to the container unchanged.</p>
	/// </remarks>
	public interface ILayoutContainer
	{
		/// <summary>
		/// Returns the area, in the container's coordinates, within which the items are laid out.
		/// </summary>
		/// <param name="containerContext">The context passed to the layout manager.</param>
		/// <returns>The layout area.</returns>
		Rectangle GetBounds( object containerContext );

		/// <summary>
		/// Positions an item at the rectangle that the layout manager calculated for it.
		/// </summary>
		/// <param name="item">The item to position.</param>
		/// <param name="rect">The bounds of the item, in the container's coordinates.</param>
		/// <param name="containerContext">The context passed to the layout manager.</param>
		void PositionItem( ILayoutItem item, Rectangle rect, object containerContext );
	}
}
