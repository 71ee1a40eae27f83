namespace Infragistics.Win
{
	/// <summary>
	/// Represents the method that will control the processing of a 'MouseDown' event for 
	/// an embeddable editor or element inside an embeddable editor.
	/// </summary>
	/// <param name="sender">The object that fired the event.</param>
	/// <param name="e">An EmbeddableMouseDownEventArgs instance containing the event data.</param>
	public delegate void EmbeddableMouseDownEventHandler(object sender, EmbeddableMouseDownEventArgs e);
}
