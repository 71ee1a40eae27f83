using System.Security.Permissions; 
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
	public class DropIndicatorControl : Control, IDockingArea
	{
		private Size itemSize = Size.Empty;
		private Orientation orientation = Orientation.Vertical;
		private Brush brush = null;

		/// <summary>
		/// Initializes a new instance of a <see cref="DropIndicatorControl"/>.
		/// </summary>
		public DropIndicatorControl()
		{
			this.SetStyle ( ControlStyles.DoubleBuffer, true );

			this.SetStyle ( ControlStyles.Selectable, false );

			this.SetStyle ( ControlStyles.StandardClick, false );

			this.SetStyle ( ControlStyles.AllPaintingInWmPaint, true );

			// Opaque skips background erasing, because OnPaint fills the whole clip area itself.
			this.SetStyle ( ControlStyles.Opaque, true );

			this.SetStyle ( ControlStyles.SupportsTransparentBackColor, false );

			this.SetStyle ( ControlStyles.UserPaint, true );

			this.SetStyle ( ControlStyles.FixedWidth, true );

			this.SetStyle ( ControlStyles.FixedHeight, true );
		}

		/// <summary>
		/// Returns or sets the size of the item the indicator is shown for.
		/// </summary>
		public Size ItemSize
		{
			get
			{ 
				return this.itemSize;
			}
			
			set
			{
				// Unchanged values skip rebuilding the region.
				if (this.itemSize == value)
					return;

				this.itemSize = value;
				this.UpdateRegion();
			}
		}

		/// <summary>
		/// Returns or sets the orientation of the control indicator.
		/// </summary>
		[DefaultValue(Orientation.Vertical)]
		public Orientation Orientation
		{
			get
			{ 
				return this.orientation;
			}
			
			set
			{
				if (this.orientation == value)
					return;

				this.orientation = value;
				this.UpdateRegion();
			}
		}

		/// <summary>
		/// Returns or sets the brush used to paint the drop indicator.
		/// </summary>
		public Brush Brush
		{
			get
			{ 
				return this.brush;
			}
			
			set
			{
				if (this.brush == value)
					return;

				// A clone is stored, so the caller may dispose its own brush. The getter returns
				// the clone.
				this.brush = value != null ? value.Clone() as Brush : null;
			}
		}

		/// <summary>
		/// Method used to update the region used to visually compose the control.
		/// </summary>
		protected virtual void UpdateRegion()
		{
			// Before the handle exists nothing is built. OnCreateControl calls this again once
			// Created is true.
			if (!this.Created)
				return;

			Region region = GetArrowRegion(this.ItemSize, this.Orientation);
			Graphics graphics = null;
			Rectangle bounds = this.DisplayRectangle;

			try
			{
				graphics = DrawUtility.GetCachedGraphics(this);
				bounds = Rectangle.Ceiling(region.GetBounds(graphics));
			}
			finally
			{
				DrawUtility.ReleaseCachedGraphics(graphics);
			}

			// Only the size of the shape's bounds is applied, and the region decides which pixels
			// show.
			this.Size = bounds.Size;
			this.Region = region;
			this.Invalidate();
		}

		/// <summary>
		/// Builds two arrows facing each other. The first points down at the origin, and the second
		/// points up and is moved along by the item's extent plus 10. For a vertical indicator with
		/// ItemSize.Height 20, the tips sit at y 9 and 28.
		/// </summary>
		private static Region GetArrowRegion(Size itemSize, Orientation orientation)
		{
			Drawing2D.Matrix translate = null;
			Drawing2D.Matrix flip = null;
			Drawing2D.GraphicsPath gp = null;
			Region region = null;
			bool horz = (orientation == Orientation.Horizontal);

			// Start in the upper left corner of my sweet symbol and move clockwise.
			//
			Point[] mainPoints = new Point[]{
												new Point( 0, 4), // point 0 upper left
												new Point( 3, 4), // point 1  (left off 1 for my 45 handicap)
												new Point( 3, 0), // point 2
												new Point( 6, 0), // point 3
												new Point( 6, 4), // point 4 (right off 1 for the 135 crippler)
												new Point( 9, 4), // point 5
												new Point( 4, 9), // point 6
												new Point( 0, 4), // close the poly
										};

			if (horz)
				mainPoints[ 7 ].X -= 1;

			Point[] secondaryPoints = new Point[]{
													 new Point(-1, 4), 
													 new Point( 4,-2), 
													 new Point( 9, 4), 
													 new Point( 6, 4), 
													 new Point( 6, 8), 
													 new Point( 3, 8), 
													 new Point( 3, 4), 
													 new Point( 0, 4)
												 };

			if (horz)
				secondaryPoints[ 1 ].Y += 1;

			try
			{
				gp = new Drawing2D.GraphicsPath();
				translate = new Drawing2D.Matrix();

				gp.AddPolygon(mainPoints);
				// In horizontal mode the Width is used, because the later flip turns this y offset
				// into x.
				if (horz)
					translate.Translate(0f, itemSize.Width + 10f, Drawing2D.MatrixOrder.Append);
				else
					translate.Translate(0f, itemSize.Height + 10f, Drawing2D.MatrixOrder.Append);

				// Only the second arrow is moved, and the first stays at the origin.
				translate.TransformPoints(secondaryPoints);
				gp.AddPolygon(secondaryPoints);

				region = new Region(gp);

				if (horz)
				{
					// Swapping x and y mirrors the vertical shape across the diagonal, which gives
					// the horizontal layout.
					flip = new Drawing2D.Matrix(0f, 1f, 1f, 0f, 0f, 0f); // flip x & y
					region.Transform(flip);
				}
			}
			finally
			{
				if (translate != null)
					translate.Dispose();
				
				if (flip != null)
					flip.Dispose();

				if (gp != null)
					gp.Dispose();
			}

			// The caller owns the returned region, and UpdateRegion assigns it to Control.Region.
			return region;
 		}

		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>
		/// <param name="e">Paint event arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Red is used when no brush is set, so the fill always runs.
			Brush brush = this.brush;
			if (brush == null)
				brush = Brushes.Red;

			if (brush != null)
				e.Graphics.FillRectangle(brush, e.ClipRectangle);
			
			base.OnPaint(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.CreateControl"/> event.
		/// </summary>
		protected override void OnCreateControl()
		{
			// The base call comes first so that Created is true when the region is built.
			base.OnCreateControl ();
			this.UpdateRegion();
		}

		/// <summary>
		/// Returns the location in client coordinates required for the item specified
		/// </summary>
		/// <param name="itemBounds">Bounds of the item</param>
		/// <param name="alignment">Indicator alignment</param>
		/// <returns>Point</returns>
		public virtual Point GetDropIndicatorLocation(Rectangle itemBounds, IndicatorAlignment alignment)
		{
			// Offsets put an arrow tip on the item edge, and unknown alignments fall through to
			// Near. In vertical mode, an item at (100,50) with width 40 gives a location of
			// (96,41) for Near, (135,41) for Far and (116,41) for Center. The tips are then at x
			// 100, 139 and 120 on y 50.
			switch (alignment)
			{
				default:
				case IndicatorAlignment.Near:
					if (this.Orientation == Orientation.Vertical)
						return new Point(itemBounds.Left - 4, itemBounds.Top - 9);
					else
						return new Point(itemBounds.Left - 9, itemBounds.Top - 4);

				case IndicatorAlignment.Far:

					if (this.Orientation == Orientation.Vertical)
						return new Point(itemBounds.Left + itemBounds.Width - 5, itemBounds.Top - 9);
					else
						return new Point(itemBounds.Left - 9, itemBounds.Top + itemBounds.Height - 5);

				case IndicatorAlignment.Center:

					if (this.Orientation == Orientation.Vertical)
						return new Point(itemBounds.Left + (itemBounds.Width / 2) - 4, itemBounds.Top - 9);
					else
						return new Point(itemBounds.Left - 9, itemBounds.Top + (itemBounds.Height / 2) - 4);
			}
		}

		#region IDockingArea Members

		/// <summary>
		/// 1000 ranks this above all predefined levels but below DragIndicatorControl's 1001.
		/// </summary>
		int IDockingArea.PriorityLevel 
		{
			get 
			{
				// Use a value above all of the predefined priority levels.
				return 1000;
			}
		}

		#endregion // IDockingArea Members		
	}
}
