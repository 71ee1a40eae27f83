namespace Infragistics.Win
{
	/// <summary>
	/// Used to specify horizontal alignment.
	/// </summary>
	public enum HAlign
	{
		/// <summary>
		/// Default alignment.
		/// </summary>
		Default		= 0,

		/// <summary>
		/// Align Left.
		/// </summary>
		Left		= 1,

		/// <summary>
		/// Align Center.
		/// </summary>
		Center		= 2,

		/// <summary>
		/// Align Right.
		/// </summary>
		Right		= 3
	}
}
