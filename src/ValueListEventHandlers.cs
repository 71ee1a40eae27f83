namespace Infragistics.Win
{
	#region ValueListChangedEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="ValueList.ListChanged"/> event.
	/// </summary>
	/// <param name="sender">The <see cref="ValueList"/> whose list changed.</param>
	/// <param name="e">A <see cref="ValueListChangedEventArgs"/> containing the event data.</param>
	public delegate void ValueListChangedEventHandler( object sender, ValueListChangedEventArgs e );

	#endregion ValueListChangedEventHandler

	#region MeasureValueListItemEventHandler

	/// <summary>
	/// Represents the method that handles the <see cref="ValueList.MeasureValueListItem"/> event.
	/// </summary>
	/// <param name="sender">The <see cref="ValueList"/> whose item is measured.</param>
	/// <param name="e">A <see cref="MeasureValueListItemEventArgs"/> containing the event data.</param>
	public delegate void MeasureValueListItemEventHandler( object sender, MeasureValueListItemEventArgs e );

	#endregion MeasureValueListItemEventHandler
}
