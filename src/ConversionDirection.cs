namespace Infragistics.Win
{
    /// <summary>
    /// Used to identify the direction of a value conversion.
    /// </summary>
	public enum ConversionDirection
	{
        /// <summary>
        /// Conversion from the display value to the editor value.
        /// </summary>
		DisplayToEditor,

        /// <summary>
        /// Conversion from the editor value to the display value.
        /// </summary>
		EditorToDisplay,

        /// <summary>
        /// Conversion from the owner value to the editor value.
        /// </summary>
		OwnerToEditor,

        /// <summary>
        /// Conversion from the editor value to the owner value.
        /// </summary>
		EditorToOwner
	}
}
