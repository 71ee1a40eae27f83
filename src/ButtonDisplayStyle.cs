namespace Infragistics.Win
{
    /// <summary>
    /// Specifies how to display a button.
    /// </summary>
	public enum ButtonDisplayStyle
	{
		/// <summary>
		/// Specifies that the button never be displayed.
		/// </summary>
		Never,
		/// <summary>
        /// Specifies that the button always be displayed.
		/// </summary>
		Always,
		/// <summary>
        /// Specifies that the button only be displayed when the mouse pointer is moved over the button, or when the button has focus.
		/// </summary>
		OnMouseEnter
	}
}
