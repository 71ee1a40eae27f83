using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Sits where a left/right splitter crosses an up/down splitter. Its rect follows the two
	/// splitters, and a drag on it moves both.
	/// </summary>
	public class SplitterIntersectionUIElement : AdjustableUIElement
	{
		#region Private Data

		private SplitterUIElement leftRightAdjustmentSplitter;
		private SplitterUIElement upDownAdjustmentSplitter;

		#endregion Private Data

		#region Constructor

		/// <summary>
		/// The base is told both directions are adjustable. The parent check runs only after the
		/// base constructor has already received the parent.
		/// </summary>
		public SplitterIntersectionUIElement(
			UIElement		parent,
			SplitterUIElement	leftRightAdjustmentSplitter,
			SplitterUIElement	upDownAdjustmentSplitter)
			: base(parent, true /* vertical */, true /* horizontal */)
		{
			if (parent == null)
				throw new ArgumentNullException();

			this.Initialize(leftRightAdjustmentSplitter, upDownAdjustmentSplitter);
		}
		#endregion Constructor

		#region Initialization

		public void Initialize( SplitterUIElement leftRightAdjustmentSplitter, SplitterUIElement upDownAdjustmentSplitter )
		{
			// The splitter elements must share the same parent
			UIElement commonAncestor = UIElement.GetCommonAncestor(leftRightAdjustmentSplitter, upDownAdjustmentSplitter);

			// Splitters with no common ancestor are rejected before any state changes, so a failed
			// call keeps the previous splitters and handlers.
			if (commonAncestor == null)
				throw new System.InvalidOperationException();

			// Detach from the previous splitters first. Otherwise a repeated Initialize leaves
			// this handler on the old splitters, or adds it twice when the same splitters are
			// passed again.
			if ( this.leftRightAdjustmentSplitter != null )
				this.leftRightAdjustmentSplitter.ElementAdjusted -= new UIElementAdjustedEventHandler(this.OnElementAdjusted);

			if ( this.upDownAdjustmentSplitter != null )
				this.upDownAdjustmentSplitter.ElementAdjusted -= new UIElementAdjustedEventHandler(this.OnElementAdjusted);

			this.leftRightAdjustmentSplitter = leftRightAdjustmentSplitter;
			this.upDownAdjustmentSplitter = upDownAdjustmentSplitter;

			// Compute the intersection rect
			this.SynchronizePositionWithSplitters();

			// Listen to the ElementAdjusted events of the individual splitters so 
			// that we can recalculate the arrangement of the element intersections
			this.leftRightAdjustmentSplitter.ElementAdjusted += new UIElementAdjustedEventHandler(this.OnElementAdjusted);
			this.upDownAdjustmentSplitter.ElementAdjusted += new UIElementAdjustedEventHandler(this.OnElementAdjusted);
		}

		#endregion Initialization

		#region Synchronize Methods

		// Summary: This method is called whenever one of the splitters are adjusted.
		// We should resecult the new location of the element
		public void OnElementAdjusted( object sender, UIElementAdjustedEventArgs e )
		{
			this.SynchronizePositionWithSplitters();
		}

		private void SynchronizePositionWithSplitters()
		{
			// X and width come from the left/right splitter, Y and height from the up/down one.
			// For example, splitters at (100,0,7,300) and (0,50,400,7) give (100,50,7,7).
			this.Rect = new Rectangle(
				this.leftRightAdjustmentSplitter.Rect.Left,
				this.upDownAdjustmentSplitter.Rect.Top,
				this.leftRightAdjustmentSplitter.Rect.Width,
				this.upDownAdjustmentSplitter.Rect.Height);
		}

		#endregion Synchronize Methods

		#region ApplyAdjustment (override)

		// Summary:
		// Interprets the given d x/y delta point to move the top left of the element
		// 
		// Parameters: 'delta' - the delta to move the top left of this element
		// 
		public override void ApplyAdjustment(Point delta) 
		{
			// Each splitter moves only along its own axis. A delta of (5,-3) moves the left/right
			// splitter by (5,0) and the up/down one by (0,-3).
			Point horzD = new Point(delta.X, 0);
			Point vertD = new Point(0, delta.Y);
			this.leftRightAdjustmentSplitter.ApplyAdjustment(horzD);
			this.upDownAdjustmentSplitter.ApplyAdjustment(vertD);

			// SplitterUIElement.ApplyAdjustment writes its rect field without going through the
			// Rect setter, so each splitter's adjustment notification is raised here, after both
			// have moved.
			this.leftRightAdjustmentSplitter.OnElementAdjusted(horzD);
			this.upDownAdjustmentSplitter.OnElementAdjusted(vertD);
		}

		#endregion ApplyAdjustment

		#region InitAppearance Method

		// We need to override the InitAppearance method so we can initialize
		// the back color of the intersection element to the system control color.
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// BackColor is supplied only when requested, and then its bit is cleared. Other
			// requested properties are left as they are.
			if (0 != (requestedProps & AppearancePropFlags.BackColor))
			{
				appearance.BackColor = SystemColors.Control; 
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
		#endregion InitAppearance Method

		#region Info Providers

		#region SupportsXxx

		// Summary:
		// Returns true if the up/down splitter supports up/down adjustments from the given point.
		// The point is assumed to be in branch-relative coordinates.
		public override bool SupportsUpDownAdjustmentsFromPoint( Point point) 
		{
			return this.upDownAdjustmentSplitter.SupportsUpDownAdjustmentsFromPoint(point);
		}

		// Summary:
		// Returns true if the left/right splitter supports left/right adjustments from the given point.  
		// The point is assumed to be in branch-relative coordinates.
		public override bool SupportsLeftRightAdjustmentsFromPoint( Point point) 
		{
			return this.leftRightAdjustmentSplitter.SupportsLeftRightAdjustmentsFromPoint(point);

		}

		#endregion SupportsXxx

		#region GetAdjustmentRange (override)

		// Summary:
		// Computes and returns the delta ranges and the adjustment bars 
		// for the given point by combining the ranges of both splitters.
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
			// The left/right deltas and bar come from the left/right splitter, and the up/down
			// fields are then overwritten from the up/down splitter. SplitterUIElement tests the
			// point against its own rect and leaves the fields zero when it does not apply.
			this.leftRightAdjustmentSplitter.GetAdjustmentRange(point, out range);

			UIElementAdjustmentRangeParams verticalRange;
			this.upDownAdjustmentSplitter.GetAdjustmentRange(point, out verticalRange);

			range.maxDeltaUp   = verticalRange.maxDeltaUp;
			range.maxDeltaDown = verticalRange.maxDeltaDown;
			range.upDownAdjustmentBar = verticalRange.upDownAdjustmentBar;
		}
		
		#endregion GetAdjustmentRange (override)

		#region PointInAdjustableArea (override)

		// Summary:
		// Returns true if the given point (in logical coordinates) is within the 
		// adjustable area for this element.
		public override bool PointInAdjustableArea( Point point ) 
		{
			return this.PointInElement(point);
		}


		#endregion PointInAdjustableArea (override)

		#region BorderSides (override)

		// Summary:
		// Returns the Border3DSide associated with splitter intersection.
		public override Border3DSide BorderSides 
		{
			get { return Border3DSide.All; }
		}
		#endregion BorderSides (override)

		#endregion Info Providers

		#region Methods to support old element architecture

		#region DrawBorders (virtual method override )

		/// <summary>
		/// Draws the splitter border.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			// Draw the issersection border as its own such that it sits correctly over the split bars
			Rectangle splitterIntersectionRect = this.Rect;

			// Flat mode uses a base of 1, otherwise 2. Each corner square is twice that size,
			// centred on a corner of the rect and clipped to the rect, so only its inner quarter
			// is drawn. For example, non-flat at (100,50,7,7) the top-left square is (98,48,4,4)
			// and 2x2 of it shows.
			int baseBorderSize = drawParams.ControlElement.UltraControl.IsFlatMode ? 1 : 2;

			int borderSize = 2 * baseBorderSize;
		
			// Use the BorderColor element of the appearance
			Color borderColor = drawParams.AppearanceData.BorderColor;

			Rectangle clipRect = splitterIntersectionRect;

			// Top Left border
			drawParams.DrawBorders(
				UIElementBorderStyle.Inset, 
				Border3DSide.Right | Border3DSide.Bottom,
				borderColor,
				new Rectangle(splitterIntersectionRect.Left - baseBorderSize,
				splitterIntersectionRect.Top - baseBorderSize, borderSize, borderSize),
				clipRect);

			// Top Right border
			drawParams.DrawBorders(
				UIElementBorderStyle.Inset, 
				Border3DSide.Left | Border3DSide.Bottom,
				borderColor,
				new Rectangle(splitterIntersectionRect.Right - baseBorderSize,
				splitterIntersectionRect.Top - baseBorderSize, borderSize, borderSize),
				clipRect);

			// Bottom Right border
			drawParams.DrawBorders(
				UIElementBorderStyle.Inset, 
				Border3DSide.Left | Border3DSide.Top,
				borderColor,
				new Rectangle(splitterIntersectionRect.Right - baseBorderSize,
				splitterIntersectionRect.Bottom - baseBorderSize, borderSize, borderSize),
				clipRect);

			// Bottom Left border
			drawParams.DrawBorders(
				UIElementBorderStyle.Inset, 
				Border3DSide.Right | Border3DSide.Top,
				borderColor,
				new Rectangle(splitterIntersectionRect.Left - baseBorderSize,
				splitterIntersectionRect.Bottom - baseBorderSize, borderSize, borderSize),
				clipRect);
		}

		#endregion DrawBorders (virtual method override )

		#region GetAdjustableCursor (override)

		// Summary: The cursor that should be used for the on-grid splitter region.
		public override Cursor GetAdjustableCursor( Point point) 
		{
			// SizeAll when both splitters accept the point, VSplit or HSplit when only one does,
			// null when neither does.
			if ( this.leftRightAdjustmentSplitter.SupportsLeftRightAdjustmentsFromPoint(point) )
				if ( this.upDownAdjustmentSplitter.SupportsUpDownAdjustmentsFromPoint(point) )
					return Cursors.SizeAll;
				else
					return Cursors.VSplit;
			else
				if ( this.upDownAdjustmentSplitter.SupportsUpDownAdjustmentsFromPoint(point) )
					return Cursors.HSplit;
				else 
					return null;
		}

		#endregion GetAdjustableCursor (override)

		#endregion Methods to support old element architecture
	}
}
