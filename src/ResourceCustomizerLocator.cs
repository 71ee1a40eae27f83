/// <summary>
/// Holds one shared ResourceCustomizer instance, created when the class is first initialized.
/// </summary>
internal class ResourceCustomizerLocator
{
	internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer( );
}
