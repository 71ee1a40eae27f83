#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Infragistics.Shared;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Text;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Gdip = System.Drawing.Graphics;
using GdipMatrix = System.Drawing.Drawing2D.Matrix;
using GdipRect = System.Drawing.Rectangle;

#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// DrawCache provides correct consistant drawing, speed and caching functionality
	/// </summary>
	public sealed class DrawCache
		:
		IDisposable
	{
		#region Pen types

		/// <summary>
		/// Internal for the most part
		/// </summary>
		public enum PenType
		{
			/// <summary>
			/// Regular pen
			/// </summary>
			Solid,

			/// <summary>
			/// Dashed pen
			/// </summary>
			Dashed,

			/// <summary>
			/// Dotted pen
			/// </summary>
			Dotted,

			/// <summary>
			/// A light color for 3d border frames (in HSL settings)
			/// </summary>
			Light,

			/// <summary>
			/// A lighter color for 3d border frames (in HSL settings)
			/// </summary>
			LightLight,

			/// <summary>
			/// A dark color for 3d border frames (in HSL settings)
			/// </summary>
			Dark,

			/// <summary>
			/// A darker color for 3d border frames (in HSL settings)
			/// </summary>
			DarkDark,

			/// <summary>
			/// System control color pen. Used for control buttons
			/// </summary>
			Control,
		
			/// <summary>
			/// System control light color pen. Used for control buttons
			/// </summary>
			ControlLight,

			/// <summary>
			/// System control light light color pen. Used for control buttons
			/// </summary>
			ControlLightLight,

			/// <summary>
			/// System control dark color pen. Used for control buttons
			/// </summary>
			ControlDark,

			/// <summary>
			/// System control dark dark color pen. Used for control buttons
			/// </summary>
			ControlDarkDark,

			/// <summary>
			/// The color darkened by 10 percent.
			/// </summary>
			Border10,

			/// <summary>
			/// The color's dark dark shade lightened by 10 percent toward the color.
			/// </summary>
			Border10DarkColor,

			/// <summary>
			/// The color darkened by 25 percent.
			/// </summary>
			Border25,

			/// <summary>
			/// The color's dark dark shade lightened by 25 percent toward the color.
			/// </summary>
			Border25DarkColor,

			/// <summary>
			/// The color darkened by 50 percent.
			/// </summary>
			Border50,

			/// <summary>
			/// The color's dark dark shade lightened by 50 percent toward the color.
			/// </summary>
			Border50DarkColor,

			/// <summary>
			/// Half way between the color and its dark shade.
			/// </summary>
			Mid,

			/// <summary>
			/// The face of a 3D border of the base color.
			/// </summary>
			Border3DBaseButtonFace,

			/// <summary>
			/// The system button face, for a 3D border whose base is the control color.
			/// </summary>
			Border3DBaseButtonFaceNoDash,

			/// <summary>
			/// The shadow of a 3D border of the base color.
			/// </summary>
			Border3DBaseButtonShadow,

			/// <summary>
			/// The system button shadow, for a 3D border whose base is the control color.
			/// </summary>
			Border3DBaseButtonShadowNoDash,

			/// <summary>
			/// The highlight of a 3D border of the base color.
			/// </summary>
			Border3DBaseControl,

			/// <summary>
			/// The system highlight, for a 3D border whose base is the control color.
			/// </summary>
			Border3DBaseControlNoDash,

			/// <summary>
			/// The frame (darkest line) of a 3D border of the base color.
			/// </summary>
			Border3DBaseWindowFrame,

			/// <summary>
			/// The system window frame, for a 3D border whose base is the control color.
			/// </summary>
			Border3DBaseWindowFrameNoDash,

			/// <summary>
			/// The system control color, for a flat border of the control color.
			/// </summary>
			BorderControlNoDash,

			/// <summary>
			/// A flat border of the color.
			/// </summary>
			BorderWithPattern,
		}

		#endregion Pen types

		bool isPrint;
		static bool OSVersionChecked = false;
        static bool isAlphaBlendingPossible = true;
		bool isAlphaBlendingSupported;
		bool disposed = false;
		bool graphicsInitialized = false;

		bool doubleBuffer;
		GdipRect invalidArea;
		GdipRect overallArea;

		Gdip graphics;
		Graphics doubleBufferGraphics = null;
		Bitmap doubleBufferBitmap = null;

		Font font = null;
		Font fontBaseScaled = null;
		Font fontBase = null;

		float fontScalingFactor = 0;

		Hashtable stringFormats = null;
		StringFormat lastStringFormat = null;

		UIElement mainElement = null;

		NativeMemoryDCData consolidatedDC;
		NativeMemoryDCData stagingDC;
		StagingContext stagingContext;

		/// <summary>Stores the current background brush color</summary>
		Color backBrushColor;

		/// <summary>Stores the current text brush color</summary>
		Color textBrushColor;

		Color hatchBrushColor1;
		Color hatchBrushColor2;

		HatchStyle hatchStyle;
		HatchBrush hatchBrush;

		/// <summary>Stores the current background brush</summary>
		Brush backBrush;

		/// <summary>Stores the current text brush</summary>
		Brush textBrush;

		/// <summary>Stores the cached pens, one per pen type</summary>
		Pen[] pen;

		/// <summary>
		/// The pen and penColor arrays are sized from the enum, whose members have no explicit
		/// values, so each PenType indexes its own slot.
		/// </summary>
		readonly int MaxPenTypes = Enum.GetValues( typeof( PenType ) ).Length;

		/// <summary>Stores the colors of the cached pens</summary>
		Color[] penColor;

		/// <summary>
		/// Stores the alpha blending style.
		/// </summary>
		AlphaBlendMode alphaBlendMode;

		/// <summary>
		/// Cached so we can avoid redundant code.
		/// </summary>
		private uint lastStringFormatHash;

		#region Constructor

		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="element"></param>
		/// <param name="isAlphaBlendingSupported"></param>
		/// <param name="doubleBuffer"></param>
		public DrawCache( Graphics graphics, UIElement element, bool isAlphaBlendingSupported, bool doubleBuffer )
			: this( graphics, element, isAlphaBlendingSupported ? AlphaBlendMode.Standard : AlphaBlendMode.Disabled, doubleBuffer )
		{
		}

		/// <summary>
		/// Public constructor that takes the alpha blend mode
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="element"></param>
		/// <param name="alphaBlendMode"></param>
		/// <param name="doubleBuffer"></param>
		public DrawCache( Graphics graphics, UIElement element, AlphaBlendMode alphaBlendMode, bool doubleBuffer )
		{
            // element must be non-null, since its ControlElement is read below. Printing turns
            // alpha blending off whatever mode is passed.
            this.mainElement = element;

			this.isPrint = element.ControlElement.IsPrint;
            this.doubleBuffer = doubleBuffer;

			this.isAlphaBlendingSupported = alphaBlendMode != AlphaBlendMode.Disabled && !this.isPrint;
            this.alphaBlendMode = alphaBlendMode;

			this.graphics = graphics;

			// The double buffer is created on demand in InitializeGraphics.
			//
			this.doubleBufferGraphics = null;
			this.doubleBufferBitmap = null;

			backBrushColor		= Color.Empty;
			textBrushColor		= Color.Empty;

			this.backBrush		= null;
			this.textBrush		= null;
			this.hatchBrush		= null;
			this.font			= null;
			this.pen = new Pen[ this.MaxPenTypes ];
			this.penColor = new Color[ this.MaxPenTypes ];

			this.consolidatedDC = new NativeMemoryDCData();
			this.stagingDC = new NativeMemoryDCData();
			// A default StagingContext reads as uncommitted. Marking it committed keeps the first
			// GetGraphics from treating an empty context as pending work.
			this.stagingContext.Committed = true;
			
			// Increment the drawCacheCount so we don't dispose off main graphics
			//
			DrawUtility.BeginGraphicsCaching();
		}

		#endregion Constructor

		#region Destructor

		/// <summary>
		/// Destructor
		/// </summary>
		~DrawCache()
		{
			// Only the native memory DCs are released here. Flushing and the shared
			// graphics caching state are handled by Dispose.
			//
			if ( ! this.disposed )
			{
				this.disposed = true;
				this.DisposeNativeMemoryDC( ref this.consolidatedDC );
				this.DisposeNativeMemoryDC( ref this.stagingDC );
			}
		}

		#endregion Destructor

		#region Dispose

		/// <summary>
		/// IDisposable implmentation
		/// </summary>
		public void Dispose()
		{
			this.FreeState();
			GC.SuppressFinalize( this );
		}

		#endregion Dispose

		#region FreeState

		/// <summary>
		/// Frees the state
		/// </summary>
		private void FreeState()
		{
			// Don't flush the graphics if DrawCache is already disposed.
			// 
			if ( this.disposed )
				return;
			// The flag is set first, so a second Dispose, or the finalizer, does nothing more.
			this.disposed = true;
			
			// Balances BeginGraphicsCaching from the constructor. It runs at most once because of
			// the flag above.
			DrawUtility.EndGraphicsCaching();

			// The flush must come before the buffers and memory DCs are disposed, since they hold
			// drawing that has not reached the main graphics yet.
			this.FlushCachedGraphics();

			if ( null != this.fontBaseScaled )
			{
				this.fontBaseScaled.Dispose( );
				this.fontBaseScaled = null;
			}

			if ( null != this.fontBaseScaled )
			{
				this.fontBaseScaled.Dispose( );
				this.fontBaseScaled = null;
			}

			this.DisposeDoubleBuffer( );

			if ( this.consolidatedDC.hdc != IntPtr.Zero || this.stagingDC.hdc != IntPtr.Zero )
			{
				// Need to assert unmanaged code permission.
				// 
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

				this.DisposeNativeMemoryDC( ref this.consolidatedDC );
				this.DisposeNativeMemoryDC( ref this.stagingDC );
			}

			if ( null != this.font )
			{
				this.font.Dispose();
				this.font = null;
			}

			if ( null != this.backBrush )
			{
				this.backBrush.Dispose();
				this.backBrush = null;
			}

			for ( int i = 0; i < this.MaxPenTypes; i++ )
			{
				if ( null != this.pen[ i ] )
				{
					this.pen[ i ].Dispose();
					this.pen[ i ] = null;
				}
			}

			if ( null != this.textBrush )
			{
				this.textBrush.Dispose();
				this.textBrush = null;
			}

			if ( null != this.hatchBrush )
			{
				this.hatchBrush.Dispose();
				this.hatchBrush = null;
			}

			this.lastStringFormat = null;
			// uint.MaxValue combined with a null lastStringFormat can never satisfy the fast path
			// in GetCachedStringFormat.
			this.lastStringFormatHash = uint.MaxValue;

			if ( null != this.stringFormats )
			{
				foreach ( object item in this.stringFormats.Values )
				{
					// The entries are StringFormats created and owned by this cache.
					if ( item is StringFormat )
						((StringFormat)item).Dispose( );
				}

				this.stringFormats = null;
			}

			if ( null != this.cachedImageResources )
			{
				// The stream had to stay open while its image lived, so it is closed after the
				// image is disposed.
				foreach ( ImageResource imageResource in this.cachedImageResources )
				{
					if ( null != imageResource.image )
						imageResource.image.Dispose( );

					if ( null != imageResource.stream )
						imageResource.stream.Close( );
				}

				this.cachedImageResources = null;
			}
		}

		#endregion FreeState

		#region IsAlphaBlendingSupported

		internal bool IsPrint
		{
			get
			{
				return this.isPrint;
			}
		}

		/// <summary>
		/// This flag is process-wide. The OS check runs once, and InitializeStagingGraphics can
		/// clear the flag for good after a failed trial blend. Win32NT below version 5.0, Win32S,
		/// Unix and MacOSX never alpha blend.
		/// </summary>
		internal static bool IsAlphaBlendingPossible
		{
			get
			{
				if ( isAlphaBlendingPossible && !DrawCache.OSVersionChecked )
				{
					DrawCache.OSVersionChecked = true;

					switch ( Environment.OSVersion.Platform )
					{
						case PlatformID.Win32NT:
							// Alpha blending is not supported on WinNT 4.
							// 
							if ( Environment.OSVersion.Version < new Version( 5, 0 ) )
								isAlphaBlendingPossible = false;
							break;

						case PlatformID.Win32S:
						case PlatformID.Unix:
						case PlatformID.MacOSX:
							isAlphaBlendingPossible = false;
							break;
					}
				}

				return isAlphaBlendingPossible;
			}
		}

		/// <summary>
		/// Once this is false for an instance it never becomes true again. Printing, Disabled mode,
		/// a failed memory DC or the process-wide flag all clear it.
		/// </summary>
		internal bool IsAlphaBlendingSupported
		{
			get
			{
				if ( this.isAlphaBlendingSupported )
				{
					// Only check the OS version here. Alpha blending may still be supported
					// in case of win98 if system doesn't support a deeper color depth. We take
					// care of that in InitializeAlphaBlendGraphics method.
					//

					this.isAlphaBlendingSupported = DrawCache.IsAlphaBlendingPossible;
				}

				return this.isAlphaBlendingSupported;
			}
		}

		#endregion IsAlphaBlendingSupported

		#region GetNativeDC

		/// <summary>
		/// Returns the HDC behind drawParams.Graphics only when that graphics is one of this
		/// cache's memory DCs. For the caller's graphics or the double buffer it returns
		/// IntPtr.Zero.
		/// </summary>
		internal IntPtr GetNativeDC( ref UIElementDrawParams drawParams )
		{
			Graphics gr = drawParams.Graphics;
			if ( gr == this.consolidatedDC.graphics )
				return this.consolidatedDC.hdc;
			else if ( gr == this.stagingDC.graphics )
				return this.stagingDC.hdc;
			
			return IntPtr.Zero;
		}

		#endregion // GetNativeDC

		#region GetBaseFont

		/// <summary>
		/// At a page scale of 1 the control's own font is returned, and it must not be disposed
		/// here. Otherwise one scaled copy is kept and rebuilt when the scale or the control's font
		/// instance changes. Example: an 8.25 point font at PageScale 2 becomes 16.5 points.
		/// </summary>
		private Font GetBaseFont( ref UIElementDrawParams drawParams )
		{
            Font ctlFont = drawParams.ControlElement.Control.Font;

			// If graphics page scale is 1.0, we can optimize and return the base font as is.
			// 
			if ( 1.0f == this.graphics.PageScale )
				return ctlFont;

			// Instead of creating a new font all the time, cache the scaled font and
			// re-use it until either the scaling factor or the font changes.
			// 
			if ( null != this.fontBaseScaled && this.fontScalingFactor == this.graphics.PageScale && this.fontBase == ctlFont )
				return this.fontBaseScaled;
			
			// Dispose the old font.
			//
			if ( null != this.fontBaseScaled )
				this.fontBaseScaled.Dispose( );

			// Remember the fonts we used.
			//
			this.fontBase = ctlFont;
			this.fontScalingFactor = this.graphics.PageScale;

			// Create a new font based on the page scale.
			//
			this.fontBaseScaled = new Font( ctlFont.Name,
				ctlFont.SizeInPoints * this.fontScalingFactor,
				ctlFont.Style, GraphicsUnit.Point );
			return this.fontBaseScaled;
		}

		#endregion // GetBaseFont

		#region GetFont

		/// <summary>
		/// Only one appearance font is cached. A request for a different font disposes the previous
		/// one, so a returned font stays valid only until the next GetFont call that needs another
		/// font. If CreateFont yields null, the base font is used.
		/// </summary>
		internal Font GetFont( ref UIElementDrawParams drawParams )
		{
			Font baseFont = this.GetBaseFont( ref drawParams );

			if ( ! drawParams.AppearanceData.HasFontData )
				return baseFont;

			if ( null != font )
			{
				// Use IsSameFont to determine if the fonts are the same.
				//
				if ( drawParams.AppearanceData.FontData
					.IsSameFont( baseFont, font, this.graphics.PageScale ) )
					return this.font;

				font.Dispose();
			}

			this.font = drawParams.AppearanceData.CreateFont( baseFont, this.graphics.PageScale );

			return null == this.font ? baseFont : this.font;
		}

		#endregion GetFont

		#region GetGraphics

		/// <summary>
		/// Precedence is the consolidated memory DC, then the double buffer, then the caller's
		/// graphics. At most one of the first two exists, since InitializeGraphics returns as soon
		/// as the memory DC is set up.
		/// </summary>
		private Gdip MainGraphics
		{
			get
			{
				if ( null != this.consolidatedDC.graphics )
					return this.consolidatedDC.graphics;

				if ( null != this.doubleBufferGraphics )
					return this.doubleBufferGraphics;

				return this.graphics;
			}
		}

		/// <summary>
		/// Builds a memory DC with a DIB section that spans from overallArea's origin to
		/// invalidArea's bottom-right, plus a Graphics whose transform maps world coordinates into
		/// it. Example: overallArea at (10,20) and invalidArea (30,40,50,60) give a 70x80 bitmap,
		/// and world (30,40) lands at pixel (20,20). On any failure data.graphics stays null, and
		/// the callers release whatever handles were made.
		/// </summary>
		private void CreateNativeMemoryDC( IntPtr hdcGraphics, ref NativeMemoryDCData data )
		{
			// Create staging DC for alpha blending
			//
			int width  = this.invalidArea.Right  - this.overallArea.Left;
			int height = this.invalidArea.Bottom - this.overallArea.Top;

			data.graphics = null;

			try
			{
				// Create a memory DC
				//
				data.hdc = NativeWindowMethods.CreateCompatibleDC( IntPtr.Zero );

				if ( IntPtr.Zero != data.hdc )
				{
					data.hbitmap = NativeWindowMethods.CreateDibSection( data.hdc, width, height, null );

					if ( IntPtr.Zero != data.hbitmap )
					{
						// Select the memory bitmap into the DC for drawing
						//
						data.hbitmapOld = NativeWindowMethods.SelectObject( data.hdc, data.hbitmap );

						// This Graphics wraps the DC, so DisposeNativeMemoryDC disposes it before
						// the DC is deleted.
						data.graphics = Graphics.FromHdcInternal( data.hdc );
						
						// At a zero origin, bitmap pixels and world coordinates already coincide,
						// so no transform is set.
						if ( 0 != this.overallArea.Left || 0 != this.overallArea.Top )
						{
							GdipMatrix matrix = new GdipMatrix( 1, 0, 0, 1, -this.overallArea.Left, -this.overallArea.Top );
							data.graphics.Transform			= matrix;
							matrix.Dispose( );
							data.graphics.RenderingOrigin	= new Point( this.overallArea.Left, this.overallArea.Top );
						}
					}
				}
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Initializes the graphics.
		/// </summary>
		/// <param name="drawParams"></param>
		private void InitializeGraphics( ref UIElementDrawParams drawParams )
		{
			// Don't initialize the graphics if it has already been initialized.
			// 
			if ( this.graphicsInitialized )
				return;
			// The flag is set before any work, so a failed setup is not retried on every
			// GetGraphics call. The fallbacks below fix the surface for the rest of this
			// DrawCache's life.
			this.graphicsInitialized = true;

			// Printing always draws straight onto the given graphics.
			if ( this.IsPrint )
				return;

			// We should try to avoid double buffering as much as possible. So if
			// all conditions are right then try and use alpha blend, else use double
			// buffering. 
			//
			if ( this.AlphaBlendMode == AlphaBlendMode.Standard || drawParams.UsesThemes )
			{
				// Optimized mode without themes skips the memory DC and goes straight to double
				// buffering. The assert covers the unmanaged GDI calls. Any failure leaves
				// consolidatedDC.graphics null.
				try
				{
					new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();
					this.InitializeAlphaBlendGraphics();
					CodeAccessPermission.RevertAssert();
				}
				catch { }

				// If the background cannot be laid down, the memory DC is dropped and double
				// buffering is tried instead.
				if ( null != this.consolidatedDC.graphics && ! this.InitializeGraphicsBackground( ref drawParams, this.consolidatedDC.graphics ) )
					this.DisposeNativeMemoryDC( ref this.consolidatedDC );
				
				if ( null != this.consolidatedDC.graphics )
					return;
				else
					// Set isAlphaBlendingSupported to false, so next time
					// it doesn't create the system memory device context.
					// 
					this.isAlphaBlendingSupported = false;
			}

			// Without double buffering, MainGraphics falls back to the caller's graphics.
			if ( ! this.doubleBuffer )
				return;

			// Initialize the double buffering.
			//
			try
			{
				// Sized and offset like the memory DC: from overallArea's origin to invalidArea's
				// bottom-right.
				this.doubleBufferBitmap = new Bitmap( invalidArea.Right - overallArea.Left, invalidArea.Bottom - overallArea.Top, graphics );
				this.doubleBufferGraphics = Gdip.FromImage( this.doubleBufferBitmap );

				// Order matters below. The background is filled while the new graphics has no
				// clip, and only then is the main clip copied, so later drawing stays inside it.
				GdipMatrix matrix = new GdipMatrix( 1, 0, 0, 1, -( overallArea.Left ), -( overallArea.Top ) );
				this.doubleBufferGraphics.Transform			= matrix;
				matrix.Dispose( );

				// Draw the back ground of the control here.
				//
				this.InitializeGraphicsBackground( ref drawParams, this.doubleBufferGraphics );
				// Make sure to set the clip region so we don't paint on top of the elements outside
				// the clip rect.
				// 
				this.CopyClipRegion( this.doubleBufferGraphics, this.graphics );
				this.doubleBufferGraphics.RenderingOrigin	= new System.Drawing.Point( this.overallArea.Left, this.overallArea.Top );
			}
			catch ( Exception )
			{
				// A failed double buffer is discarded entirely, so MainGraphics returns the
				// caller's graphics.
				this.DisposeDoubleBuffer( );
			}
		}

		/// <summary>
		/// Lays down what should show behind the control on g. That is the main graphics' pixels
		/// when the control's back color is translucent, otherwise the parent's back color,
		/// otherwise drawParams.BackBrush. Any exception returns false so the caller can drop the
		/// surface.
		/// </summary>
		private bool InitializeGraphicsBackground( ref UIElementDrawParams drawParams, Graphics g )
		{
			Brush brush = null;

			try
			{
				// If the main element is a control element and the control's back color is not
				// opaque, copy the bits from the main graphics object onto the graphics object
				// we want to draw on.
				if ( this.mainElement is ControlUIElementBase
					&& null != drawParams.ControlElement
					&& null != drawParams.ControlElement.Control )
				{
					if ( drawParams.ControlElement.Control.BackColor.A < 255 )
					{
						GdipRect dstRect = this.invalidArea;
						GdipRect srcRect = this.invalidArea;
						Point[] points = new Point[] { srcRect.Location };
						// Only the source location is converted to device space of the main
						// graphics. The destination keeps world coordinates, which g's own
						// transform offsets.
						this.graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );
						srcRect.Location = points[0];

						Utilities.CopyGraphics( g, dstRect.Location, this.graphics, srcRect );

						return true;
					}
				}

                // This local shadows the backBrushColor field, and the field is left untouched.
                Color backBrushColor = Color.Empty;
                try
                {
                    // The assert covers reading the parent control. A SecurityException leaves the
                    // color empty, and the back brush from drawParams is used.
                    UIPermission uiPermission = new System.Security.Permissions.UIPermission( UIPermissionWindow.AllWindows );
                    uiPermission.Assert( );

                    if( drawParams.ControlElement.Control != null && drawParams.ControlElement.Control.Parent != null )
                        backBrushColor = drawParams.ControlElement.Control.Parent.BackColor;
                }
                catch (SecurityException)
                {
                }

				// If the back color is empty then use the draw params' back brush.
				//
                if ( backBrushColor == Color.Empty )
                {
                    g.FillRectangle( drawParams.BackBrush, invalidArea );
                }
                else
                {
					// This uses a brush of its own rather than the cached back brush, and it is
					// disposed in the finally block.
					brush = CreateBrush( backBrushColor );
					g.FillRectangle( brush, invalidArea );
				}

				// Everything went fine.
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if ( null != brush )
					brush.Dispose( );
			}
		}

		/// <summary>
		/// Creates the consolidated memory DC. A failure, or a reported depth of 8 bits or less,
		/// leaves consolidatedDC empty so InitializeGraphics falls back. The main HDC is released
		/// on every path, including after an exception.
		/// </summary>
		private void InitializeAlphaBlendGraphics( )
		{
            IntPtr hdcGraphics = IntPtr.Zero;

			try
			{
				// Get the graphics HDC
				//
                hdcGraphics = graphics.GetHdc( );

				if ( IntPtr.Zero != hdcGraphics )
				{
					// Create main staging DC for alpha blending
					//
					this.CreateNativeMemoryDC( hdcGraphics, ref this.consolidatedDC );

					// Could not create graphics, dispose off the native memory DC as well.
					//
					if ( null == this.consolidatedDC.graphics )
						this.DisposeNativeMemoryDC( ref this.consolidatedDC );
					// If the color depth is too low for alpha blending then we have
					// to fall back to double buffering. Check the graphics
					// bit depth and dispose off the native memory DC.
					//
					else if ( NativeWindowMethods.GetDeviceCaps(this.consolidatedDC.hdc, 12) <= 8 )
						this.DisposeNativeMemoryDC( ref this.consolidatedDC );
				}
			}
			catch ( Exception )
			{
				// No success in creating graphics, dispose off the native memory DC.
				//
				this.DisposeNativeMemoryDC( ref this.consolidatedDC );
			}

            // Release the main HDC
			//
			if ( IntPtr.Zero != hdcGraphics )
                graphics.ReleaseHdc( hdcGraphics );
        }

		/// <summary>
		/// A staging DC is created only once a consolidated DC exists, because the staging DC has
		/// nothing else to blend into. A one-pixel trial blend exercises the native call. If it
		/// throws, the static flag turns alpha blending off for every DrawCache in the process. On
		/// any failure this instance stops alpha blending as well.
		/// </summary>
		private void InitializeStagingGraphics( ref UIElementDrawParams drawParams )
		{
			if ( null != this.stagingDC.graphics )
				return;

			if ( this.IsPrint )
				return;

			if ( null == this.consolidatedDC.graphics )
				return;

			IntPtr hdcGraphics = IntPtr.Zero;

			try
			{
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

				// Get the graphics HDC
				//
				hdcGraphics = graphics.GetHdc( );

				if ( IntPtr.Zero != hdcGraphics )
				{
					// Create temp staging DC for alpha blending
					//
					this.CreateNativeMemoryDC( hdcGraphics, ref this.stagingDC );
				}
			}
			catch ( Exception )
			{
				// No success in creating graphics, dispose off the native memory DC.
				//
				this.DisposeNativeMemoryDC( ref this.stagingDC );
			}

			// Release the main HDC
			//
			if ( IntPtr.Zero != hdcGraphics )
				graphics.ReleaseHdc( hdcGraphics );
			
			if ( null != stagingDC.graphics )
			{
				try
				{
					// Test the alpha blend api with a source constant alpha of 100.
					//
					NativeWindowMethods.AlphaBlend( stagingDC.hdc, invalidArea.Left, invalidArea.Top, 1, 1,
						consolidatedDC.hdc,	invalidArea.Left, invalidArea.Top, 1, 1, 
						100 << 16 );
				}
				catch ( Exception )
				{
					Debug.Assert( false, "Managed alpha blend api failed !!" );

					// If the managed alpha blending fails dispose off the graphics.
					// Set the static flag to false in order to prevent all other DrawCache
					// objects from attempting to alpha blend.
					//
					this.DisposeNativeMemoryDC( ref this.stagingDC );
					DrawCache.isAlphaBlendingPossible = false;
				}
			}

			// Operation not successful.
			//
			if ( null == stagingDC.graphics )
			{
				this.isAlphaBlendingSupported = false;
				this.DisposeNativeMemoryDC( ref this.stagingDC );
			}
		}

		/// <summary>
		/// Returns the graphics to be used to perform drawing. Takes into account the alpha blending
		/// settings and uses graphics or staging graphcis released through this method accordingly.
		/// </summary>
		/// <param name="drawParams"></param>
		internal Graphics GetGraphics( ref UIElementDrawParams drawParams )
		{
			// Setup is lazy, so InitAreas can set the areas first. The surfaces are sized from
			// those areas once.
			if ( ! this.graphicsInitialized )
				this.InitializeGraphics( ref drawParams );

			// Optimized mode never uses the staging DC; translucent drawing goes directly onto
			// MainGraphics.
			if ( this.IsPrint || ! this.IsAlphaBlendingSupported || this.AlphaBlendMode == AlphaBlendMode.Optimized )
				return this.MainGraphics;

			// The native blits work on raw HDCs and ignore the Graphics transform, so the context
			// rect is the invalid area shifted by overallArea's origin. With overallArea at
			// (10,20) and invalidArea (30,40,50,60) the rect is (20,20,50,60) in memory-bitmap
			// pixels.
			GdipRect localInvalidRect = new GdipRect( invalidArea.Left - overallArea.Left, invalidArea.Top - overallArea.Top, invalidArea.Width, invalidArea.Height );
			StagingContext newContext = new StagingContext( ref drawParams, localInvalidRect );
			
			// If staging context for the current drawing is not same as before, then
			// commit the old staging area.
			// 
			if ( null != stagingDC.graphics && ! stagingContext.IsCompatible( ref newContext ) )
				this.CommitStagingArea();

			// If the current drawing is fully opaque, then we can do away with
			// alpha blending altogether.
			// 
			if ( newContext.AlphaLevel > 254 )
				return this.MainGraphics;
			
			// Create the staging area when alpha blending is first required.
			//
			if ( null == stagingDC.graphics )
			{
				this.InitializeStagingGraphics( ref drawParams );

				if ( null == stagingDC.graphics )
					return this.MainGraphics;

				// Set the staging Context committed state to true. Initial state.
				//
				stagingContext.Committed = true;
			}

			// If the staging area is not committed then return the same context,
			// since same staging area is still intact (nothing has changed).
			//
			if ( ! stagingContext.Committed )
				return stagingDC.graphics;
			// Alpha blending required past this point.
			//
			else
			{
				// If alpha blending is required then set the new staging context.
				//
				stagingContext = newContext;

				// Without both handles the blend cannot happen, so drawing goes to MainGraphics.
				// CommitStagingArea returns early while the staging handle is zero.
				if ( IntPtr.Zero == stagingDC.hdc || IntPtr.Zero == consolidatedDC.hdc )
					return this.MainGraphics;

				// ---------------------------------------------------------------------
				// Return native graphics where drawing has to occur.
				// ---------------------------------------------------------------------
				//
				return GetNativeGraphics( ref newContext );
				// ---------------------------------------------------------------------
			}
		}

		private Graphics GetNativeGraphics( ref StagingContext newContext )
		{
			// Need to assert unmanaged code permission.
			// 
			new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

			// Optimization: Instead of clearing the whole staging DC, we only copy the area of
			// the newContext.
			//
			GdipRect bounds = newContext.Rect;

			NativeWindowMethods.BitBltApi( stagingDC.hdc, bounds.Left, bounds.Top, bounds.Width, bounds.Height, 
				this.consolidatedDC.hdc, bounds.Left, bounds.Top, 13369376 /* SRCCOPY */ );
			
			CopyClipRegion( stagingDC.graphics, consolidatedDC.graphics );

			return stagingDC.graphics;
		}

		/// <summary>
		/// The Clip getter returns a new Region, so it is disposed after assignment. A failure
		/// leaves the target's clip as it was.
		/// </summary>
		private void CopyClipRegion( Graphics target, Graphics source )
		{
			try
			{
				Region region	= source.Clip;
				target.Clip		= region;

				if ( null != region )
					region.Dispose();
			}
			catch ( Exception )
			{
			}
		}

		#endregion GetGraphics

		#region InitAreas

		/// <summary>
		/// Initializes the areas
		/// </summary>
		/// <param name="overallArea"></param>
		/// <param name="invalidArea"></param>
		internal void InitAreas( GdipRect overallArea, GdipRect invalidArea )
		{
			// The surfaces are sized from these areas when first created. Later calls change only
			// where flushing and staging read and write, not the buffer sizes.
			this.overallArea	= overallArea;
			this.invalidArea	= invalidArea;
		}

		#endregion InitAreas

		#region FlushCachedGraphics

		/// <summary>
		/// Flushes the cached graphics onto the main graphics
		/// </summary>
		private void FlushCachedGraphics()
		{
			// Printing never buffers, so there is nothing to flush. The double buffer is copied
			// from bitmap coordinates (invalid area minus overallArea's origin) to invalidArea on
			// the main graphics.
			if ( this.IsPrint )
				return;

			// Double buffering bitmap
			// 
			if ( null != this.doubleBufferBitmap )
				this.graphics.DrawImage( this.doubleBufferBitmap,
					this.invalidArea,
					this.invalidArea.Left - this.overallArea.Left,
					this.invalidArea.Top - this.overallArea.Top,
					this.invalidArea.Width,
					this.invalidArea.Height, 
					GraphicsUnit.Pixel );
			else
			{
				// When alpha blending add what left over alpha blending area we have to the consolidated.
				//
				this.CommitStagingArea();

				// With no consolidated DC there is nothing to copy. CommitStagingArea above has
				// already folded any pending translucent drawing into it.
				if ( IntPtr.Zero == this.consolidatedDC.hdc )
					return;

				this.FlushNativeCachedGraphics();
			}
		}

		private void FlushNativeCachedGraphics()
		{
			IntPtr hdcGraphics = IntPtr.Zero;
			
			try
			{
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();

                // Since we are using the GDI BitBlt function, we need to first convert the invalid point
                // to the device space of the graphics object.
                //
                Point[] points = new Point[] { this.invalidArea.Location };
                // BitBlt ignores the world transform, so the destination point is converted to
                // device space. The source is read in memory-bitmap coordinates.
                this.graphics.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, points );

                // The HDC is taken only after TransformPoints, because GDI+ calls on a Graphics
                // fail while its HDC is held. It is released in finally.
                hdcGraphics = graphics.GetHdc( );
                
                NativeWindowMethods.BitBltApi( hdcGraphics, points[0].X, points[0].Y,
                    this.invalidArea.Width, this.invalidArea.Height,
                    this.consolidatedDC.hdc,
                    this.invalidArea.Left - this.overallArea.Left,
                    this.invalidArea.Top - this.overallArea.Top,
                    13369376 /* SRCCOPY */ );

			}
			finally
			{
				// Release the hdc.
				//
				if ( IntPtr.Zero != hdcGraphics )
					graphics.ReleaseHdc( hdcGraphics );
			}
		}

		/// <summary>
		/// Commits the staging area.
		/// </summary>
		private void CommitStagingArea()
		{
			// Nothing is pending once the context is committed, so the repeated calls from
			// GetGraphics and FlushCachedGraphics do nothing.
			if ( this.IsPrint || IntPtr.Zero == this.stagingDC.hdc || this.stagingContext.Committed )
				return;

			// A level of 0 would blend nothing visible, so only the committed flag is updated.
			if ( IntPtr.Zero != this.stagingDC.hdc && this.stagingContext.AlphaLevel > 0 )
			{
				new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ).Assert();
				this.CommitNativeStagingArea();
			}

			stagingContext.Committed = true;
		}

		private void CommitNativeStagingArea()
		{
			// The level lands in bits 16 to 23 of the blend argument, the same placement as the
			// 100 << 16 trial blend. An AlphaLevel of 128 gives 128 * 65536 = 8388608.
			GdipRect bounds = this.stagingContext.Rect;

			// The alpha level goes into the source constant alpha of the blend function.
			//
			NativeWindowMethods.AlphaBlend( consolidatedDC.hdc, bounds.Left, bounds.Top, bounds.Width, bounds.Height,
				stagingDC.hdc, bounds.Left, bounds.Top, bounds.Width, bounds.Height,
				this.stagingContext.AlphaLevel * 65536 );

			// The consolidated graphics takes the staging clip, so both surfaces clip alike for
			// the drawing that follows.
			this.CopyClipRegion( this.consolidatedDC.graphics, this.stagingDC.graphics );
		}

		/// <summary>
		/// Disposes off the double buffer.
		/// </summary>
		private void DisposeDoubleBuffer( )
		{
			if ( null != this.doubleBufferGraphics )
			{
				this.doubleBufferGraphics.Dispose( );
				this.doubleBufferGraphics = null;
			}

			if ( null != this.doubleBufferBitmap )
			{
				this.doubleBufferBitmap.Dispose( );
				this.doubleBufferBitmap = null;
			}
		}

		/// <summary>
		/// Disposes off the native memory dc data and resets its handles.
		/// </summary>
		/// <param name="data"></param>
		private void DisposeNativeMemoryDC( ref NativeMemoryDCData data )
		{
			if ( null != data.graphics )
			{
				data.graphics.Dispose();
				data.graphics = null;
			}

			if ( IntPtr.Zero != data.hdc )
			{
				if ( IntPtr.Zero != data.hbitmapOld )
					NativeWindowMethods.SelectObject( data.hdc, data.hbitmapOld );

				NativeWindowMethods.DeleteDC( data.hdc );
				data.hdc = IntPtr.Zero;
			}

			if ( IntPtr.Zero != data.hbitmap )
			{
				NativeWindowMethods.DeleteObject( data.hbitmap );
				data.hbitmap = IntPtr.Zero;
			}
		}

		#endregion FlushCachedGraphics

		#region CreateBrush

		private Brush CreateBrush( Color color )
		{
			return new SolidBrush( this.GetNearestColor ( color ) );
		}

		private Pen CreatePen( Color color )
		{
            return new Pen ( this.GetNearestColor ( color ) );
		}

		#endregion CreateBrush

		#region GetBackBrush

		/// <summary>
		/// The SolidBrush is recolored in place instead of replaced, so a brush returned earlier
		/// changes color on the next call with another color. The requested color is stored, not
		/// the mapped one, so repeated requests hit the cache. Transparent is kept as it is instead
		/// of being mapped.
		/// </summary>
		internal Brush GetBackBrush( Color color )
		{
			if ( this.backBrush == null || color != this.backBrushColor )
			{
				// The first brush is created in the else branch below; only after that can it be a
				// SolidBrush.
				if ( this.backBrush is SolidBrush )
				{
					this.backBrushColor			= color;

					if ( color == Color.Transparent )
						((SolidBrush)this.backBrush).Color = color;
					else
						((SolidBrush)this.backBrush).Color = this.GetNearestColor( color );
				}
				else
				{
					if ( null != this.backBrush )
						this.backBrush.Dispose();
					this.backBrushColor = color;
					this.backBrush = this.CreateBrush( this.backBrushColor );
				}
			}

			return this.backBrush;
		}

		#endregion GetBackBrush

		#region DrawBackColor

		/// <summary>
		/// Draws the background 
		/// </summary>
		/// <param name="control"></param>
		/// <param name="graphics"></param>
		/// <param name="appearanceData"></param>
		/// <param name="rect"></param>
		/// <param name="invalidRect"></param>
		/// <param name="enabled"></param>
		/// <param name="alphaBlendMode"></param>
		internal void DrawBackColor( System.Windows.Forms.Control control, Graphics graphics,
			ref AppearanceData appearanceData,
			Rectangle rect, Rectangle invalidRect,
			bool enabled, AlphaBlendMode alphaBlendMode )
		{
			DrawUtility.DrawBackColor( control, graphics, ref appearanceData, rect, invalidRect, enabled, this, alphaBlendMode );
		}

		#endregion DrawBackColor

		#region GetHatchBrush

		/// <summary>
		/// The cache key is the style plus both colors. Transparent colors are passed through
		/// unmapped.
		/// </summary>
		internal HatchBrush GetHatchBrush( HatchStyle style, Color color1, Color color2 )
		{
			if ( this.hatchBrush == null  ||  
				 this.hatchStyle != style ||
				 this.hatchBrushColor1 != color1 ||
				 this.hatchBrushColor2 != color2 )
			{
				if ( null != this.hatchBrush )
					this.hatchBrush.Dispose();
				
				Color clr1 = color1 == Color.Transparent ? Color.Transparent : this.GetNearestColor( color1 );
				Color clr2 = color2 == Color.Transparent ? Color.Transparent : this.GetNearestColor( color2 );

				this.hatchBrushColor1 = clr1;
				this.hatchBrushColor2 = clr2;
				this.hatchStyle = style;
				this.hatchBrush = new HatchBrush( style, clr1, clr2 );
			}

			return this.hatchBrush;
		}

		#endregion GetHatchBrush

		#region GetTextBrush

		/// <summary>
		/// A changed color disposes the previous text brush, so a brush returned earlier is invalid
		/// once another color is requested.
		/// </summary>
		internal Brush GetTextBrush( Color color )
		{
			if ( this.textBrush == null || color != this.textBrushColor )
			{
				if ( null != this.textBrush )
					this.textBrush.Dispose();
				this.textBrushColor = color;
				this.textBrush = this.CreateBrush( this.textBrushColor );
			}
		
			return this.textBrush;
		}

		#endregion GetTextBrush

		#region GetPen

		/// <summary>
		/// Pens are cached per pen type and keyed on the requested base color, so a shade is
		/// recomputed only when that color changes. Full-alpha system types return the shared
		/// SystemPens, which bypass the cache and must never be disposed or altered. Solid, Dashed
		/// and Dotted use the color as given.
		/// </summary>
		internal Pen GetPen( PenType penType, Color color )
		{
			Color newColor = color;

			if ( null == this.pen[ (int)penType ]  || color != this.penColor[ (int)penType ] )
			{
				switch ( penType )
				{
					case PenType.Dark:
						newColor = DrawUtility.Dark( color );
						break;
					case PenType.DarkDark:
						newColor = DrawUtility.DarkDark( color );
						break;
					case PenType.Light:
						newColor = DrawUtility.Light( color );
						break;
					case PenType.LightLight:
						newColor = DrawUtility.LightLight( color );
						break;
					case PenType.Control:
						// With partial alpha the system color takes the caller's alpha, so a
						// cached pen is built instead of using the shared one.
						if ( 255 != color.A )
							newColor = Color.FromArgb( (int)color.A, SystemColors.Control );
						else
							return SystemPens.Control;
						break;
					case PenType.ControlLight:
						if ( 255 != color.A )
							newColor = Color.FromArgb( (int)color.A, SystemColors.ControlLight );
						else
							return SystemPens.ControlLight;
						break;
					case PenType.ControlLightLight:
						if ( 255 != color.A )
							newColor = Color.FromArgb( (int)color.A, SystemColors.ControlLightLight );
						else
							return SystemPens.ControlLightLight;
						break;
					case PenType.ControlDark:
						if ( 255 != color.A )
							newColor = Color.FromArgb( (int)color.A, SystemColors.ControlDark );
						else
							return SystemPens.ControlDark;
						break;
					case PenType.ControlDarkDark:
						if ( 255 != color.A )
							newColor = Color.FromArgb( (int)color.A, SystemColors.ControlDarkDark );
						else
							return SystemPens.ControlDarkDark;
						break;
					case PenType.Border10:
						newColor = DrawCache.BlendColors( color, Color.Black, 0.1f );
						break;
					case PenType.Border25:
						newColor = DrawCache.BlendColors( color, Color.Black, 0.25f );
						break;
					case PenType.Border50:
						newColor = DrawCache.BlendColors( color, Color.Black, 0.5f );
						break;
					case PenType.Border10DarkColor:
						// The dark-dark shade moves 10 percent toward the base color and keeps the
						// shade's alpha.
						newColor = DrawCache.BlendColors( DrawUtility.DarkDark( color ), color, 0.1f );
						break;
					case PenType.Border25DarkColor:
						newColor = DrawCache.BlendColors( DrawUtility.DarkDark( color ), color, 0.25f );
						break;
					case PenType.Border50DarkColor:
						newColor = DrawCache.BlendColors( DrawUtility.DarkDark( color ), color, 0.5f );
						break;
					case PenType.Mid:
						newColor = DrawCache.BlendColors( color, DrawUtility.Dark( color ), 0.5f );
						break;
					case PenType.Border3DBaseButtonFace:
					// These types use the base color unchanged.
					case PenType.BorderWithPattern:
						break;
					case PenType.Border3DBaseButtonShadow:
						newColor = DrawUtility.Dark( color );
						break;
					case PenType.Border3DBaseControl:
						newColor = DrawUtility.LightLight( color );
						break;
					case PenType.Border3DBaseWindowFrame:
						newColor = DrawUtility.DarkDark( color );
						break;
					case PenType.Border3DBaseButtonFaceNoDash:
					case PenType.BorderControlNoDash:
						return SystemPens.Control;
					case PenType.Border3DBaseButtonShadowNoDash:
						return SystemPens.ControlDark;
					case PenType.Border3DBaseControlNoDash:
						return SystemPens.ControlLightLight;
					case PenType.Border3DBaseWindowFrameNoDash:
						return SystemPens.WindowFrame;
				}
			}

			// The dash style is set only at creation. Recoloring later keeps it.
			if ( null == this.pen[ (int)penType ] )
			{
				this.penColor[ (int)penType ] = color;
				this.pen[ (int)penType ] = this.CreatePen( newColor );
			
				switch ( penType )
				{
					case PenType.Dotted:
						this.pen[ (int)penType ].DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					case PenType.Dashed:
						this.pen[ (int)penType ].DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						break;
				}
			}
			else if ( color != this.penColor[ (int)penType ] )
			{
		        // The pen is recolored in place, so a pen returned earlier for this type changes
		        // color too.
		        this.pen[ (int)penType ].Color = this.GetNearestColor(newColor);

				this.penColor[ (int)penType ] = color;
			}

			return this.pen[ (int)penType ];
		}

		/// <summary>
		/// Returns the color moved toward the other color by the part (0 to 1).
		/// </summary>
		private static Color BlendColors( Color color, Color toward, float part )
		{
			// Alpha comes from the first color, and channels are truncated. Example: (200,100,50)
			// moved toward black by 0.25 gives (150,75,37).
			return Color.FromArgb( color.A,
				(int)( color.R + ( toward.R - color.R ) * part ),
				(int)( color.G + ( toward.G - color.G ) * part ),
				(int)( color.B + ( toward.B - color.B ) * part ) );
		}

		#endregion GetPen

		#region DrawBorders

		/// <summary>
		/// Draws the specified borders
		/// </summary>
		/// <param name="gr"></param>
		/// <param name="style"></param>
		/// <param name="sides"></param>
		/// <param name="borderColor"></param>
		/// <param name="borderColor3DBase"></param>
		/// <param name="rect"></param>
		/// <param name="invalidRect"></param>
		/// <param name="flatMode"></param>
		internal void DrawBorders( Gdip gr, UIElementBorderStyle style, Border3DSide sides, Color borderColor, Color borderColor3DBase,
			Rectangle rect, Rectangle invalidRect, bool flatMode )
		
		{
			// No sides to draw
			//
			if ( 0 == sides )
				return;

			// Special case not needing to do anything
			//
			if ( UIElementBorderStyle.None == style || UIElementBorderStyle.Default == style )
				return;

			// Flat mode and printing both let AdjustBorderStyle replace the style before pens are
			// chosen.
			style = DrawUtility.AdjustBorderStyle( style, flatMode || this.IsPrint );

			#region Draw Borders
			//Draw border lines
			//
			Pen leftTopPen = null;
			Pen rightBottomPen = null;

			// Pens for the inner edge
			//
			Pen leftTopPen2 = null;
			Pen rightBottomPen2 = null;

			// Inset left top inner edge
			Rectangle inset2Rect;

			switch ( style )
			{
				case UIElementBorderStyle.Solid:

					leftTopPen = rightBottomPen = 
						this.GetPen( PenType.Solid, borderColor );
					break;

				case UIElementBorderStyle.Dashed:

					leftTopPen = rightBottomPen =
						this.GetPen( PenType.Dashed, borderColor );
					break;

				case UIElementBorderStyle.Dotted:

					leftTopPen = rightBottomPen =
						this.GetPen( PenType.Dotted, borderColor );
					break;

				case UIElementBorderStyle.InsetSoft:
				case UIElementBorderStyle.RaisedSoft:
					// Only an exact SystemColors.Control base uses the system shades. Any other
					// base derives its shades from its own HSL values.
					if ( borderColor3DBase == SystemColors.Control )
					{
                        if (style == UIElementBorderStyle.InsetSoft)
                        {
						leftTopPen		= this.GetPen( PenType.ControlDark, borderColor3DBase );
						rightBottomPen	= this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                        }
                        else
                        {
                            leftTopPen = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                            rightBottomPen = this.GetPen( PenType.ControlDark, borderColor3DBase );
                        }
					}
					else
					{
                        if (style == UIElementBorderStyle.InsetSoft)
                        {
						leftTopPen		= this.GetPen( PenType.Dark, borderColor3DBase );
						rightBottomPen	= this.GetPen( PenType.LightLight, borderColor3DBase );
                        }
                        else
                        {
                            leftTopPen = this.GetPen( PenType.LightLight, borderColor3DBase );
                            rightBottomPen = this.GetPen( PenType.Dark, borderColor3DBase );
                        }
					}
					break;

				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.Etched:

					if ( borderColor3DBase == SystemColors.Control )
					{
						if ( style == UIElementBorderStyle.Inset )
						{
							leftTopPen		= this.GetPen( PenType.ControlDark, borderColor3DBase );
							rightBottomPen	= this.GetPen( PenType.ControlLightLight, borderColor3DBase );

							leftTopPen2		= this.GetPen( PenType.ControlDarkDark, borderColor3DBase );
							rightBottomPen2	= this.GetPen( PenType.ControlLight, borderColor3DBase );
						}
						else if ( style == UIElementBorderStyle.Raised )
						{
							leftTopPen		= this.GetPen( PenType.ControlLight, borderColor3DBase );
							rightBottomPen	= this.GetPen( PenType.ControlDarkDark, borderColor3DBase );

							leftTopPen2		= this.GetPen( PenType.ControlLightLight, borderColor3DBase );
							rightBottomPen2	= this.GetPen( PenType.ControlDark, borderColor3DBase );
						}
						else if ( style == UIElementBorderStyle.Etched )
						{
							leftTopPen		= this.GetPen( PenType.ControlDark, borderColor3DBase );
							rightBottomPen	= this.GetPen( PenType.ControlLightLight, borderColor3DBase );

							leftTopPen2		= this.GetPen( PenType.ControlLightLight, borderColor3DBase );
							rightBottomPen2	= this.GetPen( PenType.ControlDark, borderColor3DBase );
						}
					}
					else
					{
						if ( style == UIElementBorderStyle.Inset )
						{
							leftTopPen		= this.GetPen( PenType.Dark, borderColor3DBase );
							rightBottomPen	= this.GetPen( PenType.LightLight, borderColor3DBase );

							leftTopPen2		= this.GetPen( PenType.DarkDark, borderColor3DBase );
							rightBottomPen2	= this.GetPen( PenType.Light, borderColor3DBase );
						}
						else if ( style == UIElementBorderStyle.Raised )
						{
							leftTopPen		= this.GetPen( PenType.Light, borderColor3DBase );
							rightBottomPen	= this.GetPen( PenType.DarkDark, borderColor3DBase );

							leftTopPen2		= this.GetPen( PenType.LightLight, borderColor3DBase );
							rightBottomPen2	= this.GetPen( PenType.Dark, borderColor3DBase );
						}
						else if ( style == UIElementBorderStyle.Etched )
						{
							leftTopPen		= this.GetPen( PenType.Dark, borderColor3DBase );
							rightBottomPen	= this.GetPen( PenType.LightLight, borderColor3DBase );

							leftTopPen2		= this.GetPen( PenType.LightLight, borderColor3DBase );
							rightBottomPen2	= this.GetPen( PenType.Dark, borderColor3DBase );
						}
					}
					break;

				default:
					break;
			}

			// Draw the inner edge for the two-pixel styles.
			//
			if ( null != leftTopPen2 )
			{
				// The inner edge sits one pixel inside and is drawn first. The outer edge follows
				// on the full rect.
				inset2Rect = rect;
				inset2Rect.Inflate( -1, -1 );

				DrawBordersHelper( gr, sides, leftTopPen2, rightBottomPen2, inset2Rect, invalidRect );
			}

			DrawBordersHelper( gr, sides, leftTopPen, rightBottomPen, rect, invalidRect );

			#endregion // Draw Borders
		}

		#endregion // DrawBorders

		#region DrawButtonBorders

		internal void DrawButtonBorders( 
			Gdip gr,
			UIElementButtonStyle	buttonStyle,
			UIElementButtonState	buttonState,
			Border3DSide			sides,
			Color					borderColor3DBase,
			Color					borderColor,
			Rectangle				rect,
			Rectangle				invalidRect,
			bool					flatMode,
			ImageRegion				buttonRegion,
			bool					isDefault )
		{ 
			// No sides to draw
			//
			if ( 0 == sides )
				return;

			if ( UIElementButtonStyle.Default ==  buttonStyle )
				buttonStyle = UIElementButtonStyle.Button;

			buttonStyle = DrawUtility.AdjustedButtonStyle( buttonStyle, flatMode || this.IsPrint );

			// A default button without a region gets a one-pixel frame first. The rect then
			// shrinks by one, so the style's borders sit inside the frame.
			if ( isDefault )
			{
				if ( null == buttonRegion || null == buttonRegion.Region )
				{
					this.DrawBordersHelper( gr, Border3DSide.All,
						SystemPens.WindowFrame, SystemPens.WindowFrame, rect, this.invalidArea );

					rect.Inflate( -1, -1 );
				}
			}

			Pen leftTopPen			= null;
			Pen leftTopPen2			= null;
			Pen rightBottomPen		= null;
			Pen rightBottomPen2		= null;
			Pen extPen				= null;

			bool buttonDown		= ( buttonState	& UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown;
			bool indeterminate	= ( buttonState	& UIElementButtonState.Indeterminate   ) == UIElementButtonState.Indeterminate;
			bool buttonInactive	= ( buttonState	& UIElementButtonState.Inactive		  ) == UIElementButtonState.Inactive;

			// An inactive button shows neither the pressed nor the hot-tracked state.
			//
			if ( buttonInactive )
				buttonState &= ~( UIElementButtonState.MouseDown | UIElementButtonState.MouseOver );

			bool mouseDown	= ( buttonState	& UIElementButtonState.MouseDown	 ) == UIElementButtonState.MouseDown;
			bool mouseOver	= ( buttonState	& UIElementButtonState.MouseOver	 ) == UIElementButtonState.MouseOver;

			// buttonDown and indeterminate were read before the inactive mask, so a checked or
			// indeterminate button still looks pressed while inactive.
			if ( buttonDown || indeterminate )
				mouseDown = mouseOver = true;

			try
			{
				// Only a color equal to SystemColors.Control itself uses the system shades. A
				// plain ARGB color with the same value does not compare equal.
				bool isSystemColorSelected = borderColor3DBase == SystemColors.Control;

				switch ( buttonStyle )
				{
					#region UIElementButtonStyle.Borderless

					case UIElementButtonStyle.Borderless:
					{
						// The finally block below still runs after this return, so a default
						// region button still gets its frame.
						return;
					}

					#endregion // UIElementButtonStyle.Borderless

					#region UIElementButtonStyle.Button3D

					case UIElementButtonStyle.Button3D:
					{
						if ( mouseDown & mouseOver )
						{
							Pen pen = isSystemColorSelected ? SystemPens.ControlDark : this.GetPen ( PenType.Dark, borderColor3DBase );

							rightBottomPen = leftTopPen = pen;
						} 
						else 
						{
							leftTopPen			= isSystemColorSelected ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
							rightBottomPen		= isSystemColorSelected ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );

							leftTopPen2			= isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
							rightBottomPen2		= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
						}	

						break;
					}
					#endregion // UIElementButtonStyle.Button3D

					#region UIElementButtonStyle.Button

					case UIElementButtonStyle.Button:
					case UIElementButtonStyle.Popup :
					case UIElementButtonStyle.PopupBorderless :
					case UIElementButtonStyle.Button3DOldStyle:
					{
						if ( mouseDown & mouseOver )
						{
							if ( buttonStyle == UIElementButtonStyle.Button3DOldStyle )
							{
								leftTopPen			= isSystemColorSelected ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
								rightBottomPen		= isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );

								leftTopPen2			= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
								rightBottomPen2		= isSystemColorSelected ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
							}
							else
							{
								Pen pen = isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );

								rightBottomPen = leftTopPen = pen;
							}
						}
						else
						{
							// Button and Button3DOldStyle always draw raised borders, the popup styles
							// only while the mouse is on the button.
							//
							if ( buttonStyle == UIElementButtonStyle.Button
								|| buttonStyle == UIElementButtonStyle.Button3DOldStyle
								|| mouseOver || mouseDown )
							{
								leftTopPen		= isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
								rightBottomPen	= isSystemColorSelected ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
								leftTopPen2		= isSystemColorSelected ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
								rightBottomPen2	= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
							}
							// When not on the button and buttonstyle is Popup, the button
							// has a flat border.
							else if ( buttonStyle == UIElementButtonStyle.Popup )
							{
								Pen pen = isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );

								rightBottomPen = leftTopPen = pen;
							}
							else return;
						}

						break;
					}
					#endregion // UIElementButtonStyle.Button

					#region UIElementButtonStyle.ButtonSoft 

					case UIElementButtonStyle.ButtonSoft :
					case UIElementButtonStyle.PopupSoft  :
					case UIElementButtonStyle.PopupSoftBorderless :
					{
						if ( mouseDown & mouseOver )
						{
							leftTopPen = isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase);
							rightBottomPen = isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
						} 
						else 
						{
							if ( buttonStyle == UIElementButtonStyle.ButtonSoft || mouseOver || mouseDown )
							{
								leftTopPen		= isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
								rightBottomPen	= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
							}
							else
							{
								// When not on the button and buttonstyle is PopupSoft, the button
								// has a flat border.
								//
								if ( buttonStyle == UIElementButtonStyle.PopupSoft )
								{
									Pen pen = isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );

									rightBottomPen = leftTopPen = pen;
								}
								else return;
							}
						}
						break;
					}
					#endregion // UIElementButtonStyle.ButtonSoft 

					#region UIElementButtonStyle.Flat,UIElementButtonStyle.FlatBorderless

					case UIElementButtonStyle.Flat: 
					case UIElementButtonStyle.FlatBorderless:
					{
						if ( buttonStyle == UIElementButtonStyle.Flat || mouseDown || mouseOver )
							leftTopPen = rightBottomPen = this.GetPen( PenType.Solid, borderColor );
						else 
							return;

						break;
					}
					#endregion //.Flat

					#region UIElementButtonStyle.OfficeXPToolbarButton

					case UIElementButtonStyle.OfficeXPToolbarButton :
					{
						if (mouseDown || mouseOver)
						{
							// This is a fresh pen, not a cached one, so it is disposed in the
							// finally block.
							extPen = this.CreatePen( XPItemColor.HighlightBorder );
							rightBottomPen = leftTopPen = extPen;
						} 
						else 
						{
							return;
						}

						break;
					}
					#endregion // UIElementButtonStyle.OfficeXPToolbarButton

					#region UIElementButtonStyle.Office2003ToolbarButton

					case UIElementButtonStyle.Office2003ToolbarButton :
					{
						if (mouseDown || mouseOver)
						{
							extPen = this.CreatePen( Office2003Colors.ToolBorder );
							rightBottomPen = leftTopPen = extPen;
						} 
						else 
						{
							return;
						}

						break;
					}
					#endregion // UIElementButtonStyle.Office2003ToolbarButton

					#region UIElementButtonStyle.WindowsXPCommandButton

					case UIElementButtonStyle.WindowsXPCommandButton :
					{
						Color mainBorder		= XPItemColor.ColorFromHLS( borderColor3DBase.GetHue(), borderColor3DBase.GetBrightness() * 0.896f, borderColor3DBase.GetSaturation() * 0.554f );
						Color innerBorder		= XPItemColor.ColorFromHLS( borderColor3DBase.GetHue(), borderColor3DBase.GetBrightness() * 0.967f, borderColor3DBase.GetSaturation() * 0.807f );

						// Brights
						Color xpBright1			= SystemColors.ControlLightLight;
						Color xpHighlightLight	= XPItemColor.ColorFromHLS( SystemColors.Highlight.GetHue() * 0.87f, SystemColors.Highlight.GetBrightness() / 0.67f, SystemColors.Highlight.GetSaturation() * 0.167f );

						// Accents
						// Use the themes' button accent color when themes are active.
						// 
						Color accentPop			= XPThemes.IsThemeActive 
							? XPThemes.Button.ButtonAccentColor
							: Color.FromArgb( 248, 178, 48 );
						Color accentDark		= XPItemColor.ColorFromHLS( accentPop.GetHue(), accentPop.GetBrightness() * 0.776f, accentPop.GetSaturation() * 1.071f);
						Color accentLight		= XPItemColor.ColorFromHLS( accentPop.GetHue(), accentPop.GetBrightness() * 1.323f, accentPop.GetSaturation() * 1.323f);

						// Region buttons use a separate routine that fills border regions instead
						// of drawing lines.
						if ( null != buttonRegion && null != buttonRegion.Region )
						{
							DrawXpCommandButtonRegionBorders( gr, buttonRegion, rect, invalidRect,
								flatMode, mouseDown, mouseOver, isDefault,
								mainBorder, innerBorder, xpBright1, xpHighlightLight, accentDark, accentLight );
							return;
						}

						Pen pen = null;
						Rectangle invalidArea = invalidRect;
						Rectangle tempRect;

						// Four passes, each skipped with continue when it does not apply. Pass 1
						// is the left/top highlight, skipped when pressed. Pass 2 is the
						// right/bottom edge. Passes 3 and 4 are right/bottom shadows one and two
						// pixels in, drawn only when not flat and neither pressed nor hot.
						for ( int i = 1; i <= 4; i++ )
						{
							tempRect = rect;
							switch ( i )
							{
								case 1:
									if ( mouseDown )
										continue;

									if ( ! flatMode )
										pen = this.GetPen( PenType.Solid, xpBright1 );
									else
										pen = this.GetPen( PenType.Solid, mainBorder );

									sides = Border3DSide.Left | Border3DSide.Top;
									break;

								case 2:	
									if ( ! flatMode )
										pen = this.GetPen( PenType.Solid, xpHighlightLight );
									else
										pen = this.GetPen( PenType.Solid, mainBorder );
									
									sides = Border3DSide.Right | Border3DSide.Bottom;
									break;

								case 3:
									if ( !flatMode )
									{
										if ( mouseDown )
											continue;

										tempRect.Inflate( -1, -1 );
										
										if ( mouseOver )
											continue;

										pen = this.GetPen( PenType.Solid, mainBorder );
										sides = Border3DSide.Right | Border3DSide.Bottom;
									}
									else
										continue;

									break;

								case 4:
									if ( !flatMode )
									{
										if ( mouseDown )
											continue;

										tempRect.Inflate( -2, -2 );

										if ( mouseOver )
											continue;

										pen = this.GetPen( PenType.Solid, innerBorder );

										sides = Border3DSide.Right | Border3DSide.Bottom;
									}
									else
										continue;

									break;
							}

							DrawBordersHelper( gr, sides, pen, pen, tempRect, invalidArea );
						}

						// Draw the accent borders when hot-tracking.
						//
						if ( mouseOver && ! mouseDown )
						{
							tempRect = rect;
							tempRect.Inflate( -1, -1 );

							// bottom accent line
							//
							pen = this.GetPen( PenType.Solid, accentDark );
							// The bottom accent sits on the inset rect's last row, Bottom - 1. The
							// non-flat style adds the row above it.
							Point ptFirst = new Point( tempRect.Left, tempRect.Bottom-1 );
							Point ptSec   = new Point( tempRect.Right-1, tempRect.Bottom-1 );

							gr.DrawLine( pen, ptFirst, ptSec );

							if ( !flatMode )
							{
								ptFirst = new Point( tempRect.Left, tempRect.Bottom-2 );
								ptSec   = new Point( tempRect.Right-1, tempRect.Bottom-2 );
								gr.DrawLine( pen, ptFirst, ptSec );
							}

							// top accent line
							//
							pen = this.GetPen( PenType.Solid, accentLight);

							ptFirst = new Point( tempRect.Left, tempRect.Top);
							ptSec   = new Point( tempRect.Right-1, tempRect.Top);
							gr.DrawLine( pen, ptFirst, ptSec );

							if ( !flatMode )
							{
								ptFirst = new Point( tempRect.Left, tempRect.Top + 1);
								ptSec   = new Point( tempRect.Right-1, tempRect.Top + 1);
								gr.DrawLine( pen, ptFirst, ptSec );
							}

							// vertical lines
							LinearGradientBrush disposable_Brush = new LinearGradientBrush( rect, accentLight , accentDark, LinearGradientMode.Vertical );
							// The gradient spans the whole rect, so the side strips run from the
							// light top accent to the dark bottom accent. Example: a 20x10 rect
							// gives non-flat strips (1,2,2,6) and (17,2,2,6).
							try
							{
								if ( !flatMode )
								{
									tempRect = new Rectangle ( rect.Left + 1, rect.Top + 2, 2, rect.Height - 4);
									gr.FillRectangle( disposable_Brush, tempRect );

									tempRect = new Rectangle ( rect.Right-3, rect.Top + 2, 2, rect.Height - 4);
									gr.FillRectangle( disposable_Brush, tempRect );
								}
								else
								{
									tempRect = new Rectangle ( rect.Left + 1, rect.Top + 1, 1, rect.Height - 2);
									gr.FillRectangle( disposable_Brush, tempRect );

									tempRect = new Rectangle ( rect.Right-2, rect.Top + 1, 1, rect.Height - 2);
									gr.FillRectangle( disposable_Brush, tempRect );
								}
							}
							finally
							{
								if ( null != disposable_Brush )
									disposable_Brush.Dispose();
							}
						}

						return;
					}
					#endregion // WindowsXPCommandButton

					#region UIElementButtonStyle.ButtonSoftExtended

					case UIElementButtonStyle.ButtonSoftExtended :
					{
						if ( mouseDown && mouseOver )
						{
							leftTopPen		= isSystemColorSelected ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
							rightBottomPen	= isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
							leftTopPen2		= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
							rightBottomPen2	= isSystemColorSelected ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
						} 
						else if ( mouseDown ^ mouseOver )
						{
							leftTopPen		= isSystemColorSelected ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
							rightBottomPen	= isSystemColorSelected ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
							leftTopPen2		= isSystemColorSelected ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
							rightBottomPen2	= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
						}
						else
						{
							leftTopPen		= isSystemColorSelected ? SystemPens.ControlLightLight :this.GetPen( PenType.LightLight, borderColor3DBase );
							rightBottomPen	= isSystemColorSelected ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
						}
						break;
					}
					#endregion // UIElementButtonStyle.ButtonSoftExtended
				}

				// Region support
				//
				if ( null != buttonRegion && null != buttonRegion.Region )
				{
					// For a default button the frame takes level 0, so the style's outer and inner
					// edges shift to levels 1 and 2.
					if ( null != leftTopPen2 )
						DrawRegionBorders( gr, leftTopPen2.Color, rightBottomPen2.Color, buttonRegion, (byte)( isDefault ? 2 : 1 ), rect, invalidRect );

					DrawRegionBorders( gr, leftTopPen.Color, rightBottomPen.Color, buttonRegion, (byte)( isDefault ? 1 : 0 ), rect, invalidRect );
				}
				else
				{
					if ( null != leftTopPen2 )
					{
						Rectangle replacementRect = rect;
						replacementRect.Inflate( -1, -1 );
					
						DrawBordersHelper( gr, sides, leftTopPen2, rightBottomPen2, replacementRect, invalidRect );
					}

					DrawBordersHelper( gr, sides, leftTopPen, rightBottomPen, rect, invalidRect );
				}
			}
			finally
			{
				// Dispose the extended pen
				//
				if ( null != extPen )
					extPen.Dispose();

				// The frame is drawn in finally, after the style borders, so it also appears when
				// a style returned early.
				if ( null != buttonRegion && null != buttonRegion.Region )
				{
					if ( isDefault )
						this.DrawRegionBorders( gr, SystemColors.WindowFrame, 
							SystemColors.WindowFrame, buttonRegion, 0, rect, invalidRect );
				}
			}
		}
		
		// XP Command button version of the region button drawing routine.
		//
		private void DrawXpCommandButtonRegionBorders( Graphics g, ImageRegion region, Rectangle rect, Rectangle invalidRect, 
			bool flatMode, bool mouseDown, bool mouseOver, bool isDefault, Color dark, Color medium, Color light, 
			Color xpHighlightLight, Color accentDark, Color accentLight )
		{
			// Region geometry is relative to the button's top-left, so the graphics is translated
			// to rect and translated back in finally. dark, medium and light receive the main
			// border, inner border and bright color from the caller. level shifts by one for a
			// default button, as in DrawButtonBorders.
			g.TranslateTransform( rect.X, rect.Y );

			try
			{
				byte level = isDefault ? (byte)1 : (byte)0;

				if ( flatMode )
				{
					if ( ! mouseDown && ! mouseOver )
					{
						// GetBackBrush returns the shared back brush, which is recolored on each
						// call, so it is used straight away.
						Brush brush = this.GetBackBrush( dark );
						g.FillRegion( brush, region.GetBorderRegion( level, true ) );
						g.FillRegion( brush, region.GetBorderRegion( level, false ) );
					}
					else if ( mouseDown )
					{
						g.FillRegion( this.GetBackBrush( dark ), region.GetBorderRegion( level, false ) );
					}
					else
					{
						using ( LinearGradientBrush disposable_Brush = new LinearGradientBrush( rect, accentLight, accentDark, LinearGradientMode.Vertical ) )
						{
							g.FillRegion( disposable_Brush, region.GetBorderRegion( (byte)( level + 1 ), true ) );
							g.FillRegion( disposable_Brush, region.GetBorderRegion( (byte)( level + 1 ), false ) );
						}

						g.FillRegion( this.GetBackBrush( dark ), region.GetBorderRegion( level, true ) );
						g.FillRegion( this.GetBackBrush( dark ), region.GetBorderRegion( level, false ) );
					}
				}
				else if ( ! mouseDown && ! mouseOver )
				{
					g.FillRegion( this.GetBackBrush( medium ), region.GetBorderRegion( (byte)( level + 2 ), false ) );
					g.FillRegion( this.GetBackBrush( dark ),   region.GetBorderRegion( (byte)( level + 1 ), false ) );
					g.FillRegion( this.GetBackBrush( light ),  region.GetBorderRegion( (byte)( level ), true ) );
					g.FillRegion( this.GetBackBrush( xpHighlightLight ),  region.GetBorderRegion( (byte)( level ), false ) );
				}
				else if ( mouseDown )
				{
					g.FillRegion( this.GetBackBrush( xpHighlightLight ), region.GetBorderRegion( (byte)( level ), false ) );
				}
				else 
				{
					if ( mouseOver )
					{
						using ( LinearGradientBrush disposable_Brush = new LinearGradientBrush( rect, accentLight, accentDark, LinearGradientMode.Vertical ) )
						{
							g.FillRegion( disposable_Brush, region.GetBorderRegion( (byte)( level + 2 ),  false ) );
							g.FillRegion( disposable_Brush, region.GetBorderRegion( (byte)( level + 2 ),  true ) );
							g.FillRegion( disposable_Brush, region.GetBorderRegion( (byte)( level + 1 ),  false ) );
							g.FillRegion( disposable_Brush, region.GetBorderRegion( (byte)( level + 1 ),  true ) );
						}

						g.FillRegion( this.GetBackBrush( light ),  region.GetBorderRegion( (byte)( level ), true ) );
						g.FillRegion( this.GetBackBrush( xpHighlightLight ), region.GetBorderRegion( (byte)( level ), false ) );
					}
				}
			}
			finally
			{
				g.TranslateTransform( -rect.X, -rect.Y );
			}
		}

		// Helper routine for drawing borders using regions.
		//
		private void DrawRegionBorders( Graphics g, Color leftTopColor, Color rightBottomColor, ImageRegion region, byte level, Rectangle rect, Rectangle invalidRect )
		{
			// All work is skipped when the region does not touch invalidRect. An empty color
			// leaves that half unpainted.
			if ( ! region.Region.IsVisible( invalidRect, g ) )
				return;

			g.TranslateTransform( rect.X, rect.Y );

			try
			{
				if ( ! leftTopColor.IsEmpty )
				{
					Brush brush = this.GetBackBrush( leftTopColor );
					g.FillRegion( brush, region.GetBorderRegion( level, true ) );
				}

				if ( ! rightBottomColor.IsEmpty )
				{
					Brush brush = this.GetBackBrush( rightBottomColor );
					g.FillRegion( brush, region.GetBorderRegion( level, false ) );
				}
			}
			finally
			{
				g.TranslateTransform( -rect.X, -rect.Y );
			}
		}

		// Worker routine
		//
		private void DrawBordersHelper( Gdip gr, Border3DSide sides, Pen leftTopPen, Pen rightBottomPen, 
			Rectangle rect, Rectangle invalidRect )
		{
            Rectangle.Intersect(rect, invalidRect);

			// DrawLine includes both endpoints, so the far edges are pulled in by one. Example:
			// rect (0,0,10,5) draws columns 0 and 9 and rows 0 and 4. rect is a copy, so the
			// caller's value is unchanged.
			rect.Width	-= 1;
			rect.Height	-= 1;

            // Each side is drawn only when the invalid rect reaches that edge.
            if ( ((sides & Border3DSide.Left) != 0) && invalidRect.Left <= rect.Left )
                gr.DrawLine( leftTopPen, rect.Left, rect.Bottom, rect.Left, rect.Top );

            if ( ((sides & Border3DSide.Top) != 0) && invalidRect.Top <= rect.Top )
                gr.DrawLine( leftTopPen, rect.Left, rect.Top, rect.Right, rect.Top );

            if ( ((sides & Border3DSide.Right) != 0) && invalidRect.Right >= rect.Right - 1)
                gr.DrawLine( rightBottomPen, rect.Right, rect.Top, rect.Right, rect.Bottom );

            if ( ((sides & Border3DSide.Bottom) != 0) && invalidRect.Bottom >= rect.Bottom - 1)
                gr.DrawLine( rightBottomPen, rect.Right, rect.Bottom, rect.Left, rect.Bottom );
		}

		#endregion //  Draw Borders

		#region DrawArrowIndicator

		/// <summary>
		/// Draws an arrow with the specified information
		/// </summary>
		/// <param name="g"></param>
		/// <param name="rect"></param>
		/// <param name="maxArrowSize"></param>
		/// <param name="direction"></param>
		/// <param name="offsetSize"></param>
		/// <param name="edgeColor"></param>
		/// <param name="fillColor"></param>
		/// <param name="minMax"></param>
		public void DrawArrowIndicator( Graphics g, Rectangle rect, Size maxArrowSize, ScrollButton direction, Size offsetSize, Color edgeColor, Color fillColor, bool minMax )
		{
			Point[] pointa = null;

            Rectangle tempRect = new Rectangle( rect.Location, maxArrowSize );

            // Half a pixel is added when centering so that odd
            // differences round to the same position.
            //
            const decimal arrowIncrement = 0.5M;

            // Integer division truncates toward zero. A 16x16 maxArrowSize gives -4 each way, and
            // Inflate takes 4 off every side, leaving 8x8. A width of 7 gives -1 and leaves 5.
            int xAmt = tempRect.Width / -4;
            int yAmt = tempRect.Height / -4;

            tempRect.Inflate( xAmt, yAmt );

            // If the resulting triangle bounds are negative or
            // zero then we just return because the rect is too small.
            //
            if ( tempRect.Width <= 0 || tempRect.Height <= 0 )
                return;

			switch ( direction )
			{
				case ScrollButton.Up:
				case ScrollButton.Down:
				{
					// Up and down arrows are forced to an odd width and half height, so the tip
					// falls on a whole pixel. Example: 8x8 becomes width 8 and height 4, then
					// width 7. The tip is at Left + 7/2 = Left + 3, the middle of columns Left to
					// Left + 6.
					tempRect.Width	= Math.Min( tempRect.Width, tempRect.Height );
					if ( tempRect.Width % 2 != 0 )
						tempRect.Width -= 1;
					tempRect.Height = tempRect.Width / 2;

					tempRect.Width -= (tempRect.Width + 1) % 2;
					break;
				}

				case ScrollButton.Left:
				case ScrollButton.Right:
				{
					// The same shaping turned sideways: 8x8 gives a height of 7 and a width of 4.
					tempRect.Height	= Math.Min( tempRect.Width, tempRect.Height );

					if ( tempRect.Height % 2 != 0 )
						tempRect.Height -= 1;
					
                    tempRect.Width = tempRect.Height / 2;
                    tempRect.Height -= (tempRect.Height + 1) % 2;
                    break;
				}
			}

            // Example: a 20x20 rect and a 7x4 up arrow give X = Left + (13/2 + 0.5) = Left + 7 and
            // Y = Top + (16/2 + 0.5) = Top + 8 after truncation. Decimal keeps the halves exact.
            tempRect.X = (int)((((decimal)rect.Width - tempRect.Width ) / 2) + arrowIncrement + rect.Left);
            tempRect.Y = (int)((((decimal)rect.Height - tempRect.Height ) / 2) + arrowIncrement + rect.Top);

            tempRect.Offset( offsetSize.Width, offsetSize.Height );

			switch ( direction )
			{
				case ScrollButton.Down:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Left, tempRect.Top );
					pointa[1] = new Point( tempRect.Right - 1, tempRect.Top );
					pointa[2] = new Point( tempRect.Width/2 + tempRect.Left, tempRect.Bottom - 1 );
					break;
				}
				
				case ScrollButton.Up:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Left, tempRect.Bottom - 1);
					pointa[1] = new Point( tempRect.Right - 1, tempRect.Bottom - 1);
					pointa[2] = new Point( tempRect.Width/2 + tempRect.Left, tempRect.Top );
					break;
				}
				
				case ScrollButton.Left:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Right - 2, tempRect.Top);
					pointa[1] = new Point( tempRect.Right - 2, tempRect.Bottom - 1);
					pointa[2] = new Point( tempRect.Left- 1 , tempRect.Height/2 + tempRect.Top);
					break;
				}
				
				case ScrollButton.Right:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Left, tempRect.Top);
					pointa[1] = new Point( tempRect.Left, tempRect.Bottom - 1);
					pointa[2] = new Point( tempRect.Right - 1, tempRect.Height/2 + tempRect.Top);
					break;
				}
			}
            
			// The edge pen is a cached solid pen, and it is reused for the min/max bar below.
			Pen blackPen = this.GetPen( PenType.Solid, edgeColor );

			g.DrawPolygon( blackPen, pointa );

			switch ( direction )
			{
				case ScrollButton.Down:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Left + 2, tempRect.Top + 1);
					pointa[1] = new Point( tempRect.Right - 2, tempRect.Top + 1);
					pointa[2] = new Point( tempRect.Width/2 + tempRect.Left, tempRect.Bottom - 1);
					break;
				}
                
				case ScrollButton.Up:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Left + 1, tempRect.Bottom - 1);
					pointa[1] = new Point( tempRect.Right - 2, tempRect.Bottom - 1);
					pointa[2] = new Point( tempRect.Width/2 + tempRect.Left, tempRect.Top);
					break;
				}
                
				case ScrollButton.Left:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Right - 2, tempRect.Top+ 1);
					pointa[1] = new Point( tempRect.Right - 2, tempRect.Bottom - 1);
					pointa[2] = new Point( tempRect.Left, tempRect.Height/2 + tempRect.Top);
					break;
				}
                
				case ScrollButton.Right:
				{
					pointa = new Point [3];
					pointa[0] = new Point( tempRect.Left + 1, tempRect.Top + 1);
					pointa[1] = new Point( tempRect.Left + 1, tempRect.Bottom - 2);
					pointa[2] = new Point( tempRect.Right -1, tempRect.Height/2 + tempRect.Top);
					break;
				}
			}

			// The fill points sit slightly inside the outline so the edge from DrawPolygon stays
			// visible. The brush is the cached text brush.
			g.FillPolygon( this.GetTextBrush( fillColor ), pointa );

            // The bar lies one pixel beyond the tip. A down arrow's tip row is Bottom - 1, so its
            // bar is at Bottom. An up arrow's bar is at Top - 1.
            if ( minMax )
			{
				switch ( direction )
				{
					case ScrollButton.Down:
						{
                            pointa = new Point[2];
                            pointa[0] = new Point(tempRect.Left, tempRect.Bottom);
                            pointa[1] = new Point(tempRect.Right - 1, tempRect.Bottom);
						    break;
						}

					case ScrollButton.Up:
						{
                            pointa = new Point[2];
                            pointa[0] = new Point(tempRect.Left, tempRect.Top - 1);
                            pointa[1] = new Point(tempRect.Right - 1, tempRect.Top - 1);
						    break;
						}

					case ScrollButton.Left:
						{
                            pointa = new Point[2];
                            pointa[0] = new Point(tempRect.Left - 2, tempRect.Top);
                            pointa[1] = new Point(tempRect.Left - 2, tempRect.Bottom - 1);
						    break;
						}

					case ScrollButton.Right:
						{
                            pointa = new Point[2];
                            pointa[0] = new Point(tempRect.Right, tempRect.Top);
                            pointa[1] = new Point(tempRect.Right, tempRect.Bottom - 1);
						    break;
						}
				}

				g.DrawLine( blackPen, pointa[0], pointa[1] );
			}
		}

		#endregion //DrawArrowIndicator

		#region DrawXPStyleArrowIndicator

		/// <summary>
		/// Draws an arrow
		/// </summary>
		/// <param name="g"></param>
		/// <param name="rect"></param>
		/// <param name="direction"></param>
		/// <param name="offset"></param>
		/// <param name="color"></param>
		public void DrawXPStyleArrowIndicator( 
			Graphics g, Rectangle rect, 
			ScrollButton direction, 
			Size offset, 
			Color color )
		{
			Rectangle newRect = new Rectangle( 0, 0, 0, 0 );
			// A fixed 9x6 (or 6x9) box is centered on rect. For a 20 wide rect it starts at Left +
			// 6 and spans to Left + 14, with the middle at Left + 10.
			if ( direction == ScrollButton.Up || direction == ScrollButton.Down )
				newRect = new Rectangle( rect.Left + rect.Width / 2 - 4,
					rect.Top + rect.Height / 2 - 3,
					9,
					6 );
			else if ( direction == ScrollButton.Left || direction == ScrollButton.Right )
				newRect = new Rectangle( rect.Left + rect.Width / 2 - 3,
					rect.Top + rect.Height / 2 - 4,
					6,
					9 );
				
			newRect.Offset( offset.Width, offset.Height );

			Pen blackPen = this.GetPen( PenType.Solid, color );
			Point p1 = new Point( 0, 0 );
			Point p2 = new Point( 0, 0 );

			switch ( direction )
			{
				// Each side of the chevron is three parallel lines a pixel apart, which makes the
				// stroke about two pixels thick.
				case ScrollButton.Up :
					p1 = new Point( newRect.Left, newRect.Bottom - 1 );
					p2 = new Point( p1.X + 4, p1.Y - 4 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 1, newRect.Bottom - 1 );
					p2 = new Point( p1.X - 4, p1.Y - 4 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 1, newRect.Bottom - 1 );
					p2 = new Point( p1.X + 3, p1.Y - 3 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 2, newRect.Bottom - 1 );
					p2 = new Point( p1.X - 3, p1.Y - 3 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 1, newRect.Bottom );
					p2 = new Point( p1.X + 3, p1.Y - 3 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 2, newRect.Bottom );
					p2 = new Point( p1.X - 3, p1.Y - 3 );
					g.DrawLine( blackPen, p1, p2 );
					break;

				case ScrollButton.Down :
					p1 = new Point( newRect.Left, newRect.Top + 1 );
					p2 = new Point( p1.X + 4, p1.Y + 4 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 1, newRect.Top + 1 );
					p2 = new Point( p1.X - 4, p1.Y + 4 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 1, newRect.Top + 1 );
					p2 = new Point( p1.X + 3, p1.Y + 3 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 2, newRect.Top + 1 );
					p2 = new Point( p1.X - 3, p1.Y + 3 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 1, newRect.Top );
					p2 = new Point( p1.X + 3, p1.Y + 3 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 2, newRect.Top );
					p2 = new Point( p1.X - 3, p1.Y + 3 );
					g.DrawLine( blackPen, p1, p2 );
					break;

				case ScrollButton.Left :
					p1 = new Point( newRect.Left, newRect.Top + 4 );
					p2 = new Point( p1.X + 4, newRect.Top );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left, newRect.Top + 4 );
					p2 = new Point( p1.X + 4, newRect.Bottom - 1 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 1, newRect.Top + 4 );
					p2 = new Point( p1.X + 3, newRect.Top + 1);
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 1, newRect.Top + 4 );
					p2 = new Point( p1.X + 3, newRect.Bottom - 2 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 2, newRect.Top + 4 );
					p2 = new Point( p1.X + 3, newRect.Top + 1 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Left + 2, newRect.Top + 4 );
					p2 = new Point( p1.X + 3, newRect.Bottom - 2 );
					g.DrawLine( blackPen, p1, p2 );
					break;

				case ScrollButton.Right :
					p1 = new Point( newRect.Right - 1, newRect.Top + 4 );
					p2 = new Point( p1.X - 4, newRect.Top );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 1, newRect.Top + 4 );
					p2 = new Point( p1.X - 4, newRect.Bottom - 1 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 2, newRect.Top + 4 );
					p2 = new Point( p1.X - 3, newRect.Top + 1 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 2, newRect.Top + 4 );
					p2 = new Point( p1.X - 3, newRect.Bottom - 2 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 3, newRect.Top + 4 );
					p2 = new Point( p1.X - 3, newRect.Top + 1 );
					g.DrawLine( blackPen, p1, p2 );

					p1 = new Point( newRect.Right - 3, newRect.Top + 4 );
					p2 = new Point( p1.X - 3, newRect.Bottom - 2 );
					g.DrawLine( blackPen, p1, p2 );
					break;
			}

		}

		#endregion //DrawXPStyleArrowIndicator

		#region GetButtonImageOffset

		/// <summary>
		/// Returns the offset the image should use based on the button attributes provided. 
		/// </summary>
		/// <returns></returns>
		public static Size GetButtonImageOffset( UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType )
		{
			return GetButtonImageOffset( buttonState, buttonStyle, buttonType, false );
		}

		/// <summary>
		/// Returns the offset the image/text should use based on the button attributes provided. 
		/// </summary>
		/// <param name="buttonState"></param>
		/// <param name="buttonStyle"></param>
		/// <param name="buttonType"></param>
		/// <param name="maxOffset"></param>
		/// <returns></returns>
		public static Size GetButtonImageOffset( UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool maxOffset )
		{
			bool mouseDown		= ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
			bool mouseOver		= ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;
			bool buttonDown		= ( buttonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown;
			bool indeterminate	= ( buttonState & UIElementButtonState.Indeterminate ) == UIElementButtonState.Indeterminate;

			// A toggle button that is checked or indeterminate is drawn pressed.
			//
			bool toggledDown = buttonType == UIElementButtonType.Toggle && ( buttonDown || indeterminate );
			// pressed requires the mouse to be both down and over the button, so a press dragged
			// off the button gives no offset.
			bool pressed = mouseDown && mouseOver;

			switch ( buttonStyle )
			{
				case UIElementButtonStyle.Flat:
					if ( maxOffset || toggledDown )
						return new Size( 1, 1 );
					return new Size( 0, 0 );

				case UIElementButtonStyle.Borderless:
				case UIElementButtonStyle.ButtonSoftExtended:
				case UIElementButtonStyle.FlatBorderless:
				case UIElementButtonStyle.OfficeXPToolbarButton:
				case UIElementButtonStyle.Office2003ToolbarButton:
					return new Size( 0, 0 );

				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.ButtonSoft:
				case UIElementButtonStyle.PopupSoft:
					if ( maxOffset || pressed || toggledDown )
						return new Size( 1, 1 );
					return new Size( 0, 0 );

				// With maxOffset this style reports 2 for non-push buttons, which matches a
				// toggled button that is pressed again.
				case UIElementButtonStyle.PopupSoftBorderless:
					if ( maxOffset )
						return buttonType == UIElementButtonType.PushButton ? new Size( 1, 1 ) : new Size( 2, 2 );

					if ( toggledDown )
						return pressed ? new Size( 2, 2 ) : new Size( 1, 1 );

					if ( pressed )
						return new Size( 1, 1 );
					return new Size( 0, 0 );

				// The remaining styles ignore the toggled state and move only while pressed.
				default:
					if ( maxOffset || pressed )
						return new Size( 1, 1 );
					return new Size( 0, 0 );
			}
		}
		
		#endregion // GetButtonImageOffset

		#region GetButtonTextOffset

		/// <summary>
		/// Returns the offset the text should use based on the button attributes provided. 
		/// </summary>
		/// <returns></returns>
		public static Size GetButtonTextOffset( UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType )
		{
			return GetButtonTextOffset( buttonState, buttonStyle, buttonType, false );
		}

		/// <summary>
		/// Returns the offset the image/text should use based on the button attributes provided. 
		/// </summary>
		/// <param name="buttonState"></param>
		/// <param name="buttonStyle"></param>
		/// <param name="buttonType"></param>
		/// <param name="maxOffset"></param>
		/// <returns></returns>
		public static Size GetButtonTextOffset( UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool maxOffset )
		{
			// Flatbordeless styles are special cased to prevent text and image from moving
			// while mouse is hover between different buttons.
			//
			// ----------------------------------------------------
			if ( buttonStyle == UIElementButtonStyle.FlatBorderless )
				return new Size( 0, 0 );
			// ----------------------------------------------------

			if ( UIElementButtonStyle.OfficeXPToolbarButton == buttonStyle || UIElementButtonStyle.Office2003ToolbarButton == buttonStyle )
				return new Size( 0, 0 );

			return DrawCache.GetButtonImageOffset( buttonState, buttonStyle, buttonType, maxOffset );
		}
		
		#endregion // GetButtonTextOffset

		#region AlphaBlendMode

		internal AlphaBlendMode AlphaBlendMode
		{
			get
			{
				// Printing doesn't support alpha blending because we always use the same Graphics for
				// printing.
				//
				if ( this.IsPrint )
					return AlphaBlendMode.Disabled;

				return this.alphaBlendMode;
			}
		}

		#endregion // AlphaBlendMode

		#region GetCachedStringFormat

		internal System.Drawing.StringFormat GetCachedStringFormat( 
			StringFormatFlags stringFormatFlags, StringAlignment alignment, StringAlignment lineAlignment,
			StringTrimming textTrimming, HotkeyPrefix hotKeyPrefix )
		{
			// Unique key from the combination of the values.
			//
			uint stringFormatHash = (uint)stringFormatFlags | ( (uint)alignment << 16 ) | ( (uint)lineAlignment << 19 )
				| ( (uint)hotKeyPrefix << 22 ) | ( (uint)textTrimming << 26 );

			// Flags use the low 16 bits, and each enum has its own bit field above them. Example:
			// no flags, Center (1), Far (2), no hotkey prefix and EllipsisCharacter (3) give 65536
			// + 1048576 + 201326592 = 202440704. The last key is remembered, so consecutive
			// identical requests skip the hashtable.
			if ( this.lastStringFormatHash == stringFormatHash && null != this.lastStringFormat )
				return this.lastStringFormat;

			if ( null == this.stringFormats )
				this.stringFormats = new Hashtable( 100, 0.25f );

			StringFormat stringFormat = (StringFormat)this.stringFormats[ stringFormatHash ];
			if ( null != stringFormat )
			{
				this.lastStringFormat = stringFormat;
				this.lastStringFormatHash = stringFormatHash;
				return stringFormat;
			}

			// Past 100 entries no new combination is cached. Every further combination shares one
			// format under key uint.MaxValue, which is re-stamped with the requested settings on
			// each call, so callers must use it before the next request. Existing entries are
			// still found by the lookup above.
			if ( this.stringFormats.Count > 100 )
			{
				stringFormatHash = uint.MaxValue;
				stringFormat = (StringFormat)this.stringFormats[ stringFormatHash ];
			}

			if ( null == stringFormat )
			{
				stringFormat = new StringFormat( stringFormatFlags );
				this.stringFormats[ stringFormatHash ] = stringFormat;

				this.lastStringFormatHash = stringFormatHash;
				this.lastStringFormat = stringFormat;
			}

			// Keyed entries already match their key, so these writes only change the shared
			// overflow format.
			stringFormat.Alignment		= alignment;
			stringFormat.LineAlignment	= lineAlignment;
			stringFormat.Trimming		= textTrimming;
			stringFormat.HotkeyPrefix	= hotKeyPrefix;

			return stringFormat;
		}

		#endregion // GetCachedStringFormat

		#region GetImageResource

		// Images loaded from resource assemblies are cached so they are not loaded
		// again on every draw request.
		// 
		private class ImageResource
		{
			public string resourceName;
			public Assembly assembly;
			public Image image;
			public Stream stream;
		}
		ArrayList cachedImageResources = null;
		/// <summary>
		/// Images are cached per assembly and resource name for this DrawCache's lifetime and
		/// disposed with it, so callers must not dispose them. A missing resource is cached too,
		/// with a null image, so the lookup is not repeated.
		/// </summary>
		internal Image GetImageResource( string resourceName, Type type )
		{
			ImageResource resource = null;

			if ( null == type || null == resourceName )
				return null;
			
			// Search the cache to see if we previously loaded the image.
			//
			if ( null != this.cachedImageResources )
			{
				foreach ( ImageResource localResource in this.cachedImageResources )
				{
					if ( type.Assembly == localResource.assembly && localResource.resourceName == resourceName )
					{
						resource = localResource;
						break;
					}
				}
			}
			
			// If not found then load it and cache it.
			//
			if ( null == resource )
			{
				resource = new ImageResource( );
				resource.resourceName = resourceName;
				resource.assembly = type.Assembly;
				// The stream stays open and is kept with the image, since an Image read from a
				// stream needs that stream for its lifetime.
				resource.stream = resource.assembly.GetManifestResourceStream( resourceName );
				if ( null != resource.stream )
					resource.image = Image.FromStream( resource.stream );

				if ( null == this.cachedImageResources )
					this.cachedImageResources = new ArrayList( );

				this.cachedImageResources.Add( resource );
			}
			
			return null != resource ? resource.image : null;
		}

		#endregion // GetImageResource

		#region GetNearestColor

		/// <summary>
		/// System colors become plain ARGB values, so the result no longer compares equal to the
		/// named color. For translucent colors only RGB is mapped, and the original alpha is put
		/// back.
		/// </summary>
		internal Color GetNearestColor( Color color )
		{
			// Convert system colors to plain rgb colors.
			// 
			if ( color.IsSystemColor )
				color = Color.FromArgb( color.ToArgb( ) );

			// Keep the alpha component of translucent colors.
			//
			if ( 255 != color.A )
			{
				Color clr = DrawUtility.GetNearestColor( this.graphics, color );
				
				return Color.FromArgb( color.A, clr );
			}

			return DrawUtility.GetNearestColor( this.graphics, color );
		}

		#endregion // GetNearestColor

		#region StagingContext

		/// <summary>
		/// Describes one pending translucent drawing: its rect in memory-bitmap coordinates and its
		/// alpha level. Two drawings share a staging pass only when both values match exactly.
		/// </summary>
		private struct StagingContext
		{
			private bool commited;
			private Rectangle rect;
			private short alphaLevel;

			internal StagingContext( ref UIElementDrawParams drawParams, Rectangle rect )
			{
				this.rect = rect;
				this.alphaLevel = drawParams.DrawPhaseAlphaLevel;
				this.commited = false;
			}

			internal bool Committed
			{
				get
				{
					return this.commited;
				}
				set
				{
					this.commited = value;
				}
			}

			internal short AlphaLevel
			{
				get
				{
					return this.alphaLevel;
				}
			}

			internal Rectangle Rect
			{
				get
				{
					return this.rect;
				}
			}

			internal bool IsCompatible( ref StagingContext newContext )
			{
				if ( this.alphaLevel != newContext.alphaLevel )
					return false;

				return this.rect == newContext.rect;
			}
		}

		#endregion // StagingContext

		#region NativeMemoryDCData

		/// <summary>
		/// Handles for one memory DC: the DC itself, the DIB selected into it, the bitmap it
		/// replaced (selected back before deletion) and the Graphics over the DC. A zero hdc is
		/// treated as no surface.
		/// </summary>
		private struct NativeMemoryDCData
		{
			internal IntPtr hdc;
			internal IntPtr hbitmap;
			internal IntPtr hbitmapOld;
			internal Graphics graphics;
		}

		#endregion // NativeMemoryDCData
	}
}
