using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
	/// <summary>
	/// Element used to draw a SpinButton element.
	/// </summary>
	public class SpinButtonUIElement : UIElement
	{
		/// <summary>
		/// Each button field is null whenever its SpinButtonTypes flag is clear. ResetSpinButtons
		/// keeps the fields in step with spinButtons and orientation.
		/// </summary>
		private SpinScrollButtonUIElement	buttonInc						= null;
		private SpinScrollButtonUIElement	buttonDec						= null;
		private Orientation						    orientation						= Orientation.Vertical;
		/// <summary>
		/// Created lazily by ElementClickHandler, so every button subscribes and unsubscribes with
		/// this one delegate instance.
		/// </summary>
		private UIElementEventHandler		uiElementEventHandler	= null;
		/// <summary>
		/// Both delays are passed unchanged to each button when it is created or re-initialised; no
		/// range is enforced here.
		/// </summary>
		private int							        autoRepeatDelay			= 0;
		private int							        initialDelay				= 0;
		
		private SpinScrollButtonUIElement	buttonPageInc			= null;
		private SpinScrollButtonUIElement	buttonPageDec			= null;
		private SpinScrollButtonUIElement	buttonMin				= null;
		private SpinScrollButtonUIElement	buttonMax				= null;

		private SpinButtonTypes				spinButtons				= SpinButtonTypes.NextOrPreviousItem;
		
		/// <summary>
		/// Initializes and instance of the SpinButtonUIElement class.
		/// </summary>
		/// <param name="orientation">Orientation of the SpinButton UIElement</param>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="autoRepeatDelay">The autorepeat delay of the buttons in milliements.</param>
		/// <param name="initialDelay">The initial delay of the buttons in milliseconds.</param>
		public SpinButtonUIElement( Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay )
			: this( orientation, parent, autoRepeatDelay, initialDelay, SpinButtonTypes.NextOrPreviousItem )
		{}

		/// <summary>
		/// Initializes and instance of the SpinButtonUIElement class.
		/// </summary>
		/// <param name="orientation">Orientation of the SpinButton UIElement</param>
		/// <param name="parent">The parent UIElement</param>
		/// <param name="autoRepeatDelay">The autorepeat delay of the buttons in milliements.</param>
		/// <param name="initialDelay">The initial delay of the buttons in milliseconds.</param>
		/// <param name="spinButtons">Specifies which spin buttons are to be created.</param>
		public SpinButtonUIElement( Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay, 
			SpinButtonTypes spinButtons ) : base( parent ) 
		{
			// These fields must be assigned before ResetSpinButtons, which reads them through the
			// SpinButtonTypes and Orientation properties.
			this.spinButtons	= spinButtons;
			
			this.orientation	= orientation;
			this.initialDelay	= initialDelay;
			this.autoRepeatDelay	= autoRepeatDelay;

			// This runs inside the base constructor chain, so overrides of CreateSpinScrollButton
			// and CanSpin run before a derived constructor body and see a derived class's fields
			// at their defaults.
			this.ResetSpinButtons( );  
		}

		/// <summary>
		/// Increment button element.
		/// </summary>
		protected SpinScrollButtonUIElement IncrementSpinButton
		{
			get
			{
				return this.buttonInc;
			}
		}

		/// <summary>
		/// Decrement button element.
		/// </summary>
		protected SpinScrollButtonUIElement DecrementSpinButton
		{
			get
			{
				return this.buttonDec;
			}
		}

		/// <summary>
		/// Increments Page up Spin Button.
		/// </summary>
		protected SpinScrollButtonUIElement IncrementPageSpinButton
		{
			get
			{
				return this.buttonPageInc;
			}
		}

		/// <summary>
		/// Decrement page down Spin Button.
		/// </summary>
		protected SpinScrollButtonUIElement DecrementPageSpinButton
		{
			get
			{
				return this.buttonPageDec;
			}
		}

		/// <summary>
		/// Min Spin Button.
		/// </summary>
		protected SpinScrollButtonUIElement MinSpinButton
		{
			get
			{
				return this.buttonMin;
			}
		}

		/// <summary>
		/// Max Spin Button.
		/// </summary>
		protected SpinScrollButtonUIElement MaxSpinButton
		{
			get
			{
				return this.buttonMax;
			}
		}

		/// <summary>
		/// Gets or sets the orientation of the SpinButton UIElement.
		/// </summary>
		public Orientation Orientation
		{
			get
			{
				return this.orientation;
			}

			set
			{
				// An unchanged value returns early, so the existing buttons are not
				// re-initialised.
				if(this.orientation == value)
					return;

				this.orientation = value;

				// Rebuilds the buttons with new directions: Up/Down when vertical, Right/Left when
				// horizontal.
				this.ResetSpinButtons( );
			}
		}

		/// <summary>
		/// Gets or sets the spin buttons to create.
		/// </summary>
		public SpinButtonTypes SpinButtonTypes
		{
			get
			{
				return this.spinButtons;
			}
			set
			{
				if ( this.spinButtons == value )
					return;

				this.spinButtons = value;

				this.ResetSpinButtons( );

				// This is a public property and it may or may not be initialized.
				this.DirtyChildElements( ! this.IsDrawing );
			}
		}

		/// <summary>
		/// Resets the spin button UIElements.
		/// </summary>
		protected void ResetSpinButtons( )
		{
			// The increment side of every pair, including Max, takes the near direction (Up or
			// Right). The decrement side, including Min, takes the far one (Down or Left).
			bool vertical = ( this.Orientation == System.Windows.Forms.Orientation.Vertical );

			System.Windows.Forms.ScrollButton near = vertical ? 
				System.Windows.Forms.ScrollButton.Up : System.Windows.Forms.ScrollButton.Right;

			System.Windows.Forms.ScrollButton far = vertical ? 
				System.Windows.Forms.ScrollButton.Down : System.Windows.Forms.ScrollButton.Left;

			// Each flag is tested on its own, so any combination creates its pairs. A cleared flag
			// destroys its pair, and PositionChildElements then skips those null buttons.
			if ( ( this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousItem ) != 0 )
			{
				this.CreateSpinButtonElement( ref this.buttonInc, near, SpinButtonTypes.NextOrPreviousItem );
				this.CreateSpinButtonElement( ref this.buttonDec, far, SpinButtonTypes.NextOrPreviousItem );
			}
			else 
			{
				this.DestroySpinButtonElement( ref this.buttonInc );
				this.DestroySpinButtonElement( ref this.buttonDec );
			}

			if ( ( this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousPage ) != 0 )
			{
				this.CreateSpinButtonElement( ref this.buttonPageInc, near, SpinButtonTypes.NextOrPreviousPage );
				this.CreateSpinButtonElement( ref this.buttonPageDec, far, SpinButtonTypes.NextOrPreviousPage );
			}
			else 
			{
				this.DestroySpinButtonElement( ref this.buttonPageInc );
				this.DestroySpinButtonElement( ref this.buttonPageDec );
			}

			if ( ( this.SpinButtonTypes & SpinButtonTypes.FirstOrLast ) != 0 )
			{
				this.CreateSpinButtonElement( ref this.buttonMax, near, SpinButtonTypes.FirstOrLast );
				this.CreateSpinButtonElement( ref this.buttonMin, far, SpinButtonTypes.FirstOrLast );

				// Only the first/last pair has auto-scroll turned off; item and page buttons are
				// left as created.
				this.buttonMax.AutoScrollEnabled = false;
				this.buttonMin.AutoScrollEnabled = false;
			}
			else 
			{
				this.DestroySpinButtonElement( ref this.buttonMax );
				this.DestroySpinButtonElement( ref this.buttonMin );
			}
		}

		/// <summary>
		/// Creates spin scroll button. Meant to be overridden for derived spin buttons. This method should not be called.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>Note:</b> This method is commonly overridden for custom derived spin buttons.
		/// </para>
		/// </remarks>
		/// <param name="direction">Direction of spin button.</param>
		/// <param name="autoRepeatDelay">Auto repeat delay.</param>
		/// <param name="initialDelay">Initial Delay.</param>
		/// <param name="buttonType">Spin button type.</param>
		/// <returns>Returns a SpinScrollButtonUIElement.</returns>
		protected virtual SpinScrollButtonUIElement CreateSpinScrollButton( ScrollButton	direction,
																			int				autoRepeatDelay, 
																			int				initialDelay,
																			SpinButtonTypes	buttonType )
		{
			return new SpinScrollButtonUIElement( this, direction, autoRepeatDelay, initialDelay, buttonType );
		}

		/// <summary>
		/// An existing button is re-initialised rather than recreated, so its click handler is
		/// attached exactly once, when the button is first made.
		/// </summary>
		private void CreateSpinButtonElement( ref SpinScrollButtonUIElement spinButton, System.Windows.Forms.ScrollButton direction,
			SpinButtonTypes spinButtonType )
		{
			if ( null == spinButton )
			{
				spinButton = this.CreateSpinScrollButton( direction, this.autoRepeatDelay, this.initialDelay, spinButtonType );

				spinButton.ElementClick += this.ElementClickHandler;
			}
			else 
			{
				spinButton.Initialize( direction, this.autoRepeatDelay, this.initialDelay );
				spinButton.SpinButtonType = spinButtonType;
			}

			// Enabled is computed here and again in AddButton, so a false result during
			// construction is corrected at layout.
			spinButton.Enabled = this.CanSpin( direction, spinButtonType );
		}

		/// <summary>
		/// The click handler is unhooked before the reference is dropped, so a discarded button no
		/// longer routes clicks to this element.
		/// </summary>
		private void DestroySpinButtonElement( ref SpinScrollButtonUIElement spinButton )
		{
			if ( null == spinButton )
				return;

			spinButton.ElementClick	-= this.ElementClickHandler;
			spinButton.Enabled = false;
			spinButton		          = null;
		}

		/// <summary>
		/// UIElement.InitAppearance Override
		/// </summary>
		/// <param name="appearance">Appearance with property values to initialize</param>
		/// <param name="requestedPropFlags">Requested appearance property flags</param>
		protected override void InitAppearance( ref AppearanceData appearance, 
												ref AppearancePropFlags requestedPropFlags )
		{
			// Defaults only fill properties that are requested and not already set. Clearing the
			// flag stops later resolution from overwriting them.
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 
				( requestedPropFlags & AppearancePropFlags.BackColor ) != 0)
			{
				appearance.BackColor = SystemColors.Control;
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}

			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) &&
				( requestedPropFlags & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedPropFlags &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// UIElement.PositionChildElements Override
		/// </summary>
		protected override void PositionChildElements()
		{
			// Cleared first so that buttons destroyed since the last layout, and a stale contained
			// element, are not left behind.
			this.ChildElements.Clear();

			Rectangle r = this.RectInsideBorders;

			// Do not add the child UIElements if we cannot fit them in.
			//
			if ( r.Width <= 0 || r.Height <= 0 )
				return;

			bool haveSpinButtons = 0 != ( SpinButtonTypes.NextOrPreviousItem & this.SpinButtonTypes );
			bool havePageButtons = 0 != ( SpinButtonTypes.NextOrPreviousPage & this.SpinButtonTypes );
			bool haveFirstLastButtons = 0 != ( SpinButtonTypes.FirstOrLast & this.SpinButtonTypes );

			// Get buttons count.
			//
			int buttonsCount = 0;

			if ( haveSpinButtons ) buttonsCount += 2;

			if ( havePageButtons ) buttonsCount += 2;

			if ( haveFirstLastButtons ) buttonsCount += 2;

			// ContainedElement is null by default; with no buttons as well, there is nothing to
			// lay out.
			UIElement elem = this.ContainedElement;

			if ( 0 == buttonsCount && null == elem )
				return;

			bool isVertical = this.orientation == Orientation.Vertical;
			int totalExtent = isVertical ? r.Height : r.Width;

			int containedElementExtent = 0;

			// The contained element's extent is reserved first, and the buttons split what is
			// left.
			if ( null != elem )
				containedElementExtent = this.GetContainedElementExtent( buttonsCount, totalExtent );

			if ( buttonsCount > 0 )
			{
				int extraExtent = totalExtent - containedElementExtent;
				int individualButtonExtent = 0;

				// Integer division, so the remainder stays in r. Example: height 50, six buttons,
				// no contained element: each button is 8, 48 is used, and 2 pixels stay unassigned
				// in the middle.
				individualButtonExtent = extraExtent / buttonsCount;

				int extraExtent2 = 0;

				// All buttons share one size; across the strip they take the full width (vertical)
				// or full height (horizontal).
				Size size = isVertical ? new Size( r.Width, individualButtonExtent )
					: new Size( individualButtonExtent, r.Height );

				// Pairs are laid out from the outer edges inward: first/last outermost, then page,
				// then item buttons nearest the centre. Each call trims r on one side.
				if ( haveFirstLastButtons )
				{
					// Decrement-side buttons go to the near edge (left) when horizontal but the
					// far edge (bottom) when vertical. Increment-side buttons take the opposite
					// edge.
					this.AddButton( this.buttonMin			, isVertical, ! isVertical, ref r, size, ref extraExtent2	);
					this.AddButton( this.buttonMax			, isVertical,   isVertical, ref r, size, ref extraExtent2	);
				}

				if ( havePageButtons )
				{
					this.AddButton( this.buttonPageDec	, isVertical, ! isVertical, ref r, size, ref extraExtent2	);
					this.AddButton( this.buttonPageInc	, isVertical,   isVertical, ref r, size, ref extraExtent2	);
				}

				if ( haveSpinButtons )
				{
					this.AddButton( this.buttonDec		, isVertical, ! isVertical, ref r, size, ref extraExtent2	);
					this.AddButton( this.buttonInc		, isVertical,   isVertical, ref r, size, ref extraExtent2	);
				}
			}

			// The contained element gets whatever rectangle the buttons leave and is skipped if
			// nothing remains.
			if ( r.Width > 0 && r.Height > 0 && null != elem )
			{
				elem.Rect = r;
				this.ChildElements.Add( elem );
			}
		}

		/// <summary>
		/// Adds the specified spin scroll button to the ChildElements collection.
		/// </summary>
		/// <param name="element">The SpinScrollButtonUIElement to add.</param>
		/// <param name="vertical">Whether to position the button vertically.</param>
		/// <param name="near">Whether to position the button on the top or left.</param>
		/// <param name="workRect">The current bounds for the buttons.</param>
		/// <param name="size">The minimum size for the button.</param>
		/// <param name="extraExtent">Contains the additional space which may be added to the button.</param>
		private void AddButton( 
			SpinScrollButtonUIElement element, bool vertical, bool near, 
			ref Rectangle workRect, Size size, ref int extraExtent )
		{
			// A null button means its pair's flag is clear.
			if ( element == null )
				return;

			Rectangle rect;

			if ( vertical )
			{
				// Extra space is handed out one pixel per button until it is used up.
				if ( extraExtent > 0 )
				{
					size.Height++;
					extraExtent--;
				}

				// A near button also moves the work rect's origin past itself. A far button only
				// shrinks the rect, because it takes the trailing edge.
				if ( near )
				{
					rect = new Rectangle( workRect.Left,	
						workRect.Top, size.Width, size.Height );

					workRect.Y += size.Height;
					workRect.Height -= size.Height;
				}
				else
				{
					rect = new Rectangle( workRect.Left, 
						workRect.Bottom - size.Height,
						size.Width, size.Height );

					workRect.Height -= size.Height;
				}
			}
			else 
			{
				if ( extraExtent > 0 )
				{
					size.Width++;
					extraExtent--;
				}

				if ( near )
				{
					rect = new Rectangle( workRect.Left, workRect.Top,
						size.Width, size.Height );

					workRect.X += size.Width;
					workRect.Width -= size.Width;
				}
				else
				{
					rect = new Rectangle( 
						workRect.Right - size.Width,
						workRect.Top, size.Width, size.Height );

					workRect.Width -= size.Width;
				}
			}

			// Set the enabled state on the button before adding it
			// to the ChildElements collection.
			//
			element.Enabled	= this.CanSpin( element.Direction, element.SpinButtonType );
			element.Rect	= rect;
			this.ChildElements.Add( element );
		}

		/// <summary>
		/// Element click handler.
		/// </summary>
		private UIElementEventHandler ElementClickHandler
		{
			get
			{
				// Cached so the same delegate is used for += in CreateSpinButtonElement and -= in
				// DestroySpinButtonElement.
				if ( null == this.uiElementEventHandler )
					this.uiElementEventHandler = new UIElementEventHandler( this.OnElementClick );

				return this.uiElementEventHandler;
			}
		}

		/// <summary>
		/// Element click handler.
		/// </summary>
		/// <param name="sender">The sender object</param>
		/// <param name="e">UIElementEventArgs event args</param>
		private void OnElementClick( object sender, UIElementEventArgs e )
		{			
			SpinScrollButtonUIElement element = e.Element as SpinScrollButtonUIElement;

			if ( null == element )
				return;

			// Item clicks go through the one-argument overload, which by default forwards with
			// NextOrPreviousItem, so an override of either overload sees them.
			if ( element.SpinButtonType == SpinButtonTypes.NextOrPreviousItem )
				this.SpinButtonClick( element.Direction );
			else
				this.SpinButtonClick( element.Direction, element.SpinButtonType );

			// After any click, every existing button's enabled state is refreshed, since one spin
			// can change what is possible in both directions and for other types. Item buttons use
			// the one-argument CanSpin, matching the dispatch above.
			if ( null != this.buttonDec )
				this.buttonDec.Enabled = this.CanSpin( this.buttonDec.Direction );

			if ( null != this.buttonInc )
				this.buttonInc.Enabled = this.CanSpin( this.buttonInc.Direction );

			// Update the state of extra buttons also.
			// 
			if ( null != this.buttonMax )
				this.buttonMax.Enabled = this.CanSpin( this.buttonMax.Direction, this.buttonMax.SpinButtonType );
			
			if ( null != this.buttonMin )
				this.buttonMin.Enabled = this.CanSpin( this.buttonMin.Direction, this.buttonMin.SpinButtonType );
			
			if ( null != this.buttonPageDec )
				this.buttonPageDec.Enabled = this.CanSpin( this.buttonPageDec.Direction, this.buttonPageDec.SpinButtonType );
			
			if ( null != this.buttonPageInc )
				this.buttonPageInc.Enabled = this.CanSpin( this.buttonPageInc.Direction, this.buttonPageInc.SpinButtonType );
		}
		
		/// <summary>
		/// Spin button click.
		/// </summary>
		/// <param name="direction">Direction</param>
		protected virtual void SpinButtonClick( ScrollButton direction )
		{
			// Forwards with NextOrPreviousItem, so overriding only the two-argument form covers
			// every button type.
			this.SpinButtonClick( direction, SpinButtonTypes.NextOrPreviousItem );

			// Protected virtual to be overridden
		}

		/// <summary>
		/// Can the field spin - protected virtual to be overridden.
		/// </summary>
		/// <param name="direction">Direction.</param>
		/// <returns>Whether the element can spin.</returns>
		protected virtual bool CanSpin( ScrollButton direction )
		{
			// Use the overload that takes 2 arguments.
			//
			return this.CanSpin( direction, SpinButtonTypes.NextOrPreviousItem );

			// Protected virtual to be overridden
		}

		/// <summary>
		/// Spin button click.
		/// </summary>
		/// <param name="direction">Direction</param>
		/// <param name="buttonType">Button type.</param>
		protected virtual void SpinButtonClick( ScrollButton direction, SpinButtonTypes buttonType )
		{
		}

		/// <summary>
		/// Can the field spin - protected virtual to be overridden.
		/// </summary>
		/// <param name="direction">Direction.</param>
		/// <param name="buttonType">Button Type.</param>
		/// <returns>Whether the element can spin.</returns>
		protected virtual bool CanSpin( ScrollButton direction, SpinButtonTypes buttonType )
		{
			// By default every direction and type may spin.
			return true;
		}

		/// <summary>
		/// Determines the spin button style.
		/// </summary>
		protected internal virtual UIElementButtonStyle ButtonStyle
		{
			get
			{
				return UIElementButtonStyle.Button;
			}
		}

		/// <summary>
		/// Called to specify the spin button themed drawing operation.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParameters</param>
		/// <returns>Returns true if a custom draw was performed, otherwise false.</returns>
		protected internal virtual bool DrawThemedSpinButton( ref UIElementDrawParams drawParams )
		{
			// Themed and plain drawing share one routine; the themed path reads a different bitmap
			// region and draws a scroll thumb behind the glyph.
			return this.DrawSpinButton( ref drawParams, true );
		}

		/// <summary>
		/// Called to specify the spin button foreground drawing operation.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParameters</param>
		/// <returns>Returns true if a custom draw was performed, otherwise false.</returns>
		protected internal virtual bool DrawSpinButtonForeground( ref UIElementDrawParams drawParams )
		{
			return this.DrawSpinButton( ref drawParams, false );
		}

		/// <summary>
		/// Returns false when no custom draw was made: either the element is not a spin button or
		/// the button is narrower or shorter than the 11-pixel glyph. The caller then falls back to
		/// its own drawing.
		/// </summary>
		private bool DrawSpinButton( ref UIElementDrawParams drawParams, bool themed )
		{
			SpinScrollButtonUIElement spinButton = drawParams.Element as SpinScrollButtonUIElement;

			if ( null == spinButton )
				return false;

			// Get the offset which is associated with the current state.
			//
			Size buttonBitmapOffset = DrawCache.GetButtonImageOffset( 
				spinButton.ButtonState, this.ButtonStyle, spinButton.ButtonType );

			// The state offset shifts the glyph; for example, (1, 1) would move it one pixel right
			// and down.
			Point offset = new Point( buttonBitmapOffset.Width, buttonBitmapOffset.Height );

			Rectangle srcRect = Rectangle.Empty;

			// Pick the part of the bitmap that matches the spin button type.
			// 
			SpinButtonTypes spinButtonType = spinButton.SpinButtonType;
			// Each type reads its own 11×11 region at x 0, 11 or 22. Any other value, such as
			// combined flags, leaves srcRect empty.
			switch ( spinButtonType )
			{
				case SpinButtonTypes.FirstOrLast:
					srcRect = new Rectangle( 22, 0, 11, 11 );
					break;
				case SpinButtonTypes.NextOrPreviousItem:
					srcRect	= new Rectangle( 0, 0, 11, 11 );
					break;
				case SpinButtonTypes.NextOrPreviousPage:
					srcRect	= new Rectangle( 11, 0, 11, 11 );
					break;
			}

			// Themed drawing reads 33 pixels further right, so x becomes 33, 44 or 55.
			if ( themed )
				srcRect.X += 33;

			// Left is drawn unrotated; the other directions rotate the same glyph about its
			// centre.
			float angle = 0.0f;

			switch ( spinButton.Direction )
			{					
				case System.Windows.Forms.ScrollButton.Right:
					angle = 180.0f;
					break;
				case System.Windows.Forms.ScrollButton.Up:
					angle = 90.0f;
					break;
				case System.Windows.Forms.ScrollButton.Down:
					angle = 270.0f;
					break;
			}

			ImageAttributes buttonImageAtt = new ImageAttributes();

			// Color for the arrow.
			// 
			ColorMap colorMapArrow = new ColorMap( );
			// Black pixels become the arrow colour, or grey text when the button is disabled.
			colorMapArrow.OldColor	= Color.Black;
			colorMapArrow.NewColor	= spinButton.Enabled ? SystemColors.ControlText : SystemColors.GrayText;

			// Color for extra white space around the arrow in the bitmap.
			// 
			ColorMap colorMapTransparent = new ColorMap( );
			// Magenta pixels are drawn as transparent.
			colorMapTransparent.OldColor = Color.Magenta;
			colorMapTransparent.NewColor = Color.Transparent;

			// This is necesarry since in the design mode we see aqua instead.
			ColorMap colorMapArrow2 = new ColorMap();
			colorMapArrow2.OldColor = Color.Lime;
			colorMapArrow2.NewColor	= colorMapArrow.NewColor;

			buttonImageAtt.SetRemapTable( new ColorMap[]{ colorMapArrow, colorMapTransparent, colorMapArrow2 } );

			// The dest rect has the size of the source rect and is centered
			// within the UIElement's rect.
			//
			Rectangle buttonRect = spinButton.Rect;
			// The destination starts at the source size, so the glyph is drawn unscaled.
			Rectangle destRect = srcRect;

			// First make sure that we have enough space to draw ourselves
			//
			if ( destRect.Width > buttonRect.Height || destRect.Width > buttonRect.Width )
				return false;

			// The scroll thumb is drawn first as the themed background. If the theme cannot draw
			// it, no custom draw is reported.
			if ( themed )
			{
				Orientation	orientation	= 
					spinButton.Direction == ScrollButton.Left || 
					spinButton.Direction == ScrollButton.Right ? Orientation.Horizontal : Orientation.Vertical;

				if ( ! XPThemes.ScrollBar.DrawScrollThumb( orientation, ref drawParams, spinButton.Rect, drawParams.InvalidRect, 
					spinButton.ButtonState, false ) )
					return false;
			}


			// Align the rect that we calculated within the button rect that we have.
			//
			DrawUtility.AdjustHAlign( HAlign.Center, ref destRect, buttonRect );
			DrawUtility.AdjustVAlign( VAlign.Middle, ref destRect, buttonRect );

			// Get the offset to be added to the destination rectangle.
			//
			if ( ! offset.IsEmpty )
				destRect.Offset( offset );

			PointF rotationCenter;

			// For 180 degrees the centre is fractional (11 / 2f = 5.5), so the flipped glyph
			// covers the same 11 pixels. The other angles use integer halves (11 / 2 = 5).
			if ( angle == 180.0f )
				rotationCenter = new PointF( destRect.Left + destRect.Width / 2f, 
					destRect.Top + destRect.Height / 2f );
			else
				rotationCenter = new PointF( destRect.Left + destRect.Width / 2, 
					destRect.Top + destRect.Height / 2 );

			Matrix oldTransform = null, tempTransform = null;

			try
			{
				if ( 0 != angle )
				{
					// Graphics.Transform returns a copy, so oldTransform can be put back and then
					// disposed independently.
					oldTransform = drawParams.Graphics.Transform;
					tempTransform = new Matrix( );
					tempTransform.RotateAt( angle, rotationCenter );
					// The finally block restores the saved transform even if drawing throws.
					drawParams.Graphics.Transform = tempTransform;
				}
				
				drawParams.DrawImageResource( "Infragistics.Win.Tabs.ButtonsImages.bmp", 
					typeof(SpinButtonUIElement),
					srcRect, destRect, 
					buttonImageAtt );
			}
			finally
			{
				// Reset the graphics object to its original state.
				//
				if ( null != oldTransform )
					drawParams.Graphics.Transform = oldTransform;

				if ( null != oldTransform )
					oldTransform.Dispose( );

				if ( null != tempTransform )
					tempTransform.Dispose( );

				if ( null != buttonImageAtt )
					buttonImageAtt.Dispose( );
			}

			return true;
		}

		/// <summary>
		/// Returns the element that's displayed in the middle of the 
		/// element.
		/// </summary>
		protected virtual UIElement ContainedElement
		{
			// Override to place an element between the buttons; null means nothing sits between
			// them.
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Called to get the portion of the total extent the
		/// ContainedElement is likely to need.
		/// </summary>
		/// <param name="buttonCount">Number of scrolling buttons</param>
		/// <param name="totalExtent">Total extent in the primary direction</param>
		/// <returns>The preferred extent for the contained element.</returns>
		protected virtual int GetContainedElementExtent( int buttonCount,  int totalExtent )
		{
			// Should stay between 0 and totalExtent, because the buttons divide totalExtent minus
			// this value. The default of 0 gives them the full extent.
			return 0;
		}
	}
}
