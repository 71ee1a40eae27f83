/*
 * Checks how the library's selection strategies turn clicks, modifier keys, drags and Escape into
 * calls on a selection manager. ItemList is a five-row test control that is its own
 * ISelectionManager. The strategy assigned to it makes the decisions, and its manager methods
 * carry them out on Item.Selected, track the pivot and count drag starts, ends and cancels. Each
 * test builds the list with ShowList, assigns a strategy and sends input through Click and Drag.
 * It then compares the Selected string of selected indices with the result expected for that
 * strategy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class SelectionTests
	{
		#region ItemList

		// A list of the caller's own, as a program that selects its items with the library's
		// strategies writes it: a row element per item over its control element, and the
		// selection manager that carries out what the strategy decides.
		private class ItemList : UltraControlBase, ISelectionManager
		{
			public const int RowHeight = 20;

			public readonly Item[] Items;
			public ISelectionStrategy Strategy;
			public Item Pivot;
			/// <summary>
			/// The drag counters are never reset, so they add up across strategies swapped on the
			/// same list.
			/// </summary>
			public int DragStarts, DragEnds, CancelledDrags;
			private ListElement root;

			public ItemList( int count )
			{
				this.Items = new Item[ count ];
				for ( int i = 0; i < count; i++ )
					this.Items[ i ] = new Item( i );
			}

			protected override ControlUIElementBase ControlUIElement
			{
				get
				{
					// The root is created on first use and again after it is disposed, so the
					// control always returns a live element.
					if ( null == this.root || this.root.Disposed )
						this.root = new ListElement( this );

					return this.root;
				}
			}

			public Point Row( int index )
			{
				// Gives the centre of a row in client coordinates: row 3 on the 200-wide list is
				// (100, 70).
				return new Point( this.Width / 2, index * RowHeight + RowHeight / 2 );
			}

			public string Selected
			{
				get
				{
					// Indices are joined with no separator. With five items each index is one
					// digit, so items 1, 3 and 4 read as "134".
					string selected = "";
					foreach ( Item item in this.Items )
					{
						if ( item.IsSelected )
							selected += item.Index;
					}
					return selected;
				}
			}

			private void Select( int from, int to, bool select, bool clearExistingSelection )
			{
				// Clearing comes first, so the range set below is afterwards the whole selection.
				if ( clearExistingSelection )
				{
					foreach ( Item item in this.Items )
						item.Selected = false;
				}

				// The bounds are ordered, so a range from 3 back to 1 covers 1, 2 and 3 inclusive.
				for ( int i = Math.Min( from, to ); i <= Math.Max( from, to ); i++ )
					this.Items[ i ].Selected = select;
			}

			Control ISelectionManager.GetControl() { return this; }
			/// <summary>
			/// Every item gets the single strategy the test assigned.
			/// </summary>
			ISelectionStrategy ISelectionManager.GetSelectionStrategy( ISelectableItem item ) { return this.Strategy; }
			bool ISelectionManager.ActivateItem( ISelectableItem item ) { return false; }
			/// <summary>
			/// Selecting and unselecting a single item reuse Select with a range of one.
			/// </summary>
			bool ISelectionManager.SelectItem( ISelectableItem item, bool clearExistingSelection ) { this.Select( ( (Item)item ).Index, ( (Item)item ).Index, true, clearExistingSelection ); return false; }
			void ISelectionManager.UnselectItem( ISelectableItem item, bool clearExistingSelection ) { this.Select( ( (Item)item ).Index, ( (Item)item ).Index, false, clearExistingSelection ); }
			/// <summary>
			/// Ranges run from the pivot to the clicked item.
			/// </summary>
			void ISelectionManager.SelectRange( ISelectableItem item, bool clearExistingSelection ) { this.Select( this.Pivot.Index, ( (Item)item ).Index, true, clearExistingSelection ); }
			void ISelectionManager.UnselectRange( ISelectableItem item, bool clearExistingSelection ) { this.Select( this.Pivot.Index, ( (Item)item ).Index, false, clearExistingSelection ); }
			bool ISelectionManager.IsItemSelectableWithCurrentSelection( ISelectableItem item ) { return true; }
			bool ISelectionManager.IsMaxSelectedItemsExceeded( ISelectableItem item ) { return false; }
			void ISelectionManager.SetInitialSelection( ISelectableItem item ) { }
			void ISelectionManager.ClearInitialSelection() { }
			ISelectableItem ISelectionManager.GetPivotItem( ISelectableItem item ) { return this.Pivot; }
			void ISelectionManager.EnterSnakingMode( ISelectableItem item ) { }
			void ISelectionManager.TranslateItem( ref ISelectableItem item ) { }
			/// <summary>
			/// Returning true lets the drag go on, and the counter records that it began.
			/// </summary>
			bool ISelectionManager.OnDragStart( ISelectableItem item, Point point ) { this.DragStarts++; return true; }
			void ISelectionManager.OnDragMove( ref MouseMessageInfo msgInfo ) { }
			/// <summary>
			/// Cancelled ends are counted apart from completed ones, which the Escape test relies
			/// on.
			/// </summary>
			void ISelectionManager.OnDragEnd( bool cancelled ) { if ( cancelled ) this.CancelledDrags++; else this.DragEnds++; }
			void ISelectionManager.OnMouseUp( ref MouseMessageInfo msgInfo ) { }
			bool ISelectionManager.DoesDragNeedScrollHorizontal( Point point, ref int timerInterval ) { return false; }
			bool ISelectionManager.DoesDragNeedScrollVertical( Point point, ref int timerInterval ) { return false; }
			void ISelectionManager.DoDragScrollHorizontal( int timerInterval ) { }
			void ISelectionManager.DoDragScrollVertical( int timerInterval ) { }

			// a range selection (Shift) keeps the pivot where it was
			void ISelectionManager.SetPivotItem( ISelectableItem item, bool isRangeSelect )
			{
				// The first range select, made while there is no pivot, still sets one.
				if ( !isRangeSelect || null == this.Pivot )
					this.Pivot = (Item)item;
			}

			ISelectableItem ISelectionManager.ItemNearestPoint( Point point, ISelectableItem lastItem )
			{
				// The row index is y / RowHeight, clamped to 0..4 here: y = 130 gives 6, clamped
				// to 4, and y = −25 gives −1, clamped to 0.
				return this.Items[ Math.Max( 0, Math.Min( this.Items.Length - 1, point.Y / RowHeight ) ) ];
			}

			private class ListElement : ControlUIElementBase
			{
				private ItemList list;

				public ListElement( ItemList list ) : base( list, list )
				{
					this.list = list;
				}

				protected override void PositionChildElements()
				{
					// Rows are rebuilt on each layout; each spans the full width and starts at its
					// index times RowHeight.
					this.ChildElements.Clear();

					foreach ( Item item in this.list.Items )
					{
						RowElement row = new RowElement( this, item );
						row.Rect = new Rectangle( this.Rect.X, this.Rect.Y + item.Index * RowHeight, this.Rect.Width, RowHeight );
						this.ChildElements.Add( row );
					}
				}
			}

			private class RowElement : UIElement
			{
				public RowElement( UIElement parent, Item item ) : base( parent )
				{
					// The row carries its Item as its primary context, which ties a row element to
					// the item it shows.
					this.PrimaryContext = item;
				}
			}
		}

		private class Item : ISelectableItem
		{
			public readonly int Index;
			public bool Selected;

			public Item( int index )
			{
				this.Index = index;
			}

			/// <summary>
			/// Every item can be selected, dragged and tabbed to, so only the strategy limits the
			/// outcome.
			/// </summary>
			public bool IsSelectable { get { return true; } }
			public bool IsSelected { get { return this.Selected; } }
			public bool IsDraggable { get { return true; } }
			public bool IsTabStop { get { return true; } }
		}

		#endregion ItemList

		private static ItemList ShowList( Form form )
		{
			ItemList list = new ItemList( 5 );
			// A height of five rows keeps every row inside the control.
			list.SetBounds( 10, 10, 200, 5 * ItemList.RowHeight );
			form.Controls.Add( list );
			Input.Show( form );
			return list;
		}

		private static void Click( ItemList list, int row, Keys modifier )
		{
			// The modifier is held down around the click and released in finally, so a failed
			// click leaves no key down for later steps.
			if ( Keys.None != modifier )
				Input.Modifier( list, modifier, true );

			try
			{
				Input.Click( list, list.Row( row ) );
			}
			finally
			{
				if ( Keys.None != modifier )
					Input.Modifier( list, modifier, false );
			}
		}

		// presses the row and moves to the other row before releasing
		private static void Drag( ItemList list, int row, int toRow )
		{
			Input.MouseDown( list, list.Row( row ), MouseButtons.Left );
			Input.MouseMove( list, list.Row( toRow ), MouseButtons.Left );
			Input.MouseUp( list, list.Row( toRow ), MouseButtons.Left );
		}

		[Fact]
		public void ExtendedClickCtrlClickShiftClickAndDrag()
		{
			using ( Form form = new Form() )
			{
				ItemList list = ShowList( form );
				list.Strategy = new SelectionStrategyExtended( list );

				// A plain click on 1 selects it and makes it the pivot; the Shift+click on 3 then
				// selects 1 to 3 from that pivot.
				Click( list, 1, Keys.None );
				Assert.Equal( "1", list.Selected );

				Click( list, 3, Keys.ShiftKey );
				Assert.Equal( "123", list.Selected );

				// Control+click toggles: 4 is added, then 2 is removed.
				Click( list, 4, Keys.ControlKey );
				Assert.Equal( "1234", list.Selected );
				Click( list, 2, Keys.ControlKey );
				Assert.Equal( "134", list.Selected );

				// a selected item drags the selection
				Drag( list, 3, 4 );
				Assert.Equal( 1, list.DragStarts );
				Assert.Equal( 1, list.DragEnds );
				Assert.Equal( "134", list.Selected );

				// a click without moving on a selected item leaves it alone selected
				Click( list, 3, Keys.None );
				Assert.Equal( "3", list.Selected );
			}
		}

		[Fact]
		public void ContiguousTakesCtrlClickAsAPlainClick()
		{
			using ( Form form = new Form() )
			{
				ItemList list = ShowList( form );
				list.Strategy = new SelectionStrategyContiguous( list );

				// Control+click on 2 replaces the selection, and 2 becomes the pivot for the
				// Shift+click range 2 to 4.
				Click( list, 0, Keys.None );
				Click( list, 2, Keys.ControlKey );
				Assert.Equal( "2", list.Selected );

				Click( list, 4, Keys.ShiftKey );
				Assert.Equal( "234", list.Selected );
			}
		}

		[Fact]
		public void SingleSelectsOneItemWhateverTheKeysAndDragsIt()
		{
			using ( Form form = new Form() )
			{
				ItemList list = ShowList( form );
				list.Strategy = new SelectionStrategySingle( list );

				// Each click leaves exactly one item selected, with or without modifiers.
				Click( list, 1, Keys.None );
				Assert.Equal( "1", list.Selected );
				Click( list, 3, Keys.ControlKey );
				Assert.Equal( "3", list.Selected );
				Click( list, 0, Keys.ShiftKey );
				Assert.Equal( "0", list.Selected );

				Drag( list, 0, 2 );
				Assert.Equal( 1, list.DragStarts );
				Assert.Equal( 1, list.DragEnds );
				Assert.Equal( "0", list.Selected );
			}
		}

		[Fact]
		public void OnlyTheAutoDragKindsDragAnItemFromItsFirstPress()
		{
			using ( Form form = new Form() )
			{
				ItemList list = ShowList( form );

				// the plain kind selects the pressed item and waits for the button to go down on it again
				list.Strategy = new SelectionStrategyExtended( list );
				Drag( list, 2, 4 );
				Assert.Equal( 0, list.DragStarts );

				// The three strategies share one list, so DragStarts keeps counting: it is 1 after
				// the extended auto-drag and 2 after the single one.
				list.Strategy = new SelectionStrategyExtendedAutoDrag( list );
				Drag( list, 0, 3 );
				// The pressed item alone is selected while it is dragged.
				Assert.Equal( "0", list.Selected );
				Assert.Equal( 1, list.DragStarts );

				list.Strategy = new SelectionStrategySingleAutoDrag( list );
				Drag( list, 4, 1 );
				Assert.Equal( "4", list.Selected );
				Assert.Equal( 2, list.DragStarts );
			}
		}

		[Fact]
		public void NoneSelectsNothingButDrags()
		{
			using ( Form form = new Form() )
			{
				ItemList list = ShowList( form );
				list.Strategy = new SelectionStrategyNone( list );

				// Clicks with any modifier leave the selection empty, yet a drag still reaches
				// OnDragStart.
				Click( list, 1, Keys.None );
				Click( list, 2, Keys.ControlKey );
				Click( list, 4, Keys.ShiftKey );
				Assert.Equal( "", list.Selected );

				Drag( list, 1, 3 );
				Assert.Equal( 1, list.DragStarts );
				Assert.Equal( "", list.Selected );
			}
		}

		[Fact]
		public void EscapeCancelsADragInProgress()
		{
			using ( Form form = new Form() )
			{
				ItemList list = ShowList( form );
				list.Strategy = new SelectionStrategyExtendedAutoDrag( list );

				// The button is pressed and moved without being released, so the drag is still
				// running when Escape arrives.
				Input.MouseDown( list, list.Row( 1 ), MouseButtons.Left );
				Input.MouseMove( list, list.Row( 3 ), MouseButtons.Left );
				Assert.Equal( 1, list.DragStarts );

				// Escape ends the drag through OnDragEnd with cancelled set, which the count below
				// shows.
				Input.Key( list, Keys.Escape );
				Assert.Equal( 1, list.CancelledDrags );

				// the release after the cancel ends no drag
				Input.MouseUp( list, list.Row( 3 ), MouseButtons.Left );
				Assert.Equal( 0, list.DragEnds );
			}
		}
	}
}
