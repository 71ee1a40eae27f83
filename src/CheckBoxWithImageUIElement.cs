using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws a CheckBoxUIElement. like <see cref="CheckBoxUIElement"/> except supports an optional image 
	/// </summary>
	public class CheckBoxWithImageUIElement : CheckBoxUIElement
	{
		#region Private members
		/// <summary>
		/// Holds the image element which specifies the image (if any) to draw with the checkbox
		/// </summary>
		ImageUIElement	imageElement									= null;
		/// <summary>
		/// Defaults to MiddleLeft, the same as the check.
		/// </summary>
		ContentAlignment imageAlign										= ContentAlignment.MiddleLeft;

		/// <summary>
		/// Determines where the image is drawn. 
		/// When set to false the image will be drawn inside the button border but outside the 
		/// extents of the text (image label)
		/// </summary>
		bool positionImageInsideTextRect								= false;
		
		#endregion Private members

		#region Initialization

		/// <summary>
		/// Creates a new CheckBoxUIElement with the image drawn inside the button border but outside the 
		/// extents of the text (image label).
		/// </summary>
		/// <param name="parent">The parent for this UIElement</param>
		public CheckBoxWithImageUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Creates a new CheckBoxUIElement 
		/// </summary>
		/// <param name="parent">The parent for this UIElement</param>
		/// <param name="positionImageInsideTextRect">
		/// Determines where the image is drawn. 
		/// When set to false the image will be drawn inside the button border but outside the 
		/// extents of the text (image label). 
		/// Otherwise the image will be drawn inside the floating text rect (i.e. the text rect 
		/// after it has been offset)
		/// </param>
		public CheckBoxWithImageUIElement( UIElement parent, bool positionImageInsideTextRect ) : base( parent )
		{
			// Set through the property so this constructor and later assignments follow the same
			// path.
			this.PositionImageInsideTextRect = positionImageInsideTextRect;
		}

		#endregion Initialisation

		/// <summary>
		/// Called when the UIElement is being destroyed
		/// </summary>
		protected override void OnDispose()
		{
			// The lazily created image element is disposed before the base teardown.
			if ( null != this.imageElement )
			{
				this.imageElement.Dispose();
				this.imageElement = null;
			}
			base.OnDispose();
		}

		/// <summary>
		/// Sizes and positions the checkbox and it's optional child elements (i.e. check, image and text elements)
		/// </summary>
		protected override void PositionChildElements()
		{
			// Clear the checkbox's or the button's child elements, we'll
			// need to re-add, position and size them since we have an optional image
			//
			this.ChildElements.Clear();

			// hook into the checkbox/button version of PositionChildElements, which will
			// add, position and size the checkindicator/text elements
			//
			base.PositionChildElements();

			// Now if we have an image, add it as the first element in the collection
			//
			if( this.HasImage )
			{
				// Get a rect for the image aligned with the textrect appropriately
				//
				Rectangle imageRect = GetImageRectAligned();

				// The base pass has already placed the text, so its rect is final here. It is
				// shrunk only when the image sits outside the text area.
				if ( !this.PositionImageInsideTextRect && this.HasTextElement )
				{
					// Position the text size and position so that does not overlap with the image
					//
					Rectangle textRect = this.textElement.Rect;

					if (		ContentAlignment.BottomCenter == ImageAlign 
							||	ContentAlignment.BottomRight == ImageAlign 
							||	ContentAlignment.BottomLeft == ImageAlign )
					{
						// For Bottom alignments the text loses the image height at the bottom.
						textRect.Height -= this.ImageElement.Rect.Height;
					}
					else if( ContentAlignment.TopCenter == ImageAlign 
						||	 ContentAlignment.TopRight == ImageAlign 
						||	 ContentAlignment.TopLeft == ImageAlign )
					{
						textRect.Height -= this.ImageElement.Rect.Height;
						textRect.Y += this.ImageElement.Rect.Height;
					}
					else if ( ContentAlignment.MiddleLeft == ImageAlign
						||	ContentAlignment.MiddleRight == ImageAlign )
					{
						// For MiddleLeft, a 16 pixel image turns text (17,0,83,20) into
						// (33,0,67,20). MiddleCenter does not shrink the text.
						textRect.Width -= this.ImageElement.Rect.Width;
						textRect.X += this.ImageElement.Rect.Width;
					}

					// Unless the image is left aligned, shift the text to the 
					// left by the width of the image
					//
					if ( ContentAlignment.TopLeft != ImageAlign 
						&&	ContentAlignment.MiddleLeft != ImageAlign 
						&&	ContentAlignment.BottomLeft != ImageAlign )
					{
						// Shift the text underneath the image
						//
						textRect.Offset( - this.ImageElement.Rect.Width, 0 );
					}

					this.textElement.Rect = textRect;
				}

				// Make sure we still fit inside the borders of this ui element - so
				// offset if need be
				//
				Rectangle borders = this.RectInsideBorders;

				// Left and top overflow are corrected by moving the image; right and bottom
				// overflow by cropping it. A move can still leave it cropped by the checks below.
				if ( imageRect.X < borders.X )
				{
					imageRect.X = borders.X;
				}

				if ( imageRect.Y < borders.Y )
				{
					imageRect.Y = borders.Y;
				}

				if ( imageRect.Right > borders.Right )
				{
					imageRect.Width -= ( imageRect.Right - borders.Right );
				}

				if ( imageRect.Bottom > borders.Bottom )
				{
					imageRect.Height -= ( imageRect.Bottom - borders.Bottom );
				}

				// Position the image element
				//
				this.ImageElement.Rect = imageRect;

				// Insert the image element into the collection so it is rendered first
				//
				this.ChildElements.Insert( 0, this.ImageElement );
			}
		}

		#region Public Properties

		/// <summary>
		/// The ImageUIElement that draws the optional image of this check box.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The element is created the first time this property is accessed.
		/// </para>
		/// </remarks>
		public ImageUIElement ImageElement
		{
			get
			{
				// Created on first access, so even reading HasImage or Image allocates the
				// element.
				if ( null == this.imageElement )
				{
					this.imageElement = new ImageUIElement( this, null );
				}

				return this.imageElement;
			}
		}

		private bool HasImage
		{
			get
			{
				// Goes through ImageElement, so it also creates the element.
				return ( null != this.ImageElement.Image );
			}
		}

		private bool HasTextElement
		{
			get
			{
				bool result = ( ( ( null != this.textElement ) ) );
    
				return result;
			}
		}

		/// <summary>
		///  When set to true the image will be drawn inside the floating rect (i.e. the text rect 
		///  after it has been offset)
		///  When set to false the image will be drawn inside the button border but outside the extents of the text (image label)
		/// </summary>
		public bool PositionImageInsideTextRect
		{
			get
			{
				return this.positionImageInsideTextRect;
			}

			set
			{
				this.positionImageInsideTextRect = value;
			}
		}

		/// <summary>
		/// The image element used to draw the check button's image.  This is a reference
		/// to the ImageUIElement's image object.  When updating this property the checkbuttonelement
		/// will be repositioned and resized as necessary.
		/// </summary>
		public Image Image
		{
			get
			{
				return this.ImageElement.Image;
			}

			set
			{
				this.ImageElement.Image = value;

				if ( this.HasImage )
				{
					// Only the size matters here; the position is set later by GetImageRectAligned
					// in PositionChildElements. A null image leaves an empty rect.
					this.ImageElement.Rect = 
						new Rectangle( new Point( 0,0 ), this.ImageElement.Image.Size );
				}
				else
				{
					this.ImageElement.Rect = new Rectangle();
				}

				this.DirtyChildElements( !this.IsDrawing );
			}
		}

		/// <summary>
		/// The aligment to use for the image.  Recalculates the pixel offsets necessary for
		/// the image element and text element.
		/// </summary>
		public ContentAlignment ImageAlign
		{
			get
			{
				return this.imageAlign;
			}

			set
			{
				// Is it different?
				if ( value != this.imageAlign )
				{
					// No validation. Values outside the nine cases below keep the image at its
					// current location.
					this.imageAlign = value;

					// Recalculate
					// 
					this.DirtyChildElements();
				}
			}
		}
		#endregion Public Properties
		#region Utility Members

		/// <summary>
		/// Gets the image rect using the offsets 
		/// </summary>
		private Rectangle GetImageRectAligned()
		{
			// Get a rect for the image aligned with the textrect appropriately
			//
			int actualWidth2 = ImageElement.Rect.Width / 2;
			int actualHeight2 = ImageElement.Rect.Height / 2;

			Rectangle actual = ImageElement.Rect;
			Rectangle textRect;

			// Without text, the image aligns to the area inside the borders.
			if( HasTextElement )
			{
				textRect = textElement.Rect;
			}
			else
			{
				textRect = this.RectInsideBorders;
			}

			// For text (17,0,83,20) and a 16x16 image with MiddleCenter: centerX = 17+41 = 58 and
			// X = 58-8 = 50; centerY = 10 and Y = 10-8 = 2.
			int centerX = textRect.Left + ( textRect.Width / 2 );
			int centerY = textRect.Top + ( textRect.Height / 2 );

			// There is no default case; any other value keeps the rect's current location.
			switch( ImageAlign )
			{
				case ContentAlignment.BottomCenter:
					actual.X = centerX - actualWidth2;
					actual.Y = ( textRect.Bottom - ImageElement.Rect.Height );
					break;
				case ContentAlignment.BottomLeft:
					actual.X = textRect.X;
					actual.Y = ( textRect.Bottom - ImageElement.Rect.Height );
					break;
				case ContentAlignment.BottomRight:
					actual.X = ( textRect.Right - ImageElement.Rect.Width );
					actual.Y = ( textRect.Bottom - ImageElement.Rect.Height );
					break;
				case ContentAlignment.MiddleCenter:
					actual.X = centerX - actualWidth2;
					actual.Y = centerY - actualHeight2;
					break;
				case ContentAlignment.MiddleLeft:
					actual.X = textRect.X;
					actual.Y = centerY - actualHeight2;
					break;
				case ContentAlignment.MiddleRight:
					actual.X = ( textRect.Right - ImageElement.Rect.Width );
					actual.Y = centerY - actualHeight2;
					break;
				case ContentAlignment.TopLeft:
					actual.X = textRect.X;
					actual.Y = ( textRect.Top );
					break;
				case ContentAlignment.TopCenter:
					actual.X = centerX - actualWidth2;
					actual.Y = ( textRect.Top );
					break;
				case ContentAlignment.TopRight:
					actual.X = ( textRect.Right - ImageElement.Rect.Width );
					actual.Y = ( textRect.Top );
					break;
			}
			return actual;
		}

		/// <summary>
		/// Gets the size of the text and optional image element in order to be able to fit this UIElement into that space - to 
		/// be used primarily for autosizing controls - does not take into account check indicator
		/// </summary>
		/// <param name="sizeFont">Input font used for measuring the text</param>
		public System.Drawing.Size GetPrefferedSize( Font sizeFont )
		{
			// Uses text height only; the image height is left out.
			return GetPrefferedSize(sizeFont,false);
		}

		/// <summary>
		/// Gets the size of the text and optional image element in order to be able to fit this UIElement into that space - to 
		/// be used primarily for autosizing controls. Does take into account the check indicator
		/// </summary>
		/// <param name="sizeFont">Input font used for measuring the text</param>
		/// <param name="includeImageHeight">Specifies whether to take into account the image height of the button</param>
		public System.Drawing.Size GetPrefferedSize( Font sizeFont, bool includeImageHeight )
		{
			// Get a graphics object so we can measure the current text under the current font
			// 
			Graphics g = null;
			StringFormat sFormat = null;
			SizeF sTextS = SizeF.Empty;

			try
			{
				// Without cached graphics the result is Size.Empty. The graphics are released and
				// the format disposed in the finally block.
				g = DrawUtility.GetCachedGraphics( this.Control );

				if ( null == g )
					return System.Drawing.Size.Empty;

				// NoWrap measures the text as a single line, in the vertical direction when
				// Vertical is set.
				sFormat = new StringFormat( StringFormatFlags.NoWrap );
				if ( this.Vertical )
					sFormat.FormatFlags |= StringFormatFlags.DirectionVertical;

				sTextS = g.MeasureString( this.Text, sizeFont,
					new PointF( 0, 0 ), sFormat );
			}
			finally
			{
				if ( null != g )
					DrawUtility.ReleaseCachedGraphics( g );
				if ( null != sFormat )
					sFormat.Dispose();
			}

			Size totalS = new Size(0,0);

			// With includeImageHeight, the height is the largest of image, text and check heights.
			// Otherwise only the text height counts, not even the check.
			if ( this.HasImage && includeImageHeight != false )
			{
				if ( this.Image.Size.Height > sTextS.Height )
				{
					totalS.Height = this.Image.Size.Height;
				}
				else
				{
					totalS.Height = ( int ) sTextS.Height;
				}

				if ( this.CheckSize.Height > totalS.Height )
					totalS.Height = this.CheckSize.Height;
			}
			else
				totalS.Height = ( int ) sTextS.Height;

			// Text width is truncated, then 13 for the check plus a 4 pixel gap is added. For
			// example, 50.6 becomes 50 + 17 = 67, and a 16 pixel image makes it 83.
			totalS.Width = ( int ) sTextS.Width + ( CheckSize.Width + 4 );

			if ( HasImage )
			{
				totalS.Width += Image.Width;

				if ( includeImageHeight && this.Image.Height > totalS.Height )
					totalS.Height = this.Image.Height;
			}

			return totalS;
		}

		#endregion Utility Members
	}
}
