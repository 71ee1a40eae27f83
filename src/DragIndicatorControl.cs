using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Drawing2D = System.Drawing.Drawing2D;

namespace Infragistics.Win
{
	/// <summary>
	/// Control used to display indicators for floating docking windows.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class DragIndicatorControl : Control, IDockingArea
	{
		private Bitmap bitmap = null;

		/// <summary>
		/// Initializes a new instance of a <see cref="DragIndicatorControl"/>.
		/// </summary>
		public DragIndicatorControl()
		{
			// With UserPaint, AllPaintingInWmPaint and DoubleBuffer, painting happens only in
			// OnPaint without flicker. Being non-selectable, the indicator never takes focus.
			this.SetStyle ( ControlStyles.DoubleBuffer, true );

			this.SetStyle ( ControlStyles.Selectable, false );

			this.SetStyle ( ControlStyles.StandardClick, false );

			this.SetStyle ( ControlStyles.AllPaintingInWmPaint, true );

			this.SetStyle ( ControlStyles.SupportsTransparentBackColor, false );

			this.SetStyle ( ControlStyles.UserPaint, true );

			this.SetStyle ( ControlStyles.FixedWidth, true );

			this.SetStyle ( ControlStyles.FixedHeight, true );
		}

		/// <summary>
		/// Method used to initialize the content of the control based on a given element.
		/// </summary>
		public void Initialize(UIElement element)
		{
			// A null element leaves the bitmap, region and size as they were.
			if (element == null)
				return;

			Rectangle r = element.Rect;
			Bitmap bitmap = null;
			Graphics graphics = null;
			Drawing2D.Matrix transform = null;
			Region region = null;

			try
			{
				// The Bitmap constructor throws for a zero width or height. The finally block
				// still runs.
				bitmap = new Bitmap(r.Width, r.Height);
				graphics = Graphics.FromImage(bitmap);
				// This shifts the element's own rectangle to the origin. An element at (100,50)
				// draws its top-left pixel at (0,0).
				transform = new Drawing2D.Matrix(1f, 0f, 0f, 1f, -r.X, -r.Y);

				graphics.RenderingOrigin = new Point(r.X, r.Y);
				graphics.Transform = transform;

				element.Draw(graphics, r, false, AlphaBlendMode.Optimized);

				region = element.Region;
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();

				if (transform != null)
					transform.Dispose();

				// Runs in finally, so a bitmap is kept even if Draw threw, possibly only partly
				// drawn.
				if (bitmap != null)
					this.bitmap = bitmap;

				if (region != null)
				{
					// The element region is in the same coordinates as its rectangle, so it gets
					// the same shift as the drawing.
					region.Translate(-r.X, -r.Y);
					this.Region = region;
				}
			}

			this.Size = r.Size;
			this.Invalidate();
		}
		
		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>
		/// <param name="e">Paint event arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{	
			base.OnPaint(e);
			
			if (this.bitmap != null)
				e.Graphics.DrawImageUnscaled(this.bitmap, 0, 0);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="DragIndicatorControl"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">Indicates whether to releases only unmanaged resources or both managed and unmanaged resources. </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.bitmap != null)
				{
					this.bitmap.Dispose();
					this.bitmap = null;
				}
			}

			base.Dispose (disposing);
		}

		#region IDockingArea Members

		/// <summary>
		/// 1001 ranks this above DropIndicatorControl, which uses 1000.
		/// </summary>
		int IDockingArea.PriorityLevel 
		{
			get 
			{
				// Use a value greater than the drop indicator's priority level.
				return 1001;
			}
		}

		#endregion // IDockingArea Members		
	}
}
