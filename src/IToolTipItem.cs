using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Supplies the tooltip of an element.
	/// </summary>
	/// <remarks>
	/// <p class="body">Assigned to the element's ToolTipItem property. When the mouse rests over 
	/// the element, <see cref="GetToolTipInfo"/> is asked what to show.</p>
	/// </remarks>
	public interface IToolTipItem
	{
		/// <summary>
		/// Returns the information of the tooltip to show for an element.
		/// </summary>
		/// <param name="mousePosition">The mouse position, in screen coordinates.</param>
		/// <param name="element">The element under the mouse.</param>
		/// <param name="previousToolTipElement">The element whose tooltip was shown last, or null.</param>
		/// <param name="toolTipInfoDefault">A default tooltip information that the implementation may fill and return.</param>
		/// <returns>The tooltip information; an empty ToolTipText means no tooltip.</returns>
		ToolTipInfo GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault );
	}
}
