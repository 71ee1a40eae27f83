namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// Determines the look of the menus of an <see cref="IGContextMenu"/> and its
	/// <see cref="IGMenuItem"/>s.
	/// </summary>
	public enum MenuStyle
	{
		/// <summary>
		/// The menu is drawn by the system: its items are not owner drawn.
		/// </summary>
		System,

		/// <summary>
		/// The items are owner drawn with the look of standard Windows menus.
		/// </summary>
		Standard,

		/// <summary>
		/// The items are owner drawn with the look of Office 2000 menus.
		/// </summary>
		Office2000,

		/// <summary>
		/// The items are owner drawn with the look of Office XP menus.
		/// </summary>
		OfficeXP,

		/// <summary>
		/// The items are owner drawn with the look of Office 2003 menus.
		/// </summary>
		Office2003
	}
}
