using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A structure passed to a UIElement's DrawElement method.
	/// </summary>
	public partial struct UIElementDrawParams
	{
		/// <summary>
		/// Mutable struct. Members such as Font, Graphics and NativeDC pass "ref this" to the draw
		/// cache so it works on this instance rather than a copy. A copy of the struct carries its
		/// own AppearanceData and draw phase, so changing one copy does not affect the other.
		/// </summary>
		private ControlUIElementBase controlElement;
		private UIElement element;
		private DrawCache draw;
		private Rectangle invalidRect;
		private DrawPhase drawPhase;
		private bool textNeedsClipping;
		private bool usesThemes;
		private bool forceDrawAsFocused;

		/// <summary>
		/// The appearance data to be used during rendering. It can be modified during rendering.
		/// </summary>
		public AppearanceData AppearanceData;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element">The UIElement being drawn</param>
		/// <param name="drawCache">The draw cache containing relevant information about what the control is doing</param>
		/// <param name="invalidRect">The invalid portion of the control</param>
		/// <param name="appearanceData">The appearance used to determine the appropriate drawing caracteristics</param>
		/// <param name="textNeedsClipping">Flag indicating whether the text needs to be clipped</param>
		/// <param name="usesThemes">Flag indicating whether XP style themes are being used</param>
		/// <param name="forceDrawAsFocused">Flag indicating whether to show the element as if it was focused</param>
		public UIElementDrawParams( UIElement element, DrawCache drawCache, Rectangle invalidRect, ref AppearanceData appearanceData, bool textNeedsClipping, bool usesThemes, bool forceDrawAsFocused
			)
		{
			// Both checks must run before anything else. element.ControlElement and the draw cache
			// are dereferenced right below.
			if( null == element )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_16") );

			if( null == drawCache )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_17") );

			// Captured once. InitUIElement and ReInitParams replace the element but never this
			// value, so reused params keep the first element's control element.
			this.controlElement = element.ControlElement;

			this.element = element;
			this.draw = drawCache;

			this.AppearanceData = appearanceData;

			// Every new params starts at BeforeDrawElement. That phase is not in the
			// DrawPhaseAlphaLevel switch, so it resolves to fully opaque.
			this.drawPhase = DrawPhase.BeforeDrawElement;
			
			this.textNeedsClipping = textNeedsClipping;

			this.usesThemes = usesThemes;
			this.forceDrawAsFocused = forceDrawAsFocused;

			// Drawing is limited to the part of the invalid area inside the element. Element
			// (0,0,100,20) with invalid (50,10,200,200) gives (50,10,50,10). Areas that do not
			// overlap give Rectangle.Empty.
			this.invalidRect = Rectangle.Intersect( this.element.Rect, invalidRect );

			// Initializes the areas and computes some values that will be used
			// to determine what needs to be drawn 
			draw.InitAreas( this.element.Rect, this.invalidRect );
		}

		/// <summary>
		/// Stores invalidRect as given, with no intersection with the element's rect and no
		/// InitAreas call. Callers must pass an already clipped rect. The phase and appearance are
		/// left unchanged.
		/// </summary>
		internal void InitUIElement( UIElement element, Rectangle invalidRect )
		{
			this.element = element;
			this.invalidRect = invalidRect;
		}

		/// <summary>
		/// Keeps the current invalidRect. Only the element, the appearance and the phase are reset,
		/// so the phase-based alpha starts over for the new element.
		/// </summary>
		internal void ReInitParams( UIElement element, ref AppearanceData appearanceData )
		{
			this.element = element;
				
			this.AppearanceData = appearanceData;
		
			this.drawPhase = DrawPhase.BeforeDrawElement;
		}


		/// <summary>
		/// The current phase for the drawing of the current element.
		/// </summary>
		public DrawPhase DrawPhase 
		{ 
			get 
			{ 
				return this.drawPhase; 
			} 
		}

		internal void SetDrawPhase( DrawPhase phase )
		{
			this.drawPhase = phase;
		}

		/// <summary>
		/// Returns the font (which cached) from the draw cache.
		/// </summary>
		public Font Font
		{
			get
			{
				// Passing "ref this" lets the cache see the current AppearanceData, including
				// changes made during rendering.
				return this.draw.GetFont( ref this );
			}
		}

		/// <summary>
		/// Indicates if the draw parameters are for a print operation.
		/// </summary>
		internal bool IsPrint
		{
			get
			{
				return this.draw.IsPrint;
			}
		}

		/// <summary>
		/// Indicates if the text needs to be clipped.
		/// </summary>
		internal bool TextNeedsClipping
		{
			get
			{
				return this.textNeedsClipping;
			}
		}

		/// <summary>
		/// Indicates if the alpha transparancy is supported.
		/// </summary>
		public bool IsAlphaBlendingSupported
		{
			get
			{
				return this.draw.IsAlphaBlendingSupported;
			}
		}

		/// <summary>
		/// Indicates if the control is using xp themes.
		/// </summary>
		public bool UsesThemes
		{
			get
			{
				return this.usesThemes;
			}
		}

		/// <summary>
		/// Indicates whether the control's focus state should be ignored. For certain drawing operations, 
		/// we allow some UIElements to draw 'as if they had the focus' regardless of the whether they do.
		/// </summary>
		public bool ForceDrawAsFocused
		{
			get 
			{
				return this.forceDrawAsFocused;
			}
		}


		internal IntPtr NativeDC
		{
			get
			{
				return this.draw.GetNativeDC( ref this );
			}
		}

		/// <summary>
		/// The Graphics that will be used for the drawing operations
		/// </summary>
		public Graphics Graphics
		{
			get
			{
				Graphics graphics =  this.draw.GetGraphics( ref this );
				return graphics;
			}
		}

		
		/// <summary>
		/// Returns the alpha level to be used for drawing.
		/// </summary>
		public short  DrawPhaseAlphaLevel
		{
			get
			{
				// The phase picks which alpha setting applies. That setting then maps to 0–255.
				// GetAlphaBlendColor casts the result to byte, so only that range keeps its value.
				short alphaLevel;

		
				// alpha level is computed based on the draw phase
				// this gives users fined grained control of what is appears.
				//		
				// first get the current alpha value
				Alpha alpha	= Alpha.Opaque;

				// Phases not listed here, such as BeforeDrawElement, keep Alpha.Opaque and yield
				// 255.
				switch (this.drawPhase)
				{
					case DrawPhase.BeforeDrawTheme :
					case DrawPhase.AfterDrawTheme :
						alpha = this.AppearanceData.ThemedElementAlpha;
						break;

					case DrawPhase.BeforeDrawBackColor :
                    case DrawPhase.AfterDrawBackColor :
						alpha = this.AppearanceData.BackColorAlpha;
						break;	
				
					case DrawPhase.BeforeDrawImageBackground :
					case DrawPhase.AfterDrawImageBackground :
						alpha = this.AppearanceData.ImageBackgroundAlpha;
						break;	
			
					case DrawPhase.BeforeDrawBorders :
					case DrawPhase.AfterDrawBorders :
						alpha	= this.AppearanceData.BorderAlpha;
						break;	
			
					case DrawPhase.BeforeDrawForeground :
					case DrawPhase.AfterDrawForeground :
						alpha = this.AppearanceData.ForegroundAlpha;
						break;			
			
    				case DrawPhase.BeforeDrawImage :
					case DrawPhase.AfterDrawImage :
						alpha = this.AppearanceData.ImageAlpha;
						break;			
				}					

				// use this to compute the alpha level
				//                
				switch (alpha)
				{					
					case Alpha.Opaque:
						alphaLevel = 255;   
						break;			

					case Alpha.Transparent:
						alphaLevel = 0;   
						break;			

					// Any alpha other than Opaque or Transparent takes AppearanceData.AlphaLevel.
					// A level of zero or less means 255 (opaque), not invisible. For example,
					// AlphaLevel 128 gives 128, and AlphaLevel 0 gives 255.
					default:

						// use the alpha level from the appearance
						//						
						if ( this.AppearanceData.AlphaLevel > 0 )
							alphaLevel = this.AppearanceData.AlphaLevel;
						else
							alphaLevel = 255;
						break;			
				} 

				return alphaLevel;			
			}
		}

		/// <summary>
		/// Returns the back brush to use when drawing.
		/// </summary>
		public Brush BackBrush
		{ 
			// The color is blended before the cache lookup, so a phase with a different alpha
			// level gets a differently colored brush.
			get 
			{ 
				// get the appropriate back color
				//
				Color color = this.AppearanceData.GetBackColor( this.element.Enabled );

				// determine if back color needs to be alphad blended
				//
				color = this.GetAlphaBlendColor( color );

				// get back brush
				//
				return this.draw.GetBackBrush( color );
			}
		}

		/// <summary>
		/// Returns a pen based on the color specified
		/// </summary>
		public Pen GetPen( DrawCache.PenType penType, Color color )
		{
			// GetNonSystemColor is applied before blending, and the blended color is what the
			// cache receives.
			return this.draw.GetPen( penType, 
				this.GetAlphaBlendColor( Utilities.GetNonSystemColor( color ) ) );
		}

		/// <summary>
		/// Returns the brush to use when drawing text.
		/// </summary>
		public Brush TextBrush
		{ 
			get 
			{ 
				// get the appropriate fore color
				//
				Color color = this.AppearanceData.GetForeColor( this.element.Enabled );

				// determine if text color needs to be alphad blended
				//
				color = this.GetAlphaBlendColor( color );

				// get text brush
				//
				return this.draw.GetTextBrush( color );
			}
		}
        
		/// <summary>
		/// Draws 3D Borders with the specified style using the specified border colors of CO.
		/// </summary>
		/// <param name="buttonStyle">Button Style</param>
		/// <param name="buttonState">The state of the button for ButtonDrawing</param>
		public void DrawButtonBorders(  UIElementButtonStyle buttonStyle, UIElementButtonState buttonState )
		{
			// The border sides and rect come from the element, and clipping uses InvalidRect.
			this.DrawButtonBorders( buttonStyle,  buttonState,
				this.element.BorderSides, this.element.Rect, this.InvalidRect );
		}
        
		/// <summary>
		/// Draws 3D Borders with the specified style using the specified border colors of CO.
		/// </summary>
		/// <param name="buttonState">The state of the button for ButtonDrawing</param>
		/// <param name="sides">The sides to be drawn. 'Or' them to get multiple sides. </param>
		/// <param name="buttonStyle">Button Style/param>
		public void DrawButtonBorders( UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, Border3DSide sides )
		{
			this.DrawButtonBorders( buttonStyle, buttonState,
				sides, this.element.Rect, this.InvalidRect );
		}

		/// <summary>
		/// Draws 3D Borders with the specified style using the specified border colors of CO.
		/// </summary>
		/// <param name="buttonStyle">Button Style</param>
		/// <param name="buttonState">The state of the button for ButtonDrawing</param>
		/// <param name="sides">The sides to be drawn. 'Or' them to get multiple sides. </param>
		/// <param name="rect">The rectangle to use for drawing.</param>
		/// <param name="clipRect">The clip rectangle</param>
		public void DrawButtonBorders( UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, Border3DSide sides, Rectangle rect, Rectangle clipRect )
		{
			this.DrawButtonBorders( buttonStyle, buttonState, sides, rect, clipRect, false );
		}

		/// <summary>
		/// Draws 3D Borders with the specified style using the specified border colors of CO.
		/// </summary>
		/// <param name="buttonStyle">Button Style</param>
		/// <param name="buttonState">The state of the button for ButtonDrawing</param>
		/// <param name="sides">The sides to be drawn. 'Or' them to get multiple sides. </param>
		/// <param name="rect">The rectangle to use for drawing.</param>
		/// <param name="clipRect">The clip rectangle</param>
		/// <param name="isDefault">Indicates if the command button is the default command button.</param>
		public void DrawButtonBorders( UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, Border3DSide sides, Rectangle rect, Rectangle clipRect, bool isDefault )
		{
			// Highlight color fallback order: BorderColor3DBase, then the back color for the
			// element's enabled state, then SystemColors.Control when that is empty or exactly
			// Color.Transparent.
			Color highlightColor = this.AppearanceData.BorderColor3DBase;
            
			if ( highlightColor == Color.Empty )
			{
				highlightColor = this.AppearanceData.GetBackColor( this.Element.Enabled );				
				
				if ( highlightColor.IsEmpty ||
					 highlightColor == Color.Transparent )
				{
					highlightColor = SystemColors.Control;
				}
			}

			Color borderColor = this.AppearanceData.BorderColor;

			// A missing border color falls back to WindowFrame here. DrawBorders falls back to the
			// fore color instead.
			if ( borderColor == Color.Empty )
			{
				borderColor = SystemColors.WindowFrame;
			}

			// Blending runs after the fallbacks, so system fallback colors also get the phase
			// alpha.
			borderColor		= this.GetAlphaBlendColor( borderColor );
			highlightColor	= this.GetAlphaBlendColor( highlightColor );

			// Requires ControlElement and its UltraControl to be non-null, because IsFlatMode is
			// read from them.
			this.draw.DrawButtonBorders( this.Graphics, buttonStyle, buttonState, sides, highlightColor, borderColor, rect, invalidRect, ControlElement.UltraControl.IsFlatMode, null, isDefault );
		}

		/// <summary>
		/// Draws flat borders around the element's rect.
		/// </summary>
		public void DrawBorders()
		{
			this.DrawBorders( this.element.BorderStyle, element.BorderSides, element.Rect );
		}
      
		/// <summary>
		/// Draws 3D Borders of the all the sides or the specifed borders depending on the BorderAppearance property.
		/// </summary>
		/// <param name="style">The style of the border to be drawn. Specified one of the UIElementBorderStyle Enumerations</param>
		/// <param name="sides">The sides to be drawn. 'Or' them to get multiple sides. </param>
		public void DrawBorders( UIElementBorderStyle style, Border3DSide sides )
		{
			this.DrawBorders( style, sides, element.Rect );
		}

		/// <summary>
		/// Draws 3D Borders of the all the sides or the specifed borders depending on the BorderAppearance property.
		/// </summary>
		/// <param name="style">The style of the border to be drawn. Specified one of the UIElementBorderStyle Enumerations</param>
		/// <param name="sides">The sides to be drawn. 'Or' them to get multiple sides. </param>
		/// <param name="rect">The specified rectangle to use for the element's rectangle.</param>
		public void DrawBorders( UIElementBorderStyle style, Border3DSide sides, Rectangle rect )
		{
			// return if there are no sides to draw
			// or a border style is set

			if ( sides == 0 || style == UIElementBorderStyle.None  || style == 0 )
				return;

			// An empty BorderColor falls back to the fore color for the element's enabled state.
			Color borderColor = this.AppearanceData.BorderColor;
			
			bool enabled = this.Element.Enabled;

			if ( borderColor == Color.Empty )
				borderColor = this.AppearanceData.GetForeColor( enabled );

			DrawBorders(style, sides, borderColor,rect, this.InvalidRect);
		}

		/// <summary>
		/// Draws 3D Borders of the all the sides or the specifed borders depending on the BorderAppearance property.
		/// </summary>
		/// <param name="style">The style of the border to be drawn. Specified one of the UIElementBorderStyle Enumerations</param>
		/// <param name="sides">The sides to be drawn. 'Or' them to get multiple sides. </param>
		/// <param name="borderColor">The color to use for the border.</param>
		/// <param name="rect">The rectangle to use.</param>
		/// <param name="clipRect">The clip rectangle.</param>
		public void DrawBorders( UIElementBorderStyle style, Border3DSide sides, Color borderColor, Rectangle rect, Rectangle clipRect )
		{
			// return if there are no sides to draw
			// or a border style is set

			if ( sides == 0 || style == UIElementBorderStyle.None  || style == 0 )
				return;
			
			// Same highlight fallback chain as DrawButtonBorders. Only the empty or
			// Color.Transparent back color falls through to SystemColors.Control.
			Color highlightColor = this.AppearanceData.BorderColor3DBase;
            
			if ( highlightColor == Color.Empty )
			{
				highlightColor = this.AppearanceData.GetBackColor( this.Element.Enabled );				
				
				if ( highlightColor.IsEmpty ||
					 highlightColor == Color.Transparent )
				{
					highlightColor = SystemColors.Control;
				}
			}

			borderColor    = this.GetAlphaBlendColor( borderColor );
			highlightColor = this.GetAlphaBlendColor( highlightColor );

			// Like the button borders, this requires ControlElement.UltraControl to be set for
			// IsFlatMode.
			this.draw.DrawBorders( this.Graphics, style, sides, borderColor, highlightColor, rect, clipRect, ControlElement.UltraControl.IsFlatMode );
		}

		/// <summary>
		/// Draws a filled rectangle using the BackColor / BackColor2 / BackGradientStyle properties of CO.
		/// </summary>
		public void DrawBackColor( Rectangle rect )
		{
			// The element's full rect goes where the other overload takes the fill rect, and rect
			// goes in the invalidRect position. So rect limits what is painted, not the extent of
			// the fill. A null ControlElement is tolerated here, unlike the border methods.
			this.draw.DrawBackColor( this.controlElement != null ? this.controlElement.Control : null, this.Graphics, ref this.AppearanceData, this.element.Rect, rect, this.element.Enabled, this.AlphaBlendMode );
		}

		/// <summary>
		/// Draws a filled rectangle using the BackColor / BackColor2 / BackGradientStyle properties of CO.
		/// </summary>
		public void DrawBackColor( ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled )
		{
			// The caller's appearance, rects and enabled state are used instead of the element's.
			// Only the control and the blend mode come from this params.
			System.Windows.Forms.Control control = this.controlElement == null ? null : this.controlElement.Control;
			this.draw.DrawBackColor( control, this.Graphics, ref appearance, rect, invalidRect, enabled, this.AlphaBlendMode);
		}

		/// <summary>
		/// The ControlUIElementBase associated with the element being drawn.
		/// </summary>
		public ControlUIElementBase ControlElement
		{
			get
			{
				return this.controlElement;
			}
		}

		/// <summary>
		/// The UIElement being drawn
		/// </summary>
		public UIElement Element
		{
			get
			{
				return this.element;
			}
		}

		/// <summary>
		/// The Rectangle that need to be redrawn.
		/// </summary>
		public Rectangle InvalidRect
		{
			get
			{
				return this.invalidRect;
			}
		}

		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="buttonState">Current state of the Button.</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, UIElementButtonState buttonState   )
		{
			// rect.Size is the upper bound, and the true flag clamps it further to the system
			// scroll bar size.
			this.DrawArrowIndicator( direction, rect, rect.Size, buttonState, true );
		}

		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="offsetSize">The amount the text should be offsetted.</param>
		/// <param name="baseOnSystemSize">A flag indicating whether the scrollbar width should be used to determine the size of the arrow to be painted.</param>
		/// <param name="isMinMax">A flag indicating if the arrow is drawn for min/max button</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, Size offsetSize, bool baseOnSystemSize, bool isMinMax )
		{
			this.DrawArrowIndicator( direction, rect, rect.Size, offsetSize, baseOnSystemSize, isMinMax );
		}


		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="maxSize">The arrow size is not greater than max size.
		/// <param name="buttonState">Current state of the Button.</param>
		/// <param name="baseOnSystemScrollBarSize">A flag indicating whether the scrollbar width should be used to determine the size of the arrow to be painted.</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, Size maxSize, UIElementButtonState buttonState, bool baseOnSystemScrollBarSize   )
		{
			// The offset follows the pressed state and the element's adjusted button style.
			Size offset = DrawCache.GetButtonImageOffset( buttonState, DrawUtility.AdjustedButtonStyle(UIElementButtonStyle.Button,this.element), UIElementButtonType.PushButton );
			this.DrawArrowIndicator( direction, rect, maxSize, offset, baseOnSystemScrollBarSize, false );
		}

		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="maxSize">The arrow size is not greater than max size.
		/// <param name="buttonState">Current state of the Button.</param>
		/// <param name="buttonStyle">The style of the button.</param>
		/// <param name="buttonType">The type of the button</param>
		/// <param name="baseOnSystemScrollBarSize">A flag indicating whether the scrollbar width should be used to determine the size of the arrow to be painted.</param>
		/// <param name="isMinMax">A flag indicating if the arrow is drawn for min/max button</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, Size maxSize, UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool baseOnSystemScrollBarSize, bool isMinMax  )
		{
			Size offset = DrawCache.GetButtonImageOffset( buttonState, Infragistics.Win.DrawUtility.AdjustedButtonStyle(buttonStyle,this.element), buttonType );
			this.DrawArrowIndicator( direction, rect, maxSize, offset, baseOnSystemScrollBarSize, isMinMax );
		}

		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="maxSize">The arrow size is not greater than max size.
		/// <param name="buttonState">Current state of the Button.</param>
		/// <param name="buttonStyle">The style of the button.</param>
		/// <param name="buttonType">The type of the button</param>
		/// <param name="baseOnSystemScrollBarSize">A flag indicating whether the scrollbar width should be used to determine the size of the arrow to be painted.</param>
		/// <param name="isMinMax">A flag indicating if the arrow is drawn for min/max button</param>
		/// <param name="outlineOnly">A flag indicating if the arrow should only draw the outline of the elements</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, Size maxSize, UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool baseOnSystemScrollBarSize, bool isMinMax, bool outlineOnly  )
		{
			Size offset = DrawCache.GetButtonImageOffset( buttonState, Infragistics.Win.DrawUtility.AdjustedButtonStyle(buttonStyle,this.element), buttonType );
			this.DrawArrowIndicator( direction, rect, maxSize, offset, baseOnSystemScrollBarSize, isMinMax, outlineOnly );
		}



		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="maxSize">The arrow size is not greater than max size.
		/// <param name="offsetSize">The amount the text should be offsetted.</param>
		/// <param name="baseOnSystemScrollBarSize">A flag indicating whether the scrollbar width should be used to determine the size of the arrow to be painted.</param>
		/// <param name="isMinMax">A flag indicating if the arrow is drawn for min/max button</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, Size maxSize, Size offsetSize, bool baseOnSystemScrollBarSize, bool isMinMax )
		{
			this.DrawArrowIndicator( direction, rect, maxSize, offsetSize, baseOnSystemScrollBarSize, isMinMax, false );
		}

		/// <summary>
		/// Draws the direction indicator glyphs using the current ForeColor.  
		/// </summary>
		/// <param name="direction">The desired arrow direction/glyph style to indicate.</param>
		/// <param name="rect">The rectangle into which to draw the arrow indicator.</param>
		/// <param name="maxSize">The arrow size is not greater than max size.
		/// <param name="offsetSize">The amount the text should be offsetted.</param>
		/// <param name="baseOnSystemScrollBarSize">A flag indicating whether the scrollbar width should be used to determine the size of the arrow to be painted.</param>
		/// <param name="isMinMax">A flag indicating if the arrow is drawn for min/max button</param>
		/// <param name="outlineOnly">A flag indicating if the arrow should only draw the outline of the elements</param>
		public void DrawArrowIndicator( ScrollButton direction, Rectangle rect, Size maxSize, Size offsetSize, bool baseOnSystemScrollBarSize, bool isMinMax, bool outlineOnly )
		{
			Color foreColor = this.AppearanceData.GetForeColor( this.element.Enabled );
			// With outlineOnly, the fill color is transparent and only the fore color outline
			// shows.
			Color blankColor = outlineOnly ? Color.Transparent : foreColor;
			foreColor = this.GetAlphaBlendColor( foreColor );
			blankColor = this.GetAlphaBlendColor( blankColor );

			// Caps the arrow at the system scroll bar dimensions. For example, a maxSize of 30x30
			// with a scroll bar width and height of 17 becomes 17x17. Smaller sizes are kept.
			if (baseOnSystemScrollBarSize)
			{
				maxSize.Width  = Math.Min(maxSize.Width , SystemInformation.VerticalScrollBarWidth);
				maxSize.Height = Math.Min(maxSize.Height, SystemInformation.HorizontalScrollBarHeight);
			}

			this.draw.DrawArrowIndicator( this.Graphics, rect, maxSize, direction, offsetSize,foreColor,blankColor, isMinMax);
		}

		internal void DrawXPStyleArrowIndicator(  ScrollButton direction, UIElementButtonState buttonState, Rectangle rect   )
		{
			Color foreColor = this.AppearanceData.GetForeColor( this.element.Enabled );
			foreColor = this.GetAlphaBlendColor( foreColor );

			Size offsetSize = new Size( 0, 0 );
			// Only the pressed-and-hovered state shifts the glyph, by one pixel right and down.
			if ( buttonState == UIElementButtonState.MouseDownAndOver )
				offsetSize = new Size( 1, 1 );

			this.draw.DrawXPStyleArrowIndicator( this.Graphics, rect, direction, offsetSize,foreColor );
		}	

 	
		/// <summary>
		/// Draws an image using the Image property of CO.
		/// <param name="image">The image to be drawn.</param>
		/// <param name="rect">The rectangle to use.</param>
		/// <param name="scaled">A flag indicating if the image is to be scaled.</param>
		/// <param name="imgAttributes">The image attributes to be applied while drawing the image.</param>
		/// <param name="maintainAspectRatio">A flag to indicate whether the image's aspect ratio should be maintained.</param>
		/// <param name="drawBorderShadow">Flag indicating whether to draw a gradient shadow.</param>
		/// <param name="shadowColor">The shadow color.</param>
		/// <param name="startAlpha">The start color in the gradient shadow.</param>
		/// <param name="endAlpha">The end color in the gradient shadow.</param>
		/// <param name="shadowDepth">The thickness of the shadow, in pixels.</param>
		/// </summary>
		public void DrawImage(System.Drawing.Image image, Rectangle rect, bool scaled , System.Drawing.Imaging.ImageAttributes imgAttributes, bool maintainAspectRatio, bool drawBorderShadow, Color shadowColor, byte startAlpha, byte endAlpha, byte shadowDepth )
		{
			// Returns only when both images are null. A null image argument is still passed on
			// when the appearance has an image.
			if ( image == null && this.AppearanceData.Image == null )
				return;

			DrawUtility.DrawImage( this.Graphics, image, ref this.AppearanceData, this.draw.AlphaBlendMode, scaled , rect, this.InvalidRect, imgAttributes, maintainAspectRatio, drawBorderShadow, shadowColor, startAlpha, endAlpha, shadowDepth );
		}


		/// <summary>
		/// Draws an image using the Image property of CO.
		/// <param name="image">The image to be drawn.</param>
		/// <param name="rect">The rectangle to use.</param>
		/// <param name="scaled">A flag indicating if the image is to be scaled.</param>
		/// <param name="imgAttributes">The image attributes to be applied while drawing the image.</param>
		/// <param name="maintainAspectRatio">A flag to indicate whether the image's aspect ratio should be maintained.</param>
		/// </summary>
		public void DrawImage(System.Drawing.Image image, Rectangle rect, bool scaled , System.Drawing.Imaging.ImageAttributes imgAttributes, bool maintainAspectRatio)
		{
			if ( image == null && this.AppearanceData.Image == null )
				return;

			DrawUtility.DrawImage( this.Graphics, image, ref this.AppearanceData, this.draw.AlphaBlendMode, scaled , rect, this.InvalidRect, imgAttributes, maintainAspectRatio );
		}

		/// <summary>
		/// Draws an image using the Image property of CO.
		/// <param name="image">The image to be drawn.</param>
		/// <param name="rect">The rectangle to use.</param>
		/// <param name="scaled">A flag indicating if the image is to be scaled.</param>
		/// <param name="imgAttributes">The image attributes to be applied while drawing the image.</param>
		/// </summary>
		public void DrawImage(System.Drawing.Image image, Rectangle rect, bool scaled , System.Drawing.Imaging.ImageAttributes imgAttributes)
		{
			if ( image == null  && this.AppearanceData.Image == null )
				return;

			DrawUtility.DrawImage( this.Graphics, image, ref this.AppearanceData, this.draw.AlphaBlendMode, scaled , rect, this.InvalidRect, imgAttributes );
		}

		/// <summary>
		/// Draws an image using the specified source and destination rectangles. The alpha level is computed based on the 
		/// current drawing phase.
		/// </summary>
		/// <param name="image">The image to be drawn.</param>
		/// <param name="destRect">The destination rectangle to use.</param>
		///
		/// <param name="srcRect">The source rectangle to use.</param>
		///<param name="imgAttributes">The image attributes to be applied while drawing the image.</param>		
		public void DrawImage(System.Drawing.Image image, Rectangle destRect, Rectangle srcRect, System.Drawing.Imaging.ImageAttributes imgAttributes)
		{					
			// get the image alpha level
			//
			short alphaLevel = DrawUtility.GetAlphaLevel( this.AlphaBlendMode, this.AppearanceData.ImageAlpha, this.DrawPhaseAlphaLevel );

			// use the alpha level to draw the image
			//
			DrawUtility.DrawImage( this.Graphics, image, alphaLevel, destRect, srcRect, this.InvalidRect, imgAttributes, false  );
		}

		/// <summary>
		/// Draws an image using the ImageBackground property of CO.
		/// </summary>
		public void DrawImageBackground()
		{
			// if no background image return
			//
			if ( this.AppearanceData.ImageBackground == null )
				return;

			// The element is passed so the background can be placed relative to it. Drawing is
			// limited to InvalidRect.
			DrawUtility.DrawImageBackground( this.Graphics, ref this.AppearanceData, this.AlphaBlendMode, this.InvalidRect, this.Element, null  );
		}

		/// <summary>
		/// Returns alpha blending color based on specified color and DrawPhaseAlpha level.
		/// </summary>
		/// <returns>Alpha blend color</returns>
		public Color GetAlphaBlendColor( Color color )
		{
			// return if it can't be alpha blended
			//
			if ( !this.IsAlphaBlendingSupported )
				return color;

			// if not applying alpha blend logic return
			//
			if ( this.draw.AlphaBlendMode == AlphaBlendMode.Standard )
				return color;

			// alphablend the colors
			//
			return DrawUtility.GetAlphaBlendColor( color, (byte)this.DrawPhaseAlphaLevel);
		}
        
		/// <summary>
		/// Returns the effective alpha blend mode for this element.
		/// </summary>
		public AlphaBlendMode AlphaBlendMode
		{
			get 
			{ 
				// Comes from the draw cache, so every element drawn with the same cache shares one
				// mode.
				return this.draw.AlphaBlendMode;
			}
		}	
		
		/// <summary>
		/// Draws the focus rectangle based on the fore and back color 
		/// properties of the object
		/// </summary>
		public void DrawFocusRectangle()
		{
			// Uses the rect inside the borders so the focus cue does not overlap them.
			this.DrawFocusRectangle( this.Element.RectInsideBorders );
		}

		
		/// <summary>
		/// Draws the focus rectangle based on the fore and back color 
		/// properties of the object
		/// </summary>
		/// <param name="rect">Rectangle in which the focus rect is drawn</param>
		public void DrawFocusRectangle( Rectangle rect )
		{
			this.DrawFocusRectangle( rect,
				this.AppearanceData.GetForeColor( this.Element.Enabled ),
				this.AppearanceData.GetBackColor( this.Element.Enabled ) );
		}

		
		/// <summary>
		/// Draws the focus rectangle based on the specified color properties
		/// </summary>
		/// <param name="rect">Rectangle in which the focus rectangle is drawn</param>
		/// <param name="foreColor">Fore color of the rectangle</param>
		/// <param name="backColor">Back color of the rectangle</param>
		public void DrawFocusRectangle( Rectangle rect, Color foreColor, Color backColor )
		{
			// The Marlett font doesn't draw anything if the rect has a width or height of 0
			//
			if (rect.Width == 0 || rect.Height == 0)
				return;

			// Both colors get the current phase's alpha before drawing.
			foreColor = this.GetAlphaBlendColor( foreColor );
			backColor = this.GetAlphaBlendColor( backColor );

			ControlPaint.DrawFocusRectangle( this.Graphics, rect, foreColor, backColor );
		}

		
		/// <summary>
		/// Creates a solidbrush object that has the alpha blend color of the specified color
		/// </summary>
		/// <param name="color">Color to alpha blend</param>
		/// <returns><see cref="SolidBrush"/> that has the alpha blend color of the specified color</returns>
		public SolidBrush CreateSolidBrush( Color color )
		{
			// The color is blended with the alpha of the phase current when this is called, not
			// when the brush is later used.
			Color blendColor = GetAlphaBlendColor( color );
			return Utilities.CreateSolidBrush( blendColor );
		}

		
		/// <summary>
		/// Creates a HatchBrush with the Alpha color of the specified foreColor and backColor
		/// </summary>
		/// <param name="hatchStyle">Style used to fill the brush</param>
		/// <param name="foreColor">Fore color of the hatch brush</param>
		/// <param name="backColor">Back color of the hatch brush</param>
		/// <returns><see cref="HatchBrush"/> with the Alpha colors of the the specified colors</returns>
		public HatchBrush CreateHatchBrush( HatchStyle hatchStyle, Color foreColor, Color backColor )
		{
			// A new HatchBrush is returned on every call, and the caller owns it and must dispose
			// it.
			Color bgColor = GetAlphaBlendColor( backColor );
			Color fgColor = GetAlphaBlendColor( foreColor );

			// Use non system colors to avoid GDI error down the line if the colors
			// change later
			return new HatchBrush( hatchStyle, Utilities.GetNonSystemColor(fgColor), Utilities.GetNonSystemColor(bgColor) );
		}

		/// <summary>
		/// Draws a picture of a check box with the specified state at the specified location.
		/// </summary>
		/// <param name="rect">Position for the picture of a check box</param>
		/// <param name="buttonState">Button state for the check box</param>
		/// <remarks><para><b>DrawCheckBox</b> renders a picture of a check box at the specified location by using the <i>pt</i> parameter to get the X and Y coordinates. <b>DrawCheckBox</b> paints the check box with the current system check box size, based on the values in <see cref="SystemInformation.CaptionButtonSize"/> and <see cref="SystemInformation.BorderMultiplierFactor"/>.</para>
		/// <para>The <i>state</i> parameter specifies the display state of the picture. You can check for a specified state by using the logical AND with that state. If the logical AND operation shows that the flag is set, use the corresponding Win32 API to create the display state.</para></remarks>
		public void DrawCheckBox( Rectangle rect, ButtonState buttonState )
		{
			this.DrawControlPaintGlyph( ControlPaintGlyph.CheckBox, rect, buttonState );
		}

		/// <summary>
		/// Draws a picture of a check box with the specified state at the specified location.
		/// </summary>
		/// <param name="rect">Position for the picture of a check box</param>
		/// <param name="buttonState">Button state for the check box</param>
		/// <remarks><para><b>DrawCheckBox</b> renders a picture of a check box at the specified location by using the <i>pt</i> parameter to get the X and Y coordinates. <b>DrawCheckBox</b> paints the check box with the current system check box size, based on the values in <see cref="SystemInformation.CaptionButtonSize"/> and <see cref="SystemInformation.BorderMultiplierFactor"/>.</para>
		/// <para>The <i>state</i> parameter specifies the display state of the picture. You can check for a specified state by using the logical AND with that state. If the logical AND operation shows that the flag is set, use the corresponding Win32 API to create the display state.</para></remarks>
		public void DrawMixedCheckBox( Rectangle rect, ButtonState buttonState )
		{
			this.DrawControlPaintGlyph( ControlPaintGlyph.MixedCheckBox, rect, buttonState );
		}

		/// <summary>
		/// Draws a picture of a radio button with the specified state at the specified location.
		/// </summary>
		/// <param name="rect">Position for the picture of a radio button</param>
		/// <param name="buttonState">Button state for the radio button</param>
		/// <remarks><para><b>DrawRadioButton</b> renders a picture of a radio button at the specified location by using the <i>pt</i> parameter to get the X and Y coordinates. <b>DrawRadioButton</b> paints the radio button with the current system radio button size, based on the values in <see cref="SystemInformation.CaptionButtonSize"/> and <see cref="SystemInformation.BorderMultiplierFactor"/>.</para>
		/// <para>The <i>state</i> parameter specifies the display state of the picture. You can check for a specified state by using the logical AND with that state. If the logical AND operation shows that the flag is set, use the corresponding Win32 API to create the display state.</para></remarks>
		public void DrawRadioButton( Rectangle rect, ButtonState buttonState )
		{
			this.DrawControlPaintGlyph( ControlPaintGlyph.RadioButton, rect, buttonState );
		}

		private enum ControlPaintGlyph
		{
			CheckBox,
			MixedCheckBox,
			RadioButton
		}

		private void DrawControlPaintGlyph( ControlPaintGlyph glyph, Rectangle rect, ButtonState buttonState)
		{
			// if alpha level is 0 return as no draw needs to occur
			short alphaLevel = this.DrawPhaseAlphaLevel;

			// Alpha zero means the glyph would be invisible, so nothing is drawn.
			if ( alphaLevel <= 0 )
				return;

			// ControlPaint draws only opaque glyphs. The direct path is used unless blending is
			// Optimized and the alpha is partial.
			if ( this.AlphaBlendMode != AlphaBlendMode.Optimized || alphaLevel >= 255 )
			{
				switch ( glyph )
				{
						// draw opaque version of glyph
					case ControlPaintGlyph.CheckBox:
                        System.Windows.Forms.ControlPaint.DrawCheckBox( this.Graphics, rect, buttonState );
						break;
					case ControlPaintGlyph.MixedCheckBox:						
						System.Windows.Forms.ControlPaint.DrawMixedCheckBox( this.Graphics, rect, buttonState );
						break;
					case ControlPaintGlyph.RadioButton:
						System.Windows.Forms.ControlPaint.DrawRadioButton( this.Graphics, rect, buttonState );
						break;
				}

				return;
			}
			
			// Partial alpha path: the glyph is drawn opaque into a bitmap the size of rect,
			// magenta is keyed out, and the bitmap is drawn with alphaLevel. Any magenta pixel in
			// the glyph itself also becomes transparent.
			Bitmap bmp = null;
			Graphics mGraphics = null;

			// Any failure leaves the glyph undrawn and is swallowed. A zero width or height, for
			// example, makes the Bitmap constructor throw.
			try
			{
				// convert rect to use (0,0) as origin
				Rectangle tempRect = new Rectangle( Point.Empty, rect.Size );

				// create a bitmap from the glyph using back color to glyph transparency
				// draw image 								
				// rect to be transparent should be backcolor
				//


				// create image and graphics object (adjust size if printing)
				//
				bmp = new Bitmap( rect.Width, rect.Height);

				// create graphics from bmp
				//
				mGraphics = Graphics.FromImage( bmp );

				// paint the entire area to be back color so we can make it transparent
				//												 
				mGraphics.Clear( Color.Magenta );
				
				switch ( glyph )
				{
					// draw opaque version of glyph
					case ControlPaintGlyph.CheckBox:
						System.Windows.Forms.ControlPaint.DrawCheckBox( mGraphics, tempRect, buttonState );
						break;
					case ControlPaintGlyph.MixedCheckBox:						
						System.Windows.Forms.ControlPaint.DrawMixedCheckBox( mGraphics, tempRect, buttonState );
						break;
					case ControlPaintGlyph.RadioButton:
						System.Windows.Forms.ControlPaint.DrawRadioButton( mGraphics, tempRect, buttonState );
						break;
				}

				// Must run after the glyph is drawn, so only the untouched background turns
				// transparent.
				bmp.MakeTransparent( Color.Magenta );
				
				// draw the image using alpha level
				//
				DrawUtility.DrawImage( this.Graphics, bmp, alphaLevel, rect, tempRect, this.InvalidRect, null, false  );
				
			}
			catch
			{						
				// swallow any exceptions
			}
			finally
			{
				// The Graphics is disposed before the bitmap it draws on. Either may be null if
				// creation failed.
				if ( mGraphics != null ) 
					mGraphics.Dispose();
				
				if ( bmp != null ) 
					((Image)bmp).Dispose();
			}
		}

		/// <summary>
		/// Draws the specified text at specified location with the alpha blended color.
		/// </summary>
		/// <param name="destRect">The area within which to draw the text</param>
		/// <param name="textToRender">The text to draw</param>
		/// <param name="wrapText">Draw the text wrapped with the defautl HAlign and VAlign.</param>
		/// <param name="multiline">Draw text on multiple lines (if required) marked by '\n'.</param>
		public void DrawString( Rectangle destRect, string textToRender, bool multiline, bool wrapText)
		{
			// The measured size, clip rect and top margin are discarded. This overload only draws.
			Size  actualSizeRendered;
			Rectangle clippingRectangle;
			int topMarginUsed;

			DrawStringHelper( destRect,
				textToRender,
				multiline,
				wrapText,
				null,
				out actualSizeRendered,
				out clippingRectangle,
				out topMarginUsed );

		
		}
        
		/// <summary>
		/// Maps HAlign/VAlign to StringFormat values. Normally HAlign sets alignment and VAlign
		/// sets lineAlignment. Vertical text swaps them, and rotated text swaps Near and Far.
		/// Example: Right in vertical mode, not rotated, gives lineAlignment Near.
		/// </summary>
		private void GetStringFormatAlignment(
			HAlign hAlign, 
			VAlign vAlign, 	
			bool vertical,
			bool rotated,
			out StringAlignment alignment,
			out StringAlignment lineAlignment )
		{

			// Both start at zero, which is StringAlignment.Near. Values not matched below stay
			// Near.
			alignment = (StringAlignment)0;
			lineAlignment = (StringAlignment)0;

			// In vertical-mode, flip the hAlign and vAlign parameters
			//
			if ( hAlign == HAlign.Left || hAlign == 0 )
			{
				if ( vertical )
				{
					if ( rotated )
						lineAlignment = StringAlignment.Near;
					else
						lineAlignment = StringAlignment.Far;
				}
				else
				{
					if ( rotated )
						alignment = StringAlignment.Far;
					else
						alignment = StringAlignment.Near;
				}
			}
			else if ( hAlign == HAlign.Center )
			{
				if ( vertical )
					lineAlignment = StringAlignment.Center;
				else
					alignment = StringAlignment.Center;
			}
			else if ( hAlign == HAlign.Right )
			{
				if ( vertical )
				{
					if ( rotated )
						lineAlignment = StringAlignment.Far;
					else
						lineAlignment = StringAlignment.Near;
				}
				else
				{
					if ( rotated )
						alignment = StringAlignment.Near;
					else
						alignment = StringAlignment.Far;
				}
			}

			// A zero VAlign is treated as Top, just as a zero HAlign is treated as Left.
			if ( vAlign == VAlign.Top || vAlign == 0 )
			{
				if ( vertical )
				{
					if ( rotated )
						alignment = StringAlignment.Far;
					else
						alignment = StringAlignment.Near;

				}
				else
				{
					if ( rotated )
						lineAlignment = StringAlignment.Far;
					else
						lineAlignment = StringAlignment.Near;
				}
			}
			else if ( vAlign == VAlign.Middle )
			{
				if ( vertical )
					alignment = StringAlignment.Center;
				else
					lineAlignment = StringAlignment.Center;
			}
			else if ( vAlign == VAlign.Bottom )
			{
				if ( vertical )
				{
					if ( rotated )
						alignment = StringAlignment.Near;
					else
						alignment = StringAlignment.Far;
				}
				else
				{
					if ( rotated )
						lineAlignment = StringAlignment.Near;
					else
						lineAlignment = StringAlignment.Far;

				}
			}
		}

		/// <summary>
		/// Draws the filled in region and borders.
		/// </summary>
		/// <param name="imageRegion"><see cref="ImageRegion"/> which provides basis for two lines, sizing and location upon which the element is drawn.</param>
		/// <param name="buttonStyle"><see cref="UIElementButtonStyle"/> determine which 3D border style the element will use. It must be either Win95Style or Win2000Style.</param>
		/// <param name="buttonState"><see cref="UIElementButtonState"/> specifies the current state of the element.</param>
		/// <param name="isDefault">Indicates if the element is the default command button.</param>
		public void DrawButtonRegion( ImageRegion imageRegion, UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, bool isDefault )
		{
			// Without a region there is nothing to shape, so nothing is drawn.
			if ( imageRegion == null || imageRegion.Region == null )
				return;

			Graphics g = this.Graphics;

			Color highlightColor = this.AppearanceData.BorderColor3DBase;
            
			if ( highlightColor == Color.Empty )
			{
				highlightColor = this.AppearanceData.GetBackColor( this.Element.Enabled );				
				
				// Unlike DrawButtonBorders, any fully transparent back color (A == 0) falls back
				// here, not just Color.Transparent.
				if ( highlightColor.IsEmpty ||
					highlightColor.A == 0 )
				{
					highlightColor = SystemColors.Control;
				}
			}

			Color borderColor = this.AppearanceData.BorderColor;

			if ( borderColor == Color.Empty )
			{
				borderColor = SystemColors.WindowFrame;
			}

			borderColor		= this.GetAlphaBlendColor( borderColor );
			highlightColor	= this.GetAlphaBlendColor( highlightColor );

			// Always all four sides of the element's own rect, shaped by imageRegion. Requires
			// ControlElement.UltraControl to be set.
			this.draw.DrawButtonBorders( this.Graphics, buttonStyle, buttonState, Border3DSide.All, highlightColor, borderColor, this.element.Rect, this.InvalidRect, this.ControlElement.UltraControl.IsFlatMode, imageRegion, isDefault );
		}


		internal void DrawImageResource( string resourceName, System.Type resourceType, Rectangle srcRect, Rectangle destRect, ImageAttributes ia )
		{
			Image image = this.draw.GetImageResource(resourceName, resourceType);

			// A missing resource is skipped silently. Otherwise the image goes through the
			// phase-alpha DrawImage overload.
			if ( image == null )
				return;

			this.DrawImage( image, destRect, srcRect, ia );
		}
	}
}
