namespace Infragistics.Win
{
    /// <summary>
    /// Unique identifiers for the serialized properties of the FontData class. Used primarily
    /// with serialization/deserialization.
    /// </summary>
    public enum FontDataPropIds
    {
        /// <summary>
        /// Name FontData Serialization Id.
        /// </summary>
        Name			= 1,
        /// <summary>
        /// SizeInPoints FontData Serialization Id.
        /// </summary>
        SizeInPoints	= 2,
        /// <summary>
        /// Bold FontData Serialization Id.
        /// </summary>
        Bold			= 3,
        /// <summary>
        /// Italic FontData Serialization Id.
        /// </summary>
        Italic			= 4,
        /// <summary>
        /// Strikeout FontData Serialization Id.
        /// </summary>
        Strikeout		= 5,
        /// <summary>
        /// Underline FontData Serialization Id.
        /// </summary>
        Underline		= 6
    }
}
