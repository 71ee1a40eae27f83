/// <summary>
/// Holds assembly-wide constants; instances carry no state.
/// </summary>
internal class AssemblyRef
{
	//general resource base for the assembly.
	/// <summary>
	/// Resource base string for strings
	/// </summary>
	public const string BaseResourceName = "Infragistics.Win.strings";

	#region Constructor
	public AssemblyRef()
	{
	}
	#endregion
}
