namespace Infragistics.Win
{
	/// <summary>
	/// Determines whether and where the spin buttons of a masked editor are displayed.
	/// </summary>
	public enum SpinButtonDisplayStyle
	{
		/// <summary>
		/// No spin buttons are displayed.
		/// </summary>
		None,

		/// <summary>
		/// The spin buttons are displayed on the left side of the editor.
		/// </summary>
		OnLeft,

		/// <summary>
		/// The spin buttons are displayed on the right side of the editor.
		/// </summary>
		OnRight
	}
}
