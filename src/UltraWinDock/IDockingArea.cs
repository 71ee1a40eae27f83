using System;

namespace Infragistics.Win.UltraWinDock
{
	/// <summary>
	/// Interface implemented by a control that docks to an edge of its parent and whose place
	/// among the docked controls of that parent the <see cref="DockingAreaManager"/> keeps.
	/// </summary>
	public interface IDockingArea
	{
		/// <summary>
		/// Returns the priority level of the control. Controls with a higher level are docked
		/// nearer the edge of the parent; a level below 1 leaves the control unmanaged.
		/// </summary>
		int PriorityLevel { get; }
	}
}
