namespace Infragistics.Win
{
    /// <summary>
    /// Represents the method that will control the processing of a 'Click' event for 
    /// an embeddable element or editor object instance.
    /// </summary>
    /// <param name="sender">The object that fired the event.</param>
    /// <param name="e">An EmbeddableClickEventArgs instance containing the event data.</param>
	public delegate void EmbeddableClickEventHandler(object sender, EmbeddableClickEventArgs e);
}
