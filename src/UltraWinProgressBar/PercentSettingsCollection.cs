using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// A collection of <see cref="Infragistics.Win.UltraWinProgressBar.PercentSetting">PercentSettings</see> for the 
	/// <see cref="Infragistics.Win.UltraWinProgressBar.UltraProgressBar">ProgressBar's</see> percent and segment colors.
	/// </summary>
	public class PercentSettingsCollection : Infragistics.Shared.SubObjectsCollectionBase, IList
	{
		/// <summary>
		/// Shared with every contained setting; assign through Appearances so existing settings are
		/// updated too.
		/// </summary>
		private	AppearancesCollection appearances;


		#region Appearances

		/// <summary>
		/// Returns or sets the containing appearance collection for the percent settings.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public AppearancesCollection Appearances
		{
			get { return this.appearances; }
			set
			{
				// Returning early on the same collection avoids walking and reassigning every
				// setting.
				if (this.appearances == value)
					return;

				this.appearances = value;

		        // Settings added later get the collection in AddHelper, so every member always
		        // shares this one.
		        foreach (PercentSetting setting in this)
					setting.Appearances = value;

			}
		}
		#endregion Appearances

		#region Add

		/// <summary>
		/// Adds a <see cref="PercentSetting"/> to this collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <returns>The index of the added item.</returns>
		/// <exception cref="ArgumentNullException">The item cannot be null.</exception>
		public int Add(PercentSetting item)
		{
			// The item is appended and then sorted, so the returned index is its sorted position
			// and can be less than Count.
			return this.AddHelper(item, this.Count, true, true);
		}

		/// <summary>
		/// Adds a new percent setting with a specified percent to this collection.
		/// For more control over where the setting is added and its properties use
		/// Add(item) instead.
		/// </summary>
		/// <param name="percent">The percent of the new setting.</param>
		public PercentSetting Add(decimal percent)
		{
			// A new instance is never already contained, so this always adds and notifies.
			PercentSetting setting = new PercentSetting(percent);
			this.Add(setting);
			return setting;
		}

		/// <summary>
		/// Inserts <see cref="PercentSetting"/> at specified index.
		/// </summary>
		/// <param name="index">The index where the item will be inserted.</param>
		/// <param name="item">The item to be inserted.</param>
		public void Insert(int index, PercentSetting item)
		{
			// The index is only range-checked and never passed on; the sort decides where the item
			// ends up.
			this.AddHelper(item, index, true, true);
		}
		#endregion //Add

		#region IndexOf
		/// <summary>
		/// Returns the zero-based index of the specified <see cref="PercentSetting"/>.
		/// </summary>
		/// <param name="item">Item for which to lookup index.</param>
		/// <returns>The index of the item.</returns>
		public int IndexOf(PercentSetting item)
		{
			return base.IndexOf(item);
		}
		#endregion //IndexOf

		#region Contains
		/// <summary>
		/// Returns whether the specified <see cref="PercentSetting"/> is within this collection.
		/// </summary>
		/// <param name="item">The item for which to test for membership.</param>
		/// <returns>True if the item is part of this collection; otherwise false.</returns>
		public bool Contains(PercentSetting item)
		{
			return base.Contains(item);
		}
		#endregion //Contains

		#region CopyTo

		/// <summary>
		/// Copies the items of the collection into the given array at the specified starting index.
		/// </summary>
		/// <param name="itemArray">Array where the items will be copied.</param>
		/// <param name="arrayIndex">The zero-based index where copying starts.</param>
		public void CopyTo(PercentSetting[] itemArray, int arrayIndex)
		{
			base.CopyTo(itemArray, arrayIndex);
		}
		#endregion //CopyTo

		#region Remove

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="item">the item to be removed.</param>
		/// <exception cref="ArgumentNullException">The item cannot be null.</exception>
		public void Remove(PercentSetting item)
		{
			// Detach before removing so a removed setting's Percent changes no longer resort or
			// notify this collection. A null item still reaches InternalRemove.
			if(item != null)
				item.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			this.InternalRemove(item);
		}

		/// <summary>
		/// Removes the <see cref="PercentSetting"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero based index of item to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when index is out of range.</exception>
		public void RemoveAt(int index)
		{
			// Goes through Remove so the change handler is detached as well.
			this.Remove(this[index]);
		}
#endregion //Remove

		#region Clear
		/// <summary>
		/// Removes all items from this collection.
		/// </summary>
		public void Clear()
		{
			// Every handler is detached before the list is emptied, or the cleared settings would
			// keep raising changes here.
			foreach (PercentSetting item in this)
				item.SubObjectPropChanged -= new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			this.InternalClear();
		}
		#endregion //Clear
		
		#region AddHelper

		private int AddHelper(PercentSetting item, int index, bool resort, bool notify)
		{
			if (item == null)
				throw new ArgumentNullException("item",SR.GetString("LE_ArgumentNullException_182"));

			// A duplicate returns its current index without subscribing again, so no setting is
			// hooked twice and none is listed twice.
			if (this.Contains(item))
				return this.IndexOf(item);

			// Checked after the duplicate test, so re-adding an existing item with a bad index
			// does not throw.
			if (index < 0 || index > this.Count)
				throw new ArgumentOutOfRangeException( "index", index, SR.GetString("LE_ArgumentOutOfRangeException_183",this.Count));
			
			// The subscription lets a later Percent change resort the list (see
			// OnSubObjectPropChanged).
			item.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
			
			item.Appearances = this.Appearances;

			this.InternalAdd(item);

            // The percent lookup indexer depends on this order, so every add path keeps the list
            // sorted.
            if (resort)
                this.List.Sort();

			if (notify)
				this.NotifyPropChange(ProgressBarPropertyIds.PercentSetting);

			// Read after the sort because the item's position may have moved.
			return this.IndexOf(item);
		}

		#endregion // AddHelper

		#region Property Interface

		/// <summary>
		/// Returns the <see cref="PercentSetting"/> at the given index.
		/// </summary>
		/// <exception cref="ArgumentNullException">Thrown when attempting to return an item that doesn't exist.</exception>
		public PercentSetting this[int index]
		{
			get { return this.GetItem(index) as PercentSetting; }
		}

		/// <summary>
		/// Returns the <see cref="PercentSetting"/> with the highest percent that does not exceed the given percent.
		/// </summary>
        public PercentSetting this[decimal percent]
		{
			get
			{
				// Scans from the end and assumes the list is sorted ascending by Percent. With
				// settings at 0, 50 and 80, a percent of 65 returns the 50 setting. A percent
				// below the lowest setting, or an empty list, returns null.
				for (int i = this.Count - 1; i >= 0; i--)
				{
                    PercentSetting setting = this[i];
					if (setting.Percent <= percent)
						return setting;
				}
				return null;
			}
		}

		#endregion //Property Interface

		#region All

		/// <summary>
		/// Returns or sets an array containing the items in this collection.
		/// </summary>
		public override object[] All
		{
			get
			{
				return base.All;
			}
			set
			{
				// Replacing the whole array would skip the hooking, appearance sharing and sorting
				// done in AddHelper.
				throw new NotSupportedException();
			}
		}


		#endregion //All

		#region CreateArray

		// SubObjectsCollectionsBase methods
		//
		/// <summary>
		/// Creates and returns the <see cref="PercentSetting"/> array with the specified size.
		/// </summary>
		/// <returns>An typed array of objects.</returns>
		protected override object[] CreateArray()
		{
            // Typed array so All returns a PercentSetting[] of exactly Count items.
            return new PercentSetting[this.Count];
		}

		#endregion //CreateArray

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property of one of the sub objects has been changed.
		/// </summary>
		/// <param name="propChange">Contains information about the property that has changed.</param>
		protected override void OnSubObjectPropChanged(Shared.PropChangeInfo propChange)
		{
			if(propChange.Source is PercentSetting)
			{
				// Only a Percent change can alter the order; other property changes are only
				// forwarded.
				if (propChange.PropId is ProgressBarPropertyIds && (ProgressBarPropertyIds)propChange.PropId == ProgressBarPropertyIds.Percent)
                    this.List.Sort();
				this.NotifyPropChange( ProgressBarPropertyIds.PercentSetting, propChange );
			}
		}
		#endregion //OnSubObjectPropChanged

		#region IList and ICollection interface implementation
		
		/// <summary>
		/// An initial capacity for when the list is first allocated (currently set at 4).
		/// </summary>
		protected override int InitialCapacity { get { return 4; } }


		#region IsReadOnly
		/// <summary>
		/// Returns True if the collection is read-only.
		/// </summary>
		/// <remarks>
		/// <p class="body">The collection cannot be modified if it is read-only.</p>
		/// </remarks>
		public override bool IsReadOnly { get { return false; } }
		#endregion // IsReadOnly

		#region IList.Add
		/// <summary>
		/// Adds the item to the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <returns>The index of the added item.</returns>
		/// <exception cref="ArgumentException">If the item is of the wrong type.</exception>
		int IList.Add(object item)
		{
			// A wrong type becomes null through "as", so this throws ArgumentNullException rather
			// than ArgumentException.
			return this.Add(item as PercentSetting);
		}
		#endregion //IList.Add

		#region IList.Insert
		/// <summary>
		/// Inserts an item at the specified index.
		/// </summary>
		/// <param name="index">The index where the item will be inserted.</param>
		/// <param name="item">The item to be inserted.</param>
		void IList.Insert(int index, object item)
		{
			this.Insert(index, item as PercentSetting);
		}
		#endregion // IList.Insert

		#region IList.IsFixedSize
		/// <summary>
		/// Returns true if this collection has a fixed size. Always returns false.
		/// </summary>
		bool IList.IsFixedSize { get { return false; } }
		#endregion // IList.IsFixedSize

		#region IList.Remove
		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="item">Item to be removed.</param>
		void IList.Remove(object item)
		{
			this.Remove(item as PercentSetting);
		}
		#endregion // IList.Remove

		#region IList.this[int]
		/// <summary>
		/// Returns or sets the the item at the specified index.
		/// </summary>
		object IList.this[int index]
		{
			get { return this[index]; }

			// Setting by index would bypass the handler subscription and the sort.
			set { throw new NotSupportedException(); }
		}
		#endregion // IList.this[int]

		#region IList.Contains
		bool System.Collections.IList.Contains(object item)
		{
			return base.Contains(item);
		}
		#endregion //IList.Contains
		
		#endregion // IList and ICollection interface implementation

	}
}
