using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A UIElement that displays an image and text inside its rect. The image, the text and 
	/// the way they are laid out are supplied by an <see cref="IUIElementImageAndTextProvider"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The element positions two child elements: an image element (see 
	/// <see cref="ImageElement"/>), when there is an image, and a text element (see 
	/// <see cref="TextElement"/>). When the provider's <b>UseTextPlacement</b> returns true 
	/// the image and the text are kept together as one block, the text placed beside, above or 
	/// below the image as <b>GetTextPlacement</b> says, and the block is aligned in the element 
	/// by the text alignment of the appearance. Otherwise the image is aligned in the element by 
	/// the image alignment of the appearance and the text takes the rest of the element: the 
	/// area to the right of an image aligned to the left, to the left of an image aligned to the 
	/// right, below or above a centred image aligned to the top or bottom, and the whole element 
	/// (over the image) for an image in the middle. The text is aligned in its area by the text 
	/// alignment of the appearance.</p>
	/// </remarks>
	/// <seealso cref="IUIElementImageAndTextProvider"/>
	/// <seealso cref="ImageAndTextUIElementEx"/>
	public class ImageAndTextUIElement : UIElement
	{
		#region Private Variables

		private IUIElementImageAndTextProvider provider = null;
		private ChildElementProvider childProvider = null;
		private ImageAndTextDependentImageUIElement imageElement = null;
		private ImageAndTextDependentTextUIElement textElement = null;
		private bool drawsBackColor = false;
		private bool drawsImageBackground = false;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ImageAndTextUIElement"/>.
		/// </summary>
		/// <param name="provider">The object that supplies the image, the text and their layout. 
		/// It may be null if it is supplied later through <see cref="InitProvider"/>.</param>
		/// <param name="parent">The parent element.</param>
		/// <exception cref="ArgumentNullException"><i>parent</i> is null.</exception>
		public ImageAndTextUIElement( IUIElementImageAndTextProvider provider, UIElement parent ) : base( parent )
		{
			this.provider = provider;
		}

		#endregion Constructor

		#region Public Properties

		#region ImageElement

		/// <summary>
		/// Returns the child element that draws the image. It is positioned as a child only 
		/// while the provider supplies an image.
		/// </summary>
		public ImageUIElementBase ImageElement
		{
			get
			{
				// A child that was disposed is replaced, so the property never returns a disposed
				// element. Both children share one child provider.
				if ( null == this.imageElement || this.imageElement.Disposed )
					this.imageElement = new ImageAndTextDependentImageUIElement( this, this.ChildProvider );

				return this.imageElement;
			}
		}

		#endregion // ImageElement

		#region TextElement

		/// <summary>
		/// Returns the child element that draws the text.
		/// </summary>
		public TextUIElementBase TextElement
		{
			get
			{
				// Like the image element, a disposed text element is replaced with a new one.
				if ( null == this.textElement || this.textElement.Disposed )
					this.textElement = new ImageAndTextDependentTextUIElement( this, this.ChildProvider );

				return this.textElement;
			}
		}

		#endregion // TextElement

		#region DrawsBackColor

		/// <summary>
		/// Returns or sets whether the element draws the back color of its appearance. Default is 
		/// false, which leaves the background to the parent element (a button, for example).
		/// </summary>
		public bool DrawsBackColor
		{
			get
			{
				return this.drawsBackColor;
			}
			set
			{
				if ( this.drawsBackColor == value )
					return;

				this.drawsBackColor = value;

				// No invalidation is requested while the element is drawing.
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		#endregion // DrawsBackColor

		#region DrawsImageBackground

		/// <summary>
		/// Returns or sets whether the element draws the background image of its appearance. Default is false.
		/// </summary>
		public bool DrawsImageBackground
		{
			get
			{
				return this.drawsImageBackground;
			}
			set
			{
				if ( this.drawsImageBackground == value )
					return;

				this.drawsImageBackground = value;

				// No invalidation is requested while the element is drawing.
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		#endregion // DrawsImageBackground

		#endregion Public Properties

		#region Public Methods

		#region InitProvider

		/// <summary>
		/// Sets the object that supplies the image, the text and their layout.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <exception cref="ArgumentNullException"><i>provider</i> is null.</exception>
		public void InitProvider( IUIElementImageAndTextProvider provider )
		{
			if ( null == provider )
				throw new ArgumentNullException( "provider" );

			// Setting the same provider again leaves the child elements as they are.
			if ( this.provider == provider )
				return;

			this.provider = provider;

			// The children depend on the provider, so they are dirtied. The argument is false
			// while the element is drawing.
			this.DirtyChildElements( !this.IsDrawing );
		}

		#endregion // InitProvider

		#region CalculateImageAndTextSize

		/// <summary>
		/// Returns the size an element needs to show an image and text laid out by the image 
		/// alignment (see the remarks of <see cref="ImageAndTextUIElement"/>), inside the given 
		/// borders.
		/// </summary>
		/// <param name="imageSize">The size of the image, or an empty size for none.</param>
		/// <param name="textSize">The size of the text, or an empty size for none.</param>
		/// <param name="imagePadding">The space kept on each side of the image.</param>
		/// <param name="textPadding">The space kept on each side of the text.</param>
		/// <param name="padding">The space kept on each side of the image and text together.</param>
		/// <param name="reserveShadowSpace">True to keep room for the shadow of the image.</param>
		/// <param name="borderStyle">The border style of the element.</param>
		/// <param name="borderSides">The sides of the element that have borders.</param>
		/// <param name="imageAlignment">The alignment of the image in the element.</param>
		/// <returns>The size of the element.</returns>
		public static Size CalculateImageAndTextSize( Size imageSize, 
			Size textSize,
			Size imagePadding,
			Size textPadding,
			Size padding,
			bool reserveShadowSpace,
			UIElementBorderStyle borderStyle,
			Border3DSide borderSides,
			ContentAlignment imageAlignment )
		{
			Size size = ImageAndTextUIElement.CalculateContentSize( imageSize, textSize, 
				imagePadding, textPadding, padding, reserveShadowSpace, imageAlignment );

			// The borders are added on both sides to the content size.
			UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( borderStyle, borderSides );

			size.Width += borders.Left + borders.Right;
			size.Height += borders.Top + borders.Bottom;

			return size;
		}

		#endregion // CalculateImageAndTextSize

		#region CalculateButtonImageAndTextSize

		/// <summary>
		/// Returns the size a button needs to show an image and text laid out by the image 
		/// alignment (see the remarks of <see cref="ImageAndTextUIElement"/>), inside the 
		/// borders of the button and with room for the offset of its content when it is pressed.
		/// </summary>
		/// <param name="imageSize">The size of the image, or an empty size for none.</param>
		/// <param name="textSize">The size of the text, or an empty size for none.</param>
		/// <param name="imagePadding">The space kept on each side of the image.</param>
		/// <param name="textPadding">The space kept on each side of the text.</param>
		/// <param name="padding">The space kept on each side of the image and text together.</param>
		/// <param name="reserveShadowSpace">True to keep room for the shadow of the image.</param>
		/// <param name="buttonStyle">The style of the button.</param>
		/// <param name="buttonType">The type of the button.</param>
		/// <param name="borderSides">The sides of the button that have borders.</param>
		/// <param name="imageAlignment">The alignment of the image in the button.</param>
		/// <returns>The size of the button.</returns>
		public static Size CalculateButtonImageAndTextSize( Size imageSize, 
			Size textSize,
			Size imagePadding,
			Size textPadding,
			Size padding,
			bool reserveShadowSpace,
			UIElementButtonStyle buttonStyle,
			UIElementButtonType buttonType,
			Border3DSide borderSides,
			ContentAlignment imageAlignment )
		{
			Size size = ImageAndTextUIElement.CalculateContentSize( imageSize, textSize, 
				imagePadding, textPadding, padding, reserveShadowSpace, imageAlignment );

			// Borders are taken for the Normal state, so the size does not change as the button's
			// state changes.
			UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths( buttonStyle, 
				UIElementButtonState.Normal, borderSides, null, false );

			size.Width += borders.Left + borders.Right;
			size.Height += borders.Top + borders.Bottom;

			// the content moves by this much while the button is pressed
			//
			Size offset = DrawCache.GetButtonTextOffset( UIElementButtonState.Normal, buttonStyle, buttonType, true );

			// The pressed offset is added once, so the content still fits while it is shifted.
			size.Width += offset.Width;
			size.Height += offset.Height;

			return size;
		}

		#endregion // CalculateButtonImageAndTextSize

		#region CalculateTextSize

		/// <summary>
		/// Returns the size of a text drawn in one block (line breaks are kept, the text is not 
		/// wrapped) with the font of the appearance over the given font.
		/// </summary>
		/// <param name="text">The text to measure.</param>
		/// <param name="hotkeyPrefix">How ampersands in the text are handled.</param>
		/// <param name="vertical">True for text drawn vertically.</param>
		/// <param name="graphics">The graphics to measure with, or null to use a reference graphics.</param>
		/// <param name="font">The base font, or null for the default control font.</param>
		/// <param name="appearance">The appearance whose font settings apply over the base font.</param>
		/// <param name="stringFormat">The string format to measure with, or null to use one made 
		/// from <i>hotkeyPrefix</i> and <i>vertical</i>.</param>
		/// <returns>The size of the text, rounded up; an empty size for a null or empty text.</returns>
		public static Size CalculateTextSize( string text, 
			HotkeyPrefix hotkeyPrefix, 
			bool vertical,
			Graphics graphics,
			Font font,
			ref AppearanceData appearance,
			StringFormat stringFormat )
		{
			// Measured as multi-line, without wrapping and without a layout area, so every line
			// counts at its full width.
			return ImageAndTextUIElement.MeasureText( text, hotkeyPrefix, vertical, true, false, 
				graphics, font, ref appearance, stringFormat, SizeF.Empty );
		}

		#endregion // CalculateTextSize

		#endregion Public Methods

		#region Protected Properties

		#region ChildElementRect

		/// <summary>
		/// Returns the area in which the image and the text are laid out; by default the area 
		/// inside the borders.
		/// </summary>
		protected virtual Rectangle ChildElementRect
		{
			get
			{
				return this.RectInsideBorders;
			}
		}

		#endregion // ChildElementRect

		#region WantsDrawNotifications

		/// <summary>
		/// Returns true if <see cref="BeforeDrawChild"/> and <see cref="AfterDrawChild"/> are to be 
		/// called around the drawing of the child elements. Default is false.
		/// </summary>
		protected virtual bool WantsDrawNotifications
		{
			get
			{
				return false;
			}
		}

		#endregion // WantsDrawNotifications

		#endregion Protected Properties

		#region Protected Methods

		#region IntersectChildElementInvalidRect

		/// <summary>
		/// Returns the part of the invalid rectangle that a child element (the image or the text 
		/// element) is to draw; by default the part within the child's rect.
		/// </summary>
		/// <param name="element">The child element about to be drawn.</param>
		/// <param name="invalidRect">The invalid rectangle.</param>
		/// <returns>The rectangle the child is to draw; empty if it need not be drawn.</returns>
		protected virtual Rectangle IntersectChildElementInvalidRect( UIElement element, Rectangle invalidRect )
		{
			// An empty result means the child does not overlap the invalid rect.
			return Rectangle.Intersect( invalidRect, element.Rect );
		}

		#endregion // IntersectChildElementInvalidRect

		#region BeforeDrawChild

		/// <summary>
		/// Called before the child elements are drawn when <see cref="WantsDrawNotifications"/> 
		/// returns true, so that a derived element may prepare the graphics for them.
		/// </summary>
		/// <param name="drawParams">The draw parameters of this element.</param>
		/// <param name="phase">The draw phase (<b>BeforeDrawChildElements</b>).</param>
		protected virtual void BeforeDrawChild( ref UIElementDrawParams drawParams, DrawPhase phase )
		{
		}

		#endregion // BeforeDrawChild

		#region AfterDrawChild

		/// <summary>
		/// Called after the child elements have been drawn when <see cref="WantsDrawNotifications"/> 
		/// returns true, so that a derived element may restore what it changed in <see cref="BeforeDrawChild"/>.
		/// </summary>
		/// <param name="drawParams">The draw parameters of this element.</param>
		/// <param name="phase">The draw phase (<b>AfterDrawChildElements</b>).</param>
		protected virtual void AfterDrawChild( ref UIElementDrawParams drawParams, DrawPhase phase )
		{
		}

		#endregion // AfterDrawChild

		#region AdjustImageAttributes

		/// <summary>
		/// Called when the image is drawn, to let a derived element change the image attributes 
		/// (colour maps and the like) that the image is drawn with.
		/// </summary>
		/// <param name="drawParams">The draw parameters of the image element.</param>
		/// <param name="attributes">The image attributes the image is drawn with.</param>
		protected internal virtual void AdjustImageAttributes( ref UIElementDrawParams drawParams, ImageAttributes attributes )
		{
		}

		#endregion // AdjustImageAttributes

		#endregion Protected Methods

		#region Base Class Overrides

		#region BorderStyle

		/// <summary>
		/// Returns the border style that the provider gives for the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( null != this.provider )
					return this.provider.GetBorderStyle( this );

				return UIElementBorderStyle.None;
			}
		}

		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Returns the border sides that the provider gives for the element.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				if ( null != this.provider )
					return this.provider.GetBorderSides( this );

				// Without a provider there are no border sides.
				return (Border3DSide)0;
			}
		}

		#endregion // BorderSides

		#region Cursor

		/// <summary>
		/// Returns the cursor that the provider gives for the element, or else the cursor of the appearance or the parent.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// The provider's cursor wins; only a null from it falls back to the base cursor.
				Cursor cursor = null != this.provider ? this.provider.GetCursor( this ) : null;

				if ( null != cursor )
					return cursor;

				return base.Cursor;
			}
		}

		#endregion // Cursor

		#region InitAppearance

		/// <summary>
		/// Lets the provider initialize the appearance of the element.
		/// </summary>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.provider )
				this.provider.InitElementAppearance( this, ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region DrawBackColor

		/// <summary>
		/// Draws the back color only if <see cref="DrawsBackColor"/> is true.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			if ( this.drawsBackColor )
				base.DrawBackColor( ref drawParams );
		}

		#endregion // DrawBackColor

		#region DrawImageBackground

		/// <summary>
		/// Draws the background image only if <see cref="DrawsImageBackground"/> is true.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			if ( this.drawsImageBackground )
				base.DrawImageBackground( ref drawParams );
		}

		#endregion // DrawImageBackground

		#region DrawChildElements

		/// <summary>
		/// Draws the child elements, between calls to <see cref="BeforeDrawChild"/> and 
		/// <see cref="AfterDrawChild"/> when <see cref="WantsDrawNotifications"/> returns true.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		protected override void DrawChildElements( ref UIElementDrawParams drawParams )
		{
			// Without notifications the children are drawn with no extra calls.
			if ( !this.WantsDrawNotifications )
			{
				base.DrawChildElements( ref drawParams );
				return;
			}

			this.BeforeDrawChild( ref drawParams, DrawPhase.BeforeDrawChildElements );

			// AfterDrawChild runs even when drawing a child throws, so whatever BeforeDrawChild
			// changed is restored.
			try
			{
				base.DrawChildElements( ref drawParams );
			}
			finally
			{
				this.AfterDrawChild( ref drawParams, DrawPhase.AfterDrawChildElements );
			}
		}

		#endregion // DrawChildElements

		#region PositionChildElements

		/// <summary>
		/// Lays out the image and the text in the <see cref="ChildElementRect"/> and positions 
		/// the image and text elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are cleared first, so a null provider leaves the element with no image or
			// text element.
			this.ChildElements.Clear();

			// The field is copied to a local once, so every step of this layout uses the same
			// provider even if InitProvider runs during one of the provider calls.
			IUIElementImageAndTextProvider provider = this.provider;

			if ( null == provider )
				return;

			Rectangle area = this.ChildElementRect;
			Size padding = provider.GetPadding( this );

			// Negative padding counts as zero. The area shrinks by the padding on each side, so a
			// padding of 2x3 takes 4 from the width and 6 from the height.
			area.Inflate( -Math.Max( 0, padding.Width ), -Math.Max( 0, padding.Height ) );
			// Inflating can make the size negative; it is clamped so the later layout works with
			// an area of zero instead.
			area.Width = Math.Max( 0, area.Width );
			area.Height = Math.Max( 0, area.Height );

			// the alignments come from the provider
			//
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;

			// The provider is called directly rather than through InitAppearance, so an override
			// of InitAppearance in a derived element does not change the alignments used here.
			provider.InitElementAppearance( this, ref appearance, ref requestedProps );

			Image image = provider.GetImage( this );
			Size imagePadding = Size.Empty;
			bool imageScaled = false;

			// the image with its padding (and the room for its shadow)
			//
			Rectangle imageRect = Rectangle.Empty;
			// Without an image the text gets the whole padded area.
			Rectangle textRect = area;

			if ( null != image )
			{
				imagePadding = provider.GetImagePadding( this );

				Size imageSize = this.GetImageSize( provider, image, area.Size, imagePadding, out imageScaled );

				imageRect.Size = ImageAndTextUIElement.GetImageBlockSize( imageSize, imagePadding, provider.ReserveShadowSpace( this ) );
				// The image block is clipped to the area, so it never extends past it. When it
				// fills the area, the text beside it gets no room.
				imageRect.Width = Math.Min( imageRect.Width, area.Width );
				imageRect.Height = Math.Min( imageRect.Height, area.Height );

				if ( provider.UseTextPlacement( this ) )
					this.LayoutByTextPlacement( provider, ref appearance, area, ref imageRect, out textRect );
				else
					ImageAndTextUIElement.LayoutByAlignment( ref appearance, area, ref imageRect, out textRect );
			}

			// An image whose size could not be read, or whose block was clipped to nothing, gets
			// no image element.
			if ( null != image && imageRect.Width > 0 && imageRect.Height > 0 )
			{
				ImageUIElementBase imageElement = this.ImageElement;

				Rectangle rect = imageRect;
				// The element rect is the block without its padding, but still with the shadow
				// pixels. A 22x22 block with padding 2x2 gives a 18x18 rect.
				rect.Inflate( -Math.Max( 0, imagePadding.Width ), -Math.Max( 0, imagePadding.Height ) );
				rect.Width = Math.Max( 0, rect.Width );
				rect.Height = Math.Max( 0, rect.Height );

				imageElement.Rect = rect;
				imageElement.Scaled = imageScaled;
				// Clipping at the area can change the rect's proportions, so the image is kept in
				// proportion inside it.
				imageElement.MaintainAspectRatio = true;
				imageElement.ReserveShadowSpace = provider.ReserveShadowSpace( this );
				imageElement.Shadowed = provider.ShadowImage( this );

				this.ChildElements.Add( imageElement );
			}

			// The text element is always a child (with an empty rect where there is no room for
			// text) so that the callers find it among the descendants.
			//
			TextUIElementBase textElement = this.TextElement;

			textElement.Rect = textRect;
			textElement.Rotated = provider.RotateText( this );

			this.ChildElements.Add( textElement );
		}

		#endregion // PositionChildElements

		#region OnDispose

		/// <summary>
		/// Disposes the image and text elements as well as the other child elements.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			// The image element is held in a field even while it is not among the child elements,
			// so it is disposed here explicitly.
			if ( null != this.imageElement )
			{
				this.imageElement.Dispose();
				this.imageElement = null;
			}

			if ( null != this.textElement )
			{
				this.textElement.Dispose();
				this.textElement = null;
			}
		}

		#endregion // OnDispose

		#endregion Base Class Overrides

		#region Private Properties

		private ChildElementProvider ChildProvider
		{
			get
			{
				// Created on first use and shared by the image and text elements.
				if ( null == this.childProvider )
					this.childProvider = new ChildElementProvider( this );

				return this.childProvider;
			}
		}

		#endregion Private Properties

		#region Private Methods

		#region GetImageSize

		// Returns the size the image is drawn at: its own size, or that size scaled (keeping its 
		// proportions) to the provider's scaled image size and to the room there is, as the
		// provider's ScaleImage says.
		//
		private Size GetImageSize( IUIElementImageAndTextProvider provider, Image image, Size room, Size imagePadding, out bool scaled )
		{
			scaled = false;

			Size size;

			try
			{
				// Reading the size of an image that cannot be read may throw; such an image is
				// treated as having no size.
				size = image.Size;
			}
			catch
			{
				// the image could not be read
				return Size.Empty;
			}

			ScaleImage scaleImage = provider.ScaleImage( this );

			// A non-positive image size is returned as it is. GetImageBlockSize then turns it into
			// an empty block.
			if ( ScaleImage.Never == scaleImage || size.Width <= 0 || size.Height <= 0 )
				return size;

			Size natural = size;

			size = ImageAndTextUIElement.ScaleImageSize( size, provider.GetScaledImageSize( this ), scaleImage );

			// never larger than the room there is
			//
			Size available = new Size( room.Width - 2 * Math.Max( 0, imagePadding.Width ), room.Height - 2 * Math.Max( 0, imagePadding.Height ) );

			// When there is no positive room the size is kept; the block is clipped to the area
			// later.
			if ( available.Width > 0 && available.Height > 0 &&
				( size.Width > available.Width || size.Height > available.Height ) )
				size = ImageAndTextUIElement.FitSize( size, available );

			// Scaled is true only when the drawn size differs from the image's own size.
			scaled = size != natural;

			return size;
		}

		#endregion // GetImageSize

		#region ScaleImageSize

		// Returns the size of an image scaled (keeping its proportions) to the target size as
		// scaleImage says: always, or only when the image is larger. An empty target, or
		// ScaleImage.Never, leaves the size as it is.
		//
		internal static Size ScaleImageSize( Size size, Size target, ScaleImage scaleImage )
		{
			// An empty target or image leaves the size alone. This also keeps FitSize from
			// dividing by zero.
			if ( ScaleImage.Never == scaleImage || target.Width <= 0 || target.Height <= 0 ||
				size.Width <= 0 || size.Height <= 0 )
				return size;

			// Always scales up or down to the target. Otherwise only an image larger than the
			// target is shrunk, so a 16x16 image with a 32x32 target stays 16x16.
			if ( ScaleImage.Always == scaleImage || size.Width > target.Width || size.Height > target.Height )
				return ImageAndTextUIElement.FitSize( size, target );

			return size;
		}

		#endregion // ScaleImageSize

		#region FitSize

		// Returns the largest size with the proportions of the given size that fits in the bounds.
		//
		private static Size FitSize( Size size, Size bounds )
		{
			// The smaller of the two ratios keeps the proportions. A 64x32 size in 16x16 bounds
			// gives min(0.25, 0.5) = 0.25, that is 16x8.
			double ratio = Math.Min( (double)bounds.Width / size.Width, (double)bounds.Height / size.Height );

			// Truncation can reach zero on a thin image, so each side is kept at least 1.
			return new Size( Math.Max( 1, (int)( size.Width * ratio ) ), Math.Max( 1, (int)( size.Height * ratio ) ) );
		}

		#endregion // FitSize

		#region GetImageBlockSize

		private static Size GetImageBlockSize( Size imageSize, Size imagePadding, bool reserveShadowSpace )
		{
			// Without a usable image the block takes no room at all, padding and shadow included.
			if ( imageSize.Width <= 0 || imageSize.Height <= 0 )
				return Size.Empty;

			Size size = imageSize;

			// Padding is added on both sides: a 16x16 image with padding 2x2 and shadow space
			// gives 16+4+2 = 22 on each side.
			size.Width += 2 * Math.Max( 0, imagePadding.Width );
			size.Height += 2 * Math.Max( 0, imagePadding.Height );

			// the image element keeps one pixel on each side for the shadow
			//
			if ( reserveShadowSpace )
			{
				size.Width += 2;
				size.Height += 2;
			}

			return size;
		}

		#endregion // GetImageBlockSize

		#region CalculateContentSize

		private static Size CalculateContentSize( Size imageSize, 
			Size textSize,
			Size imagePadding,
			Size textPadding,
			Size padding,
			bool reserveShadowSpace,
			ContentAlignment imageAlignment )
		{
			Size image = ImageAndTextUIElement.GetImageBlockSize( imageSize, imagePadding, reserveShadowSpace );
			Size text = Size.Empty;

			// Text padding counts only when there is text, so empty text adds nothing.
			if ( textSize.Width > 0 && textSize.Height > 0 )
			{
				text.Width = textSize.Width + 2 * Math.Max( 0, textPadding.Width );
				text.Height = textSize.Height + 2 * Math.Max( 0, textPadding.Height );
			}

			Size size;

			// Only TopCenter and BottomCenter stack the image and text, and MiddleCenter overlaps
			// them. Every other alignment puts them side by side, which matches LayoutByAlignment.
			switch ( imageAlignment )
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.BottomCenter:
					// the text is above or below the image
					size = new Size( Math.Max( image.Width, text.Width ), image.Height + text.Height );
					break;

				case ContentAlignment.MiddleCenter:
					// the text is over the image
					size = new Size( Math.Max( image.Width, text.Width ), Math.Max( image.Height, text.Height ) );
					break;

				default:
					// the text is beside the image
					size = new Size( image.Width + text.Width, Math.Max( image.Height, text.Height ) );
					break;
			}

			// With an outer padding of 2x2, 58x16 becomes 62x20.
			size.Width += 2 * Math.Max( 0, padding.Width );
			size.Height += 2 * Math.Max( 0, padding.Height );

			return size;
		}

		#endregion // CalculateContentSize

		#region LayoutByAlignment

		// Aligns the image in the area by the image alignment and gives the text the rest.
		//
		private static void LayoutByAlignment( ref AppearanceData appearance, Rectangle area, ref Rectangle imageRect, out Rectangle textRect )
		{
			DrawUtility.AdjustHAlign( appearance.ImageHAlign, ref imageRect, area );
			DrawUtility.AdjustVAlign( appearance.ImageVAlign, ref imageRect, area );

			textRect = area;

			// The text takes the side of the area away from the image. With an area from 0 to 100
			// and a left-aligned image 20 wide, the text gets X 20 and width 80.
			switch ( appearance.ImageHAlign )
			{
				case HAlign.Right:
					textRect.Width = imageRect.Left - area.Left;
					break;

				case HAlign.Center:
					switch ( appearance.ImageVAlign )
					{
						// A centred image in the middle leaves the text the whole area, over the
						// image.
						case VAlign.Middle:
							// the text is drawn over the image
							break;

						case VAlign.Bottom:
							textRect.Height = imageRect.Top - area.Top;
							break;

						// Top and any other vertical alignment put the text below the image.
						default:
							textRect.Y = imageRect.Bottom;
							textRect.Height = area.Bottom - imageRect.Bottom;
							break;
					}
					break;

				default:
					textRect.X = imageRect.Right;
					textRect.Width = area.Right - imageRect.Right;
					break;
			}

			// The widths and heights are clamped to zero when the image takes all the space on its
			// side.
			textRect.Width = Math.Max( 0, textRect.Width );
			textRect.Height = Math.Max( 0, textRect.Height );
		}

		#endregion // LayoutByAlignment

		#region LayoutByTextPlacement

		// Places the text beside, above or below the image as the text placement says, and aligns
		// the image and text together in the area by the text alignment (the image alone by the
		// image alignment).
		//
		private void LayoutByTextPlacement( IUIElementImageAndTextProvider provider, ref AppearanceData appearance, Rectangle area, ref Rectangle imageRect, out Rectangle textRect )
		{
			TextPlacement placement = provider.GetTextPlacement( this );

			// For vertical text the placement is translated, so the rest of the layout works with
			// the translated value.
			if ( provider.IsVertical( this ) )
				DrawUtility.VerticalTranslateTextPlacement( ref placement, provider.RotateText( this ) );

			// Any placement other than above or below the image is laid out beside it.
			bool beside = TextPlacement.AboveImage != placement && TextPlacement.BelowImage != placement;

			// The text is measured in the room the image leaves: an area of 100x30 and an image
			// 22x22 beside it leave 78x30.
			Size room = beside
				? new Size( area.Width - imageRect.Width, area.Height )
				: new Size( area.Width, area.Height - imageRect.Height );

			room.Width = Math.Max( 0, room.Width );
			room.Height = Math.Max( 0, room.Height );

			Size textSize = this.MeasureProviderText( provider, room );

			// The block starts at the area's corner and is moved by the alignment below. It is
			// clipped to the area first, so aligning never pushes it outside.
			Rectangle groupRect = new Rectangle( area.Location, beside
				? new Size( imageRect.Width + textSize.Width, Math.Max( imageRect.Height, textSize.Height ) )
				: new Size( Math.Max( imageRect.Width, textSize.Width ), imageRect.Height + textSize.Height ) );

			groupRect.Width = Math.Min( groupRect.Width, area.Width );
			groupRect.Height = Math.Min( groupRect.Height, area.Height );

			// without text the image alone is aligned by the image alignment
			//
			bool hasText = textSize.Width > 0 && textSize.Height > 0;

			// The block is aligned by the text alignment when there is text, and by the image
			// alignment when there is not.
			DrawUtility.AdjustHAlign( hasText ? appearance.TextHAlign : appearance.ImageHAlign, ref groupRect, area );
			DrawUtility.AdjustVAlign( hasText ? appearance.TextVAlign : appearance.ImageVAlign, ref groupRect, area );

			textRect = groupRect;

			switch ( placement )
			{
				case TextPlacement.LeftOfImage:
					// The image sits at the block's right edge, centred vertically, and the text
					// gets what lies to its left.
					imageRect.X = groupRect.Right - imageRect.Width;
					DrawUtility.AdjustVAlign( VAlign.Middle, ref imageRect, groupRect );
					textRect.Width = imageRect.Left - groupRect.Left;
					break;

				case TextPlacement.AboveImage:
					imageRect.Y = groupRect.Bottom - imageRect.Height;
					DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, groupRect );
					textRect.Height = imageRect.Top - groupRect.Top;
					break;

				case TextPlacement.BelowImage:
					imageRect.Y = groupRect.Top;
					DrawUtility.AdjustHAlign( HAlign.Center, ref imageRect, groupRect );
					textRect.Y = imageRect.Bottom;
					textRect.Height = groupRect.Bottom - imageRect.Bottom;
					break;

				// RightOfImage and any other value put the image at the left edge and the text to
				// its right.
				default:
					imageRect.X = groupRect.Left;
					DrawUtility.AdjustVAlign( VAlign.Middle, ref imageRect, groupRect );
					textRect.X = imageRect.Right;
					textRect.Width = groupRect.Right - imageRect.Right;
					break;
			}

			textRect.Width = Math.Max( 0, textRect.Width );
			textRect.Height = Math.Max( 0, textRect.Height );
		}

		#endregion // LayoutByTextPlacement

		#region MeasureProviderText

		// Returns the size of the provider's text with its padding, no larger than the room.
		//
		private Size MeasureProviderText( IUIElementImageAndTextProvider provider, Size room )
		{
			string text = provider.GetText( this );

			// Empty text, or no room, takes no space and adds no padding.
			if ( null == text || 0 == text.Length || room.Width <= 0 || room.Height <= 0 )
				return Size.Empty;

			Size textPadding = provider.GetTextPadding( this );
			int padWidth = 2 * Math.Max( 0, textPadding.Width );
			int padHeight = 2 * Math.Max( 0, textPadding.Height );

			// the font comes from the appearance of this element over the font of the control
			//
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
			this.InitAppearance( ref appearance, ref requestedProps );

			Control control = this.Control;
			Font font = null != control ? control.Font : Control.DefaultFont;

			SizeF layoutArea = SizeF.Empty;

			// Only wrapped text gets a layout area. Each side is at least 1 so MeasureText uses it
			// instead of measuring unbounded.
			if ( provider.WrapText( this ) )
				layoutArea = new SizeF( Math.Max( 1, room.Width - padWidth ), Math.Max( 1, room.Height - padHeight ) );

			Graphics graphics = DrawUtility.GetCachedGraphics( control );
			Size size;

			try
			{
				size = ImageAndTextUIElement.MeasureText( text, provider.HotkeyPrefix( this ), provider.IsVertical( this ),
					provider.IsMultiLine( this ), provider.WrapText( this ), graphics, font, ref appearance, null, layoutArea );
			}
			finally
			{
				// The cached graphics is released even when measuring throws.
				if ( null != graphics )
					DrawUtility.ReleaseCachedGraphics( graphics );
			}

			// Padding is added only to text that measured larger than zero.
			if ( size.Width > 0 && size.Height > 0 )
			{
				size.Width += padWidth;
				size.Height += padHeight;
			}

			// The result is clipped to the room, so the block never grows past the area.
			return new Size( Math.Min( size.Width, room.Width ), Math.Min( size.Height, room.Height ) );
		}

		#endregion // MeasureProviderText

		#region MeasureText

		private static Size MeasureText( string text, 
			HotkeyPrefix hotkeyPrefix, 
			bool vertical,
			bool multiLine,
			bool wrapText,
			Graphics graphics,
			Font font,
			ref AppearanceData appearance,
			StringFormat stringFormat,
			SizeF layoutArea )
		{
			if ( null == text || 0 == text.Length )
				return Size.Empty;

			// Single-line text is measured by its first line only.
			if ( !multiLine )
				text = Utilities.GetFirstLineOfString( text );

			if ( null == font )
				font = Control.DefaultFont;

			// CreateFont may return null; the base font is then used, and only a font created here
			// is disposed.
			Font createdFont = appearance.CreateFont( font );
			StringFormat createdFormat = null;
			Graphics createdGraphics = null;

			try
			{
				// A format is built only when none is given. A format passed in belongs to the
				// caller and is not disposed here.
				if ( null == stringFormat )
				{
					StringFormatFlags flags = (StringFormatFlags)0;

					if ( vertical )
						flags |= StringFormatFlags.DirectionVertical;
					// Without wrapping, NoWrap keeps the measured text on its own line breaks.
					if ( !wrapText )
						flags |= StringFormatFlags.NoWrap;

					createdFormat = new StringFormat( flags );
					createdFormat.HotkeyPrefix = hotkeyPrefix;
					stringFormat = createdFormat;
				}

				if ( null == graphics )
				{
					createdGraphics = DrawUtility.GetCachedGraphics( null );
					graphics = createdGraphics;

					// If no reference graphics can be had, the text counts as having no size. The
					// finally block then has nothing to release.
					if ( null == graphics )
						return Size.Empty;
				}

				Font measureFont = null != createdFont ? createdFont : font;
				SizeF size;

				// A layout area is used only when both sides are positive; otherwise the text is
				// measured unbounded from the origin.
				if ( layoutArea.Width > 0 && layoutArea.Height > 0 )
					size = graphics.MeasureString( text, measureFont, layoutArea, stringFormat );
				else
					size = graphics.MeasureString( text, measureFont, new PointF( 0, 0 ), stringFormat );

				// Rounding up keeps the text from being clipped by a fraction of a pixel: 40.2 x
				// 13.6 becomes 41 x 14.
				return new Size( (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );
			}
			finally
			{
				if ( null != createdGraphics )
					DrawUtility.ReleaseCachedGraphics( createdGraphics );

				if ( null != createdFormat )
					createdFormat.Dispose();

				if ( null != createdFont )
					createdFont.Dispose();
			}
		}

		#endregion // MeasureText

		#endregion Private Methods

		#region ChildElementProvider Class

		// Supplies the image and text elements with what the element's provider gives for the
		// element.
		//
		private sealed class ChildElementProvider : TextProviderBase, IUIElementImageProvider
		{
			private ImageAndTextUIElement owner;

			internal ChildElementProvider( ImageAndTextUIElement owner ) : base( owner )
			{
				this.owner = owner;
			}

			private IUIElementImageAndTextProvider Provider
			{
				get
				{
					// The owner's field is read on every call, so a provider set through
					// InitProvider reaches the existing children without recreating them.
					return this.owner.provider;
				}
			}

			public override string GetText( DependentTextUIElement element )
			{
				// Without a provider the children get no text or image and default settings.
				return null != this.Provider ? this.Provider.GetText( this.owner ) : null;
			}

			public override bool IsMultiLine( DependentTextUIElement element )
			{
				return null != this.Provider && this.Provider.IsMultiLine( this.owner );
			}

			public override bool WrapText( DependentTextUIElement element )
			{
				return null != this.Provider && this.Provider.WrapText( this.owner );
			}

			public override bool IsVertical( DependentTextUIElement element )
			{
				return null != this.Provider && this.Provider.IsVertical( this.owner );
			}

			public override HotkeyPrefix HotkeyPrefix( DependentTextUIElement element )
			{
				return null != this.Provider ? this.Provider.HotkeyPrefix( this.owner ) : System.Drawing.Text.HotkeyPrefix.None;
			}

			public override void GetTextPadding( DependentTextUIElement element, ref Size padding )
			{
				if ( null != this.Provider )
					padding = this.Provider.GetTextPadding( this.owner );
			}

			public override void AdjustTextDisplayRect( DependentTextUIElement element, ref Rectangle displayRect )
			{
				if ( null != this.Provider )
					this.Provider.AdjustTextDisplayRect( this.owner, ref displayRect );
			}

			public override Cursor GetCursor( UIElement element )
			{
				return null;
			}

			public Image GetImage( DependentImageUIElement element )
			{
				return null != this.Provider ? this.Provider.GetImage( this.owner ) : null;
			}

			public void AdjustImageDisplayRect( DependentImageUIElement element, ref Rectangle displayRect )
			{
				if ( null != this.Provider )
					this.Provider.AdjustImageDisplayRect( this.owner, ref displayRect );
			}
		}

		#endregion ChildElementProvider Class

		#region ImageAndTextDependentImageUIElement Class

		// The image element: draws the provider's image with the image attributes that the owning
		// element adjusts.
		//
		private sealed class ImageAndTextDependentImageUIElement : DependentImageUIElement
		{
			private ImageAndTextUIElement owner;

			internal ImageAndTextDependentImageUIElement( ImageAndTextUIElement owner, IUIElementImageProvider provider ) : base( owner, provider )
			{
				this.owner = owner;
			}

			protected internal override ImageAttributes GetImageAttributes( ref UIElementDrawParams drawParams )
			{
				// The owner may change the attributes in place before they are used to draw.
				ImageAttributes attributes = base.GetImageAttributes( ref drawParams );

				this.owner.AdjustImageAttributes( ref drawParams, attributes );

				return attributes;
			}

			protected override Rectangle IntersectInvalidRect( Rectangle invalidRect )
			{
				// The owner decides how much of the invalid rect its child draws.
				return this.owner.IntersectChildElementInvalidRect( this, invalidRect );
			}
		}

		#endregion ImageAndTextDependentImageUIElement Class

		#region ImageAndTextDependentTextUIElement Class

		/// <summary>
		/// The text element of an <see cref="ImageAndTextUIElement"/>: draws the text that the 
		/// provider of the <see cref="ImageAndTextUIElement"/> supplies, with its settings. Its 
		/// text settings can not be set on it.
		/// </summary>
		public class ImageAndTextDependentTextUIElement : DependentTextUIElement
		{
			private ImageAndTextUIElement owner;

			internal ImageAndTextDependentTextUIElement( ImageAndTextUIElement owner, IUIElementTextProvider provider ) : base( owner, provider )
			{
				this.owner = owner;
			}

			/// <summary>
			/// Returns the part of the invalid rectangle that the owning <see cref="ImageAndTextUIElement"/> lets this element draw.
			/// </summary>
			/// <param name="invalidRect">The invalid rectangle.</param>
			/// <returns>The rectangle to draw.</returns>
			protected override Rectangle IntersectInvalidRect( Rectangle invalidRect )
			{
				return this.owner.IntersectChildElementInvalidRect( this, invalidRect );
			}
		}

		#endregion ImageAndTextDependentTextUIElement Class
	}
}
