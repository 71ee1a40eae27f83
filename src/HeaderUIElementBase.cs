using System.Windows.Forms;

namespace Infragistics.Win
{
    #region HeaderUIElementBase

    /// <summary>
    /// HeaderUIElementBase
    /// </summary>
    public class HeaderUIElementBase : AdjustableUIElement
    {
        /// <summary>
        /// Indicates whether the mouse has entered thne element
        /// </summary>
        private bool mouseEnteredElem = false;

        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="HeaderUIElementBase" />
        /// </summary>
        /// <param name="parent">Parent</param>
        /// <param name="supportsLeftRightAdjustments">If true, the element is adjustable along the X-axis and can be resized</param>
        /// <param name="supportsUpDownAdjustments">If true, the element is adjustable along the Y-axis and can be resized</param>
        public HeaderUIElementBase(UIElement parent, bool supportsLeftRightAdjustments, bool supportsUpDownAdjustments)
            : base(parent, supportsLeftRightAdjustments, supportsUpDownAdjustments)
        {
        }
        #endregion Constructor

        #region OnMouseEnter

        /// <summary>
        /// Method invoked when the pointer enters the area of the element
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // The flag is kept even when tracking is off, so HeaderState reflects the pointer once
            // a derived class turns tracking on.
            this.mouseEnteredElem = true;

            // Only redraw the element if the control supports themes.
            if (this.ActiveThemeMouseTracking && this.ControlElement.UltraControl.SupportThemes)
                this.Invalidate();
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Method invoked when the pointer leaves the area of the element
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Clearing the flag removes HotTracked, but an element that still holds capture keeps
            // MouseDownAndOver.
            this.mouseEnteredElem = false;

            // Only redraw the element if the control supports themes.
            if (this.ActiveThemeMouseTracking && this.ControlElement.UltraControl.SupportThemes)
                this.Invalidate();
        }
        #endregion // OnMouseLeave

        #region ActiveThemeMouseTracking

        /// <summary>
        /// Gets whether current theme supports interactiveness via the mouse (e.g. hot tracking)
        /// </summary>
        protected virtual bool ActiveThemeMouseTracking
        {
            get
            {
                // In the base class HeaderState is always Normal and entering or leaving never
                // invalidates the element, unless a derived class overrides this.
                return false;
            }
        }
        #endregion // ActiveThemeMouseTracking

        #region HeaderState

        /// <summary>
        /// Gets the button state on this UI element
        /// </summary>
        /// <remarks>
        /// <p class="body">If <see cref="ActiveThemeMouseTracking"/> is True this method will
        /// determine the current <see cref="UIElementButtonState"/> of the element</p>
        /// </remarks>
        protected virtual UIElementButtonState HeaderState
        {
            get
            {
                if (!this.ActiveThemeMouseTracking)
                    return UIElementButtonState.Normal;

                // Start off with the hot tracked state if the mouse is over the element
                UIElementButtonState state = this.mouseEnteredElem ? UIElementButtonState.HotTracked : UIElementButtonState.Normal;
                
                // ControlElement may be null here, so both the capture test and the Control lookup
                // guard against it.
                ControlUIElementBase controlElem = this.ControlElement;

                // If this element has capture, use the MouseDownAndOver state.
                //
                if (null != controlElem && this == controlElem.ElementWithMouseCapture)
                    state = UIElementButtonState.MouseDownAndOver;

                // Every check below can only lower the state to Normal, so they are skipped when
                // the state is already Normal.
                if (state != UIElementButtonState.Normal)
                {
                    Control control = controlElem != null ? controlElem.Control : null; 
                    if (control != null)
                    {
                        // If the control has the mouse capture but this element
                        // doesn't, the mouse was pressed over another element.
                        // In this case we want to show the normal state.
                        //
                        if( control.Capture && this != controlElem.ElementWithMouseCapture )
                            state = UIElementButtonState.Normal;

                        // The theme state drawing is interferring with design mode
                        // in the VS IDE, so we have to take these appearances
                        // out of the picture when we are in design mode.

                        if (state != UIElementButtonState.Normal)
                        {
                            // Site is null when the control is not sited. In design mode the state
                            // is forced to Normal even while this element holds capture.
                            if (null != control.Site && control.Site.DesignMode)
                                state = UIElementButtonState.Normal;
                        }
                    }
                }

                // Precedence: capture gives MouseDownAndOver, otherwise hover gives HotTracked.
                // The result falls back to Normal when another element holds capture or the
                // control is in design mode.
                return state;
            }
        }
        #endregion // HeaderState

        #region DrawTheme

        /// <summary>
        /// Attempts to draw the UI element using the theme
        /// </summary>
        /// <param name="drawParams">Drawing parameters</param>
        /// <returns>True if the element was drawn using the theme, false otherwise</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // The base RequiresSeparator returns false, so the NoSeparator item type is used by
            // default.
            ThemedHeader.HeaderItemType itemType = this.RequiresSeparator ? ThemedHeader.HeaderItemType.Normal : ThemedHeader.HeaderItemType.NormalNoSeparator;

            // A false result reports that the theme did not draw the element.
            return XPThemes.Header.DrawHeaderItem(itemType, ref drawParams, this.Rect, drawParams.InvalidRect, this.HeaderState);
        }
        #endregion // DrawTheme

        #region RequiresSeparator

        /// <summary>
        /// Determines whether a separator is drawn on the right of the header item.
        /// </summary>
        protected virtual bool RequiresSeparator
        {
            get
            {
                // Derived headers override this to draw the right-hand separator.
                return false;
            }
        }
        #endregion // RequiresSeparator

        #region Adjustable
        /// <summary>
        /// Returns true if the element can be adjusted.
        /// </summary>
        /// <seealso cref="Infragistics.Win.AdjustableUIElement.SupportsLeftRightAdjustments"/>
        /// <seealso cref="Infragistics.Win.AdjustableUIElement.SupportsUpDownAdjustments"/>
        public override bool Adjustable { get { return false; } }
        #endregion
    }
    #endregion // HeaderUIElementBase
}
