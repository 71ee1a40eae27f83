namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Handles the InvalidChar event of a masked editor, raised when a typed character does
	/// not fit the mask.
	/// </summary>
	public delegate void InvalidCharEventHandler( object sender, InvalidCharEventArgs e );

	/// <summary>
	/// Handles the InvalidOperation event of a masked editor, raised when an edit operation
	/// breaks the rules of the mask.
	/// </summary>
	public delegate void InvalidOperationEventHandler( object sender, InvalidOperationEventArgs e );
}
