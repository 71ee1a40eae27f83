using System;
using System.Collections;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;

namespace Infragistics.Win
{
	#region ImageRegion class

    /// <summary>
    /// A <see cref="Region"/> instance based on an <see cref="Image"/>.
    /// </summary>
	public class ImageRegion : DisposableObject
    {
		#region Private Members

		/// <summary>
		/// Cached result, built lazily by the Region getter and disposed and nulled whenever the
		/// image, transparent color or shape size changes.
		/// </summary>
		private Region region;
		private Image  shapeImage;
		/// <summary>
		/// Color.Empty means the bottom-left pixel of the image decides which color is transparent.
		/// </summary>
		private Color  transparentColor = Color.Empty;
		/// <summary>
		/// Size.Empty means the image's own size is used. A size with exactly one zero dimension,
		/// such as 0x10, is not Empty and produces no region.
		/// </summary>
		private Size   shapeSize;

		// Array list of 1 pixel border region information.
		// 
		private ArrayList borderRegions;

		#endregion //Private Members

		#region Delegate Declarations

        /// <summary>
        /// Invoked when the <see cref="Region"/> instance is recreated.
        /// </summary>
		public EventHandler RegionCreated;

        /// <summary>
        /// Invoked when the <see cref="Region"/> instance is destroyed.
        /// </summary>
		public EventHandler RegionDestroyed;

		#endregion //Delegate Declarations

		#region Constructors

        /// <summary>
        /// Initializes a new ImageRegion instance.
        /// </summary>
        /// <param name="image">Image for which a region is create.</param>
        /// <param name="transparentColor">Any pixel that is transparent or has this color is considered a transparent pixel.</param>
        /// <param name="shapeSize">Size the image should be used at. </param>
		public ImageRegion(Image image, Color transparentColor, Size shapeSize)
		{
			this.shapeImage = image;
			this.transparentColor = transparentColor;
			this.shapeSize  = shapeSize;
		}		

        /// <summary>
        /// Initializes a new ImageRegion instance.
        /// </summary>
        /// <param name="image">Image for which a region is create.</param>
        /// <param name="shapeSize">Size the image should be used at. </param>
        public ImageRegion(Image image, Size shapeSize)
			: this(image, Color.Empty, shapeSize)
		{
		}

        /// <summary>
        /// Initializes a new ImageRegion instance.
        /// </summary>
        /// <param name="image">Image for which a region is create.</param>
        /// <param name="transparentColor">Any pixel that is transparent or has this color is considered a transparent pixel. </param>
        public ImageRegion(Image image, Color transparentColor)
			: this(image, transparentColor, Size.Empty)
		{
		}

        /// <summary>
        /// Initializes a new ImageRegion instance.
        /// </summary>
        /// <param name="image">Image for which a region is create.</param>
        public ImageRegion(Image image)
			: this(image, Color.Empty, Size.Empty)
		{
		}

        /// <summary>
        /// Initializes a new ImageRegion instance.
        /// </summary>
        public ImageRegion()
		{
		}

		#endregion //Constructors	
        
		#region Properties

        /// <summary>
        /// Returns the read only Region instance that represents the <see cref="Image"/> instance.
        /// </summary>
        public Region Region
		{
			get 
			{
				this.VerifyNotDisposed();

				// Builds the region on first access. It stays null when no image is set or the
				// shape size has a zero dimension.
				this.VerifyShapeRegion();

				return this.region;
			}
		}

        /// <summary>
        /// Gets or sets the color that is to be considered a transparent color when creating the <see cref="Region"/> instance.
        /// </summary>
        /// <remarks>
        /// <p class="body">If this property is not set, the region will be created using the color of the bottom, left pixel of the <see cref="Image"/> as a basis for determining transparent pixels.</p>
        /// </remarks>
		public Color TransparentColor
		{
			get { return this.transparentColor; }
			set 
			{
				// An equal value returns early, so the cached region and the border regions
				// survive.
				if (value == this.transparentColor)
					return;
				this.transparentColor = value;
				this.DisposeRegion();
			}
		}

