// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
namespace Infragistics.Shared
{
	/// <summary>
	/// Base class of collections of sub-objects.
	/// </summary>
	public abstract class SubObjectsCollectionBase : DisposableObjectCollectionBase
	{
	}
}
