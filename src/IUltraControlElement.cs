using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by controls that expose the main element of their element tree.
	/// </summary>
	public interface IUltraControlElement
	{
		/// <summary>
		/// Returns the control's main element, the root of its element tree.
		/// </summary>
		ControlUIElementBase MainUIElement { get; }
	}
}
