using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A bar movable in one direction only. The constructor passes vertical and its negation, so
	/// exactly one of the two adjustment kinds is enabled.
	/// </summary>
	public class SplitterUIElement : AdjustableUIElement
	{
		public SplitterUIElement( UIElement parent, bool vertical ) : base( parent, vertical, !vertical )
		{
		}

		#region Info Providers

		#region SupportsXxx

		// Summary:
		// Checks if this element supports up/down adjustments from the given point,
		// that is if the point is on the element.
		// The point is assumed to be in branch-relative coordinates.
		public override bool SupportsUpDownAdjustmentsFromPoint( Point point ) 
		{
			// Requires both that the direction is enabled and that the point lies on this element.
			return SupportsUpDownAdjustments && this.PointInElement(point, false);
		}

		// Summary:
		// Checks if this element supports left/right adjustments from the given point.  
		// Override this method to support left/right adjustments.
		// The point is assumed to be in branch-relative coordinates.
		public override bool SupportsLeftRightAdjustmentsFromPoint( Point point ) 
		{
			return SupportsLeftRightAdjustments && this.PointInElement(point, false);
		}

		#endregion SupportsXxx

		#region BorderStyle (override)

		// Summary: Returns the element'border style.
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Raised; }
		}

		#endregion BorderStyle (override)

		#region BorderSides (override)

		// Summary: Returns the Border3DSide associated with this element.
		public override Border3DSide BorderSides 
		{
			get 
			{
				// All is returned only when both directions are enabled. An element with neither
				// also falls through to Top|Bottom.
				if ( SupportsLeftRightAdjustments )
				{
					if ( SupportsUpDownAdjustments )
						return Border3DSide.All;

					return ( Border3DSide.Left | Border3DSide.Right );
				}
				else
					return ( Border3DSide.Top | Border3DSide.Bottom );
			}
		}

		#endregion BorderSides (override)

		#region GetAdjustmentRange (override)

		// Summary:
		// Computes and returns the delta ranges and the adjustment bars 
		// for the given point.  If the given point is not associated with
		// this element (for example, if the point is not in its rectangle), 
		// then the various computed values are zero.  
		// The point is assumed to be in branch-relative coordinates.
		//
		// Parameters:
		// 'point' - A point in branch-relative coordinates for which the adjustment
		//           bars are being computed
		// 'range' - Receives the maximum number of pixels that the element can be
		//           moved in each direction and the adjustment bars.
		public override void GetAdjustmentRange( 
			Point point,
			out UIElementAdjustmentRangeParams range)
		{
			// Starts from zeroed values, so unsupported directions report no movement. The bars
			// also start empty at the origin, which is what lets Offset place them at absolute
			// positions.
			range = new UIElementAdjustmentRangeParams();

			Rectangle myRect = Rect;
			Rectangle parentRect = Parent.Rect;

			// Set the up/down information if supported
			if ( SupportsUpDownAdjustmentsFromPoint( point) )
			{
				// While the splitter lies inside its parent, the up and left limits are zero or
				// negative and the down and right limits are zero or positive. For example, parent
				// (0,0,400,300) with splitter (0,100,400,7) gives up -100, down 193, and a 400x4
				// bar at y 101.
				range.maxDeltaUp = parentRect.Top - myRect.Top;
				range.maxDeltaDown = parentRect.Bottom - myRect.Bottom;
				range.upDownAdjustmentBar.Width = parentRect.Width;
				range.upDownAdjustmentBar.Height = myRect.Height - 3;
				range.upDownAdjustmentBar.Offset(parentRect.Left , myRect.Top + 1);
			}

			// Set the left/right information if supported
			if ( SupportsLeftRightAdjustmentsFromPoint( point) )
			{
				range.maxDeltaLeft = parentRect.Left - myRect.Left;
				range.maxDeltaRight = parentRect.Right- myRect.Right;
				range.leftRightAdjustmentBar.Height = parentRect.Height;
				range.leftRightAdjustmentBar.Width = myRect.Width - 3;
				range.leftRightAdjustmentBar.Offset(myRect.Left + 1, parentRect.Top + 1);
			}
		}
		
		#endregion GetAdjustmentRange (override)

		#region PointInAdjustableArea (override)

		// Summary:
		// Returns true if the given point (in logical coordinates) is within the 
		// adjustable area for this element.
		public override bool PointInAdjustableArea( Point point ) 
		{
			return this.PointInElement(point, false);
		}


		#endregion PointInAdjustableArea (override)

		#region Rect (override)

		// Override the Rect.set method since we need to send out the
		// element adjusted event
		//
		public override System.Drawing.Rectangle Rect 
		{
			get { return this.rectValue; }
			set
			{
				// The delta is measured against the current rect, so it must be taken before
				// base.Rect is assigned.
				Point delta = new Point(value.Left - this.Rect.Left,
					value.Top - this.Rect.Top);

				base.Rect = value;

				// Notify the end result that the element is being adjusted
				this.OnElementAdjusted(delta);
			}
		}

		#endregion Rect

		#region GetAdjustableCursor (override)

		// Summary: The cursor that should be used for this adjustable element.
		public override Cursor GetAdjustableCursor(Point point) 
		{
			if ( SupportsLeftRightAdjustmentsFromPoint( point ) )
				return Cursors.VSplit; 
			else if ( SupportsUpDownAdjustmentsFromPoint( point ) )
				return Cursors.HSplit; 
			else 
				return null;
		}
		#endregion GetAdjustableCursor (override)

		#endregion Info Providers

		#region ApplyAdjustment (override)

		// Summary:
		// Interprets the given d x/y delta point to move the top left of the element
		// 
		// Parameters: 'delta' - the delta to move the top left of this element
		// 
		public override void ApplyAdjustment( Point delta ) 
		{
			// Writes the field directly and bypasses the Rect setter, so no adjustment
			// notification is raised here. Callers such as SplitterIntersectionUIElement raise it
			// themselves.
			Rectangle rect = Rect;
			rect.Offset(delta);
			rectValue = rect;

			// Invalidate all since we have to re-calc all the sizes of the other
			// elements (since the splitter bar has moved)
			Parent.Invalidate(false);
		}

		#endregion

		#region InitAppearance Method

		// We need to override the InitAppearance method so we can initialize
		// the back color of the splitter element to the system control color.
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (0 != (requestedProps & AppearancePropFlags.BackColor))
			{
				appearance.BackColor = SystemColors.Control; 
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
		#endregion InitAppearance Method

		#region DefaultThickness
		/// <summary>
        /// Returns the default size to use in drawing these splitters.
        /// </summary>
		public virtual int DefaultThickness
		{
			get
			{
				return 7;
			}
		}
		#endregion DefaultThickness
	}
}
