namespace Infragistics.Win
{
	/// <summary>
	/// Used to specify the horizontal alignment of the drop down list.
	/// </summary>
	public enum DropDownListAlignment
	{
		/// <summary>
        /// Horizontally align to the left.
		/// </summary>
		Left,

		/// <summary>
        /// Horizontally align to the right.
		/// </summary>
		Right,

		/// <summary>
        /// Horizontally align to the center.
		/// </summary>
		Center
	}
}
