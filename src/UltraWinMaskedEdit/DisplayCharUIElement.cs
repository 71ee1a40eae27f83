using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The UI element associated with a single display char instance.
	/// </summary>
	public class DisplayCharUIElement : UIElement
	{
		/// <summary>
		/// Zero means no limit; DrawForeground trims the drawing rect only when this is above zero
		/// and below the rect height.
		/// </summary>
		private int charHeight = 0; 

		/// <summary>
		/// Creates a new UIElement instance.
		/// </summary>
		/// <param name="parent">The parent element</param>
		public DisplayCharUIElement( SectionUIElement parent, DisplayCharBase displayChar ) : base ( parent )
		{
			this.Initialize( displayChar );
		}

		internal void Initialize( DisplayCharBase displayChar ) 
		{
			// A null char throws before PrimaryContext is replaced, so the element's context is
			// left unchanged.
			if ( displayChar == null )
				throw new ArgumentNullException( Shared.SR.GetString("LE_ArgumentNullException_49") );

			this.PrimaryContext = displayChar;
		}

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement) this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );
			}
		}

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.GetContext( typeof(EditorWithMask), true );
			}
		}

        internal MaskInfo MaskInfo
        {
            get
            {
                if (null != this.MaskedEditEmbeddableElement)
                    return this.MaskedEditEmbeddableElement.MaskInfo;

                return null;    //this should never happen if an element is being drawn    
            }
        }
		internal int CharHeight
		{
			get{ return this.charHeight; }
			set{ this.charHeight = value; }
		}

		/// <summary>
		/// The instance of the MaskedEditor API's DisplayChar associated with this UI Element.
		/// </summary>
		public DisplayCharBase DisplayChar
		{
			get{ return (DisplayCharBase)this.PrimaryContext; }
		}

		/// <summary>
		/// Resolves the appearance 
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			EditorWithMaskEmbeddableUIElement maskedEditElement = this.MaskedEditEmbeddableElement;
			// ultraBase is null when there is no embeddable ancestor or the owner's control is not
			// an UltraControlBase; the themed fore color below is then skipped.
			UltraControlBase ultraBase = maskedEditElement != null ?  maskedEditElement.Owner.GetControl( maskedEditElement.OwnerContext  ) as UltraControlBase : null;
			// The display char's own appearance is resolved first, so a fore color it sets wins
			// over the themed text color.
			this.DisplayChar.ResolveAppearance( ref appData, ref requestedProps, this.MaskedEditEmbeddableElement, false );

			// When the outer borders are drawn by the highest level embeddable element and
			// themes are active, use the themed edit text color unless a fore color was set.
			//
			if ( null != maskedEditElement && maskedEditElement.HighestLevelEmbeddableElement.DrawOuterBorders &&
				XPThemes.IsThemeActive && null != ultraBase && ultraBase.SupportThemes ) 
			{
				bool readOnly = maskedEditElement.Owner.IsReadOnly( maskedEditElement.OwnerContext );
				// ForeColor is filled only if it was requested and nothing set it yet; clearing
				// the flag marks it resolved for any later resolution step.
				if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&  
					!appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{										
					appData.ForeColor = readOnly ? XPThemes.Edit.EditTextColorReadOnly : XPThemes.Edit.EditTextColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
		}

		/// <summary>
		/// Empty override so the UIElement base won't do anything about the image background.
		/// We don't need an image background for a text display area 
		/// -- got to be backcolor or nothing.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}
		
		/// <summary>
		/// Override to determine if anything backcolor related should be drawn based on resolving display char's appearance.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// retrieve the display char's back color information

			AppearanceData appData = new AppearanceData();
			// Only the back color is requested; the base fill runs only when the display char
			// itself supplies one, so otherwise nothing is filled here.
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;

			this.DisplayChar.ResolveAppearance( ref appData, ref requestedProps, this.MaskedEditEmbeddableElement, false );
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// Draws the display char comma's background and foreground.
		/// </summary>
		private void DrawComma( ref UIElementDrawParams drawParams, Rectangle rect, 
			System.Drawing.StringFormat format, System.Drawing.Brush foreBrush1, System.Drawing.Brush foreBrush2,
			System.Drawing.Font baseFont	)
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

			this.DisplayChar.ResolveAppearance( ref appData, ref requestedProps, this.MaskedEditEmbeddableElement, true );

			// Draw the back ground of the comma if any back color related properties were set
			// (back color or gradient related things)
			//

			if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				AppearanceData tmp = new AppearanceData();
				AppearancePropFlags tmpFlags;
				
				// determine if the mask info's back color is already favorable to what we want
				// to draw without clearing the background or calling DrawBackground for back gradient
				tmpFlags  = AppearancePropFlags.BackColor
					| AppearancePropFlags.BackColor2
					| AppearancePropFlags.BackGradientStyle;

				// Resolves the back color the char itself gets; when the comma's back color equals
				// it, no separate fill is drawn.
				this.InitAppearance( ref tmp, ref tmpFlags );

				bool validContenders = false;

				// True when the char has no back color of its own or a different one.
				if ( !tmp.HasPropertyBeenSet(AppearancePropFlags.BackColor ) ||
					!tmp.BackColor.Equals( appData.BackColor ) )
					validContenders = true;
				
				// if the requested backcolor related properties aren't favorable, just draw them
				if ( validContenders )
				{
					DrawUtility.DrawBackColor( 
						drawParams.ControlElement != null ? drawParams.ControlElement.Control : null, 
						drawParams.Graphics, ref appData, rect, rect, true, drawParams.AlphaBlendMode );
				}
			}

			// If the font was created special for the display char, rather than use the default font, go ahead and create it.
			Font gdiFont = baseFont;
			// CreateFont returns null when the appearance sets no font properties; only a font
			// created here is disposed below, never baseFont.
			Font specialFont = appData.CreateFont( baseFont );
			if ( specialFont != null )
				gdiFont = specialFont;

			// Set the foreground color for the comma
			//
			bool baseBrushChanged = false;
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				// The new brush replaces foreBrush1 only inside this method; baseBrushChanged
				// ensures only this brush is disposed, not the caller's.
				Brush newComBrush = drawParams.CreateSolidBrush( appData.ForeColor );
				if ( newComBrush != null )
				{
					baseBrushChanged = true;
					foreBrush1 = newComBrush;
				}
			}

			string comma = new String( this.DisplayChar.Section.CommaChar, 1 );
			// draw the comma with the brushes matching the selection state
			//
			if ( this.DisplayChar.DrawSelected )
			{
				// Two passes when the neighbours differ in selection: the unclipped pass may spill
				// past rect with the neighbour's brush, then the clipped pass repaints the part
				// inside rect with this char's brush.
				if ( this.DisplayChar.NextDisplayChar != null &&
					this.DisplayChar.NextDisplayChar.DrawSelected )
				{
					// These flag changes apply to the caller's StringFormat.
					format.FormatFlags |= System.Drawing.StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( comma, gdiFont, foreBrush2, rect, format );
				}
				else
				{
					format.FormatFlags |= System.Drawing.StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( comma, gdiFont, foreBrush1, rect, format );
					format.FormatFlags &= ~System.Drawing.StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( comma, gdiFont, foreBrush2, rect, format );
				}
			}
			else
			{
				if ( this.DisplayChar.NextDisplayChar != null &&
					this.DisplayChar.NextDisplayChar.DrawSelected )
				{
					format.FormatFlags |= System.Drawing.StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( comma, gdiFont, foreBrush2, rect, format );
					format.FormatFlags &= ~System.Drawing.StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( comma, gdiFont, foreBrush1, rect, format );
				}
				else
				{
					format.FormatFlags |= System.Drawing.StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( comma, gdiFont, foreBrush1, rect, format );
				}
			}



			// release the font and brush created here
			//
			if ( specialFont != null )
				specialFont.Dispose();

			specialFont = null;

			if ( baseBrushChanged )
				foreBrush1.Dispose();

			foreBrush1 = null;
		}


		/// <summary>
		/// Overridden. Draws the primary content for the display char.
		/// </summary>
		/// <param name="drawParams">The standard drawing parameters as passed into the DrawForeground virtual method.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle rect = this.RectInsideBorders;

			// limit the rect to the char height, aligned to the bottom
			if ( this.CharHeight > 0 && this.CharHeight < rect.Height )
			{
				// Bottom alignment, e.g. rect Y 0 and Height 20 with CharHeight 16 gives Y 4 and
				// Height 16.
				rect.Y = rect.Bottom - this.CharHeight;
				rect.Height = this.CharHeight;
			}

			char drawChar = this.DisplayChar.GetDrawChar();
			// A '\0' draw char means nothing is drawn, not even the comma.
			if ( drawChar == '\0' )
				return;

			Font baseFont;
			baseFont = baseFont = drawParams.Font;

			if ( baseFont == null )
				baseFont = (	( EditorWithMaskEmbeddableUIElement)( this.MaskedEditEmbeddableElement ) ).Owner.GetControl( this.MaskedEditEmbeddableElement.OwnerContext ).Font;

			// The clone is what the flag changes below modify, and it is disposed at the end.
			StringFormat stringFormat = (StringFormat) StringFormat.GenericTypographic.Clone();
			
			// turn off the fit black box, line limit and no wrap flags
			//
			stringFormat.FormatFlags &= ~StringFormatFlags.FitBlackBox;
            // With LineLimit cleared, a char taller than rect is still drawn instead of being left
            // out.
            stringFormat.FormatFlags &= ~StringFormatFlags.LineLimit;
			stringFormat.FormatFlags &= ~StringFormatFlags.NoWrap;

			string notSelState = new String( drawChar, 1 );
			
			// Stays 0 without a comma, so the char keeps the full rect width.
			int cx = 0;
			System.Drawing.Size sizeInfo;
			System.Drawing.Size commaSizeInfo;

			if ( this.DisplayChar.DrawComma )
			{
				// cx receives the width reserved at the right of the char for the comma.
				this.DisplayChar.Section.MeasureChar( drawParams.Graphics, this.DisplayChar, out sizeInfo, out commaSizeInfo, out cx, this.MaskInfo ); 
			}

			// Get the right size for the ui element rect.
			// if it has a comma, the comma element, if any, will draw in the
			// extra space we leave here.
			//
			rect.Width -= cx;

			Brush focusedBrush		= drawParams.TextBrush;
			// unFocusedBrush is created here and disposed at the end; focusedBrush belongs to
			// drawParams and is not disposed.
			Brush unFocusedBrush	= drawParams.CreateSolidBrush( this.MaskedEdit.SelectedTextForeColor ) ;

			if ( this.DisplayChar.DrawSelected )
			{
				// With a comma, the neighbour on the right is the comma, which DrawComma colours
				// itself, so one unclipped pass is enough.
				if ( this.DisplayChar.DrawComma || (this.DisplayChar.NextDisplayChar != null && this.DisplayChar.NextDisplayChar.DrawSelected) )
				{
					stringFormat.FormatFlags |= StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( notSelState, baseFont, unFocusedBrush, rect, stringFormat );
				}
				else
				{
					stringFormat.FormatFlags |= StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( notSelState, baseFont, focusedBrush, rect, stringFormat );
					stringFormat.FormatFlags &= ~StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( notSelState, baseFont, unFocusedBrush, rect, stringFormat );
				}
			}
			else
			{
				if ( !this.DisplayChar.DrawComma && 
					this.DisplayChar.NextDisplayChar != null &&
					this.DisplayChar.NextDisplayChar.DrawSelected )
				{
					stringFormat.FormatFlags |= StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( notSelState, baseFont, unFocusedBrush, rect, stringFormat );
					stringFormat.FormatFlags &= ~StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( notSelState, baseFont, focusedBrush, rect, stringFormat );
				}
				else
				{
					stringFormat.FormatFlags |= StringFormatFlags.NoClip;
					drawParams.Graphics.DrawString( notSelState, baseFont, focusedBrush, rect, stringFormat );
				}
			}


			// Special place to draw the comma in this code.
			//
			// we have extra width because the rect inset was explicitly changed
			// the comma lets us keep the code that will draw the display char
			//
			if ( this.DisplayChar.DrawComma )
			{
				// get ui element rect again
				//
				rect = this.RectInsideBorders;

				// the comma is drawn in the space left at the right of the char
				//
				rect.X = rect.Right - cx;
				// E.g. inner width 30 and cx 6: the char drew in the left 24 and the comma gets
				// the right 6.
				rect.Width = cx;

				stringFormat.Alignment = StringAlignment.Center;

				// DrawComma disposes only a brush it creates itself; these two brushes are
				// released below.
				this.DrawComma( ref drawParams, rect, stringFormat, focusedBrush, unFocusedBrush, baseFont );
			}


			if ( unFocusedBrush != null )
				unFocusedBrush.Dispose();

 			if ( stringFormat != null )
 				stringFormat.Dispose();
					
			stringFormat = null;
		}
	}
}
