namespace Infragistics.Win
{
    /// <summary>
    /// Defines how the custom color box appears.
    /// </summary>
	public enum CustomColorBoxDisplayStyle
	{
		/// <summary>
		/// The Custom color box will appear like Visual Studio
		/// </summary>
		VisualStudio,
		/// <summary>
		/// The Custom color box will appear like Office XP
		/// </summary>
		OfficeXP,
		/// <summary>
		/// The Custom color box will appear like the custom color entry in Excel 2000
		/// </summary>
		Office2000,
		/// <summary>
		/// The Custom color box will appear like the custom color entry in Excel 2003
		/// </summary>
		Office2003,
	}
}
