/*
 * Builds a Region covering every pixel whose RGB differs from a key colour; alpha is ignored
 * throughout. Each row is scanned for runs of non-matching pixels, and each run is unioned into
 * the region as a one-pixel-high rectangle. 24- and 32-bit RGB bitmaps have their bits locked and
 * copied into a byte array for direct reads. Every other format goes through GetPixel with the
 * same run logic.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
    /// <summary>
    /// Creates a Region object based on a bitmap.
    /// </summary>
    public class ImageManager
    {
        /// <summary>
        /// Locks the bitmap's bits on construction and unlocks them on Dispose, so it belongs in a
        /// using block. Dispose clears the bitmap field, so a second call does nothing.
        /// </summary>
        private class InteropBitmapData : IDisposable
        {
            private int pixelSize = 0;

            internal InteropBitmapData(Bitmap bitmap) :
                this(bitmap, ImageLockMode.ReadOnly, bitmap.PixelFormat)
            {
            }
            private Bitmap         bitmap = null;
            private BitmapData     bitmapData = null;
            private IntPtr         baseAddress = IntPtr.Zero;
            private int            rowWidth = 0;
            internal InteropBitmapData( Bitmap bitmap, ImageLockMode lockMode, PixelFormat pixelFormat)
            {
                this.bitmap = bitmap;
                GraphicsUnit pixelUnit = GraphicsUnit.Pixel;
                // GetBounds returns floats, and Ceiling turns them into the whole-pixel rectangle
                // that LockBits needs.
                Rectangle boundsRect = Rectangle.Ceiling(bitmap.GetBounds(ref pixelUnit));
                bitmapData = this.bitmap.LockBits(boundsRect, lockMode, pixelFormat);
                this.baseAddress = bitmapData.Scan0;
                this.rowWidth = bitmapData.Stride;
                // Bits per pixel divided by 8 gives the byte step per pixel: 3 for 24-bit formats,
                // 4 for 32-bit.
                this.pixelSize = Image.GetPixelFormatSize(bitmapData.PixelFormat) / 8;
            }
            internal IntPtr BaseImageAddress
            {
                get {return baseAddress;}
            }
            internal int ImageRowWidth
            {
                get{return rowWidth;}
            }
            internal int PixelSize
            {
                get {return pixelSize;}
            }

            #region IDisposable Members

            void IDisposable.Dispose()
            {
                if (bitmap != null)
                {
                    bitmap.UnlockBits(bitmapData);
                    bitmap = null;
                    bitmapData = null;
                }
            }

            #endregion

        }
        /// <summary>
        /// The constructor is private because only the static members are used.
        /// </summary>
        private ImageManager(){}

        /// <summary>
        /// Creates a Region object based on a bitmap that will have a transparent 
        /// color anywhere the transparent color is encountered in the bitmap.
        /// </summary>
        /// <param name="bitmap">The image to examine.</param>
        /// <param name="transparentColor">The color that represents transparency in the bitmap.</param>
        public static Region CreateBitmapRegion(Bitmap bitmap, Color transparentColor)
        {
            if (bitmap == null)
                throw new ArgumentNullException("bitmap", "A valid 'Bitmap' instance must be specified.");

            // In these formats each pixel stores blue, green and red in its first three bytes,
            // which is the layout the byte-array path reads.
            if (((Image)bitmap).PixelFormat == PixelFormat.Format24bppRgb
                || ((Image)bitmap).PixelFormat == PixelFormat.Format32bppArgb
                || ((Image)bitmap).PixelFormat == PixelFormat.Format32bppRgb)
            {
                return CreateBitmapRegionInterop(bitmap, transparentColor);
            }

            return CreateBitmapRegionSimple(bitmap, transparentColor);
        }
        private static Region CreateBitmapRegionInterop(Bitmap bitmap, Color transparentColor)
        {

            int                 height      = bitmap.Height;
            int                 width       = bitmap.Width;
            Rectangle           rect        = Rectangle.Empty;
            // Rebuilding the colour from R, G and B drops the caller's alpha.
            Color               _keyColor   = Color.FromArgb(transparentColor.R, transparentColor.G, transparentColor.B);
            // last == true means the previous pixel matched the key colour, so no opaque run is
            // open.
            bool                last        = true;
            Region              r           = new Region();
            r.MakeEmpty();
            rect.Height = 1;
            using (ImageManager.InteropBitmapData bitmapData = new ImageManager.InteropBitmapData(bitmap))
            {
                int     imageRowWidth       = bitmapData.ImageRowWidth;
                int     pixelSize           = bitmapData.PixelSize;
                // Rows are laid out Stride bytes apart, and Stride can include padding. A row
                // therefore starts at y * Stride, not y * width * pixelSize.
                byte[] localImageArray  = new byte[height * imageRowWidth]; 


                IntPtr baseImageAddress = bitmapData.BaseImageAddress;
                System.Runtime.InteropServices.Marshal.Copy(baseImageAddress, localImageArray, 0, imageRowWidth * height);

                for (int y = 0; y < height; y++)
                {
                    // Each row starts as if a matching pixel came before, so an opaque pixel at x
                    // = 0 opens a run.
                    last = true;
                    int yIndex = y * imageRowWidth; 
                    for (int x = 0; x < width; x++)
                    {
                        // Reads bytes +2, +1 and +0 as red, green and blue.
                        bool _currentMatch = _keyColor.R == localImageArray[yIndex + 2] && 
                            _keyColor.G == localImageArray[yIndex + 1]     &&
                            _keyColor.B == localImageArray[yIndex];
                        yIndex = yIndex + pixelSize;
                        // Example row key, A, A, key: at x = 1 a run opens with X = 1, and at x =
                        // 3 it closes with Width = 3 - 1 = 2, giving rectangle (1, y, 2, 1).
                        if (_currentMatch != last)
                        {
                            if (!_currentMatch)
                            {
                                rect.X = x;
                                rect.Y = y;
                            }
                            else
                            {
                                rect.Width = x - rect.X;
                                r.Union(rect);
                            }
                            last = _currentMatch;
                        }
                    }
                    // A run still open at the row end is closed there. With width 4 and a run
                    // starting at x = 2, Width = 2.
                    if (!last)  
                    {
                        rect.Width = width - rect.X;
                        r.Union(rect);
                    }
                }
                if (last && rect.Width > 0)
                    r.Union(rect);

                return r;
            }
        }
        /// <summary>
        /// Same run-building algorithm, but reads pixels through GetPixel, so it works for any
        /// pixel format the bitmap supports.
        /// </summary>
        private static Region CreateBitmapRegionSimple(Bitmap bitmap, Color transparentColor)
        {
            int                 height      = bitmap.Height;
            int                 width       = bitmap.Width;
            Rectangle           rect        = Rectangle.Empty;
            Color               keyColor    = Color.FromArgb(transparentColor.R, transparentColor.G, transparentColor.B);
            bool                last        = true;
            Region              r           = new Region();
            r.MakeEmpty();
            rect.Height = 1;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color pixel = bitmap.GetPixel(x,y);
                    bool _currentMatch = pixel.R == keyColor.R && 
                        pixel.G == keyColor.G &&
                        pixel.B == keyColor.B;
                    if (_currentMatch != last)
                    {
                        if (!_currentMatch)
                        {
                            rect.X = x;
                            rect.Y = y;
                        }
                        else
                        {
                            rect.Width = x - rect.X;
                            r.Union(rect);
                        }
                        last = _currentMatch;
                    }
                }
                if (!last)  
                {
                    rect.Width = width - rect.X;
                    r.Union(rect);
                }
                // Resets the state at each row end, so a run never continues onto the next row.
                last = true;
            }
            if (rect.Width > 0)
                r.Union(rect);
            return r;
        }
    }
}
