/*
 * Ordered, change-notifying list of ITabItem objects owned by one TabInfo. Each add or insert goes
 * through InternalInsertTab, which rejects null, ignores items already present and clamps the
 * index. Adds, inserts, removes and Clear each raise a TabItem change. Property changes from
 * contained tabs are re-raised the same way, so TabInfo can lay out again. The untyped IList
 * members convert with 'as' and reuse the typed ones.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ListBindable(false)]
    public class TabItemsCollection : DisposableObjectCollectionBase, IList, ICollection, IEnumerable
    {
        /// <summary>
        /// Default starting capacity of 5; the second constructor replaces it, and the base reads
        /// it through InitialCapacity.
        /// </summary>
        private int initialCapacity = 5;
        private TabInfo tabInfo = null;

        public TabItemsCollection(TabInfo tabInfo)
        {
            if (tabInfo == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_158"));
            this.tabInfo = tabInfo;
        }

        public TabItemsCollection(TabInfo tabInfo, int initialCapacity) : this(tabInfo)
        {
            this.initialCapacity = initialCapacity;
        }

        int IList.Add(object value)
        {
            // A value that is not an ITabItem becomes null here, so InternalInsertTab throws
            // ArgumentNullException for it.
            return Add(value as ITabItem);
        }

        void IList.Insert(int index, object value)
        {
            Insert(value as ITabItem, index);
        }

        void IList.Remove(object value)
        {
            Remove(value as ITabItem);
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object IList.this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        bool IList.Contains(object value)
        {
            return base.Contains(value);
        }

        [Browsable(false)]
        public TabInfo TabInfo
        {
            get { return tabInfo; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        protected override int InitialCapacity
        {
            get { return initialCapacity; }
        }

        public ITabItem this[int index]
        {
            get { return GetItem(index) as ITabItem; }
        }

        [Browsable(false)]
        public int VisibleItemsCount
        {
            get
            {
                int count = 0;
                foreach (ITabItem tab in this)
                {
                    if (tab.Visible)
                        count++;
                }
                return count;
            }
        }

        public void Clear()
        {
            List.Clear();
            base.NotifyPropChange(TabPropertyIds.TabItem);
        }

        public int IndexOf(ITabItem item)
        {
            return base.IndexOf(item);
        }

        public bool Contains(ITabItem item)
        {
            return base.Contains(item);
        }

        public void CopyTo(ITabItem[] itemArray, int arrayIndex)
        {
            base.CopyTo(itemArray, arrayIndex);
        }

        public int Add(ITabItem tab)
        {
            int index = InternalInsertTab(tab, Count);
            base.NotifyPropChange(TabPropertyIds.TabItem);
            return index;
        }

        public void AddRange(ITabItem[] tabs)
        {
            // Items are inserted one by one, and a single notification is raised for the whole
            // batch.
            foreach (ITabItem tab in tabs)
                InternalInsertTab(tab, Count);
            base.NotifyPropChange(TabPropertyIds.TabItem);
        }

        public void Remove(ITabItem tab)
        {
            List.Remove(tab);
            base.NotifyPropChange(TabPropertyIds.TabItem);
        }

        public void RemoveAt(int index)
        {
            Remove(this[index]);
        }

        public void Insert(ITabItem tab, int index)
        {
            InternalInsertTab(tab, index);
            base.NotifyPropChange(TabPropertyIds.TabItem);
        }

        private int InternalInsertTab(ITabItem tab, int index)
        {
            if (tab == null)
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_159"));
            // A tab already present is neither moved nor duplicated; its current index is
            // returned.
            if (Contains(tab))
                return IndexOf(tab);

            // The index is clamped into 0..Count: inserting at 10 into three tabs appends at 3,
            // and inserting at -2 puts the tab first.
            if (index > Count)
                index = Count;
            else if (index < 0)
                index = 0;

            List.Insert(index, tab);
            return index;
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Only changes that come from a tab are re-raised under TabItem; any other source goes
            // straight to the base.
            if (propChange.Source is ITabItem)
                base.NotifyPropChange(TabPropertyIds.TabItem, propChange);
            base.OnSubObjectPropChanged(propChange);
        }

        internal void Sort(IComparer sortComparer)
        {
            List.Sort(sortComparer);
        }
    }
}
