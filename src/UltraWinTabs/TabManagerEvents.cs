/*
 * Defines the event argument classes and handler delegates that TabManager raises around selection
 * changes and tab moves. The cancelable classes derive from CancelEventArgs. TabManager reads
 * Cancel after calling a Changing or Moving handler and stops the selection or move when it is
 * set. The Changed and Moved classes carry the tab plus either the previously selected tab, or the
 * relative tab and position that were passed to MoveTabItem. Each class only stores its
 * constructor values and exposes them read-only.
 */
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    public partial class TabManager
    {
        /// <summary>
        /// Base of the Changing and Moving arguments. Cancel, inherited from CancelEventArgs,
        /// starts false. If a handler sets it true, the SelectedTabItem setter returns without
        /// changing the selection, and MoveTabItem returns false without touching the list.
        /// </summary>
        public class CancelableTabItemEventArgs : System.ComponentModel.CancelEventArgs
        {
            #region Member Vars

            private ITabItem tab;

            #endregion Member Vars

            #region Constructor

            public CancelableTabItemEventArgs(ITabItem tab)
            {
                this.tab = tab;
            }
            #endregion Constructor

            #region Tab
            public ITabItem TabItem
            {
                get
                {
                    return this.tab;
                }
            }
            #endregion Tab
        }

        /// <summary>
        /// Non-cancelable counterpart, used by the events raised after the change has already been
        /// applied.
        /// </summary>
        public class TabItemEventArgs : EventArgs
        {
            #region Member Vars

            private ITabItem tab;

            #endregion Member Variables

            #region Constructor

            public TabItemEventArgs(ITabItem tab)
            {
                this.tab = tab;
            }
            #endregion Constructor

            #region Tab
            public ITabItem TabItem
            {
                get
                {
                    return this.tab;
                }
            }
            #endregion Tab
        }

        // SelectedTabItemChanged event Classes

        public class SelectedTabItemChangedEventArgs : TabItemEventArgs
        {
            #region Member Vars

            /// <summary>
            /// Holds the selected-tab field as it was before the change. It is null when no tab had
            /// been selected, because the setter passes the old field value straight through.
            /// </summary>
            private ITabItem previousSelectedTabItem;

            #endregion Member Variables

            #region Constructor

            public SelectedTabItemChangedEventArgs(ITabItem tab, ITabItem previousSelectedTabItem) : base(tab)
            {
                this.previousSelectedTabItem = previousSelectedTabItem;
            }
            #endregion Constructor

            #region PreviousSelectedTabItem
            public ITabItem PreviousSelectedTabItem
            {
                get
                {
                    return this.previousSelectedTabItem;
                }
            }
            #endregion PreviousSelectedTabItem
        }

        public delegate void SelectedTabItemChangedEventHandler(object sender, SelectedTabItemChangedEventArgs e);

        /// <summary>
        /// Raised from the SelectedTabItem setter after VerifyMetrics and before the field is
        /// assigned. TabItem is the proposed tab and may be null, for example when the getter falls
        /// back to a null DefaultSelectedTabItem.
        /// </summary>
        public class SelectedTabItemChangingEventArgs : CancelableTabItemEventArgs
        {
            #region Constructor
            public SelectedTabItemChangingEventArgs(ITabItem tab) : base(tab) { }
            #endregion Constructor
        }
        public delegate void SelectedTabItemChangingEventHandler(object sender, SelectedTabItemChangingEventArgs e);

        // TabItemMoved event classes

        public class TabItemMovedEventArgs : TabItemEventArgs 
        {
            #region Member Vars

            /// <summary>
            /// May be null. In that case MoveTabItem positions the tab relative to the last
            /// remaining tab, so After places it at the end of the list.
            /// </summary>
            private ITabItem relativeTab;
            private RelativePosition relativePosition;
            #endregion Member Variables

            #region Constructor

            /// <summary>
            /// The values are stored exactly as requested. MoveTabItem passes its own arguments, so
            /// they describe the request and not the index where the tab ended up.
            /// </summary>
            public TabItemMovedEventArgs(ITabItem tab, ITabItem relativeTab, RelativePosition relativePosition) : base( tab) 
            {
                this.relativeTab = relativeTab;
                this.relativePosition = relativePosition;
            }
            #endregion Constructor

            #region RelativeTab
            public ITabItem RelativeTab
            {
                get
                {
                    return this.relativeTab;
                }
            }
            #endregion RelativeTab

            #region RelativePosition
            public RelativePosition RelativePosition
            {
                get
                {
                    return this.relativePosition;
                }
            }
            #endregion RelativePosition

        }

        /// <summary>
        /// Represents the method that handles the TabItemMoved event.
        /// </summary>
        public delegate void TabItemMovedEventHandler(object sender, TabItemMovedEventArgs e);

        /// <summary>
        /// Handlers run before the tab is removed from the provider's list, so they see the
        /// original order.
        /// </summary>
        public class TabItemMovingEventArgs : CancelableTabItemEventArgs
        {
            #region Member Vars

            private ITabItem relativeTab;
            private RelativePosition relativePosition;
            #endregion Member Variables

            #region Constructor

            public TabItemMovingEventArgs(ITabItem tab, ITabItem relativeTab, RelativePosition relativePosition) : base( tab ) 
            {
                this.relativeTab = relativeTab;
                this.relativePosition = relativePosition;
            }
            #endregion Constructor

            #region RelativeTab
            public ITabItem RelativeTab
            {
                get
                {
                    return this.relativeTab;
                }
            }
            #endregion RelativeTab

            #region RelativePosition
            public RelativePosition RelativePosition
            {
                get
                {
                    return this.relativePosition;
                }
            }
            #endregion RelativePosition
        }

        /// <summary>
        /// Represents the method that handles the TabItemMoving event.
        /// </summary>
        public delegate void TabItemMovingEventHandler(object sender, TabItemMovingEventArgs e);
    }
}
