namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region MaskMode

	/// <summary>
	/// Determines which characters of a masked value are included in the text that is returned
	/// or displayed.
	/// </summary>
	public enum MaskMode
	{
		/// <summary>
		/// Only the characters entered by the user are included: no literals, no prompt characters.
		/// </summary>
		Raw,

		/// <summary>
		/// The entered characters and the literals of the mask are included; prompt characters are not.
		/// </summary>
		IncludeLiterals,

		/// <summary>
		/// The entered characters are included, with prompt characters in the positions not filled;
		/// literals are not.
		/// </summary>
		IncludePromptChars,

		/// <summary>
		/// The entered characters, the literals and prompt characters in the positions not filled
		/// are included.
		/// </summary>
		IncludeBoth,

		/// <summary>
		/// The entered characters and the literals are included, with the pad character in the
		/// positions not filled.
		/// </summary>
		IncludeLiteralsWithPadding,

		/// <summary>
		/// No mode has been specified.
		/// </summary>
		NoMode
	}

	#endregion MaskMode

	#region FilterType

	/// <summary>
	/// Determines how the case of a character entered in a mask position is changed.
	/// </summary>
	public enum FilterType
	{
		/// <summary>
		/// The character is left as it was entered.
		/// </summary>
		Unchanged,

		/// <summary>
		/// The character is converted to upper case.
		/// </summary>
		UpperCase,

		/// <summary>
		/// The character is converted to lower case.
		/// </summary>
		LowerCase
	}

	#endregion FilterType

	#region DisplayCharIncludeMethod

	/// <summary>
	/// Determines whether a display character is included in the text of a masked value regardless
	/// of the <see cref="MaskMode"/>.
	/// </summary>
	public enum DisplayCharIncludeMethod
	{
		/// <summary>
		/// The character is included as the <see cref="MaskMode"/> determines.
		/// </summary>
		Default,

		/// <summary>
		/// The character is always included.
		/// </summary>
		Always,

		/// <summary>
		/// The character is never included.
		/// </summary>
		Never
	}

	#endregion DisplayCharIncludeMethod

	#region SignDisplayType

	/// <summary>
	/// Determines how the sign of a number section of a mask is displayed.
	/// </summary>
	public enum SignDisplayType
	{
		/// <summary>
		/// The section takes no sign.
		/// </summary>
		None,

		/// <summary>
		/// The minus sign is shown when the number is negative; no sign is shown otherwise.
		/// </summary>
		ShowWhenNegative,

		/// <summary>
		/// A sign is always shown: the minus sign when the number is negative, the plus sign otherwise.
		/// </summary>
		ShowAlways
	}

	#endregion SignDisplayType

	#region PropertyIds

	/// <summary>
	/// Identifies the properties of the masked edit objects in their property change notifications.
	/// </summary>
	public enum PropertyIds
	{
		/// <summary>
		/// The appearance of a display character.
		/// </summary>
		Appearance,

		/// <summary>
		/// A display character of a section.
		/// </summary>
		DisplayChar
	}

	#endregion PropertyIds
}
