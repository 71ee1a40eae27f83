using System;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	// The part of UIElementDrawParams that renders text (DrawString and the text elements
	// draw through it).
	public partial struct UIElementDrawParams
	{
		#region DrawStringHelper

		/// <summary>
		/// Draws text in the destination rectangle with the font, fore colour, alignment and
		/// trimming of the appearance, and the orientation, hotkey prefix and tab stops of
		/// the text element where one is passed.
		/// </summary>
		/// <param name="destRect">The rectangle to draw the text in.</param>
		/// <param name="text">The text to draw.</param>
		/// <param name="multiline">True to honour line breaks.</param>
		/// <param name="wrapText">True to wrap text at the rectangle's width.</param>
		/// <param name="textElement">The text element being drawn, or null.</param>
		/// <param name="actualSizeRendered">The size of the text as drawn.</param>
		/// <param name="clippingRectangle">The area the text occupies within the destination rectangle.</param>
		/// <param name="charactersRendered">The number of characters that fit.</param>
		internal void DrawStringHelper( Rectangle destRect,
			string text,
			bool multiline,
			bool wrapText,
			TextUIElementBase textElement,
			out Size actualSizeRendered,
			out Rectangle clippingRectangle,
			out int charactersRendered )
		{
			// The outputs are cleared first, so every early return leaves them empty and zero.
			actualSizeRendered = Size.Empty;
			clippingRectangle = Rectangle.Empty;
			charactersRendered = 0;

			// a text element may move its text (a pressed button's text shifts)
			//
			if ( null != textElement )
				textElement.InternalAdjustTextDisplayRect( ref destRect );

			// Checked after the text element's adjustment, because that adjustment may leave no
			// width or height.
			if ( null == text || text.Length == 0 || destRect.Width <= 0 || destRect.Height <= 0 )
				return;

			bool vertical = null != textElement && textElement.Vertical;
			bool rotated = null != textElement && textElement.Rotated;
			HotkeyPrefix hotkeyPrefix = null != textElement ? textElement.HotkeyPrefix : HotkeyPrefix.None;

			// libgdiplus places vertical text outside its rectangle: off Windows vertical text is
			// laid out as horizontal text in a graphics turned by 90 degrees, as GDI+ lays it out
			//
			bool turnForVertical = vertical && !NativeWindowMethods.IsWindows;

			StringFormatFlags flags = (StringFormatFlags)0;

			// When the graphics is turned for vertical text, DirectionVertical stays off;
			// otherwise the text would be turned twice.
			if ( vertical && !turnForVertical )
				flags |= StringFormatFlags.DirectionVertical;
			if ( !wrapText )
				flags |= StringFormatFlags.NoWrap;
			if ( !this.textNeedsClipping )
				flags |= StringFormatFlags.NoClip;

			// With multiline off, only the first line is measured and drawn, and
			// charactersRendered counts that line only.
			if ( !multiline )
				text = Utilities.GetFirstLineOfString( text );

			StringAlignment alignment;
			StringAlignment lineAlignment;
			this.GetStringFormatAlignment( this.AppearanceData.TextHAlign, this.AppearanceData.TextVAlign, vertical, rotated,
				out alignment, out lineAlignment );

			StringTrimming trimming;
			switch ( this.AppearanceData.TextTrimming )
			{
				case TextTrimming.Character:			trimming = StringTrimming.Character; break;
				case TextTrimming.Word:					trimming = StringTrimming.Word; break;
				case TextTrimming.EllipsisCharacter:	trimming = StringTrimming.EllipsisCharacter; break;
				case TextTrimming.EllipsisWord:			trimming = StringTrimming.EllipsisWord; break;
				case TextTrimming.EllipsisPath:			trimming = StringTrimming.EllipsisPath; break;
				default:								trimming = StringTrimming.None; break;
			}

			System.Drawing.StringFormat format = this.draw.GetCachedStringFormat( flags, alignment, lineAlignment, trimming, hotkeyPrefix );

			// Tab stops are set on both branches, so none left on the format by an earlier call
			// carry over.
			if ( null != textElement && null != textElement.TabStops && textElement.TabStops.Length > 0 )
				format.SetTabStops( textElement.FirstTabOffset, textElement.TabStops );
			else
				format.SetTabStops( 0f, new float[0] );

			Graphics g = this.Graphics;
			Font font = this.Font;

			int linesFilled;
			SizeF measured;

			if ( turnForVertical )
			{
				// The text is measured in the turned frame, with width and height swapped, then
				// swapped back so the sizes are on screen axes. For example, a 20x100 rectangle is
				// measured as 100x20, and an 80x14 result becomes 14x80.
				measured = g.MeasureString( text, font, new SizeF( destRect.Height, destRect.Width ), format,
					out charactersRendered, out linesFilled );
				measured = new SizeF( measured.Height, measured.Width );
			}
			else
				measured = g.MeasureString( text, font, new SizeF( destRect.Width, destRect.Height ), format,
					out charactersRendered, out linesFilled );

			// Rounded up so the reported size never falls short of the drawn text; 40.2 x 13.6
			// becomes 41 x 14.
			actualSizeRendered = new Size( (int)Math.Ceiling( measured.Width ), (int)Math.Ceiling( measured.Height ) );

			// the area the text takes, placed in the rectangle as the appearance's alignment says:
			// GetStringFormatAlignment turns the format's alignment for vertical and rotated text
			// so that the text lands there
			//
			int width = Math.Min( destRect.Width, actualSizeRendered.Width );
			// Clamped to the rectangle, so clippingRectangle never extends past destRect.
			int height = Math.Min( destRect.Height, actualSizeRendered.Height );
			int x = destRect.X;
			int y = destRect.Y;

			if ( this.AppearanceData.TextHAlign == HAlign.Center )
				x += ( destRect.Width - width ) / 2;
			else if ( this.AppearanceData.TextHAlign == HAlign.Right )
				x = destRect.Right - width;

			if ( this.AppearanceData.TextVAlign == VAlign.Middle )
				y += ( destRect.Height - height ) / 2;
			else if ( this.AppearanceData.TextVAlign == VAlign.Bottom )
				y = destRect.Bottom - height;

			clippingRectangle = new Rectangle( x, y, width, height );

			if ( turnForVertical )
			{
				System.Drawing.Drawing2D.GraphicsState state = g.Save();

				try
				{
					// rotated text is turned by 180 degrees about the rectangle's centre as below
					//
					if ( rotated )
					{
						// Translating by the sum of the edges and then turning 180 degrees maps a
						// point p to (L+R-p.X, T+B-p.Y), which keeps the rectangle in place.
						// Across 10..110, x=10 lands on 110.
						g.TranslateTransform( destRect.Left + destRect.Right, destRect.Top + destRect.Bottom );
						g.RotateTransform( 180f );
					}

					// the text runs down from the top and its lines go from the right to the left
					//
					g.TranslateTransform( destRect.Right, destRect.Top );
					// After the origin moves to the top-right corner and the graphics turns 90
					// degrees, the layout width runs down the height of destRect, hence the
					// swapped size.
					g.RotateTransform( 90f );
					g.DrawString( text, font, this.TextBrush, new RectangleF( 0, 0, destRect.Height, destRect.Width ), format );
				}
				finally
				{
					// Restored in finally so an exception leaves no transform on the Graphics.
					g.Restore( state );
				}

				return;
			}

			if ( rotated )
			{
				// rotated text is drawn upside down (turned by 180 degrees about the rectangle's centre)
				//
				System.Drawing.Drawing2D.GraphicsState state = g.Save();

				try
				{
					// The transform is the same as in the turned branch: a 180 degree turn about
					// the centre of destRect, so the text stays inside it.
					g.TranslateTransform( destRect.Left + destRect.Right, destRect.Top + destRect.Bottom );
					g.RotateTransform( 180f );
					g.DrawString( text, font, this.TextBrush, destRect, format );
				}
				finally
				{
					g.Restore( state );
				}

				return;
			}

			g.DrawString( text, font, this.TextBrush, destRect, format );
		}

		#endregion // DrawStringHelper
	}
}
