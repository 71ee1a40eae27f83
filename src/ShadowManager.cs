using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Manages two shadow forms for a Control.
	/// </summary>
	public class ShadowManager :  SubObjectBase
	{
		// Members.
		private class Shadow : Form
		{

			internal Shadow( ShadowManager manager, bool isPrimaryShadow, bool isBottomShadow, bool hasBothShadows )
			{
				this.manager = manager;

				this.isPrimaryShadow = isPrimaryShadow;
				this.isBottomShadow = isBottomShadow;
				this.hasBothShadows = hasBothShadows;

				// Since this form window gets destroyed and recreated (e.g. if it is
				// constructed with visible = false, and subsequently has its Visible
				// set to true) we need to set certain SetStyle flags to the
				// desired values.
				//
				this.SetStyle( ControlStyles.Selectable, false );
				this.SetStyle( ControlStyles.DoubleBuffer, false );
				this.SetStyle( ControlStyles.SupportsTransparentBackColor, false ); 

				this.AutoScale = false;
				this.Visible = false;

				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.ControlBox = false;
				this.Text = null;
				this.FormBorderStyle = FormBorderStyle.None;
				this.StartPosition = FormStartPosition.Manual;

				this.ShowInTaskbar = false;

				// IsFullTrust is virtual and is read while the base constructor runs. ShadowEx's
				// override returns a constant, so it already gives the derived answer before
				// ShadowEx's own constructor body runs.
				if ( !IsFullTrust )
					this.MinimumSize = new Size( 1, 1 );
			}

			protected override void Dispose( bool disposing )
			{
				if ( disposing )
				{
					this.DisposeCachedBackground();

					if ( this.cachedCompositeImage != null )
					{
						this.cachedCompositeImage.Dispose();
						this.cachedCompositeImage = null;
					}
				}

				base.Dispose( disposing );
			}

			protected override void OnLoad(EventArgs e)
			{
				// Forces the strip's thickness to SHADOW_DEPTH, keeping its length.
				Size size = this.Size;

				if ( this.isBottomShadow )
					size.Height	= SHADOW_DEPTH;
				else
					size.Width = SHADOW_DEPTH;

				this.Size = size;
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				// If this is NOT the fully-trusted version, then our shadow forms cannot
				// obtain a copy of the background image (because that requires some fairly
				// fancy native calls - see class ShadowEx which derives from this class
				// and is used when we detect that we have full trust). Instead, we paint
				// our transparency effect by making shadow forms dim the area they cover,
				// which has the effect of losing contrast the further back down the z-order
				// the window is.
				//
				// We only do this if we're NOT on Windows2000 or higher, because otherwise
				// we are able to use "layered window" support in ShadowEx to obtain an even
				// better transparency effect.
				//
				if ( !this.IsFullTrust || !ShadowManager.Shadow.IsLayeredWindowSupported )
					e.Graphics.Clear( SystemColors.ControlDark );
			}

			/// <summary>
			/// Left empty so the background is never erased, which would flicker over the shadow
			/// content.
			/// </summary>
			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}

			internal bool HasBothShadows
			{
				get { return this.hasBothShadows; }
				set { this.hasBothShadows = value; }
			}

			internal bool IsPrimaryShadow
			{
				get { return this.isPrimaryShadow; }
				set { this.isPrimaryShadow = value; }
			}

			// Overriden in ShadowEx.
			protected virtual bool IsFullTrust
			{
				get { return false; }
			}

			protected bool IsBottomShadow
			{
				get { return this.isBottomShadow; }
			}

			internal void ReconstructCachedCompositeImage( Rectangle newScreenRect )
			{
			}

			// Method overloads of ShowWindow.
			internal void ShowNoActivate()
			{
				// The shadow follows the owner's topmost state, so it is neither hidden behind nor
				// raised above it.
				bool owningFormTopMost = DropDownManager.IsTopMost( this.Owner );
				
				try
				{
					// Since DropDown is using this it should asserted to bypass any permission demands.
					//
					SecurityPermission unmanagedCodeGrant = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					unmanagedCodeGrant.Assert();
					ShowNoActivateHelper( owningFormTopMost );
				}
				catch ( Exception )
				{
				}
			}

			// Show the window without activating it, either as topmost or at the top
			// of the z-order.
			//
			private void ShowNoActivateHelper( bool topmost )
			{
				const int HWND_TOP			=	0;
				const int SWP_NOACTIVATE	=	0x0010;
				const int SW_SHOWNA			=	8;

				// SWP_NOSIZE makes the zero width and height ignored. Only position and z-order
				// change, and the size comes from Bounds.
				int hWndInsertAfter = ( topmost ? NativeWindowMethods.HWND_TOPMOST : HWND_TOP );

				// We need to move the window independently of showing it
				// (using two separate calls). The reason is because on Win9x,
				// if the owned window is a layered window with different size than its owner
				// it will pop up in the center of the veiwable desktop first.
				//
				NativeWindowMethods.SetWindowPos( this.Handle.ToInt32(), hWndInsertAfter, this.Location.X, this.Location.Y, 0, 0,
					( SWP_NOACTIVATE | NativeWindowMethods.SWP_NOSIZE ) );

				// SW_SHOWNA shows the window without taking focus from the owner.
				NativeWindowMethods.ShowWindow( this.Handle.ToInt32(), SW_SHOWNA );
			}

			private bool CopyFromDesktop( Graphics destGraphics, Rectangle screenRect, Point destLocation )
			{
				try
				{
					// Since DropDown is using this it should asserted to bypass any permission demands.
					//
					SecurityPermission unmanagedCodeGrant = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					unmanagedCodeGrant.Assert();
					this.CopyFromDesktopUnmanaged( destGraphics, screenRect, destLocation );
					return true;
				}
				catch
				{
				}

				// False means the copy failed, for any reason including missing permission.
				return false;
			}

			// Returns true if it was able to copy the desktop, else false.
			//
			private bool CopyFromDesktopUnmanaged( Graphics destGraphics, Rectangle screenRect, Point destLocation )
			{
				IntPtr hwndDesktop	= IntPtr.Zero;
				IntPtr desktopDC	= IntPtr.Zero;
				IntPtr destDC		= IntPtr.Zero;

				try
				{
					hwndDesktop = NativeWindowMethods.GetDesktopWindow();

					desktopDC	= NativeWindowMethods.GetDC( hwndDesktop );
					destDC		= destGraphics.GetHdc();
					
					// Do a direct bit block transfer from the desktop.
					//
					NativeWindowMethods.BitBlt( destDC, destLocation.X, destLocation.Y,
						screenRect.Width, screenRect.Height, desktopDC,
						screenRect.X, screenRect.Y, NativeWindowMethods.SRCCOPY );


					return true;
				}
				catch
				{
				}
				finally
				{
					// The desktop DC is released with the same window handle it was obtained from.
					if ( desktopDC != IntPtr.Zero )
						NativeWindowMethods.ReleaseDC( hwndDesktop, desktopDC );

					if ( destDC != IntPtr.Zero )
						destGraphics.ReleaseHdc( destDC );
				}

				return false;
			}
			
			private void CreateCachedBackgroundImage( Rectangle screenRect )
			{
				// Any earlier cache is released first, so at most one native bitmap is held.
				this.DisposeCachedBackground();

				SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

				try
				{
					// Demand after Assert succeeds only if this assembly itself holds unmanaged
					// code permission. Otherwise no cache is built and cachedBackground stays
					// null.
					permission.Assert();
					permission.Demand();
				}
				catch
				{
					return;
				}

				this.CreateCachedBackgroundImageUnmanaged( screenRect );
			}

			// Private helper function.
			//
			private void CreateCachedBackgroundImageUnmanaged( Rectangle screenRect )
			{
				IntPtr hwndDesktop	= IntPtr.Zero;
				IntPtr screenDC		= IntPtr.Zero;

				IntPtr cacheBitmap				= IntPtr.Zero;
				IntPtr oldCachedBackgroundImage	= IntPtr.Zero;
				IntPtr cacheBitmapDC			= IntPtr.Zero;

				try
				{
					hwndDesktop = NativeWindowMethods.GetDesktopWindow();
					screenDC = NativeWindowMethods.GetDC( hwndDesktop );

					Graphics cachedGraphicsObject = DrawUtility.GetCachedGraphics( this );

					cacheBitmap = NativeWindowMethods.CreateDibSection( screenDC,
						screenRect.Width, screenRect.Height, cachedGraphicsObject );

					DrawUtility.ReleaseCachedGraphics( cachedGraphicsObject );

					cacheBitmapDC = NativeWindowMethods.CreateCompatibleDC( screenDC );
					oldCachedBackgroundImage = NativeWindowMethods.SelectObject( cacheBitmapDC, cacheBitmap );

					NativeWindowMethods.BitBlt( cacheBitmapDC, 0, 0, screenRect.Width, screenRect.Height,
						screenDC, screenRect.X, screenRect.Y, NativeWindowMethods.SRCCOPY );

					// The DIB section is kept in hbitmap instead of being deleted here.
					// DisposeNativeBitmap frees it later.
					cachedBackground = Image.FromHbitmap( cacheBitmap );
					cachedBackgroundLocation = screenRect.Location;
					hbitmap = cacheBitmap;
				}
				finally
				{
					// The original bitmap must be selected back before DeleteDC, so the DC never
					// goes away still holding the cached bitmap.
					if ( cacheBitmapDC != IntPtr.Zero )
						NativeWindowMethods.SelectObject( cacheBitmapDC, oldCachedBackgroundImage );

					if ( cacheBitmapDC != IntPtr.Zero )
						NativeWindowMethods.DeleteDC( cacheBitmapDC );

					if ( screenDC != IntPtr.Zero )
						NativeWindowMethods.ReleaseDC( hwndDesktop, screenDC );
				}
			}

			private void DisposeCachedBackground()
			{
				if ( this.cachedBackground != null )
				{
					this.cachedBackground.Dispose();
					this.cachedBackground = null;

					// The native handle is freed only together with cachedBackground. Both are set
					// in the same step when the cache is built.
					if ( this.hbitmap != IntPtr.Zero )
					{
						try
						{
							SecurityPermission unmanagedCodeGrant = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
							unmanagedCodeGrant.Assert();
							this.DisposeNativeBitmap();
						}
						catch
						{
						}
					}
				}
			}

			private void DisposeNativeBitmap()
			{
				if ( this.hbitmap != IntPtr.Zero )
				{
					NativeWindowMethods.DeleteObject( hbitmap );
					this.hbitmap = IntPtr.Zero;
				}
			}

			protected void DrawShadows( Graphics g, Rectangle screenRect )
			{
				if ( this.isBottomShadow )
					this.PaintBottomShadow( g, screenRect );
				else
					this.PaintRightShadow( g, screenRect );
			}

			private void ProcessFirstPaint( PaintEventArgs e )
			{
				this.CreateCachedBackgroundImage( this.Bounds );

				this.DrawShadows( e.Graphics, this.Bounds );

				if ( this.cachedCompositeImage != null )
				{
					this.cachedCompositeImage.Dispose();
					this.cachedCompositeImage = null;
				}

				// The composite image matches the form's size and is filled from the desktop
				// pixels under the client area, starting at its top-left.
				this.cachedCompositeImage = new Bitmap( this.Size.Width, this.Size.Height );

				Graphics compositeGraphics = Graphics.FromImage( this.cachedCompositeImage );
				this.CopyFromDesktop( compositeGraphics, this.RectangleToScreen( this.ClientRectangle ), new Point(0,0) );
				compositeGraphics.Dispose();
			}

			private void PaintBottomShadow( Graphics g, Rectangle screenRect )
			{
				// Only the size of screenRect is used. Drawing is always relative to the strip's
				// own origin.
				Rectangle rect = new Rectangle( 0, 0, screenRect.Width, screenRect.Height );
				Rectangle part;

				Color startColor = Color.FromArgb( 60, Color.Black );
				Color endColor = Color.Transparent;

				// Paint Bottom-left corner area.
				//
				if ( this.isPrimaryShadow )
				{
					part = rect;
					part.Width	= this.SHADOW_DEPTH;
					part.Height = this.SHADOW_DEPTH;

					GraphicsPath path = new GraphicsPath();
					// The ellipse is 2*depth+1 square (9x9 for depth 4) and is shifted up by
					// depth+1. Only the quarter near the corner square overlaps it, so the fade
					// runs out toward the bottom-left and rounds the start of the strip.
					Rectangle ellipseRect = part;
					ellipseRect.Y		-= this.SHADOW_DEPTH + 1;
					ellipseRect.Width	= 2 * this.SHADOW_DEPTH + 1;
					ellipseRect.Height	= 2 * this.SHADOW_DEPTH + 1;

					path.AddEllipse( ellipseRect );

					PathGradientBrush innerGradient			= new PathGradientBrush( path );
					innerGradient.CenterColor				= startColor;
					innerGradient.SurroundColors			= new Color[] { endColor };
					// The center sits one pixel outside the square's top-right, e.g. (5,-1) for
					// depth 4, so the darkest point touches the edge nearest the form.
					innerGradient.CenterPoint				= new PointF( (float)(part.Right+1), (float)(part.Top-1) );

					g.FillRectangle( innerGradient, part );

					innerGradient.Dispose();
					path.Dispose();
				}

				// Paint bottom shadow.
				//
				part = rect;
				part.Height = this.SHADOW_DEPTH;

				if ( this.isPrimaryShadow )
				{
					part.X += this.SHADOW_DEPTH;
					part.Width -= this.SHADOW_DEPTH;
				}

				// Example: width 200 and depth 4 on a primary strip with both shadows leave
				// 200-4-4 = 192 pixels of straight gradient. Strips no wider than 2*depth get no
				// straight part.
				if ( this.hasBothShadows )
				{
					// Make room for the bottom-right corner area.
					//
					part.Width -= this.SHADOW_DEPTH;
				}

				// Since the width may have been negative.
				//
				if ( part.Width > 0 )
				{
					LinearGradientBrush topBrush	= new LinearGradientBrush( part, startColor, endColor, LinearGradientMode.Vertical );
					g.FillRectangle( topBrush, part );
					topBrush.Dispose();
				}

				// Paint Bottom-right corner area.
				// 
				if ( this.hasBothShadows )
				{
					// Mirrors the left corner: the ellipse is shifted left and up, and the fade
					// runs toward the bottom-right.
					part.X = rect.Right - this.SHADOW_DEPTH;
					part.Y = 0;
					part.Width	= this.SHADOW_DEPTH;
					part.Height = this.SHADOW_DEPTH;

					GraphicsPath path = new GraphicsPath();
					Rectangle ellipseRect = part;
					ellipseRect.X		-= this.SHADOW_DEPTH + 1;
					ellipseRect.Y		-= this.SHADOW_DEPTH + 1;
					ellipseRect.Width	= 2 * this.SHADOW_DEPTH + 1;
					ellipseRect.Height	= 2 * this.SHADOW_DEPTH + 1;

					path.AddEllipse( ellipseRect );

					PathGradientBrush innerGradient			= new PathGradientBrush( path );
					innerGradient.CenterColor				= startColor;
					innerGradient.SurroundColors			= new Color[] { endColor };
					innerGradient.CenterPoint				= new PointF( (float)(part.Left-1), (float)(part.Top-1) );

					g.FillRectangle( innerGradient, part );

					innerGradient.Dispose();
					path.Dispose();
				}
			}

			private void PaintRightShadow( Graphics g, Rectangle screenRect )
			{
				Rectangle rect = new Rectangle( 0, 0, screenRect.Width, screenRect.Height );
				Rectangle part;

				Color startColor = Color.FromArgb( 60, Color.Black );
				Color endColor = Color.Transparent;

				// Paint Top-right corner area.
				//
				if ( this.isPrimaryShadow )
				{
					GraphicsPath path = new GraphicsPath();
					part = rect;
					part.Width	= this.SHADOW_DEPTH;
					part.Height = this.SHADOW_DEPTH;
					Rectangle ellipseRect = part;
					ellipseRect.X		-= this.SHADOW_DEPTH + 1;
					ellipseRect.Width	= 2 * this.SHADOW_DEPTH + 1;
					ellipseRect.Height	= 2 * this.SHADOW_DEPTH + 1;

					path.AddEllipse( ellipseRect );

					PathGradientBrush innerGradient			= new PathGradientBrush( path );
					innerGradient.CenterColor				= startColor;
					innerGradient.SurroundColors			= new Color[] { endColor };
					// The fade center is just left of and above the square's bottom-left, so the
					// top end of the right strip rounds off upward.
					innerGradient.CenterPoint				= new PointF( (float)(part.Left-1), (float)(part.Bottom-1) );

					g.FillRectangle( innerGradient, part );

					innerGradient.Dispose();
					path.Dispose();
				}

				// Get right shadow (consisting of top-right corner) and fill its
				// inner part.
				//
				part = rect;
				// The right strip reserves no bottom corner, because the bottom strip paints the
				// square below it.
				part.Width = this.SHADOW_DEPTH;

				if ( this.isPrimaryShadow )
				{
					// Make space for the top-right corner.
					//
					part.Y += this.SHADOW_DEPTH;
					part.Height -= this.SHADOW_DEPTH;
				}

				// Since the height may have been negative.
				//
				if ( part.Height > 0 )
				{
					LinearGradientBrush topBrush	= new LinearGradientBrush( part, startColor, endColor, LinearGradientMode.Horizontal );
					g.FillRectangle( topBrush, part );
					topBrush.Dispose();
				}
			}

			protected static bool IsLayeredWindowSupported
			{
				// UpdateLayeredWindow does nothing off Windows
				get { return NativeWindowMethods.IsWindows && OSFeature.Feature.IsPresent( OSFeature.LayeredWindows ); }
			}

			// Constant.
			internal int SHADOW_DEPTH { get { return this.IsFullTrust && IsLayeredWindowSupported ? 4 : 2; } }

			// State.
			private ShadowManager manager = null;		// Required so that the Shadow object can
			// refer to the state of the manager if necessary.

			private System.Drawing.Bitmap cachedBackground			= null;
			private System.Drawing.Bitmap cachedCompositeImage		= null;
			private System.Drawing.Point cachedBackgroundLocation	= Point.Empty;
			
			private bool isBottomShadow;
			private bool isPrimaryShadow;
			private bool hasBothShadows;

			private IntPtr hbitmap = IntPtr.Zero;
		}

		// Derived class that can be used when we have full trust.
		//
		private class ShadowEx : Shadow
		{
			internal ShadowEx( ShadowManager manager, bool isPrimaryShadow, bool isBottomShadow, bool hasBothShadows )
				: base( manager, isPrimaryShadow, isBottomShadow, hasBothShadows )
			{
			}

			protected override bool IsFullTrust { get { return true; } }

			protected override System.Windows.Forms.CreateParams CreateParams
			{
				get
				{
					CreateParams cp = base.CreateParams;

					// WS_EX_LAYERED is added only where layered windows are supported. Otherwise
					// ShadowEx paints through OnPaint like the base class.
					if ( ShadowManager.Shadow.IsLayeredWindowSupported )
						cp.ExStyle |= 0x00080000; // WS_EX_LAYERED

					return cp;
				}
			}

			protected override void CreateHandle()
			{
				// Even though it's a Form that's 1 pixel by 1 pixel, it gets resized to
				// accommodate its minimum size when it gets created. So, we need to remember
				// a 1-by-1 size before we create the handle and restore that size afterwards.
				//
				Size oldSize = this.Size;

				base.CreateHandle();

				this.Size = oldSize;

				// This runs after the size is restored, so the layered bitmap matches the final
				// 1-by-1 or assigned size.
				this.InitializeLayeredWindowSafe();
			}

			private void InitializeLayeredWindowSafe()
			{
				// If the handle hasn't been created yet, then the UpdateLayeredWindow call
				// will cause it to get created and the CreateHandle related code will be
				// reentered, which is not a good thing.
				//
				if ( !this.IsHandleCreated )
					return;

				if ( ShadowManager.Shadow.IsLayeredWindowSupported )
				{
					// Since DropDown is using this it should asserted to bypass any permission
					// demands.
					//
					SecurityPermission unmanagedCodeGrant = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					try
					{
						unmanagedCodeGrant.Assert();

						InitializeLayeredWindow();
						return;
						
					}
					catch ( SecurityException )
					{
					}
				}
			}
			
			private void InitializeLayeredWindow()
			{
				Bitmap bmpNew	= null;
				IntPtr winDC	= IntPtr.Zero;
				IntPtr memDC	= IntPtr.Zero;
				IntPtr hBmp		= IntPtr.Zero;
				IntPtr oldBmp	= IntPtr.Zero;

				Point location	= this.Location;
				Size size		= this.Size;

				try
				{
					// Premultiplied ARGB is the layout UpdateLayeredWindow expects when blending
					// with AC_SRC_ALPHA.
					bmpNew = new Bitmap( size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb );

					using ( Graphics gfx = Graphics.FromImage( bmpNew ) )
					{
						this.DrawShadows( gfx, this.Bounds );
					}

					// Call native UpdateLayeredWindow
					//
					NativeWindowMethods.SIZE dibDimensions				= NativeWindowMethods.SIZE.FromSize( size );
					// Passing the location also moves the layered window to the form's current
					// position on screen.
					NativeWindowMethods.POINT windowPositonInScreen		= NativeWindowMethods.POINT.FromPoint( location );
					NativeWindowMethods.POINT dibCoordinatesOfOriginOfImage	= new NativeWindowMethods.POINT( 0, 0 );

					IntPtr hWnd = this.Handle;

					NativeWindowMethods.BLENDFUNCTION blendFunction = new NativeWindowMethods.BLENDFUNCTION();
					blendFunction.BlendOp				= NativeWindowMethods.AC_SRC_OVER;
					blendFunction.BlendFlags			= 0;
					// 255 leaves the per-pixel alpha of the gradients as the only source of
					// transparency.
					blendFunction.SourceConstantAlpha	= 255;
					blendFunction.AlphaFormat			= NativeWindowMethods.AC_SRC_ALPHA; 

					// Get & use the desktop DC
					//
					winDC = NativeWindowMethods.GetDC( IntPtr.Zero );
	
					// Get handle to bitmap 
					//
					hBmp = bmpNew.GetHbitmap( Color.Black );
					
					memDC = NativeWindowMethods.CreateCompatibleDC( winDC );
				
					// Select object into the mem DC
					//
					oldBmp = NativeWindowMethods.SelectObject( memDC, hBmp );

					// Update the layered window.
					//
					NativeWindowMethods.UpdateLayeredWindow ( 
						hWnd, 
						winDC, 
						ref windowPositonInScreen,
						ref dibDimensions,
						memDC,
						ref dibCoordinatesOfOriginOfImage,
						0, 
						ref blendFunction, 
						NativeWindowMethods.ULW_ALPHA );
				}
				finally
				{
					// Clean up!
					//
					if ( memDC != IntPtr.Zero )
					{
						// The old bitmap is selected back before the DC and bitmap are deleted,
						// because a bitmap still selected into a DC cannot be deleted.
						NativeWindowMethods.SelectObject( memDC, oldBmp );
						NativeWindowMethods.DeleteDC( memDC );
					}
					
					if ( hBmp != IntPtr.Zero )
						NativeWindowMethods.DeleteObject( hBmp );
					
					if ( winDC != IntPtr.Zero )
						NativeWindowMethods.ReleaseDC( IntPtr.Zero, winDC );

					if ( bmpNew != null )
						bmpNew.Dispose();
				}
			}

			protected override void OnSizeChanged( EventArgs e )
			{
				// While the handle is being recreated, CreateHandle reinitializes the layered
				// content itself.
				if ( !this.RecreatingHandle )
				{
					this.InitializeLayeredWindowSafe();
				}

				base.OnSizeChanged( e );
			}
		}

		// Methods to create Shadows.		
		private Shadow CreateUnmanagedShadowForm( bool isPrimaryShadow, bool isBottomShadow, bool hasBothShadows )
		{
			return new ShadowEx( this, isPrimaryShadow, isBottomShadow, hasBothShadows );
		}

		/// <summary>
		/// Initializes a new <see cref="ShadowManager"/>.
		/// </summary>
		/// <param name="formToShadow">Form to shadow.</param>
		/// <param name="exclusionRect">Rectangle to exclude from the shadowing.</param>
		public ShadowManager( System.Windows.Forms.Form formToShadow, System.Drawing.Rectangle exclusionRect )
		{
			if ( formToShadow == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_148" ) );

			if ( formToShadow.IsDisposed )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_149" ) );

			this.formToShadow	= formToShadow;
			this.exclusionRect	= exclusionRect;

			this.formToShadow.Disposed += new EventHandler( this.OnFormDisposed );
			this.formToShadow.LocationChanged += new EventHandler( this.OnFormLocationChanged );
			this.formToShadow.SizeChanged += new EventHandler( this.OnFormSizeChanged );

			// Full trust means this assembly holds unmanaged code permission. Only then are the
			// native ShadowEx windows created.
			bool hasFullTrust = false;
			
			// Craft a permission.
			SecurityPermission unmanagedCodeGrant = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				
			try
			{
				// Try to assert this permission first (we may already have it through
				// Code Group Security asignments).
				unmanagedCodeGrant.Assert();

				// Demand the permission.
				// This will force us to go into the sandbox alternative, if this app can't demand this permission.
				unmanagedCodeGrant.Demand();

				// If we are here, we have fullTrust, if the above demand didn't throw.
				hasFullTrust = true;
			}
			catch
			{
			}
			
			// Any failure while creating or placing the shadows is swallowed, so some shadow
			// fields can stay null. Every use of them checks for null.
			try
			{
				if ( hasFullTrust )
					this.rightShadow1 = CreateUnmanagedShadowForm( true, false, true );
				else
					this.rightShadow1 = new Shadow( this, true, false, true );

				this.rightShadow1.Owner = this.formToShadow;

				if ( hasFullTrust )
					this.rightShadow2 = CreateUnmanagedShadowForm( false, false, true );
				else
					this.rightShadow2 = new Shadow( this, false, false, true );

				this.rightShadow2.Owner = this.formToShadow;

				if ( hasFullTrust )
					this.bottomShadow1 = CreateUnmanagedShadowForm( true, true, true );
				else
					this.bottomShadow1 = new Shadow( this, true, true, true );

				this.bottomShadow1.Owner = this.formToShadow;

				if ( hasFullTrust )
					this.bottomShadow2 = CreateUnmanagedShadowForm( false, true, true );
				else
					this.bottomShadow2 = new Shadow( this, false, true, true );

				this.bottomShadow2.Owner = this.formToShadow;

				// The shadows start hidden, because show is false until Show is called.
				this.PositionShadowWindows();
			}
			catch
			{
				// The above was just to try to use the fullTrust version of Shadow.
			}
		}

		/// <summary>
		/// Initializes a new <see cref="ShadowManager"/>.
		/// </summary>
		/// <param name="owningForm">Owning form.</param>
		/// <param name="shadowRect">Rectangle to shadow.</param>
		/// <param name="exclusionRect">Rectangle to exclude from the shadowing.</param>
		/// <param name="rightShadow">If true, the right shadow will be drawn.</param>
		/// <param name="bottomShadow">If true, the bottom shadow will be drawn.</param>
		public ShadowManager( System.Windows.Forms.Form owningForm, System.Drawing.Rectangle shadowRect,	System.Drawing.Rectangle exclusionRect, 
			bool rightShadow, bool bottomShadow )
		{
			if ( owningForm == null )
				throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_150" ) );

			if ( owningForm.IsDisposed )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_151" ) );


			// This constructor subscribes to no form events. The caller must update ShadowRect
			// when the area moves.
			this.owningForm		= owningForm;
			this.shadowRect		= shadowRect;
			this.exclusionRect	= exclusionRect;

			bool hasFullTrust = false;
			
			// Craft a permission.
			SecurityPermission unmanagedCodeGrant = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				
			try
			{
				// Try to assert this permission first (we may already have it through
				// Code Group Security asignments).
				unmanagedCodeGrant.Assert();

				// Demand the permission.
				// This will force us to go into the sandbox alternative, if this app can't demand this permission.
				unmanagedCodeGrant.Demand();

				// If we are here, we have fullTrust, if the above demand didn't throw.
				hasFullTrust = true;
			}
			catch
			{
			}
			
			try
			{
				bool owningFormTopMost = this.owningForm.TopMost;

				if ( rightShadow )
				{
					if ( hasFullTrust )
						this.rightShadow1 = CreateUnmanagedShadowForm( true, false, bottomShadow );
					else
						this.rightShadow1 = new Shadow( this, true, false, bottomShadow );

					this.rightShadow1.Owner = this.owningForm;

					if ( hasFullTrust )
						this.rightShadow2 = CreateUnmanagedShadowForm( false, false, bottomShadow );
					else
						this.rightShadow2 = new Shadow( this, false, false, bottomShadow );

					this.rightShadow2.Owner = this.owningForm;
				}

				if ( bottomShadow )
				{
					if ( hasFullTrust )
						this.bottomShadow1 = CreateUnmanagedShadowForm( true, true, rightShadow );
					else
						this.bottomShadow1 = new Shadow( this, true, true, rightShadow );

					this.bottomShadow1.Owner = this.owningForm;
					
					if ( hasFullTrust )
						this.bottomShadow2 = CreateUnmanagedShadowForm( false, true, rightShadow );
					else
						this.bottomShadow2 = new Shadow( this, false, true, rightShadow );

					this.bottomShadow2.Owner = this.owningForm;
				}

				this.PositionShadowWindows();
			}
			catch
			{
				// The above was just to try to use the fullTrust version of Shadow.
			}
		}

		/// <summary>
		/// Gets/sets the exclusion rectangle.
		/// </summary>
		public System.Drawing.Rectangle ExclusionRect
		{
			get { return this.exclusionRect; }

			set
			{
				// Shadows are repositioned only on a real change.
				if ( value != this.exclusionRect )
				{
					this.exclusionRect = value;

					this.PositionShadowWindows();
				}
			}
		}

		/// <summary>
		/// Gets/sets the shadow rectangle.
		/// </summary>
		public System.Drawing.Rectangle ShadowRect
		{
			get { return this.shadowRect; }

			set
			{
				if ( value != this.shadowRect )
				{
					this.shadowRect = value;

					this.PositionShadowWindows();
				}
			}
		}

		/// <summary>
		/// Hides the shadows.
		/// </summary>
		public void Hide()
		{
			// Clearing show also stops later moves or resizes from showing the shadows again.
			this.show = false;

			if ( this.rightShadow1 != null )
				this.rightShadow1.Hide();

			if ( this.rightShadow2 != null )
				this.rightShadow2.Hide();

			if ( this.bottomShadow1 != null )
				this.bottomShadow1.Hide();

			if ( this.bottomShadow2 != null )
				this.bottomShadow2.Hide();
		}

		/// <summary>
		/// Refreshes the shadows.
		/// </summary>
		public void Refresh()
		{
			if ( this.rightShadow1 != null )
				this.rightShadow1.Refresh();

			if ( this.rightShadow2 != null )
				this.rightShadow2.Refresh();

			if ( this.bottomShadow1 != null )
				this.bottomShadow1.Refresh();

			if ( this.bottomShadow2 != null )
				this.bottomShadow2.Refresh();
		}

		/// <summary>
		/// Makes the shadows visible.
		/// </summary>
		public void Show()
		{
			// PositionShadowWindows does the actual showing, because it shows each placed part
			// when show is true.
			this.show = true;

			this.PositionShadowWindows();
		}

		/// <summary>
		/// Overriden. <see cref="Infragistics.Shared.SubObjectBase.OnDispose"/>
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.rightShadow1 != null )
			{
				// Each shadow is hidden before disposal, and its field is cleared so later calls
				// skip it.
				this.rightShadow1.Hide();
				this.rightShadow1.Dispose();
				this.rightShadow1 = null;
			}

			if ( this.rightShadow2 != null )
			{
				this.rightShadow2.Hide();
				this.rightShadow2.Dispose();
				this.rightShadow2 = null;
			}

			if ( this.bottomShadow1 != null )
			{
				this.bottomShadow1.Hide();
				this.bottomShadow1.Dispose();
				this.bottomShadow1 = null;
			}

			if ( this.bottomShadow2 != null )
			{
				this.bottomShadow2.Hide();
				this.bottomShadow2.Dispose();
				this.bottomShadow2 = null;
			}

			if ( this.formToShadow != null )
			{
				// Removing a new delegate detaches the handler added earlier, because delegates
				// compare equal by target and method.
				this.formToShadow.Disposed -= new EventHandler( this.OnFormDisposed );
				this.formToShadow.LocationChanged -= new EventHandler( this.OnFormLocationChanged );
				this.formToShadow.SizeChanged -= new EventHandler( this.OnFormSizeChanged );
				this.formToShadow = null;
			}
		}

		private void OnFormDisposed( object sender, System.EventArgs e )
		{
			// Disposing the shadowed form disposes this manager and its shadow windows.
			this.Dispose();
		}

		private void OnFormLocationChanged( object sender, System.EventArgs e )
		{
			this.PositionShadowWindows();
		}

		private void OnFormSizeChanged( object sender, System.EventArgs e )
		{
			this.PositionShadowWindows();
		}

		/// <summary>
		/// Lays out up to four strips around the target rectangle. A form passed as formToShadow
		/// uses its live Bounds, while an owning form uses the stored shadowRect. For bounds
		/// (100,100,200,150) at depth 4, the right strip is (300,104,4,146) and the bottom strip is
		/// (104,250,200,4). The bottom strip is as wide as the form when a right shadow exists, so
		/// it also covers the square below the right strip.
		/// </summary>
		private void PositionShadowWindows()
		{
			Rectangle rect;
			
			// With neither form set there is nothing to position against.
			if ( this.formToShadow != null )
				rect = this.formToShadow.Bounds;
			else if ( this.owningForm != null )
				rect = this.shadowRect;
			else
				return;

			// Reset shadow rectangles.
			//
			Rectangle shadowRect = new Rectangle();

			if ( this.rightShadow1 != null )
			{
				int shadowDepth = this.rightShadow1.SHADOW_DEPTH;

				shadowRect.X = rect.Right;
				shadowRect.Y = rect.Top + shadowDepth;
				shadowRect.Width = shadowDepth;
				// Example: a form 2 pixels tall with depth 4 gives a zero-height strip instead of
				// a negative one.
				shadowRect.Height = Math.Max( 0, rect.Height - shadowDepth );

				// The exclusion splits the strip in two. Shadow1 covers what lies above it and
				// shadow2 what lies below. Either part is hidden when the exclusion reaches past
				// that end.
				if ( shadowRect.IntersectsWith( this.exclusionRect ) )
				{
					if ( this.exclusionRect.Top > shadowRect.Top )
					{
						// Shadow1 responsible for upper portion.
						//
						Rectangle r = shadowRect;
						// Example: strip top 104 and exclusion top 180 give an upper part 76
						// pixels tall.
						r.Height = this.exclusionRect.Top - shadowRect.Top;
						this.rightShadow1.ReconstructCachedCompositeImage( r );
						this.rightShadow1.Bounds = r;

						this.rightShadow1.IsPrimaryShadow = true;

						if ( this.show )
						{
							this.rightShadow1.ShowNoActivate();
							this.rightShadow1.Refresh();
						}
					}
					else
					{
						this.rightShadow1.Hide();
					}

					if ( this.exclusionRect.Bottom < shadowRect.Bottom )
					{
						// Shadow2 responsible for lower portion.
						//
						Rectangle r = shadowRect;
						r.Y = this.exclusionRect.Bottom;
						r.Height = shadowRect.Bottom - this.exclusionRect.Bottom;

						this.rightShadow2.ReconstructCachedCompositeImage( r );
						this.rightShadow2.Bounds = r;

						if ( this.show )
						{
							this.rightShadow2.ShowNoActivate();
							this.rightShadow2.Refresh();
						}
					}
					else
					{
						this.rightShadow2.Hide();
					}
				}
				else
				{
					// The Bottom shadow was present and it must have existed at the bottom-right
					// corner of the Form.
					// Now, the Form has changed its size. Hence, allow it to be painted at the bottom-right
					// corner of the Form by terminating the painting responsibility of the rightShadow1.
					//
					if ( !exclusionRect.IsEmpty && exclusionRect.Bottom == rect.Top && exclusionRect.Right == rect.Right )
					{
						rightShadow1.IsPrimaryShadow = false;
						shadowRect.Height += shadowRect.Top - rect.Top;
						shadowRect.Y = rect.Y;
					}
					else
						rightShadow1.IsPrimaryShadow = true;

					this.rightShadow1.ReconstructCachedCompositeImage( shadowRect );
					this.rightShadow1.Bounds = shadowRect;

					if ( this.show )
					{
						this.rightShadow1.ShowNoActivate();
						this.rightShadow1.Refresh();
					}

					// rightShadow2 is used without a null check here and in the branches above.
					// The constructors always assign it right after rightShadow1.
					this.rightShadow2.Hide();
				}
			}

			if ( this.bottomShadow1 != null )
			{
				int shadowDepth = this.bottomShadow1.SHADOW_DEPTH;

				// All four fields of shadowRect are reassigned here, so nothing from the
				// right-strip pass carries over.
				shadowRect.X = rect.Left + shadowDepth;
				shadowRect.Y = rect.Bottom;
				if ( this.rightShadow1 != null )
					shadowRect.Width = rect.Width;
				else
					shadowRect.Width = rect.Width - shadowDepth;
				// Negative widths are clamped to zero, as with the right strip's height.
				shadowRect.Width = Math.Max( 0, shadowRect.Width );
				shadowRect.Height = shadowDepth;

				if ( shadowRect.IntersectsWith( this.exclusionRect ) )
				{
					if ( this.exclusionRect.Left > shadowRect.Left )
					{
						// Shadow1 responsible for upper portion.
						//
						Rectangle r = shadowRect;
						r.Width = this.exclusionRect.Left - shadowRect.Left;

						this.bottomShadow1.ReconstructCachedCompositeImage( r );
						this.bottomShadow1.Bounds = r;

						this.bottomShadow1.IsPrimaryShadow = true;
						// The left part stops at the exclusion, so it must not reserve room for
						// the bottom-right corner.
						this.bottomShadow1.HasBothShadows = false;

						if ( this.show )
						{
							this.bottomShadow1.ShowNoActivate();
							this.bottomShadow1.Refresh();
						}
					}
					else
						this.bottomShadow1.Hide();

					// This test compares against the form's right edge, not the strip's, which is
					// wider by shadowDepth when a right shadow exists.
					if ( this.exclusionRect.Right < rect.Right )
					{
						// Shadow2 responsible for lower portion.
						//
						Rectangle r = shadowRect;
						r.X = this.exclusionRect.Right;
						r.Width = shadowRect.Right - this.exclusionRect.Right;

						this.bottomShadow2.ReconstructCachedCompositeImage( r );
						this.bottomShadow2.Bounds = r;

						if ( this.show )
						{
							this.bottomShadow2.ShowNoActivate();
							this.bottomShadow2.Refresh();
						}
					}
					else
						this.bottomShadow2.Hide();
				}
				else
				{
					// The RightShadow was present and it must have existed at the bottom-right
					// corner of the Form.
					// Now, the Form has changed its size. Hence, allow it to be painted at the bottom-right
					// corner of the Form by terminating the painting responsibility of the bottomShadow1.
					//
					if ( !exclusionRect.IsEmpty && exclusionRect.Right <= rect.Left && exclusionRect.Bottom >= rect.Top + 1 )
					{
						bottomShadow1.IsPrimaryShadow = false;
						shadowRect.Width += shadowRect.Left - rect.Left;
						shadowRect.X = rect.X;
					}
					else
						bottomShadow1.IsPrimaryShadow = true;

					this.bottomShadow1.ReconstructCachedCompositeImage( shadowRect );
					this.bottomShadow1.Bounds = shadowRect;

					// An uninterrupted bottom strip always ends in the rounded bottom-right
					// corner, even when rightShadow1 is null.
					this.bottomShadow1.HasBothShadows = true;
					if ( this.show )
					{
						this.bottomShadow1.ShowNoActivate();
						this.bottomShadow1.Refresh();
					}

					this.bottomShadow2.Hide();
				}
			}
		}

		// State.
		private System.Drawing.Rectangle shadowRect	= Rectangle.Empty;
		private System.Drawing.Rectangle exclusionRect = Rectangle.Empty;

		private System.Windows.Forms.Form formToShadow = null;
		private System.Windows.Forms.Form owningForm = null;

		private bool show = false;

		// The shadows.
		private Shadow rightShadow1		= null;
		private Shadow rightShadow2		= null;
		private Shadow bottomShadow1	= null;
		private Shadow bottomShadow2	= null;
	}
}
