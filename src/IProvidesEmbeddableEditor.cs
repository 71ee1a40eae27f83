using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface implemented by a control that provides an embeddable editor, so that the
	/// control can serve as the editor of another control.
	/// </summary>
	public interface IProvidesEmbeddableEditor
	{
		/// <summary>
		/// Returns the embeddable editor provided by the control.
		/// </summary>
		EmbeddableEditorBase Editor { get; }
	}
}
