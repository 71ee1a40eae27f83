namespace Infragistics.Win
{
	/// <summary>
	/// Used to specify the drop down style.
	/// </summary>
	public enum DropDownStyle
	{		
		/// <summary>
        /// The text portion is editable and a list can be dropped down.
		/// </summary>
		DropDown,

		/// <summary>
        /// The value can only be selected from the drop down list.
		/// </summary>
		DropDownList
	}
}
