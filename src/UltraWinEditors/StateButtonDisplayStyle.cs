namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Determines how a <see cref="StateEditorButton"/> is displayed and whether it has three states.
	/// </summary>
	public enum StateButtonDisplayStyle
	{
		/// <summary>
		/// The button is displayed as a check box with two states.
		/// </summary>
		CheckBox,

		/// <summary>
		/// The button is displayed as a check box with three states.
		/// </summary>
		CheckBoxTriState,

		/// <summary>
		/// The button is displayed as a push button that stays pressed when checked, with two states.
		/// </summary>
		StateButton,

		/// <summary>
		/// The button is displayed as a push button that stays pressed when checked, with three states.
		/// </summary>
		StateButtonTriState,

		/// <summary>
		/// The button is displayed as a radio button.
		/// </summary>
		RadioButton
	}
}
