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
	/// UIElement that represents the area of a scrollbar where you can click to 
	/// scroll by large-increments (as if paging by each 'page'). 
	/// </summary>
	public class ScrollTrackUIElement : UIElement
	{
		// Element that represents the scrollthumb
		//
		private ScrollThumbUIElement scrollThumbElement				= null;

		// Uielements that represent the areas of the track
		//
		private ScrollTrackSubAreaUIElement scrollTrackLeftUp		= null;
		private ScrollTrackSubAreaUIElement scrollTrackRightDown	= null;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		public ScrollTrackUIElement( ScrollBarUIElement parent ) : base( parent )
		{
		}
		
		
		#region PositionChildElements

		/// <summary>
		/// Called when the positions of the child elements need to be adjusted.
		/// </summary>
		protected override void PositionChildElements()
		{
            // Children are cleared first, so every early return below leaves the track with no
            // thumb and no sub-areas.
            this.ChildElements.Clear();

			Rectangle rect = this.RectInsideBorders;

			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( !this.Enabled || this.Disposed || null == scrollInfo )
				return;

			// Don't position stuff if the track is too small for the thumb, left/up button, and down/right buttons.
			//
			if ( scrollInfo.Orientation == System.Windows.Forms.Orientation.Vertical && rect.Height < 8 )
				return;
			if ( scrollInfo.Orientation == System.Windows.Forms.Orientation.Horizontal && rect.Width < 8 )
				return;

			// Position the scrollthumb element.
			//
			if ( null == this.scrollThumbElement )
				this.scrollThumbElement = new ScrollThumbUIElement( this );

			// The thumb rectangle is computed within RectInsideBorders. The two sub-areas fill the
			// gaps before and after it.
			Rectangle thumbRect = scrollInfo.GetScrollThumbRect( rect );

			this.scrollThumbElement.Rect = thumbRect;

			this.ChildElements.Add( this.scrollThumbElement );

			// The thumb timer runs only while the scrollbar shows focus.
			if ( scrollInfo.ShowsFocus )
				this.scrollThumbElement.StartTimer( );
			else
				this.scrollThumbElement.StopTimer( );

			// Position the up/left or right/down track uielements. Horizontal scrollbar means 
			// up/left is 'left'. Vertical means up/left is 'up'.
			//
			bool horizontalScrollbar = this.ScrollInfo.Orientation == System.Windows.Forms.Orientation.Horizontal;

			ScrollButton dir = horizontalScrollbar ? System.Windows.Forms.ScrollButton.Left : System.Windows.Forms.ScrollButton.Up;

			// The existing sub-area is reused. Reset refreshes its direction because the
			// orientation may have changed since the last layout.
			if ( null == this.scrollTrackLeftUp )
				this.scrollTrackLeftUp = new ScrollTrackSubAreaUIElement( this, dir, true );
			else
				this.scrollTrackLeftUp.Reset( dir, true );
			
			// Repeat settings are copied on every layout so changes on the ScrollBarInfo take
			// effect.
			this.scrollTrackLeftUp.AutoRepeatDelay = scrollInfo.AutoRepeatDelay;
			this.scrollTrackLeftUp.PriorityScrolling = this.ScrollInfo.PriorityScrolling;

			if ( horizontalScrollbar )
			{
				// A sub-area is added only when there is a gap. For example, with rect.Left 0 and
				// thumb.Left 30 it is 30 wide from 0. A thumb at the start gets no element, so a
				// zero-size element is never added.
				if ( thumbRect.Left > rect.Left )
				{
					Size trackSize = new Size( thumbRect.Left - rect.Left, rect.Height );
					this.scrollTrackLeftUp.Rect =  new Rectangle( rect.Location, trackSize );
					this.ChildElements.Add( this.scrollTrackLeftUp );
				}
			}
			else
			{
				if ( thumbRect.Top > rect.Top )
				{
					Size trackSize = new Size( rect.Width, thumbRect.Top - rect.Top );
					this.scrollTrackLeftUp.Rect =  new Rectangle( rect.Location, trackSize );
					this.ChildElements.Add( this.scrollTrackLeftUp );
				}
			}


			dir = horizontalScrollbar ? ScrollButton.Right : ScrollButton.Down;

			if ( null == this.scrollTrackRightDown )
				this.scrollTrackRightDown = new ScrollTrackSubAreaUIElement( this, dir, false );
			else
				this.scrollTrackRightDown.Reset( dir, false );
			
			this.scrollTrackRightDown.AutoRepeatDelay = scrollInfo.AutoRepeatDelay;
			this.scrollTrackRightDown.PriorityScrolling = this.ScrollInfo.PriorityScrolling;

			if ( horizontalScrollbar )
			{
				if ( thumbRect.Right < rect.Right )
				{
					// For example, with rect.Right 200 and thumbRect.Right 150, the area is 50
					// wide and starts at 150.
					Size trackSize = new Size( rect.Right - thumbRect.Right, rect.Height );
					Point trackLocation = new Point( thumbRect.Right, rect.Top );
					this.scrollTrackRightDown.Rect =  new Rectangle( trackLocation, trackSize );
					this.ChildElements.Add( this.scrollTrackRightDown );
				}
			}
			else
			{
				if ( thumbRect.Bottom < rect.Bottom )
				{
					Size trackSize = new Size( rect.Width, rect.Bottom - thumbRect.Bottom );
					Point trackLocation = new Point( rect.Left, thumbRect.Bottom );
					this.scrollTrackRightDown.Rect =  new Rectangle( trackLocation, trackSize );
					this.ChildElements.Add( this.scrollTrackRightDown );
				}
			}
		}
		
		#endregion // PositionChildElements
		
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
			if ( null != scrollLook )
				scrollLook.ResolveScrollTrackAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region DrawBackColor

		/// <summary>
		/// Called by the element to draw its back color. The beackColor is determined
		/// by the implementation and will already have been set into the appearance 
		/// available from within the draw params.
		/// </summary>
		/// <param name="drawParams">Params required to perform draw operations. </param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			GradientStyle gradientStyle = drawParams.AppearanceData.BackGradientStyle;
			// The hatch is considered only when no gradient can be drawn: no style, solid, or no
			// BackColor2.
			if ( GradientStyle.None == gradientStyle || GradientStyle.Solid == gradientStyle
				|| ! drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
			{
				Color backColor = drawParams.AppearanceData.GetBackColor( this.Enabled );

				if ( Color.Empty != backColor )
				{
					// If the track color is already the same as buttons, then emphasize up and down buttons differently
					// 
					if ( backColor.ToArgb( ) == SystemColors.Control.ToArgb( ) )
					{
						Brush brush = drawParams.CreateHatchBrush( System.Drawing.Drawing2D.HatchStyle.Percent50,
							SystemColors.ControlLightLight, backColor );
			
						drawParams.Graphics.FillRectangle( brush, this.RectInsideBorders );
						brush.Dispose( );
						return;
					}
				}
			}

			// Every other case, including gradients and an empty color, uses the base drawing.
			base.DrawBackColor( ref drawParams );
		}

		#endregion // DrawBackColor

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
			// While enabled with children, the sub-areas draw their own themed track parts, so the
			// whole track is not themed here.
			if ( this.Enabled && this.HasChildElements )
				return false;

			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null == scrollInfo )
				return false;

			// A disabled or childless track is themed as a single upper-track piece in the
			// Inactive state.
			return XPThemes.ScrollBar.DrawScrollTrack( scrollInfo.Orientation, true, ref drawParams, this.Rect, 
				drawParams.InvalidRect, UIElementButtonState.Inactive );
		}

		#endregion // DrawTheme
		
		#region ScrollInfo

		private ScrollBarInfo ScrollInfo
		{
			get
			{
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
	}
}
