namespace Infragistics.Win
{
	/// <summary>
	/// Represents the method that will draw the value list items. 
	/// </summary>
	/// <param name="sender">The object that requested custom drawing of a value list item.</param>
	/// <param name="e">A <see cref="DrawValueListItemEventArgs"/> object containing the event data.</param>
	public delegate void DrawValueListItemEventHandler(object sender, DrawValueListItemEventArgs e);
}
