/*
 * Draws and handles input for one tab as a toggle button, reading style, borders and state from
 * its TabManager and that manager's TabProvider. Mouse, click, double-click and capture events are
 * passed on to the manager, mostly only while a tab is assigned and the manager is not disposed.
 * On mouse enter it may start a one-shot timer that auto-selects the tab after the provider's
 * delay. Leaving the tab, a check-state change or disposal stops that timer. PositionChildElements
 * fills the image-and-text child from the tab's resolved appearance before the base lays it out.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabs
{
    public class TabItemButtonUIElement : ImageAndTextButtonExUIElement
    {
        /// <summary>
        /// Tab this element shows, kept in step with PrimaryContext by the TabItem setter.
        /// </summary>
        private ITabItem tabItem = null;
        private TabManager tabManager = null;
        /// <summary>
        /// Auto-select timer; non-null only between StartTimer and StopTimer.
        /// </summary>
        private System.Windows.Forms.Timer timer = null;

        public TabItemButtonUIElement(UIElement parent, ITabItem tab, TabManager tabManager) : base(parent)
        {
            this.tabManager = tabManager;
            TabItem = tab;
            // A two-state toggle, checked or unchecked, with no indeterminate state.
            ButtonType = UIElementButtonType.Toggle;
            ThreeState = false;
        }

        public ITabItem TabItem
        {
            get { return tabItem; }
            set
            {
                if (tabItem == value)
                    return;
                tabItem = value;
                PrimaryContext = value;
                // Child elements are dirtied only outside drawing, so changing the tab during a
                // paint does not dirty the tree mid-draw.
                if (!IsDrawing)
                    DirtyChildElements();
            }
        }

        public TabManager TabManager
        {
            get { return tabManager; }
        }

        public override UIElementButtonStyle ButtonStyle
        {
            get { return tabManager.TabProvider.TabButtonStyle; }
        }

        public override bool CancelCaptureOnEscape
        {
            get { return false; }
        }

        protected override bool WantsMouseHoverNotification
        {
            get { return true; }
        }

        public override bool Enabled
        {
            get
            {
                // Enabled only when the base element is enabled, a tab is assigned, and that tab
                // is enabled; a null tab reads as disabled.
                if (base.Enabled)
                {
                    ITabItem tab = TabItem;
                    if (tab != null)
                        return tab.Enabled;
                }
                return false;
            }
            set
            {
                base.Enabled = value;
            }
        }

        protected internal override bool CanClickButton
        {
            get
            {
                // Clicking is refused for the tab that is already selected, so pressing it does
                // not toggle it back off; an element with no tab cannot be clicked either.
                if (!base.CanClickButton)
                    return false;
                ITabItem tab = TabItem;
                if (tab != null && tab != tabManager.SelectedTabItem)
                    return true;
                return false;
            }
        }

        public override System.Windows.Forms.Border3DSide BorderSides
        {
            get { return tabManager.TabBorderSides; }
        }

        protected override bool DrawsFocusRect
        {
            get
            {
                // A focus rectangle needs both the provider's ShowFocus and the Active flag in the
                // tab's state.
                return tabManager.TabProvider.ShowFocus && (tabManager.GetTabItemState(tabItem) & TabState.Active) == TabState.Active;
            }
        }

        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            Rectangle focusRect = RectInsideButtonBorders;
            // Shrinks the area inside the borders by 2 pixels on each side; for example, a 60 by
            // 20 inner rectangle gives a 56 by 16 focus rectangle.
            focusRect.Inflate(new Size(-2, -2));
            drawParams.DrawFocusRectangle(focusRect);
        }

        public override UIElementBorderWidths GetBorderWidths(UIElementBorderStyle style, System.Windows.Forms.Border3DSide sides)
        {
            // Once the manager is disposed, the base computes widths from style and sides instead.
            if (!tabManager.Disposed)
                return tabManager.TabBorderWidths;
            return base.GetBorderWidths(style, sides);
        }

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ITabItem tab = TabItem;
            if (tab != null)
            {
                // The tab's appearance for its current state is resolved before the base call,
                // which receives requestedProps as the tab left them.
                TabState state = tabManager.GetTabItemState(tab);
                tab.ResolveAppearance(state, ref appearance, ref requestedProps);
            }
            base.InitAppearance(ref appearance, ref requestedProps);
        }

        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();
            // The timer starts before the manager is told; child elements are dirtied only when
            // hot tracking can change the tab's look.
            StartTimer();
            if (!tabManager.Disposed)
            {
                tabManager.MouseEnterTab(TabItem);
                if (tabManager.TabProvider.HotTrack && !IsDrawing)
                    DirtyChildElements();
            }
        }

        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();
            StopTimer();
            if (!tabManager.Disposed)
            {
                tabManager.MouseLeaveTab(TabItem);
                if (tabManager.TabProvider.HotTrack && !IsDrawing)
                    DirtyChildElements();
            }
        }

        private void StartTimer()
        {
            // Any running timer is discarded first, so re-entering the tab restarts the delay.
            StopTimer();
            // No timer without a tab, after the manager is disposed, when auto-select is off, or
            // during a drag.
            if (TabItem == null || tabManager.Disposed)
                return;
            if (!tabManager.TabProvider.AutoSelect)
                return;
            if (tabManager.IsDragging)
                return;

            timer = Utilities.CreateTimer();
            timer.Tick += new EventHandler(OnTimerTick);
            int delay = tabManager.TabProvider.AutoSelectDelay;
            // A Forms timer needs a positive interval, so a delay of 0 or below is raised to 1
            // millisecond; an AutoSelectDelay of 0 fires almost at once.
            if (delay < 1)
                delay = 1;
            timer.Interval = delay;
            timer.Start();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires only once; it then checks that the control still
            // exists and that no drag began during the delay before auto-selecting.
            StopTimer();
            if (Control == null || Control.IsDisposed)
                return;
            if (tabManager == null || tabManager.IsDragging)
                return;
            tabManager.AutoSelectTab(TabItem);
        }

        private void StopTimer()
        {
            if (timer == null)
                return;
            timer.Stop();
            // The handler is removed and the timer disposed so a stopped timer cannot call back
            // into this element.
            timer.Tick -= new EventHandler(OnTimerTick);
            timer.Dispose();
            timer = null;
        }

        protected override void OnDispose()
        {
            // The timer is stopped before base disposal so no tick reaches a disposed element.
            StopTimer();
            base.OnDispose();
        }

        protected internal override void OnMouseHover()
        {
            ITabItem tab = TabItem;
            if (tab != null && !tabManager.Disposed)
            {
                // Compares the tab text's length with the characters the text element actually
                // drew; 8 characters with 5 rendered gives false. Null text counts as fully
                // rendered. PositionChildElements turns on TrackCharactersRendered so this count
                // is kept.
                bool allTextRendered = tab.Text != null ? tab.Text.Length == ImageAndTextElement.TextElement.CharactersRendered : true;
                tabManager.MouseHoverTab(this, tab, allTextRendered);
            }
        }

        protected override void OnCheckStateChange()
        {
            // Any pending auto-select is cancelled because the tab is being toggled now; a
            // disabled element does not report the click to the manager.
            StopTimer();
            if (Enabled)
                tabManager.TabClick(TabItem);
            base.OnCheckStateChange();
        }

        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // The manager may draw the borders itself; when it returns true, the base borders are
            // skipped.
            if (tabManager.DrawTabBorders(TabItem, ref drawParams))
                return;
            base.DrawBorders(ref drawParams);
        }

        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            ITabItem tab = TabItem;
            if (tab != null && !tabManager.Disposed)
                tabManager.DoubleClickTab(this, tab);
            base.OnDoubleClick(adjustableArea);
        }

        protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ITabItem tab = TabItem;
            if (tab != null && !tabManager.Disposed)
                tabManager.MouseMoveTab(this, tab, e);
        }

        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Base handling always runs, and its result is returned unless the manager reports
            // that it handled the mouse up.
            bool handled = base.OnMouseUp(e);
            ITabItem tab = TabItem;
            if (tab != null && !tabManager.Disposed && tabManager.MouseUpTab(this, tab, e))
                return true;
            return handled;
        }

        protected internal override void OnClick()
        {
            base.OnClick();
            ITabItem tab = TabItem;
            if (tab != null && !tabManager.Disposed)
                tabManager.ClickTab(this, tab);
        }

        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            ITabItem tab = TabItem;
            // The manager gets the first chance to handle the press, then the after-mouse-down
            // hook runs for visible tabs; only if neither handles it does the base press logic
            // run.
            if (tab != null && !tabManager.Disposed && tabManager.MouseDownTab(this, tab, e))
                return true;
            if (tab != null && tab.Visible && tabManager.AfterMouseDownTab(this, tab, e))
                return true;
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        protected override void PositionChildElements()
        {
            TabManager manager = this.TabManager;
            ITabItem tab = TabItem;
            if (tab != null && manager != null)
            {
                ImageAndTextUIElementEx element = ImageAndTextElement;
                if (element != null)
                {
                    bool isVertical = manager.IsVerticalText;
                    bool isRotated = manager.IsRotatedText;
                    // In compressed layout, unselected tabs show no text and only the selected one
                    // keeps its caption.
                    bool isCompressed = manager.TabProvider.TabLayoutStyle == TabLayoutStyle.SingleRowCompressed;
                    TabState state = manager.GetTabItemState(tab);
                    bool isSelected = (state & TabState.Selected) != 0;

                    AppearanceData appearance = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.AllRender;
                    tab.ResolveAppearance(state, ref appearance, ref flags);

                    HAlign textHAlign = appearance.TextHAlign;
                    VAlign textVAlign = appearance.TextVAlign;
                    HAlign imageHAlign = appearance.ImageHAlign;
                    VAlign imageVAlign = appearance.ImageVAlign;
                    // Alignments from the appearance are translated for vertical and rotated text
                    // before being handed to the child.
                    TabManager.TranslateAlignment(ref textHAlign, ref textVAlign, isVertical, isRotated);
                    TabManager.TranslateAlignment(ref imageHAlign, ref imageVAlign, isVertical, isRotated);
                    AppearanceData.ContentAlignmentFromHVAlign(imageHAlign, imageVAlign);

                    System.Windows.Forms.ImageList imageList = manager.GetImageList(tab);
                    element.Image = appearance.GetImage(imageList);
                    element.ImageElement.ColorMaps = manager.GetImageColorMapTable(tab, appearance.Image);
                    element.Padding = manager.TabProvider.TabPadding;
                    element.ScaledImageSize = manager.TabProvider.ImageSize;
                    element.ScaleImage = manager.TabProvider.ScaleImages;
                    element.UseTextPlacement = false;
                    if (isCompressed && !isSelected)
                        element.Text = null;
                    else
                        element.Text = tab.Text;
                    element.TextHAlign = textHAlign;
                    element.TextVAlign = textVAlign;
                    element.ImageHAlign = imageHAlign;
                    element.ImageVAlign = imageVAlign;
                    // Required by OnMouseHover, which compares this count with the text length.
                    element.TextElement.TrackCharactersRendered = true;
                    element.TextElement.FocusableMouseButtons = System.Windows.Forms.MouseButtons.Left;
                    element.RotateText = isRotated;
                    element.Vertical = isVertical;
                    element.HotkeyPrefix = manager.TabProvider.HotkeyPrefix;
                }
            }
            // Base positioning runs after the child is configured, and also when no tab or manager
            // is set.
            base.PositionChildElements();
        }

        protected internal override void OnCaptureAborted()
        {
            base.OnCaptureAborted();
            // The manager is told after the base handles the lost capture.
            if (tabManager != null)
                tabManager.ElementCaptureAborted(this);
        }
    }
}
