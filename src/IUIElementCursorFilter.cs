using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Lets an application change the cursor shown over a control's elements.
	/// </summary>
	/// <remarks>
	/// <p class="body">Assigned to the control's CursorFilter property.</p>
	/// </remarks>
	public interface IUIElementCursorFilter
	{
		/// <summary>
		/// Called before the cursor of an element is set.
		/// </summary>
		/// <param name="element">The element under the mouse.</param>
		/// <param name="adjustableArea">True if the mouse is over an area of the element that can be adjusted (resized or moved).</param>
		/// <param name="cursor">The cursor about to be set. The filter may replace it.</param>
		void BeforeSetCursor( UIElement element, bool adjustableArea, ref Cursor cursor );
	}
}
