using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	#region ScrollArrowUIElement class 
	/// <summary>
	/// Represents an oversized scroll button.  It is oversized as all direct access to the scroll button elements
	/// not located under a ScrollBarUIElement was removed, but kept in the project for future reference.
	/// </summary>
	public class ScrollArrowUIElement : ScrollButtonUIElement
	{
		private ScrollButton scrollButton;
		
		/// <summary>
		/// Constructor for ScrollArrowUIElement class.
		/// </summary>
		/// <param name="parent">Represents the pointer to the scrollbar element containing this element.</param>
		/// <param name="scrollButtonType">Specifies the scroll button type.</param>
		public ScrollArrowUIElement(ScrollBarUIElement parent, ScrollButton scrollButtonType) : base(parent, scrollButtonType, 50, 200)
		{
			// Kept here so Direction can return the button type. The 50 and 200 are passed
			// straight to the base constructor.
			scrollButton = scrollButtonType;			
		}

		/// <summary>
		/// Specifies the direction represented by this element.
		/// </summary>
		public ScrollButton Direction
		{
			get{ return this.scrollButton; }
		}

		/// <summary>
		/// Overrides ButtonStyle.  Returns the ButtonStyleResolved from the ScrollBarInfo
		/// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                ScrollBarInfo info = this.ScrollInfo;

                if (info == null)
                    return base.ButtonStyle;

                return this.ScrollInfo.ButtonStyleResolved;
            }           
        }

		/// <summary>
		/// Always true for this element, whatever the button style.
		/// </summary>
		protected override bool DrawsImageBackground
		{
			get
			{								
				return true;
			}
		}
       
        private ScrollBarInfo ScrollInfo
        {
            get
            {
                return (ScrollBarInfo)((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).ScrollInfo;
            }
        }

        private ScrollBarLook ScrollLook
        {
            get
            {
                return ((ScrollBarUIElement)this.GetAncestor(typeof(ScrollBarUIElement))).ScrollLook;
            }
        }


		/// <summary>
		/// Called when the element is to resolve its appearance.
		/// </summary>
        /// <param name="appearance">AppearanceData that must be resolved and is to be modified.</param>
        /// <param name="requestedProps">Flags indicating which properties need to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// get the scroll look
			ScrollBarLook look = this.ScrollLook;

			// resolve the different appearance colors
			if (null != look)
				look.ResolveButtonAppearance(ref appearance, ref requestedProps);

			// continue on to the BaseButton to pick up the rest of the appearance properties.
			base.InitAppearance(ref appearance, ref requestedProps);
        }

		/// <summary>
		/// Invoked when the mouse button is released over this element.
		/// </summary>
		/// <param name="e">The mouse event arguments.</param>
		/// <returns>See base class</returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{			
			// A manual scroll is involved so be sure we 
			// only invoke the regular mouse up if there isnt one
			if ((ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown)
				return base.OnMouseUp(e);

			// Reached only while the button is in the MouseDown state, which means a scroll was
			// started by this press.
			bool retValue;

			// We no longer have to manually set the button state
			// to none or handle the MouseCaptureChanged event to
			// release the capture because this was moved upward to
			// the scrollbuttoncontainer.

			retValue = base.OnMouseUp(e);

			// EndScroll runs after the base has handled the release, and only if a ScrollBarInfo
			// is reachable.
			ScrollBarInfo info = this.ScrollInfo;
			if(info != null)
				info.EndScroll();

			return retValue;
		}

		/// <summary>
		/// Indicates that the mouse capture on this element has been taken away.
		/// </summary>
        protected internal override void OnCaptureAborted()
		{			
			// A manual scroll is involved so be sure we 
			// only invoke the regular mouse up if there isnt one
			if ((ButtonState & UIElementButtonState.MouseDown) != UIElementButtonState.MouseDown)
			{
				// No press is in progress, so there is no scroll to end. Only the base handling
				// applies.
				base.OnCaptureAborted();
				return;
			}

			base.OnCaptureAborted();

			// End the scroll before resetting the button state so that
			// no additional redraw is caused.
			ScrollBarInfo info = this.ScrollInfo;
			if ( info != null )
				info.EndScroll();

			// The button state is reset only after the scroll has ended, in line with the comment
			// above.
			this.ResetButtonState();

			// Clears the press so a later click is not treated as following a left button down.
			this.leftButtonDown = false;
		}

        #region DrawTheme

        /// <summary>
        /// Draws the themed borders and background for the element.
        /// </summary>
        /// <param name="drawParams">Contains a reference to the graphics object, as well as the phase and other related information required for drawing.</param>
        /// <returns>If the method is unable to draw the elements using the theme, it will return false and then the method DrawBackColor and DrawBorders will be called.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // The themed arrow part is chosen from Direction. Unlike MinMaxButtonUIElement, no
            // separate foreground is drawn on success.
            return XPThemes.ScrollBar.DrawScrollButton(this.Direction, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState);
        }
        #endregion //DrawTheme

		#region InitializeDefaultAppearance

		/// <summary>
		/// Used to initialize the default appearance. This provides the elements with
		/// an opportunitiy to override the default appearance, for example, by setting
		/// an image.
		/// </summary>
		/// <param name="appearanceData">Reference to the AppearancedData that should be populated</param>
		/// <param name="requestedProps">The properties being requested</param>
		protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
            // for consistency with windows
            if ( (requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase &&
                 !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
            {
                // Fills in the border color only when it is requested and not already set, so an
                // explicit setting is kept.
                appearanceData.BorderColor3DBase = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }

            UIElementButtonStyle buttonStyle = this.ButtonStyle;

            // Only the Office2003ToolbarButton style takes the base defaults. Other styles keep
            // just the border color above.
            if (buttonStyle != UIElementButtonStyle.Office2003ToolbarButton)
                return;

			base.InitializeDefaultAppearance (ref appearanceData, ref requestedProps);
		}
		#endregion // InitializeDefaultAppearance
	}
	#endregion // ScrollArrowUIElement class
}
