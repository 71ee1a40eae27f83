using System.ComponentModel;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;

namespace Infragistics.Win
{
	#region ImagePreview class

	/// <summary>
	/// Preview control for an <see cref="Image"/>.
	/// </summary>
	[ToolboxItem(false)]
	public class ImagePreview : Control, ISupportInitialize
	{
		#region Constants

		private const BorderStyle BorderStyleDefault = BorderStyle.None;
		private const bool DrawGridDefault = true;
		private const bool AutoSizeDefault = true;

		#endregion // Constants

			#region Private Members

		private BorderStyle borderStyle =
			BorderStyleDefault;

		private Image image = null;

		private bool drawGrid = DrawGridDefault;

		private static readonly Size DefaultImageSize = new Size( 16, 32 );

		private Size imageSize = DefaultImageSize;

		private bool initializing = false;

		private bool autoSize = AutoSizeDefault;

			#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor for the ImagePreview class.
		/// </summary>
		public ImagePreview()
		{
			// Double buffering with all painting done in WM_PAINT keeps the per-pixel fills of
			// OnPaint from flickering.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			// FixedWidth and FixedHeight keep automatic scaling from resizing the control; its
			// size follows the magnification only.
			this.SetStyle( ControlStyles.FixedHeight, true );
			this.SetStyle( ControlStyles.FixedWidth, true );
			// Repaints on resize because the magnification, and so the whole picture, depends on
			// the size.
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, false );
			this.SetStyle( ControlStyles.UserPaint, true );
			this.UpdateStyles();
		}

		#endregion // Constructor

		#region Private Properties

		private bool IsInitializing
		{
			get
			{
				return this.initializing;
			}
		}

		#endregion // Private Properties

		#region Public Properties


		#region AutoSize

		/// <summary>
		/// Autosizes the control to accomodate the display of individual pixels.
		/// </summary>
		[ DefaultValue( AutoSizeDefault ) ]
		public bool AutoSize
		{
			get
			{
				return this.autoSize;
			}
			set
			{
				if ( this.autoSize == value )
					return;

				this.autoSize = value;
				// Turning AutoSize off keeps the current size; only turning it on resizes.
				if ( this.autoSize )
				{
					this.PerformAutoSize();
				}

				this.Invalidate( );

			}
		}

		#endregion // AutoSize

		#region ImageRectangle

		/// <summary>
		/// Gets the rectangle where the image is drawn.
		/// </summary>
		protected Rectangle ImageRectangle
		{
			get
			{
				Rectangle rect = this.DisplayRectangle;

				switch ( this.BorderStyle )
				{
					case BorderStyle.Fixed3D:
						// Insets by the border ControlPaint draws: 2 pixels for Fixed3D and 1 for
						// FixedSingle. This matches the 4 and 2 per axis that
						// CalculateRequiredSize adds.
						rect.Inflate( -2, -2 );
						break;
					case BorderStyle.FixedSingle:
						rect.Inflate( -1, -1 );
						break;
				}

				return rect;
			}
		}

		#endregion // ImageRectangle

		#region BorderStyle

		/// <summary>
		/// Gets or sets the type of border displayed around the control.
		/// </summary>
		[ RefreshProperties( RefreshProperties.Repaint )]
		[ DefaultValue( BorderStyleDefault ) ]
		public BorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if ( this.borderStyle == value )
					return;

				// If we're initializing, just set the value not
				// the actual image size. We'll calculate this afterwards.
				//
				// This works because autosizing of a control happens
				// after everything is done rather than in the middle.
				//
				if ( this.IsInitializing )
				{
					this.borderStyle = value;
					return;
				}

				// Read before the new border is stored. ImageRectangle insets by the current
				// border, so the magnification must come from the area the old border left.
				Rectangle imgRect = this.ImageRectangle;

				this.borderStyle = value;

