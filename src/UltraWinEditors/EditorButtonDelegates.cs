namespace Infragistics.Win.UltraWinEditors
{
	#region EditorButtonEventHandler

	/// <summary>
	/// Represents the method that handles the events of an editor button, such as its click.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">An <see cref="EditorButtonEventArgs"/> containing the event data.</param>
	public delegate void EditorButtonEventHandler( object sender, EditorButtonEventArgs e );

	#endregion EditorButtonEventHandler

	#region SpinButtonClickEventHandler

	/// <summary>
	/// Represents the method that handles the click of a button of a <see cref="SpinEditorButton"/>.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A <see cref="SpinButtonClickEventArgs"/> containing the event data.</param>
	public delegate void SpinButtonClickEventHandler( object sender, SpinButtonClickEventArgs e );

	#endregion SpinButtonClickEventHandler

	#region BeforeEditorButtonDropDownEventHandler

	/// <summary>
	/// Represents the method that handles the event raised before a drop down editor button drops down.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A <see cref="BeforeEditorButtonDropDownEventArgs"/> containing the event data.</param>
	public delegate void BeforeEditorButtonDropDownEventHandler( object sender, BeforeEditorButtonDropDownEventArgs e );

	#endregion BeforeEditorButtonDropDownEventHandler

	#region InitializeCheckStateEventHandler

	/// <summary>
	/// Represents the method that handles the event raised when the check state of a state editor
	/// button is initialized.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">An <see cref="InitializeCheckStateEventArgs"/> containing the event data.</param>
	public delegate void InitializeCheckStateEventHandler( object sender, InitializeCheckStateEventArgs e );

	#endregion InitializeCheckStateEventHandler

	#region BeforeCheckStateChangedEventHandler

	/// <summary>
	/// Represents the method that handles the event raised before the check state of a state editor
	/// button changes.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A <see cref="BeforeCheckStateChangedEventArgs"/> containing the event data.</param>
	public delegate void BeforeCheckStateChangedEventHandler( object sender, BeforeCheckStateChangedEventArgs e );

	#endregion BeforeCheckStateChangedEventHandler
}
