namespace Infragistics.Win
{
    /// <summary>
    /// Unique identifiers for the serialized properties of the UltraColorPickerEditor. Used primarily
    /// for serialization/deserialization.
    /// </summary>
    public enum ColorPickerEditorPropertyIds
    {
        /// <summary>
        /// Appearance Serialization Id
        /// </summary>
		Appearance			= 0,
		/// <summary>
		/// BorderStyle Serialization Id
		/// </summary>
		BorderStyle			= 1
    }
}
