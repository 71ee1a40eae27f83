using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win ;

namespace Infragistics.Win
{	
	/// <summary>
	/// Represents the basic functionality of an OptionButton that can display an image.
	/// </summary>
	public class OptionButtonWithImageUIElement : OptionButtonUIElement
	{
		/// <summary>
		/// The element used to draw the image.
		/// </summary>
		private ImageUIElement		imageElement = null;

		/// <summary>
		/// Returns/sets the image align.
		/// </summary>
		private ContentAlignment	imageAlign = ContentAlignment.MiddleLeft;

        bool positionImageInsideTextRect = false;

		/// <summary>
		/// Initializes a new instance of OptionButtonWithImageUIElement.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public OptionButtonWithImageUIElement( UIElement parent ) : base( parent )
		{
		}

        /// <summary>
        /// Initializes a new instance of OptionButtonWithImageUIElement.
        /// </summary>
        /// <param name="parent">Parent element.</param>
		/// <param name="positionImageInsideTextRect">If enabled, the image is positioned inside the text rect.</param>
        public OptionButtonWithImageUIElement(UIElement parent, bool positionImageInsideTextRect)
            : base(parent)
        {
            this.PositionImageInsideTextRect = positionImageInsideTextRect;
        }
		/// <summary>
		/// Overridden. Called when this element is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.imageElement != null )
			{
				this.imageElement.Dispose();
				this.imageElement = null;
			}

			base.OnDispose();
		}

		/// <summary>
		/// Overridden positions the items of this element's child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt on every layout pass. The image element is added back below, at
			// index 0, only when an image is set.
			this.ChildElements.Clear();

			// The base must run first, because it sets textElement.Rect, which GetImageRectAligned
			// and the shrinking below both read.
			base.PositionChildElements();

