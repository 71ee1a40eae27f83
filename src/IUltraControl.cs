using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by controls that host a <see cref="ControlUIElementBase"/>, so that 
	/// their elements can reach the control's settings, filters and events.
	/// </summary>
	public interface IUltraControl
	{
		/// <summary>
		/// Returns the control's selection manager, or null if the control does not select items.
		/// </summary>
		ISelectionManager SelectionManager { get; }

		/// <summary>
		/// Returns true if the control draws its elements flat.
		/// </summary>
		bool IsFlatMode { get; }

		/// <summary>
		/// Returns true if the control draws with the operating system's themes when they are available.
		/// </summary>
		bool SupportThemes { get; }

		/// <summary>
		/// Returns the cursor shown over the control when no element asks for another one.
		/// </summary>
		Cursor DefaultCursor { get; }

		/// <summary>
		/// Raises the control's MouseEnterElement event.
		/// </summary>
		/// <param name="e">The element the mouse has entered.</param>
		void FireMouseEnterElement( UIElementEventArgs e );

		/// <summary>
		/// Raises the control's MouseLeaveElement event.
		/// </summary>
		/// <param name="e">The element the mouse has left.</param>
		void FireMouseLeaveElement( UIElementEventArgs e );

		/// <summary>
		/// Returns the filter that may take over the drawing of the control's elements, or null.
		/// </summary>
		IUIElementDrawFilter DrawFilter { get; }

		/// <summary>
		/// Returns the filter that may take over the creation of the control's child elements, or null.
		/// </summary>
		IUIElementCreationFilter CreationFilter { get; }

		/// <summary>
		/// Returns the filter that may change the cursor shown over the control's elements, or null.
		/// </summary>
		IUIElementCursorFilter CursorFilter { get; }
	}
}
