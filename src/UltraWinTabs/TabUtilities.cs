/*
 * Computes the outline of tabs that have a curved, slanted leading edge and a clipped trailing
 * corner, and paints their borders, in any of eight orientations. Each shape is built in one base
 * layout per axis (top-left for horizontal tabs, left-top for vertical tabs) and then mirrored or
 * rotated into place with a Matrix. GetPropertyPage2003Path returns a GraphicsPath for the tab
 * area, and DrawPropertyPage2003TabBorder strokes matching lines onto drawParams.Graphics in three
 * colour passes, swapping the Graphics transform for flipped orientations and restoring it
 * afterwards. Both methods clamp the slope extent to three pixels less than the tab length and
 * place the Bezier control points at 66% of that extent.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Static helpers only; the private constructor keeps instances from being created.
    /// </summary>
    internal class TabUtilities
    {
		private TabUtilities ()
		{
		}

		/// <summary>
		/// A 45-degree angle, so the slope runs as far along the tab as the tab is high.
		/// </summary>
		static readonly double PropertyPage2003RadianAngle = Math.PI / 4.0;
        internal static double CalculatePropertyPage2003SlopeExtent ( int height )
        {
            // tan(pi/4) is 1 up to floating-point rounding, so the result roughly equals the
            // height, e.g. height 20 gives about 20.
            return height * Math.Tan(PropertyPage2003RadianAngle);
        }

        /// <summary>
        /// Builds the tab outline in base coordinates, then applies one transform for the flipped
        /// orientations.
        /// </summary>
        internal static GraphicsPath GetPropertyPage2003Path( TabOrientation tabOrientation,
            Rectangle r, int leadingSlopeExtent )
		{
			RectangleF rect = new RectangleF ( r.X, r.Y, r.Width, r.Height );

			System.Drawing.Drawing2D.Matrix transform = null;

			GraphicsPath path = new GraphicsPath( FillMode.Winding );
			
			switch(tabOrientation)
			{
				case (TabOrientation.TopLeft):
				case (TabOrientation.TopRight):
				case (TabOrientation.BottomLeft):
				case (TabOrientation.BottomRight):
				// The labelled cases fall through to default, so any orientation outside the
				// vertical group gets the horizontal shape.
				default:
					// Since the bottom edge of the tab needs to be extended 1 pixel beyound the tab rect
					// we need to adjust the left and right edges by a pixel on each side

					if (tabOrientation==TabOrientation.TopRight)
					{
						// x' = Left + Right - x, e.g. Left 10 and Right 110 swap 10 and 110,
						// mirroring the TopLeft shape left to right.
						transform = new Matrix(-1, 0, 0, 1, rect.Right+rect.Left, 0);
					}
					else if (tabOrientation==TabOrientation.BottomLeft)
					{
						// Mirroring plus a 180-degree turn about the centre nets a top-to-bottom
						// flip, so the slope stays on the left.
						transform = new Matrix(-1, 0, 0, 1, rect.Right+rect.Left, 0);
						transform.RotateAt(180, new PointF ( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2) );
					}
					else if (tabOrientation==TabOrientation.BottomRight)
					{
						// A plain 180-degree turn moves the slope to the right and the open side
						// to the top.
						transform = new Matrix();
						transform.RotateAt(180, new PointF ( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2) );
					}

					// Enforce the angled side restriction
                    if (leadingSlopeExtent > rect.Width - 3)
                        leadingSlopeExtent =(int)rect.Width - 3;

					// Example: extent 17 and Left 0 give round(11.22 + 1) = 12.
					int	e = (int)Math.Round(leadingSlopeExtent * 0.66f + rect.Left + 1);
					//start below the visible bottom line
                    path.AddLine(rect.Left, rect.Bottom, rect.Left + 1, rect.Bottom - 1);

                    // Both control points lie on the top edge at x = e, so the curve rises from
                    // the bottom-left corner and meets the top edge tangentially at Left + extent.
                    path.AddBezier(rect.Left + 1, rect.Bottom - 1, e, rect.Top, e, rect.Top, rect.Left + leadingSlopeExtent, rect.Top);
                    // AddLine within one figure joins the previous end point to the new start
                    // point, so the small gaps between these segments are bridged automatically.
                    path.AddLine(rect.Left + leadingSlopeExtent, rect.Top - 0.5f, rect.Right - 2, rect.Top - 0.5f);

					// Enforce the fixed angle side restriction
                    path.AddLine(rect.Right - 1, rect.Top + 1, rect.Right, rect.Top + 2);

					path.AddLine( rect.Right + 0.5f, rect.Top + 2, rect.Right + 0.5f, rect.Bottom );
					// The bottom runs back to Left, so a fill covers the whole tab down to its
					// base.
					path.AddLine( rect.Right, rect.Bottom + 0.5f, rect.Left, rect.Bottom + 0.5f );
				
					break;
				
				// Same outline turned on its side: slope along the top, clipped corner at
				// bottom-left, open side on the right.
				case (TabOrientation.LeftTop):
				case (TabOrientation.LeftBottom):
				case (TabOrientation.RightTop):
				case (TabOrientation.RightBottom):

					// Since the right edge of the tab needs to be extended 1 pixel beyound the tab rect
					// we need to adjust the top and bottom edges by a pixel on each side

					if (tabOrientation==TabOrientation.LeftBottom)
					{
						// y' = Top + Bottom - y flips the shape vertically, moving the slope to
						// the bottom.
						transform = new Matrix(1, 0, 0, -1, 0, rect.Bottom+rect.Top);
					}
					else if (tabOrientation==TabOrientation.RightBottom)
					{ 
						transform = new Matrix();
						transform.Translate(0.5f, 0);
						// A half-pixel horizontal shift is added to the 180-degree turn.
						transform.RotateAt(180, new PointF ( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2) );
					}
					else if (tabOrientation==TabOrientation.RightTop)
					{ 
						// A vertical flip plus a 180-degree turn nets a left-to-right flip, so the
						// slope stays at the top with the open side on the left.
						transform = new Matrix(1, 0, 0, -1, 0, rect.Bottom+rect.Top);
						transform.RotateAt(180, new PointF ( rect.Left + rect.Width / 2, rect.Top + rect.Height / 2) );
					}

					// Enforce the angled side restriction

                    if (leadingSlopeExtent > rect.Height - 3)
                        leadingSlopeExtent =(int)rect.Height - 3;

					// The vertical counterpart of e, measured down from Top.
					int	f = (int)Math.Round(leadingSlopeExtent * 0.66f + rect.Top + 1);
					// Start above the visible "noodle"
                    path.AddLine(rect.Right + 0.5f, rect.Top, rect.Right - 1, rect.Top + 1);

                    // The curve runs from the top-right corner to the left edge at Top + extent.
                    path.AddBezier(rect.Right - 1, rect.Top + 1, rect.Left, f, rect.Left, f, rect.Left, rect.Top + leadingSlopeExtent);

                    path.AddLine(rect.Left, rect.Top + leadingSlopeExtent, rect.Left, rect.Bottom - 2);

                    path.AddLine(rect.Left + 1, rect.Bottom - 1, rect.Left + 2, rect.Bottom);
                    path.AddLine(rect.Left + 2, rect.Bottom + 0.5f, rect.Right + 0.5f, rect.Bottom + 0.5f);

					// Enforce the fixed angle side restriction
                    path.AddLine(rect.Right + 0.5f, rect.Top, rect.Right + 0.5f, rect.Bottom);

					break;

			}

			// TopLeft, LeftTop and unlisted orientations leave transform null, so the path is used
			// as built.
			if ( null != transform )
			{
				path.Transform ( transform );
				transform.Dispose( );
			}

			// The new path is returned without being disposed here.
			return	path;
		}


        /// <summary>
        /// Rectangle is a value type, so the adjustments made to rect below stay local to this
        /// call.
        /// </summary>
        internal static void DrawPropertyPage2003TabBorder( ref UIElementDrawParams drawParams,
            TabOrientation tabOrientation, Rectangle rect, int leadingSlopeExtent )
        {
            Graphics graphics = drawParams.Graphics;
            System.Drawing.Drawing2D.Matrix genericTransform = null;
            System.Drawing.Drawing2D.Matrix transform = null;

            // An empty BorderColor falls back to ForeColor.
            Color borderColor = drawParams.AppearanceData.BorderColor;
            if ( borderColor.IsEmpty )
                borderColor = drawParams.AppearanceData.ForeColor;
            // White with the border's alpha, used for the inner highlight pass.
            Color graySubBorderColor = Color.FromArgb(borderColor.A, Color.White);
            Color grayRightBorderColor = DrawUtility.LightLight(borderColor);
            Color grayBorderColor = borderColor;
            Pen grayPen = drawParams.GetPen(DrawCache.PenType.Solid, graySubBorderColor);

            // Every other orientation takes the horizontal branch.
            bool verticalTab = tabOrientation == TabOrientation.LeftTop
                || tabOrientation == TabOrientation.LeftBottom
                || tabOrientation == TabOrientation.RightTop
                || tabOrientation == TabOrientation.RightBottom;

            if (!verticalTab)
            {
                // 1. HORIZONTAL TABS
                switch (tabOrientation)
                {
                    case TabOrientation.TopRight:
                        // The current transform is saved, but the new matrix copies only its
                        // OffsetX and OffsetY, so any scale or rotation in it is not carried into
                        // the flipped drawing.
                        genericTransform = graphics.Transform;
                        transform = new Matrix(-1, 0, 0, 1, rect.Right + rect.Left + genericTransform.OffsetX, 0 + genericTransform.OffsetY);
                        graphics.Transform = transform;
                        break;
                    case TabOrientation.BottomLeft:
                        genericTransform = graphics.Transform;
                        transform = new Matrix(-1, 0, 0, 1, rect.Right + rect.Left + genericTransform.OffsetX, 0 + genericTransform.OffsetY);
                        transform.RotateAt(180, new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f));
                        graphics.Transform = transform;
                        rect.Y += 1;
                        rect.Height -= 1;
                        rect.Width -= 1;
                        break;
                    case TabOrientation.BottomRight:
                        genericTransform = graphics.Transform;
                        transform = new Matrix(1, 0, 0, 1, 0 + genericTransform.OffsetX, 0 + genericTransform.OffsetY);
                        transform.RotateAt(180, new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f));
                        graphics.Transform = transform;
                        rect.X += 1;
                        rect.Y += 1;
                        rect.Height -= 1;
                        rect.Width -= 1;
                        break;
                    // No matrix is built here, so genericTransform stays null; the two
                    // TranslateTransform calls below cancel each other and leave the transform
                    // unchanged.
                    default: // TopLeft
                        rect.X -= 1;
                        break;
                }

                // Same clamp as the path, e.g. width 20 and extent 30 give 17.
                if (leadingSlopeExtent > rect.Width - 3)
                    leadingSlopeExtent = rect.Width - 3;
                int e = (int)Math.Round(leadingSlopeExtent * 0.66f + rect.Left + 1);

                // Shifts the highlight down one pixel so it lies just inside the outline drawn
                // later at the original position.
                graphics.TranslateTransform(0, 1);
                graphics.DrawBezier(grayPen, rect.Left + 1, rect.Bottom - 1, e, rect.Top, e, rect.Top, rect.Left + leadingSlopeExtent, rect.Top);
                graphics.DrawLine(grayPen, rect.Left + leadingSlopeExtent, rect.Top, rect.Right - 3, rect.Top);

                // Diagonal line is brighter gray.
                grayPen = drawParams.GetPen(DrawCache.PenType.Solid, grayRightBorderColor);
                // The clipped corner and the right edge use the lighter shade from
                // DrawUtility.LightLight.
                graphics.DrawLine(grayPen, rect.Right - 2, rect.Top, rect.Right - 1, rect.Top + 1);
                graphics.DrawLine(grayPen, rect.Right - 1, rect.Top + 2, rect.Right - 1, rect.Bottom - 1);

                // And shared corners are darker gray.
                grayPen = drawParams.GetPen(DrawCache.PenType.Solid, grayBorderColor);
                // Undoes the shift; the final outline in the border colour follows the same
                // segments as GetPropertyPage2003Path.
                graphics.TranslateTransform(0, -1);
                graphics.DrawLine(grayPen, rect.Left, rect.Bottom, rect.Left + 1, rect.Bottom - 1);
                graphics.DrawBezier(grayPen, rect.Left + 1, rect.Bottom - 1, e, rect.Top, e, rect.Top, rect.Left + leadingSlopeExtent, rect.Top);
                graphics.DrawLine(grayPen, rect.Left + leadingSlopeExtent, rect.Top, rect.Right - 2, rect.Top);
                graphics.DrawLine(grayPen, rect.Right - 1, rect.Top + 1, rect.Right, rect.Top + 2);
                graphics.DrawLine(grayPen, rect.Right, rect.Top + 2, rect.Right, rect.Bottom);
            }
            else
            {
                // 2. VERTICAL TABS
                switch (tabOrientation)
                {
                    // Vertical counterparts of the horizontal flips, again keeping only the
                    // existing translation.
                    case TabOrientation.LeftBottom:
                        genericTransform = graphics.Transform;
                        transform = new Matrix(1, 0, 0, -1, 0 + genericTransform.OffsetX, rect.Bottom + rect.Top + genericTransform.OffsetY);
                        graphics.Transform = transform;
                        break;
                    case TabOrientation.RightBottom:
                        genericTransform = graphics.Transform;
                        transform = new Matrix(1, 0, 0, 1, 0 + genericTransform.OffsetX, 0 + genericTransform.OffsetY);
                        transform.RotateAt(180, new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f));
                        graphics.Transform = transform;
                        rect.X += 1;
                        rect.Y += 1;
                        rect.Height -= 1;
                        rect.Width -= 1;
                        break;
                    case TabOrientation.RightTop:
                        genericTransform = graphics.Transform;
                        transform = new Matrix(1, 0, 0, -1, 0 + genericTransform.OffsetX, rect.Bottom + rect.Top + genericTransform.OffsetY);
                        transform.RotateAt(180, new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f));
                        graphics.Transform = transform;
                        rect.X += 1;
                        rect.Height -= 1;
                        rect.Width -= 1;
                        break;
                    default: // LeftTop
                        rect.Y -= 1;
                        break;
                }

                if (leadingSlopeExtent > rect.Height - 3)
                    leadingSlopeExtent = rect.Height - 3;
                int f = (int)Math.Round(leadingSlopeExtent * 0.66f + rect.Top + 1);

                // The vertical highlight is shifted one pixel right instead.
                graphics.TranslateTransform(1, 0);
                graphics.DrawBezier(grayPen, rect.Right - 1, rect.Top + 1, rect.Left, f, rect.Left, f, rect.Left, rect.Top + leadingSlopeExtent);
                graphics.DrawLine(grayPen, rect.Left, rect.Top + leadingSlopeExtent, rect.Left, rect.Bottom - 3);

                // Diagonal line.
                grayPen = drawParams.GetPen(DrawCache.PenType.Solid, grayRightBorderColor);
                // The lighter shade covers the bottom clipped corner and the bottom edge.
                graphics.DrawLine(grayPen, rect.Left, rect.Bottom - 2, rect.Left + 1, rect.Bottom - 1);
                graphics.DrawLine(grayPen, rect.Left + 2, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);

                // And shared corners.
                grayPen = drawParams.GetPen(DrawCache.PenType.Solid, grayBorderColor);
                // Undoes the highlight shift before the outline pass.
                graphics.TranslateTransform(-1, 0);
                graphics.DrawLine(grayPen, rect.Right, rect.Top, rect.Right - 1, rect.Top + 1);
                graphics.DrawBezier(grayPen, rect.Right - 1, rect.Top + 1, rect.Left, f, rect.Left, f, rect.Left, rect.Top + leadingSlopeExtent);
                graphics.DrawLine(grayPen, rect.Left, rect.Top + leadingSlopeExtent, rect.Left, rect.Bottom - 2);
                graphics.DrawLine(grayPen, rect.Left + 1, rect.Bottom - 1, rect.Left + 2, rect.Bottom);
                graphics.DrawLine(grayPen, rect.Left + 2, rect.Bottom, rect.Right, rect.Bottom);
            }

            // RESTORE
            if (null != genericTransform)
                graphics.Transform = genericTransform;
            // Disposes the matrix built here; the saved transform has already been put back on
            // graphics.
            if (null != transform)
                transform.Dispose();
        }
    }
}