        /// <summary>
        /// Gets or sets the size the image is to be used at.
        /// </summary>
        /// <remarks>
        /// <p class="body">If this property is not set or is set to Empty, the <see cref="Image"/> will be used at its default size.</p>
        /// </remarks>
		public Size ShapeSize
		{
			get { return this.shapeSize; }
			set 
			{
				if (value == this.shapeSize)
					return;
				// The range check runs before the field changes, so a rejected value leaves the
				// cached region valid.
				if (value.Width < 0 || value.Height < 0)
					throw new ArgumentOutOfRangeException("value", (object)value, "Width and Height must be at least 0.");
				this.shapeSize = value;
				this.DisposeRegion();
			}
		}

        /// <summary>
        /// Gets or sets the image that will be used to generate a <see cref="System.Drawing.Region"/> instance.
        /// </summary>
		public Image ShapeImage
		{
			get { return this.shapeImage; }
			set 
			{
				if (this.shapeImage == value)
					return;
				// Only the derived regions are released here. The image itself is never disposed
				// by this class and stays owned by the caller.
				this.DisposeRegion();
				this.shapeImage = value;
			}
		}

		#endregion //Properties	
		
		#region Methods

		#region Private

		/// <summary>
		/// RegionDestroyed fires only when a main region existed. Border slots are nulled but the
		/// list keeps its length, so later GetBorderRegion indexes still line up.
		/// </summary>
		private void DisposeRegion()
		{
			if (null != this.region)
			{
				this.region.Dispose();
				this.region = null;
				this.OnRegionDestroyed(EventArgs.Empty);
			}

			if ( null != this.borderRegions )
			{
				for ( int i = 0; i < this.borderRegions.Count; i++ )
				{
					if ( null != this.borderRegions[i] )
					{
						( (Region)this.borderRegions[i] ).Dispose( );
						this.borderRegions[i] = null;
					}
				}
			}
		}

		private void VerifyShapeRegion()
		{
			// if no region has been created, create it
			if (null != this.shapeImage && null == this.region)
				this.CreateShapeRegion();
		}

		private void CreateShapeRegion()
		{
			// make sure any existing region is disposed
			this.DisposeRegion();

			// if no image has been specified or this object has 
			// been disposed, bail out
			if (null == this.shapeImage || this.Disposed)
				return;

			// Size.IsEmpty is true only when both dimensions are 0. A single zero dimension
			// therefore reaches the early return below and leaves the region null.
			Size imgSize = this.shapeSize;

			// if a size was specified and it has a zero dimension...bail...nothing to do
			if (!imgSize.IsEmpty)
			{ 
				if (imgSize.Width == 0 || imgSize.Height == 0)
					return;
			}


			// if no size was specified, use the image size
			if (imgSize.IsEmpty)
				imgSize = this.shapeImage.Size;
			
			// determine what color to use as the transparency of the image
			Bitmap bitmap = this.shapeImage as Bitmap;
			// The fallback color is sampled from the original bitmap before any resize. A
			// non-Bitmap image gets its color from the converted or resized copy made below.
			// Either way, any copy is disposed once the region exists, and the caller's image is
			// not.
			Color  transparentColor = this.transparentColor;

			// if no color was specified and we have a bitmap, use the 
			// color of the bottom left pixel
			if (transparentColor.IsEmpty && bitmap != null)
				transparentColor = bitmap.GetPixel(0, bitmap.Height-1);


			// if a shape size was specified and it differs from the 
			// original image size, resize the image to better match the region
			if (imgSize != this.shapeImage.Size)
				bitmap = ImageRegion.ResizeImage(this.shapeImage, imgSize);
			else
			
			// if we don't have a bitmap yet, create one from the image
			if (bitmap == null)
				bitmap = new Bitmap(this.shapeImage);
				
			// if no transparency color was specified, use the bottom left pixel color 
			if (transparentColor.IsEmpty)
				transparentColor = bitmap.GetPixel(0, bitmap.Height-1); 


			// get the region from the bitmap using the transparency color as
			// the determining factor for transparency
			this.region = ImageManager.CreateBitmapRegion((Bitmap)bitmap, transparentColor);

			// dispose the bitmap is one was created for the purposes of 
			// creating the region 
			if (this.shapeImage != bitmap)
				bitmap.Dispose();

			bitmap = null;

			// notify that the region has been created
			this.OnRegionCreated( EventArgs.Empty );
		}

