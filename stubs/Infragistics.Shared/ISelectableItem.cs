// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
namespace Infragistics.Shared
{
	/// <summary>
	/// An item that a selection strategy can select and drag.
	/// </summary>
	public interface ISelectableItem
	{
		/// <summary>True if the item can be selected.</summary>
		bool IsSelectable { get; }

		/// <summary>True if the item is selected.</summary>
		bool IsSelected { get; }

		/// <summary>True if a drag can start on the item.</summary>
		bool IsDraggable { get; }

		/// <summary>True if the item takes part in tab navigation.</summary>
		bool IsTabStop { get; }
	}
}
