using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by editor elements whose borders and buttons change with the mouse, 
	/// so that their child buttons can draw in step with them.
	/// </summary>
	public interface ISupportsActiveBorders
	{
		/// <summary>
		/// Returns the display style of the element.
		/// </summary>
		EmbeddableElementDisplayStyle DisplayStyle { get; }

		/// <summary>
		/// Returns true if the mouse is over the element.
		/// </summary>
		bool IsMouseOver { get; }

		/// <summary>
		/// Returns the resolved back color of the element.
		/// </summary>
		Color BackColor { get; }

		/// <summary>
		/// Resolves the appearance of the element's buttons.
		/// </summary>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to be resolved. The flags of the properties set are cleared.</param>
		void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );
	}
}
