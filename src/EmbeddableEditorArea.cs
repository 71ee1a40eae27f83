namespace Infragistics.Win
{
    /// <summary>
    /// Identifies a specific embeddable editor area added by a control to the editor.
    /// </summary>
	public enum EmbeddableEditorArea
	{
		/// <summary>
		/// Value is used to identify the default area.
		/// </summary>
		Default		= 0,

		/// <summary>
		/// Value is used to identify the text area of the editor.
		/// </summary>
		Text,

		/// <summary>
		/// Value is used to identify the label area of the editor.
		/// </summary>
		Label,

		/// <summary>
		/// Value is used to identify the area that contains the prompt characters.
		/// </summary>
		Prompt,

		/// <summary>
		/// Value is used to identify the button area of the editor.
		/// </summary>
		Button,

		/// <summary>
		/// Value is used to identify the area that contains the mask literal characters.
		/// </summary>
		MaskLiterals,

		/// <summary>
		/// Value is used to identify the fill area of the editor.
		/// </summary>
		Fill,

		/// <summary>
        /// Value is used to identify the drop down area of the editor.
		/// </summary>
		DropDown,

		/// <summary>
        /// Value is used to identify a custom area that the editor does not manipulate.
		/// </summary>
		Custom
	}
}
