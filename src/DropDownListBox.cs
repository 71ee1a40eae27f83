namespace Infragistics.Win
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The list box that the library's type editors drop down to pick a value: it holds
	/// the items, selects the current value and tells whether the user picked an item
	/// (by a click or the Enter key) rather than closing the list otherwise.
	/// </summary>
	public class DropDownListBox : ListBox
	{
		#region Private Members

		/// <summary>
		/// Set by a left press on an item or by Enter with a selection. Nothing here clears it, so
		/// once true it stays true for the life of the list.
		/// </summary>
		private bool wasItemClicked = false;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Creates the list over the items with the specified item selected.
		/// </summary>
		/// <param name="items">The items of the list.</param>
		/// <param name="selectedItem">The item to select, or null.</param>
		public DropDownListBox( object[] items, object selectedItem ) : this( items, selectedItem, false )
		{
		}

		/// <summary>
		/// Creates the list over the items with the specified item selected.
		/// </summary>
		/// <param name="items">The items of the list.</param>
		/// <param name="selectedItem">The item to select, or null.</param>
		/// <param name="sorted">True to sort the items by their text.</param>
		public DropDownListBox( object[] items, object selectedItem, bool sorted )
		{
			// The drop down form already draws the frame, so the list has no border of its own.
			this.BorderStyle = BorderStyle.None;
			this.Sorted = sorted;

			// A null items array leaves the list empty rather than throwing.
			if ( null != items )
				this.Items.AddRange( items );

			// The selection is applied after the items are added so the item can be found among
			// them.
			if ( null != selectedItem )
				this.SelectedItem = selectedItem;
		}

		#endregion // Constructors

		#region WasItemClicked

		/// <summary>
		/// Returns true once the user has picked an item by clicking it or pressing Enter.
		/// </summary>
		public bool WasItemClicked
		{
			get { return this.wasItemClicked; }
		}

		#endregion // WasItemClicked

		#region PreferredHeight

		/// <summary>
		/// The height that shows every item: the type editors size the list to it. (Mono's own
		/// counts the font's height for an item, less than the height it draws an item with.)
		/// </summary>
		public new int PreferredHeight
		{
			// For example, 8 items with an ItemHeight of 13 give 104, and an empty list gives 0.
			// No border height is added because BorderStyle is None.
			get { return this.ItemHeight * this.Items.Count; }
		}

		#endregion // PreferredHeight

		#region Overrides

		/// <summary>
		/// Records a press on an item, before the click that follows it.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			// IndexFromPoint returns a negative value for a press below the last item, so a press
			// on empty space is not counted as a pick.
			if ( e.Button == MouseButtons.Left && this.IndexFromPoint( e.X, e.Y ) >= 0 )
				this.wasItemClicked = true;

			base.OnMouseDown( e );
		}

		/// <summary>
		/// Enter picks the selected item and raises Click.
		/// </summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Enter && this.SelectedIndex >= 0 )
			{
				this.wasItemClicked = true;
				this.OnClick( EventArgs.Empty );
				// Marking the key handled and returning skips the base handling, so Enter does
				// nothing more than pick the item.
				e.Handled = true;
				return;
			}

			base.OnKeyDown( e );
		}

		/// <summary>
		/// Lets the Enter key reach <see cref="OnKeyDown"/>.
		/// </summary>
		protected override bool IsInputKey( Keys keyData )
		{
			// Enter is otherwise a dialog key, which the form would consume before OnKeyDown ran.
			if ( keyData == Keys.Enter )
				return true;

			return base.IsInputKey( keyData );
		}

		#endregion // Overrides
	}
}
