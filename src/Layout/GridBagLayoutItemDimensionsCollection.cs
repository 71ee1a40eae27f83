using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.Design;


namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Collection exposed by the GridBagLayoutManager to query for item space allocation
	/// information for those items within the container that it is laying out.
	/// </summary>
	public class GridBagLayoutItemDimensionsCollection : System.Collections.ICollection {

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="columnDims"></param>
		/// <param name="rowDims"></param>
		internal GridBagLayoutItemDimensionsCollection(int[] columnDims, int[] rowDims) {
			// Both arrays must be present. The collection does not otherwise use them.
			if (columnDims == null) {
				throw new ArgumentNullException("columnDims");
			}
			if (rowDims == null) {
				throw new ArgumentNullException("rowDims ");
			}
			// The arrays are stored without copying. ColumnDims and RowDims hand out these same
			// arrays, so writes through them are visible to every holder.
			this.columnDims = columnDims;
			this.rowDims = rowDims;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Clears the hashtable of all entries
		/// </summary>
		internal void Clear() {
			// If nothing was ever added, there is nothing to clear. The column and row dimensions
			// are kept.
			if (hashtable == null) {
				return;
			}
			hashtable.Clear();
		}

		/// <summary>
		/// Returns a value indicating if an entry exists in the collection for the
		/// provided user control.
		/// </summary>
		/// <param name="key">The layoutitem to look for</param>
		/// <returns>Whether the layoutitem could be found or not</returns>
		public bool Exists(ILayoutItem key) {
			// Checks the field rather than Mappings, so a lookup does not create the table.
			if (hashtable == null) {
				return false;
			}
			return hashtable.ContainsKey(key);
		}

		/// <summary>
		/// Adds a provided mapping between a given layoutitem and its gridBagLayoutItemDimensions - used
		/// by the layout manager during the layout process
		/// </summary>
		/// <param name="key">The layoutitem for which we have calculated the gridBagLayoutItemDimensions </param>
		/// <param name="itemDimensions">The gridBagLayoutItemDimensions for the layoutitem key</param>
		internal void Add(ILayoutItem key, GridBagLayoutItemDimensions itemDimensions) {
			// Indexer assignment replaces an existing entry for the same item instead of throwing
			// on a duplicate. A null key throws from Hashtable.
			Mappings[key] = itemDimensions;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns an array of integer values that indicate the width, in pixels,
		/// of each column of the container being laid out.  That is, the width 
		/// of the column is equal to the integer value in the specified index in the array.
		/// </summary>
		public int[] ColumnDims {
			get { return columnDims; }
		}
		
		/// <summary>
		/// Returns an array of integer values that indicate the height, in pixels,
		/// of each row of the container being laid out.  That is, the height 
		/// of the row is equal to the integer value in the specified index in the array.
		/// </summary>
		public int[] RowDims {
			get { return rowDims; }
		}

		/// <summary>
		/// Indexer using a user control as the key
		/// </summary>
		public GridBagLayoutItemDimensions this[ILayoutItem key] {
			get {
				// An item with no entry yields null rather than throwing.
				return (GridBagLayoutItemDimensions)Mappings[key];
			}
		}

		#endregion

		#region Private_Members

		private int[] columnDims = null;
		private int[] rowDims = null;

		private Hashtable hashtable = null;
		/// <summary>
		/// The table is created on first use, so an unused collection holds no Hashtable.
		/// </summary>
		Hashtable Mappings {
			get {
				if (hashtable == null) {
					hashtable = new Hashtable();
				}
				return hashtable;
			}
		}

		#endregion

		#region ICollection impl

		void System.Collections.ICollection.CopyTo(System.Array array, int index){
			// Copying entries is not supported through ICollection.
			throw new NotSupportedException();
		}
		bool System.Collections.ICollection.IsSynchronized {
			// The synchronization members report those of the internal table, creating it if
			// needed.
			get { return Mappings.IsSynchronized; }
		}
		int System.Collections.ICollection.Count {
			get { return Mappings.Count; }
		}
		object System.Collections.ICollection.SyncRoot {
			get { return Mappings.SyncRoot; }
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			// Enumerates the layout items used as keys, not their dimensions, in Hashtable order.
			// Use the indexer to get each item's dimensions.
			return Mappings.Keys.GetEnumerator();
		}

		#endregion

	} // GridBagLayoutItemDimensionsCollection
}
