namespace Infragistics.Win
{
	/// <summary>
	/// Represents the method that will control the processing of a 'MouseMove' event for 
	/// an embeddable element or editor inside an embeddable editor.
	/// </summary>
	/// <param name="sender">The object that fired the event.</param>
	/// <param name="e">An EmbeddableMouseEventArgs instance containing the event data.</param>
	public delegate void EmbeddableMouseEventHandler(object sender, EmbeddableMouseEventArgs e);
}
