using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface of the object, usually an editor, that uses an <see cref="IValueList"/>: the list
	/// asks its owner for the controls, images and appearance it needs, and tells it when the
	/// selection changes and when it closes.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IValueListOwner
	{
		#region Properties

		/// <summary>
		/// Returns the control that hosts the owner; the drop down of the list is parented to it.
		/// </summary>
		Control Control { get; }

		/// <summary>
		/// Returns the control in which the owner edits its text, if any.
		/// </summary>
		Control EditControl { get; }

		/// <summary>
		/// Returns the image list from which items take their pictures.
		/// </summary>
		ImageList ImageList { get; }

		/// <summary>
		/// Returns true if the value must be selected from the list (no free text).
		/// </summary>
		bool IsDropDownList { get; }

		/// <summary>
		/// Returns the size of the item pictures.
		/// </summary>
		Size SizeOfImages { get; }

		/// <summary>
		/// Returns the value lists collection available to the owner.
		/// </summary>
		ValueListsCollection ValueLists { get; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Resolves the appearance of the list.
		/// </summary>
		/// <param name="appData">The appearance data to resolve into.</param>
		/// <param name="requestedProps">The properties to resolve.</param>
		void ResolveValueListAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps );

		/// <summary>
		/// Invoked when the drop down of the list closes.
		/// </summary>
		void OnCloseUp( );

		/// <summary>
		/// Invoked when the selected item of the list changes.
		/// </summary>
		void OnSelectedItemChanged( );

		/// <summary>
		/// Invoked when the user commits the selection of an item.
		/// </summary>
		void OnSelectionChangeCommitted( );

		/// <summary>
		/// Invoked when the drop down of the list receives the focus.
		/// </summary>
		void OnListGotFocus( );

		#endregion Methods
	}
}
