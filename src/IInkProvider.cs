using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides the interface for an instance that provides ink support for an editor.
	/// </summary>
	public interface IInkProvider
	{
		/// <summary>
		/// Returns the UIElement that represents the pen button UI.
		/// </summary>
		/// <param name="parentElement">The parent UIElement.</param>
		/// <param name="previousElement">The previous UIElement.</param>
		/// <returns>The pen button UIElement.</returns>
		InkEditorPopupButtonUIElement GetInkEditorPopupButtonUIElement(UIElement parentElement, UIElement previousElement);

		/// <summary>
		/// Returns the size of the pen button UI.
		/// </summary>
		/// <param name="maximumSize">The preferred size of the pen button.</param>
		/// <returns>The actual size of the pen button.</returns>
		Size GetInkEditorPopupButtonSize(Size maximumSize);

		/// <summary>
		/// Returns the size of the pen button UI for the specified owner of an editor.
		/// </summary>
		/// <param name="maximumSize">The preferred size of the pen button.</param>
		/// <param name="owner">The owner of the editor that displays the button.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>The actual size of the pen button.</returns>
		Size GetInkEditorPopupButtonSize(Size maximumSize, EmbeddableEditorOwnerBase owner, object ownerContext);

		/// <summary>
		/// Displays the user interface for inking.
		/// </summary>
		/// <param name="inkEditorPopupButtonElement">The element that the user clicked on in order to raise the request for ink.</param>
		void PopupUltraPenInputPanel(InkEditorPopupButtonUIElement inkEditorPopupButtonElement);

		/// <summary>
		/// Gets whether or not the user interface for inking is currently popped up.
		/// </summary>
		bool IsUltraPenInputPanelPoppedUp{get;}

		/// <summary>
		/// Gets whether the ink provider is visible.
		/// </summary>
		bool IsVisible{ get; }

		/// <summary>
		/// Gets information about the editor for which the provider is currently providing ink support.
		/// </summary>
		EmbeddableEditorBase CurrentEditor{ get; }

		/// <summary>
		/// Closes the popup and optionally transfers the recognized text into the editor that requested support.
		/// </summary>
		/// <param name="applyChanges">If true, the recognized text will be transfered into the current editor.</param>
		void CloseUltraPenInputPanel(bool applyChanges);

		/// <summary>
		/// Gets whether or not Ink recognition is available on this computer.
		/// </summary>
		bool IsInkRecognitionAvailable{ get; }

		/// <summary>
		/// Gets the ShowInkButton that should be applied to all ink-enabled editors.
		/// </summary>
		ShowInkButton ShowInkButton{ get; }

		/// <summary>
		/// Returns whether a masked editor element leaves the space of the pen button out of its mask area.
		/// </summary>
		/// <param name="displayStyle">The display style of the editor element.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>True if the pen button takes its own space beside the mask.</returns>
		bool ShouldMaskedEditElementExcludePopupButtonRect(EmbeddableElementDisplayStyle displayStyle, object ownerContext);
	}
}
