namespace Infragistics.Win
{
	/// <summary>
    /// Used for identifying a button alignment.
	/// </summary>
	public enum ButtonAlignment
	{
        /// <summary>
        /// Specifies that the button be displayed to the right hand side of the element.
        /// </summary>
		Right,

        /// <summary>
        /// Specifies that the button be displayed to the left hand side of the element.
        /// </summary>
		Left

	}
}
