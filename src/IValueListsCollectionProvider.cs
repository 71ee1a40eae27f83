using System.Windows.Forms;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface of an object that provides a <see cref="ValueListsCollection"/>, so that the
	/// value list editor can offer its value lists at design time.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IValueListsCollectionProvider
	{
		/// <summary>
		/// Returns the control to which the value lists belong.
		/// </summary>
		Control Control { get; }

		/// <summary>
		/// Returns the value lists collection.
		/// </summary>
		ValueListsCollection ValueLists { get; }
	}
}
