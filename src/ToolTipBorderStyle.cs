namespace Infragistics.Win
{
	/// <summary>
	/// Determines the border drawn around a tooltip window.
	/// </summary>
	public enum ToolTipBorderStyle
	{
		/// <summary>
		/// No border.
		/// </summary>
		None,

		/// <summary>
		/// A solid single line border.
		/// </summary>
		Solid,

		/// <summary>
		/// A raised three dimensional border.
		/// </summary>
		Raised
	}
}
