namespace Infragistics.Win
{
    /// <summary>
    /// Represents the method that will handle the BeforeExitEditMode event for embeddable element objects, 
    /// and embeddable editor controls.
    /// </summary>
    /// <param name="sender">The object that fired the event.</param>
    /// <param name="e">A BeforeExitEditModeEventArgs instance containing the event data.</param>
    /// <remarks>
    /// <P class="body">Occurs right before an EmbeddableEditorBase object is exiting edit mode.</P>
    /// <seealso cref="BeforeExitEditModeEventArgs"/>
    /// </remarks>
	public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
}
