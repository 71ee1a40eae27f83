using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Lets an application take over some phases of the drawing of a control's elements.
	/// </summary>
	/// <remarks>
	/// <p class="body">Assigned to the control's DrawFilter property. Before an element is drawn, 
	/// <see cref="GetPhasesToFilter"/> is asked which phases the filter wants; 
	/// <see cref="DrawElement"/> is then called for each of those phases.</p>
	/// </remarks>
	public interface IUIElementDrawFilter
	{
		/// <summary>
		/// Returns the drawing phases of the element that the filter wants to handle.
		/// </summary>
		/// <param name="drawParams">The drawing information of the element about to be drawn.</param>
		/// <returns>A combination of <see cref="DrawPhase"/> flags; <b>DrawPhase.None</b> for no filtering.</returns>
		DrawPhase GetPhasesToFilter( ref UIElementDrawParams drawParams );

		/// <summary>
		/// Called for each drawing phase the filter asked for.
		/// </summary>
		/// <param name="drawPhase">The phase about to be drawn.</param>
		/// <param name="drawParams">The drawing information of the element.</param>
		/// <returns>True if the filter has drawn the phase and the default drawing must be skipped.</returns>
		bool DrawElement( DrawPhase drawPhase, ref UIElementDrawParams drawParams );
	}
}
