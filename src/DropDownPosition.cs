namespace Infragistics.Win
{
	/// <summary>
    /// Used to specify the position of the drop down.
	/// </summary>
	public enum DropDownPosition
	{
		/// <summary>
        /// Drop down appears below the exclusion rect.
		/// </summary>
		BelowExclusionRect,
		/// <summary>
        /// Drop down appears left of the exclusion rect.
		/// </summary>
		LeftOfExclusionRect,

		/// <summary>
        /// Dropdown appears right of the exclusion rect. 
		/// </summary>
		RightOfExclusionRect
	}
}