			if ( this.HasImage )
			{
                Rectangle imageRectAligned = this.GetImageRectAligned();

                // The text bounds give up room to the image only when the image sits beside the
                // text rather than inside it.
                if (!this.PositionImageInsideTextRect && this.HasTextElement)
                {
                    Rectangle textRect = this.textElement.Rect;

                    if (this.ImageAlign == ContentAlignment.BottomCenter || this.ImageAlign == ContentAlignment.BottomRight ||
						this.ImageAlign == ContentAlignment.BottomLeft )
                        textRect.Height -= this.ImageElement.Rect.Height;
                    else if (this.ImageAlign == ContentAlignment.TopCenter || this.ImageAlign == ContentAlignment.TopRight ||
						this.ImageAlign == ContentAlignment.TopLeft )
                    {
                        // For top alignments the text moves below the image. For example, Y=2 and
                        // Height=20 with a 16-pixel image become Y=18 and Height=4.
                        textRect.Height -= this.ImageElement.Rect.Height;
                        textRect.Y += this.ImageElement.Rect.Height;
                    }
                    else if (this.ImageAlign == ContentAlignment.MiddleLeft || this.ImageAlign == ContentAlignment.MiddleRight )
                    {
                        // MiddleCenter falls through every branch, so the text size is left
                        // unchanged for it.
                        textRect.Width -= this.ImageElement.Rect.Width;
                        textRect.X += this.ImageElement.Rect.Width;
                    }

					// This applies to every non-left alignment. For MiddleRight it cancels the
					// shift above: X=20, W=100 and a 16-pixel image give X=36, W=84, then X=20,
					// W=84.
					if ( this.ImageAlign != ContentAlignment.TopLeft && this.ImageAlign != ContentAlignment.MiddleLeft &&
						this.ImageAlign != ContentAlignment.BottomLeft )
						textRect.Offset( -this.ImageElement.Rect.Width, 0 );

                    this.textElement.Rect = textRect;
                }

                // The image is clamped to the area inside the borders. Left and top overruns move
                // the image; right and bottom overruns shrink it. For example, Right=110 against a
                // bound of 100 cuts the width by 10.
                Rectangle rectInsideBorders = this.RectInsideBorders;

                if ( imageRectAligned.X < rectInsideBorders.X )
                    imageRectAligned.X = rectInsideBorders.X;

                if ( imageRectAligned.Y < rectInsideBorders.Y )
                    imageRectAligned.Y = rectInsideBorders.Y;

                if ( imageRectAligned.Right > rectInsideBorders.Right )
                    imageRectAligned.Width -= imageRectAligned.Right - rectInsideBorders.Right;

                if ( imageRectAligned.Bottom > rectInsideBorders.Bottom )
                    imageRectAligned.Height -= imageRectAligned.Bottom - rectInsideBorders.Bottom;

                this.ImageElement.Rect = imageRectAligned;
                this.ChildElements.Insert( 0, this.ImageElement );
			}
		}

		/// <summary>
		/// Gets the element used to draw the glyph.
		/// </summary>
		public ImageUIElement ImageElement
		{
			get
			{
				// The element is created lazily, so even reading HasImage allocates it. After
				// OnDispose clears it, the next access creates a new one.
				if ( this.imageElement == null )
					this.imageElement = new ImageUIElement( this, null );

				return this.imageElement;
			}
		}

		/// <summary>
		/// Returns a boolean indicating if this element has an image to display.
		/// </summary>
		private bool HasImage
		{
			get { return ( null != this.ImageElement.Image ); }
		}

        /// <summary>
        /// Returns a boolean indicating if this element has a TextElement
        /// </summary>
        private bool HasTextElement
        {
            get { return ( null != this.textElement ); }
        }

        /// <summary>
        /// Gets or sets a boolean indicating if the image position makes the bounds of text to shrink
        /// </summary>
        public bool PositionImageInsideTextRect
        {
            get { return this.positionImageInsideTextRect; }
            set { this.positionImageInsideTextRect = value; }
        }
		/// <summary>
		/// Gets or sets the image of the OptionButtonWithImageUIElement.
		/// </summary>
		public Image Image
		{
			get
			{
				return this.ImageElement.Image;
			}
			set
			{
				this.InternalSetImage( value );
				// Unlike ImageAlign, this setter dirties the children even when the same image is
				// assigned again.
				this.DirtyChildElements();
			}
		}

		/// <summary>
		/// The rect takes the image's size at the origin, and its position is assigned later in
		/// PositionChildElements. A null image leaves an empty rect.
		/// </summary>
		internal void InternalSetImage( Image image )
		{
			this.ImageElement.Image = image;

			if ( this.HasImage )
			{
				this.ImageElement.Rect = new Rectangle( new Point( 0, 0 ), this.ImageElement.Image.Size );
			}
			else
			{
				this.ImageElement.Rect = new Rectangle( );
			}
		}

		/// <summary>
		/// Gets or sets the image alignment.
		/// </summary>
		public ContentAlignment ImageAlign
		{
			get { return this.imageAlign; }
			set
			{
				if ( value != this.imageAlign )
				{
					this.imageAlign = value;
					this.DirtyChildElements();
				}
			}
		}

		/// <summary>
		/// Gets the Image rect based on <see cref="ImageAlign"/>.
		/// </summary>
		private Rectangle GetImageRectAligned()
		{
			// The halves use integer division, so a 15-pixel image centred on X=10, W=100 gets X =
			// 60 - 7 = 53.
			int halfWidth  = this.ImageElement.Rect.Width / 2;
			int halfHeight = this.ImageElement.Rect.Height / 2;
			
			Rectangle imageRect = this.ImageElement.Rect;
			Rectangle textRect;

            if( this.HasTextElement )
            {
			    textRect = this.textElement.Rect;
            }
            else
            {
                textRect = this.RectInsideBorders;
            }

			int textRectCenterX = textRect.Left + textRect.Width / 2;
            int textRectCenterY = textRect.Top + textRect.Height / 2;

			switch ( this.ImageAlign )
			{
				case ContentAlignment.BottomCenter :
					imageRect.X = textRectCenterX - halfWidth;
					imageRect.Y = textRect.Bottom - this.ImageElement.Rect.Height;
					break;
				case ContentAlignment.BottomLeft:
					imageRect.X = textRect.X;
					imageRect.Y = textRect.Bottom - this.ImageElement.Rect.Height;
					break;
				case ContentAlignment.BottomRight:
					imageRect.X = textRect.Right  - this.ImageElement.Rect.Width;
					imageRect.Y = textRect.Bottom - this.ImageElement.Rect.Height;
					break;
				case ContentAlignment.MiddleCenter:
					imageRect.X = textRectCenterX - halfWidth;
					imageRect.Y = textRectCenterY - halfHeight;
					break;
				case ContentAlignment.MiddleLeft:
					imageRect.X = textRect.X;
                    imageRect.Y = textRectCenterY - halfHeight;
					break;
				case ContentAlignment.MiddleRight:
					imageRect.X = textRect.Right - this.ImageElement.Rect.Width;
                    imageRect.Y = textRectCenterY - halfHeight;
					break;
				case ContentAlignment.TopLeft	:
					imageRect.X = textRect.X;
					imageRect.Y = textRect.Top;
					break;
				case ContentAlignment.TopCenter	:
					imageRect.X = textRectCenterX - halfWidth;
					imageRect.Y = textRect.Top;
					break;
				case ContentAlignment.TopRight	:
					imageRect.X = textRect.Right - this.ImageElement.Rect.Width;
					imageRect.Y = textRect.Top;
					break;
			}
			
			return imageRect;
		}

		/// <summary>
		/// Measures the text object and give back preferred size.
		/// </summary>
		/// <param name="sizeFont">Font used to measure text.</param>
		/// <param name="g">Graphics object.</param>
		/// <returns>Size measured.</returns>
		public Size GetPreferredSize( Font sizeFont, Graphics g )
		{
			return this.GetPreferredSize( sizeFont, false, g );
		}

		/// <summary>
		/// Measures the text object and give back preferred size.
		/// </summary>
		/// <param name="sizeFont">Font used to measure text.</param>
		/// <param name="g">Graphics object.</param>
		/// <param name="includeImageHeight">Indicates whether to include image height in returned value.</param>
		/// <returns>Size measured.</returns>
		public Size GetPreferredSize( Font sizeFont, bool includeImageHeight, Graphics g )
		{
			StringFormat	format = null;
			Size			s = Size.Empty;

			try
			{
				// A null Graphics returns before the format is created, and the finally block then
				// skips disposal.
				if (g == null)
					return Size.Empty;

				format = new StringFormat( StringFormatFlags.NoWrap );

				if ( this.Vertical )
					format.FormatFlags |= StringFormatFlags.DirectionVertical;

				// Ceiling rounds the fractional measurement up, so 12.3 becomes 13.
				s = System.Drawing.Size.Ceiling( g.MeasureString( this.Text, sizeFont, new PointF(0,0), format ) );
			}
			finally
			{
				if ( format != null )
					format.Dispose();
			}
	
			Size retSize = new Size( 0, 0 );

			// Only when includeImageHeight is true does the height become the largest of the text,
			// image and check heights.
			if ( this.HasImage && includeImageHeight != false )
			{
				if ( this.Image.Size.Height > s.Height )
					retSize.Height = this.Image.Size.Height;
				else
					retSize.Height = s.Height;

				if ( this.CheckSize.Height > retSize.Height )
					retSize.Height = this.CheckSize.Height;
			}
			else
			{
				retSize.Height = s.Height;
			}

          
			// width of the text, the horizontal distance for text - ie. margin between
			// checkbox and text, and width of the checkbox.
			retSize.Width = this.TextIndentation + s.Width + (this.CheckSize.Width + 4);

			// Image width is added whether or not the image height is included. For example,
			// indentation 2, text 50 and check width 13 give 2+50+17=69, and a 16-pixel image
			// makes it 85.
			if ( this.HasImage )
			{
				retSize.Width += this.Image.Width;

				if ( includeImageHeight && this.Image.Height > retSize.Height )
					retSize.Height = this.Image.Height;
			}

			return retSize;
		}
	}
}
