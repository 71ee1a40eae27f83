/*
 * Shows a small borderless 28-pixel window that marks the panning origin on screen. The
 * constructor and the two Reset methods pick one of three embedded bitmaps from the horizontal and
 * vertical panning flags and set it as the background image. When the handle is first created, the
 * window is cut to the bitmap's shape, with magenta pixels left out. ShowMarker centers the window
 * on a screen point. Whenever the marker is activated, it hands activation back to the owning
 * control's form and raises itself above it.
 */
#region Using directives
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D ;
using System.Drawing.Design ;
using System.Windows.Forms;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Serves solely to provide a visual interface for origin setting through
	/// user input.
	/// </summary>
	internal class OriginMarker : System.Windows.Forms.Form
	{
		// Private member variables
		//
		private const int	originMarkSize = 28;
		/// <summary>
		/// Together with supportsHorizontalPanning, this picks which bitmap InitializePanningBitmap
		/// loads, and so the marker's look and shape.
		/// </summary>
		private bool		supportsVerticalPanning = false;
		private bool		supportsHorizontalPanning = false;
        private UltraControlBase owningControl = null;
        private bool firstShow = true;
		#region OriginMarker

		/// <summary>
		/// Constructor for OriginMarker.
		/// </summary>
		internal OriginMarker( UltraControlBase owningControl, bool supportsVerticalPanning, bool supportsHorizontalPanning )
		{
            this.Hide();
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.FormBorderStyle = FormBorderStyle.None;			
			this.Size = new Size( originMarkSize, originMarkSize );
            this.owningControl = owningControl;

			this.supportsVerticalPanning = supportsVerticalPanning;
			this.supportsHorizontalPanning = supportsHorizontalPanning;

			// Only width and height are fixed here. The following SetBounds then puts the top-left
			// corner at the current cursor position.
			this.SetBoundsCore( 0, 0, 
				originMarkSize, originMarkSize, 
				BoundsSpecified.Width | BoundsSpecified.Height );

			this.SetBounds( System.Windows.Forms.Cursor.Position.X,
				System.Windows.Forms.Cursor.Position.Y,
				originMarkSize, originMarkSize );
			// Throws if both panning flags are false, since no bitmap is chosen in that case.
			this.InitializePanningBitmap();
		}
		#endregion // OriginMarker	

		#region ResetHorizontalPanning

		/// <summary>
		/// Reloads the bitmap only when the flag really changes, so repeated calls with the same
		/// value do no work.
		/// </summary>
		internal void ResetHorizontalPanning( bool newValue )
		{
			if ( this.supportsHorizontalPanning != newValue )
			{
				this.supportsHorizontalPanning = newValue;
				this.InitializePanningBitmap();
			}
		}
		#endregion // ResetHorizontalPanning

		#region ResetVerticalPanning

		internal void ResetVerticalPanning( bool newValue )
		{
			if ( this.supportsVerticalPanning != newValue )
			{
				this.supportsVerticalPanning = newValue;
				this.InitializePanningBitmap();
			}
		}
		#endregion // ResetVerticalPanning

		#region InitializePanningBitmap

		private void InitializePanningBitmap( )
		{
			Type	type		= typeof(UltraControlBase);
			Stream	bitmapStream = null;

			// Create a resource stream for the bitmap that we want.
			//
			if ( this.supportsHorizontalPanning && this.supportsVerticalPanning )
			{
				// The resource is looked up relative to UltraControlBase's namespace in that
				// type's assembly.
				bitmapStream = type.Module.Assembly.GetManifestResourceStream( type, "2DPanning.bmp" );
			}
			else if ( this.supportsHorizontalPanning )
			{
				bitmapStream = type.Module.Assembly.GetManifestResourceStream( type, "HorizontalOnlyPanning.bmp" );
			}
			else if ( this.supportsVerticalPanning )
			{
				bitmapStream = type.Module.Assembly.GetManifestResourceStream( type, "VerticalOnlyPanning.bmp" );
			}	
			
			// If we have a non-null bitmap stream, we should be able to load from it.
			//
			if ( bitmapStream != null )
			{
				this.BackgroundImage = new Bitmap( bitmapStream );
				return;
			}

			// Reached when neither flag is set or the resource stream is not found.
			throw new Exception( SR.GetString("LE_Exception_91") );
		}
		#endregion // InitializePanningBitmap

		#region CreateHandle

		/// <summary>
		/// CreateHandle
		/// </summary>
        protected override void CreateHandle()
		{
			base.CreateHandle();
			
			// Set the size of the form.
			if ( !this.RecreatingHandle )
			{
				this.Size = new Size( originMarkSize, originMarkSize );

				// Create a region based on the background image.
				//
				using (ImageRegion imageRegion = new ImageRegion(this.BackgroundImage, Color.Magenta)) 
				{
					// The region is cloned because the ImageRegion that owns the original is
					// disposed when the using block ends.
					this.Region = (Region)( imageRegion.Region.Clone() );
				}
			}
		}
		#endregion // CreateHandle


		#region ShowMarker

		internal void ShowMarker( Point screenPos )
		{
            if (this.firstShow)
            {
                this.firstShow = false;
            }
			Point newPos = screenPos;
			// 14 is half of originMarkSize, which centers the marker on screenPos. For example,
			// (100, 50) places the corner at (86, 36).
			newPos.X -= 14;
			newPos.Y -= 14;
			this.SetBounds(newPos.X, newPos.Y, originMarkSize, originMarkSize, BoundsSpecified.All);
			this.Show();
		}
		#endregion // ShowMarker

		#region OnActivated

		/// <summary>
		/// OnActivated
		/// </summary>
        protected override void OnActivated(EventArgs e)
		{
            if (null == this.owningControl)
                return;

			Form parentForm = this.owningControl.FindForm();
			
			if ( null == parentForm )
				return;

			// Passing activation back keeps the parent form active while the marker stays visible
			// on top.
			parentForm.Activate();
			
			this.BringToFront();
		}
		#endregion // OnActivated
	}
}
