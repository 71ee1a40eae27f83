namespace Infragistics.Win
{
	/// <summary>
	/// Specifies how a check editor is displayed.
	/// </summary>
	public enum EditCheckStyle
	{
		/// <summary>
        /// Displayed as a check box.
		/// </summary>
		Check,	

		/// <summary>
        /// Displayed as a toggle button.
		/// </summary>
		Button,	

		/// <summary>
        /// Displayed using a custom style.
		/// </summary>
		Custom	
	}
}
