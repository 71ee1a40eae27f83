namespace Infragistics.Win.UltraWinProgressBar
{
	using System;
	using System.Drawing;
	using System.Globalization;
	using Infragistics.Win.UltraWinProgressBar;
	using Infragistics.Shared;
	using Orientation = System.Windows.Forms.Orientation;
	
	/// <summary>
	/// Represents the fill area of part of a ProgressBar
	/// </summary>
	public partial class ProgressBarFillUIElement : UIElement
	{
		private TextUIElement textElement = null;

		/// <summary>
		/// Initializes a new instance of the ProgressBarFillUIElement class.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		public ProgressBarFillUIElement(ProgressBarUIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Created on first use with empty text. InitAppearance copies the progress bar's text into
		/// it, and PositionChildElements adds it again on every layout.
		/// </summary>
		private TextUIElement TextElement
		{
			get
			{
				if (this.textElement == null)
					this.textElement = new ProgressFillTextUIElement( this, string.Empty );

				return this.textElement;
			}
		}

		/// <summary>
		/// Called to initialize the appearance info for the element
		/// </summary>
		/// <param name="appearance">appearance info to be resolved</param>
		/// <param name="requestedProps">indicates which AppearanceData props are to be resolved.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="appearance"/> parameter is null.</exception>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ProgressBarUIElement parent = this.GetAncestor( typeof( ProgressBarUIElement ) ) as ProgressBarUIElement;
			if ( null == parent )
				return;

			// Get the requested properties.
			//
			bool hAlignProp = ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) );
			bool vAlignProp = ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) );

			// The alignment flags were read above because requestedProps is passed by ref here and
			// may come back changed.
			if ( null != parent.ProgressInfo )
				parent.ProgressInfo.ResolveFillAppearance( ref appearance, ref requestedProps );

			// If text h align prop was requested, set it.
			//
			if ( hAlignProp )
				this.TextElement.TextHAlign = appearance.TextHAlign;

			// If text v align prop was requested, set it.
			//
			if ( vAlignProp )
				this.TextElement.TextVAlign = appearance.TextVAlign;
			
			// Text is assigned only when it differs under a case-sensitive, current-culture
			// comparison, so unchanged text leaves the element alone.
			if ( String.Compare( parent.Text, this.TextElement.Text, false, CultureInfo.CurrentCulture ) != 0 )
				this.TextElement.Text = parent.Text;

			// A vertical bar draws its text both vertical and rotated. Each flag is written only
			// when its value changes.
			bool vertical = System.Windows.Forms.Orientation.Vertical == parent.ProgressInfo.Orientation;
			if ( vertical != TextElement.Vertical )
				TextElement.Vertical = vertical;
			if ( vertical != TextElement.Rotated )
				TextElement.Rotated = vertical;
		}

		/// <summary>
		/// Called to position child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// The single text child spans the whole area inside the borders, not just the filled
			// part. ClipChildren and ClipRectChildren limit how much of it shows.
			this.ChildElements.Clear();

			this.TextElement.Rect = this.RectInsideBorders;
			this.ChildElements.Add( this.TextElement );
		}

		/// <summary>
		/// Overridden. Draws the element's comomn appearance features.
		/// </summary>
		/// <param name="drawParams">Options for drawing the element</param>	
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			ProgressBarUIElement parent = this.GetAncestor( typeof( ProgressBarUIElement ) ) as ProgressBarUIElement;
			if ( null == parent )
				return false;

			// Returns false when there is no progress bar ancestor. Otherwise the themed fill is
			// drawn for the bar's Percent.
			return XPThemes.ProgressBar.DrawProgressBarFill( parent.ProgressInfo.Orientation, ref drawParams,
				this.Rect, drawParams.InvalidRect, parent.Percent, true );
		}

		private Rectangle[] GetProgressAreaRects( Rectangle rect )
		{
			// Returns null when there is no progress info. The overload below returns an empty
			// array for an empty rectangle instead.
			IProgressBarInfo progressInfo = this.ProgressInfo;

			if ( null == progressInfo )
				return null;

			return GetProgressAreaRects( progressInfo.Orientation, rect, progressInfo.Style,
				progressInfo );
		}

		/// <summary>
		/// Returns the progress areas that lie in the specified rectangle: the rectangle itself for the
		/// continuous style, or its segments, first segment first, for the segmented style.
		/// </summary>
		/// <param name="orientation">The orientation of the progress bar; a vertical bar fills from the bottom.</param>
		/// <param name="rect">The rectangle to divide, which starts where the progress area starts.</param>
		/// <param name="style">The style of the progress bar.</param>
		/// <param name="progressInfo">The progress bar info that may give the segment width, or null.</param>
		/// <returns>The progress areas; an empty array when the rectangle is empty.</returns>
		private Rectangle[] GetProgressAreaRects( Orientation orientation, Rectangle rect, ProgressBarStyle style,
			IProgressBarInfo progressInfo )
		{
			if ( rect.Width <= 0 || rect.Height <= 0 )
				return new Rectangle[0];

			if ( ProgressBarStyle.Segmented != style )
				return new Rectangle[] { rect };

			// Measure the segments on the whole progress area, as ClipRectChildren does, so that
			// the segments of the filled part line up with those of the whole area.
			//
			Rectangle areaRect = this.RectInsideBorders;
			bool vertical = Orientation.Vertical == orientation;

			// Example: a horizontal area of 200 x 30 gives Min(Max(200 / 5, 1), 30 * 2 / 3) =
			// Min(40, 20) = 20 pixels per segment.
			int segmentExtent;
			if ( vertical )
				segmentExtent = Math.Min( Math.Max( areaRect.Height / 5, 1 ), areaRect.Width * 2 / 3 );
			else
				segmentExtent = Math.Min( Math.Max( areaRect.Width / 5, 1 ), areaRect.Height * 2 / 3 );

			// A SegmentWidth of -1 means none is set. Any other value replaces the measured
			// extent.
			if ( null != progressInfo && -1 != progressInfo.SegmentWidth )
				segmentExtent = progressInfo.SegmentWidth;

			// At least 1 pixel, which keeps the division below from dividing by zero.
			segmentExtent = Math.Max( segmentExtent, 1 );

			// Leave a gap between adjacent segments where a segment is wide enough.
			//
			int gap = Math.Min( 2, ( segmentExtent - 1 ) / 2 );

			int length = vertical ? rect.Height : rect.Width;
			// Rounds up so that a trailing partial segment still gets a rectangle. For example, 95
			// pixels at 20 per segment gives 5.
			int count = ( length + segmentExtent - 1 ) / segmentExtent;
			Rectangle[] rects = new Rectangle[ count ];

			for ( int i = 0; i < count; i++ )
			{
				int offset = i * segmentExtent;
				// Each segment is its extent less the gap. The last one is also cut to the
				// remaining length, e.g. 95 - 80 = 15.
				int extent = Math.Min( segmentExtent - gap, length - offset );

				// Vertical segments are laid out upward from the bottom edge, matching the
				// bottom-up fill.
				if ( vertical )
					rects[i] = new Rectangle( rect.X, rect.Bottom - offset - extent, rect.Width, extent );
				else
					rects[i] = new Rectangle( rect.X + offset, rect.Y, extent, rect.Height );
			}

			return rects;
		}

		internal Rectangle[] GetUnfilledAreaRects( )
		{
			// Segment i of the whole area is paired with segment i of the filled area. Both are
			// measured on the same extent from the same starting edge, so whole filled segments
			// equal their counterparts. Only a partly covered rectangle, as in the continuous
			// style, leaves a remainder.
			Rectangle rect = this.RectInsideBorders;
			Rectangle[] progressAreaRects = this.GetProgressAreaRects( rect );

			// Null when there is no progress info or the inner area is empty.
			if ( null == progressAreaRects || 0 == progressAreaRects.Length )
				return null;

			IProgressBarInfo progressInfo = this.ProgressInfo;
			bool vertical = null != progressInfo && Orientation.Vertical == progressInfo.Orientation;

			// ClipRectChildren is Rectangle.Empty when nothing is filled. That yields an empty
			// array, and every progress area is then returned as unfilled.
			Rectangle[] filledAreaRects = this.GetProgressAreaRects( this.ClipRectChildren );

			if ( null == filledAreaRects || 0 == filledAreaRects.Length )
				return progressAreaRects;

			System.Collections.ArrayList unfilledAreaRects = new System.Collections.ArrayList( );

			for ( int i = 0; i < progressAreaRects.Length; i ++ )
			{
				// Progress areas beyond the filled count are wholly unfilled.
				if ( i < filledAreaRects.Length )
				{
					if ( filledAreaRects[i] != progressAreaRects[i] )
					{
						Rectangle unfilledArea = progressAreaRects[i];

						// A vertical bar fills from the bottom, so the unfilled part keeps the top
						// edge and loses the filled height.
						if ( vertical )
						{
							unfilledArea.Height -= filledAreaRects[i].Height;
						}
						else
						{
							// A horizontal bar fills from the left, so the unfilled remainder is
							// moved to the right end.
							unfilledArea.Width -= filledAreaRects[i].Width;
							unfilledArea.X = progressAreaRects[i].Right - unfilledArea.Width;
						}

						unfilledAreaRects.Add( unfilledArea );
					}
				}
				else
					unfilledAreaRects.Add( progressAreaRects[i] );
			}

			return (Rectangle[])unfilledAreaRects.ToArray( typeof( Rectangle ) );
		}

		/// <summary>
		/// Determines if the element will clip.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Gets the region associated with this element
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				ProgressBarUIElement parent = this.GetAncestor( typeof( ProgressBarUIElement ) ) as ProgressBarUIElement;
				if ( null == parent )
					return base.Region;
                
                Rectangle tmp = this.ClipRectChildren;
    
                // The continuous style clips to the filled rectangle itself.
                if (parent.ProgressInfo.Style == ProgressBarStyle.Continuous)
                    return new Region(tmp);

                Rectangle[] rects = this.GetProgressAreaRects(parent.ProgressInfo.Orientation, tmp, parent.ProgressInfo.Style, parent.ProgressInfo);
                if (rects == null || rects.Length == 0 || rects[0].Width == 0 || rects[0].Height == 0)
                    return new Region(Rectangle.Empty);

                // Segments never overlap, so Xor-ing them yields their union. This leaves the gaps
                // between segments out of the region.
                Region region = new Region(rects[0]);
                for (int i = 1; i < rects.Length; i++)
                    region.Xor(rects[i]);

                return region;
			}
		}

		/// <summary>
		/// Determines if the element's childern will clip
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		private IProgressBarInfo ProgressInfo
		{
			get
			{
				ProgressBarUIElement parent = this.GetAncestor( typeof( ProgressBarUIElement ) ) as ProgressBarUIElement;

				if ( null == parent )
					return null;

				return parent.ProgressInfo;
			}
		}

		/// <summary>
		/// The rectangle area used for clipping of children - this value is initially set to the Rect property.
		/// </summary>
		protected override Rectangle ClipRectChildren
		{
			get
			{
				ProgressBarUIElement parent = this.GetAncestor( typeof( ProgressBarUIElement ) ) as ProgressBarUIElement;

				if ( null == parent || null == parent.ProgressInfo )
					return base.ClipRectChildren;

				Rectangle rect = this.RectInsideBorders;

				int percent = parent.Percent;

				// 100 percent returns the whole inner rectangle. 0 percent collapses the extent to
				// 0 and yields Rectangle.Empty below.
				if ( 100 == percent )
					return rect;

				float percentDecimal = (float)percent / 100f;

				IProgressBarInfo progressInfo = parent.ProgressInfo;
				if ( Orientation.Horizontal == parent.ProgressInfo.Orientation )
				{
					// Special case. If the style is segmented, we only want to show upto a full
					// segment. 
					//	
					if ( ProgressBarStyle.Segmented == parent.ProgressInfo.Style && percentDecimal < 1.0f )
					{
						int max = rect.Height;
						int segmentWidth = max * 2 / 3;
                    
						// If the width is small, it shouldn't be wider than the width.
						// 
						segmentWidth = Math.Min( Math.Max( rect.Width / 5, 1 ), segmentWidth );
                    
						// See if there is a segment width defined for this progress bar.
						//
						if ( null != progressInfo && -1 != progressInfo.SegmentWidth )
							segmentWidth = progressInfo.SegmentWidth;

						segmentWidth = Math.Max( segmentWidth, 1 );

						// Example: 55% of a 200-pixel width is 110 pixels. At 20 pixels per
						// segment that is 5 whole segments, so the fill is 100 pixels wide.
						int count = (int)( rect.Width * percentDecimal ) / segmentWidth;
						rect.Width = count * segmentWidth;
					}
					else
						rect.Width = (int)( rect.Width * percentDecimal );
				}
				else
				{
					// Special case. If the style is segmented, we only want to show upto a full
					// segment. 
					//	
					if ( ProgressBarStyle.Segmented == parent.ProgressInfo.Style && percentDecimal < 1.0f )
					{
						int max = rect.Width;
						int segmentHeight = max * 2 / 3;
                    
						// If the height is small, it shouldn't be taller than the height.
						// 
						segmentHeight = Math.Min( Math.Max( rect.Height / 5, 1 ), segmentHeight );
                    
						// See if there is a segment width defined for this progress.
						//
						if ( null != progressInfo && -1 != progressInfo.SegmentWidth )
							segmentHeight = progressInfo.SegmentWidth;

						segmentHeight = Math.Max( segmentHeight, 1 );

						int count = (int)( rect.Height * percentDecimal ) / segmentHeight;
						segmentHeight *= count;

						// The vertical fill grows upward: the top edge moves and the bottom stays
						// put.
						rect.Y = rect.Bottom - segmentHeight;
						rect.Height = segmentHeight;
					}
					else
					{
						int height = (int)( rect.Height * percentDecimal );
						rect.Y = rect.Bottom - height;
						rect.Height = height;
					}
				}

				// If computed width or height is 0, then return an empty rectangle.
				//
				if ( 0 == rect.Width || 0 == rect.Height )
					return Rectangle.Empty;
				
				return rect;
			}
		}
	}

	/// <summary>
	/// A UIElement used to render the text in the fill area
	/// </summary>
	public class ProgressFillTextUIElement : TextUIElement
	{
		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="text">Text to display</param>
		public ProgressFillTextUIElement( ProgressBarFillUIElement parent, string text ) : base( parent, text )
		{
		}

		// For a non-continuous style, reset the clip region to its bounds before drawing
		// so that at least the portion of the text inside the filled area is rendered.
		//
		/// <summary>
		/// Draws the custom content of the element.
		/// </summary>
		/// <param name="drawParams">Options for drawing the element</param>		
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			ProgressBarUIElement parent = this.GetAncestor( typeof( ProgressBarUIElement ) ) as ProgressBarUIElement;
			if ( null != parent && ProgressBarStyle.Continuous != parent.ProgressInfo.Style )
			{
				// The current clip is kept so it can be restored after drawing. Graphics.Clip
				// returns a copy, which is disposed once it has been restored.
				Region currentClip = drawParams.Graphics.Clip;
				Region tmpRegion = new Region( drawParams.Graphics.ClipBounds );

				if ( null != tmpRegion )
				{   
					// Graphics.Clip keeps its own copy of the region, so the temporary can be
					// disposed straight away.
					drawParams.Graphics.Clip = tmpRegion;
					tmpRegion.Dispose();
				}

				base.DrawForeground( ref drawParams );			
				if ( null != currentClip )
				{
					drawParams.Graphics.Clip = currentClip;
					currentClip.Dispose();
				}
				// Returns here so that the call below does not draw the text a second time.
				return;
			}

			base.DrawForeground( ref drawParams );
		}

	}
}
