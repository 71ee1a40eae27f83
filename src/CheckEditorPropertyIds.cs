namespace Infragistics.Win
{
    /// <summary>
    /// Unique identifiers for the serialized properties of the EmbeddableEditorBase. Used primarily
    /// for serialization/deserialization.
    /// </summary>
    public enum CheckEditorPropertyIds
    {
        /// <summary>
        /// Appearance Serialization Id
        /// </summary>
		Appearance			= 0
    }
}
