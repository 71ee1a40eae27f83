using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
    #region TabButtonSeparatorUIElement

	/// <summary>
	/// The TabButtonSeparatorUIElement paints a separator line in the
	/// scroll button area.
	/// </summary>
	public class TabButtonSeparatorUIElement : UIElement
	{
		/// <summary>
		/// Returns or sets a boolean indicating whether the separator is vertical or horizontal.
		/// </summary>
		public bool Vertical 
		{
			get 
			{
				return vertical;
			}
			set 
			{
				if (vertical != value)
				{
					vertical = value;

					// Skipped while drawing, so that changing the orientation during a paint pass
					// does not invalidate the element from inside that pass.
					if (!this.IsDrawing)
						this.Invalidate();
				}
			}
		}



		/// <summary>
		/// Initializes a new instance of the <see cref="TabButtonSeparatorUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element for this element.</param>
		public TabButtonSeparatorUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Draws the element borders.
		/// </summary>
		/// <param name="drawParams">Parameters associated with draw operation</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// draw only the middle line
			Color borderColor = drawParams.AppearanceData.BorderColor3DBase;
			// An unset 3D base color falls back to the back color, so both pens below always get a
			// non-empty base color to shade from.
			if (borderColor == Color.Empty)
				borderColor = drawParams.AppearanceData.GetBackColor(this.Enabled);

			// A dark line with a very light line beside it, both shaded from one base color, gives
			// an etched look. Only these two lines are drawn, never a full border.
			Pen p1 = drawParams.GetPen(DrawCache.PenType.Dark, borderColor);
			Pen p2 = drawParams.GetPen(DrawCache.PenType.LightLight, borderColor);
			
			Point top,bottom,top2,bottom2;

			Rectangle rect = this.Rect;

			if (this.Vertical)
			{
				// Integer division puts the dark line at or just left of the centre. For example,
				// Left 10 and Width 7 give x = 13 for the dark line and x = 14 for the light one.
				int halfWidth = rect.Width/2 + rect.Left;
				top = new Point(halfWidth, rect.Top);
				bottom = new Point(halfWidth, rect.Bottom);
				halfWidth++;
				top2 = new Point(halfWidth, rect.Top);
				bottom2 = new Point(halfWidth, rect.Bottom);
			}
			else
			{
				int halfHeight = rect.Height/2 + rect.Top;
				top = new Point(rect.Left, halfHeight);
				bottom = new Point(rect.Right, halfHeight);
				halfHeight++;
				top2 = new Point(rect.Left, halfHeight);
				bottom2 = new Point(rect.Right, halfHeight);
			}

			// The dark line is drawn first and the light line one pixel to the right of it, or one
			// pixel below it.
			drawParams.Graphics.DrawLine(p1, top, bottom);
			drawParams.Graphics.DrawLine(p2, top2, bottom2);
		}

		/// <summary>
		/// Overridden so that the back color is not drawn.
		/// </summary>
		/// <param name="drawParams">Parameters associated with draw operation</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Leave the Backcolor alone.
		}

		/// <summary>
		/// Separators are horizontal until Vertical is set.
		/// </summary>
		private bool vertical = false;
	}

	#endregion // TabButtonSeparatorUIElement

	#region TabCloseButtonUIElement

	/// <summary>
	/// Used to close the selected tab in the control.
	/// </summary>
	public class TabCloseButtonUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TabCloseButtonUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element for this element.</param>
		public TabCloseButtonUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>
		/// Gets the TabManager managing the TabGroupElement. Returns null if the element
		/// is not in the context.
		/// </summary>
		public TabManager TabManager
		{
			get
			{
				return this.GetContext(typeof(TabManager), true) as TabManager;
			}
		}

		/// <summary>
		/// Gets the manager's ScrollbuttonStyle.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				TabManager manager = this.TabManager;

				if (null != manager)
				{
					return manager.ScrollButtonStyleResolved;
				}
				else
				{
					return base.ButtonStyle;
				}
			}
		}

		/// <summary>
		/// Returns or sets a value indicating whether the object is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				TabManager manager = this.TabManager;

				if (null != manager)
				{
					// While a TabManager is in context, AllowClose decides this value. The value
					// stored by the setter is only returned when there is no manager.
					return manager.AllowClose;
				}
				else
				{
					return base.Enabled;
				}
			}
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Called to resolve the appearance that is applicable for the function of this element.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure on which to base the resolved appearance</param>
		/// <param name="requestedProps">A bit array of the specific properties of the appearance that the caller is trying to resolve.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			TabManager tabManager = this.TabManager;

			if (null != tabManager)
			{
				// The manager resolves the close-button appearance first, for the current button
				// state. The base call then fills only the properties still requested.
				tabManager.ResolveCloseButtonAppearance(ref appearance, ref requestedProps, ButtonState);
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Called when the button is clicked.
		/// </summary>
		/// <returns>True if Valueis changed else false.</returns>
		protected override bool ButtonClick()
		{
			TabManager tabManager = this.TabManager;

			if (null != tabManager)
			{
				tabManager.CloseButtonClick();
			}

			// Always false, whether or not a manager handled the click.
			return false;
		}

		/// <summary>
		/// Draws the themed non-client portion of the element.
		/// </summary>
		/// <param name="drawParams">Parameters associated with draw operation</param>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			TabManager tabManager = this.TabManager;

			if (null != tabManager)
			{
				// The button background is drawn with the scroll thumb theme part. If the theme
				// call fails, returning false lets the base class draw the button without a theme.
				System.Windows.Forms.Orientation orientation = tabManager.IsVerticalTab ?
					Orientation.Vertical : Orientation.Horizontal;
				
				
				// Draw the image depending on the scrollbar theme.
				if (!XPThemes.ScrollBar.DrawScrollThumb(orientation,
					ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState, false))
				{
					// Unable to draw with theme so defer to button drawing base method.
					return false;
				}

                // The TabManager handles the closebutton image draw
                tabManager.DrawCloseImage(ref drawParams, this.Rect, Point.Empty);
				// The themed path draws the image with no offset. The unthemed path in
				// DrawForeground shifts it by the button state.
				return true;
			}

			return base.DrawTheme(ref drawParams);
		}

		/// <summary>
		/// Draws the element foreground.
		/// </summary>
		/// <param name="drawParams">Parameters associated with draw operation</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
            TabManager tabManager = this.TabManager;

            if (null != tabManager)
            {
                // We should call the TabManager's DrawCloseImage method and
                // let it handle drawing the image in the correct position
                Size imageOffset = DrawCache.GetButtonImageOffset(ButtonState, ButtonStyle, ButtonType);

                // The offset comes from the button state, style and type, so the image moves with
                // the button, for example when it is pressed.
                Point offset = new Point(imageOffset.Width, imageOffset.Height);
                tabManager.DrawCloseImage(ref drawParams, this.Rect, offset);
            }


			base.DrawForeground(ref drawParams);
		}

		/// <summary>
		/// Initializes the default appearance values.
		/// </summary>
		/// <param name="appearanceData">Appearance to be modified.</param>
		/// <param name="requestedProps">Refers to which Appearance properties are to be resolved. The method should modify
		/// this value to indicate which properties were not resolved by this method and will still need to be
		/// resolved by the element before calling the override's drawing base class method.</param>
		protected override void InitializeDefaultAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			// The back colors default to Transparent only when they were requested and nobody set
			// them. Clearing the flag tells the caller the property is resolved.
			if ( !appearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) &&
				0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
                appearanceData.BackColor = System.Drawing.Color.Transparent;

				requestedProps &= (~AppearancePropFlags.BackColor);
			}

            if (!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor2) &&
                0 != (requestedProps & AppearancePropFlags.BackColor2))
            {
                appearanceData.BackColor2 = System.Drawing.Color.Transparent;

                requestedProps &= (~AppearancePropFlags.BackColor2);
            }
		}
	}

	#endregion // TabCloseButtonUIElement
}
