// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
namespace Infragistics.Shared
{
	/// <summary>
	/// The shared library's resources class. src names it only in a using alias
	/// (<c>using Resources = Infragistics.Shared.Resources;</c>) and calls none of its members;
	/// the library's own strings come through <see cref="SR"/>.
	/// </summary>
	public sealed class Resources
	{
		private Resources()
		{
		}
	}
}