		/// <summary>
		/// Nearest-neighbor scaling copies source pixels without blending. Pixels that matched the
		/// transparent color still match after scaling, and no mixed edge colors appear.
		/// </summary>
		private static Bitmap ResizeImage(Image original, Size newSize)
		{
			// create a new bitmap using the new size
			Bitmap newImage = new System.Drawing.Bitmap(newSize.Width, newSize.Height);

			// get a graphics instance from the new bitmap
			using (Graphics g = Graphics.FromImage((System.Drawing.Image)newImage))
			{
				g.InterpolationMode = InterpolationMode.NearestNeighbor;

				g.DrawImage(original, new Rectangle(Point.Empty, newSize), 0, 0, original.Width - 1, original.Height - 1, GraphicsUnit.Pixel);	
			}

			// return the new image
			return newImage;
		}

		#endregion //Private

		#region Internal

		// Region functionality so that odd-shaped borders can be created.
		// 
		internal Region GetBorderRegion( byte insetLevel, bool leftTop )
		{
			// Each inset level owns two cache slots: idx = level*2 for the left/top band and idx+1
			// for the other band. For example, level 3 with leftTop false uses slot 7, and the
			// list is padded with nulls up to it.
			this.VerifyNotDisposed( );

			// Reading Region builds the main region if needed. With no image or a zero-sized shape
			// there is no border either.
			if ( null == this.Region )
				return null;

			int idx = insetLevel * 2;

			if ( ! leftTop )
				idx++;

			if ( null == this.borderRegions )
				this.borderRegions = new ArrayList( 4 );

			while ( idx >= this.borderRegions.Count )
				this.borderRegions.Add( null );

			if ( null == this.borderRegions[idx] )
				this.borderRegions[idx] = this.CreateRegion( - insetLevel, leftTop );

			return this.borderRegions[idx] as Region;
		}

		#endregion //Internal

        /// <summary>
        /// Invoked when object is disposed.
        /// </summary>
		protected override void OnDispose()
		{
			this.DisposeRegion();
		}

		#region Events

		#region OnRegionCreated

		/// <summary>
		/// Invokes the <see cref="RegionCreated"/> method.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnRegionCreated(EventArgs e)
		{
			if (null != this.RegionCreated)
				this.RegionCreated(this, e);
		}

		#endregion //OnRegionCreated

		#region OnRegionDestroyed

		/// <summary>
		/// Invokes the <see cref="RegionDestroyed"/> method.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnRegionDestroyed(EventArgs e)
		{
			if (null != this.RegionDestroyed)
				this.RegionDestroyed(this, e);
		}

		#endregion //OnRegionDestroyed


		#endregion //Events

        #region CreateRegion

            // Creates a region that can be used for painting borders.
            //
        private Region CreateRegion(int initialAdjustment, bool upperLeft)
        {
            // The cached main region is cloned so it is never altered. The returned region belongs
            // to the borderRegions cache.
            Region rgn = this.Region.Clone();

            if (initialAdjustment != 0)
                DrawUtility.AdjustRegion(rgn, initialAdjustment);

            // create a clone so we can subtract it
            using (Region clone = rgn.Clone())
            {
                // adjust the region so that the outter 1 pixel is not apart of the region
                DrawUtility.AdjustRegion(rgn,
                    -1, 
                    upperLeft, upperLeft, !upperLeft, !upperLeft);

                // complement it with the original region. this will 
                // cause the region to only be the border
                rgn.Complement(clone);
            }

            // After Complement, rgn holds the part of the clone outside the shrunken region. That
            // is the one-pixel band that AdjustRegion trimmed on the sides selected by upperLeft.
            return rgn;
        }
        #endregion //CreateRegion
		#endregion //Methods
    }

	#endregion // ImageRegion class
}
