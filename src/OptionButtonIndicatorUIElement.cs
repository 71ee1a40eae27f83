using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win ;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws the indicated for the OptionButtonUIElement.
	/// </summary>
	public class OptionButtonIndicatorUIElement : UIElement
	{
		/// <summary>
		/// Provides information about painting the indicator as we need.
		/// </summary>
		private IButtonDrawStateSource buttonDrawStateSource = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="OptionButtonIndicatorUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="buttonDrawStateSource">Provides information about painting the indicator as we need.</param>
		public OptionButtonIndicatorUIElement( UIElement parent, IButtonDrawStateSource buttonDrawStateSource ) : base( parent )
		{
			// The constructor accepts null without a check, but DrawForeground and DrawTheme both
			// dereference buttonDrawStateSource, so a null source fails only when the element is
			// painted.
			this.buttonDrawStateSource = buttonDrawStateSource;
		}

		/// <summary>
		/// Draws the element's background color.
		/// </summary>
		/// <param name="drawParams">Object containing draw parameters.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			//don't draw backcolor on the radio button's info element.  just make it blend in 
			//and have the region be part of the parent
		}

		/// <summary>
		/// Draws the element image's background color.
		/// </summary>
		/// <param name="drawParams">Object containing draw parameters.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			//don't draw backcolor on the radio button's info element.  just make it blend in 
			//and have the region be part of the parent
		}

		/// <summary>
		/// Draws the element's borders.
		/// </summary>
		/// <param name="drawParams">Object containing draw parameters.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			//don't draw backcolor on the radio button's info element.  just make it blend in 
			//and have the region be part of the parent
		}

		/// <summary>
		/// Draws the element's forecolor.
		/// </summary>
		/// <param name="drawParams">Object containing draw parameters.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// When printing at a page scale other than 1, the glyph is rendered at the element's
			// pixel size into a bitmap. The scaled target Graphics then stretches the finished
			// image into Rect.
			if( drawParams.IsPrint && 1.0f != drawParams.Graphics.PageScale )
			{
				int width = this.Rect.Width;
				int height = this.Rect.Height;
 
				// A zero width or height makes the Bitmap constructor throw. Both the bitmap and
				// its Graphics are disposed after every scaled print pass.
				using ( Bitmap rbBitmap = new Bitmap( width, height ) )
				{
					using ( Graphics rbGraphics = Graphics.FromImage( rbBitmap ) )
					{
						// draw the background
						DrawUtility.DrawBackColor( drawParams.ControlElement != null ? drawParams.ControlElement.Control : null, rbGraphics, ref drawParams.AppearanceData, new Rectangle( 0,0,width, height ), new Rectangle( 0,0,width, height ), this.Enabled );

						// A new bitmap starts out transparent, so the background is painted first
						// and the glyph is drawn over it.
						ControlPaint.DrawRadioButton( rbGraphics, new Rectangle( 0,0,width, height ), this.buttonDrawStateSource.ButtonDrawState );
						// The source is the whole bitmap in pixels, and the destination is Rect in
						// the page's scaled units.
						drawParams.Graphics.DrawImage( rbBitmap, this.Rect, 0, 0, width, height, GraphicsUnit.Pixel );
					}
				}
			}
			else
			{
				drawParams.DrawRadioButton( rectValue, this.buttonDrawStateSource.ButtonDrawState );
			}
		}

		/// <summary>
		/// Tries to transfer the drawing answer over themes
		/// </summary>
		/// <param name="drawParams">Object containing draw parameters.</param>
		/// <returns>Returns true if theme answer used otherwise returns false.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// The theme path reads ElementButtonState, while the non-theme path in DrawForeground
			// reads ButtonDrawState.
			return XPThemes.Button.DrawRadioButton( ref drawParams, this.Rect, drawParams.InvalidRect, this.buttonDrawStateSource.ElementButtonState );
		}

	}
}