				// The current magnification is kept and only the border around it changes.
				// Example: a 16x16 image with FixedSingle in a 50x50 control has a 48x48 area and
				// scale 3; switching to Fixed3D gives 48 + 4 = 52. An empty area gives a 0x0
				// control.
				this.Size = this.CalculatePreferredSize( 
					value, this.ImageSize, imgRect.Size );
			}
		}

		#endregion // BorderStyle

		#region DrawGrid

		/// <summary>
		/// Specifies whether a grid is drawn over the image when drawing at magnifications of 3 or more.
		/// </summary>
		[ DefaultValue( DrawGridDefault ) ]
		public bool DrawGrid
		{
			get
			{
				return this.drawGrid;
			}
			set
			{
				if ( this.drawGrid == value )
					return;

				this.drawGrid = value;

				this.Invalidate( );
			}
		}

		#endregion // DrawGrid

		#region ImageSize

		/// <summary>
		/// Gets or sets the dimensions of image being displayed.
		/// </summary>
		[ RefreshProperties( RefreshProperties.Repaint ) ]
		public Size ImageSize
		{
			get
			{
				// A set image's own size always wins over the stored value.
				if ( null != this.image )
					return this.image.Size;

				return this.imageSize;
			}
			set
			{
				if ( this.imageSize == value )
					return;

				// Used only while no image is set; setting a new image overwrites it.
				this.imageSize = value;

				this.PerformAutoSize();
			}
		}

		#endregion // ImageSize

		#region Image

		/// <summary>
		/// Returns or sets the image being drawn.
		/// </summary>
		[ RefreshProperties( RefreshProperties.All ) ]
		public Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				if ( this.image == value )
					return;

				this.image = value;

				// Setting the image to null keeps the last image size and the control size; only
				// the repaint follows.
				if ( null != this.image )
				{
					this.imageSize = this.image.Size;
					this.PerformAutoSize();
				}

				this.Invalidate( );
			}
		}

		#endregion // Image

		#endregion // Public Properties

		#region Private Methods

		#region CalculateRequiredSize

		/// <summary>
		/// Calculates the minimum size required to display the image at a particular scale.
		/// </summary>
		/// <param name="borderStyle">The border</param>
		/// <param name="imageSize">The dimensions of the image</param>
		/// <param name="scaleX">Scaling factor per pixel on the x-axis</param>
		/// <param name="scaleY">Scaling factor per pixel on the y-axis</param>
		/// <returns>Dimensions of the control.</returns>
		public Size CalculateRequiredSize( BorderStyle borderStyle, Size imageSize, int scaleX, int scaleY )
		{
			// Scales below 1 become 1, so the control is never smaller than the image at its own
			// size plus the border. Example: 16x32 at scale 3 with Fixed3D needs 52x100.
			if ( scaleX <= 1 )
				scaleX = 1;

			if ( scaleY <= 1 )
				scaleY = 1;

			Size size = new Size(
				imageSize.Width * scaleX,
				imageSize.Height * scaleY );
			
			switch ( borderStyle )
			{
				case BorderStyle.Fixed3D:
					size.Width += 4;
					size.Height += 4;
					break;
				case BorderStyle.FixedSingle:
					size.Width += 2;
					size.Height += 2;
					break;
			}
			
			return size;
		}

		#endregion // CalculateRequiredSize

		#region CalculatePreferredSize

		/// <summary>
		/// Calculates the size of the control based on the <see cref="ImageSize"/> and the <see cref="BorderStyle"/>.
		/// </summary>
		/// <param name="borderStyle">The border</param>
		/// <param name="imageSize">The dimensions of the image</param>
		/// <param name="imageAreaSize">The dimensions of the control just inside the border</param>
		/// <returns>The size of the control</returns>
		public Size CalculatePreferredSize( BorderStyle borderStyle, Size imageSize, Size imageAreaSize )
		{
			// Returns 0x0 instead of dividing by zero when there is no image size or no room.
			if ( imageSize.Width <= 0 || imageSize.Height <= 0 )
				return Size.Empty;
			
			if ( imageAreaSize.Width <= 0 || imageAreaSize.Height <= 0 )
				return Size.Empty;

			// Integer division floors, so this is the largest whole scale that fits: a 50-pixel
			// area and a 16-pixel image give 3.
			int scaleX = imageAreaSize.Width / imageSize.Width;
			int scaleY = imageAreaSize.Height / imageSize.Height;

			return this.CalculateRequiredSize( borderStyle, imageSize, scaleX, scaleY );
		}

		#endregion // CalculatePreferredSize

		#region PerformAutoSize
		/// <summary>
		/// Calculates the new size for the control based on the <see cref="AutoSize" />, <see cref="ImageSize" />, <see cref="ImageRectangle" />, and <see cref="BorderStyle" /> properties.
		/// </summary>
		public void PerformAutoSize()
		{
			// During BeginInit/EndInit sizing waits, and EndInit calls this once all properties
			// are set. With AutoSize off the current size is kept.
			if ( this.IsInitializing || !this.AutoSize )
				return;

			this.Size = this.CalculatePreferredSize(
				this.borderStyle, this.ImageSize, this.ImageRectangle.Size );
	
		}

		#endregion // PerformAutoSize

		#region SetBoundsCore

		/// <summary>
		/// Called when the bounds of the control are changing.
		/// </summary>
		/// <param name="x">The x-coordinate of the control</param>
		/// <param name="y">The y-coordinate of the control</param>
		/// <param name="width">The width of the control</param>
		/// <param name="height">The height of the control</param>
		/// <param name="specified">The bounds being updated</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if ( this.AutoSize )
			{
				// With AutoSize on, any requested bounds are snapped to a whole magnification. The
				// full requested size, border included, is taken as the image area. Example: a
				// 16x16 image with FixedSingle and 49x49 requested gives scale 3 and 50x50. A
				// 10x10 request still gets scale 1 and 18x18. A zero or negative request gives
				// 0x0.
				Size preferred = this.CalculatePreferredSize(
					this.borderStyle, this.ImageSize, 
					new Size( width, height ) );

				width = preferred.Width;
				height = preferred.Height;
			}

			base.SetBoundsCore( x, y, width, height, specified );
		}

		#endregion // SetBoundsCore

		#region OnPaint

		/// <summary>
		/// Called when the control needs to be redrawn
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint( e );
			
			// draw the border if we are supposed to
			switch ( this.BorderStyle )
			{
				case BorderStyle.Fixed3D:
					ControlPaint.DrawBorder( e.Graphics, this.DisplayRectangle, this.BackColor, ButtonBorderStyle.Inset );
					break;
				case BorderStyle.FixedSingle:
					ControlPaint.DrawBorder( e.Graphics, this.DisplayRectangle, this.ForeColor, ButtonBorderStyle.Solid );
					break;
			}

			// get the image
			Image img = this.image;

			if ( null == img )
				return;
			
			int width = img.Width;
			int height = img.Height;

			Rectangle imageRect = this.ImageRectangle;

			if ( this.AutoSize )
			{
				// Same floored magnification as CalculatePreferredSize. pixelRect is one magnified
				// image pixel.
				int scaleX = imageRect.Width / width;
				int scaleY = imageRect.Height / height;

				Size imgPreferredSize = new Size( scaleX, scaleY );
				Rectangle pixelRect = new Rectangle( imageRect.Location, imgPreferredSize );

				// When the image area equals the image size, the image is drawn at scale 1 as is.
				if ( imageRect.Size == img.Size )
				{
					e.Graphics.DrawImage( img, imageRect, 0, 0, width, height, GraphicsUnit.Pixel );
					return;
				}
				else
				{
					// 32bpp ARGB bitmaps are painted one magnified pixel at a time. Only cells
					// that meet the clip rectangle are read and filled, and cells whose color
					// equals Color.Transparent are left to the background.
					if ( img is Bitmap &&
						img.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb )
					{
						Bitmap bitmap = img as Bitmap;
						SolidBrush sb = new SolidBrush( Color.Transparent );

						for ( int i = 0; i < height; i++ )
						{
							pixelRect.Y = ( i * scaleY ) + imageRect.Y;
							pixelRect.X = imageRect.X;

							for ( int j = 0; j < width; j++ )
							{
								if ( e.ClipRectangle.IntersectsWith( pixelRect ) )
								{
									Color pixel = bitmap.GetPixel( j, i );
									if ( pixel != Color.Transparent )
									{
										sb.Color = Utilities.GetNonSystemColor( pixel );
										e.Graphics.FillRectangle( sb, pixelRect );
									}
								}

								pixelRect.X += scaleX;
							}
						}

						sb.Dispose();
					}
					else
					{
						// Nearest-neighbor interpolation with half-pixel offset keeps every source
						// pixel a sharp block instead of blending it with its neighbors.
						e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
						e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
						e.Graphics.SmoothingMode = SmoothingMode.None;
						e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
						e.Graphics.DrawImage( image, imageRect.Left, imageRect.Top, imageRect.Width, imageRect.Height );
					}
				}
				
				if ( this.drawGrid )
				{
					// Only draw the grid if there's more than 2 - i.e. because of
					// selection we'll already have a pattern for magnifications of 1,2.
					//
					if (scaleX > 2 && scaleY > 2 && imageRect.Width % scaleX == 0 && imageRect.Height % scaleY == 0)
					{
						// reposition the drawing surface under the area being drawn
						e.Graphics.TranslateTransform( imageRect.Left, imageRect.Top );
						// reset the rectangle offset
						imageRect.Offset( -imageRect.Left, -imageRect.Top );
						// The cell size is the magnification, so each grid cell covers one image
						// pixel.
						ControlPaint.DrawGrid( e.Graphics, imageRect, imgPreferredSize, Color.Transparent );
					}
				}
			}
			else
			{
				e.Graphics.DrawImage( img, imageRect, 0, 0, width, height, GraphicsUnit.Pixel );
			}
		}

		#endregion // OnPaint

		#endregion // Private Methods

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
			// While set, BorderStyle only stores its value and PerformAutoSize does nothing.
			this.initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			this.initializing = false;
			// Applies the size that the properties set during initialization call for.
			this.PerformAutoSize();
		}

		#endregion
	}

	#endregion // ImagePreview class
}
