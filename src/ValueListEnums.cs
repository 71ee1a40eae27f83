namespace Infragistics.Win
{
	#region ValueListDisplayStyle

	/// <summary>
	/// Determines what the items of a <see cref="ValueList"/> display: their data value or their
	/// display text, with or without their picture.
	/// </summary>
	public enum ValueListDisplayStyle
	{
		/// <summary>
		/// The display text of the item, or its data value when it has no display text, with its picture.
		/// </summary>
		Default,

		/// <summary>
		/// The data value of the item.
		/// </summary>
		DataValue,

		/// <summary>
		/// The display text of the item.
		/// </summary>
		DisplayText,

		/// <summary>
		/// The data value of the item and its picture.
		/// </summary>
		DataValueAndPicture,

		/// <summary>
		/// The display text of the item and its picture.
		/// </summary>
		DisplayTextAndPicture,

		/// <summary>
		/// The picture of the item only.
		/// </summary>
		Picture
	}

	#endregion ValueListDisplayStyle

	#region ValueListSortStyle

	/// <summary>
	/// Determines how the items of a <see cref="ValueList"/> are sorted.
	/// </summary>
	public enum ValueListSortStyle
	{
		/// <summary>
		/// The items are not sorted: they keep the order in which they were added.
		/// </summary>
		None,

		/// <summary>
		/// The items are sorted in ascending order of what they display (see
		/// <see cref="ValueList.DisplayStyle"/>).
		/// </summary>
		Ascending,

		/// <summary>
		/// The items are sorted in descending order of what they display (see
		/// <see cref="ValueList.DisplayStyle"/>).
		/// </summary>
		Descending,

		/// <summary>
		/// The items are sorted in ascending order of their data values.
		/// </summary>
		AscendingByValue,

		/// <summary>
		/// The items are sorted in descending order of their data values.
		/// </summary>
		DescendingByValue
	}

	#endregion ValueListSortStyle

	#region ValueListPropIds

	/// <summary>
	/// Identifies the properties of value lists, value list items and their collections in the
	/// property change notifications they send.
	/// </summary>
	public enum ValueListPropIds
	{
		/// <summary>
		/// An item was added to a collection.
		/// </summary>
		Add,

		/// <summary>
		/// An item was removed from a collection.
		/// </summary>
		Remove,

		/// <summary>
		/// A collection was cleared.
		/// </summary>
		Clear,

		/// <summary>
		/// An item of a collection was set or replaced.
		/// </summary>
		Value,

		/// <summary>
		/// An appearance.
		/// </summary>
		Appearance,

		/// <summary>
		/// The DataValue property of a value list item.
		/// </summary>
		DataValue,

		/// <summary>
		/// The DisplayText property of a value list item.
		/// </summary>
		DisplayText,

		/// <summary>
		/// The DisplayStyle property of a value list.
		/// </summary>
		DisplayStyle,

		/// <summary>
		/// The SortStyle property of a value list.
		/// </summary>
		SortStyle,

		/// <summary>
		/// A value list of a value lists collection.
		/// </summary>
		ValueList,

		/// <summary>
		/// The items collection of a value list.
		/// </summary>
		ValueListItems
	}

	#endregion ValueListPropIds
}
