using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A specialized UIElement for displaying image.
	/// </summary>
	/// <seealso cref="ImageUIElement"/>
	/// <seealso cref="UIElement"/>
	/// <seealso cref="TextUIElement"/>
	/// <seealso cref="ImageAndTextUIElement"/>
	public abstract class ImageUIElementBase : UIElement
	{
		/// <summary>
		/// Returns or sets the image to be drawn for the element.
		/// </summary>
		public abstract Image Image { get; set; }

		private bool scaled = false;
		private bool centerImage = false;
		private bool maintainAspectRatio = false;
		private bool drawBorderShadow = false;
		private Color borderShadowColor = Color.FromArgb( 0, 0, 0 );
		private byte borderShadowDepth = 6;
		/// <summary>
		/// No setters exist for the two alphas, so DrawImage always receives 128 and 0 along with
		/// the depth.
		/// </summary>
		private byte borderShadowStartAlpha = 128;
		private byte borderShadowEndAlpha = 0;
		private ColorMap[] colorMaps = null;
		private bool shadowed = false;
		private bool reserveShadowSpace = false;
		
		/// <summary>
		/// Initializes a new <see cref="ImageUIElementBase"/>. 
		/// </summary>
		/// <param name="parent">The parent element.&nbsp;</param>
		/// <exception cref="ArgumentNullException"><i>parent</i> is null.</exception>
		protected ImageUIElementBase( UIElement parent ) : base( parent )
		{
			// base(parent) runs before this check, so the base constructor sees a null parent
			// first.
			if ( null == parent )
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Adjusts where the image will be drawn.&nbsp;
		/// </summary>
		/// <param name="displayRect">Image display area.&nbsp;</param>
		protected virtual void AdjustImageDisplayRect( ref Rectangle displayRect )
		{
		}

		/// <summary>
		/// This element should not draw a background color. Overriden to do nothing.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// this element should not draw a background color

			// Be sure to do nothing, so the derivices of this class do not need to call the base implementation
		}

		/// <summary>
		/// This element should not draw the 'image background'. Overriden to do nothing.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// this element should not draw the 'image background'

			// Be sure to do nothing, so the derivices of this class do not need to call the base implementation
		}

		/// <summary>
		/// Returns true if this element should get clipped by its parent.
		/// </summary>
		protected override bool ClipSelf
		{
			get 
			{
				// Always clipped by its parent.
				return true;
			}
		}
        
		/// <summary>
		/// Indicates whether the image should be centered in the available space.
		/// </summary>
		public virtual bool CenterImage 
		{
			get 
			{
				return this.centerImage;
			}
			set
			{
				this.centerImage = value;
			}
		}

		/// <summary>
		/// The color to use when <see cref="DrawBorderShadow"/> is true. Default value is black.
		/// </summary>
		public Color BorderShadowColor
		{
			get
			{
				return this.borderShadowColor;
			}

			set
			{
				this.borderShadowColor = value;
			}
		}

		/// <summary>
		/// The depth of the border shadow drawn if <see cref="DrawBorderShadow"/> is true. Default value is 6.
		/// </summary>
		public byte BorderShadowDepth
		{
			get
			{
				return this.borderShadowDepth;
			}

			set
			{
				this.borderShadowDepth = value;
			}
		}

		/// <summary>
		/// Indicates whether a shadow should be drawn beneath the borders of the image. Default value is false.
		/// </summary>
		public bool DrawBorderShadow 
		{
			get 
			{
				return this.drawBorderShadow;
			}
			set
			{
				this.drawBorderShadow = value;
			}
		}

		/// <summary>
		/// Indicates whether the image preserves its original aspect ratio when <see cref="Scaled"/> property is set to true.
		/// </summary>
		public bool MaintainAspectRatio 
		{
			get 
			{
				return this.maintainAspectRatio;
			}
			set
			{
				this.maintainAspectRatio = value;
			}
		}

		/// <summary>
		/// Indicates whether the image is scaled. Default value is false.
		/// </summary>
		public bool Scaled 
		{
			get 
			{
				return this.scaled;
			}
			set
			{
				this.scaled = value;
			}
		}

		/// <summary>
		/// Invoked to when the element needs to draw the image.
		/// </summary>
		/// <param name="drawParams">Provides information about what is to be drawn and the the appearance data for the element.&nbsp;</param>
		protected override void DrawImage( ref UIElementDrawParams drawParams )
		{
			Image image = this.Image;

			if ( null == image )
				return;

			// The draw area starts as the space inside the borders; imageRect is only the image
			// size at the origin.
			Rectangle actualImageRect = this.RectInsideBorders;
			Rectangle imageRect = this.ImageRect;

			// Also empty when reading the image size threw.
			if ( imageRect.IsEmpty )
			{
				// Sanity check
				return;
			}

			// Centering applies only to unscaled images. Example: a 16-wide image in 40 pixels
			// moves X by 12. Width and height are not reduced, so the shifted rect overhangs by
			// the offset and Intersect trims it back inside the borders.
			if ( this.CenterImage && this.Scaled == false)
			{
				if ( imageRect.Width < actualImageRect.Width )
					actualImageRect.X += ( actualImageRect.Width - imageRect.Width ) / 2;
				if ( imageRect.Height < actualImageRect.Height )
					actualImageRect.Y += ( actualImageRect.Height - imageRect.Height ) / 2;
				actualImageRect.Intersect( this.RectInsideBorders );
			}

			// With ReserveShadowSpace the AdjustImageDisplayRect hook is skipped and the area
			// shrinks by 1 pixel per side, 2 per axis.
			if (this.ReserveShadowSpace == false)
				this.AdjustImageDisplayRect( ref actualImageRect );
			else
				actualImageRect.Inflate(-1, -1);

			ImageAttributes imageAttributes = this.GetImageAttributes( ref drawParams );
			Image disabledImage = null;

			// Disabled takes precedence over Shadowed. Either way a temporary image is created and
			// disposed after drawing.
			if ( !this.Enabled )
			{
				// Create disabled image
                disabledImage = DrawUtility.CreateDisabledImage(image, drawParams.AppearanceData.GetBackColor( this.Enabled ), imageAttributes);
			}
			else if ( this.Shadowed )
			{
				// Create shadowed image
				disabledImage = DrawUtility.CreateShadowImage(image, drawParams.AppearanceData.GetBackColor(this.Enabled), imageAttributes);
				// The shadowed image gets 1 pixel more on each side.
				actualImageRect.Inflate(1, 1 );
			}

			Image imageToDraw = disabledImage != null ? disabledImage : image;

			if (this.drawBorderShadow)
			{
				// The border shadow depth is taken from the image area, so image and shadow share
				// it. Example: 40x30 with depth 6 leaves 34x24 for the image.
				actualImageRect.Width -= (int)this.borderShadowDepth; 
				actualImageRect.Height -= (int)this.borderShadowDepth;
			}

			drawParams.DrawImage(imageToDraw, actualImageRect, this.Scaled, imageAttributes, this.maintainAspectRatio, this.drawBorderShadow, this.borderShadowColor, this.borderShadowStartAlpha, this.borderShadowEndAlpha, this.borderShadowDepth);

			// Only the temporary image is disposed, never this.Image.
			if ( null != disabledImage )
				disabledImage.Dispose();
		}
        /// <summary>
		/// Returns a rectangle at the origin with the size of the element's image.
		/// </summary>
		public Rectangle ImageRect 
		{
			get 
			{
				Image image = this.Image;

				if ( null == image )
					return Rectangle.Empty;

				// Any exception while reading the size yields Empty, which makes DrawImage skip
				// drawing.
				try 
				{
					return new Rectangle(0, 0, image.Width, image.Height);
				}
				catch 
				{
					// Error occurred while fetching the image rectangle.
					return Rectangle.Empty;
				}
			}
		}
        /// <summary>
		/// Returns the image attributes that should be used when drawing the image.
		/// </summary>
		/// <param name="drawParams">Provides information about what is to be drawn.&nbsp;</param>
		/// <returns>The image attributes to use when drawing the image.</returns>
		protected internal virtual ImageAttributes GetImageAttributes( ref UIElementDrawParams drawParams )
		{
			// A new instance is built on every call.
			ImageAttributes imageAttributes = new ImageAttributes();

			// Make sure the transparent color key is removed.
			imageAttributes.ClearColorKey();

			// Apply the color maps, if any.
			if ( this.colorMaps != null )
				imageAttributes.SetRemapTable( this.colorMaps );

			return imageAttributes;
		}

		/// <summary>
		/// Returns or sets the color maps to use when drawing the element's image. Default is a null reference.
		/// </summary>
		/// <seealso cref="GetImageAttributes"/>
		public ColorMap[] ColorMaps 
		{
			get 
			{
				return this.colorMaps;
			}
			set
			{
				this.colorMaps = value;

				// No repaint is requested while this element is drawing. Shadowed and
				// ReserveShadowSpace check the parent's IsDrawing instead.
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Returns or sets whether the element's image should have a shadow. Default is false.
		/// </summary>
		/// <seealso cref="ReserveShadowSpace"/>
		public bool Shadowed 
		{
			get 
			{
				return this.shadowed;
			}
			set
			{
				// Repaints only on an actual change.
				if ( this.shadowed != value )
				{
					this.shadowed = value;

					if ( !this.Parent.IsDrawing )
						this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the element should reserve enough space for its image to have a shadow. Default is false.
		/// It is only meaningful if <see cref="Shadowed"/> is already false.
		/// </summary>
		public bool ReserveShadowSpace
		{
			get
			{
				return this.reserveShadowSpace;
			}
			set
			{
				if (value == this.reserveShadowSpace)
					return;

				this.reserveShadowSpace = value;

				if (!this.Parent.IsDrawing)
					this.Invalidate();
			}
		}

		/// <summary>
		/// Indicates whether the element can render itself in the disabled state.&nbsp;
		/// </summary>
		protected virtual bool CanRenderDisabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// A class that provides accessibility information about <see cref="ImageUIElementBase"/>.&nbsp;
		/// </summary>
		public class ImageElementAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Initializes a new <see cref="ImageElementAccessibleObject"/> instance.&nbsp;
			/// </summary>
			/// <param name="element">Instance of <see cref="ImageUIElementBase"/></param>
			/// <param name="defaultName">Accessible name of the element</param>
			/// <param name="defaultDescription">Accessible description of the element</param>
			public ImageElementAccessibleObject( ImageUIElementBase element, string defaultName, string defaultDescription ) : base( element, defaultName, defaultDescription )
			{
			}

			/// <summary>
			/// Initializes a new <see cref="ImageElementAccessibleObject"/> instance.&nbsp;
			/// </summary>
			/// <param name="element">Instance of <see cref="ImageUIElementBase"/></param>
			/// <param name="defaultName">Accessible name of the element</param>
			public ImageElementAccessibleObject( ImageUIElementBase element, string defaultName ) : this( element, defaultName, null )
			{
			}

			/// <summary>
			/// Initializes a new <see cref="ImageElementAccessibleObject"/> instance.&nbsp;
			/// </summary>
			/// <param name="element">Instance of <see cref="ImageUIElementBase"/></param>
			public ImageElementAccessibleObject( ImageUIElementBase element ) : this( element, null, null )
			{
			}

			/// <summary>
			/// Overrides <see cref="UIElementAccessibleObject.Role"/> and returns <see cref="AccessibleRole.Graphic"/>.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					// Always reported as a graphic, whatever image is shown.
					return AccessibleRole.Graphic;
				}
			}
		}
	}
}
