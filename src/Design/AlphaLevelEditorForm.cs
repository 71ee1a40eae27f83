/*
 * Lets the user pick an alpha level from 0 to 255 on a track bar and shows a small preview of it.
 * Each scroll or value change raises OnAlphaLevelChanged with the new level and repaints the
 * preview label. The static PaintAlphaPreview draws the preview. On Windows it draws a highlighted
 * box with the level's number into a memory device context and alpha-blends that onto the target.
 * Elsewhere it does the same blend with a GDI+ color matrix. Both paths treat level 0 as fully
 * opaque.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win.Design
{	
	/// <summary>
	/// Borderless form for editing an alpha level with a track bar and a blended preview.
	/// </summary>
	internal class AlphaLevelEditorForm: Form
	{
		#region Member Variables
		
		private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Label	  lblPreviewDest;
		private System.ComponentModel.Container components = null;
        #endregion // Member Variables

		#region Constructor 
		internal AlphaLevelEditorForm(int alphaLevel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Set after InitializeComponent because the track bar only exists from then on. The
			// TrackBar throws if the value is outside 0 to 255. No listener can be attached yet,
			// so no event is raised here.
			this.trackBar1.Value = alphaLevel;
		}		
		#endregion //Constructor
		
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion //Dispose

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.lblPreviewDest = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.LargeChange = 16;
            this.trackBar1.Location = new System.Drawing.Point(60, 0);
            this.trackBar1.Maximum = 255;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(208, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.TickFrequency = 16;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // lblPreviewDest
            // 
            this.lblPreviewDest.Location = new System.Drawing.Point(0, 0);
            this.lblPreviewDest.Name = "lblPreviewDest";
            this.lblPreviewDest.Size = new System.Drawing.Size(60, 37);
            this.lblPreviewDest.TabIndex = 1;
            this.lblPreviewDest.Paint += new System.Windows.Forms.PaintEventHandler(this.lblPreviewDest_Paint);
            // 
            // AlphaLevelEditorForm
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(272, 37);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.lblPreviewDest,
                                                                          this.trackBar1});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(272, 37);
            this.Name = "AlphaLevelEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion // Windows Form Designer generated code		

        #region Events Handlers

		#region trackBar1_Scroll
		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			// Scroll and ValueChanged both route here, so one drag can deliver the same level to
			// listeners more than once.
			ProcessValueChanged();
		}
		#endregion //trackBar1_Scroll

		#region trackBar1_ValueChanged
		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			ProcessValueChanged();
		}
		#endregion //trackBar1_ValueChanged		
	
		#region lblPreviewDest_Paint
        private void lblPreviewDest_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The 10-pixel inset makes the highlighted box smaller than the label: a 60x37 rect
            // gives a 40x17 box.
            AlphaLevelEditorForm.PaintAlphaPreview((short)this.trackBar1.Value, e.Graphics, e.ClipRectangle, 10);
        }
		#endregion //lblPreviewDest_Paint
		#endregion //Events Handlers

		#region Properties

		#region OnAlphaLevelChanged
        internal event OnAlphaLevelChangedEventHandler OnAlphaLevelChanged;
        #endregion //OnAlphaLevelChanged
		
		#endregion //Properties

		#region Methods

		#region ProcessValueChanged
		private void ProcessValueChanged()
		{
			// Both the event and the preview refresh happen only when a listener is attached.
			if (null != this.OnAlphaLevelChanged)
			{
				AlphaLevelChangedEventArgs e = new AlphaLevelChangedEventArgs((short)this.trackBar1.Value);
				this.OnAlphaLevelChanged(this, e);
				// Refresh repaints the label at once, so the preview follows the track bar while
				// dragging.
				this.lblPreviewDest.Refresh();
			}
		}
		#endregion //ProcessValueChanged

		#region PaintAlphaPreview
		internal static void PaintAlphaPreview(short alphaLevel, Graphics graphics, Rectangle rectToPaint, int innerRectDelta) 
		{
			IntPtr hdcMem				= IntPtr.Zero;
			IntPtr hdcMem2				= IntPtr.Zero;
			Graphics osGraphics			= null;
			IntPtr hBitmap				= IntPtr.Zero;
			IntPtr hPrevBitmap			= IntPtr.Zero;

			Rectangle r					= rectToPaint;
			Rectangle bounds;

			bounds = r;
			bounds.Inflate(-innerRectDelta, -innerRectDelta);

			// off Windows there are no device contexts to blend: take the managed path
			if (!NativeWindowMethods.IsWindows)
			{
				AlphaLevelEditorForm.PaintAlphaPreviewManaged(alphaLevel, graphics, r, bounds);
				return;
			}

			try
			{
				new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

				// The background is filled before GetHdc, because the Graphics cannot be drawn on
				// while its HDC is held.
				graphics.FillRectangle(SystemBrushes.Control, r);
				hdcMem2 = graphics.GetHdc();

				hdcMem = NativeWindowMethods.CreateCompatibleDC(IntPtr.Zero);

				if (IntPtr.Zero != hdcMem)
				{
					// The bitmap is made compatible with the target DC rather than the memory DC,
					// so its pixel format matches the surface it is blended onto.
					hBitmap = NativeWindowMethods.CreateCompatibleBitmap(hdcMem2, r.Width, r.Height);

					if(hBitmap != IntPtr.Zero)
					{
						// The bitmap that was selected before is kept so it can be selected back
						// in before the DC is deleted.
						hPrevBitmap = NativeWindowMethods.SelectObject(hdcMem, hBitmap);
						osGraphics = Graphics.FromHdcInternal(hdcMem);
						if (null != osGraphics)
						{
							osGraphics.FillRectangle(SystemBrushes.Control, r);
							osGraphics.FillRectangle(SystemBrushes.Highlight, bounds);
							Font litleFont = new Font("Tahoma", 10, FontStyle.Bold );	
							Size size = osGraphics.MeasureString(alphaLevel.ToString(), litleFont).ToSize();
							osGraphics.DrawString(alphaLevel.ToString(), litleFont, SystemBrushes.HighlightText, (r.Width - size.Width) /2, (r.Height - size.Height)/2 );
							// Flush makes sure the GDI+ drawing reaches the bitmap before
							// AlphaBlend reads it.
							osGraphics.Flush();

							litleFont.Dispose();
						}
					}
				}

				// The level is shifted into bits 16 to 23 and the other bits stay zero. For
				// example, 128 gives 0x800000. Level 0 packs the same value as 255, so it blends
				// as fully opaque, like the managed path.
				int alpha = (alphaLevel == 0) ? 0xFF0000 : alphaLevel * 0x10000;

				NativeWindowMethods.AlphaBlend(hdcMem2, r.Left, r.Top, r.Width, r.Height, hdcMem, r.Left, r.Top, r.Width, r.Height, alpha);

				CodeAccessPermission.RevertAssert();
			}
			finally
			{				
				// The HDC must be released before the frame is drawn through graphics just below.
				if(hdcMem2 != IntPtr.Zero)
					graphics.ReleaseHdc(hdcMem2);
				
				graphics.DrawRectangle(SystemPens.WindowFrame, bounds);
			
				if (null != osGraphics)
				{
					osGraphics.Dispose();
					osGraphics = null;
				}
 
				// The original bitmap is restored before DeleteDC, so that hBitmap is no longer
				// selected when DeleteObject frees it.
				if (hdcMem != IntPtr.Zero)
				{
					if (hPrevBitmap != IntPtr.Zero)
					{
						NativeWindowMethods.SelectObject(hdcMem, hPrevBitmap);
					}					

					NativeWindowMethods.DeleteDC(hdcMem);
					hdcMem = IntPtr.Zero;
				}

				if (hBitmap != IntPtr.Zero)
				{
					NativeWindowMethods.DeleteObject(hBitmap);
					hBitmap = IntPtr.Zero;
				}
			}
		}
		#endregion // PaintAlphaPreview

		#region PaintAlphaPreviewManaged
		// Paints what PaintAlphaPreview paints, blending the preview through a color matrix
		// instead of AlphaBlend: the highlighted inner rect with the level's number, drawn
		// over the control color at the level's opacity (0 meaning opaque).
		private static void PaintAlphaPreviewManaged(short alphaLevel, Graphics graphics, Rectangle r, Rectangle bounds)
		{
			graphics.FillRectangle(SystemBrushes.Control, r);

			// Bitmap cannot be created with a zero width or height, so an empty rect gets only the
			// background and the frame.
			if (r.Width > 0 && r.Height > 0)
			{
				using (Bitmap preview = new Bitmap(r.Width, r.Height))
				{
					using (Graphics osGraphics = Graphics.FromImage(preview))
					{
						// The translation lets drawing use r's coordinates while landing at the
						// bitmap's origin.
						osGraphics.TranslateTransform(-r.Left, -r.Top);
						osGraphics.FillRectangle(SystemBrushes.Control, r);
						osGraphics.FillRectangle(SystemBrushes.Highlight, bounds);

						using (Font litleFont = new Font("Tahoma", 10, FontStyle.Bold))
						{
							Size size = osGraphics.MeasureString(alphaLevel.ToString(), litleFont).ToSize();
							osGraphics.DrawString(alphaLevel.ToString(), litleFont, SystemBrushes.HighlightText, r.Left + (r.Width - size.Width) / 2, r.Top + (r.Height - size.Height) / 2);
						}
					}

					System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
					// Matrix33 scales each pixel's alpha. Level 0 becomes 1.0 (opaque), and 128
					// becomes about 0.502.
					matrix.Matrix33 = (alphaLevel == 0 ? 255 : alphaLevel) / 255f;

					using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
					{
						attributes.SetColorMatrix(matrix);
						graphics.DrawImage(preview, r, 0, 0, r.Width, r.Height, GraphicsUnit.Pixel, attributes);
					}
				}
			}

			// The frame is drawn after the blend, so it stays fully opaque whatever the level.
			graphics.DrawRectangle(SystemPens.WindowFrame, bounds);
		}
		#endregion // PaintAlphaPreviewManaged
		
		#endregion //Methods

		#region Delegates and Event Args

		#region OnAlphaLevelChangedEventHandler
        internal delegate void OnAlphaLevelChangedEventHandler(object sender, AlphaLevelChangedEventArgs e);
		#endregion //OnAlphaLevelChangedEventHandler

		#region AlphaLevelChangedEventArgs class
        internal class AlphaLevelChangedEventArgs : System.EventArgs
		{
			private short alphaLevel;

			internal AlphaLevelChangedEventArgs(short alphaLevel)
			{
				this.alphaLevel = alphaLevel;
			}

			internal short AlphaLevel
			{
				get { return this.alphaLevel; }
			}
		}
		#endregion // AlphaLevelChangedEventArgs class

		#endregion //Delegates and Event Args
    }
	
}
