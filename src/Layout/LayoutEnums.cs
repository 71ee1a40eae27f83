namespace Infragistics.Win.Layout
{
	#region AnchorType

	/// <summary>
	/// Determines where an item is placed within the space a layout allocates to it, when the item
	/// is smaller than that space.
	/// </summary>
	/// <seealso cref="GridBagConstraint.Anchor"/>
	public enum AnchorType
	{
		/// <summary>
		/// The top left corner.
		/// </summary>
		TopLeft,

		/// <summary>
		/// Centered horizontally at the top.
		/// </summary>
		Top,

		/// <summary>
		/// The top right corner.
		/// </summary>
		TopRight,

		/// <summary>
		/// Centered vertically at the left.
		/// </summary>
		Left,

		/// <summary>
		/// Centered horizontally and vertically.
		/// </summary>
		Center,

		/// <summary>
		/// Centered vertically at the right.
		/// </summary>
		Right,

		/// <summary>
		/// The bottom left corner.
		/// </summary>
		BottomLeft,

		/// <summary>
		/// Centered horizontally at the bottom.
		/// </summary>
		Bottom,

		/// <summary>
		/// The bottom right corner.
		/// </summary>
		BottomRight
	}

	#endregion AnchorType

	#region FillType

	/// <summary>
	/// Determines whether an item is stretched to fill the space a layout allocates to it.
	/// </summary>
	/// <seealso cref="GridBagConstraint.Fill"/>
	public enum FillType
	{
		/// <summary>
		/// The item keeps its own size.
		/// </summary>
		None,

		/// <summary>
		/// The item fills the width of its space.
		/// </summary>
		Horizontal,

		/// <summary>
		/// The item fills the height of its space.
		/// </summary>
		Vertical,

		/// <summary>
		/// The item fills its whole space.
		/// </summary>
		Both
	}

	#endregion FillType
}
