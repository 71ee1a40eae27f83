namespace Infragistics.Win.UltraWinScrollBar
{
	using System;
	using Infragistics.Win;
	using System.Windows.Forms;
	using System.Drawing;
	using Infragistics.Win.UltraWinScrollBar;
	using Infragistics.Win.Layout;
	using Infragistics.Win.Design;
	using Infragistics.Shared;

	/// <summary>
	/// UIElement that presents the sub-area of a scrollbar track that's used to scroll by "pages" (large-increments).
	/// </summary>
	public class ScrollTrackSubAreaUIElement : ScrollButtonUIElement
	{
		#region Private Members

		// Direction for this element's pseudo scrollbutton.
		//
		private	ScrollButton	direction;

		// Whether this element is for the left/top track.
		// 
		private bool	leftTop = true;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ScrollTrackSubAreaUIElement"/>
		/// </summary>
		/// <param name="parent">Parent uielement.</param>
		/// <param name="direction">To determine if we're over left/top or right/bottom subarea.</param>
		/// <param name="topLeftTrack">Whether it's for the upper or bottom track.</param>
		public ScrollTrackSubAreaUIElement( UIElement parent, ScrollButton direction, bool topLeftTrack ) 
			: base( parent, direction, 50, 200 )
		{
			// Direction is kept here because OnClick passes it to LargeIncrement to choose which
			// way to page.
			this.direction = direction;

			this.leftTop = topLeftTrack;
		}

		/// <summary>
		/// Resets the direction and track type.
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="topLeftTrack"></param>
		internal void Reset( ScrollButton direction, bool topLeftTrack )
		{
			// Lets the parent track reuse this element on each layout pass and only refresh its
			// direction and side.
			this.direction = direction;
			this.leftTop = topLeftTrack;
		}

		#endregion // Constructor

		#region ButtonStyle

		/// <summary>
		/// Normally scrollbar buttons are of borderless style. Derived elements could
		/// override and return an alternative button style.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return UIElementButtonStyle.Borderless;
			}
		}

		#endregion // ButtonStyle

		#region InitAppearance
		/// <summary>
		/// Called when initializing the appearance for the element.
		/// Derived classes need to assign all of the appearance properties
		/// that they support as well as modify the requestedProperties parameter
		/// to indicate which properties it resolved.
		/// </summary>
		/// <param name="appearance">The AppearanceData structure that should be initialized</param>
		/// <param name="requestedProps">Flags indicating which properties.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ScrollBarLook scrollLook = this.ScrollLook;
			if ( null == scrollLook )
				return;

			// A pressed color is supplied only while the mouse is both down and over, only if
			// BackColor was asked for, and only if nothing else has set it yet. In any other state
			// the appearance is left untouched.
			if ( ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver ) 
				&& ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				// Uses a local flag copy, so resolving the track color cannot change the caller's
				// requestedProps; those are cleared explicitly below.
				AppearancePropFlags flags = AppearancePropFlags.BackColor;
				scrollLook.ResolveScrollTrackAppearance( ref appearance, ref flags );

				if ( Color.Empty != appearance.BackColor )
				{
					Color color = appearance.BackColor;

					// Math.Abs(c - 255) is 255 - c, which inverts each channel. For example, (200,
					// 100, 0) becomes (55, 155, 255). FromArgb with three values always yields an
					// opaque color.
					int r = Math.Abs( color.R - 255 );
					int g = Math.Abs( color.G - 255 );
					int b = Math.Abs( color.B - 255 );

					appearance.BackColor = Color.FromArgb( r, g, b );

					// If the track color is already the same as buttons, then emphasize up and down buttons differently
					//
					if ( color.ToArgb( ) == SystemColors.Control.ToArgb( ) )
					{
						r = Math.Abs( SystemColors.ControlLightLight.R - 255 );
						g = Math.Abs( SystemColors.ControlLightLight.G - 255 );
						b = Math.Abs( SystemColors.ControlLightLight.B - 255 );
						appearance.BackColor2 = Color.FromArgb( r, g, b );
					}
					else
						appearance.BackColor2 = appearance.BackColor;
				}
				else
					appearance.BackColor = appearance.BackColor2 = Color.Black;

				// Both flags are cleared so later resolution cannot overwrite the pressed colors
				// set here.
				requestedProps &= ~AppearancePropFlags.BackColor;

				// BackColor2 has been resolved as well so remove it from the
				// requested appearance props.
				//
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}
		}

		#endregion // InitAppearance

		#region OnMouseUp

		/// <summary>
		/// Called when the mouse goes up on the element.
		/// </summary>	
		/// <param name="e">Event args representing the mouse event's arguments.</param>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Without a press in progress there is no scroll to end, so only the base handling
			// runs.
			if ( ( this.ButtonState & UIElementButtonState.MouseDown ) != UIElementButtonState.MouseDown )
				return base.OnMouseUp( e );

			// The base runs first; EndScroll then follows, and the base result is returned.
			bool result = base.OnMouseUp( e );

			// Priority Scrolling
			//
			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null != scrollInfo )
			{
				scrollInfo.EndScroll( );
			}

			return result;
		}
		#endregion OnMouseUp

		#region OnCaptureAborted

		/// <summary>
		/// Called when mouse capture is aborted on this element due to
		/// external factors like a key down.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Same rule as OnMouseUp: extra cleanup is done only if the capture was lost during a
			// press.
			if ( ( this.ButtonState & UIElementButtonState.MouseDown ) != UIElementButtonState.MouseDown )
			{
				base.OnCaptureAborted( );
				return;
			}

			base.OnCaptureAborted( );

			// Priority Scrolling
			//
			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null != scrollInfo )
			{
				scrollInfo.EndScroll( );
			}

			// Clearing leftButtonDown stops a later OnClick from paging after the capture was
			// lost.
			this.ResetButtonState( );			
			this.leftButtonDown = false;
		}

		#endregion // OnCaptureAborted

		#region OnClick

		/// <summary>
		/// Called when a mouse click occurs on the element.
		/// </summary>	
		protected internal override void OnClick()
		{
			// Only a left-button click pages. base.OnClick runs first in both branches.
			if ( leftButtonDown )
			{
				base.OnClick( );
				ScrollBarInfo scrollInfo = this.ScrollInfo;
				if ( null != scrollInfo )
					scrollInfo.LargeIncrement( this.direction );
			}
			else
			{
				base.OnClick( );
			}
		}

		#endregion // OnClick

		#region DrawForeground

		/// <summary>
		/// Draws the UIElement's foreground on the screen.  Supported flags on the draw params are
		/// DrawRequest.SkipChildren, DrawRequest.SkipNonChildren and DrawRequest.DrawPhase.Text when the
		/// control is selected.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawForeground

		#region DrawTheme

		/// <summary>
		/// Called when the control should draw the theme background. If the drawParams' SuggestedThemeClass 
		/// property is not null then it will draw the element using that theme. Otherwise it will
		/// call the base method.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams via which the theme will be drawn.</param>
		/// <returns>True if the element was drawn using a theme. False otherwise.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null == scrollInfo )
				return false;

			// UpperTrack chooses which half of the track the theme draws.
			return XPThemes.ScrollBar.DrawScrollTrack( scrollInfo.Orientation, 
				this.UpperTrack,
				ref drawParams, this.Rect, 
				drawParams.InvalidRect, this.ButtonState );
		}


		#endregion // DrawTheme
		
		#region DrawBackColor

		// Override the DrawBackColor and if the element is pressed draw our custom hatch style
		// background because it most closely reflects the look of VS 2005 scrollbars.
		//
		/// <summary>
		/// Draws the backcolor. Nothing is drawn unless the element is pressed.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Outside the pressed-and-over state nothing is painted, so the parent track's
			// background shows through.
			if ( ( this.ButtonState & UIElementButtonState.MouseDownAndOver ) != UIElementButtonState.MouseDownAndOver )
				return;

			Brush brush;
			// Colors differ only when the track color matched SystemColors.Control in
			// InitAppearance.
			if ( drawParams.AppearanceData.BackColor != drawParams.AppearanceData.BackColor2 )
				brush = drawParams.CreateHatchBrush( System.Drawing.Drawing2D.HatchStyle.Percent50,
					drawParams.AppearanceData.BackColor2, drawParams.AppearanceData.BackColor );
			else
				brush = drawParams.CreateSolidBrush( drawParams.AppearanceData.BackColor );
			
			drawParams.Graphics.FillRectangle( brush, this.RectInsideBorders );
			// The brush is created on every draw, so it is disposed right after the fill.
			brush.Dispose( );
		}

		#endregion // DrawBackColor

		#region IsButtonStyleMouseActive

		/// <summary>
		/// Specifies whether the button style should react when the mouse is over the button.
		/// Derived classes can override this to return false which will cause the button to
		/// not enter the mouse over state and won't look depressed when the mouse is over it.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{ 
			get
			{ 
				return true;
			}
		}

		#endregion // IsButtonStyleMouseActive

		#region Direction

		/// <summary>
		/// Determines if this is for left/up track or right/down track.
		/// </summary>
		public ScrollButton Direction
		{
			get
			{
				return this.direction;
			}
		}

		#endregion // Direction

		#region UpperTrack

		/// <summary>
		/// Determines if this is for left/up track or right/down track.
		/// </summary>
		public bool UpperTrack
		{
			get
			{
				return this.leftTop;
			}
		}

		#endregion // UpperTrack

		#region ScrollInfo

		private ScrollBarInfo ScrollInfo
		{
			get
			{
				// Callers null-check only the returned ScrollInfo, so this element must sit
				// beneath a ScrollBarUIElement.
				return ((ScrollBarUIElement)this.GetAncestor( typeof( ScrollBarUIElement ) )).ScrollInfo;
			}
		}

		#endregion // ScrollInfo

		#region ScrollLook
		
		private ScrollBarLook ScrollLook
		{
			get
			{
				return ((ScrollBarUIElement)this.GetAncestor( typeof( ScrollBarUIElement ) )).ScrollLook;
			}
		}

		#endregion // ScrollLook

		#region DrawsImageBackground

		/// <summary>
		/// If true the UIElement will check its appearace component's ImageBackground
		/// property and if the Image is not null then the background will be drawn using
		/// the ImageBackground property. Derived classes can override this method and 
		/// return false to prevent this. Overridden version in the ImageUIElement class 
		/// returns false.
		/// </summary>
		protected override bool DrawsImageBackground 
		{
			get { return true; }
		}

		#endregion // DrawsImageBackground
	}
}
