/*
 * Holds the settings and tab collection for a single-row tab strip and exposes them to the shared
 * tab layout and drawing code through ITabProvider, mostly by reading TabSettings and mapping its
 * values to layout enums. Settings and Tabs are created lazily, and both forward their change
 * notifications into OnSubObjectPropChanged. That method marks layout dirty and re-raises the
 * change under the Settings or Tabs property id. AvailableSize, AssociatedControl and BaseFont
 * feed measurement: a size change dirties layout, and a control or font change calls DirtyFont.
 * Navigation helpers walk Tabs in order to find visible, optionally enabled, tabs, and SelectTab
 * uses them to move the selection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TabInfo : TabManager, ITabProvider
    {
        private const int DefaultIndex = -1;
        /// <summary>
        /// Index into Tabs that SynchronizeSelectedTab turns into SelectedTabItem; -1 or any
        /// out-of-range value means no selection.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Index into Tabs that SynchronizeFirstDisplayedTab turns into FirstDisplayedTabItem, with
        /// the same -1 and out-of-range rule.
        /// </summary>
        private int firstDisplayedIndex = -1;
        private TabSettings settings = null;
        private TabItemsCollection tabs = null;
        /// <summary>
        /// Largest area the tab row may occupy, reported to layout as MaxAvailableTabAreaSize; it
        /// stays Size.Empty until a caller sets it.
        /// </summary>
        private Size availableSize = Size.Empty;
        private System.Windows.Forms.Control control = null;
        /// <summary>
        /// Optional font override; when null, CreateMetricsFont falls back to the associated
        /// control's font and then to the default control font.
        /// </summary>
        private Font baseFont = null;

        public TabInfo() : base(null)
        {
        }

        #region ITabProvider
        /// <summary>
        /// Tabs can be dragged only while the associated control is sited in design mode; at run
        /// time, or with no control or no site, this is false.
        /// </summary>
        bool ITabProvider.AllowTabMoving
        {
            get
            {
                if (AssociatedControl != null && AssociatedControl.Site != null && AssociatedControl.Site.DesignMode)
                    return true;
                return false;
            }
        }

        bool ITabProvider.AutoSelect
        {
            get { return Settings.AutoSelectResolved; }
        }

        int ITabProvider.AutoSelectDelay
        {
            get { return Settings.AutoSelectDelay; }
        }

        System.Drawing.Text.HotkeyPrefix ITabProvider.HotkeyPrefix
        {
            get { return Settings.HotkeyPrefix; }
        }

        bool ITabProvider.HotTrack
        {
            get { return Settings.HotTracking; }
        }

        System.Windows.Forms.ImageList ITabProvider.ImageList
        {
            get { return Settings.ImageList; }
        }

        Size ITabProvider.ImageSize
        {
            get { return Settings.ImageSize; }
        }

        Color ITabProvider.ImageTransparentColor
        {
            get { return Color.Transparent; }
        }

        DefaultableInteger ITabProvider.InterRowSpacing
        {
            get { return DefaultableInteger.Default; }
        }

        DefaultableInteger ITabProvider.InterTabSpacing
        {
            get { return Settings.InterTabSpacing; }
        }

        Size ITabProvider.MaxAvailableTabAreaSize
        {
            get { return AvailableSize; }
        }

        int ITabProvider.MaxTabWidth
        {
            get { return Settings.MaxTabWidth; }
        }

        /// <summary>
        /// Fixed at one row, matching the single-row styles that TabLayoutStyle maps to.
        /// </summary>
        int ITabProvider.MaxVisibleTabRows
        {
            get { return 1; }
        }

        int ITabProvider.MinTabWidth
        {
            get { return 0; }
        }

        MultiRowSelectionStyle ITabProvider.MultiRowSelectionStyle
        {
            get { return MultiRowSelectionStyle.SwapRow; }
        }

        ScaleImage ITabProvider.ScaleImages
        {
            get { return Settings.ScaleImages; }
        }

        TabScrollButtons ITabProvider.ScrollButtons
        {
            get { return Settings.ScrollButtons; }
        }

        ScrollButtonTypes ITabProvider.ScrollButtonTypes
        {
            get { return ScrollButtonTypes.NextPrevious; }
        }

        ScrollArrowStyle ITabProvider.ScrollArrowStyle
        {
            get { return Settings.ScrollArrowStyle; }
        }

        UIElementButtonStyle ITabProvider.ScrollButtonStyle
        {
            get { return Settings.ButtonStyle; }
        }

        int ITabProvider.ScrollTrackExtent
        {
            get { return 0; }
        }

        bool ITabProvider.ShowButtonSeparators
        {
            get { return Settings.ShowButtonSeparators; }
        }

        bool ITabProvider.ShowCloseButton
        {
            get { return Settings.ShowCloseButton; }
        }

        bool ITabProvider.ShowFocus
        {
            get { return false; }
        }

        bool ITabProvider.ShowToolTips
        {
            get { return Settings.ShowToolTips; }
        }

        TabStyle ITabProvider.Style
        {
            get { return Settings.TabStyleResolved; }
        }

        UIElementButtonStyle ITabProvider.TabButtonStyle
        {
            get { return Settings.TabButtonStyle; }
        }

        TabLayoutStyle ITabProvider.TabLayoutStyle
        {
            get
            {
                // Maps each TabSizing to its single-row layout; AutoSize and any unlisted value
                // fall to SingleRowAutoSize, so a TabSizing member without a case lays out as
                // auto-size.
                switch (Settings.TabSizingResolved)
                {
                    case TabSizing.Fixed:
                        return TabLayoutStyle.SingleRowFixed;
                    case TabSizing.Justified:
                        return TabLayoutStyle.SingleRowJustified;
                    case TabSizing.Compressed:
                        return TabLayoutStyle.SingleRowCompressed;
                    case TabSizing.TabsPerRow:
                        return TabLayoutStyle.SingleRowTabsPerRow;
                    case TabSizing.SizeToFit:
                        return TabLayoutStyle.SingleRowSizeToFit;
                    case TabSizing.AutoSize:
                    default:
                        return TabLayoutStyle.SingleRowAutoSize;
                }
            }
        }

        TabOrientation ITabProvider.TabOrientation
        {
            get
            {
                TabOrientation orientation;
                // Bottom maps to BottomLeft, Left to LeftBottom, Right to RightTop, and Top or any
                // other value to TopLeft.
                switch (Settings.TabLocation)
                {
                    case TabLocation.Bottom:
                        orientation = TabOrientation.BottomLeft;
                        break;
                    case TabLocation.Left:
                        orientation = TabOrientation.LeftBottom;
                        break;
                    case TabLocation.Right:
                        orientation = TabOrientation.RightTop;
                        break;
                    case TabLocation.Top:
                    default:
                        orientation = TabOrientation.TopLeft;
                        break;
                }
                return orientation;
            }
        }

        Size ITabProvider.TabPadding
        {
            get { return Settings.Padding; }
        }

        IList ITabProvider.Tabs
        {
            get { return Tabs; }
        }

        Size ITabProvider.TabSize
        {
            get { return new Size(Settings.TabWidth, Settings.TabHeight); }
        }

        int ITabProvider.TabsPerRow
        {
            get { return Settings.TabsPerRow; }
        }

        TextOrientation ITabProvider.TextOrientation
        {
            // Plain cast between two enums, so the result depends on CaptionOrientation and
            // TextOrientation sharing the same underlying values.
            get { return (TextOrientation)Settings.CaptionOrientation; }
        }

        int ITabProvider.VisibleTabsCount
        {
            get { return Tabs.VisibleItemsCount; }
        }

        Font ITabProvider.CreateMetricsFont()
        {
            // Takes the first non-null of BaseFont, the associated control's Font and
            // Control.DefaultFont, then returns a clone so the caller gets its own Font object
            // rather than one of these shared ones.
            Font font = baseFont;
            if (font == null && AssociatedControl != null)
                font = AssociatedControl.Font;
            if (font == null)
                font = System.Windows.Forms.Control.DefaultFont;
            return font.Clone() as Font;
        }

        void ITabProvider.ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Client and default areas resolve the same way, both from the tab area appearance in
            // Settings.
            ResolveTabItemAreaAppearance(ref appearance, ref requestedProps);
        }

        void ITabProvider.ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolveTabItemAreaAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Adds nothing: scroll buttons keep whatever appearance the caller already resolved, and
        /// requestedProps is left as passed.
        /// </summary>
        void ITabProvider.ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        void ITabProvider.ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        TabState ITabProvider.GetTabItemState(ITabItem tab)
        {
            // Hot needs hot tracking switched on and this tab under the mouse; Selected is set
            // independently, so a hot, selected tab returns Normal | Hot | Selected.
            TabState state = TabState.Normal;
            if (Settings.HotTracking && tab == HotTrackTabItem)
                state |= TabState.Hot;
            if (tab == SelectedTabItem)
                state |= TabState.Selected;
            return state;
        }
        #endregion

        [LocalizedDescription("LD_TabInfo_P_Settings")]
        [LocalizedCategory("LC_Appearance")]
        public TabSettings Settings
        {
            get
            {
                // Created on first read and hooked to the base change handler, so edits inside the
                // settings reach OnSubObjectPropChanged.
                if (settings == null)
                {
                    settings = new TabSettings();
                    settings.SubObjectPropChanged += base.SubObjectPropChangeHandler;
                }
                return settings;
            }
            set
            {
                if (settings == value)
                    return;
                // Unhooks the old instance first so it stops forwarding changes once replaced;
                // assigning null leaves the field empty until the getter creates a fresh default.
                if (settings != null)
                    settings.SubObjectPropChanged -= base.SubObjectPropChangeHandler;
                settings = value;
                if (settings != null)
                    settings.SubObjectPropChanged += base.SubObjectPropChangeHandler;
                base.NotifyPropChange(TabPropertyIds.Settings);
            }
        }

        public bool ShouldSerializeSettings()
        {
            // Reads the field, not the property, so a serialization check never creates a default
            // settings object.
            return settings != null && settings.ShouldSerialize();
        }

        public void ResetSettings()
        {
            // Never-created settings need no reset, so nothing is created and no notification is
            // raised.
            if (settings == null)
                return;
            settings.Reset();
            base.NotifyPropChange(TabPropertyIds.Settings);
        }

        [LocalizedDescription("LD_TabInfo_P_Tabs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Collection")]
        public TabItemsCollection Tabs
        {
            get
            {
                if (tabs == null)
                {
                    // Created with this TabInfo as owner and hooked to the change handler, so
                    // adds, removes and tab edits flow into OnSubObjectPropChanged.
                    tabs = new TabItemsCollection(this);
                    tabs.SubObjectPropChanged += base.SubObjectPropChangeHandler;
                }
                return tabs;
            }
        }

        public bool ShouldSerializeTabs()
        {
            // Serialized only when at least one tab exists; the field is read so the collection is
            // not created here.
            return tabs != null && tabs.Count > 0;
        }

        public void ResetTabs()
        {
            if (tabs != null)
                tabs.Clear();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size AvailableSize
        {
            get { return availableSize; }
            set
            {
                // Only a real change dirties layout, so setting the same size again does nothing.
                if (availableSize == value)
                    return;
                availableSize = value;
                Dirty(true, false, true);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.Control AssociatedControl
        {
            get { return control; }
            set
            {
                // A different control can bring a different font, so font metrics are dirtied on
                // every change.
                if (value == control)
                    return;
                control = value;
                DirtyFont();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font BaseFont
        {
            get { return baseFont; }
            set
            {
                // Compared as object references, so only a different Font instance, or null,
                // counts as a change, even if it describes the same font.
                if ((object)value == (object)baseFont)
                    return;
                baseFont = value;
                DirtyFont();
            }
        }

        public ITabItem GetFirstVisibleTab(bool ensureTabIsEnabled)
        {
            // Scans from index 0; with ensureTabIsEnabled false, disabled but visible tabs
            // qualify. Returns null for an empty collection or when no tab qualifies.
            for (int i = 0; i < Tabs.Count; i++)
            {
                ITabItem tab = Tabs[i];
                if ((!ensureTabIsEnabled || tab.Enabled) && tab.Visible)
                    return tab;
            }
            return null;
        }

        public ITabItem GetLastVisibleTab(bool ensureTabIsEnabled)
        {
            for (int i = Tabs.Count - 1; i >= 0; i--)
            {
                ITabItem tab = Tabs[i];
                if ((!ensureTabIsEnabled || tab.Enabled) && tab.Visible)
                    return tab;
            }
            return null;
        }

        public ITabItem GetNextVisibleTab(ITabItem tab, bool ensureTabIsEnabled)
        {
            if (tab == null)
                return null;
            // A tab not in Tabs gives -1 and so null, as does the last qualifying tab, which has
            // no successor; the search never wraps around.
            int index = Tabs.IndexOf(tab);
            if (index >= 0)
            {
                for (int i = index + 1; i < Tabs.Count; i++)
                {
                    ITabItem candidate = Tabs[i];
                    if ((!ensureTabIsEnabled || candidate.Enabled) && candidate.Visible)
                        return candidate;
                }
            }
            return null;
        }

        public ITabItem GetPreviousVisibleTab(ITabItem tab, bool ensureTabIsEnabled)
        {
            if (tab == null)
                return null;
            // Mirror of GetNextVisibleTab, scanning toward index 0 and never wrapping to the end.
            int index = Tabs.IndexOf(tab);
            if (index >= 0)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    ITabItem candidate = Tabs[i];
                    if ((!ensureTabIsEnabled || candidate.Enabled) && candidate.Visible)
                        return candidate;
                }
            }
            return null;
        }

        public virtual void ResolveTabItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Merges only when a tab area appearance exists and otherwise leaves appearance
            // untouched; requestedProps is passed by reference so MergeData's flag changes reach
            // the caller.
            if (Settings.HasTabAreaAppearance)
                Settings.TabAreaAppearance.MergeData(ref appearance, ref requestedProps);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void Reset()
        {
            // Settings and tabs are reset in place rather than replaced, so their change handlers
            // stay attached; the other members go through their setters so DirtyFont and Dirty run
            // when the value actually changes.
            if (settings != null)
                settings.Reset();
            if (tabs != null)
                tabs.Clear();
            AssociatedControl = null;
            BaseFont = null;
            AvailableSize = Size.Empty;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerialize()
        {
            // True if settings, tabs or the inherited Tag has something to store.
            return ShouldSerializeSettings() || ShouldSerializeTabs() || base.ShouldSerializeTag();
        }

        public void SelectTab(SelectTabDirection direction)
        {
            ITabItem selected = SelectedTabItem;
            // With no selection, every direction starts from the first visible enabled tab.
            if (selected == null)
                direction = SelectTabDirection.FirstVisibleTab;

            switch (direction)
            {
                case SelectTabDirection.FirstVisibleTab:
                    // First and Last may set null when no tab is both visible and enabled.
                    SelectedTabItem = GetFirstVisibleTab(true);
                    return;
                case SelectTabDirection.LastVisibleTab:
                    SelectedTabItem = GetLastVisibleTab(true);
                    return;
                case SelectTabDirection.NextVisibleTab:
                    // Next and previous skip hidden and disabled tabs and keep the current tab at
                    // either end. Example: with A, B (disabled) and C, and C selected, Next finds
                    // nothing and C stays, while Previous skips B and selects A.
                    SelectedTabItem = GetNextVisibleTab(selected, true) ?? selected;
                    return;
                case SelectTabDirection.PreviousVisibleTab:
                    SelectedTabItem = GetPreviousVisibleTab(selected, true) ?? selected;
                    return;
                default:
                    return;
            }
        }

        public void Sort(IComparer comparer)
        {
            // Reorders the tab collection in place through its internal Sort.
            Tabs.Sort(comparer);
        }

        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A change that includes TabSizing re-checks which items are in view before layout is
            // dirtied.
            if (propChange.FindPropId(TabPropertyIds.TabSizing) != null)
                VerifyAllItemsInView();

            // Every sub-object change dirties layout at least this far; the branches below add
            // more for the tab collection or the settings.
            Dirty(true, false, false);

            if ((object)tabs == propChange.Source)
            {
                // A change with no Trigger gets a wider Dirty call; either way it is re-raised
                // under Tabs, wrapping the original change.
                if (propChange.Trigger == null)
                    Dirty(true, true, true);
                base.NotifyPropChange(TabPropertyIds.Tabs, propChange);
            }
            else if ((object)settings == propChange.Source)
            {
                // Same pattern for settings: a change with no Trigger gets its own Dirty call,
                // then it is re-raised under Settings.
                if (propChange.Trigger == null)
                    Dirty(true, false, true);
                base.NotifyPropChange(TabPropertyIds.Settings, propChange);
            }
            // Base handling runs last, after this instance has dirtied itself and re-raised the
            // change.
            base.OnSubObjectPropChanged(propChange);
        }

        private void SynchronizeSelectedTab()
        {
            // Indexes 0 to Count-1 select that tab; -1, or an index left stale after tabs were
            // removed, clears the selection. Example: selectedIndex 3 with three tabs sets
            // SelectedTabItem to null.
            if (selectedIndex >= 0 && selectedIndex < Tabs.Count)
            {
                SelectedTabItem = Tabs[selectedIndex];
                return;
            }
            SelectedTabItem = null;
        }

        private void SynchronizeFirstDisplayedTab()
        {
            // Same range rule as SynchronizeSelectedTab, applied to the first displayed tab.
            if (firstDisplayedIndex >= 0 && firstDisplayedIndex < Tabs.Count)
            {
                FirstDisplayedTabItem = Tabs[firstDisplayedIndex];
                return;
            }
            FirstDisplayedTabItem = null;
        }
    }
}
