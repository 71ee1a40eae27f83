using System.Drawing;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Interface of a list of values that an editor shows in its drop down and uses to translate
	/// between data values and display text, such as a <see cref="ValueList"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The editor that uses the list is its owner, an <see cref="IValueListOwner"/>:
	/// it calls <see cref="Activate"/> when it starts to use the list and <see cref="DeActivate"/>
	/// when it stops. Item indexes run from 0 to <see cref="ItemCount"/> - 1; -1 means no item.</p>
	/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[TypeConverter(typeof(IValueListTypeConverter))]
	public interface IValueList
	{
		#region Activation

		/// <summary>
		/// Associates the list with the owner that is going to use it.
		/// </summary>
		/// <param name="owner">The owner of the list.</param>
		void Activate( IValueListOwner owner );

		/// <summary>
		/// Disassociates the list from the owner that was using it; closes the drop down if it is open.
		/// </summary>
		/// <param name="owner">The owner of the list.</param>
		void DeActivate( IValueListOwner owner );

		#endregion Activation

		#region Drop down

		/// <summary>
		/// Drops down the list, or closes it if it is dropped down.
		/// </summary>
		/// <param name="cellAreaInScreenCoords">The area of the editor, in screen coordinates, under which the list drops down.</param>
		/// <param name="index">The index of the item to select.</param>
		/// <param name="text">The text of the editor.</param>
		/// <returns>True if the request was handled.</returns>
		bool DropDown( Rectangle cellAreaInScreenCoords, int index, string text );

		/// <summary>
		/// Closes the drop down. Only acts when the list is dropped down.
		/// </summary>
		void CloseUp( );

		/// <summary>
		/// Returns true if the list is dropped down.
		/// </summary>
		bool IsDroppedDown { get; }

		#endregion Drop down

		#region Items

		/// <summary>
		/// Returns the number of items in the list.
		/// </summary>
		int ItemCount { get; }

		/// <summary>
		/// Gets or sets the index of the selected item; -1 when no item is selected.
		/// </summary>
		int SelectedItemIndex { get; set; }

		/// <summary>
		/// Returns the display text of the item with the specified data value.
		/// </summary>
		/// <param name="dataValue">The data value to look for.</param>
		/// <param name="index">Index of the item to start from; returns the index of the item found.</param>
		/// <returns>The display text, or null if no item has the data value.</returns>
		string GetText( object dataValue, ref int index );

		/// <summary>
		/// Returns the display text of the item at the specified index.
		/// </summary>
		/// <param name="index">The index of the item.</param>
		string GetText( int index );

		/// <summary>
		/// Returns the data value of the item with the specified display text.
		/// </summary>
		/// <param name="text">The display text to look for.</param>
		/// <param name="index">Index of the item to start from; returns the index of the item found.</param>
		/// <returns>The data value, or null if no item has the text.</returns>
		object GetValue( string text, ref int index );

		/// <summary>
		/// Returns the data value of the item with the specified display text, or whose display text
		/// starts with it.
		/// </summary>
		/// <param name="text">The display text to look for.</param>
		/// <param name="index">Returns the index of the item found.</param>
		/// <param name="beginAtIndex">The index of the item where the search begins.</param>
		/// <param name="partial">True to match items whose display text starts with the text.</param>
		/// <returns>The data value, or null if no item matches.</returns>
		object GetValue( string text, ref int index, int beginAtIndex, bool partial );

		/// <summary>
		/// Returns the data value of the item at the specified index.
		/// </summary>
		/// <param name="index">The index of the item.</param>
		object GetValue( int index );

		/// <summary>
		/// Merges the appearance of the item at the specified index into the passed appearance data.
		/// </summary>
		/// <param name="itemIndex">The index of the item.</param>
		/// <param name="appData">The appearance data to merge into.</param>
		/// <param name="flags">The properties still to resolve; those resolved are removed.</param>
		void ResolveItemAppearance( int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags );

		/// <summary>
		/// Returns true if the list is sorted by data value rather than by display text.
		/// </summary>
		bool SortByValue { get; }

		/// <summary>
		/// Returns true if the items show their text.
		/// </summary>
		bool ShouldDisplayText { get; }

		/// <summary>
		/// Returns true if the items show their picture.
		/// </summary>
		bool ShouldDisplayImage { get; }

		#endregion Items

		#region Navigation

		/// <summary>
		/// Selects the next item, or the previous item if <paramref name="previous"/> is true. Does
		/// not wrap around at either end.
		/// </summary>
		/// <param name="previous">True to select the previous item.</param>
		void MoveNextItemPreviousItem( bool previous );

		/// <summary>
		/// Selects the first item, or the last item if <paramref name="last"/> is true.
		/// </summary>
		/// <param name="last">True to select the last item.</param>
		void MoveFirstItemLastItem( bool last );

		/// <summary>
		/// Moves the selection a page up, or a page down if <paramref name="pageUp"/> is false.
		/// </summary>
		/// <param name="pageUp">True to move a page up.</param>
		void ScrollPageUpPageDown( bool pageUp );

		#endregion Navigation
	}
}
