namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Identifies a single button of a <see cref="SpinEditorButton"/>.
	/// </summary>
	public enum SpinButtonItem
	{
		/// <summary>
		/// The button that moves to the first item.
		/// </summary>
		First,

		/// <summary>
		/// The button that moves to the previous page.
		/// </summary>
		PreviousPage,

		/// <summary>
		/// The button that moves to the previous item.
		/// </summary>
		PreviousItem,

		/// <summary>
		/// The button that moves to the next item.
		/// </summary>
		NextItem,

		/// <summary>
		/// The button that moves to the next page.
		/// </summary>
		NextPage,

		/// <summary>
		/// The button that moves to the last item.
		/// </summary>
		Last
	}
}
