using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region MaskedEditAction

	/// <summary>
	/// The actions that a <see cref="KeyActionMapping"/> can map a keystroke to in a masked editor.
	/// </summary>
	public enum MaskedEditAction
	{
		/// <summary>
		/// Moves the caret to the next character.
		/// </summary>
		NextCharacter,

		/// <summary>
		/// Moves the caret to the previous character.
		/// </summary>
		PrevCharacter,

		/// <summary>
		/// Moves the caret to the first character.
		/// </summary>
		FirstCharacter,

		/// <summary>
		/// Moves the caret after the last character.
		/// </summary>
		AfterLastCharacter,

		/// <summary>
		/// Moves the caret to the next section.
		/// </summary>
		NextSection,

		/// <summary>
		/// Moves the caret to the previous section.
		/// </summary>
		PrevSection,

		/// <summary>
		/// Selects the section that contains the caret.
		/// </summary>
		SelectSection,

		/// <summary>
		/// Sets the pivot of the selection to the caret position.
		/// </summary>
		SetPivot,

		/// <summary>
		/// Deletes the selection, or the character after the caret.
		/// </summary>
		Delete,

		/// <summary>
		/// Deletes the selection, or the character before the caret.
		/// </summary>
		Backspace,

		/// <summary>
		/// Copies the selection to the clipboard.
		/// </summary>
		Copy,

		/// <summary>
		/// Cuts the selection to the clipboard.
		/// </summary>
		Cut,

		/// <summary>
		/// Pastes the clipboard text at the caret.
		/// </summary>
		Paste,

		/// <summary>
		/// Toggles between insert and overwrite mode.
		/// </summary>
		ToggleInsertionMode,

		/// <summary>
		/// The action of the Up key: spins the value of the section up.
		/// </summary>
		UpKeyAction,

		/// <summary>
		/// The action of the Down key: spins the value of the section down.
		/// </summary>
		DownKeyAction
	}

	#endregion MaskedEditAction

	#region MaskedEditState

	/// <summary>
	/// The states of a masked editor that a <see cref="KeyActionMapping"/> requires or disallows.
	/// The values are flags and are combined into a bit mask.
	/// </summary>
	[Flags]
	public enum MaskedEditState
	{
		/// <summary>
		/// No state.
		/// </summary>
		None				= 0x0,

		/// <summary>
		/// The editor is not initialized (it holds no mask information).
		/// </summary>
		UnInitialized		= 0x1,

		/// <summary>
		/// The caret is on a character.
		/// </summary>
		Character			= 0x2,

		/// <summary>
		/// The caret is on the first character.
		/// </summary>
		FirstCharacter		= 0x4,

		/// <summary>
		/// The caret is after the last character.
		/// </summary>
		AfterLastCharacter	= 0x8,

		/// <summary>
		/// The caret is in the first section.
		/// </summary>
		FirstSection		= 0x10,

		/// <summary>
		/// The caret is in the last section.
		/// </summary>
		LastSection			= 0x20,

		/// <summary>
		/// Text is selected.
		/// </summary>
		Selected			= 0x40
	}

	#endregion MaskedEditState
}
