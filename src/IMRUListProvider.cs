using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface implemented by an object that keeps a most recently used (MRU) list of values
	/// for a <see cref="ValueList"/>, which shows the list above its items.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IMRUListProvider
	{
		/// <summary>
		/// Returns whether the provider currently supplies a most recently used list.
		/// </summary>
		bool SupportsMRUList { get; }

		/// <summary>
		/// Returns the data values of the most recently used list, the most recent first.
		/// </summary>
		ArrayList MRUList { get; }

		/// <summary>
		/// Returns the maximum number of values kept in the most recently used list.
		/// </summary>
		int MaxItems { get; }

		/// <summary>
		/// Invoked when the user commits the selection of an item so that the provider can move its
		/// value to the top of the most recently used list.
		/// </summary>
		/// <param name="item">The item that was selected.</param>
		void OnSelectionChangeCommitted( ValueListItem item );
	}
}
