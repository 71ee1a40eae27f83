using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;
using System.Runtime.InteropServices;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Tab manager logic.
    /// </summary>
    [ComVisible(false)]
    public partial class TabManager : SubObjectBase, IToolTipItem
    {
        #region Private Members
        /// <summary>
        /// Indicates the width of a tab is calculated automatically.
        /// </summary>
        public const int TabWidthDefault = -1;
        /// <summary>
        /// Indicates the height of a tab is calculated automatically.
        /// </summary>
        public const int TabHeightDefault = -1;
        /// <summary>
        /// Indicates no maximum width is applied.
        /// </summary>
        public const int MaxTabWidthDefault = 0;
        /// <summary>
        /// Indicates no minimum width is applied.
        /// </summary>
        public const int MinTabWidthDefault = 0;
        /// <summary>
        /// Indicates the width of the scroll thumb is calculated automatically
        /// </summary>
        public const int ScrollTrackExtentDefault = 0;
        /// <summary>
        /// Indicates the default scroll arrow style.
        /// </summary>
        public const ScrollArrowStyle ScrollArrowStyleDefault = ScrollArrowStyle.VisualStudio;

        // The minimum tab extent (either height or width depending on the orientation),
        // including borders and before/after spacing.
        private  const int  MinTabExtent = 6;

        // The minimum extent of the scroll thumb button if the track is empty.
        private const int DefaultSingleRowScrollTrackExtent = 32;

        // an {1 based) integer incremented whenever a call is made to DirtyMetrics.
        // This is compared to the  tabAreaSizeVersion to determine if the cached size
        // values are valid.
        private uint metricsVersion = 1;

        // The host for this object.
        private ITabProvider tabProvider;

        // the currently selected tab
        private ITabItem selectedTabItem;

        // the tab item that the mouse is currently over.
        private ITabItem hotTrackTabItem;

        // the first tab item to display in the visible tab area.
        private ITabItem firstDisplayedTabItem;

        // the collection index of the first tab item to display in the visible tab area.
        private int firstDisplayedTabItemIndex;

        // the font that is used to calculate metrics.
        private Font metricsFont;

        //  Whether the tav list has been changed.  This will require us to loop over
        // all of the tab buttons to see if the ones that are visible have changed.
        private bool tabListDirty = true;

        // the tab group element for the tab area.
        private UIElement tabGroupUIElement;

        // The value of the metricsVersion member for which the cached
        // tabAreaSize and requiredTabAreaSize values are valid.
        private uint tabAreaSizeVersion;

        // flag that is set if we are recursing inside of CalculateAllMetrics
        private bool inVerifyMetrics = false;

        // list of the first visible tab on each row.
        private ArrayList firstVisibleTabsOnRowArray;

        #region Cached Metrics

        // whether the scroll buttons are required.
        private bool cachedScrollButtonsRequired;
      
        // the tab area size at which we last calculated the metrics.
        private Size cachedTabAreaSize;

        // the MaxAvailableTabAreaSize at which we last calculated the metrics.
        private Size cachedMaxAvailableSize;

        // the number of visible tabs.
        private int cachedVisibleTabCount;

        // the maximum height of a tab row required for this tab.
        private int cachedTabRowHeight;

        // the maximum height of a text element for this tab.
        private int cachedTextHeight;

        // the calculated number of tab rows visible.
        private int cachedTabRowsVisible;

        // the calculated number of tab rows.
        private int cachedTabRowsTotal;

        // the calculated number of tabs per row.
        private int cachedTabsPerRow;

        // the total number of tabs.
        private int cachedTabCount;

        // true if the tab rows are fixed size.
        private bool cachedIsFixedSize;

        // the fixed size of the tab rows.
        private Size cachedFixedSize;

        // the size of the scroll button area.
        private Size cachedScrollButtonAreaSize;

        // the actual size required to display the tab items.
        private Size cachedRequiredTabAreaSize;

        // the actual size required to display the tab items divided by the number of
        // rows visible.
        private Size cachedAvailableTabAreaSize;

        private ITabItem cachedLastMetricsRowFirstTab;

        private ITabItem cachedLastMetricsRowLastTab;

        /// <summary>
        /// The extent of an unselected tab in the compressed layout.
        /// </summary>
        private int cachedCompressedImageExtent;

        /// <summary>
        /// The extent of the selected tab in the compressed layout.
        /// </summary>
        private int cachedCompressedSelectedExtent;

        // the extent of the scroll track
        private int cachedScrollTrackExtent = 0;

        // the border widths of the tabs
        private UIElementBorderWidths cachedBorderWidths = new UIElementBorderWidths();

        #region ButtonImages
        // The cached image containing the button glyphs
        private System.Drawing.Image cachedTabButtonImage = null;

        // The cached image stream containing the button glyphs
        private System.IO.Stream cachedTabButtonImageStream = null;

        // enumerates the button images that are in it
        private enum TabButtonImage
        {
            ScrollItem = 0,
            ScrollPage = 1, 
            ScrollMax = 2,
            ScrollItemXp = 3, 
            ScrollPageXp = 4, 
            ScrollMaxXp = 5, 
            DropDown = 6, 
            Close = 7
        }
        #endregion

        #endregion // Cached Metrcis

        #region Drag Members
        // The last bounding rectangle that was calculated for the point where the 
        // mouse was pressed.
        private Rectangle dragBounds = Rectangle.Empty;

        // whether a drag is pending
        private bool isDragPending = false;

        // whether a drag operation is being started
        private bool isStartingDrag = false;

        // the offset of the mouse relative to the tab
        private Point dragTabOffset = Point.Empty;

        // The object that manages drag operations
        private TabDragManager dragManager = null;

        // whether to skip processing TabCaptureLost for the next occurance
        private bool skipCaptureNotification = false;

        #endregion Drag Members

        #region ScrollBarInfo MEMBERS
        // the event members
        private SelectedTabItemChangingEventHandler selectedTabItemChangingHandler = null;
        private SelectedTabItemChangedEventHandler selectedTabItemChangedHandler = null;
        private TabItemMovingEventHandler tabItemMovingHandler = null;
        private TabItemMovedEventHandler tabItemMovedHandler = null;
        private TabScrollingEventHandler tabScrollingHandler = null;
        private TabScrolledEventHandler tabScrolledHandler = null;

        // a custom scroll track and thumb used for multirow or scrollable tab controls
        private ScrollBarInfo scrollBarInfo = null;

        // Callback function used by the TabScrollTrack object to resultes appearances for 
        // the scroll track.
        private ResolveAppearanceCallback scrollTrackAppearanceCallback = null;
        // Callback function used by the TabScrollButtonInfo object to resultes appearances for 
        // the scroll buttons
        private ResolveAppearanceCallback scrollThumbAppearanceCallback = null;

        // Callback function used by the TabScrollButtonInfo object to resultes appearances for 
        // the scroll buttons
        private ResolveAppearanceCallback scrollBarAppearanceCallback = null;

        // Whether we're inside the function that initializes the scroll bar objects.
        private bool inInitializeScrollBar = false;
        #endregion  ScrollBarInfo MEMBERS
        #endregion Private Members

        #region Constructor
        /// <summary>
        /// A null provider is accepted only when this instance itself implements ITabProvider;
        /// otherwise ArgumentNullException is thrown.
        /// </summary>
        public TabManager(ITabProvider tabProvider)
        {
            if (tabProvider == null)
            {
                this.tabProvider = this as ITabProvider;

                if (this.tabProvider == null)
                    throw new ArgumentNullException("tabProvider");
            }
            else
            {
                this.tabProvider = tabProvider;
            }
        }
        #endregion // constructor

        #region Events

        /// <summary>
        /// Raised after the SelectedTabItem has been set.
        /// </summary>
        public event SelectedTabItemChangedEventHandler SelectedTabItemChanged
        {
            // Synchronized locks on the instance while handlers are added or removed.
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { this.selectedTabItemChangedHandler += value; }

            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { this.selectedTabItemChangedHandler -= value; }
        }

        /// <summary>
        /// Raised before the SelectedTabItem is set to a new item.
        /// </summary>
        public event SelectedTabItemChangingEventHandler SelectedTabItemChanging
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { this.selectedTabItemChangingHandler += value; }

            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { this.selectedTabItemChangingHandler -= value; }
        }

        /// <summary>
        /// Raised after a tab item has been moved.
        /// </summary>
        public event TabItemMovedEventHandler TabItemMoved
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { this.tabItemMovedHandler += value; }

            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { this.tabItemMovedHandler -= value; }
        }

        /// <summary>
        /// Raised before a tab item has been moved.
        /// </summary>
        public event TabItemMovingEventHandler TabItemMoving
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { this.tabItemMovingHandler += value; }

            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { this.tabItemMovingHandler -= value; }
        }

        /// <summary>
        /// Raised after the control area has been scrolled.
        /// </summary>
        public event TabScrolledEventHandler TabScrolled
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { this.tabScrolledHandler += value; }

            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { this.tabScrolledHandler -= value; }
        }

        /// <summary>
        /// Raised before the control area is scrolled.
        /// </summary>
        public event TabScrollingEventHandler TabScrolling
        {
            [MethodImpl( MethodImplOptions.Synchronized )]
            add { this.tabScrollingHandler += value; }

            [MethodImpl( MethodImplOptions.Synchronized )]
            remove { this.tabScrollingHandler -= value; }
        }

        #endregion events

        #region OnDispose

        /// <summary>
        /// Called when the object is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // release our metrics cache objecs
            if (this.metricsFont != null)
            {
                this.metricsFont.Dispose();
                this.metricsFont = null;
            }
            if (this.cachedTabButtonImage != null)
            {
                this.cachedTabButtonImage.Dispose();
                this.cachedTabButtonImage = null;
            }
            // The stream is closed only after the image that reads from it has been disposed.
            if (this.cachedTabButtonImageStream != null)
            {
                this.cachedTabButtonImageStream.Close();
                this.cachedTabButtonImageStream = null;
            }
			if (this.dragManager != null)
			{
				this.dragManager.Dispose();
				this.dragManager = null;
			}
        }
        #endregion // OnDispose

        #region Public Properties


        #region FirstDisplayedTabItem

        /// <summary>
        /// Gets/sets the first tab item to display in the visible tab area.
        /// </summary>
        public ITabItem FirstDisplayedTabItem
        {
            get
            {
                // if we don't have a field value make it the same as the first visible tab
                if (this.firstDisplayedTabItem == null)
                {
                    // Filled on first read with the first visible tab. The index is kept in step
                    // for VerifyFirstDisplayedTabItem.
                    this.firstDisplayedTabItem = this.FirstVisibleTabItem;
                    // make sure the index is in sync
                    if ( this.firstDisplayedTabItem != null )
                        this.firstDisplayedTabItemIndex = this.firstDisplayedTabItem.Index;
                }
                else
                    this.VerifyFirstDisplayedTabItem();

                return this.firstDisplayedTabItem;
            }
            set
            {
                // Setting the property directly fires no scroll events.
                this.InitializeFirstDisplayedTabItem(value, ScrollType.Other, 0, false);
            }
        }
        #endregion FirstDisplayedTabItem

        #region FirstSelectableTabItem

        /// <summary>
        /// Gets the first selectable tab item
        /// </summary>
        /// <remarks>
        /// <p class="body">If all of the tab items are currently disabled this property will
        /// return the first tab item.</p>
        /// </remarks>

        public ITabItem FirstSelectableTabItem
        {
            get
            {
                ITabItem tab;
                ITabItem firstTabItem = null;
                int count = this.tabProvider.Tabs.Count;
                IList tabs = this.tabProvider.Tabs;

                for( int i = 0; i < count; i++)
                {
                    tab = tabs[i] as ITabItem;

                    if ( tab.Visible )
                    {
                        if ( tab.Enabled )
                            return tab;

                        if ( firstTabItem == null )
                            firstTabItem = tab;
                    }
                }

                return firstTabItem;
            }
        }
        #endregion FirstSelectableTabItem

        #region FirstVisibleTabItem

        /// <summary>
        /// Gets the first visible tab item.
        /// </summary>
        /// <remarks>
        /// <p class="body">If no tab items are currently visible this property will
        /// return null.</p>
        /// </remarks>
        public ITabItem FirstVisibleTabItem
        {
            get
            {
                ITabItem tab;
                int count = this.tabProvider.Tabs.Count;
                IList tabs = this.tabProvider.Tabs;

                for( int i = 0; i < count; i++)
                {
                    tab = tabs[i] as ITabItem;

                    if ( tab.Visible )
                        return tab;
                }

                // no visible tab items were found so return null
                return null;
            }
        }
        #endregion FirstVisibleTabItem

        #region HotTrackTabItem

        /// <summary>
        /// Gets the tab item the mouse is currently over.
        /// </summary>
        public ITabItem HotTrackTabItem
        {
            get
            {
                return this.hotTrackTabItem;
            }
        }
        #endregion HotTrackTabItem

        #region IsDragging

        /// <summary>
        /// returns true if a drag operation is being performed
        /// </summary>
        public bool IsDragging
        {
            get
            {
                if ( this.dragManager != null )
                    return this.dragManager.IsDragging;

                return false;
            }
        }
        #endregion IsDragging

        #region LastSelectableTabItem

        /// <summary>
        /// Gets the last selectable tab item
        /// </summary>
        /// <remarks>
        /// <p class="body">If all of the tab items are currently disabled this property will
        /// return the last tab item.</p>
        /// </remarks>

        public ITabItem LastSelectableTabItem
        {
            get
            {
                ITabItem tab;
                ITabItem lastTabItem = null;
                int count = this.tabProvider.Tabs.Count;
                IList tabs = this.tabProvider.Tabs;

                for( int i = count - 1; i >= 0; i--)
                {
                    tab = tabs[i] as ITabItem;

                    if ( tab.Visible )
                    {
                        if ( tab.Enabled )
                            return tab;

                        if ( lastTabItem == null )
                            lastTabItem = tab;
                    }
                }

                return lastTabItem;
            }
        }
        #endregion LastSelectableTabItem

        #region LastVisibleTabItem

        /// <summary>
        /// Gets the last visible tab item.
        /// </summary>
        /// <remarks>
        /// <p class="body">If no tab items are currently visible this property will
        /// return null.</p>
        /// </remarks>
        public ITabItem LastVisibleTabItem
        {
            get
            {
                ITabItem tab;
                int count = this.tabProvider.Tabs.Count;
                IList tabs = this.tabProvider.Tabs;

                for( int i = count - 1; i >= 0; i--)
                {
                    tab = tabs[i] as ITabItem;

                    if ( tab.Visible )
                        return tab;
                }

                // no visible tab items were found so return null
                return null;
            }
        }
        #endregion LastVisibleTabItem

        #region MultiRowSelectionStyleResolved

        /// <summary>
        /// Returns MultiRowSelectionStyle enumeration that indicates the kind of visual 
        /// indicator to display when a tab on a row other than the first row is selected.
        /// </summary>

        public MultiRowSelectionStyle MultiRowSelectionStyleResolved
        {
            get
            {
                MultiRowSelectionStyle select = this.tabProvider.MultiRowSelectionStyle;
                if ( select == MultiRowSelectionStyle.Default )
                {
                    if ( this.StyleResolved == TabStyle.PropertyPage)
                        select = MultiRowSelectionStyle.SwapRow;
                    else
                        select = MultiRowSelectionStyle.HighlightTab;
                }

                return select;
            }
        }
        #endregion MultiRowSelectionStyleResolved

        #region ScrollArrowStyleResolved

        public ScrollArrowStyle ScrollArrowStyleResolved
        {
            get
            { 
                ScrollArrowStyle scrollArrowStyle = this.TabProvider.ScrollArrowStyle;

                if ( scrollArrowStyle != ScrollArrowStyle.Default )
                    return scrollArrowStyle;

                if ( this.StyleResolved == TabStyle.VisualStudio )
                    return ScrollArrowStyle.VisualStudio;

                return ScrollArrowStyle.Standard;
            }         
        }
        #endregion ScrollArrowStyleResolved

        #region ScrollButtonAreaSize

        /// <summary>
        /// Returns the size of the scroll buttons including their borders.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// {UI - This is the area that will be reserved for the scroll buttons and thumb button by elements that host
        /// the tab area element (primarily the TabControl and TabStrip).}
        /// </p>
        /// </remarks>
        public virtual Size ScrollButtonAreaSize
        {
            get
            {
                VerifyMetrics();

                // if we don't need scroll buttons
                // make sure the cached size is empty
                if ( !this.cachedScrollButtonsRequired )
                    return Size.Empty;

                return cachedScrollButtonAreaSize;
            }
        }
        #endregion ScrollButtonAreaSize

        #region ScrollButtonTypesResolved

        /// <summary>
        /// Gets the resolved value of the ScrollButtonTypes property of the tab provider.
        /// </summary>
        public ScrollButtonTypes ScrollButtonTypesResolved
        {
            get
            {
                ScrollButtonTypes scrollButtonStyle = this.TabProvider.ScrollButtonTypes;

                if ( scrollButtonStyle != ScrollButtonTypes.Default )
                {
                    return scrollButtonStyle;
                }

                return ScrollButtonTypes.NextPrevious;
            }
        }
        #endregion ScrollButtonTypesResolved

        #region ScrollButtonStyleResolved

        /// <summary>
        /// Gets the resolved value of the ScrollButtonStyle property of the tab provider.
        /// </summary>
        public virtual UIElementButtonStyle ScrollButtonStyleResolved
        {
            get
            {
                UIElementButtonStyle buttonStyle;
                buttonStyle = this.tabProvider.ScrollButtonStyle;

                if ( buttonStyle == UIElementButtonStyle.Default )
                {
                    if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) != 0 )
                        buttonStyle = UIElementButtonStyle.ButtonSoft;
                    else
                        buttonStyle = UIElementButtonStyle.PopupSoftBorderless;
                }

                return buttonStyle;
            }
        }
        #endregion ScrollButtonStyleResolved

        #region SelectedTabItem

        /// <summary>
        /// Gets/Sets the SelectedTabItem
        /// </summary>
        public ITabItem SelectedTabItem
        {
            get
            {
                
                // A stored tab that is hidden, or whose Index no longer points at it in the
                // provider's list, is dropped. The default tab is then selected through the setter
                // so the usual events and repositioning apply. With the base
                // DefaultSelectedTabItem (null), nothing ends up selected.
                if ( this.selectedTabItem != null )
                {
                    // make sure that this item is still
                    // visible and at the same position
                    int index = selectedTabItem.Index;
                    if ( !selectedTabItem.Visible ||
                        index < 0 || 
                        index >= this.TabProvider.Tabs.Count ||
                        this.TabProvider.Tabs[index] != selectedTabItem )
                        this.selectedTabItem = null;
                }

                // if there is no current item return the default
                if ( this.selectedTabItem == null )
                {
                    // for the default set the tab before returning it so it 
                    // get's positioned correctly
                    this.SelectedTabItem = this.DefaultSelectedTabItem;
                }

                return this.selectedTabItem; 
            }
            
            set
            {
                if ( value != this.selectedTabItem )
                {
                    // The layout is brought up to date before handlers run and before the tab is
                    // repositioned.
                    this.VerifyMetrics();

                    if ( this.selectedTabItemChangingHandler != null )
                    {
                        SelectedTabItemChangingEventArgs e = new SelectedTabItemChangingEventArgs(value);
                        this.selectedTabItemChangingHandler( this, e );

                        if ( e.Cancel )
                            return;
                    }
                    ITabItem originalSelectedTabItem = this.selectedTabItem;
                    this.selectedTabItem = value;

                    // In the compressed layout, the old tab shrinks to the image extent and the
                    // new one takes the selected extent, without a full layout.
                    if ( TabLayoutStyle.SingleRowCompressed == this.TabProvider.TabLayoutStyle )
                    {
                        // Reset both the newly selected tab and old tab to use their respective
                        // calculated extents
                        this.ResetTabItemExtent( originalSelectedTabItem, this.cachedCompressedImageExtent );
                        this.ResetTabItemExtent( value, this.cachedCompressedSelectedExtent );
                    }

                    // dirty the UIElement's children children so we
                    // get new calls to the MetricsUIElements when
                    // the main element is redrawn.
                    if ( this.tabGroupUIElement != null )
                        this.tabGroupUIElement.DirtyChildElements( !this.tabGroupUIElement.IsDrawing );

                    // now reposition the tab if necessary
                    this.RepositionTabAfterSelection();

                    // Fires after repositioning and carries the previous tab.
                    if ( this.selectedTabItemChangedHandler != null )
                        this.selectedTabItemChangedHandler(this, new SelectedTabItemChangedEventArgs(value, originalSelectedTabItem) );
                }
            }
        }
        #endregion SelectedTabItem

        #region TabAreaSize

        /// <summary>
        /// Returns the size of the area used to display tab items without scroll buttons.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// {UI - This is the area that will be reserved for the tab items by the elements that host
        /// the tab area element (primarily the TabControl and TabStrip).}
        /// </p>
        /// </remarks>
        public virtual Size TabAreaSize
        {
            get
            {
                VerifyMetrics();

                return this.cachedTabAreaSize;
            }
        }
        #endregion TabAreaSize

        #region TabButtonStyleResolved

        /// <summary>
        /// Gets the resolved value of the TabButtonStyleResolved of the provider.
        /// </summary>
        public virtual UIElementButtonStyle TabButtonStyleResolved
        {
            get
            {
                UIElementButtonStyle buttonStyle = this.tabProvider.TabButtonStyle;

                if ( buttonStyle == UIElementButtonStyle.Default )
                {
                    buttonStyle = UIElementButtonStyle.Button3D;
                }

                return buttonStyle;
            }
        }
        #endregion TabButtonStyleResolved

        #region TabOrientationResolved

        /// <summary>
        /// Returns the resolved value of the TabOrientation property of the tab provider.
        /// </summary>
        public TabOrientation TabOrientationResolved
        {
            get
            {
                TabOrientation sideResolved = this.TabProvider.TabOrientation;
                if ( sideResolved == TabOrientation.Default )
                {
                    return TabOrientation.TopLeft;
                }

                return sideResolved;
            }
        }
        #endregion TabOrientationResolved

        #region TabPageBorderStyle

        /// <summary>
        /// Returns the border style used by the actual tab page.
        /// </summary>
        public UIElementBorderStyle TabPageBorderStyle
        {
            get
            {
                switch (this.StyleResolved)
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:
                        return UIElementBorderStyle.Raised;

                    case TabStyle.VisualStudio:
                        return UIElementBorderStyle.RaisedSoft;

                    case TabStyle.StateButtons:
                    case TabStyle.Wizard:
                        return UIElementBorderStyle.None;

                    default:
                        return UIElementBorderStyle.Solid;
                }
            }
        }
        #endregion TabPageBorderStyle

        #region TextOrientationResolved

        /// <summary>
        /// Returns the resolved value of the TextOrientation property of the tab provider.
        /// </summary>
        public TextOrientation TextOrientationResolved
        {
            get
            {
                TextOrientation textResolved = this.tabProvider.TextOrientation;
                switch ( textResolved )
                {
                    case TextOrientation.Horizontal:
                    case TextOrientation.HorizontalPlus90:
                    case TextOrientation.HorizontalPlus180:
                    case TextOrientation.HorizontalPlus270:
                        break;
                    case TextOrientation.Default:
                        switch ( this.TabOrientationResolved)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.TopRight:
                                textResolved = TextOrientation.Horizontal;
                                break;
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                textResolved = TextOrientation.Horizontal;
                                break;
                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                textResolved = TextOrientation.HorizontalPlus270;
                                break;
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                textResolved = TextOrientation.HorizontalPlus90;
                                break;
                            default:
                                textResolved = TextOrientation.Horizontal;
                                break;
                        }
                        break;
                    case TextOrientation.DefaultPlus90:
                        switch ( this.TabOrientationResolved)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.TopRight:
                                textResolved = TextOrientation.HorizontalPlus90;
                                break;
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                textResolved = TextOrientation.HorizontalPlus90;
                                break;
                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                textResolved = TextOrientation.Horizontal;
                                break;
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                textResolved = TextOrientation.HorizontalPlus180;
                                break;
                            default:
                                textResolved = TextOrientation.Horizontal;
                                break;
                        }
                        break;
                    case TextOrientation.DefaultPlus180:
                        switch ( this.TabOrientationResolved)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.TopRight:
                                textResolved = TextOrientation.HorizontalPlus180;
                                break;
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                textResolved = TextOrientation.HorizontalPlus180;
                                break;
                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                textResolved = TextOrientation.HorizontalPlus90;
                                break;
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                textResolved = TextOrientation.HorizontalPlus270;
                                break;
                            default:
                                textResolved = TextOrientation.Horizontal;
                                break;
                        }
                        break;
                    case TextOrientation.DefaultPlus270:
                        switch ( this.TabOrientationResolved)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.TopRight:
                                textResolved = TextOrientation.HorizontalPlus270;
                                break;
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                textResolved = TextOrientation.HorizontalPlus270;
                                break;
                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                textResolved = TextOrientation.HorizontalPlus180;
                                break;
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                textResolved = TextOrientation.Horizontal;
                                break;
                            default:
                                textResolved = TextOrientation.Horizontal;
                                break;
                        }
                        break;
                    default:
                        textResolved = TextOrientation.Horizontal;
                        break;

                }
                return textResolved;
            }
        }
        #endregion TextOrientationResovled

        #region TabRowCount

        /// <summary>
        /// Gets the total number of tab rows required for the current tabs to be able to be displayed
        /// without scrolling.
        /// </summary>
        public int TabRowCount
        {
            get
            {
                VerifyMetrics();

                return this.cachedTabRowsTotal;
            }
        }
        #endregion TabRowCount

        #region TabRowHeight

        /// <summary>
        /// Returns the calculated height of each tab row.
        /// </summary>
        /// <remarks>
        /// <p class="body">For multi-row tabs or when AutoSizeTabs is set to <b>EqualSized</b> all rows
        /// will have the same height.  Otherwise the height of the row will vary based upon the size
        /// display area of the tabs in each row.</p>
        /// </remarks>
        /// <seealso cref="TabLayoutStyle"/>
        public virtual int TabRowHeight
        {
            get
            {
                VerifyMetrics( );

                return this.cachedTabRowHeight;
            }
        }
        #endregion TabRowHeight

        #region VisibleTabRowCount

        /// <summary>
        /// Returns the number of tab rows that are physically displayed.
        /// </summary>
        public int VisibleTabRowCount
        {
            get
            {
                VerifyMetrics();
                return this.cachedTabRowsVisible;
            }
        }
        #endregion VisibleTabRowCount

        #endregion PublicProperties

        #region Internal Properties

        #region InterRowSpacingResolved

        internal int InterRowSpacingResolved
        {
            get
            {
                // if we aren't in a multirow style then there is no inter row spacing
                // return 0 just in case it has been set
                if ( !this.IsMultiRowTabStyle )
                    return 0;
                
                // get the appearance value first
                DefaultableInteger interRowSpacing = this.TabProvider.InterRowSpacing;

                // if the appearance value wasn't resolved into a non default value
                // use the spacing rules for resolving
                if ( !interRowSpacing.IsDefault )
                    return interRowSpacing.Value;

                int spacing;

                // StateButtons rows are 6 apart unless InterRowSpacing is set.
                if ( this.StyleResolved == TabStyle.StateButtons )
                    spacing = 6;
                else
                    spacing = 0;

                return spacing;            
            }
        }
        #endregion InterRowSpacingResolved

        #region InterTabSpacingResolved

        public int InterTabSpacingResolved
        {
            get
            {
                // get the appearance value first
                DefaultableInteger interTabSpacing = this.TabProvider.InterTabSpacing;

                // if the appearance value wasn't resolved into a non default value
                // use the spacing rules for resolving
                if ( !interTabSpacing.IsDefault )
                    return interTabSpacing.Value;

                int spacing;

                switch (this.StyleResolved)
                {
                    case TabStyle.StateButtons:

                        spacing = 6;
                        break;

                    case TabStyle.Excel:

                        // Excel tabs overlap by 8, the width of the end slopes
                        // CalculateTabBorderWidths reserves for them.
                        spacing = -8;
                        break;

                    case TabStyle.PropertyPageFlat:

                        spacing = -1;
                        break;

                    case TabStyle.PropertyPage2003:

                        int slopeExtent = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                        spacing = -slopeExtent / 2;
                        break;

                    default:
                        spacing = 0;
                        break;
                }


                return spacing;            
            }
        }
        #endregion InterTabSpacingResolved

        #region IsInitiatingDrag
        internal bool IsInitiatingDrag
        {
            get
            {
                return this.isStartingDrag;
            }
        }
        #endregion IsInitiatingDrag

        #region MetricsFont
        internal Font MetricsFont
        {
            get
            {
                if ( this.metricsFont == null )
                {
                    // The font comes from the provider and is owned here: DirtyFont and OnDispose
                    // dispose it.
                    this.metricsFont = this.tabProvider.CreateMetricsFont();
                }

                return this.metricsFont;
            }
        }

        #endregion MetricsFont

        #region ScrollBarInfo

        internal ScrollBarInfo ScrollBarInfo
        {
            get
            {
                // Created on first use. InitializeScrollBar does nothing until then.
                if ( this.scrollBarInfo == null )
                {
                    this.scrollBarInfo = this.CreateScrollBarInfo();

                    if ( this.scrollBarInfo != null )
                    {
                        this.scrollBarInfo.ScrollBarLook.ScrollBarArrowStyle = ScrollBarArrowStyle.None;
                        this.scrollBarInfo.ScrollBarLook.ThumbAppearanceCallback = this.ScrollThumbAppearanceCallback;
                        this.scrollBarInfo.ScrollBarLook.TrackAppearanceCallback = this.ScrollTrackAppearanceCallback;
                        this.scrollBarInfo.ScrollBarLook.AppearanceCallback = this.ScrollBarAppearanceCallback;

                        this.scrollBarInfo.Scroll += new ScrollEventHandler( this.OnScrollBarScroll );

                        this.scrollBarInfo.AutoDisable = true;

                        this.scrollBarInfo.ForceMouseOverBorders = true;

                        // The field is already set, so this call initializes the new instance.
                        this.InitializeScrollBar();
                    }
                }

                return this.scrollBarInfo;
            }
        }
        #endregion ScrollBarInfo

        #region ScrollButtonCount

        /// <summary>
        /// Internal property used to determine the nuber of scroll buttons that are
        /// present.
        /// </summary>
        internal int ScrollButtonCount
        {
            get
            {
                VerifyMetrics();

                if ( !this.cachedScrollButtonsRequired )
                    return 0;

                ScrollButtonTypes buttonStyle = this.ScrollButtonTypesResolved;
                int count = 0;

                // Each pair of button types adds 2. The Thumb type adds no buttons; its track is
                // added in CalculateScrollButtonAreaSize.
                if ( ( buttonStyle & ScrollButtonTypes.FirstLast ) == ScrollButtonTypes.FirstLast )
                    count += 2;

                if ( ( buttonStyle & ScrollButtonTypes.NextPrevious ) == ScrollButtonTypes.NextPrevious )
                    count += 2;

                if ( ( buttonStyle & ScrollButtonTypes.NextPagePreviousPage ) == ScrollButtonTypes.NextPagePreviousPage )
                    count += 2;


                return count;
            }
        }

        #endregion ScrollButtonCount

        #region ScrollThumbButtonStyle

        internal UIElementButtonStyle ScrollThumbButtonStyle
        {
            get
            {
                return this.ScrollButtonStyleResolved;
            }
        }
        #endregion ScrollThumbButtonStyle

        #region StyleResolved

        internal TabStyle StyleResolved
        {
            get
            {
                TabStyle styleResolved;

                styleResolved = this.tabProvider.Style;

                if ( styleResolved == TabStyle.Default )
                {
                    styleResolved = TabStyle.PropertyPage;
                }

                return styleResolved;
            }
        }
        #endregion StyleResolved

        #region TabGroupElement

        /// <summary>
        /// Returns the UIElement for the tab group.
        /// </summary>
        internal UIElement TabGroupElement
        {
            get
            {
                return this.tabGroupUIElement;
            }
        }
        #endregion TabGroupElement

        #endregion Internal Properties


        #region Protected Properties

        #region AllowClose
        /// <summary>
        /// Returns whether a close button is displayed on the selected tab item.
        /// </summary>
    
        protected internal virtual bool AllowClose
        {
            get
            {
                return this.tabProvider.ShowCloseButton;
            }
        }
        #endregion AllowClose

        #region DefaultSelectedTabItem
        protected virtual ITabItem DefaultSelectedTabItem
        {
            get
            {
                return null;
            }
        }
        #endregion DefaultSelectedTabItem

        #region DragManager

        protected internal TabDragManager DragManager
        {
            get
            {
                if ( this.dragManager == null || this.dragManager.Disposed )
                {
                    this.dragManager = this.CreateDragManager();
                }

                return this.dragManager;
            }
        }
        #endregion DragManager

        #region ButtonAlignment
        /// <summary>
        /// Returns the vertical alignment of the close button.
        /// </summary>
    
        protected internal virtual VAlign ButtonAlignment
        {
            get
            {
                return VAlign.Default;
            }
        }
        #endregion ButtonAlignment


        #region ScrollTrackExtentResolved

        /// <summary>
        /// Returns the width of the sliding button used on the multi-row scroll track.
        /// </summary>
        protected internal int ScrollTrackExtentResolved
        {
            get
            {
                this.VerifyMetrics();

                return this.cachedScrollTrackExtent; 
            }
        }

        #endregion ScrollTrackExtentResolved
 
        #region TabBorderSides
        /// <summary>
        /// Indicates which sides of a tab can have a border.
        /// </summary>
        /// <remarks>
        /// <p class="body">This can be overridden to resolve the TabBorderSides
        /// to a given value for a specific tab style.</p>
        /// </remarks>

        protected internal virtual Border3DSide TabBorderSides
        {
            get
            {
                TabStyle styleResolved = this.StyleResolved;

                // wizard tabs have no borders
                if ( styleResolved  == TabStyle.Wizard )
                    return 0;

                if ( styleResolved == TabStyle.StateButtons )
                    return Border3DSide.All;

                switch (this.TabOrientationResolved)
                {
                    case TabOrientation.LeftTop:
                    case TabOrientation.LeftBottom:

                        return Border3DSide.Bottom | Border3DSide.Left | Border3DSide.Top;

                    case TabOrientation.RightTop:
                    case TabOrientation.RightBottom:

                        return Border3DSide.Bottom | Border3DSide.Right | Border3DSide.Top;

                    case TabOrientation.BottomLeft:
                    case TabOrientation.BottomRight:

                        return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom;

                    case TabOrientation.TopLeft:
                    case TabOrientation.TopRight:

                        return Border3DSide.Top | Border3DSide.Left | Border3DSide.Right;
                }

                return Border3DSide.All;
            }
        }
        #endregion TabBorderSides

        #region TabBorderWidths
        /// <summary>
        /// Indicates the width's of the borders.
        /// </summary>
        /// <remarks>
        /// <p class="body">This can be overridden if custom borders are required that
        /// do not correspond with the basic border styles.</p>
        /// </remarks>
        protected internal virtual UIElementBorderWidths TabBorderWidths
        {
            get
            {
                return this.cachedBorderWidths;
            }
        }
        #endregion TabBorderWidths
        #region TabProvider
        protected internal ITabProvider TabProvider
        {
            get
            {
                return this.tabProvider;
            }
        }
        #endregion TabProvider

        #region ToolTipProvider

        protected internal virtual IToolTipItem ToolTipProvider 
        { 
            get 
            { 
                return this;
            }
        }
        #endregion ToolTipProvider

        #region FirstVisibleTabsOnRowArray

        private ArrayList FirstVisibleTabsOnRowArray 
        {
            get
            {
                if ( this.firstVisibleTabsOnRowArray == null )
                    this.firstVisibleTabsOnRowArray = new ArrayList();
                
                return this.firstVisibleTabsOnRowArray;
            }
        }
        #endregion FirstVisibleTabsOnRowArray

        #region InvertScrollBarValues

        /// <summary>
        /// Orientations reporting true get a negated scroll range in InitializeScrollBar.
        /// </summary>
        private bool InvertScrollBarValues
        {
            get
            {
                bool isMultiRow = this.IsMultiRowTabStyle;

                switch ( this.TabOrientationResolved )
                {
                    case TabOrientation.BottomLeft:
                        return false;

                    case TabOrientation.BottomRight:
                        return !isMultiRow;

                    case TabOrientation.RightBottom:
                        return !isMultiRow;

                    case TabOrientation.RightTop:
                        return false;

                    case TabOrientation.TopLeft:
                    default:
                        return isMultiRow;
           
                    case TabOrientation.TopRight:
                        return true;

                    case TabOrientation.LeftBottom:
                        return true;

                    case TabOrientation.LeftTop:
                        return isMultiRow;
                }
            }
        }
        #endregion InvertScrollBarValues

        #region IsFixedSize

        internal bool IsFixedSize
        {
            get
            {
                TabLayoutStyle tabLayoutStyle = this.tabProvider.TabLayoutStyle;
				
				if (tabLayoutStyle == TabLayoutStyle.SingleRowFixed ||
                    tabLayoutStyle == TabLayoutStyle.MultiRowFixed )
                    return true;

                return false;
            }
        }
        #endregion IsFixedSize

        #region IsMultiRowTabStyle

        internal bool IsMultiRowTabStyle
        {
            get
            {
                switch (this.tabProvider.TabLayoutStyle)
                { 
                    case TabLayoutStyle.MultiRowAutoSize:
                    case TabLayoutStyle.MultiRowFixed:
                    case TabLayoutStyle.MultiRowSizeToFit:
                    case TabLayoutStyle.MultiRowTabsPerRow:
                        return true;

                    default:
                        return false;
                }
            }
        }
        #endregion IsMultiRowTabStyle

        #region AreScrollButtonsRequired
        /// <summary>
        /// True and False follow from the settings alone. Default leaves the decision to the
        /// layout, which checks whether the tabs fit or are scrolled. TabsPerRow styles compare
        /// counts instead. Example: 7 visible tabs with 3 per row and 2 rows gives 7 &gt; 6, so
        /// buttons are needed.
        /// </summary>
        private DefaultableBoolean AreScrollButtonsRequired
        {
            get
            {
                switch ( this.tabProvider.ScrollButtons )
                {
                    case TabScrollButtons.None:
                        return DefaultableBoolean.False;

                    case TabScrollButtons.Always:
                        return DefaultableBoolean.True;

                    case TabScrollButtons.Automatic:
                    {
                        if ( this.ScrollButtonTypesResolved == ScrollButtonTypes.None )
                            return DefaultableBoolean.False;

                        switch (this.tabProvider.TabLayoutStyle)
                        {
                            case TabLayoutStyle.SingleRowTabsPerRow:
                            {
                                // cachedVisibleTabCount is set by VerifyMetrics before each
                                // calculation.
                                if (this.cachedVisibleTabCount > this.tabProvider.TabsPerRow)
                                    return DefaultableBoolean.True;

                                return DefaultableBoolean.False;
                            }

                            case TabLayoutStyle.MultiRowTabsPerRow:
                                {
                                    if (this.cachedVisibleTabCount > this.tabProvider.TabsPerRow * this.tabProvider.MaxVisibleTabRows )
                                        return DefaultableBoolean.True;

                                    return DefaultableBoolean.False;
                                }

                            default:
                                return DefaultableBoolean.Default;
                        }
                    }
                }
                return DefaultableBoolean.True;
            }
        }
        #endregion AreScrollButtonsRequired

        #region ScrollTrackAppearanceCallback

        private ResolveAppearanceCallback ScrollTrackAppearanceCallback
        {
            get
            {
                if ( this.scrollTrackAppearanceCallback == null )
                {
                    this.scrollTrackAppearanceCallback = new ResolveAppearanceCallback( this.ResolveScrollTrackAppearance );
                }

                return this.scrollTrackAppearanceCallback;
            }
        }
        #endregion ScrollTrackAppearanceCallback

        #region ScrollThumbAppearanceCallback

        private ResolveAppearanceCallback ScrollThumbAppearanceCallback
        {
            get
            {
                if ( this.scrollThumbAppearanceCallback == null )
                {
                    this.scrollThumbAppearanceCallback = new ResolveAppearanceCallback( this.ResolveScrollThumbAppearance );
                }

                return this.scrollThumbAppearanceCallback;
            }
        }
        #endregion ScrollThumbAppearanceCallback

        #region ScrollBarAppearanceCallback

        private ResolveAppearanceCallback ScrollBarAppearanceCallback
        {
            get
            {
                if ( this.scrollBarAppearanceCallback == null )
                {
                    this.scrollBarAppearanceCallback = new ResolveAppearanceCallback( this.ResolveScrollBarAppearance );
                }

                return this.scrollBarAppearanceCallback;
            }
        }
        #endregion ScrollBarAppearanceCallback
        #endregion Protected Properties

        #region Public Methods

        #region CancelDrag

		/// <summary>
		/// checks to see if a drag is in process and if so causes the drag to be terminated
		/// </summary>
		public void CancelDrag()
		{
			this.isDragPending = false;

			if ( this.IsDragging )
				this.DragManager.CancelDrag();

			// The capture is released only when the group element holds it, so a capture held by
			// another element is left alone.
			if ( this.tabGroupUIElement != null &&
				!this.tabGroupUIElement.Disposed &&
				this.tabGroupUIElement.ControlElement.ElementWithMouseCapture == this.tabGroupUIElement )
			{
				this.tabGroupUIElement.ControlElement.TerminateCapture();
			}

            // make sure the UIElements get recreated
            if (this.tabGroupUIElement != null)
            {
                this.tabGroupUIElement.DirtyChildElements(true);
            }
		}
        #endregion CancelDrag

        #region CreateTabAreaUIElement
        /// <summary>
        /// Creates the root tab area element.
        /// </summary>
        public UIElement CreateTabAreaUIElement(UIElement parentElement)
        {
            this.tabGroupUIElement =  this.CreateNewTabAreaElement( parentElement );
			return this.tabGroupUIElement;
        }
        #endregion CreateTabAreaUIElement

        #region Dirty
        /// <summary>
        /// Dirty the cached metrics.
        /// </summary>
        /// <param name="invalidate">Whether to dirty all the child UIElements</param>
        /// <param name="tabListChanged">Whether the provider's TabList has changed.</param>
        /// <param name="dirtyAllMetrics">Whether to dirty the cached TabItem metrics.</param>
        public void Dirty(bool invalidate, bool tabListChanged, bool dirtyAllMetrics)
        {
            if (dirtyAllMetrics)
            {
                // Bumping metricsVersion makes MeasureTabItems measure every tab again and forces
                // a full calculation.
                this.metricsVersion++;
            }

            if (tabListChanged)
                this.tabListDirty = true;

            // dirty the UIElements if invalidate is true and the element exists
            if (invalidate && this.tabGroupUIElement != null && !this.tabGroupUIElement.Disposed)
            {
                this.tabGroupUIElement.DirtyChildElements(invalidate);
            }
        }

		#endregion Dirty

		#region DirtyFont

		/// <summary>
		/// Releases the metrics font so MetricsFont creates a new one from the provider, then has
		/// everything measured again.
		/// </summary>
		public void DirtyFont()
		{
			if (this.metricsFont != null)
			{
				this.metricsFont.Dispose();
				this.metricsFont = null;
			}
			
			this.Dirty(true, false, true);
		}

		#endregion DirtyFont

		#region DirtyTabItem

		/// <summary>
		/// Dirty the cached metrics for a given TabItem.
		/// </summary>
		/// <remarks>
		/// <p class="body">Any cached metrics for the specified tab are removed.</p>
		/// </remarks>
		/// <param name="tab">The TabItem that needs to be dirtied.</param>
		/// <param name="invalidate">flag indicating whether to invalidate the tab area.</param>
		/// <param name="dirtyTextMetrics">flag indicating whether to dirty the text metrics.</param>
		/// <param name="dirtyImageMetrics">flag indicating whether to dirty the image metrics.</param>
		public void DirtyTabItem(ITabItem tab,
								 bool invalidate, 
								 bool dirtyTextMetrics, 
								 bool dirtyImageMetrics)
		{
			if (tab == null)
				throw new ArgumentNullException("tab");

			TabItemMetrics tabItemMetrics = tab.Tag as TabItemMetrics;

			if (tabItemMetrics != null)
			{
				if (dirtyTextMetrics)
				{
					tabItemMetrics.TextSize = Size.Empty;
					tabItemMetrics.HasText  = DefaultableBoolean.Default;
				}

				if (dirtyImageMetrics)
				{
					tabItemMetrics.ImageSize = Size.Empty;
					tabItemMetrics.HasImage  = DefaultableBoolean.Default;
				}

                if (dirtyTextMetrics || dirtyImageMetrics)
                {
                    tabItemMetrics.DisplaySize = Size.Empty;
                    // A changed text or image can change the tab's size, so the tab list is marked
                    // dirty for the next VerifyMetrics.
                    this.tabListDirty = true;
                }
			}


			// dirty the UIElement if invalidate is true and the element exists
			if (invalidate)
			{
				UIElement element = this.GetUIElement(tab);
				if (element != null)
                {
                    // Dirty the whole group if the tab item's size
                    // may have changed due to an image and/or text change
                    //
                    if ((dirtyTextMetrics || dirtyImageMetrics) && this.tabGroupUIElement != null)
                        this.tabGroupUIElement.DirtyChildElements(true);
					else
						element.Invalidate();
                }
			}

			// if we just removed the text or image from a hidden tab
			// make sure we recalculate the FirstDisplayedTabItem
			if ( tab == this.firstDisplayedTabItem &&  
				(!tab.Visible) )
				this.VerifyFirstDisplayedTabItem();
		}

		#endregion DirtyTabItem

		#region EnsureTabItemInView

		/// <summary>
		/// Scroll the tab rows if necessary to ensure that the specified tab item is in view.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the specified tab item is already in view this method does nothing.</p>
		/// </remarks>
		/// <param name="tab">The tab item to try to bring it view.</param>
		public void EnsureTabItemInView(ITabItem tab)
		{
			if ( this.TabProvider.VisibleTabsCount == 0 ||
				tab == null || 
				!tab.Visible )
				return;

			if ( this.FirstDisplayedTabItem == null )
				return;

			Size size = this.GetTabArea();
			int tabIndex = this.TabProvider.Tabs.IndexOf( tab );
			int startIndex = this.FirstDisplayedTabItem.Index;
            bool isVertical = this.IsVerticalTab;
            int interTabSpacing = this.InterTabSpacingResolved;

			// if the tab item is already the first displayed tab item just return
			if ( tabIndex == startIndex )
				return;

			// The tab has to belong to the provider's list.
			if ( tabIndex == -1 )
				throw new NotSupportedException(Shared.SR.GetString("LE_NotSupportedException_156")); 

			VerifyMetrics();

            TabItemMetrics metrics = this.GetTabItemMetrics(tab);
			
			// if we are at startup or the index is less than the start
			// of if the area is empty or the tab is bigger than the total area just make the new tab the start
			if ( tabIndex < startIndex    || size.Width <= 0 || size.Height <= 0 ||
                 (isVertical && size.Height <= metrics.DisplaySize.Height) ||
                 (!isVertical && size.Width <= metrics.DisplaySize.Width ) )
			{
				this.FirstDisplayedTabItem = this.TabProvider.Tabs[tabIndex] as ITabItem;
				return;
			}

            // IsTabItemInView leaves out partly shown tabs here, so a partly shown tab is scrolled
            // fully into view.
            if (this.IsTabItemInView(tab))
                return;

            if (this.IsMultiRowTabStyle)
            {
                this.EnsureTabItemInView_MultiRowhelper(tab);
                return;
            }
            
            // Walks back from the tab, taking each tab's extent off the area; the last tab that
            // still fitted becomes first. Example: 200 available, tabs 80 wide, no spacing, tab 5.
            // Tab 5 leaves 120, tab 4 leaves 40, and tab 3 runs out, so tab 4 becomes first and
            // tabs 4 and 5 show.
            int prevStart = tabIndex;
			// iterate through the items backwards from the tab index reducing 
			// the available size until we reach the index of the specified tab
			for ( int i = tabIndex; i >= 0; i-- )
			{
				ITabItem tempTab = this.TabProvider.Tabs[i] as ITabItem;

				if ( !tempTab.Visible )
					continue;

                metrics = this.GetTabItemMetrics(tempTab);
				if ( isVertical )
                {
                    size.Height -= metrics.DisplaySize.Height;
					if ( size.Width <= 0 || size.Height <= 0 )
					{
						this.InitializeFirstDisplayedTabItem(this.TabProvider.Tabs[prevStart] as ITabItem, ScrollType.Other, 0, true );
						return;
					}
					size.Height -= interTabSpacing;
                }
				else
                {
                    size.Width -= metrics.DisplaySize.Width;
					if ( size.Width <= 0 || size.Height <= 0)
					{
						this.InitializeFirstDisplayedTabItem(this.TabProvider.Tabs[prevStart] as ITabItem, ScrollType.Other, 0, true );
						return;
					}
					size.Width -= interTabSpacing;
                }

				prevStart = i;
			}
		}

        private void EnsureTabItemInView_MultiRowhelper(ITabItem tab)
        {
            int visibleTabRows = this.VisibleTabRowCount;

            // Get the row number of the tab. Row 1 is the first visible row.
            int tabRowNumber = this.GetTabItemRowNumber(tab);
            int firstDisplayedTabRowNumer = this.GetTabItemRowNumber(this.FirstDisplayedTabItem);

            // If the item's row is already in view, we are done.
            if (firstDisplayedTabRowNumer <= tabRowNumber &&
                tabRowNumber < firstDisplayedTabRowNumer + visibleTabRows)
            {
                return;
            }

            // If the row is before the current scroll position, move to that row.
            // Otherwise, move to the row after the possition that will result in
            // the current row being in view.
            //
            int nextRow;

            if (tabRowNumber < firstDisplayedTabRowNumer)
            {
                nextRow = tabRowNumber;
            }
            else
            {
                // Example: a tab on row 5 with 2 visible rows makes row 4 the first, showing rows
                // 4 and 5.
                nextRow = (tabRowNumber + 1) - visibleTabRows;
            }

            ITabItem startingTab = this.GetFirstVisibleTabOnRow(nextRow);

            this.InitializeFirstDisplayedTabItem(startingTab, ScrollType.Other, 0, true);
        }

		#endregion EnsureTabItemInView

        #region GetCorrespondingTabItemOnNextRow

        /// <summary>
        /// Gets the tab item if a visible tab is in view.
        /// </summary>
        /// <remarks>
        /// <p class="body">If a visible tab is not in view or is in the last row, null will be returned.</p>
        /// </remarks>
        /// <param name="tab">The tab to start search at.</param>
        public ITabItem GetCorrespondingTabItemOnNextRow(ITabItem tab)
        {
            return this.GetCorrespondingTabItemOnNextRow(tab, this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap);
        }

        #endregion // GetCorrespondingTabItemOnNextRow

        #region GetCorrespondingTabItemOnNextRow ( overload )

        /// <summary>
        /// Gets the tab item if a visible tab is in view.
        /// </summary>
        /// <remarks>
        /// <p class="body">If a visible tab is not in view or is in the last row, 
        /// and the wrap parameter is false 
        /// null will be returned.</p>
        /// </remarks>
        /// <param name="tab">The tab to start search at.</param>
        /// <param name="wrap">If last row, this param determines whether returned tab is from the first row or null.</param>
        public ITabItem GetCorrespondingTabItemOnNextRow(ITabItem tab, bool wrap)
        {
            this.VerifyMetrics();

            if (!this.IsMultiRowTabStyle || this.TabRowCount < 2)
                return null;

            int currRows = this.GetTabItemRowNumber(tab);
            if (currRows < 1)
                return null;

            int pos = this.GetPositionInRow(tab);

            if (currRows < this.TabRowCount)
            {
                currRows++;
            }
            else
            {
                if (!wrap)
                    return null;

                currRows = 1;
            }

            return this.GetTabItemAtPosition(pos, currRows, true);
        }

        #endregion // GetCorrespondingTabItemOnNextRow

        #region GetCorrespondingTabItemOnPreviousRow

        /// <summary>
        /// Gets the tab item if a visible tab is in view.
        /// </summary>
        /// <remarks>
        /// <p class="body">If a visible tab is not in view or is in the last row, null will be returned.</p>
        /// </remarks>
        /// <param name="tab">The tab to start search at.</param>
        public ITabItem GetCorrespondingTabItemOnPreviousRow(ITabItem tab)
        {
            return this.GetCorrespondingTabItemOnPreviousRow(tab, this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap);
        }

        #endregion // GetCorrespondingTabItemOnPreviousRow

        #region GetCorrespondingTabItemOnPreviousRow ( overload )

        /// <summary>
        /// Gets the tab item if a visible tab is in view.
        /// </summary>
        /// <remarks>
        /// <p class="body">If a visible tab is not in view or is in the last row,
        /// and the wrap parameter is false 
        /// null will be returned.</p>
        /// </remarks>
        /// <param name="tab">The tab to start search at.</param>
        /// <param name="wrap">If first row, this param determines whether returned tab is from the last row or null.</param>
        public ITabItem GetCorrespondingTabItemOnPreviousRow(ITabItem tab, bool wrap)
        {
            this.VerifyMetrics();

            if (!this.IsMultiRowTabStyle || this.TabRowCount < 2)
                return null;

            int currRows = this.GetTabItemRowNumber(tab);
            if (currRows < 1)
                return null;

            int pos = this.GetPositionInRow(tab);

            if (currRows > 1)
            {
                currRows--;
            }
            else
            {
                if (!wrap)
                    return null;

                currRows = this.TabRowCount;
            }

            return this.GetTabItemAtPosition(pos, currRows, true);
        }

        #endregion // GetCorrespondingTabItemOnPreviousRow

        #region GetCorrespondingTabItemOnNextPage

        /// <summary>
        /// Returns a tab item that is on the page after the specified tab.
        /// </summary>
        /// <param name="tab">The tab for which the page to get.</param>
        /// <returns></returns>
        public ITabItem GetCorrespondingTabItemOnNextPage(ITabItem tab)
        {
            return this.GetCorrespondingTabItemOnNextPage(tab, this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap);
        }

        #endregion // GetCorrespondingTabItemOnNextPage

        #region GetCorrespondingTabItemOnNextPage ( Overload )

        /// <summary>
        /// Returns a tab item that is on the page after the specified tab.
        /// </summary>
        /// <param name="tab">The tab for which the page to get.</param>
        /// <param name="wrap">Whether to wrap around events.</param>
        /// <returns></returns>
        public ITabItem GetCorrespondingTabItemOnNextPage(ITabItem tab, bool wrap)
        {
            return this.GetTabItemOnRelativePageHelper(tab, true, wrap);
        }

        #endregion // GetCorrespondingTabItemOnNextPage

        #region GetCorrespondingTabItemOnPreviousPage

        /// <summary>
        /// Returns a tab item that is on the page before the specified tab.
        /// </summary>
        /// <param name="tab">The tab for which the page to get.</param>
        /// <returns></returns>
        public ITabItem GetCorrespondingTabItemOnPreviousPage(ITabItem tab)
        {
            return this.GetCorrespondingTabItemOnPreviousPage(tab, this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap);
        }


        #endregion // GetCorrespondingTabItemOnPreviousPage

        #region GetCorrespondingTabItemOnPreviousPage ( Overload )

        /// <summary>
        /// Returns a tab item that is on the page before the specified tab.
        /// </summary>
        /// <param name="tab">The tab for which the page to get.</param>
        /// <param name="wrap">Whether to wrap around events.</param>
        /// <returns></returns>
        public ITabItem GetCorrespondingTabItemOnPreviousPage(ITabItem tab, bool wrap)
        {
            return this.GetTabItemOnRelativePageHelper(tab, false, wrap);
        }

        #endregion // GetCorrespondingTabItemOnPreviousPage

        #region GetFirstVisibleTabOnRow

        /// <summary>
        /// Returns the first visible tab on the specified tab row.
        /// </summary>
        /// <remarks>
        /// <p class="body">For standard tab styles only the first row exists, for multi-row tab styles rowNumber is 
        /// a 1 based index of the row for which the first visible tab is sought.</p>
        /// </remarks>
        /// <param name="rowNumber">The desired row.</param>
        public ITabItem GetFirstVisibleTabOnRow(int rowNumber)
        {
            // For standard tab styles only the first row exists.
            //
            if (rowNumber < 2)
                return this.FirstVisibleTabItem;

            // The array is zero-based, so row n is at n - 1. Rows the array doesn't cover are
            // searched in the metrics.
            this.VerifyMetrics();

            // the first visible tab on row array is indexed by row number
            if (rowNumber <= this.FirstVisibleTabsOnRowArray.Count)
                return this.FirstVisibleTabsOnRowArray[rowNumber - 1] as ITabItem;

            // if we don't have the answer cached do it the hard way
            ITabItem tab;
            TabItemMetrics tabItemMetrics;
            int count = this.tabProvider.Tabs.Count;
            IList tabs = this.tabProvider.Tabs;
            
            for (int i = 0; i < count; i++)
            {
                tab = tabs[i] as ITabItem;

                if (tab.Visible )
                {
                    tabItemMetrics = this.GetTabItemMetrics( tab );

                    if (tabItemMetrics.TabRowNumber == rowNumber )
                        return tab;
                }
            }

            // no visible tab items were found on the specified row
            return null;
        }
        #endregion // GetFirstVisibleTabOnRow

        #region GetLastVisibleTabOnRow

        /// <summary>
        /// Returns the last visible tab on the specified tab row.
        /// </summary>
        /// <remarks>
        /// <p class="body">For standard tab styles only the first row exists, for multi-row tab styles rowNumber is 
        /// a 1 based index of the row for which the last visible tab is sought.</p>
        /// </remarks>
        /// <param name="rowNumber">The desired row.</param>
        public ITabItem GetLastVisibleTabOnRow(int rowNumber)
        {
            if (this.TabRowCount <= rowNumber)
                return this.LastVisibleTabItem;

            this.VerifyMetrics();

            // The entry at rowNumber is the first tab of the next row, and the visible tab before
            // it ends this row. For the last row and beyond, the last visible tab is returned.
            if (rowNumber < this.FirstVisibleTabsOnRowArray.Count)
            {
                ITabItem firstOnNextRow = this.FirstVisibleTabsOnRowArray[rowNumber] as ITabItem;
                if (firstOnNextRow != null)
                    return this.GetPreviousVisibleTabItem(firstOnNextRow);
            }

            // if we don't have the answer cached do it the hard way
            ITabItem tab;
            TabItemMetrics tabItemMetrics;
            int count = this.tabProvider.Tabs.Count;
            IList tabs = this.tabProvider.Tabs;
            
            for (int i = count - 1; i >= 0; i--)
            {
                tab = tabs[i] as ITabItem;

                if (tab.Visible )
                {
                    tabItemMetrics = this.GetTabItemMetrics( tab );

                    if (tabItemMetrics.TabRowNumber == rowNumber )
                        return tab;
                }
            }

            // no visible tab items were found on the specified row
            return null;
        }
        #endregion // GetLastVisibleTabOnRow

        #region GetPositionInRow

        /// <summary>
        /// The zero-based position among the visible tabs of the tab's row; 0 when the tab isn't in
        /// the list.
        /// </summary>
        public int GetPositionInRow(ITabItem tab)
        {
            this.VerifyMetrics();

            ITabItem tempTab;
            int rowNumber  = this.GetTabItemRowNumber(tab);
            int position   = 0;
            int count      = this.tabProvider.Tabs.Count;
            IList tabs     = this.tabProvider.Tabs;

            for (int i = 0; i < count; i++)
            {
                tempTab = tabs[i] as ITabItem;

                if (tempTab == tab )
                    return position;

                if ( tempTab.Visible )
                {
                    if ( rowNumber == this.GetTabItemMetrics( tempTab ).TabRowNumber )
                        position++;
                }
            }
            return 0;
        }
        #endregion GetPositionInRow

        #region GetNextSelectableTabItem

        /// <summary>
        /// Returns the next tab item relative to the tab specified.
        /// </summary>
        /// <param name="tab">The tab for which the next tab is desired.</param>
        public ITabItem GetNextSelectableTabItem(ITabItem tab)
        {
            return this.GetNextSelectableTabItem(tab, false);
        }
        #endregion GetNextSelectableTabItem

        #region GetNextSelectableTabItem ( overload )

        /// <summary>
        /// Returns the next tab item relative to the tab specified.
        /// </summary>
        /// <param name="tab">The tab for which the next tab is desired.</param>
        /// <param name="wrap">Whether to wrap around events.</param>
        public ITabItem GetNextSelectableTabItem(ITabItem tab, bool wrap)
        {
            ITabItem tempTab;
            // A null tab starts the search at the first tab. When wrapping, the whole list is
            // searched from the start, so the given tab itself can come back when it is the only
            // selectable one.
            int start     = tab == null ? 0 : tab.Index + 1;
            int count      = this.tabProvider.Tabs.Count;
            IList tabs     = this.tabProvider.Tabs;

            for (int i = start; i < count; i++)
            {
                tempTab = tabs[i] as ITabItem;

                if ( tempTab.Visible  && 
                    tempTab.Enabled )
                return tempTab;
            }

            // if we are supposed to wrap around and the start index was greater then 0 then 
            // loop around to the start and call this recursively.
            if ( wrap && start  > 0 )
                return this.GetNextSelectableTabItem( null, false );

            // if nothing was found return null;
            return null;
        }
        #endregion GetNextSelectableTabItem ( overload )

        #region GetNextVisibleTabItem
        public ITabItem GetNextVisibleTabItem(ITabItem tab)
        {
            return this.GetNextVisibleTabItem(tab, false);
        }
        #endregion GetNextVisibleTabItem

        #region GetNextVisibleTabItem ( overload )

        /// <summary>
        /// Returns the next tab item relative to the tab specified.
        /// </summary>
        /// <param name="tab">The tab for which the next tab is desired.</param>
        /// <param name="wrap">Whether to wrap around events.</param>
        public ITabItem GetNextVisibleTabItem(ITabItem tab, bool wrap)
        {
            ITabItem tempTab;
            int start     = tab == null ? 0 : tab.Index + 1;
            int count      = this.tabProvider.Tabs.Count;
            IList tabs     = this.tabProvider.Tabs;

            for (int i = start; i < count; i++)
            {
                tempTab = tabs[i] as ITabItem;

                if ( tempTab.Visible  )
                return tempTab;
            }

            // if we are supposed to wrap around and the start index was greater then 0 then 
            // loop around to the start and call this recursively.
            if ( wrap && start  > 0 )
                return this.GetNextVisibleTabItem( null, false );

            // if nothing was found return null;
            return null;
        }
        #endregion GetNextVisibleTabItem ( overload )

        #region GetPreviousSelectableTabItem

        /// <summary>
        /// Returns the previous tab item relative to the tab specified.
        /// </summary>
        /// <param name="tab">The tab for which the previous tab is desired.</param>
        public ITabItem GetPreviousSelectableTabItem(ITabItem tab)
        {
            return this.GetPreviousSelectableTabItem(tab, false);
        }
        #endregion GetPreviousSelectableTabItem

        #region GetPreviousSelectableTabItem ( overload )

        /// <summary>
        /// Returns the previous tab item relative to the tab specified.
        /// </summary>
        /// <param name="tab">The tab for which the previous tab is desired.</param>
        /// <param name="wrap">Whether to wrap around events.</param>
        public ITabItem GetPreviousSelectableTabItem(ITabItem tab, bool wrap)
        {
            ITabItem tempTab;
            int start     = tab == null ? this.TabProvider.Tabs.Count - 1: tab.Index - 1;
            IList tabs     = this.tabProvider.Tabs;

            for (int i = start; i >= 0; i--)
            {
                tempTab = tabs[i] as ITabItem;

                if ( tempTab.Visible  && 
                    tempTab.Enabled )
                    return tempTab;
            }
            // if we are supposed to wrap around and the start index was less then the last index 
            // then  loop around to the end and call this recursively.
            if ( wrap && start  < this.TabProvider.Tabs.Count - 1 )
                return this.GetPreviousSelectableTabItem( null, false );

            // if nothing was found return null;
            return null;
        }
        #endregion GetPreviousSelectableTabItem ( overload )

        #region GetPreviousVisibleTabItem
        public ITabItem GetPreviousVisibleTabItem(ITabItem tab)
        {
            return this.GetPreviousVisibleTabItem(tab, false);
        }
        #endregion GetPreviousVisibleTabItem

        #region GetPreviousVisibleTabItem ( overload )

        /// <summary>
        /// Returns the previous tab item relative to the tab specified.
        /// </summary>
        /// <param name="tab">The tab for which the previous tab is desired.</param>
        /// <param name="wrap">Whether to wrap around events.</param>
        public ITabItem GetPreviousVisibleTabItem(ITabItem tab, bool wrap)
        {
            ITabItem tempTab;
            int start     = tab == null ? this.TabProvider.Tabs.Count - 1: tab.Index - 1;
            IList tabs     = this.tabProvider.Tabs;

            for (int i = start; i >= 0; i--)
            {
                tempTab = tabs[i] as ITabItem;

                if ( tempTab.Visible  )
                    return tempTab;
            }
            // if we are supposed to wrap around and the start index was less then the last index 
            // then  loop around to the end and call this recursively.
            if ( wrap && start  < this.TabProvider.Tabs.Count - 1 )
                return this.GetPreviousVisibleTabItem( null, false );

            // if nothing was found return null;
            return null;
        }
        #endregion GetPreviousVisibleTabItem ( overload )

        #region GetRequiredExtent

        /// <summary>
        /// Returns the length of one side of a tab.
        /// </summary>
        /// <remarks>
        /// <p class="body">The tab side is either the height or width depending on the tabs orientation.</p>.
        /// </remarks>
        /// <returns>The calculated required extent.</returns>
        public int GetRequiredExtent()
        {
            Size size = this.GetRequiredSize();

            if ( this.IsVerticalTab )
                return size.Width;

            return size.Height;
        }
        #endregion GetRequiredExtent

        #region GetRequiredSize

        /// <summary>
        /// The size for the required area of the tab itself without the scroll buttons.
        /// </summary>
        /// <returns>The calculated required size.</returns>
        public Size GetRequiredSize()
        {
            this.VerifyMetrics();

            return this.cachedRequiredTabAreaSize;
        }
        #endregion GetRequiredSize


        #region GetTabItemAtPosition

        public ITabItem GetTabItemAtPosition(int positionInRow, int rowNumber, bool ignoreDisabled)
        {
            ITabItem tab = this.GetTabItemAtPosition(positionInRow, rowNumber);

            if ( tab != null )
            {
                if ( ignoreDisabled && !tab.Enabled )
                {
                    // A disabled tab is replaced by the next enabled tab on the same row,
                    // otherwise by the previous one. If neither is on that row, the disabled tab
                    // is returned.
                    ITabItem next = this.GetNextSelectableTabItem( tab );
                    if ( this.GetTabItemRowNumber( next ) == rowNumber )
                        return next;
                    next = this.GetPreviousSelectableTabItem( tab );
                    if ( this.GetTabItemRowNumber( next ) == rowNumber )
                        return next;
                }
            }

            return tab;
        }
        #endregion GetTabItemAtPosition

        #region GetTabItemAtPosition

        /// <summary>
        /// A position past the end of a shorter row gives that row's last tab. Returns null when
        /// the row has no visible tab.
        /// </summary>
        public ITabItem GetTabItemAtPosition(int positionInRow, int rowNumber)
        {
            this.VerifyMetrics();

            ITabItem tab;
            ITabItem lastVisibleTab = null;
            int currPositionInRow  = 0;
            int count      = this.tabProvider.Tabs.Count;
            IList tabs     = this.tabProvider.Tabs;

            for (int i = 0; i < count; i++)
            {
                tab = tabs[i] as ITabItem;

                if ( tab.Visible && 
                    rowNumber == this.GetTabItemMetrics( tab ).TabRowNumber )
                {
                    if ( positionInRow == currPositionInRow )
                        return tab;

                    lastVisibleTab = tab;
                    currPositionInRow++;
                }
            }

            return lastVisibleTab;
        }
        #endregion GetTabItemAtPosition

        #region GetTabItemRowNumber
        
        /// <summary>
        /// Returns the 1 based index of the row for the tab item.
        /// </summary>
        /// <param name="tab">The tab for which to get the row number.</param>
        /// <returns>The 1 based index of the row for the tab item.</returns>
        public int GetTabItemRowNumber(ITabItem tab)
        {
            // For standard tab styles only the first row exists.
            //
            if ( !this.IsMultiRowTabStyle )
                return 1;

            // no tab (e.g. no selected tab or no next tab) is on no row
            if ( tab == null )
                return 0;
            
            this.VerifyMetrics();

            return this.GetTabItemMetrics( tab ).TabRowNumber;
        }
        #endregion GetTabItemRowNumber

        #region GetTabItemSize

        /// <summary>
        /// Returns the total required size of the specified tab.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method includes the inter-tab spacing.</p>
        /// </remarks>
        /// <param name="tab">The tab whose size is desired.</param>
        /// <returns></returns>
        public Size GetTabItemSize(ITabItem tab)
        {
            // The size reported is at least one row thick.
            this.VerifyMetrics();
            
            Size size = this.GetTabItemMetrics(tab).DisplaySize;

            // make sure the tab is at least as thick as the tab row
            if ( this.IsVerticalTab )
            {
                if ( size.Width < this.cachedTabRowHeight )
                    size.Width = this.cachedTabRowHeight;
            }
            else
            {
                if ( size.Height < this.cachedTabRowHeight )
                    size.Height = this.cachedTabRowHeight;
            }

            return size;
        }
        #endregion GetTabItemSize

        #region GetTabItemState
        /// <summary>
        /// Returns the state of the tab.
        /// </summary>
        
        public TabState GetTabItemState( ITabItem tab )
        {
            return this.tabProvider.GetTabItemState( tab );
        }
        #endregion GetTabItemState

        #region GetUIElement
        /// <summary>
        /// Partly shown tabs count as in view here.
        /// </summary>
        public UIElement GetUIElement(ITabItem tab)
        {
            // if the group isn't create then there
            // are no elements at all
            if ( this.tabGroupUIElement == null )
                return null;

            // if the tab item isn't in view then
            // it hasn't been created
            if ( !this.IsTabItemInView(tab, false))
                return null;

            return this.tabGroupUIElement.GetDescendant(this.GetTabItemUIElementType(tab), tab);
        }
        #endregion GetUIElement

        #region HitTest

        /// <summary>
        /// Fills in the tab under the point and, for dragging, the direction the tabs can scroll
        /// from there. Distance is measured from the row area's edge on the point's side of the
        /// middle: positive outside the row area, negative inside. Direction and distance are left
        /// unset when every tab fits.
        /// </summary>
        public virtual TabHitTestInfo HitTest(Point point)
        {
            TabHitTestInfo info = new TabHitTestInfo();

            if ( this.tabGroupUIElement == null )
                return info;

            this.tabGroupUIElement.VerifyChildElements();

            Control control = this.tabGroupUIElement.Control;

            if ( control == null || !control.IsHandleCreated )
                return info;

            UIElement element = this.TabElementFromPoint( point );

            if ( element != null )
            {
                info.Element = element;
                info.Tab = element.GetContext() as ITabItem;
            }

            this.VerifyMetrics();
            Rectangle rowArea = this.GetRowArea();

            info.RowAreaRect = rowArea;

            bool isMultiRowTabStyle = this.IsMultiRowTabStyle;

            if ( isMultiRowTabStyle )
            {
                if ( this.VisibleTabRowCount >= this.TabRowCount )
                    return info;
            }
            else
            {
                if ( this.IsTabItemInView( this.FirstVisibleTabItem ) &&
                    this.IsTabItemInView( this.LastVisibleTabItem ) )
                    return info;
            }

            int offsetFromCenter = 0;
            bool isVertical      = this.IsVerticalTab;

            // Multi-row styles scroll across the rows, so horizontal tabs scroll vertically and
            // vertical tabs horizontally.
            bool isVerticalScrolling = ( isVertical && !isMultiRowTabStyle ) ||
                ( !isVertical && isMultiRowTabStyle );

            ScrollButton direction;

            if ( isVerticalScrolling )
            {
                if ( point.Y < rowArea.Y + rowArea.Height / 2 )
                {
                    offsetFromCenter = point.Y - rowArea.Y;
                    direction        = ScrollButton.Up;
                }
                else
                {
                    offsetFromCenter = point.Y - rowArea.Bottom;
                    direction        = ScrollButton.Down;
                }
            }
            else
            {
                if ( point.X < rowArea.X + rowArea.Width / 2 )
                {
                    offsetFromCenter = point.X - rowArea.X;
                    direction        = ScrollButton.Left;
                }
                else
                {
                    offsetFromCenter = point.X - rowArea.Right;
                    direction        = ScrollButton.Right;
                }
            }

            if ( offsetFromCenter == 0 )
                return info;

            if ( this.CanSpin( direction, SpinButtonTypes.NextOrPreviousItem ) )
            {
                ScrollType type = GetScrollType( direction, SpinButtonTypes.NextOrPreviousItem );

                if ( type == ScrollType.Next )
                    info.ScrollDirection = DragScrollDirection.Next;
                else if ( type == ScrollType.Previous )
                    info.ScrollDirection = DragScrollDirection.Previous;
            }

            if ( ( isVerticalScrolling && !rowArea.Contains(rowArea.X,point.Y)) ||
                 (!isVerticalScrolling && !rowArea.Contains(point.X,rowArea.Y)))
                info.Distance = Math.Abs( offsetFromCenter );
            else
                info.Distance = -Math.Abs( offsetFromCenter );

            return info;
        }
        #endregion HitTest

        #region InvalidateTabItem

        /// <summary>
        /// Invalidates a given TabItem.
        /// </summary>
        /// <param name="tab">The tab to invalidate.</param>
        public void InvalidateTabItem(ITabItem tab)
        {
            if ( tab == null )
                throw new ArgumentNullException("tab");

            if ( this.StyleResolved == TabStyle.Wizard )
                return;

            UIElement element = this.GetUIElement( tab );

            if ( element != null )
                element.Invalidate();
        }
		#endregion InvalidateTabItem

		#region IsTabItemInView
		/// <summary>
		/// Returns true is the tab is in view.
		/// </summary>
		/// <param name="tab">The tab to test</param>
		/// <returns></returns>
		public bool IsTabItemInView(ITabItem tab)
		{
			return this.IsTabItemInView(tab, true);
		}
		#endregion IsTabItemInView

		#region MoveTabItem

		/// <summary>
		/// Moves a tab item relative to another tab item.
		/// </summary>
		/// <param name="tab">The tab being moved</param>
		/// <param name="relativeTab">The other tab that is the basis for the move operation.</param>
		/// <param name="relativePosition">Indicates where the new tab should be moved in relation to the relativeTab.</param>
		/// <remarks>
		/// <P class="body">If null (Nothing in VB) is passed for relativeTab and RelativePosition.After is passed for relativePosition, the tab is moved
		/// to the end of the tab list.
		/// </P>
		/// </remarks>
		/// <returns>True if the tab was moved otherwise false.</returns>
		/// <exception cref="ArgumentNullException">when tab is null</exception>
		public bool MoveTabItem( ITabItem tab, ITabItem relativeTab, RelativePosition relativePosition ) 
		{
			if ( tab == null )
				throw new ArgumentNullException("tab");

			// fire the moving event
			if (this.tabItemMovingHandler != null)
			{
				TabItemMovingEventArgs ev = new TabItemMovingEventArgs(tab, relativeTab, relativePosition);
				this.tabItemMovingHandler(this, ev);

				// if the event was cancelled just return
				if ( ev.Cancel )
					return false;
			}

			// save the leftmost visible tab to use to reset the first displayed tab
			ITabItem newFirstDisplayedTabItem = null;
			// Found before the list changes, because GetNextVisibleTabItem goes by Index, which
			// moves once the tab is removed.
			if ( this.firstDisplayedTabItem == tab )
				newFirstDisplayedTabItem = this.GetNextVisibleTabItem( tab );

			// remove and re-insert the tab in the correct location in the list
			IList tabs = this.tabProvider.Tabs;
			tabs.Remove( tab );

			// Example: moving tab 1 of 5 with a null relative tab. After removal 4 tabs remain,
			// the index is 3, and After makes it 4, so the tab goes to the end. With Before it
			// goes in front of the last tab.
			int index = -1;

			// see if we are inserting it at the end
			if ( relativeTab != null )
				index = tabs.IndexOf( relativeTab );
			else
				index = tabs.Count - 1;

			// A relative tab that isn't in the list (including the moved tab itself, now removed)
			// sends the tab to the start.
			if ( index < 0 ) // could not be found so move it to the start
				index = 0;
			else if ( relativePosition == RelativePosition.After )
				index++;

			tabs.Insert( index, tab );

			// reset the first displayed tab
			if ( this.firstDisplayedTabItem == relativeTab && relativePosition == RelativePosition.Before )
				this.InitializeFirstDisplayedTabItem( tab, ScrollType.Other, 0, false );
			else if ( newFirstDisplayedTabItem != null )
				this.InitializeFirstDisplayedTabItem( newFirstDisplayedTabItem, ScrollType.Other, 0, false );

			// now fire the moved event
			if (this.tabItemMovedHandler != null)
				this.tabItemMovedHandler(this, new TabItemMovedEventArgs(tab, relativeTab, relativePosition));

            // tab dimensions don't change so we only need to dirty tab list and reprint tab area.
            this.Dirty(true, true, false);

			return true;

		}
		#endregion MoveTabItem

        #region ScrollTabs

        /// <summary>
        /// Scrolls the tab area
        /// </summary>
        /// <param name="scrollType">The direction of the scroll.</param>
        /// <param name="scrollIncrement">The number of iterations to perform the scroll if not relevant to the <b>scrollType</b> parameter.</param>
        public bool ScrollTabs( ScrollType scrollType, int scrollIncrement)
        {
            // if we weren't passed a legal enum just return false
            if ( !Enum.IsDefined(typeof(ScrollType), scrollType ))
                return false;

            // See if there is a scrolling action to be performed.
            bool scrollingAction = scrollType == ScrollType.First || scrollType == ScrollType.Last;
            // First and Last ignore scrollIncrement. The other types do nothing with 0.
            if ( !scrollingAction && scrollIncrement == 0 )
                return false;

            // If count is negative, reverse the scrolling action to be performed.
            // This is the legacy behavior.
            //
            if (!scrollingAction && scrollIncrement < 0 )
            {
                scrollIncrement *= -1;
                switch (scrollType)
                {
                    case ScrollType.Next:

                        scrollType = ScrollType.Previous;
                        break;

                    case ScrollType.Previous:

                        scrollType = ScrollType.Next;
                        break;

                    case ScrollType.NextPage:

                        scrollType = ScrollType.PreviousPage;
                        break;

                    case ScrollType.PreviousPage:

                        scrollType = ScrollType.NextPage;
                        break;

                }
            }

            ITabItem tab = this.FirstDisplayedTabItem;

            switch( scrollType )
            {
                case ScrollType.First:

                    tab = this.FirstVisibleTabItem;
                    break;

                case ScrollType.Last:

                    tab = this.LastVisibleTabItem;
                    break;

                case ScrollType.Next:
                
                    int withIncrement = scrollIncrement;
                    bool hasMultipleRows = this.IsMultiRowTabStyle;

                    while (withIncrement > 0 && tab != null )
                    {
                        if (hasMultipleRows)
                        {
                            tab = this.GetFirstTabOnNextRow(tab);
                        }
                        else
                        {
                            tab = this.GetNextVisibleTabItem(tab);
                        }
                        withIncrement--;
                    }

                    // Running off the end settles on the last visible tab.
                    // InitializeFirstDisplayedTabItem then pulls earlier tabs in to fill the area.
                    if ( tab == null )
                        tab = this.LastVisibleTabItem;

                    break; 

                case ScrollType.Previous:

                    withIncrement = scrollIncrement;
                    hasMultipleRows = this.IsMultiRowTabStyle;

                    while (withIncrement > 0 && tab != null )
                    {
                        if (hasMultipleRows)
                        {
                            tab = this.GetFirstTabOnPreviousRow(tab);
                        }
                        else
                        {
                            tab = this.GetPreviousVisibleTabItem(tab);
                        }
                        withIncrement--;
                    }

                    if ( tab == null )
                        tab = this.FirstVisibleTabItem;

                    break;

                case ScrollType.NextPage:

                    int pageCount = scrollIncrement;

                    while( pageCount-- > 0 && tab != null)
                        tab = this.GetFirstVisibleTabOnNextPage( tab );

                    if ( tab == null )
                        tab = this.LastVisibleTabItem;

                    break;

                case ScrollType.PreviousPage:

                    pageCount = scrollIncrement;

                    while( pageCount-- > 0 && tab != null)
                        tab = this.GetFirstVisibleTabOnPreviousPage( tab );

                    if ( tab == null )
                        tab = this.FirstVisibleTabItem;

                    break;
            }

            // if the tab didn't change no scroll is necessary
            if ( tab == null || tab == this.FirstDisplayedTabItem )
                return false;

            return this.InitializeFirstDisplayedTabItem(tab, scrollType, scrollIncrement, true);
        }
        #endregion ScrollTabs

        #region TabElementFromPoint
        public UIElement TabElementFromPoint(Point point)
        {
            // if the group isn't create then there
            // are no elements at all
            if ( this.tabGroupUIElement == null )
                return null;

            UIElement element = this.tabGroupUIElement.ElementFromPoint( point );

            // now ascend the parent chain until we find one that
            // is associated with one of the tabitem providers
            ITabItem tab = null;
            while ( tab == null && element != null )
            {
                tab = element.GetContext( typeof( ITabItem ), false ) as ITabItem;

                if ( tab != null )
                    return element;

                element = element.Parent;
            }

            return null;
        }
        #endregion TabElementFromPoint

        #region TranslateAlignment
        /// <summary>
        /// Maps an image alignment given for horizontal text onto vertical (90 or 270) or rotated
        /// text. Example: vertical text that isn't rotated turns (Left, Top) into (Right, Top).
        /// </summary>
        public static void TranslateAlignment(ref HAlign hAlign, 
                                              ref VAlign vAlign,
                                              bool vertical,
                                              bool rotated)
        {
            HAlign originalH = hAlign;

            switch ( vAlign )
            {	
                case VAlign.Bottom:
                    if ( vertical && rotated == true )
                        hAlign = HAlign.Right;
                    else if ( vertical )
                        hAlign = HAlign.Left;
                    else if ( rotated )
                        vAlign = VAlign.Top;

                    break;

                case VAlign.Top:
                    if ( vertical && rotated == true )
                        hAlign = HAlign.Left;
                    else if ( vertical )
                        hAlign = HAlign.Right;
                    else if ( rotated )
                        vAlign = VAlign.Bottom;

                    break;

                case VAlign.Middle:
                    if ( vertical )
                        hAlign = HAlign.Center;

                    break;
            }

            // Uses the alignment from before the first switch, which may already have overwritten
            // hAlign.
            switch ( originalH )
            {
                case HAlign.Left:
                    if ( vertical )
                    {
                        if ( rotated )
                            vAlign = VAlign.Bottom;

                        else
                            vAlign = VAlign.Top;

                        break;
                    }

                    if ( rotated )
                        hAlign = HAlign.Right;

                    break;

                case HAlign.Right:
                    if ( vertical )
                    {
                        if ( rotated )
                            vAlign = VAlign.Top;

                        else
                            vAlign = VAlign.Bottom;

                        break;
                    }

                    if ( rotated )
                        hAlign = HAlign.Left;

                    break;

                case HAlign.Center:
                    if ( vertical )
                        vAlign = VAlign.Middle;

                    break;
            }

        }
        #endregion TranslateAlignment

        #endregion Public Methods

        #region Internal Methods

        #region GetFirstTabOnNextRow

        /// <summary>
        /// Returns the first visible tab on the row after the row of the specified tab.
        /// </summary>
        internal ITabItem GetFirstTabOnNextRow(ITabItem firstTabOnRow)
        {
            int rowCount = this.TabRowCount;

            if ( rowCount < 2 )
                return null;

            int nextRow = this.GetTabItemRowNumber( firstTabOnRow ) + 1;
            int startIndex = firstTabOnRow.Index + 1;

            // wrap around to the first row if we are past the last one
            if ( nextRow > this.TabRowCount && this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap )
            {
                // With ScrollRowWrap, the row after the last is the first, searched from the start
                // of the list. Without it there is no tab past the last row, and null is returned.
                nextRow = 1;
                startIndex = 0;
            }

            IList tabs = this.TabProvider.Tabs;

            for ( int i = startIndex; i < tabs.Count; i++ )
            {
                ITabItem tab = tabs[i] as ITabItem;

                if ( tab != null && tab.Visible && this.GetTabItemRowNumber( tab ) == nextRow )
                    return tab;
            }

            return null;
        }
        #endregion GetFirstTabOnNextRow

        #region GetFirstTabOnPreviousRow

        /// <summary>
        /// Returns the first visible tab found searching backwards on the row before the row of the specified tab.
        /// </summary>
        internal ITabItem GetFirstTabOnPreviousRow(ITabItem firstTabOnRow)
        {
            int rowCount = this.TabRowCount;

            if ( rowCount < 2 )
                return null;

            int previousRow = this.GetTabItemRowNumber( firstTabOnRow ) - 1;
            int startIndex = firstTabOnRow.Index - 1;
            IList tabs = this.TabProvider.Tabs;

            // wrap around to the last row if we are before the first one
            if ( previousRow <= 0 && this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap )
            {
                previousRow = this.TabRowCount;
                startIndex = tabs.Count - 1;
            }

            for ( int i = startIndex; i >= 0; i-- )
            {
                ITabItem tab = tabs[i] as ITabItem;

                if ( tab != null && tab.Visible && this.GetTabItemRowNumber( tab ) == previousRow )
                    return tab;
            }

            return null;
        }
        #endregion GetFirstTabOnPreviousRow

        #region IsVerticalTab

        internal bool IsVerticalTab
        {
            get
            {
                switch ( this.TabOrientationResolved )
                {
                    case TabOrientation.LeftTop:
                    case TabOrientation.LeftBottom:
                    case TabOrientation.RightTop:
                    case TabOrientation.RightBottom:
                        return true;

                    default:
                        return false;
                }
            }
        }
        #endregion IsVerticalTab

        #region IsVerticalText

        protected internal bool IsVerticalText
        {
            get
            {
                switch ( this.TextOrientationResolved )
                {
                    case TextOrientation.HorizontalPlus90:
                    case TextOrientation.HorizontalPlus270:
                        return true;

                    default:
                        return false;
                }
            }
        }
        #endregion IsVerticalText

        #region IsRotatedText

        protected internal bool IsRotatedText
        {
            get
            {
                switch ( this.TextOrientationResolved )
                {
                    case TextOrientation.HorizontalPlus180:
                    case TextOrientation.HorizontalPlus270:
                        // PropertyPage2003 tabs overlap by half of their slope, which depends on
                        // the current row height.
                        return true;

                    default:
                        return false;
                }
            }
        }
        #endregion IsRotatedText

        #region MinTabWidthResolved

        internal int MinTabWidthResolved
        {
            get
            {
                int minWidth = this.tabProvider.MinTabWidth;

                if ( minWidth <= 0 )
                    minWidth = MinTabExtent;

                // make sure overlapping tabs still leave some space
                int spacing = this.InterTabSpacingResolved;

                // Overlapping tabs keep at least 2 pixels of their own. Example: Excel spacing of
                // -8 with a minimum of 6 gives 6 - 8 < 2, so the minimum becomes 10.
                if ( spacing < 0 && minWidth + spacing < 2 )
                    minWidth = 2 - spacing;

                return minWidth;
            }
        }
        #endregion MinTabWidthResolved

        #region SetHotTrackTabItem

        /// <summary>
        /// A disabled tab clears hot-tracking rather than leaving the previous tab hot.
        /// </summary>
        internal void SetHotTrackTabItem(ITabItem tabItem)
        {
            // disabled tabs are not hot tracked
            if ( tabItem != null && !tabItem.Enabled )
            {
                this.hotTrackTabItem = null;
                return;
            }

            this.hotTrackTabItem = tabItem;
        }
        #endregion SetHotTrackTabItem

        #endregion Internal Methods

        #region Protected/Internal Methods

        #region AutoSelectTab
        protected internal virtual void AutoSelectTab( ITabItem tab )
        {
            if ( tab != null  )
                this.SelectedTabItem = tab;
        }
        #endregion AutoSelectTab

        #region ButtonSize

        /// <summary>
        /// Returns the preferred size of the scroll buttons.
        /// </summary>
        protected internal virtual Size ButtonSize
        {
            get
            {
                return new Size( SystemInformation.HorizontalScrollBarHeight, SystemInformation.VerticalScrollBarWidth );
            }
        }
        #endregion ButtonSize


        #region CanSpin

        /// <summary>
        /// With ScrollRowWrap, next and previous work whenever there are more rows than visible
        /// rows, since the scrolling wraps around.
        /// </summary>
        protected internal virtual bool CanSpin(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            ITabItem tab = this.FirstDisplayedTabItem;

            if ( tab == null )
                return false;

            bool isScrollBack = this.IsScrollBackButton( direction );

            if ( this.IsMultiRowTabStyle )
            {
                switch ( this.MultiRowSelectionStyleResolved )
                {
                    case MultiRowSelectionStyle.ScrollRowWrap:
                        switch ( spinButtonType )
                        {
                            case SpinButtonTypes.NextOrPreviousPage:
                            case SpinButtonTypes.NextOrPreviousItem:

                                return this.TabRowCount > this.VisibleTabRowCount;

                            case SpinButtonTypes.FirstOrLast:

                                if ( isScrollBack )
                                    return this.GetTabItemRowNumber( this.FirstDisplayedTabItem ) != 1;
                                else
                                    return this.GetTabItemRowNumber( this.FirstDisplayedTabItem ) != this.TabRowCount;
                        }
                        break;

                    case MultiRowSelectionStyle.ScrollRow:

                        if (isScrollBack)
                            return this.GetTabItemRowNumber( this.FirstDisplayedTabItem ) != 1;
                        else
                            return this.GetTabItemRowNumber( this.FirstDisplayedTabItem ) != this.TabRowCount;
                }
            }
           
            if ( isScrollBack )
                return !this.IsTabItemInView( this.FirstVisibleTabItem );
            else
                return !this.IsTabItemInView( this.LastVisibleTabItem );
        }
        #endregion CanSpin

        #region CloseButtonClick
        /// <summary>
        /// Called when the close button is clicked.
        /// </summary>
    
        protected internal virtual void CloseButtonClick()
        {
        }
        #endregion CloseButtonClick

        #region CreateNewTabAreaElement
        protected virtual TabGroupUIElement CreateNewTabAreaElement(UIElement parentElement)
        {
            return new TabGroupUIElement( parentElement, this);
        }
        #endregion CreateNewTabAreaElement

        #region CreateDragManager
        protected virtual TabDragManager CreateDragManager()
        {
            return new TabDragManager( this );
        }
        #endregion CreateDragManager

        #region CreateScrollThumbInfo

        /// <summary>
        /// returns the ScrollBarInfo object. 
        /// </summary>
        /// <returns></returns>
        protected virtual ScrollBarInfo CreateScrollBarInfo()
        {
            // the scroll bar doesn't have to have associated UIElements
            return new ScrollBarInfo( null, Orientation.Horizontal, null );
        }
        #endregion CreateScrollThumbInfo

        #region DisplayTabClientEdge

        /// <summary>
        /// When this is false, the tab line adds no thickness to the tab area in
        /// CalculateAllMetrics.
        /// </summary>
        protected internal bool DisplayTabClientEdge
        {
            get
            {
                switch (this.StyleResolved )
                {

                    case TabStyle.Flat:

                        return true;

                    case TabStyle.Default:
                    case TabStyle.Wizard:
                    case TabStyle.StateButtons:

                        return false;

                    default:

                        return true;
                }
            }
        }
        #endregion DisplayTabClientEdge

        #region DrawTabBorders

        // strictly for use on elements styled as raised
        protected internal virtual bool DrawTabBorders(ITabItem tab, ref UIElementDrawParams drawParams)
        {
            // regardless of the based requested style we only want to outline Visual Studio tab
            TabStyle tabStyle = this.StyleResolved;
            switch ( tabStyle )
            {

                case TabStyle.VisualStudio:
                
                    UIElement element  = drawParams.Element;
                    Border3DSide sides = element.BorderSides;
                    Rectangle rect     = element.Rect;

                    // if the tab is the selected tab outline it out
                    if ( tab != this.SelectedTabItem )
                    {
                        // we don't want to draw a left border if this is the last
                        // visible item on the current draw row and the selected tab
                        // is the next visible tab item.

                        // start by getting a reference to the previous visible tab
                        ITabItem previousVisible = this.GetPreviousVisibleTabItem(this.SelectedTabItem);

                        // now see if it's the current item and is on the same row as the selected tab item
                        bool isLastOnRow = previousVisible != null &&
                            tab == previousVisible &&
                            this.GetTabItemRowNumber(tab) == this.GetTabItemRowNumber(this.SelectedTabItem);

                        // get the intertabspacing
                        int spacing = this.InterTabSpacingResolved;
                        // store the return value of the comparison telling us if there is NO spacing
                        bool isNoSpacing = spacing == 0;

                        // When tabs touch, the tab just before the selected one on its row draws
                        // no separator, since the selected tab's outline is there.
                        if (isLastOnRow && isNoSpacing)
                            return true;

                        // Separators are inset 2 pixels across the row and keep only one side
                        // along it.
                        if ( this.IsVerticalTab )
                            rect.Inflate( -2, 0 );
                        else
                            rect.Inflate( 0, -2 );

                        // now remove the borders along the tab row
                        if ( this.IsVerticalTab )
                            sides = sides & ~( Border3DSide.Left | Border3DSide.Right );
                        else
                            sides = sides & ~( Border3DSide.Top | Border3DSide.Bottom );

                        switch ( this.TabOrientationResolved )
                        {
                            case TabOrientation.LeftTop:

                                sides = sides & ~Border3DSide.Top;
                                break;

                            case TabOrientation.LeftBottom:

                                sides = sides & ~Border3DSide.Bottom;
                                break;

                            case TabOrientation.RightTop:

                                sides = sides & ~Border3DSide.Top;
                                break;

                            case TabOrientation.RightBottom:

                                sides = sides & ~Border3DSide.Bottom;
                                break;

                            case TabOrientation.TopLeft:

                                sides = sides & ~Border3DSide.Left;
                                break;

                            case TabOrientation.TopRight:

                                sides = sides & ~Border3DSide.Right;
                                break;

                            case TabOrientation.BottomLeft:

                                sides = sides & ~Border3DSide.Left;
                                break;

                            case TabOrientation.BottomRight:

                                sides = sides & ~Border3DSide.Right;
                                break;

                            default:

                                sides = sides & ~Border3DSide.Left;
                                break;
                        }

                        drawParams.DrawBorders( UIElementBorderStyle.Solid, sides, drawParams.AppearanceData.BorderColor, rect, drawParams.InvalidRect );

                        return true;
                    }

                    // outline the appropriate sides of the selected tab.
                    // Note: VS tabs don't use a standard border.

                    // get the base color
                    Color baseColor = drawParams.AppearanceData.BorderColor3DBase;
                    
                    // if the base color wasn't set assume windows window color
                    if ( baseColor == Color.Empty )
                        baseColor = drawParams.AppearanceData.BackColor;

                    // in the basecolor in the border color is control make it border10
                    bool isButtonFace = baseColor == SystemColors.Control;

                    // now 
                    Color darkDark  = isButtonFace? SystemColors.ControlDarkDark : DrawUtility.DarkDark( baseColor );
                    Color lightLight = isButtonFace? SystemColors.ControlLightLight : DrawUtility.LightLight( baseColor );

                    // now we draw two borders with custom colors
                    drawParams.DrawBorders( UIElementBorderStyle.Solid,
                        sides & ~( Border3DSide.Left | Border3DSide.Top ),
                        darkDark,
                        rect, 
                        drawParams.InvalidRect );

                    // second border uses the light color
                    drawParams.DrawBorders( UIElementBorderStyle.Solid,
                        sides & ~( Border3DSide.Right | Border3DSide.Bottom ),
                        lightLight,
                        rect, 
                        drawParams.InvalidRect );

                    return true;

                case TabStyle.Flat:

                    ITabItem visibleTab = this.GetNextVisibleTabItem( tab );

                    if ( visibleTab == null || !this.IsTabItemInView( visibleTab, false ) || this.GetTabItemRowNumber( tab ) != this.GetTabItemRowNumber( visibleTab ) )
                        return false;

                    // get the interTabSpacing
                    int interTabSpacing = this.InterTabSpacingResolved;
                    // store the return value of the comparison telling us if there is NO spacing
                    bool noSpacing = interTabSpacing == 0;

                    UIElement uiElement  = drawParams.Element;
                    Rectangle elementRect = uiElement.Rect;
                    Border3DSide borderSides = uiElement.BorderSides;

                    // With no spacing, one of the sides across the row is dropped so adjoining
                    // tabs share a single line.
                    if ( noSpacing )
                    {

                        switch ( this.TabOrientationResolved )
                        {
                            case TabOrientation.LeftBottom:

                                borderSides &= ~Border3DSide.Top;
                                break;

                            case TabOrientation.LeftTop:

                                borderSides &= ~Border3DSide.Bottom;
                                break;

                            case TabOrientation.RightBottom:

                                borderSides &= ~Border3DSide.Top;
                                break;

                            case TabOrientation.RightTop:

                                borderSides &= ~Border3DSide.Bottom;
                                break;

                            case TabOrientation.TopRight:
                            case TabOrientation.BottomRight:
                                borderSides &= ~Border3DSide.Left;
                                break;

                            case TabOrientation.BottomLeft:
                            case TabOrientation.TopLeft:
                            default:
                                borderSides &= ~Border3DSide.Right;
                                break;
                        }
                    }

                    drawParams.DrawBorders( uiElement.BorderStyle, borderSides, drawParams.AppearanceData.BorderColor, elementRect, drawParams.InvalidRect );

                    return true;

                case TabStyle.PropertyPage:
                case TabStyle.PropertyPageSelected:

                    // PropertyPageSelected outlines only the selected tab and a hot-tracked tab.
                    // The others draw no border but still report it as drawn.
                    if ( tabStyle == TabStyle.PropertyPageSelected &&
                        tab != this.SelectedTabItem &&
                        ( !tab.HotTrack || tab != this.HotTrackTabItem ) )
                        return true;

                    // get the base color
                    baseColor = drawParams.AppearanceData.BorderColor3DBase;
                    
                    // if the base color wasn't set assume windows window color
                    if ( baseColor == Color.Empty )
                        baseColor = drawParams.AppearanceData.BackColor;

                    this.DrawPropertyTab(this.TabOrientationResolved, drawParams.Element.Rect, ref drawParams,
                        baseColor, tab );

                    return true;

                case TabStyle.Excel:

                    // get the base color
                    Color baseColor2 = drawParams.AppearanceData.BorderColor;

                    // if the base color wasn't set assume the forecolor
                    if ( baseColor2.IsEmpty )
                        baseColor2 = drawParams.AppearanceData.ForeColor;

                    // get the pen
                    Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, baseColor2 );

                    Graphics g = drawParams.Graphics;

                    Rectangle invalidRect = drawParams.InvalidRect;

                    Rectangle eleRect = drawParams.Element.Rect;

                    int bottom = eleRect.Bottom - 1;
                    int top    = eleRect.Top;
                    int left   = eleRect.Left;
                    int right  = eleRect.Right - 1;

                    // inflate the invalid rect by one since we include one more pixel for each
                    // orientation in its borders.
                    invalidRect.Inflate( 1, 1);

                    SmoothingMode origSmoothing = g.SmoothingMode;
                    PixelOffsetMode origPixelOffset = g.PixelOffsetMode;

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.None;

                    // Each end is an 8-pixel slope, and the straight edge between them is drawn
                    // only when the tab is wider than 16. Example: left 0 and right 39 put the
                    // straight edge from 8 to 30.
                    switch ( this.TabOrientationResolved )
                    {
                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:

                            // left to bottom spike up
                            DrawLine( g, invalidRect, pen, left, top, left + 7, bottom );

                            // bottom
                            if ( eleRect.Width > 16 )
                                DrawLine( g, invalidRect, pen, left + 8, bottom, right - 9, bottom );

                            // bottom to right spike down
                            DrawLine( g, invalidRect, pen, right - 8, bottom, right, top );
                            break;

                        case TabOrientation.TopLeft:
                        default:

                            // left to bottom spike down
                            DrawLine( g, invalidRect, pen, left, bottom, left + 7, top );

                            // top
                            if ( eleRect.Width > 16 )
                                DrawLine( g, invalidRect, pen, left + 8, top, right - 9, top );

                            // bottom to right spike up
                            DrawLine( g, invalidRect, pen, right - 8, top, right, bottom );
                            break;

                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:

                            // top to right spike up
                            DrawLine( g, invalidRect, pen, right, top, left, top + 8 );

                            // right
                            if ( eleRect.Height > 16 )
                                DrawLine( g, invalidRect, pen, left, top + 9, left, bottom - 9 );

                            // right to bottom spike down
                            DrawLine( g, invalidRect, pen, left, bottom - 8, right, bottom );
                            break;

                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:

                            // top to right spike down
                            DrawLine( g, invalidRect, pen, left, top, right, top + 8 );

                            // left
                            if ( eleRect.Height > 16 )
                                DrawLine( g, invalidRect, pen, right, top + 9, right, bottom - 9 );

                            // right to bottom spike up
                            DrawLine( g, invalidRect, pen, right, bottom - 8, left, bottom );
                            break;
                    }

                    g.SmoothingMode = origSmoothing;
                    g.PixelOffsetMode = origPixelOffset;
                    
                    return true;

                case TabStyle.PropertyPageFlat:

                    // get the base color
                    Color baseColor3 = drawParams.AppearanceData.BorderColor;

                    // if the base color wasn't set assume the forecolor
                    if ( baseColor3.IsEmpty )
                        baseColor3 = drawParams.AppearanceData.ForeColor;

                    // get the pen
                    Pen pen2 = drawParams.GetPen(DrawCache.PenType.Solid, baseColor3 );

                    Graphics g2 = drawParams.Graphics;

                    Rectangle eleRect2 = drawParams.Element.Rect;

                    SmoothingMode origSmoothing2 = g2.SmoothingMode;
                    PixelOffsetMode origPixelOffset2 = g2.PixelOffsetMode;

                    g2.SmoothingMode = SmoothingMode.AntiAlias;
                    g2.PixelOffsetMode = PixelOffsetMode.None;

                    switch ( this.TabOrientationResolved )
                    {
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
                        default:

                            eleRect2.Height++;
                            eleRect2.Width--;
                            GraphicsPath pathTop = DrawUtility.GetRoundedRectPath(eleRect2, 5, Corners.Top);
                            g2.DrawPath( pen2, pathTop );
                            pathTop.Dispose();
                            break;

                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:

                            eleRect2.Y--;
                            eleRect2.Width--;
                            GraphicsPath pathBottom = DrawUtility.GetRoundedRectPath(eleRect2, 5, Corners.Bottom);
                            g2.DrawPath( pen2, pathBottom );
                            pathBottom.Dispose();
                            break;

                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:

                            eleRect2.Width++;
                            eleRect2.Height--;
                            GraphicsPath pathLeft = DrawUtility.GetRoundedRectPath(eleRect2, 5, Corners.Left);
                            g2.DrawPath( pen2, pathLeft );
                            pathLeft.Dispose();
                            break;

                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:

                            eleRect2.X--;
                            eleRect2.Height--;
                            GraphicsPath pathRight = DrawUtility.GetRoundedRectPath(eleRect2, 5, Corners.Right);
                            g2.DrawPath( pen2, pathRight );
                            pathRight.Dispose();
                            break;
                    }

                    g2.SmoothingMode = origSmoothing2;
                    g2.PixelOffsetMode = origPixelOffset2;
                    
                    return true;
					
                case TabStyle.PropertyPage2003:
				{
                    Graphics graphics = drawParams.Graphics;
                    SmoothingMode origSmoothingMode	= graphics.SmoothingMode;
                    PixelOffsetMode origPixelOffsetMode	= graphics.PixelOffsetMode;

                    graphics.PixelOffsetMode		= PixelOffsetMode.None;
                    Region origClipRegion			= null;
                    Region newClipRegion			= null;
                    try
                    {
                        // Need smooting mode to be anti alias for the drag image
                        if ( this.IsInitiatingDrag )
                            graphics.SmoothingMode	= SmoothingMode.AntiAlias;
                        
                        // The border is clipped to the element's ClipRect. The original clip is
                        // put back in finally and both regions are disposed.
                        origClipRegion			= graphics.Clip;
                        newClipRegion			= new Region( drawParams.Element.ClipRect );
                        graphics.Clip			= newClipRegion;

                        int slopeExtent = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );

                        TabUtilities.DrawPropertyPage2003TabBorder( ref drawParams,
                                                                    this.TabOrientationResolved,
                                                                    drawParams.Element.Rect,
                                                                    slopeExtent );
                    }
                    finally
                    {
                        if ( null != newClipRegion )
                        {
                            graphics.Clip		= origClipRegion;
                            newClipRegion.Dispose();
                        }
                        if ( null != origClipRegion )
                            origClipRegion.Dispose();
                    }

                    graphics.PixelOffsetMode	= origPixelOffsetMode;
                    graphics.SmoothingMode		= origSmoothingMode;

                    return true;
				}

                default:

                    return false;
            }
        }
        #endregion DrawTabBorders

        #region DrawPropertyTab

        protected void DrawPropertyTab(TabOrientation side, Rectangle rect, 
            ref UIElementDrawParams drawParams,
            Color baseColor,
            ITabItem tab )
        {
            Graphics g = drawParams.Graphics;

            // Note: left and right are base on the orientation on the left side.
            int bottom = rect.Bottom - 1;
            int top    = rect.Top;
            int left   = rect.Left;
            int right  = rect.Right - 1;

            // in the basecolor in the border color is control make it border10
            bool isButtonFace = baseColor == SystemColors.Control;

            DrawCache.PenType penA = isButtonFace ? DrawCache.PenType.Border25DarkColor : DrawCache.PenType.Border10;
            DrawCache.PenType penB = isButtonFace ? DrawCache.PenType.Border50DarkColor : DrawCache.PenType.Mid;
            DrawCache.PenType penC = isButtonFace ? DrawCache.PenType.Border10DarkColor : DrawCache.PenType.Border50;
            DrawCache.PenType penD = isButtonFace ? DrawCache.PenType.Border25DarkColor : DrawCache.PenType.Border25;

            Pen hLPen   = drawParams.GetPen( penA, baseColor );
            Pen hLPen90 = drawParams.GetPen( penB, baseColor );
            Pen hLPen270 = drawParams.GetPen( penC, baseColor );
            Pen hLPen180 = drawParams.GetPen( penD, baseColor );

            bool isSelectedTab = tab == this.SelectedTabItem;

            // see if this is the first tab
            bool drawLeftSpike = false;
            bool drawRightSpike = false;

            // Only the selected tab gets spikes: its side lines grow by a pixel where its visible
            // part starts or ends at the group element's edge.
            if ( isSelectedTab )
            {
                Rectangle tempRect = Rectangle.Intersect( drawParams.Element.Rect, drawParams.Element.Parent.Rect );
                Rectangle tabGroupRect = this.tabGroupUIElement.Rect;

                if ( this.IsVerticalTab )
                {
                    drawLeftSpike = tempRect.Top == tabGroupRect.Top;
                    drawRightSpike = tempRect.Bottom == tabGroupRect.Bottom;
                }
                else
                {
                    drawLeftSpike = tempRect.Left == tabGroupRect.Left;
                    drawRightSpike = tempRect.Right == tabGroupRect.Right;
                }
            }

            // Graphics.Clip returns a copy, which is put back and then disposed below.
            Region oldClip = g.Clip;
            Rectangle invalidRect = drawParams.InvalidRect;

            switch (side)
            {
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:

                    // the bottom row of pixels has to be adjusted to account for selected tab
                    if ( isSelectedTab )
                        bottom--;
                    
                    // Left vertical from bottom to first angle
                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen, left, bottom + 1, left, top + 3 );
                    else
                        DrawLine( g, invalidRect, hLPen, left, bottom, left, top + 3 );

                    // first angle
                    DrawLine( g, invalidRect, hLPen, left, top + 2, left + 2, top );

                    // top bar.
                    DrawLine( g, invalidRect, hLPen, left + 3, top, right - 2, top );

                    // Left vertical from bottom to first angle
                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen90, left + 1, bottom + 1, left + 1, top + 2 );
                    else
                        DrawLine( g, invalidRect, hLPen90, left + 1, bottom, left + 1, top + 2 );

                    // top bar.
                    DrawLine( g, invalidRect, hLPen90, left + 2, top + 1, right - 2, top + 1 );

                    DrawLine( g, invalidRect, hLPen270, right - 1, top + 1, right, top + 2 );


                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen270, right, top + 3, right, bottom + 1 );
                    else
                        DrawLine( g, invalidRect, hLPen270, right, top + 3, right, bottom );

                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen180, right - 1, top + 2, right - 1, bottom + 1 );
                    else
                        DrawLine( g, invalidRect, hLPen180, right - 1, top + 2, right - 1, bottom );

                    break;

                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:

                    // the bottom row of pixels has to be adjusted to account for selected tab
                    if ( isSelectedTab )
                        top++;

                    // Left vertical from bottom to first angle
                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen, left, bottom - 2, left, top - 1 );
                    else
                        DrawLine( g, invalidRect, hLPen, left, bottom - 2, left, top );

                    // Left vertical from bottom to first angle
                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen90, left + 1, top - 1, left + 1, bottom - 1 );
                    else
                        DrawLine( g, invalidRect, hLPen90, left + 1, top, left + 1, bottom - 1 );

                    // bottom bar.
                    DrawLine( g, invalidRect, hLPen180, left + 2, bottom - 1, right - 2, bottom - 1 );

                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen180, right - 1, top - 1, right - 1, bottom - 2 );
                    else
                        DrawLine( g, invalidRect, hLPen180, right - 1, top, right - 1, bottom - 2 );

                    DrawLine( g, invalidRect, hLPen270, left + 2, bottom, right - 3, bottom );

                    DrawLine( g, invalidRect, hLPen270, right - 2, bottom, right, bottom - 2 );

                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen270, right, top - 1, right, bottom - 3 );
                    else
                        DrawLine( g, invalidRect, hLPen270, right, top, right, bottom - 3 );

                    break;

                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:

                    // the bottom row of pixels has to be adjusted to account for selected tab
                    if ( isSelectedTab )
                        right--;

                    // Parallel one pixel line
                    DrawLine( g, invalidRect, hLPen, left, bottom - 2, left, top + 3 );

                    // first angle - save to build with the thicker on lower right side
                    DrawLine( g, invalidRect, hLPen, left, top + 2, left + 2, top );

                    // top bar.

                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen, left + 3, top, right + 1, top );
                    else
                        DrawLine( g, invalidRect, hLPen, left + 3, top, right, top );


                    // Parallel two pixel line
                    DrawLine( g, invalidRect, hLPen90, left + 1, bottom - 2, left + 1, top + 2 );

                    // top bar.

                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen90, left + 2, top + 1, right + 1, top + 1 );
                    else
                        DrawLine( g, invalidRect, hLPen90, left + 2, top + 1, right, top + 1 );


                    // bottom bar.

                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen270, left + 2, bottom, right + 1, bottom );
                    else
                        DrawLine( g, invalidRect, hLPen270, left + 2, bottom, right, bottom );

                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen180, left + 1, bottom - 1, right + 1, bottom - 1 );
                    else
                        DrawLine( g, invalidRect, hLPen180, left + 1, bottom - 1, right, bottom - 1 );

                    break;

                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:

                    // the bottom row of pixels has to be adjusted to account for selected tab
                    if ( isSelectedTab )
                        left++;

                    // Parallel one pixel line
                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen, left - 1, top, right - 3, top );
                    else
                        DrawLine( g, invalidRect, hLPen, left, top, right - 3, top );

                    // second angle
                    DrawLine( g, invalidRect, hLPen, right - 2, top, right - 1, top + 1 );

                    // Parallel one pixel line
                    if ( drawLeftSpike )
                        DrawLine( g, invalidRect, hLPen90, left - 1, top + 1, right - 2, top + 1 );
                    else
                        DrawLine( g, invalidRect, hLPen90, left, top + 1, right - 2, top + 1 );


                    // bottom bar.
                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen180, left - 1, bottom - 1, right - 2, bottom - 1 );
                    else
                        DrawLine( g, invalidRect, hLPen180, left, bottom - 1, right - 2, bottom - 1 );

                    // right bar.
                    DrawLine( g, invalidRect, hLPen180, right - 1, bottom - 2, right - 1, top + 2 );

                    // Build the outside
                    if ( drawRightSpike )
                        DrawLine( g, invalidRect, hLPen270, left - 1, bottom, right - 3, bottom );
                    else
                        DrawLine( g, invalidRect, hLPen270, left, bottom, right - 3, bottom );
                    
                    // Build the outside
                    DrawLine( g, invalidRect, hLPen270, right - 2, bottom, right, bottom - 2 );

                    DrawLine( g, invalidRect, hLPen270, right, top + 2, right, bottom - 3 );

                    break;
            }

            // reset the old clipping region and dispose of ours
            g.Clip = oldClip;
            oldClip.Dispose();
        }

        private void DrawLine( Graphics g, Rectangle invalidRect, Pen pen, int ptX, int ptY, int ptX2, int ptY2)
        {
            int minX = Math.Min(ptX, ptX2);
            int minY = Math.Min(ptY, ptY2 );
            int maxX = Math.Max(ptX, ptX2);
            int maxY = Math.Max(ptY, ptY2 );

            Rectangle rect = Rectangle.FromLTRB( minX, minY, maxX, maxY );
            // Lines outside the invalid area are skipped. The end point tests catch a line with an
            // end inside the invalid rectangle even when its zero-thickness bounds lie on the
            // rectangle's top or left edge, where IntersectsWith reports no overlap.
            if ( invalidRect.Contains(ptX, ptY) || invalidRect.Contains(ptX2, ptY2) ||
                invalidRect.IntersectsWith( rect ))
                g.DrawLine( pen, ptX, ptY, ptX2, ptY2 );
        }
        #endregion DrawPropertyTab

        #region ElementCaptureAborted
        internal void ElementCaptureAborted(UIElement element)
        {

            if ( this.skipCaptureNotification )
                return;

            // Losing the capture before the mouse left the drag rectangle only drops the pending
            // drag.
            if ( this.isDragPending )
            {
                this.isDragPending = false;
                return;
            }

            if ( this.IsDragging )
            {
                this.CancelDrag();
            }
        }
        #endregion ElementCaptureAborted

        #region GetLastTabThatCanFit

        /// <summary>
        /// Walks from startIndex, forward or back, adding extents until the next tab would
        /// overflow, and returns the last enabled tab reached. The first enabled tab is always
        /// accepted, even when wider than the area. Disabled tabs take up space but are never
        /// returned. Returns null when no enabled tab is reached.
        /// </summary>
        private ITabItem GetLastTabThatCanFit(int startIndex, bool forward)
        {
            Size area = this.GetTabArea();
            int spacing = this.InterTabSpacingResolved;
            bool isVertical = this.IsVerticalTab;

            int usedSpace = 0;
            ITabItem lastTabThatFit = null;

            for (int i = startIndex; forward ? i < this.tabProvider.Tabs.Count : i >= 0; i = forward ? i + 1 : i - 1)
            {
                ITabItem tab = this.tabProvider.Tabs[i] as ITabItem;

                // skip tabs that are not visible
                if (!tab.Visible)
                    continue;

                TabItemMetrics metrics = this.GetTabItemMetrics(tab);

                if (lastTabThatFit != null && 
                  ((!isVertical && area.Width < usedSpace + metrics.DisplaySize.Width) ||
                  (isVertical && area.Height < usedSpace + metrics.DisplaySize.Height)))
                {
                    break;
                }

                // if the tab is not disabled set it to the last tab that fit
                if (tab.Enabled)
                    lastTabThatFit = tab;

                if (isVertical)
                    usedSpace += metrics.DisplaySize.Height;
                else
                    usedSpace += metrics.DisplaySize.Width;

                if (lastTabThatFit != null && 
                    (!isVertical && (area.Width <= usedSpace ) ||
                    ( isVertical && area.Height <= usedSpace)) )
                {
                    break;
                }

                usedSpace += spacing;
            }

            return lastTabThatFit;
        }

        #endregion GetLastTabThatCanFit

        #region GetImageList

        /// <summary>
        /// Returns the image list associated with the specified tab.
        /// </summary>
        protected internal virtual System.Windows.Forms.ImageList GetImageList(ITabItem tab)
        {
            return this.tabProvider.ImageList;
        }
        #endregion GetImageList

        #region GetImageColorMapTable

        protected internal virtual ColorMap[] GetImageColorMapTable(ITabItem tab, object appearanceImage)
        {
            // if there is no appearance image return null
            if (appearanceImage == null)
                return null;

            // Images taken from the image list (any appearance image that isn't an Image) use the
            // list's transparent color when it has one. Color.Transparent means no remapping.
            Color transparentColor = this.tabProvider.ImageTransparentColor;

            // images from the image list use the image list's transparent color
            if ( this.tabProvider.ImageList != null &&
                !( appearanceImage is Image ) &&
                this.tabProvider.ImageList.TransparentColor != Color.Transparent )
                transparentColor = this.tabProvider.ImageList.TransparentColor;

            if ( transparentColor == Color.Transparent )
                return null;

            // map the transparent color to transparent
            ColorMap colorMap = new ColorMap();
            colorMap.NewColor = Color.Transparent;
            colorMap.OldColor = transparentColor;

            return new ColorMap[] { colorMap };
        }
        #endregion GetImageColorMapTable

        #region GetTabItemOnRelativePageHelper
        private ITabItem GetTabItemOnRelativePageHelper(ITabItem tab, bool nextPage, bool wrap)
        {
            this.VerifyMetrics();

            // first handle multi-row layouts
            if (this.IsMultiRowTabStyle)
            {
                if (this.TabRowCount < 2)
                    return null;

                // get the row and position for the current tab
                int currRows = this.GetTabItemRowNumber(tab);
                if (currRows < 1)
                    return null;

                int pos = this.GetPositionInRow(tab);

                // Example with 5 rows and 2 visible. Next page goes from row 2 to row 4. From row
                // 4 it goes to row 5, or with wrap to 4 + 2 - 5 = 1. From row 5 without wrap there
                // is none. Previous page from row 1 with wrap goes to 1 + 5 - 2 = 4.
                if (nextPage)
                {
                    // if we have enough rows just add the visible rows
                    if (currRows + this.VisibleTabRowCount <= this.TabRowCount)
                    {
                        // make it the first visible row on next page
                        currRows += this.VisibleTabRowCount;
                    }
                    else
                    {
                        // if the tab is on one of the last bank of rows set to the last row
                        if (!wrap)
                        {
                            if (currRows < this.TabRowCount)
                                currRows = this.TabRowCount;
                            
                            // otherwise return null
                            else
                                return null;
                        }

                        // must wrap so add the visible rows 
                        // less the total rows
                        else
                            currRows = currRows + this.VisibleTabRowCount - this.TabRowCount;
                    }
                }
                else // ( previousPage )
                {
                    // if we have rows available then the new row is the first visible rows
                    // above the current row number
                    if (currRows > this.VisibleTabRowCount)
                        currRows -= this.VisibleTabRowCount;
                    else
                    {
                        // if we are on the first available bank of rows then
                        // set to the first row
                        if (!wrap)
                        {
                            if (currRows > 1)
                                currRows = 1;
                            
                            // if we are already on the first row then return null
                            else
                                return null;
                        }

                        // must wrap so take the current row and subtract the visible rows less the 
                        // total rows
                        else
                            currRows = currRows + this.TabRowCount - this.VisibleTabRowCount;
                    }
                }

                // return the tab item at the same position
                return this.GetTabItemAtPosition(pos, currRows, true);
            }

            ITabItem calculatedTabItem = null;

            // For single row tab styles we need to cycle through all the tabs and figure out which on fits 
            // the scroll direction.
            if (nextPage)
            {
                // In a single row, the last tab fully in view is the next page's tab. If that is
                // the current tab, the page is measured again starting after it.
                calculatedTabItem = this.GetLastTabItemInView(true);

                // if the last tab item to fit is the same then back up
                // until we get one that fits
                if (calculatedTabItem != null)
                {
                    // if the calculated item is after the current pages last tab 
                    // we need to get the first item on the next page, which is the last tab we can see 
                    // with the next tab after it.
                    if (calculatedTabItem != tab)
                    {
                        if (!calculatedTabItem.Enabled)
                            calculatedTabItem = this.GetNextSelectableTabItem(calculatedTabItem);
                    }
                    else if (calculatedTabItem == tab)
                        calculatedTabItem = this.GetLastTabThatCanFit(calculatedTabItem.Index + 1, true);
                }

                if (calculatedTabItem == tab || calculatedTabItem == null)
                {
                    if (wrap)
                        calculatedTabItem = this.FirstSelectableTabItem;
                }
            }
            else
            {
                // Previous page in a single row is the first displayed tab. If that is the current
                // tab, it is the furthest tab back that still fits before it.
                calculatedTabItem = this.FirstDisplayedTabItem;
                if (calculatedTabItem != null)
                {


                    // if the calculated item is before the current pages tab, then we need to get the
                    // first tab on the previous page which is the last tab we can see with the
                    // first tab on the current page before it.
                    if (calculatedTabItem != tab)
                    {
                        if (!calculatedTabItem.Enabled)
                            calculatedTabItem = this.GetPreviousSelectableTabItem(calculatedTabItem);
                    }
                    else if (tab == calculatedTabItem)
                        calculatedTabItem = this.GetLastTabThatCanFit(calculatedTabItem.Index - 1, false);
                }

                if (calculatedTabItem == tab || calculatedTabItem == null)
                {
                    if (wrap)
                        calculatedTabItem = this.LastSelectableTabItem;
                }
            }

            return calculatedTabItem;
        }
        #endregion GetTabItemOnRelativePageHelper

        #region GetTabItemUIElement

        /// <summary>
        /// The previous element is reused when it is of the right type and not disposed.
        /// </summary>
        protected internal virtual UIElement GetTabItemUIElement(ITabItem tab, UIElement parentElement, UIElement previousElement, TabState state)
        {
            if (this.StyleResolved == TabStyle.StateButtons)
            {
                TabItemButtonUIElement element = previousElement as TabItemButtonUIElement;

                if (element == null || element.Disposed)
                    element = new TabItemButtonUIElement(parentElement, tab, this);
                else
                    element.TabItem = tab;
                return element;
            }
				
            TabItemUIElement tabItemElement = previousElement as TabItemUIElement;

            if (tabItemElement == null || tabItemElement.Disposed)
                tabItemElement = new TabItemUIElement(parentElement, tab, this);
            else
                tabItemElement.TabItem = tab;

            return tabItemElement;
        }
        #endregion GetTabItemUIElement

        #region GetTabItemUIElementType

        protected internal virtual Type GetTabItemUIElementType(ITabItem tab)
        {
            if (this.StyleResolved == TabStyle.StateButtons)
                return typeof(TabItemButtonUIElement);
			
            return typeof(TabItemUIElement);
        }
        #endregion GetTabItemUIElementType

        #region IsScrollButtonNeeded()
        protected internal virtual bool IsScrollButtonNeeded()
        {
            this.VerifyMetrics();
            return this.cachedScrollButtonsRequired;
        }
        #endregion IsScrollButtonNeeded()

        #region MouseEnterTab

        /// <summary>
        /// Called when the mouse enters the tabs area.
        /// </summary>
        /// <param name="tab"></param>
        protected internal virtual void MouseEnterTab(ITabItem tab)
        {
            this.SetHotTrackTabItem( tab );
        }
        #endregion MouseEnterTab

        #region MouseLeaveTab

        /// <summary>
        /// Called when the mouse leaves the tabs area.
        /// </summary>
        /// <param name="tab"></param>
        protected internal virtual void MouseLeaveTab(ITabItem tab)
        {
            this.SetHotTrackTabItem( null );
        }
        #endregion MouseLeaveTab

        #region MouseDownTab

        protected internal virtual bool MouseDownTab( UIElement element, ITabItem tab, MouseEventArgs e )
        {
            return false;
        }
        #endregion MouseDownTab

        #region AfterMouseDownTab

        /// <summary>
        /// Called after a tab has processed a mouse down. Starts a pending drag of the tab when the tab
        /// and the tab provider allow tabs to be moved.
        /// </summary>
        /// <param name="element">The element of the tab that was pressed.</param>
        /// <param name="tab">The tab that was pressed.</param>
        /// <param name="e">The mouse event data, in client coordinates of the control.</param>
        /// <returns>True if the mouse down has been handled and the element has captured the mouse.</returns>
        /// <remarks>
        /// <p class="body">The drag itself starts in <see cref="MouseMoveTab"/> once the mouse leaves the 
        /// system drag rectangle around the point where it was pressed.</p>
        /// </remarks>
        protected internal virtual bool AfterMouseDownTab( UIElement element, ITabItem tab, MouseEventArgs e )
        {
            this.isDragPending = false;

            if ( e.Button != MouseButtons.Left )
                return false;

            if ( !tab.AllowMoving || !this.tabProvider.AllowTabMoving || this.IsDragging )
                return false;

            ControlUIElementBase controlElement = element.ControlElement;

            if ( element.Disposed || controlElement == null )
                return false;

            // the drag starts once the mouse leaves this rectangle
            Size dragSize = SystemInformation.DragSize;

            // Example: a 4 × 4 drag size pressed at (100, 50) gives (98, 48, 4, 4).
            this.dragBounds = new Rectangle( e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, 
                                             dragSize.Width, dragSize.Height );

            // the drag indicator is placed at the mouse position plus this offset so the 
            // image of the tab keeps the point where it was pressed under the mouse
            Rectangle rect = element.Rect;
            this.dragTabOffset = new Point( rect.X - e.X, rect.Y - e.Y );

            this.isDragPending = true;

            // state buttons take the capture themselves when they are pressed
            if ( this.StyleResolved == TabStyle.StateButtons )
                return false;

            controlElement.CaptureMouseForElement( element );

            return true;
        }
        #endregion AfterMouseDownTab

        #region MouseHoverTab

        protected internal virtual void MouseHoverTab( UIElement element, ITabItem tab, bool isAllTextRendered )
        {

        }
        #endregion MouseHoverTab
        #region MouseMoveTab

        protected internal virtual void MouseMoveTab( UIElement element, ITabItem tab, MouseEventArgs e )
        {
            if ( this.isDragPending && tab != null && tab.AllowMoving &&
                element.ControlElement.ElementWithMouseCapture == element )
            {
                if ( !this.dragBounds.Contains( e.X, e.Y ) )
                {
                    // we are out of our drag rect so start a drag operation if it is a valid drag start
                    this.isDragPending = false;

                    // IsInitiatingDrag is read while the drag image is drawn; PropertyPage2003
                    // turns on anti-aliasing for it.
                    this.isStartingDrag = true;
                    try
                    {
                        if ( this.DragManager.StartDrag( this.dragTabOffset, tab, element ) )
                        {
                            // Moving the capture to the group makes the tab element lose it. This
                            // flag keeps ElementCaptureAborted from cancelling the drag that is
                            // just starting.
                            this.skipCaptureNotification = true;

                            try
                            {
                                element.ControlElement.CaptureMouseForElement( this.tabGroupUIElement );
                            }
                            finally
                            {
                                this.skipCaptureNotification = false;
                            }
				
							// If the capture could not be set up
							// then we should just cancel everything
							if ( this.tabGroupUIElement.ControlElement.ElementWithMouseCapture != this.tabGroupUIElement )
							{
								this.CancelDrag();
							}
							else
							{
								this.SetHotTrackTabItem( null );
				
								// make sure the UIElements get recreated
								if ( this.tabGroupUIElement != null )
									this.tabGroupUIElement.DirtyChildElements( true );
							}
                        }
                        else
                        {
                            // If the button style is stateful buttons then we don't need to change
                            // the capture mode.
                            // 
                            if ( this.StyleResolved != TabStyle.StateButtons )
                                element.ControlElement.TerminateCapture();
                        }
                    }
                    finally
                    {
                        this.isStartingDrag = false;
                    }
                }
            }
        }
        #endregion MouseMoveTab

        #region MouseUpTab
        protected internal virtual bool MouseUpTab( UIElement element, ITabItem tab, MouseEventArgs e )
        {
            return false;
        }
        #endregion MouseUpTab
        #region DoubleClickTab
        protected internal virtual void DoubleClickTab( UIElement element, ITabItem tab )
        {
        }
        #endregion TabDoubleClicked

        #region ClickTab
        protected internal virtual void ClickTab( UIElement element, ITabItem tab )
        {
        }
        #endregion ClickTab

        #region MouseMoveTabGroup
        protected internal virtual void MouseMoveTabGroup(MouseEventArgs e)
        {
            if ( this.IsDragging )
                this.DragManager.ProcessMouseMove( e );
        }
        #endregion MouseMoveTabGroup

        #region MouseUpTabGroup
        protected internal virtual bool MouseUpTabGroup(MouseEventArgs e)
        {
            if ( !this.IsDragging )
                return false;

            this.DragManager.ProcessDrop();

            // make sure the UIElements get recreated
            if ( this.tabGroupUIElement != null )
                this.tabGroupUIElement.DirtyChildElements( true );

            return true;
        }
        #endregion MouseUpTabGroup
        #region ResolveCloseButtonAppearance
        protected internal virtual void ResolveCloseButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
        {
            this.tabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);		
        }
        #endregion ResolveCloseButtonAppearance

        #region ResolveImageAndTextAlignment
        /// <summary>
        /// Called to resolve the appearance of the scroll buttons.
        /// </summary>
        /// <param name="appearance">An uninitialized AppearanceData struct that should be used to return the appearance.</param>
        /// <param name="requestedProps">A reference to a structure that specifies which appearance properties are needed.  Before returning the resolved appearance, the implementation should decrement this value so the runtime no longer tries to resolved those appearance properties.</param>
        protected internal virtual void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.tabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);
        }
        #endregion ResolveImageAndTextAlignment

        #region ResolveScrollTrackAppearance

        protected virtual void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            TabManager tabManager = this;
            tabManager.tabProvider.ResolveScrollTrackAppearance( ref appearance, ref requestedProps );

            // if the did not provide a back color set transparent so we don't draw an edge)
            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
                ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

        }
        #endregion ResolveScrollTrackAppearance

        #region ResolveScrollThumbAppearance
        protected virtual void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // resolve the button appearances using the same comparer used by the scroll buttons
            this.ResolveScrollButtonAppearance( ref appearance, ref requestedProps );
        }
        #endregion ResolveScrollThumbAppearance

        #region ResolveScrollBarAppearance
        protected virtual void ResolveScrollBarAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // if the did not provide a back color set transparent so we don't draw an edge)
            if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
                ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
            {
                appearance.BackColor = Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }
        #endregion ResolveScrollBarAppearance
        #region SelectTabHeightIncrease
        protected internal virtual int SelectTabHeightIncrease
        {
            get
            {
                if (this.StyleResolved == TabStyle.PropertyPage || this.StyleResolved == TabStyle.PropertyPageSelected )
                    return 2;

                return 0;

            }
        }
        #endregion SelectTabHeightIncrease

        #region SelectedTabOverlapBefore
        /// <summary>
        /// Selected tab overlap..
        /// </summary>
        protected internal virtual int SelectedTabOverlapBefore
        {
            get
            {
                switch ( this.StyleResolved )
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:

                        return 2;

                    default:

                        return 0;
                }
            }
        }
        #endregion SelectedTabOverlapBefore

        #region SelectedTabOverlapAfter
        /// <summary>
        /// Selected tab overlap.
        /// </summary>
        protected internal virtual int SelectedTabOverlapAfter
        {
            get
            {
                switch ( this.StyleResolved )
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:

                        return 2;

                    default:

                        return 0;
                }
            }
        }
        #endregion SelectedTabOverlapAfter

        #region SpaceBeforeTabs
        /// <summary>
        /// Space before tabs.
        /// </summary>
    
        protected internal virtual int SpaceBeforeTabs
        {
            // This and SpaceAfterTabs come off the row extent available to the tabs in
            // CalculateAllMetrics.
            get
            {
                switch ( this.StyleResolved )
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:

                        return 2;

                    case TabStyle.Flat:

                        return 2;

                    case TabStyle.VisualStudio:
                        if (this.tabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowJustified)
                            return 3;
                        else
                            return 4;

                    case TabStyle.PropertyPageFlat:

                        return 2;

                    case TabStyle.PropertyPage2003:

                        return 2;

                    case TabStyle.StateButtons:
                    case TabStyle.Wizard:
                    case TabStyle.Excel:
                    default:

                        return 0;
                }
            }
        }
        #endregion SpaceBeforeTabs

        #region SpaceAfterTabs
        /// <summary>
        /// Space after tabs.
        /// </summary>
        protected internal virtual int SpaceAfterTabs
        {
            get
            {
                switch ( this.StyleResolved )
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:

                        return 2;

                    case TabStyle.Flat:

                        return 2;

                    case TabStyle.PropertyPageFlat:

                        return 2;

                    case TabStyle.PropertyPage2003:
                        return 1;

                    case TabStyle.StateButtons:
                    case TabStyle.Wizard:
                        return 0;

                    case TabStyle.VisualStudio:
                        if (this.tabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowJustified)
                            return 2;

                        break;
                    

                }

                return 0;
            }
        }
        #endregion SpaceAfterTabs

        #region Spin
        protected internal virtual void Spin( ScrollButton direction, SpinButtonTypes spinButtonType )
        {
            ScrollType scrollType = GetScrollType( direction, spinButtonType );
            
            this.ScrollTabs( scrollType, 1 );
        }
        #endregion Spin
        #region TabClick
        protected internal virtual void TabClick( ITabItem tab ) 
        {
            if (tab == null)
                return;

            if (tab != this.SelectedTabItem)
            {
                this.SelectedTabItem = tab;
            }
            else
            {
                // Clicking the tab that is already selected repaints it and scrolls it back into
                // view if needed.
                this.DirtyTabItem(tab, true, false, false);
                this.RepositionTabAfterSelection();
            }
        }
        #endregion TabClick

        #region TabLineHeight

        /// <summary>
        /// Returns the thickness (e.g. height for horizontal tabs) to use for the line under the selected tab.
        /// </summary>
        protected internal virtual int TabLineHeight
        {
            get
            {
                switch (this.StyleResolved)
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:
                        return 2;

                    case TabStyle.Flat:
                        return 1;

                    case TabStyle.StateButtons:
						return 0;

                    case TabStyle.PropertyPageFlat:
                        return 1;

                    case TabStyle.PropertyPage2003:
						return 1;

                    default:
                        return 1;
                }
            }

        }
        #endregion TabLineHeight

        #region VerifyAllItemsInView()

        /// <summary>
        /// When every tab fits, any scrolling is undone by showing the tabs from the first visible
        /// one.
        /// </summary>
        protected void VerifyAllItemsInView()
        {
            // if there are no visible items we don't have to populate the first displayed tab
            if ( this.tabProvider.VisibleTabsCount == 0 )
                return;

            this.VerifyMetrics();

            // get a reference to the size of the tab area and
            // the required area for all items
            Size tabArea = this.GetTabArea();
            Size requiredArea = this.cachedRequiredTabAreaSize;

            bool isVertical = this.IsVerticalTab;

            // if the required area is smaller then the total
            // then just let the first item be selected
            if ( isVertical && tabArea.Height >= requiredArea.Height)
            {
                this.FirstDisplayedTabItem = this.FirstVisibleTabItem;

                return;
            }

            if ( !isVertical && tabArea.Width >= requiredArea.Width )
            {
                this.FirstDisplayedTabItem = this.FirstVisibleTabItem;
            }
        }
        #endregion VerifyAllItemsInView()

        #region VerifyMetrics
        /// <summary>
        /// Brings the cached layout up to date. A full calculation runs when the metrics were
        /// dirtied (metricsVersion moved past tabAreaSizeVersion) or the provider's
        /// MaxAvailableTabAreaSize changed. Otherwise it runs only when the visible tab count
        /// changed or the tab list was dirtied. Nested calls made while a calculation is under way
        /// return at once.
        /// </summary>
        protected void VerifyMetrics()
        {
            // make sure we don't have recursive calls coming from SwapSelectedRow
            if ( this.inVerifyMetrics )
                return;

            this.inVerifyMetrics = true;

            try
            {
                // make sure the first displayed tab is still valid
                this.VerifyFirstDisplayedTabItem();

                // Dirty with dirtyAllMetrics bumps metricsVersion, so any mismatch means every tab
                // has to be measured again.
                if (this.tabAreaSizeVersion != this.metricsVersion ||
                    this.cachedMaxAvailableSize != this.tabProvider.MaxAvailableTabAreaSize)
                {
                    this.cachedVisibleTabCount = this.tabProvider.VisibleTabsCount;

                    this.CalculateAllMetrics();

                    // Row numbers change with the layout, so in multi-row styles the first
                    // displayed tab is checked again against the new rows.
                    if (this.IsMultiRowTabStyle)
                        this.VerifyFirstDisplayedTabItem();
                    
                    this.InitializeScrollBar();
                }
                else
                {
                    int currentVisCount = this.tabProvider.VisibleTabsCount;
                    
                    if (currentVisCount != this.cachedVisibleTabCount ||
                        this.tabListDirty)
                    {
                        this.cachedVisibleTabCount = currentVisCount;

                        this.CalculateAllMetrics();

                        if ( this.IsMultiRowTabStyle )
                            this.VerifyFirstDisplayedTabItem();
                    
                        this.InitializeScrollBar();
                    }
                }
            }
            finally
            {
                this.inVerifyMetrics = false;
            }

            // This runs after the guard is cleared. Work done after the calculation can dirty the
            // tab list again: InitializeFirstDisplayedTabItem calls Dirty when the scroll buttons
            // appear or go away. This extra pass picks that up.
            if ( this.tabListDirty )
                this.VerifyMetrics();
        }
        #endregion VerifyMetrics
        #endregion Protected/Internal Methods

        #region Private Methods

        #region AddTabBorders

        private Size AddTabBorders( ITabItem tab, Size size, UIElementBorderWidths borders )
        {
            Border3DSide sides = this.TabBorderSides;

            if ( ( sides & Border3DSide.Left ) != 0 )
                size.Width += borders.Left;
		
            if ( ( sides & Border3DSide.Right ) != 0 )
                size.Width += borders.Right;
			
            if ( ( sides & Border3DSide.Top ) != 0 )
                size.Height += borders.Top;

            if ( ( sides & Border3DSide.Bottom ) != 0 )
                size.Height += borders.Bottom;

            return size;
        }
        #endregion AddTabBorders

        #region AdjustTabsProportionally

        /// <summary>
        /// Proportionally increases or descreases the size adjustments so that the total adjustment is accounted for.
        /// </summary>
        /// <param name="tabs">The list of tabs being adjusted.</param>
        /// <param name="startIndex">The collection index of the tabs collection at which the adjustments start.</param>
        /// <param name="tabsToAdjust">The number of tabs to process.</param>
        /// <param name="vertical">Whether or not the tabs are in a vertical tab area.</param>
        /// <param name="adjustment">The total amount to increase or decrease by.</param>
        /// <param name="expanding">Whether or not the tabs are being expanded or compressed.</param>
        /// <returns>The amount of the adjustment so far.</returns>
        private int AdjustTabsProportionally(IList tabs, int startIndex, int tabsToAdjust, 
                                                bool vertical, int adjustment, bool expanding)
        {
            TabItemMetrics metrics;
            int tabsSkipped = 0;
            int count = 0;
            int actualTabSide;
            int absoluteAdjustment = 0;
            int newTotalTabCount = tabs.Count;
            int minTabExtent = this.MinTabWidthResolved;

            for (int i = startIndex; i < newTotalTabCount; i++)
            {
                if ( ((ITabItem)tabs[i]).Visible )
                {
                    metrics = this.GetTabItemMetrics( tabs[i]as ITabItem );

                    // based on the orientation set the temp tab extent
                    actualTabSide = vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;

                    // Each tab takes the remaining adjustment divided by the tabs still to adjust,
                    // so the remainder of integer division lands on the later tabs. Example: +10
                    // over 3 tabs gives 3, then 7 / 2 = 3, then 4.
                    count = adjustment / (tabsToAdjust - tabsSkipped);

                    actualTabSide += count;

                    // A tab pushed below the minimum keeps the minimum. The pixels it couldn't
                    // give up stay in the adjustment for the tabs after it.
                    if (actualTabSide < minTabExtent)
                    {
                        count += minTabExtent - actualTabSide;
                        actualTabSide += minTabExtent - actualTabSide;
                    }

                    if( vertical )
                        metrics.DisplaySize.Height = actualTabSide;
                    else
                        metrics.DisplaySize.Width = actualTabSide;

                    absoluteAdjustment += count;
                    adjustment -= count;
                    tabsSkipped++;

                    if ( tabsSkipped == tabsToAdjust || adjustment == 0 )
                        return absoluteAdjustment;

                    // Stops once the remaining adjustment changes sign, which the minimum clamp
                    // can cause while narrowing.
                    if ( expanding )
                    {
                        if ( adjustment < 0 )
                            return absoluteAdjustment;
                    }
                    else if ( adjustment > 0 )
                        return absoluteAdjustment;
                }
            }

            return absoluteAdjustment;
        }
        #endregion AdjustTabsProportionally

        #region BaseBorderStyle
        internal UIElementBorderStyle BaseBorderStyle
        {
            get
            {
                switch (this.StyleResolved)
                {
                    case TabStyle.PropertyPage:
                    case TabStyle.PropertyPageSelected:
                    case TabStyle.StateButtons:
                        return UIElementBorderStyle.Raised;

                    case TabStyle.VisualStudio:
                        return UIElementBorderStyle.RaisedSoft; 

                    case TabStyle.Flat:
                    case TabStyle.Excel:
                    case TabStyle.PropertyPageFlat:
                    case TabStyle.PropertyPage2003:
                        return UIElementBorderStyle.Solid;

                    case TabStyle.Wizard:

                        return UIElementBorderStyle.None;

                    default:
                        return UIElementBorderStyle.Solid;
                }
            }
        }
        #endregion BaseBorderStyle

        #region CalculateAllMetrics

        /// <summary>
        /// Lays out the tabs and caches the results: the size of each tab from its image and text,
        /// the tab rows and the first visible tab of each row, whether scroll buttons are needed,
        /// and the required, available and tab area sizes.
        /// </summary>
        private void CalculateAllMetrics()
        {
            // the properties and helpers used while calculating call VerifyMetrics, 
            // which must not start another calculation in the middle of this one
            bool wasInVerifyMetrics = this.inVerifyMetrics;

            // The previous value is restored rather than cleared. VerifyMetrics calls this with
            // the guard already set, SwapSelectedRow calls it directly, and an outer guard has to
            // survive both.
            this.inVerifyMetrics = true;

            try
            {
                this.CalculateAllMetricsHelper();
            }
            finally
            {
                this.inVerifyMetrics = wasInVerifyMetrics;
            }
        }

        private void CalculateAllMetricsHelper()
        {
            IList tabs = this.tabProvider.Tabs;
            int tabCount = tabs.Count;
            bool vertical = this.IsVerticalTab;
            bool isMultiRow = this.IsMultiRowTabStyle;
            Size maxAvailableSize = this.tabProvider.MaxAvailableTabAreaSize;
            // Hidden tabs take no part in measuring or fitting. LayoutTabItems still walks the
            // full list so that hidden tabs get a row number too.
            ArrayList visibleTabs = new ArrayList();

            for ( int i = 0; i < tabCount; i++ )
            {
                ITabItem tab = tabs[i] as ITabItem;

                if ( tab != null && tab.Visible )
                    visibleTabs.Add( tab );
            }

            // measure the image and text of each tab; the tab rows are at least as thick
            // as a tab with one line of text
            this.cachedBorderWidths = this.CalculateTabBorderWidths();

            // The border widths come first because the natural tab sizes include them. The value
            // returned is the thickness of a tab with one line of text and no image.
            int rowHeight = this.MeasureTabItems( visibleTabs, vertical );

            this.CalculateNaturalTabSizes( visibleTabs );

            foreach ( ITabItem tab in visibleTabs )
            {
                Size totalSize = this.GetTabItemMetrics( tab ).TotalSize;

                rowHeight = Math.Max( rowHeight, vertical ? totalSize.Width : totalSize.Height );
            }

            // an explicit tab height sets the thickness of the rows
            if ( this.tabProvider.TabSize.Height > 0 )
                rowHeight = this.tabProvider.TabSize.Height;

            // Rows are never thinner than MinTabExtent (6). An explicit TabSize.Height overrides
            // the measured thickness but not that floor.
            this.cachedTabRowHeight = Math.Max( rowHeight, MinTabExtent );

            // the borders of some styles depend on the row height
            UIElementBorderWidths borders = this.CalculateTabBorderWidths();

            // Some styles (PropertyPage2003) derive their border widths from cachedTabRowHeight,
            // which only now holds this layout's value. If the borders come out different, the
            // natural sizes are calculated again.
            if ( borders.Left != this.cachedBorderWidths.Left || borders.Right != this.cachedBorderWidths.Right ||
                borders.Top != this.cachedBorderWidths.Top || borders.Bottom != this.cachedBorderWidths.Bottom )
            {
                this.cachedBorderWidths = borders;
                this.CalculateNaturalTabSizes( visibleTabs );
            }

            // the extent of each tab along the row before the row is fitted
            int spacing = this.InterTabSpacingResolved;
            int minExtent = this.MinTabWidthResolved;
            int maxExtent = this.tabProvider.MaxTabWidth;

            foreach ( ITabItem tab in visibleTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );
                int extent = vertical ? metrics.TotalSize.Height : metrics.TotalSize.Width;

                if ( maxExtent > 0 && extent > maxExtent )
                    extent = maxExtent;

                extent = Math.Max( extent, minExtent );

                // OriginalDisplaySize keeps the clamped natural extent, and every layout pass
                // resets DisplaySize from it, so a second pass doesn't start from sizes that were
                // already fitted. Example: a natural extent of 140 with MaxTabWidth 120 and a
                // minimum of 6 becomes 120.
                metrics.OriginalDisplaySize = this.GetOrientedSize( extent, this.cachedTabRowHeight, vertical );
                metrics.DisplaySize = metrics.OriginalDisplaySize;
            }

            // the extent along the rows left for the tabs: the close button, the scroll buttons
            // and the space before and after the tabs come off the available extent. An empty
            // available size leaves the tabs unconstrained.
            Size buttonSize = this.ButtonSize;
            int buttonExtent = vertical ? buttonSize.Height : buttonSize.Width;
            int rowAreaExtent = vertical ? maxAvailableSize.Height : maxAvailableSize.Width;
            bool unconstrained = rowAreaExtent <= 0;
            int spaceAroundTabs = this.SpaceBeforeTabs + this.SpaceAfterTabs;

            if ( this.tabProvider.ShowCloseButton )
                rowAreaExtent -= buttonExtent;

            this.cachedScrollTrackExtent = this.tabProvider.ScrollTrackExtent > 0 ? this.tabProvider.ScrollTrackExtent : DefaultSingleRowScrollTrackExtent;
            // ScrollButtonCount and CalculateScrollButtonAreaSize report nothing while
            // cachedScrollButtonsRequired is false. The flag is set here so the full button area
            // gets measured, and the real value is stored further down. Example for a single row:
            // buttons 17 wide with the NextPrevious types give 2 × 17 = 34, plus the track extent
            // when the Thumb type is included (32 unless ScrollTrackExtent is above 0).
            this.cachedScrollButtonsRequired = true;
            this.CalculateScrollButtonAreaSize( false, this.cachedScrollTrackExtent );

            // single row scroll buttons sit in a row at the end of the tab row; multi-row 
            // scroll buttons are stacked across the rows and take one button's extent
            int scrollButtonsExtent = isMultiRow ? buttonExtent : this.cachedScrollButtonAreaSize.Width;

            DefaultableBoolean showScrollButtons = this.AreScrollButtonsRequired;
            bool scrollButtonsRequired = showScrollButtons == DefaultableBoolean.True;
            // A MaxVisibleTabRows of 0 or less still shows one row.
            int maxVisibleRows = isMultiRow ? Math.Max( 1, this.tabProvider.MaxVisibleTabRows ) : 1;

            int available = -1;

            // -1 marks a row with no limit. Example: an available width of 300, a close button 17
            // wide and the PropertyPage spacing of 2 + 2 give 300 - 17 - 4 = 279. When the scroll
            // buttons are always shown, 34 more comes off, leaving 245.
            if ( !unconstrained )
                available = Math.Max( 0, rowAreaExtent - spaceAroundTabs - ( scrollButtonsRequired ? scrollButtonsExtent : 0 ) );

            // The first layout leaves no room for automatic scroll buttons.
            int requiredExtent = this.LayoutTabItems( tabs, visibleTabs, available, vertical, spacing, minExtent, maxExtent );

            // with automatic scroll buttons they are needed when the tabs don't fit or when 
            // the tabs have been scrolled
            if ( showScrollButtons == DefaultableBoolean.Default && visibleTabs.Count > 0 )
            {
                ITabItem firstDisplayed = this.firstDisplayedTabItem;
                bool isScrolled = false;

                // A first displayed tab that is hidden or no longer in the list doesn't count as
                // scrolled.
                if ( firstDisplayed != null && firstDisplayed.Visible && tabs.Contains( firstDisplayed ) )
                {
                    if ( isMultiRow )
                        isScrolled = this.GetTabItemMetrics( firstDisplayed ).TabRowNumber > 1;
                    else
                        isScrolled = firstDisplayed != visibleTabs[0];
                }

                // The buttons also stay while the tabs are scrolled, even when everything would
                // fit, so the user can scroll back to the start.
                if ( isMultiRow )
                    scrollButtonsRequired = this.cachedTabRowsTotal > maxVisibleRows || isScrolled;
                else
                    scrollButtonsRequired = ( available >= 0 && requiredExtent > available ) || isScrolled;

                // Taking away the buttons' room can change the rows and the tab sizes, so the tabs
                // are laid out again in the narrower extent.
                if ( scrollButtonsRequired && available >= 0 )
                {
                    available = Math.Max( 0, available - scrollButtonsExtent );
                    requiredExtent = this.LayoutTabItems( tabs, visibleTabs, available, vertical, spacing, minExtent, maxExtent );
                }
            }

            // the thickness of the tab area: the visible rows, the line under the tabs and 
            // the extra thickness of the selected tab
            int rowsVisible = Math.Min( this.cachedTabRowsTotal, maxVisibleRows );
            int rows = Math.Max( 1, rowsVisible );
            int tabLineHeight = this.DisplayTabClientEdge ? this.TabLineHeight : 0;
            // Example: two visible rows 22 thick, no inter-row spacing, a tab line of 2 and a
            // selected-tab increase of 2 give 2 × 22 + 0 + 2 + 2 = 48. With no visible tabs, one
            // row is still counted.
            int thickness = rows * this.cachedTabRowHeight + ( rows - 1 ) * this.InterRowSpacingResolved + 
                            tabLineHeight + this.SelectTabHeightIncrease;

            this.cachedTabRowsVisible = rowsVisible;
            this.cachedScrollButtonsRequired = scrollButtonsRequired;

            // multi-row scroll buttons are stacked across the rows; the track fills the rest
            if ( isMultiRow && this.tabProvider.ScrollTrackExtent <= 0 )
                this.cachedScrollTrackExtent = Math.Max( 0, thickness - tabLineHeight - buttonSize.Height * this.ScrollButtonCount );

            // Example for the multi-row track set just before this (only when ScrollTrackExtent is
            // 0 or less): a thickness of 48, a tab line of 2 and two buttons 17 high leave 48 - 2
            // - 34 = 12 for the track. A negative result becomes 0.
            this.CalculateScrollButtonAreaSize( false, this.cachedScrollTrackExtent );

            // the stacked multi-row scroll buttons need their extent across the rows (one row is thinner)
            if ( isMultiRow && scrollButtonsRequired )
                thickness = Math.Max( thickness, tabLineHeight + this.cachedScrollButtonAreaSize.Height );

            int availableExtent = available >= 0 ? available : requiredExtent;
            // With no limit, the tab area is the longest row plus the space before and after the
            // tabs. Otherwise it is the row extent, already less the close button, less any scroll
            // buttons.
            int tabAreaExtent = unconstrained ? requiredExtent + spaceAroundTabs : 
                Math.Max( 0, rowAreaExtent - ( scrollButtonsRequired ? scrollButtonsExtent : 0 ) );

            this.cachedRequiredTabAreaSize = this.GetOrientedSize( requiredExtent, thickness, vertical );
            this.cachedAvailableTabAreaSize = this.GetOrientedSize( availableExtent, thickness, vertical );
            this.cachedTabAreaSize = this.GetOrientedSize( tabAreaExtent, thickness, vertical );

            this.cachedTabCount = tabCount;
            this.cachedMaxAvailableSize = maxAvailableSize;

            // the cached values are valid until the metrics or the tab list are dirtied
            this.tabAreaSizeVersion = this.metricsVersion;
            // Marks the cache valid. Dirty and DirtyTabItem are what set these apart again.
            this.tabListDirty = false;
        }

        #endregion // CalculateAllMetrics

        #region MeasureTabItems

        /// <summary>
        /// Measures the text and the image of each visible tab whose cached sizes are not valid and
        /// returns the thickness of a tab with one line of text and no image.
        /// </summary>
        private int MeasureTabItems( ArrayList visibleTabs, bool vertical )
        {
            Font font = this.MetricsFont;

            if ( font == null )
                font = Control.DefaultFont;

            bool verticalText = this.IsVerticalText;
            bool rotatedText = this.IsRotatedText;
            Control control = null;

            if ( this.tabGroupUIElement != null && !this.tabGroupUIElement.Disposed )
                control = this.tabGroupUIElement.Control;

            Graphics g = DrawUtility.GetCachedGraphics( control );
            Bitmap bitmap = null;

            try
            {
                // measure on a bitmap if no reference graphics could be had
                if ( g == null )
                {
                    // When no cached Graphics is returned, the text is measured on a 1 × 1 bitmap.
                    bitmap = new Bitmap( 1, 1 );
                    g = Graphics.FromImage( bitmap );
                }

                foreach ( ITabItem tab in visibleTabs )
                {
                    TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                    // all the cached sizes are dirty when the metrics version has changed
                    if ( metrics.metricsVersion != this.metricsVersion )
                    {
                        metrics.HasText = DefaultableBoolean.Default;
                        metrics.HasImage = DefaultableBoolean.Default;
                        metrics.metricsVersion = this.metricsVersion;
                    }

                    // Default means "not measured yet". DirtyTabItem and a changed metricsVersion
                    // both reset it to force a new measurement.
                    if ( metrics.HasText == DefaultableBoolean.Default )
                    {
                        string text = tab.Text;

                        if ( text != null && text.Length > 0 )
                        {
                            metrics.TextSize = this.GetTextSize( text, font, g );
                            metrics.HasText = DefaultableBoolean.True;
                        }
                        else
                        {
                            metrics.TextSize = Size.Empty;
                            metrics.HasText = DefaultableBoolean.False;
                        }
                    }

                    if ( metrics.HasImage == DefaultableBoolean.Default )
                    {
                        AppearanceData appearance = new AppearanceData();
                        AppearancePropFlags flags = AppearancePropFlags.Image | 
                            AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;

                        tab.ResolveAppearance( TabState.Normal, ref appearance, ref flags );

                        // the alignments as the tab element translates them for the text orientation
                        HAlign imageHAlign = appearance.ImageHAlign;
                        VAlign imageVAlign = appearance.ImageVAlign;

                        TabManager.TranslateAlignment( ref imageHAlign, ref imageVAlign, verticalText, rotatedText );

                        metrics.ImageHAlign = imageHAlign;
                        metrics.ImageVAlign = imageVAlign;

                        Image image = appearance.GetImage( this.GetImageList( tab ) );

                        metrics.ImageSize = image != null ? this.GetScaledImageSize( image ) : Size.Empty;
                        metrics.HasImage = metrics.ImageSize.Width > 0 && metrics.ImageSize.Height > 0 ? 
                            DefaultableBoolean.True : DefaultableBoolean.False;
                    }
                }

                // a tab with one line of text and no image
                Size lineSize = this.GetTextSize( "Wg", font, g );
                // The sample text pairs a capital with a descender, so its height covers a full
                // line.
                Size lineTabSize;

                if ( this.StyleResolved == TabStyle.StateButtons )
                    lineTabSize = this.GetTabButtonSize( null, Size.Empty, lineSize, ContentAlignment.MiddleLeft );
                else
                    lineTabSize = this.GetTabItemSize( null, Size.Empty, lineSize, ContentAlignment.MiddleLeft );

                return vertical ? lineTabSize.Width : lineTabSize.Height;
            }
            finally
            {
                // Only the fallback Graphics is disposed here. A cached one goes back through
                // ReleaseCachedGraphics.
                if ( bitmap != null )
                {
                    g.Dispose();
                    bitmap.Dispose();
                }
                else if ( g != null )
                    DrawUtility.ReleaseCachedGraphics( g );
            }
        }

        #endregion // MeasureTabItems

        #region GetScaledImageSize

        // Returns the size a tab image is drawn at: its own size, or that size scaled 
        // (keeping its proportions) to the provider's image size as ScaleImages says.
        private Size GetScaledImageSize( Image image )
        {
            Size size;

            // An image that can't report its size counts as no image.
            try
            {
                size = image.Size;
            }
            catch ( Exception )
            {
                return Size.Empty;
            }

            return ImageAndTextUIElement.ScaleImageSize( size, this.tabProvider.ImageSize, this.tabProvider.ScaleImages );
        }

        #endregion // GetScaledImageSize

        #region CalculateNaturalTabSizes

        // Sets the TotalSize of each visible tab: the size it needs for its image and text, 
        // padding and borders.
        private void CalculateNaturalTabSizes( ArrayList visibleTabs )
        {
            foreach ( ITabItem tab in visibleTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                metrics.TotalSize = this.GetTabItemNaturalSize( tab, metrics, true );
            }
        }

        #endregion // CalculateNaturalTabSizes

        #region GetTabItemNaturalSize

        // Returns the size a tab needs for its image and (if includeText is true) its text.
        private Size GetTabItemNaturalSize( ITabItem tab, TabItemMetrics metrics, bool includeText )
        {
            Size imageSize = metrics.HasImage == DefaultableBoolean.True ? metrics.ImageSize : Size.Empty;
            Size textSize = includeText && metrics.HasText == DefaultableBoolean.True ? metrics.TextSize : Size.Empty;
            ContentAlignment alignment = AppearanceData.ContentAlignmentFromHVAlign( metrics.ImageHAlign, metrics.ImageVAlign );

            if ( this.StyleResolved == TabStyle.StateButtons )
                return this.GetTabButtonSize( tab, imageSize, textSize, alignment );

            return this.GetTabItemSize( tab, imageSize, textSize, alignment );
        }

        #endregion // GetTabItemNaturalSize

        #region GetOrientedSize

        // Returns a size from an extent along the tab rows and a thickness across them.
        private Size GetOrientedSize( int extent, int thickness, bool vertical )
        {
            return vertical ? new Size( thickness, extent ) : new Size( extent, thickness );
        }

        #endregion // GetOrientedSize

        #region LayoutTabItems

        /// <summary>
        /// Sets the display size and the row of each tab for the tab layout style and returns the 
        /// extent of the longest row.
        /// </summary>
        /// <param name="tabs">The tabs of the provider.</param>
        /// <param name="visibleTabs">The visible tabs.</param>
        /// <param name="available">The extent along a row available for the tabs, or -1 if it is not limited.</param>
        /// <param name="vertical">Whether the tabs are vertical.</param>
        /// <param name="spacing">The space between two tabs.</param>
        /// <param name="minExtent">The minimum extent of a tab.</param>
        /// <param name="maxExtent">The maximum extent of a tab, 0 for none.</param>
        private int LayoutTabItems( IList tabs, ArrayList visibleTabs, int available, bool vertical, 
                                    int spacing, int minExtent, int maxExtent )
        {
            TabLayoutStyle layoutStyle = this.tabProvider.TabLayoutStyle;
            bool isMultiRow = this.IsMultiRowTabStyle;
            int maxNaturalExtent = 0;
            int fixedExtent = 0;
            int tabsPerRow = 0;

            // start from the extent each tab needs
            foreach ( ITabItem tab in visibleTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                // Each layout starts from the natural extents, so the second layout in
                // CalculateAllMetrics isn't affected by the first one's fitting.
                metrics.DisplaySize = metrics.OriginalDisplaySize;

                maxNaturalExtent = Math.Max( maxNaturalExtent, vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width );
            }

            switch ( layoutStyle )
            {
                case TabLayoutStyle.SingleRowFixed:
                case TabLayoutStyle.MultiRowFixed:

                    // all tabs as wide as the tab size or as the widest tab
                    fixedExtent = this.tabProvider.TabSize.Width > 0 ? this.tabProvider.TabSize.Width : maxNaturalExtent;
                    fixedExtent = Math.Max( fixedExtent, minExtent );
                    break;

                case TabLayoutStyle.SingleRowTabsPerRow:
                case TabLayoutStyle.MultiRowTabsPerRow:

                    // a row holds TabsPerRow tabs of equal width
                    tabsPerRow = Math.Max( 1, this.tabProvider.TabsPerRow );

                    // Example: 245 available, 4 tabs per row and no spacing give (245 - 0) / 4 =
                    // 61. The pixel lost to integer division stays empty. With no limit, every tab
                    // gets the widest natural extent.
                    if ( available >= 0 )
                        fixedExtent = ( available - ( tabsPerRow - 1 ) * spacing ) / tabsPerRow;
                    else
                        fixedExtent = maxNaturalExtent;

                    fixedExtent = Math.Max( fixedExtent, minExtent );
                    break;

                case TabLayoutStyle.SingleRowCompressed:

                    this.CalculateCompressedExtents( visibleTabs, available, vertical, spacing, minExtent, maxExtent );
                    break;
            }

            // cachedFixedSize stays empty for the layout styles that size each tab on its own.
            this.cachedFixedSize = fixedExtent > 0 ? this.GetOrientedSize( fixedExtent, this.cachedTabRowHeight, vertical ) : Size.Empty;

            if ( fixedExtent > 0 )
            {
                foreach ( ITabItem tab in visibleTabs )
                {
                    TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                    metrics.DisplaySize = this.cachedFixedSize;
                }
            }

            // break the tabs into rows
            ArrayList firstTabsOnRows = this.FirstVisibleTabsOnRowArray;
            ArrayList rowTabCounts = new ArrayList();
            ArrayList rowExtents = new ArrayList();
            int row = 0;
            int rowExtent = 0;
            int tabsInRow = 0;

            // The array is rebuilt in step with the row numbers. GetFirstVisibleTabOnRow and
            // GetLastVisibleTabOnRow read it.
            firstTabsOnRows.Clear();

            for ( int i = 0; i < tabs.Count; i++ )
            {
                ITabItem tab = tabs[i] as ITabItem;

                if ( tab == null )
                    continue;

                TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                // A hidden tab gets the current row (at least 1) and an empty size, so row lookups
                // on it still return a valid row.
                if ( !tab.Visible )
                {
                    metrics.TabRowNumber = Math.Max( 1, row );
                    metrics.DisplaySize = Size.Empty;
                    continue;
                }

                int extent = vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;
                bool startRow = row == 0;

                // Only multi-row styles break rows. A new row always takes its first tab, even one
                // wider than the available extent, so no row is ever empty.
                if ( !startRow && isMultiRow )
                {
                    if ( tabsPerRow > 0 )
                        startRow = tabsInRow >= tabsPerRow;
                    else if ( available >= 0 )
                        startRow = rowExtent + spacing + extent > available;
                }

                if ( startRow )
                {
                    if ( row > 0 )
                    {
                        rowTabCounts.Add( tabsInRow );
                        rowExtents.Add( rowExtent );
                    }

                    row++;
                    rowExtent = 0;
                    tabsInRow = 0;
                    firstTabsOnRows.Add( tab );
                }
                else
                    rowExtent += spacing;

                rowExtent += extent;
                tabsInRow++;
                metrics.TabRowNumber = row;
            }

            // Closes the last row. With no visible tabs, row stays 0 and TabRowCount reports 0.
            if ( row > 0 )
            {
                rowTabCounts.Add( tabsInRow );
                rowExtents.Add( rowExtent );
            }

            // fit the rows to the available extent
            if ( available >= 0 && row > 0 )
            {
                switch ( layoutStyle )
                {
                    // The adjustment is negative when the row is too long, so justified tabs are
                    // narrowed as well as widened.
                    case TabLayoutStyle.SingleRowJustified:

                        // widen or narrow the tabs to fill the row
                        this.FitTabRow( tabs, tabs.IndexOf( firstTabsOnRows[0] ), (int)rowTabCounts[0], 
                                        available - (int)rowExtents[0], vertical, maxExtent );
                        break;

                    case TabLayoutStyle.SingleRowSizeToFit:

                        // narrow the widest tabs until the row fits
                        this.CompressWidestTabs( visibleTabs, available, vertical, spacing, minExtent );
                        break;

                    case TabLayoutStyle.MultiRowSizeToFit:

                        // widen the tabs of each row to fill it when the tabs take several rows
                        if ( row > 1 )
                        {
                            for ( int i = 0; i < row; i++ )
                            {
                                // MultiRowSizeToFit only widens, and only when the tabs really
                                // wrapped. A single row keeps its natural sizes.
                                int adjustment = available - (int)rowExtents[i];

                                if ( adjustment > 0 )
                                    this.FitTabRow( tabs, tabs.IndexOf( firstTabsOnRows[i] ), (int)rowTabCounts[i], 
                                                    adjustment, vertical, maxExtent );
                            }
                        }
                        break;
                }
            }

            // the extent of the longest row
            int longestRow = 0;
            int currentRow = 0;

            rowExtent = 0;

            // The extents are measured again from DisplaySize because fitting changed them.
            // visibleTabs is in list order, so the row numbers only ever rise here.
            foreach ( ITabItem tab in visibleTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                if ( metrics.TabRowNumber != currentRow )
                {
                    currentRow = metrics.TabRowNumber;
                    rowExtent = 0;
                }
                else
                    rowExtent += spacing;

                rowExtent += vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;

                longestRow = Math.Max( longestRow, rowExtent );
            }

            this.cachedTabRowsTotal = row;

            return Math.Max( 0, longestRow );
        }

        #endregion // LayoutTabItems

        #region CalculateCompressedExtents

        // In the compressed layout the tabs that are not selected show only their image and all
        // get the extent of the widest image tab; the selected tab shows its text as well and 
        // gets the extent of the widest tab with text, as far as the row has room for it.
        private void CalculateCompressedExtents( ArrayList visibleTabs, int available, bool vertical, 
                                                 int spacing, int minExtent, int maxExtent )
        {
            int imageExtent = minExtent;
            int textExtent = 0;

            foreach ( ITabItem tab in visibleTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );
                Size imageTabSize = this.GetTabItemNaturalSize( tab, metrics, false );

                imageExtent = Math.Max( imageExtent, vertical ? imageTabSize.Height : imageTabSize.Width );
                textExtent = Math.Max( textExtent, vertical ? metrics.OriginalDisplaySize.Height : metrics.OriginalDisplaySize.Width );
            }

            if ( maxExtent > 0 && imageExtent > maxExtent )
                imageExtent = Math.Max( maxExtent, minExtent );

            int selectedExtent = textExtent;

            // The selected tab gets what is left once every other tab has its image extent.
            // Example: 5 tabs, an image extent of 24, no spacing and 200 available give 200 - 4 ×
            // 24 = 104, so a widest text tab of 120 is cut to 104.
            if ( available >= 0 )
                selectedExtent = Math.Min( selectedExtent, available - ( visibleTabs.Count - 1 ) * ( imageExtent + spacing ) );

            // The selected tab is never narrower than the image-only tabs, even when the row
            // overflows.
            selectedExtent = Math.Max( selectedExtent, imageExtent );

            this.cachedCompressedImageExtent = imageExtent;
            this.cachedCompressedSelectedExtent = selectedExtent;

            foreach ( ITabItem tab in visibleTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );
                // Reads the field rather than SelectedTabItem, whose getter can pick a default tab
                // and reposition it in the middle of the layout. Both extents are cached so the
                // SelectedTabItem setter can swap them without a full layout.
                int extent = tab == this.selectedTabItem ? selectedExtent : imageExtent;

                metrics.DisplaySize = this.GetOrientedSize( extent, this.cachedTabRowHeight, vertical );
            }
        }

        #endregion // CalculateCompressedExtents

        #region FitTabRow

        // Widens (positive adjustment) or narrows (negative adjustment) the tabs of a row 
        // proportionally so that the row's extent changes by the adjustment.
        private void FitTabRow( IList tabs, int startIndex, int tabsInRow, int adjustment, bool vertical, int maxExtent )
        {
            if ( startIndex < 0 || tabsInRow < 1 )
                return;

            bool expanding = adjustment > 0;

            // tabs that reach the minimum extent leave the rest of their share, so repeat
            for ( int pass = 0; adjustment != 0 && pass <= tabsInRow; pass++ )
            {
                // Repeats because tabs clamped at the minimum leave part of the adjustment over.
                // There are at most tabsInRow + 1 passes, and a pass that changes nothing ends the
                // loop.
                int adjusted = this.AdjustTabsProportionally( tabs, startIndex, tabsInRow, vertical, adjustment, expanding );

                if ( adjusted == 0 )
                    break;

                adjustment -= adjusted;
            }

            // After widening, tabs are cut back to MaxTabWidth, so the row can end shorter than
            // the available extent.
            if ( !expanding || maxExtent <= 0 )
                return;

            // no wider than the maximum tab width
            for ( int i = startIndex, count = 0; i < tabs.Count && count < tabsInRow; i++ )
            {
                ITabItem tab = tabs[i] as ITabItem;

                if ( tab == null || !tab.Visible )
                    continue;

                TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                if ( vertical && metrics.DisplaySize.Height > maxExtent )
                    metrics.DisplaySize.Height = maxExtent;
                else if ( !vertical && metrics.DisplaySize.Width > maxExtent )
                    metrics.DisplaySize.Width = maxExtent;

                count++;
            }
        }

        #endregion // FitTabRow

        #region CompressWidestTabs

        // Narrows the widest tabs of a single row, down to the minimum tab extent, until the 
        // row fits in the available extent.
        private void CompressWidestTabs( ArrayList visibleTabs, int available, bool vertical, int spacing, int minExtent )
        {
            int count = visibleTabs.Count;
            int[] extents = new int[count];
            int widest = minExtent;

            for ( int i = 0; i < count; i++ )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( visibleTabs[i] as ITabItem );

                extents[i] = vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;
                widest = Math.Max( widest, extents[i] );
            }

            if ( TabManager.GetCappedRowExtent( extents, widest, spacing, minExtent ) <= available )
                return;

            // the largest extent the wider tabs can be cut to with the row still fitting
            int low = minExtent;
            int high = widest;

            // Binary search for the largest cap at which the capped row still fits. Example:
            // extents 100, 60 and 40, no spacing and 150 available. A cap of 55 gives 55 + 55 + 40
            // = 150 and a cap of 56 gives 152, so the cap is 55.
            while ( low < high )
            {
                // Rounding the middle up keeps the loop moving when high is low + 1.
                int middle = ( low + high + 1 ) / 2;

                if ( TabManager.GetCappedRowExtent( extents, middle, spacing, minExtent ) <= available )
                    low = middle;
                else
                    high = middle - 1;
            }

            // If even the minimum extent doesn't fit, the cap stays at the minimum and the row
            // stays too long.
            int cap = low;
            // Example: with 151 available in the case above, one pixel is left over. It goes to
            // the tab that was 100 wide, which becomes 56.
            int leftOver = Math.Max( 0, available - TabManager.GetCappedRowExtent( extents, cap, spacing, minExtent ) );

            // cut the tabs; the pixels left over go to the widest tabs first
            ArrayList sortedTabs = new ArrayList( visibleTabs );
            // Sorted widest first by OriginalDisplaySize, so the left-over pixels go to the widest
            // tabs.
            sortedTabs.Sort( new SortBySizeComparer( vertical ) );

            foreach ( ITabItem tab in sortedTabs )
            {
                TabItemMetrics metrics = this.GetTabItemMetrics( tab );
                int extent = vertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;

                if ( extent <= cap )
                    continue;

                extent = cap;

                if ( leftOver > 0 )
                {
                    extent++;
                    leftOver--;
                }

                metrics.DisplaySize = this.GetOrientedSize( Math.Max( extent, minExtent ), this.cachedTabRowHeight, vertical );
            }
        }

        // Returns the extent of a row whose tabs are cut to the given extent.
        private static int GetCappedRowExtent( int[] extents, int cap, int spacing, int minExtent )
        {
            // n tabs have n - 1 gaps, and an empty array gives 0. Each tab counts as the smaller
            // of its extent and the cap, but never less than minExtent.
            int total = extents.Length > 0 ? ( extents.Length - 1 ) * spacing : 0;

            for ( int i = 0; i < extents.Length; i++ )
                total += Math.Max( Math.Min( extents[i], cap ), minExtent );

            return total;
        }

        #endregion // CompressWidestTabs

        #region CalculateScrollButtonAreaSize

        /// <summary>
        /// With resetCachedValue the requirement is decided again from the settings alone.
        /// CalculateAllMetrics passes false and sets the flag itself.
        /// </summary>
        private void CalculateScrollButtonAreaSize(bool resetCachedValue, int scrollTrackExtent)
        {
            if ( resetCachedValue )
            {
                DefaultableBoolean showScrollButtons = this.AreScrollButtonsRequired;

                // if the apperance flag is true or the count is greater then
                // the allowed total tabs then calc the area required
                if (showScrollButtons == DefaultableBoolean.True)
                {
                    this.cachedScrollButtonsRequired = true;
                }
                else
                {
                    // reset the button area size to empty and get out
                    this.cachedScrollButtonsRequired = false;
                }
            }

            if ( !this.cachedScrollButtonsRequired )
            {
                this.cachedScrollButtonAreaSize = Size.Empty;
                return;
            }

            // get the standard scroll bar button size
            this.cachedScrollButtonAreaSize = this.ButtonSize;

            // if this is a multi-row tab then the thumb and scroll buttons are vertical
            if ( this.IsMultiRowTabStyle )
            {
				// Multi-row buttons are stacked, so their heights add up. Single-row buttons sit
				// in a line, so their widths add up.
				this.cachedScrollButtonAreaSize.Height *= this.ScrollButtonCount;
				
				if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) != 0 )
					this.cachedScrollButtonAreaSize.Height += scrollTrackExtent;
            }
            else
            {
                    this.cachedScrollButtonAreaSize.Width *= this.ScrollButtonCount;

                if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) != 0 )
                    this.cachedScrollButtonAreaSize.Width += scrollTrackExtent;
            }
        }

        #endregion // CalculateScrollButtonAreaSize

        #region CalculateTabBorderWidths
        private UIElementBorderWidths CalculateTabBorderWidths()
        {
            TabStyle styleResolved = this.StyleResolved;

            switch (styleResolved)
            {
                case TabStyle.StateButtons:
                {
                    UIElementButtonStyle buttonStyle = this.TabButtonStyleResolved;

                    return DrawUtility.CalculateButtonBorderWidths(
                        buttonStyle,
                        UIElementButtonState.Normal,
                        this.TabBorderSides,
                        null,							// this is for use by the navigation buttons
						                                // on tabcontrol - they aren't on the tabs
                        true);
                }

                case TabStyle.Excel:

                    Border3DSide sides = this.TabBorderSides;
                    UIElementBorderWidths borders = new UIElementBorderWidths();

                    bool vertical = this.IsVerticalTab;
                    // Excel borders are 8 along the row, for the slopes, and 1 across it.
                    int bordersHorizontal = vertical ? 1 : 8;
                    int bordersVertical = vertical ? 8 : 1;

                    if ( ( sides & Border3DSide.Left ) != 0 )
                        borders.Left = bordersHorizontal;

                    if ( ( sides & Border3DSide.Right ) != 0 )
                        borders.Right = bordersHorizontal;

                    if ( ( sides & Border3DSide.Top ) != 0 )
                        borders.Top = bordersVertical;

                    if ( ( sides & Border3DSide.Bottom ) != 0 )
                        borders.Bottom = bordersVertical;


                    return borders;

                // PropertyPageFlat reserves 5 on the rounded side and 1 on the two sides next to
                // it.
                case TabStyle.PropertyPageFlat:


                    UIElementBorderWidths borders2 = new UIElementBorderWidths();

                    switch ( this.TabOrientationResolved )
                    {
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
                        default:
                            borders2.Left = borders2.Right = 1;
                            borders2.Top = 5;
                            break;

                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:

                            borders2.Left = borders2.Right = 1;
                            borders2.Bottom = 5;
                            break;

                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:

                            borders2.Top = borders2.Bottom = 1;
                            borders2.Left = 5;
                            break;

                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:
                            borders2.Top = borders2.Bottom = 1;
                            borders2.Right = 5;
                            break;

                    }

                    return borders2;
				
                // The slope side depends on cachedTabRowHeight, which is why CalculateAllMetrics
                // calls this again once the row height is known.
                case TabStyle.PropertyPage2003:

                    UIElementBorderWidths borders3 = new UIElementBorderWidths();

                    switch ( this.TabOrientationResolved )
                    {
                        case TabOrientation.TopLeft:
                        default:
                            borders3.Top = 2;
                            borders3.Right = 3;
                            borders3.Left = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;

                        case TabOrientation.TopRight:
                            borders3.Top = 2;
                            borders3.Left = 3;
                            borders3.Right = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;

                        case TabOrientation.BottomLeft:
                            borders3.Bottom = 2;
                            borders3.Right = 3;
                            borders3.Left = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;

                        case TabOrientation.BottomRight:
                            borders3.Bottom = 2;
                            borders3.Left = 3;
                            borders3.Right = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;

                        case TabOrientation.LeftTop:
                            borders3.Left = 2;
                            borders3.Bottom = 3;
                            borders3.Top = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;
                            
                        case TabOrientation.LeftBottom:
                            borders3.Left = 2;
                            borders3.Top = 3;
                            borders3.Bottom = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;
                            
                        case TabOrientation.RightTop:
                            borders3.Right = 2;
                            borders3.Bottom = 3;
                            borders3.Top = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;

                        case TabOrientation.RightBottom:
                            borders3.Right = 2;
                            borders3.Top = 3;
                            borders3.Bottom = ( int )TabUtilities.CalculatePropertyPage2003SlopeExtent( this.cachedTabRowHeight );
                            break;
                    }

                    return borders3;
                

                default:

                    UIElementBorderStyle tabBorderStyle = this.BaseBorderStyle;
                    return DrawUtility.CalculateBorderWidths( tabBorderStyle, this.TabBorderSides );
            }
        }
        #endregion CalculateUIElementBorderWidths

        #region GetFirstVisibleTabOnNextPage

        private ITabItem GetFirstVisibleTabOnNextPage(ITabItem startingTab)
        {
            ITabItem previousFirstTab;

            if ( this.IsMultiRowTabStyle )
            {
                previousFirstTab = startingTab;

                // move to the next first tab (there should be one after all)
                for ( int i = this.VisibleTabRowCount; previousFirstTab != null && i > 0; previousFirstTab = this.GetFirstTabOnNextRow(previousFirstTab), i--);
            }
            else
            {
                int spacing = this.InterTabSpacingResolved;
                bool isVertical = this.IsVerticalTab;
                Size totalSize = this.GetTabArea();
                previousFirstTab = startingTab;

                int count = 0;

                // keep adding until you run out of room or run out of tabs
                while (previousFirstTab != null )
                {
                    TabItemMetrics metrics = this.GetTabItemMetrics(previousFirstTab);

					if ( isVertical )
					{
						totalSize.Height -= metrics.DisplaySize.Height;

						// count > 0 makes every page take at least one tab, so a tab wider than
						// the area still advances. Returns null when all the remaining tabs fit,
						// and ScrollTabs then uses the last visible tab.
						if (	totalSize.Height <= 0  && count > 0)
							break;

						totalSize.Height -= spacing;
					}
					else
					{
						totalSize.Width -= metrics.DisplaySize.Width;

						if (	totalSize.Width <= 0  && count > 0)
							break;

						totalSize.Width -= spacing;
					}

                    count++;
                    previousFirstTab = this.GetNextVisibleTabItem(previousFirstTab);

                }
            }

            return previousFirstTab;
        }
        #endregion GetFirstVisibleTabOnNextPage

        #region GetFirstVisibleTabOnPreviousPage

        private ITabItem GetFirstVisibleTabOnPreviousPage(ITabItem startingTab)
        {
            ITabItem previousFirstTab;
            if ( this.IsMultiRowTabStyle )
            {
                previousFirstTab = startingTab;

                // move to the next first tab (there should be one after all)
                for ( int i = this.VisibleTabRowCount; previousFirstTab != null && i > 0; previousFirstTab = this.GetFirstTabOnPreviousRow(previousFirstTab), i--);
            }
            else
            {
                // start by backing up to the last tab
                Size totalSize = this.GetTabArea();
                previousFirstTab = this.GetPreviousVisibleTabItem(startingTab);

                int spacing = this.InterTabSpacingResolved;
                bool isVertical = this.IsVerticalTab;
        
                // keep subtracting until we fill the visible area width
                TabItemMetrics metrics = previousFirstTab != null ? this.GetTabItemMetrics(previousFirstTab) : null;
                TabItemMetrics metricsBefore;
                ITabItem tempPrevFirstTab;

                // Keeps stepping back while the tab before still fits in what remains, so the
                // previous page ends just before startingTab.
                while ( previousFirstTab != null && metrics != null )
                {
                    tempPrevFirstTab = this.GetPreviousVisibleTabItem(previousFirstTab);
                    metricsBefore = tempPrevFirstTab != null? this.GetTabItemMetrics(tempPrevFirstTab) : null;

                    if (isVertical)
                    {
                        totalSize.Height -= metrics.DisplaySize.Height;
                            
                        // only break if we know that the current width plus the iter tab spacing is can't fit the tab before
                        if ( metricsBefore == null ||
                            totalSize.Height <= metricsBefore.DisplaySize.Height)
                            break;
                        
                        totalSize.Height -= spacing;
                    }
                    else
                    {
                        totalSize.Width -= metrics.DisplaySize.Width;
                            
                        // only break if we know that the current width plus the iter tab spacing is can't fit the tab before
                        if ( metricsBefore == null ||
                            totalSize.Width <= metricsBefore.DisplaySize.Width)
                            break;
                        
                        totalSize.Width -= spacing;
                    }

                    metrics = metricsBefore;

                    previousFirstTab = tempPrevFirstTab;
                }
            }

            return previousFirstTab;
        }
        #endregion GetFirstVisibleTabOnPreviousPage

        #region GetLastTabItemInView
        private ITabItem GetLastTabItemInView( bool excludePartiallyInView)
        {
            Size area = this.GetTabArea();
            int spacing = this.InterTabSpacingResolved;
            bool isVertical = this.IsVerticalTab;

            bool isMultiRow = this.IsMultiRowTabStyle;
            int maxRows = isMultiRow ?  this.TabProvider.MaxVisibleTabRows : 1;
            int currentRow = this.GetTabItemRowNumber( this.FirstDisplayedTabItem );
            int currentRowCount = 1;

            int usedSpace = 0;
            ITabItem lastTabInView = null;

            // count up all the tabs to the last one we can see
            for ( int i = FirstDisplayedTabItem != null ? FirstDisplayedTabItem.Index : 0; i < this.tabProvider.Tabs.Count; i++ )
            {
                ITabItem tab = this.tabProvider.Tabs[i] as ITabItem;

                if ( !tab.Visible )
                    continue;

                TabItemMetrics metrics = this.GetTabItemMetrics( tab );

                if ( isMultiRow && metrics.TabRowNumber != currentRow )
                {
                    // if we have used up all the rows return the last tab
                    if ( currentRowCount >= maxRows )
                        break;

                    currentRow++;
                    currentRowCount++;

                    // reset the usedSpace back to 0;
                    usedSpace = 0;
                }

                if ( excludePartiallyInView && !isMultiRow && 
                    ( !isVertical && ( area.Width < usedSpace + metrics.DisplaySize.Width ) ||
                    ( isVertical && ( area.Height < usedSpace + metrics.DisplaySize.Height))))
                    break;

                lastTabInView = tab;

                if ( !isMultiRow )
                {
                    if ( isVertical )
                        usedSpace += metrics.DisplaySize.Height;
                    else
                        usedSpace += metrics.DisplaySize.Width;

            

                    if ( !isVertical && ( area.Width <= usedSpace ) ||
                        ( isVertical && ( area.Height <= usedSpace)))
                        break;

                    usedSpace += spacing;
                }
            }

            return lastTabInView;
        }
        #endregion GetLastTabItemInView

        #region GetRowArea
        /// <summary>
        /// Returns the area containing all the tab rows if there are any.
        /// </summary>
        /// <returns></returns>
        private Rectangle GetRowArea()
        {
            if ( this.tabGroupUIElement == null )
                return Rectangle.Empty;

            bool hasFirstArea = false;
            Rectangle rowArea = Rectangle.Empty;

            foreach ( object obj in this.tabGroupUIElement.ChildElements )
            {
                if ( obj is TabRowUIElement )
                {
                    Rectangle tempRect = ((UIElement)obj).Rect;

                    if ( !hasFirstArea )
                    {
                        hasFirstArea = true;
                        rowArea = tempRect;
                    }
                    else
                    {
                        rowArea = Rectangle.Union( rowArea, tempRect );
                    }
                }
            }

            return rowArea;
        }
        #endregion GetRowArea

        #region GetScrollType

        private ScrollType GetScrollType(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            bool isScrollBack = this.IsScrollBackButton( direction );

            switch (spinButtonType)
            {
                case SpinButtonTypes.FirstOrLast:

                    if ( !isScrollBack )
                        return ScrollType.Last;
				
                    return ScrollType.First;
				
                default:

                    if ( !isScrollBack )
                        return ScrollType.Next;

                    return ScrollType.Previous;

                case SpinButtonTypes.NextOrPreviousPage:

                    if ( !isScrollBack )
                        return ScrollType.NextPage;

                    return ScrollType.PreviousPage;
            }
        }
        #endregion GetScrollType

        #region GetTextSize

        private Size GetTextSize(string text, Font font, Graphics g)
        {
            // NoWrap measures a single line, and vertical text is measured with the vertical
            // direction flag.
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);

            if ( this.IsVerticalText )
                format.FormatFlags |= StringFormatFlags.DirectionVertical;

            format.HotkeyPrefix = this.tabProvider.HotkeyPrefix;

            return this.GetTextSize( text, font, g, format );
        }

        private Size GetTextSize(string text, Font font, Graphics g, StringFormat stringformat )
        {
            if (text == null || g == null || stringformat == null )
                throw new ArgumentNullException();

            // Rounded up so the tab isn't short by a fraction of a pixel.
            return Size.Ceiling(g.MeasureString(text, font, 
                                                PointF.Empty,
                                                stringformat));
        }
        #endregion GetTextSize

        #region GetTabItemMetrics
        /// <summary>
        /// Returns the cached TabItemMetrics for a ITabItem.
        /// </summary>
        /// <remarks>
        /// <p class="body">The metrics are added if they are not present.</p>
        /// </remarks>
        /// <param name="tab">The TabItem to get the metrics</param>
        /// <returns></returns>
        private TabItemMetrics GetTabItemMetrics(ITabItem tab)
        {
            // The metrics live in the tab's Tag, and anything else stored there is replaced.
            TabItemMetrics m = tab.Tag as TabItemMetrics;

            if (m == null)
            {
                m = new TabItemMetrics();
                tab.Tag = m;
            }

            // Outside a calculation, every read brings the layout up to date first, so callers see
            // the sizes and rows of the current layout.
            if ( !this.inVerifyMetrics )
                this.VerifyMetrics();

            return m;
        }
        #endregion GetTabItemMetrics

        #region GetTabItemSize
        private Size GetTabItemSize(ITabItem tab, Size imgSize, Size textSize, ContentAlignment alignment)
        {
            UIElementBorderWidths borders = this.cachedBorderWidths;

            Size s = ImageAndTextUIElement.CalculateImageAndTextSize(
                                        imgSize,
                                        textSize,
                                        Size.Empty, 
                                        Size.Empty,
                                        this.tabProvider.TabPadding,
                                        false,
                                        UIElementBorderStyle.None,
                                        this.TabBorderSides,
                                        alignment);

            s = this.AddTabBorders(tab, s, borders);

            return s;
        }
		#endregion GetTabItemSize

        #region GetTabArea

        private Size GetTabArea()
        {
            this.VerifyMetrics();
            return this.cachedAvailableTabAreaSize;
        }
        #endregion GetTabArea

        #region GetTabButtonSize

        private Size GetTabButtonSize(ITabItem tab, Size imgSize, Size textSize, ContentAlignment alignment)
        {
            UIElementBorderWidths borders = this.cachedBorderWidths;

            Size s = ImageAndTextUIElement.CalculateButtonImageAndTextSize(
                                        imgSize,
                                        textSize,
                                        Size.Empty, 
                                        Size.Empty,
                                        this.tabProvider.TabPadding,
                                        false,
                                        UIElementButtonStyle.Borderless,
                                        UIElementButtonType.Toggle,
                                        this.TabBorderSides,
                                        alignment);

            s = this.AddTabBorders(tab, s, borders);

            return s;
        }
        #endregion GetTabButtonSize

        #region GetTabItemVisibleOffset

        private int GetTabItemVisibleOffset(ITabItem tab)
        {
            this.VerifyMetrics();

            // if the tab item is null or not visible
            if ( tab == null || !tab.Visible )
                return -1;

            // count down how many visible tabs are before this one
            int itemTabIndex = tab.Index;
            // Returns the position among visible tabs. Example: Index 5 with two hidden tabs
            // before it gives 3. When no tab is hidden, the index is returned as it is.
            int currVisibleOffset = itemTabIndex;

            // if all of the tab items are visible we can return this value
            if ( this.cachedVisibleTabCount == this.cachedTabCount)
                return currVisibleOffset;

            // if the index is end of the collection just return the visible count less one
            if ( itemTabIndex == this.cachedTabCount )
                return this.cachedVisibleTabCount - 1;

            // now loop through the items
            IList tabs = this.tabProvider.Tabs;
            ITabItem tempTab = null;

            for ( int i = 0; i <= itemTabIndex; i++ )
            {
                tempTab = tabs[i] as ITabItem;

                // if it is not visible decrement the visible offset
                if ( tempTab == null || !tempTab.Visible )
                    currVisibleOffset--;
            }

            return currVisibleOffset;
        }
        #endregion GetTabItemVisibleOffset

        #region InitializeFirstDisplayedTabItem

        /// <summary>
        /// Moves the first displayed position to tab, or to the tab the layout allows in its place.
        /// Returns true only when it changed. The scroll events fire only when fireScrollEvents is
        /// set, and a cancelled TabScrolling leaves everything as it was.
        /// </summary>
        private bool InitializeFirstDisplayedTabItem(ITabItem tab, ScrollType scrollType, int scrollIncrement, bool fireScrollEvents)
        {
            ITabItem oldItem = this.firstDisplayedTabItem;

            try
            {
                // first handle multirow layouts
                if (this.IsMultiRowTabStyle)
                {
                    // Get the row for the new tab
                    int tabRowNumber = this.GetTabItemRowNumber(tab);

                    switch (this.MultiRowSelectionStyleResolved)
                    {
                        case MultiRowSelectionStyle.ScrollRow:

                            // With this action we need to scroll as far as possible
                            // even if that means scrolling past the end of the tab list.  This means
                            // we leave the tabRowNumber alone.
                            break;

                        case MultiRowSelectionStyle.ScrollRowWrap:

                            // with this action we just want to do whatever the new tab item is.  It will wrap
                            // if we get passed the first or last row.  This means we leave the tabRowNumber alone.
                            break;

                        // Example of the clamp below: 5 rows in all, 3 visible, and row 4 asked
                        // for. 4 + 3 - 1 = 6 > 5, so row 3 is used and rows 3 to 5 fill the view.
                        default:

                            // if the new tab is on a row where it would cause the last tab to be off the screen
                            // we need to set the tab row number so that the final rows display at the end of the list
                            // after scrolling
                            if ((tabRowNumber + this.cachedTabRowsVisible - 1) > this.cachedTabRowsTotal)
                                tabRowNumber = (this.cachedTabRowsTotal + 1) - this.cachedTabRowsVisible;

                            break;
                    }

                    // A null tab has row 0, which GetFirstVisibleTabOnRow maps to the first
                    // visible tab.
                    tab = this.GetFirstVisibleTabOnRow(tabRowNumber);
                }
                else // Handle single row tab layouts
                {
                    // do some calculations up front
                    Size size = this.GetTabArea();
                    int spacing = this.InterTabSpacingResolved;

                    bool isVertical = this.IsVerticalTab;

                    int totalSize = isVertical? size.Height : size.Width;

                    // starting from the tab specified see if everything 
                    // will fit to the end of the list
                    int counter = tab.Index;
                    ITabItem temptab;
                    IList tabs      = this.tabProvider.Tabs;
                    int count  = this.tabProvider.Tabs.Count;
                    TabItemMetrics metrics;

                    for (int i = counter; i < count; i++)
                    {
                        temptab = tabs[i] as ITabItem;

                        if (temptab.Visible)
                        {
                            metrics = this.GetTabItemMetrics(temptab);

                            if (isVertical)
                                totalSize -= metrics.DisplaySize.Height;
                            else
                                totalSize -= metrics.DisplaySize.Width;

                            if (totalSize <= 0)
                                break;
                            totalSize -= spacing;
                        }
                    }

                    // if some space is still left over start adding the tabs before
                    // the specified tab while they still fit in the remaining space
                    if (totalSize > 0)
                    {
                        // Example: 200 available, tabs 80 wide, no spacing, and the last of 6 tabs
                        // (index 5) asked for. Tab 5 leaves 120, tab 4 fits and leaves 40, and tab
                        // 3 doesn't fit, so tab 4 becomes first.
                        for (int i = tab.Index - 1; i >= 0; i--)
                        {
                            temptab = tabs[i] as ITabItem;

                            if (!temptab.Visible)
                                continue;

                            metrics = this.GetTabItemMetrics(temptab);

                            int extent = isVertical ? metrics.DisplaySize.Height : metrics.DisplaySize.Width;

                            if (extent > totalSize)
                                break;

                            tab = temptab;
                            totalSize -= extent + spacing;
                        }
                    }
                }

                if ( tab == this.firstDisplayedTabItem )
                    return false;

                if ( fireScrollEvents && this.tabScrollingHandler != null )
                {
                    TabScrollingEventArgs e = new TabScrollingEventArgs( scrollType, scrollIncrement );
                    this.tabScrollingHandler( this, e );

                    if ( e.Cancel )
                        return false;
                }

                bool wasFirstVisibleTabItem = this.firstDisplayedTabItem == this.FirstVisibleTabItem;

                this.firstDisplayedTabItem = tab;


                // If first visible tab changes, then we need to repaint the tabs since the scroll
                // buttons probably go away or show up.
                //
                if ( this.AreScrollButtonsRequired == DefaultableBoolean.Default )
                {
                    // With automatic buttons and tabs that all fit (or in the justified layout),
                    // the buttons show only while scrolled. Moving to or away from the first
                    // visible tab therefore changes the tab area and needs a full dirty.
                    Size actAreaSize = this.GetTabArea();
                    if ( ( this.cachedRequiredTabAreaSize.Height <= actAreaSize.Height &&
                        this.cachedRequiredTabAreaSize.Width <= actAreaSize.Width ) ||
                        ( this.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowJustified ) )
                    {
                        bool scrollButtonsVisible = this.firstDisplayedTabItem == this.FirstVisibleTabItem;
                        if ( wasFirstVisibleTabItem != scrollButtonsVisible )
                            this.Dirty( true, true, false );
                    }
                }


                if (tab != null)
                    this.firstDisplayedTabItemIndex = tab.Index;
                else
                    this.firstDisplayedTabItemIndex = -1;

                // dirty the UIElement's children children so we
                // get new calls to the MetricsUIElements when
                // the main element is redrawn.
                if (this.tabGroupUIElement != null)
                    this.tabGroupUIElement.DirtyChildElements( !this.tabGroupUIElement.IsDrawing );

                if ( fireScrollEvents && this.tabScrolledHandler != null )
                {
                    this.tabScrolledHandler( this, new TabScrolledEventArgs( scrollType, scrollIncrement ) );
                }

                return true;
            }
            finally
            {
                // Runs on the early returns too. The scroll bar is reset only if the first
                // displayed tab really changed.
                if ( oldItem != this.firstDisplayedTabItem )
                    this.InitializeScrollBar();
            }
        }
        #endregion InitializeFirstDisplayedTabItem

        #region InitializeScrollBar
        /// <summary>
        /// Initializes the object used by the track for scrolling.
        /// </summary>
        private void InitializeScrollBar()
        {
            // we don't need to do this if style doesn't included a slide track
            if ( ( this.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb ) == 0 )
                return;

            // if the scroll bar wasn't created that don't do anything
            if ( this.scrollBarInfo == null )
                return;

            // make sure we don't recurse
            if ( inInitializeScrollBar )
                return;

            this.inInitializeScrollBar = true;

            try
            {
                ScrollBarInfo info = this.ScrollBarInfo;
                this.VerifyMetrics();

                // get a reference to the current startup tab
                ITabItem firstVisible = this.FirstDisplayedTabItem;

                // if there are no tabs initialize the scroll bar with defaults
                if ( this.cachedVisibleTabCount == 0 ||
                    this.TabRowCount == 0 ||
                    firstVisible == null ||
                    this.TabProvider.VisibleTabsCount == 0)
                {
                    // An empty range when there is nothing to scroll.
                    info.Initialize( 0, 0, 1, 1 );
                }
                else
                {
                    // initialize the parameters
                    int minimum    = 0;
                    int maximum    = 0;
                    int smallIncr  = 0;
                    int visible    = 1;

                    bool isMultiRow = this.IsMultiRowTabStyle;

                    // for all the scroll button types the increment is one row at a time
                    if ( isMultiRow )
                    {
                        minimum   = 1;

                        switch( this.MultiRowSelectionStyleResolved )
                        {
                            case MultiRowSelectionStyle.ScrollRow:
                            case MultiRowSelectionStyle.ScrollRowWrap:

                                maximum = this.TabRowCount;
                                break;

                            default:

                                // Example: 5 rows with 2 visible give positions 1 to 4. The
                                // scrolling and wrapping row styles allow every row.
                                maximum = this.TabRowCount - this.VisibleTabRowCount + 1;
                                break;
                        }

                        // When we are in vertical mode the 
                        // visible tab rows may be 0.
                        smallIncr = Math.Max(1, this.GetTabItemRowNumber( firstVisible ));
                        visible   = this.VisibleTabRowCount;
                    }
                    else
                    {
                        ITabItem lastVisible = this.LastVisibleTabItem;

                        if ( lastVisible != null)
                        {
                            // The largest useful value is the earliest enabled tab from which the
                            // end of the list still fits.
                            lastVisible   = this.GetLastTabThatCanFit(lastVisible.Index, false);

                            int maximumIndex = this.GetTabItemVisibleOffset( lastVisible );

                            maximum = maximumIndex;
                            visible = 3;   // standard button track ratio
                            smallIncr = this.GetTabItemVisibleOffset( firstVisible );
                        }
                    }

                    // Inverted ranges are negated. Example: rows 1 to 4 become -4 to -1, with row
                    // 2 at -2. OnScrollBarScroll reads them back with Math.Abs.
                    if ( this.InvertScrollBarValues )
                    {
                        int temp = maximum;
                        maximum = -minimum;
                        minimum = -temp;

                        smallIncr = -smallIncr;
                    }

                    info.Initialize( minimum, maximum, 1, visible );
                    info.Value = smallIncr;
                }
            }
            finally // make sure we reset the flag when exiting
            {
                this.inInitializeScrollBar = false;
            }

            // get track orientation for multi-row scenarios
            bool isVertical = this.IsVerticalTab;
            
            // The multi-row track runs across the rows, at right angles to the tabs.
            if ( this.IsMultiRowTabStyle )
                isVertical = !isVertical;

            // now set the appropriate values in the scroll bar

            Orientation orientation = isVertical ? Orientation.Vertical : Orientation.Horizontal;

			this.scrollBarInfo.Orientation = orientation;
			this.scrollBarInfo.ButtonStyle = this.ScrollThumbButtonStyle;
        }
        #endregion InitializeScrollBar

        #region IsScrollBackButton

        private bool IsScrollBackButton(ScrollButton direction)
        {
            switch (this.TabOrientationResolved)
            {
                case TabOrientation.BottomLeft:

                    return direction == ScrollButton.Left || direction == ScrollButton.Up;

                case TabOrientation.LeftBottom:

                    return direction == ScrollButton.Right || direction == ScrollButton.Down;

                case TabOrientation.TopLeft:
                default:

                    return direction == ScrollButton.Down || direction == ScrollButton.Left;

                case TabOrientation.RightBottom:

                    return direction == ScrollButton.Down || direction == ScrollButton.Left;

                case TabOrientation.BottomRight:

                    return direction == ScrollButton.Up || direction == ScrollButton.Right;

                case TabOrientation.TopRight:

                    return direction == ScrollButton.Right || direction == ScrollButton.Down;

                case TabOrientation.RightTop:

                    return direction == ScrollButton.Left || direction == ScrollButton.Up;

                case TabOrientation.LeftTop:

                    return direction == ScrollButton.Up || direction == ScrollButton.Right;
            }
        }
        #endregion IsScrollBackButton

        #region IsTabItemInView

        // the boolean valueis used by the GetLastTabItemInView method so that
        // we can include/exclude partially displayed tabs
        private bool IsTabItemInView(ITabItem tab, bool excludePartiallyInView)
        {
            // if it's not visible return true;
            if ( tab == null )
                return false;

            if ( !tab.Visible )
                return false;

            // The first displayed tab counts as in view even when it is only partly shown.
            if ( tab == this.FirstDisplayedTabItem )
                return true;

            Size area = this.GetTabArea();
            int spacing = this.InterTabSpacingResolved;
            bool isVertical = this.IsVerticalTab;

            bool isMultiRow = this.IsMultiRowTabStyle;
            int maxRows = isMultiRow ?  this.TabProvider.MaxVisibleTabRows : 1;
            int currentRow = this.GetTabItemRowNumber( this.FirstDisplayedTabItem );
            int currentRowCount = 1;

            int usedSpace = 0;

            // Start at the first displayed tab since the tabs before the
            // first displayed are not visible.
            // 
            int firstDisplayedTabIndex = null != this.FirstDisplayedTabItem ? this.FirstDisplayedTabItem.Index : 0;
            int tabsCount = this.tabProvider.Tabs.Count;
            int maxIndex = tabsCount;


            // only allow wrapping when the rows wrap
            if ( this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap && isMultiRow )
                maxIndex += firstDisplayedTabIndex;
            
            // With wrapping rows, the walk continues past the end of the list up to the tab before
            // the first displayed one, visiting each tab once. Example: 10 tabs with tab 7 first
            // displayed give indexes 7 to 16, which visit tabs 7, 8, 9 and then 0 to 6.
            for ( int index = firstDisplayedTabIndex; index < maxIndex; index++ )
            {
				ITabItem tabTmp = this.tabProvider.Tabs[ index % tabsCount ] as ITabItem;

                if ( !tabTmp.Visible )
                    continue;

                TabItemMetrics metrics = this.GetTabItemMetrics( tabTmp );

                if ( isMultiRow && metrics.TabRowNumber != currentRow )
                {
                    // if we have used up all the rows return false
                    if ( currentRowCount >= maxRows )
                        return false;

					// After the last row, counting continues at row 1.
					if ( currentRow == TabRowCount )
						currentRow = 1;
					else
						currentRow++;

                    currentRowCount++;

                    // reset the usedSpace back to 0;
                    usedSpace = 0;

                }

                if ( excludePartiallyInView && !isMultiRow && 
                    ( !isVertical && ( area.Width < usedSpace + metrics.DisplaySize.Width ) ||
                    ( isVertical && ( area.Height < usedSpace + metrics.DisplaySize.Height))))
                    break;

                if ( tabTmp == tab )
                    return true;

                if ( !isMultiRow )
                {
                    if ( isVertical )
                        usedSpace += metrics.DisplaySize.Height;
                    else
                        usedSpace += metrics.DisplaySize.Width;

                    if ( !isVertical && ( area.Width <= usedSpace ) ||
                        ( isVertical && ( area.Height <= usedSpace)))
                        break;

                    usedSpace += spacing;
                }
            }

            // if we got here we must not be able to display it

            return false;
        }
        #endregion IsTabItemInView

        #region OnScrollBarScroll

        private void OnScrollBarScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Math.Abs undoes the negation of inverted ranges.
            int displayIndex = Math.Abs( e.NewValue );

            bool invert = this.InvertScrollBarValues;

            switch ( e.Type )
            {
                case ScrollEventType.EndScroll:
                    return;

                case ScrollEventType.ThumbTrack:

                    ITabItem firstDisplayed = null;

                    if ( this.IsMultiRowTabStyle )
                        firstDisplayed = this.GetFirstVisibleTabOnRow( displayIndex );
                    else
                        firstDisplayed = this.GetTabItemAtPosition( displayIndex, 1, false );

                    this.FirstDisplayedTabItem = firstDisplayed;

                    break;

                case ScrollEventType.LargeDecrement:

                    ScrollType scrollType = invert ? ScrollType.NextPage : ScrollType.PreviousPage;
                    this.ScrollTabs( scrollType, 1);
                    break;

                case ScrollEventType.LargeIncrement:

                    scrollType = invert ? ScrollType.PreviousPage : ScrollType.NextPage;
                    this.ScrollTabs( scrollType, 1);
                    break;
            }

            // always reset the newvalue to the calculated first displayed
            if ( this.IsMultiRowTabStyle )
                displayIndex = this.GetTabItemRowNumber(this.FirstDisplayedTabItem);
            else
                displayIndex = this.GetTabItemVisibleOffset(this.FirstDisplayedTabItem);

            // adjust the new value if we are inverting
            if ( this.InvertScrollBarValues )
                displayIndex *= -1;

            // Writes back the position the layout settled on, which can differ from where the
            // thumb was dragged.
            e.NewValue = displayIndex;
        }
        #endregion OnScrollBarScroll

        #region RepositionTabAfterSelection

        /// <summary>
        /// SwapRow brings the selected row to the first displayed row. The scrolling row styles
        /// make the selected tab's row the first displayed one. Other styles only scroll as far as
        /// needed to show the tab. Wizard tabs are never moved.
        /// </summary>
        private void RepositionTabAfterSelection()
        {
            if ( this.selectedTabItem == null )
                return;

            // Dev Note: the rules here are a little not obvious. paying
            // atten more to the value of the multirow style vs. the layoutstyle
            // are more significant.

            if ( this.StyleResolved == TabStyle.Wizard )
                return;

            // for multi-row styles we could either want to swap rows
            // or attempt to keep this in view
            if ( this.IsMultiRowTabStyle )
            {
                switch ( this.MultiRowSelectionStyleResolved )
                {
                    case MultiRowSelectionStyle.SwapRow:

                        this.SwapSelectedRow();
                        break;

                    case MultiRowSelectionStyle.ScrollRow:
                    case MultiRowSelectionStyle.ScrollRowWrap:

                        this.FirstDisplayedTabItem = this.selectedTabItem;
                        break;

                    default:

                        this.EnsureTabItemInView( this.selectedTabItem );
                        break;
                }
            }
            else
                this.EnsureTabItemInView( this.selectedTabItem );
        }
        #endregion RepositionTabAfterSelection

        #region ResetTabItemExtent
        /// <summary>
        /// Only the extent along the row changes; the thickness stays as it was.
        /// </summary>
        private void ResetTabItemExtent( ITabItem tab, int extent )
        {
            if ( tab == null )
                return;

            TabItemMetrics metrics = this.GetTabItemMetrics( tab );

            if ( metrics == null )
                return;

            // based on the orientation set the temp tab extent
            bool vertical = this.IsVerticalTab;

            Size tabSize = metrics.DisplaySize;

            // based on the orientation set the temp tab extent
            if( vertical )
                tabSize.Height = extent;
            else
                tabSize.Width = extent;

            metrics.DisplaySize = tabSize;
        }
        #endregion ResetTabItemExtent

        #region SwapSelectedRow

        /// <summary>
        /// Swaps the row of the selected tab with the row starting at the first displayed tab item.
        /// </summary>
        private void SwapSelectedRow()
        {
            // Example: rows 1 to 3 with row 1 displayed first and a tab on row 3 selected. The
            // tabs of row 3 are cut out and put back in front of the first displayed tab.
            this.VerifyMetrics();

            int targetRow = this.GetTabItemRowNumber( this.SelectedTabItem );
            int currentRow = this.GetTabItemRowNumber( this.FirstDisplayedTabItem );

            if ( targetRow == currentRow )
                return;

            ITabItem firstTabOnRow = this.GetFirstVisibleTabOnRow(targetRow);
            ITabItem lastOnFirstTabRow = this.GetLastVisibleTabOnRow(targetRow);

            int firstIndex = firstTabOnRow.Index;
            int lastIndex = lastOnFirstTabRow.Index;
            int offset = 0;
            int length = 0;
            offset = firstIndex;
            length = 1 + lastIndex - firstIndex;

            IList tabs = this.TabProvider.Tabs;

            ITabItem[] itemsToMove = new ITabItem[length];

            // RemoveAt uses the same offset each time because the later tabs shift down.
            for ( int i = 0; i < itemsToMove.Length; i++ )
            {
                itemsToMove[i] = tabs[offset] as ITabItem;
                tabs.RemoveAt(offset);
            }

            int index = tabs.IndexOf( this.firstDisplayedTabItem );

            // Inserting back to front at one index keeps the tabs in their order.
            for ( int i = itemsToMove.Length - 1; i >= 0; i-- )
            {
                tabs.Insert( index, itemsToMove[i] );
            }

            // Moving tabs leaves the visible count unchanged and sets no dirty flag, so
            // VerifyMetrics wouldn't notice. The layout is recalculated here directly.
            this.cachedVisibleTabCount = this.tabProvider.VisibleTabsCount;
            this.CalculateAllMetrics();

			// this will adjust it if we are past the end of the tab collection
			this.InitializeFirstDisplayedTabItem(this.selectedTabItem, ScrollType.Other, 0, false );
		}
        #endregion SwapSelectedRow

        #region VerifyFirstDisplayedTabItem
        /// <summary>
        /// Verify that the FirstDisplayedTabItem hasn't been deleted or made invisible.
        /// </summary>
        private void VerifyFirstDisplayedTabItem()
        {
            // if there are no visible tabs just make sure we don't have a field value
            ITabItem firstVisible = this.FirstVisibleTabItem;
			if ( firstVisible == null ) 
			{
				this.firstDisplayedTabItem = null;
				this.firstDisplayedTabItemIndex = -1;
				return;
			}

            // if there isn't a new item set or it doesn't match the index
            // 

            if ( this.firstDisplayedTabItem == null)
            {
                this.InitializeFirstDisplayedTabItem( firstVisible, ScrollType.Other, 0, false );

                return;
            }

            IList tabs = this.tabProvider.Tabs;
            int firstItemIndex = this.firstDisplayedTabItem.Index;

            // cache the index before we initialize the tab so we can look for a next/prev
            if ( firstItemIndex < 0 )
            {
                this.InitializeFirstDisplayedTabItem( firstVisible, ScrollType.Other, 0, false );

                return;
            }


            // if it off the collection end initialize with the last visible
            // and return
            if ( firstItemIndex >= tabs.Count )
            {
                // check the cached index to see if initlizing it with the cached
                // tab at that index would be the appropriate new first tab
                if ( this.firstDisplayedTabItemIndex >= 0 &&
                    this.firstDisplayedTabItemIndex < tabs.Count )
                {
                    // firstDisplayedTabItemIndex remembers the old position. When the tab is gone,
                    // the tab now at that position takes its place.
                    this.InitializeFirstDisplayedTabItem( tabs[this.firstDisplayedTabItemIndex] as ITabItem, 
                        ScrollType.Other, 0, false );

                    return;
                }

                // otherwise just let the visible tab be used
                this.InitializeFirstDisplayedTabItem( firstVisible, ScrollType.Other, 0, false );

                return;
            }

            // if the index matches use it and make sure it is visible
            if ( firstItemIndex >= 0 && firstItemIndex < tabs.Count  &&
                tabs[firstItemIndex] == this.firstDisplayedTabItem)
            {
                this.firstDisplayedTabItemIndex = firstItemIndex;

                if ( this.firstDisplayedTabItem.Visible )
                {
					// Applying the same tab again lets InitializeFirstDisplayedTabItem pull
					// earlier tabs into view when space opened at the end. It changes nothing when
					// the tab stays first.
					this.InitializeFirstDisplayedTabItem( this.firstDisplayedTabItem, ScrollType.Other, 0, false );
                    return;
                }
            }

            // try to use the index to find the next first item
            if ( this.firstDisplayedTabItemIndex < 1 ||
                this.firstDisplayedTabItemIndex > tabs.Count )
            {
                // An index of 0 also lands here (the test is < 1), so the first visible tab is
                // used.
                this.InitializeFirstDisplayedTabItem( firstVisible, ScrollType.Other, 0, false );

                return;
            }

            // if it off the collection end initialize with the last visible
            // and return
            if ( this.firstDisplayedTabItemIndex == tabs.Count )
            {
				this.InitializeFirstDisplayedTabItem(this.LastVisibleTabItem, ScrollType.Other, 0, false);

                return;
            }

            if (firstItemIndex < 0)
                firstItemIndex = this.firstDisplayedTabItemIndex;

            // try various combos of start and end to find additional tabitems.  This needs up be handled
            // in the correct order we first try to find one that is before the previous item
            // than go from the previous index to the end until one is visible
            ITabItem tempTab;

            // A hidden first displayed tab is replaced by the nearest visible tab before it, and
            // failing that by the nearest visible tab after it.
            for ( int start = firstItemIndex; start >= 0; start-- )
            {
                tempTab = tabs[start] as ITabItem;

                if ( tempTab.Visible )
				{
					this.InitializeFirstDisplayedTabItem( tempTab, ScrollType.Other, 0, false );
					return;
				}
            }

            for ( int start = tabs.Count, end = firstItemIndex + 1; end < start; end++ )
            {
                tempTab = tabs[end] as ITabItem;

                if ( tempTab.Visible )
				{
					this.InitializeFirstDisplayedTabItem( tempTab, ScrollType.Other, 0, false );
					return;
				}
            }
        }
        #endregion VerifyFirstDisplayedTabItem

        #endregion Private Methods

        #region DrawScrollButton

        internal void DrawPopupArrow(ref UIElementDrawParams drawParams, Rectangle rect, Point offset)
        {
            float angle = this.IsVerticalTab ? 90 : 0;

            this.DrawButtonImage(ref drawParams,
                                 rect,
                                 TabButtonImage.DropDown,
                                 offset,
                                 angle);
        }

        internal void DrawCloseImage(ref UIElementDrawParams drawParams, Rectangle rect, Point offset)
        {
            float angle = this.IsVerticalTab ? 90 : 0;

            this.DrawButtonImage(ref drawParams,
                                 rect,
                                 TabButtonImage.Close,
                                 offset,
                                 angle);
        }

        internal void DrawScrollButton(ref UIElementDrawParams drawParams, Rectangle rect, 
            SpinButtonTypes buttonType, ScrollButton direction, bool xpTheme, Point offset)
        {
            if ( this.ScrollArrowStyleResolved == ScrollArrowStyle.WindowsXP )
                xpTheme = true;

            TabButtonImage imageIndex;
            switch (buttonType)
            {
                case SpinButtonTypes.FirstOrLast:
                    imageIndex = xpTheme ? TabButtonImage.ScrollMaxXp : TabButtonImage.ScrollMax;
                    break;

                case SpinButtonTypes.NextOrPreviousItem:
                    imageIndex = xpTheme ? TabButtonImage.ScrollItemXp : TabButtonImage.ScrollItem;
                    break;

                case SpinButtonTypes.NextOrPreviousPage:
                    imageIndex = xpTheme ? TabButtonImage.ScrollPageXp : TabButtonImage.ScrollPage;
                    break;

                default:
                    imageIndex = xpTheme ? TabButtonImage.ScrollItemXp : TabButtonImage.ScrollItem;
                    break;
            }

            // calculate the angle
            float angle = 0;

            switch (direction)
            {
                case ScrollButton.Left :
                {
                    angle = 0;
                    break;
                }

                case ScrollButton.Right :
                {
                    angle = 180;
                    break;
                }

                case ScrollButton.Up :
                {
                    angle = 90;
                    break;
                }
                
                case ScrollButton.Down :
                {
                    angle = 270;
                    break;
                }

                default:

                    angle = 0;
                    break;
            }

            this.DrawButtonImage(ref drawParams, 
                                 rect,
                                 imageIndex,
                                 offset,
                                 angle);

        }

        private void DrawButtonImage(ref UIElementDrawParams drawParams, Rectangle rect, TabButtonImage imageIndex, 
                                     Point offset, float angle)
        {
            Graphics g = drawParams.Graphics;
            bool enabled = drawParams.Element.Enabled;
            Color normalForeColor = drawParams.AppearanceData.GetForeColor(enabled);
            Color normalBackColor = drawParams.AppearanceData.GetBackColor(enabled);
            Color hotTrackForeColor = drawParams.AppearanceData.GetForeColor(enabled);

            // In the VisualStudio arrow style, a disabled button hides its hot-track pixels.
            if (this.ScrollArrowStyleResolved == ScrollArrowStyle.VisualStudio )
            {
                if(!enabled)
                    hotTrackForeColor = Color.Transparent;
            }

            // verify the foreColor and foreColorHotMask
            if (normalForeColor.IsEmpty)
                normalForeColor = SystemColors.ControlText;
            if (hotTrackForeColor.IsEmpty)
                hotTrackForeColor = SystemColors.ControlText;

            // verify the backColor
            normalBackColor = Color.Transparent;

            // get the button image
            this.LoadCachedTabButtonImage();

            using (ImageAttributes imgAttr = new ImageAttributes())
            {
                // create the colormap for coloring the normal and hot track icons
                ColorMap colorMapNormal = new ColorMap();
                // The glyph strip uses black for the glyph, lime for the hot-track mask and
                // magenta for the background. These are remapped to the fore color, the hot-track
                // color and transparent.
                colorMapNormal.OldColor = Color.Black;
                colorMapNormal.NewColor = normalForeColor;
                ColorMap colorMapHotMask = new ColorMap();
                colorMapHotMask.OldColor = Color.Lime;
                colorMapHotMask.NewColor = hotTrackForeColor;

                // create a colomap for the background of the image
                ColorMap colorMapBackground = new ColorMap();
                colorMapBackground.OldColor = Color.Magenta;
                colorMapBackground.NewColor = normalBackColor;

                // assign the colormaps 
                imgAttr.SetRemapTable( new ColorMap[] { colorMapNormal, colorMapHotMask, colorMapBackground } );

                // grab the source image rectangle from the image we want.
                // note that all the controls are stored horizontally to make it easy to get
                // them out by just multiplying the width by the index
                Rectangle srcRect  = this.GetTabButtonImageRect(imageIndex);

                // calculate the dest rect from the srcrect
                Rectangle destRect = srcRect;

                // The 11 × 11 glyph is centered in rect before the offset is applied.
                DrawUtility.AdjustHAlign(HAlign.Center, ref destRect, rect);
                DrawUtility.AdjustVAlign(VAlign.Middle, ref destRect, rect);

                if (!offset.IsEmpty)
                    destRect.Offset(offset);

                PointF pointF;
                if ( angle == 180)
                    pointF = new PointF(destRect.Left + destRect.Width / 2.0f, destRect.Top + destRect.Height / 2.0f);
                else
                    pointF = new PointF(destRect.Left + destRect.Width / 2, destRect.Top + destRect.Height / 2);

                Matrix m = null;
                Matrix objectrotate = null;
                try
                {
                    // The rotation replaces the current transform for this draw. The saved copy is
                    // put back in finally.
                    m               = drawParams.Graphics.Transform;
                    objectrotate    = new Matrix();

                    objectrotate.RotateAt( angle, pointF) ;

                    drawParams.Graphics.Transform = objectrotate;

                    drawParams.DrawImage(this.cachedTabButtonImage, destRect, srcRect, imgAttr);
                }
                finally
                {
                    drawParams.Graphics.Transform = m;

                    if (m != null)
                        m.Dispose();
                    if (objectrotate != null)
                        objectrotate.Dispose();
                }
            }
        }
        #endregion DrawScrollButton

        #region GetTabButtonImageRect
        private Rectangle GetTabButtonImageRect(TabButtonImage imageIndex)
        {
            // The glyphs sit side by side in one strip, each 11 × 11. Example: Close (7) starts at
            // x = 7 × 11 = 77.
            Size size = new Size(11, 11);
            Point loc = new Point( (int)imageIndex * size.Width, 0);

            return new Rectangle(loc, size);
        }
        #endregion GetTabButtonImageRect

        #region LoadCachedTabButtonImage

        /// <summary>
        /// load the image that contains the tab button images
        /// </summary>
        private void LoadCachedTabButtonImage()
        {
            if ( this.cachedTabButtonImage != null )
                return;

            Type type = typeof( TabManager );

			// The stream stays open in cachedTabButtonImageStream because an Image created from a
			// stream needs that stream for its whole life.
			this.cachedTabButtonImageStream = type.Assembly.GetManifestResourceStream("Infragistics.Win.Tabs.ButtonsImages.bmp");

			this.cachedTabButtonImage = Image.FromStream( this.cachedTabButtonImageStream );
        }
        #endregion LoadCachedTabButtonImage

        #region IToolTipItem Members

        ToolTipInfo IToolTipItem.GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousElement, ToolTipInfo toolTipInfo)
        {
            // no tooltips while dragging
            if ( this.IsDragging )
                return toolTipInfo;

            if ( !this.TabProvider.ShowToolTips )
                return toolTipInfo;

            // the scroll buttons describe the scroll they perform
            SpinScrollButtonUIElement scrollButton = element as SpinScrollButtonUIElement;

            if ( scrollButton != null )
            {
                switch ( this.GetScrollType( scrollButton.Direction, scrollButton.SpinButtonType ) )
                {
                    case ScrollType.First:
                        toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerScrollFirst");
                        break;

                    case ScrollType.Last:
                        toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerScrollLast");
                        break;

                    case ScrollType.Next:
                        toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerScrollNext");
                        break;

                    case ScrollType.Previous:
                        toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerScrollPrevious");
                        break;

                    case ScrollType.NextPage:
                        toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerScrollNextPage");
                        break;

                    case ScrollType.PreviousPage:
                        toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerScrollPreviousPage");
                        break;
                }

                return toolTipInfo;
            }

            if ( element is TabCloseButtonUIElement )
            {
                toolTipInfo.ToolTipText = Shared.SR.GetString("TabManagerCloseButton");
            }
            else if ( element != null )
            {
                ITabItem tab = element.GetContext( typeof( ITabItem ), false ) as ITabItem;

                if ( tab != null )
                {
                    if ( tab.ToolTipText != null && tab.ToolTipText.Length > 0 )
                    {
                        toolTipInfo.ToolTipText = tab.ToolTipText;
                    }
                    else
                    {
                        TextUIElementBase textElement = element.GetDescendant( typeof( TextUIElementBase ) ) as TextUIElementBase;

                        // The text is shown as a tooltip only when it is cut off, either with
                        // fewer characters rendered than the text holds or with the element
                        // clipped.
                        if ( textElement != null && textElement.Text != null )
                        {
                            // only show the text if it is not completely displayed
                            if ( textElement.TrackCharactersRendered && textElement.CharactersRendered < textElement.Text.Length )
                                toolTipInfo.ToolTipText = textElement.Text;
                            else if ( textElement.ClipRect != textElement.Rect )
                                toolTipInfo.ToolTipText = textElement.Text;
                        }
                        else if ( tab.Text != null && tab.Text.Length > 0 )
                        {
                            toolTipInfo.ToolTipText = tab.Text;
                        }
                    }
                }
            }

            return toolTipInfo;
        }

        #endregion IToolTipItem Members
     
        #region SortBySizeComparer
        /// <summary>
        /// Orders tabs widest first by OriginalDisplaySize. Hidden tabs and tabs without metrics
        /// sort last.
        /// </summary>
        private class SortBySizeComparer : IComparer
        {
            bool vertical;
            internal SortBySizeComparer(bool vertical)
            {
                this.vertical = vertical;
            }

            #region IComparer Members

            int IComparer.Compare(object x, object y)
            {
                ITabItem tab1 = x as ITabItem;
                ITabItem tab2 = y as ITabItem;

                if ( !tab1.Visible )
                    return 1;
                else if ( !tab2.Visible )
                    return -1;

                TabItemMetrics metrics1 = tab1.Tag as TabItemMetrics;
                TabItemMetrics metrics2 = tab2.Tag as TabItemMetrics;

                if ( metrics1 == null )
                    return 1;
                else if ( metrics2 == null)
                    return -1;

                int side1, side2;

                if ( vertical )
                {
                    side1 = metrics1.OriginalDisplaySize.Height;
                    side2 = metrics2.OriginalDisplaySize.Height;
                }
                else
                {
                    side1 = metrics1.OriginalDisplaySize.Width;
                    side2 = metrics2.OriginalDisplaySize.Width;
                }
                if ( side1 < side2 )
                    return 1;
                else if ( side1 > side2 )
                    return -1;

                return 0;
            }

            #endregion
        }
        #endregion

        #region TabItemMetrics
        /// <summary>
        /// Used to cache properties that are determined by the tab provider
        /// </summary>
        private class TabItemMetrics
        {
            // the TabItemMetrics are maintained per tab element - these are used
            // to cache resolved properties so it doesn't have to be done more than once.
            internal Size  TotalSize;
            internal Size  TextSize;
            internal Size  ImageSize;
            internal Size  DisplaySize;
            internal Size  OriginalDisplaySize;
            internal DefaultableBoolean HasImage;
            internal DefaultableBoolean HasText;

            internal HAlign ImageHAlign;
            internal VAlign ImageVAlign;
            internal HAlign TextHAlign;
            internal VAlign TextVAlign;

            /// <summary>
            /// 1-based; 0 until the tab has been laid out.
            /// </summary>
            internal int TabRowNumber;
            internal int FixedWidth;

            /// <summary>
            /// Compared with the manager's metricsVersion to tell whether the cached sizes belong
            /// to the current metrics.
            /// </summary>
            internal uint metricsVersion;

            public TabItemMetrics()
            {
            }
        }
        #endregion TabItemMetrics
    } 
}
