using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A UIElement that contains a Min or Max button for a scrollbar.
	/// </summary>
	public class MinMaxButtonUIElement : ButtonUIElementBase
	{	
		/// <summary>
		/// Arrow direction passed to DrawArrowIndicator. Reset replaces it so an existing element
		/// can be reused for another button.
		/// </summary>
		private ScrollButton direction;

		#region Constructor
		
		/// <summary>
		/// Creates a new MinMaxButtonUIElement.
		/// </summary>
		/// <param name="parent">Parent Element.</param>
		/// <param name="direction">ScrollButton.Right, ScrollButton.Left, ScrollButton.Up, or ScrollButton.Down. Note that direction is a misnomer</param>
		public MinMaxButtonUIElement( ScrollBarUIElement parent, ScrollButton direction ) : base( parent )
		{
			this.direction = direction;
		}

		#endregion Constructor

		#region Infrastructure
		
		// we need to support reusing the element so we implemented
		// a Reset method
		internal protected void Reset(ScrollButton direction)
		{
			this.direction = direction;
		}
		#endregion // Infrastructure

		#region Properties

		#region Public

		/// <summary>
		/// ScrollButton.Right, ScrollButton.Left, ScrollButton.Up, or ScrollButton.Down. Note that direction is a misnomer
		/// </summary>
		public ScrollButton Direction { get { return this.direction; } }

        /// <summary>
        /// Returns the button style based on the resolved button style
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get
            {
                // The null check covers a scrollbar element whose ScrollInfo is null; then the
                // base style is used instead of the resolved one.
                ScrollBarInfo info = this.ScrollInfo;

                if (info != null)
                    return this.ScrollInfo.ButtonStyleResolved;

                return base.ButtonStyle;
            }
        }
		#endregion // Public

		#region Private

        private ScrollBarInfo ScrollInfo
        {
            get
            {
                // Expects a ScrollBarUIElement ancestor. Min and max buttons read the shared
                // ScrollBarInfo from there rather than holding their own.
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
		#endregion // Private

		#endregion Properties

		#region Base class overrides

        #region DrawForeground

        /// <summary>
        /// Called when the element is to draw its foreground.
        /// </summary>
        /// <param name="drawParams">Contains relevant information required for drawing.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
			// The arrow is sized to the whole element rect and drawn with the same ButtonStyle the
			// background used, so both stay in step.
			drawParams.DrawArrowIndicator(this.direction, this.Rect, this.Rect.Size, this.ButtonState, this.ButtonStyle, this.ButtonType, true, true);
        }
        #endregion // DrawForeground

		#region InitAppearance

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
		#endregion InitAppearance

		#region OnClick

		/// <summary>
		/// Invoked when a left mouse button down followed by a left mouse button up is made over this
		/// control.
		/// </summary>
		protected internal override void OnClick()
		{
			// only invoke the event if we received a left button down before
			if (leftButtonDown)
                this.FireClickEvent();
		}
		#endregion // OnClick

        #region DrawTheme

        /// <summary>
        /// Draws the themed borders and background for the element.
        /// </summary>
		/// <param name="drawParams">Contains a reference to the graphics object, as well as the phase and other related information required for drawing.</param>
        /// <returns>If the method is unable to draw the elements using the theme, it will return false and then the method DrawBackColor and DrawBorders will be called.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            ScrollBarInfo info = this.ScrollInfo;

            // in theory it shouldn't ever be null
            if (info == null)
                return false;

            bool result;

			// The themed background uses the scroll thumb part, not the arrow button part, and
			// takes the scrollbar's orientation from the info.
			result = XPThemes.ScrollBar.DrawScrollThumb(
				info.Orientation,
				ref drawParams,
				this.Rect,
				drawParams.InvalidRect,
				this.ButtonState,
				false);

            // The theme call draws only the background, so the arrow has to be drawn here. When it
            // returns false, the non-themed path draws instead.
            if (result)
                this.DrawForeground(ref drawParams);
            
            return result;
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
                appearanceData.BorderColor3DBase = SystemColors.Control;
                // Clearing the flag marks the border color as resolved, so later steps do not
                // replace this control color.
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }

            UIElementButtonStyle buttonStyle = this.ButtonStyle;

            // Only the Office2003ToolbarButton style takes the base defaults. Every other style
            // keeps just the border color set above.
            if (buttonStyle != UIElementButtonStyle.Office2003ToolbarButton)
                return;

			base.InitializeDefaultAppearance (ref appearanceData, ref requestedProps);
		}
		#endregion // InitializeDefaultAppearance

		#endregion Base class overrides
    }
}
