namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Identifies the properties of the layout classes (such as <see cref="Insets"/>) in
	/// their change notifications.
	/// </summary>
	public enum LayoutPropertyIds
	{
		/// <summary>
		/// The Left property.
		/// </summary>
		Left	= 1,

		/// <summary>
		/// The Top property.
		/// </summary>
		Top		= 2,

		/// <summary>
		/// The Right property.
		/// </summary>
		Right	= 3,

		/// <summary>
		/// The Bottom property.
		/// </summary>
		Bottom	= 4
	}
}
