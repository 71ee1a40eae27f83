using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// An element for expansion indicators.
	/// </summary>
	public class ExpansionIndicatorUIElement : UIElement
	{
		/// <summary>
		/// This starts closed and changes only on a left-button click.
		/// </summary>
		private bool isOpen = false;

		/// <summary>
		/// The recommended size of the expansion indicator.
		/// </summary>
		public const int PreferredIndicatorSize = 9;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExpansionIndicatorUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent of the new element.</param>
		public ExpansionIndicatorUIElement( UIElement parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Returns whether the indicator is currently in its "open" state.
		/// </summary>
		public virtual bool IsOpen
		{
			get { return this.isOpen; }
		}

		/// <summary>
		/// Toggles the expanded state of the structure to which this indicator is associated.
		/// </summary>
		protected virtual void Toggle()
		{
		}

		/// <summary>
		/// Returns whether the associated structure can currently be expanded.
		/// </summary>
		protected virtual bool CanExpand
		{
			get { return true; }
		}

		#region OverrideMethods

		/// <summary>
		/// This method draws a background image for the element. See <see cref="ImageBackground"/>.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Draws the expansion indicator using the current theme.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			return XPThemes.TreeView.DrawExpansionIndicator( this.IsOpen, ref drawParams, this.Rect, drawParams.InvalidRect );
		}

		/// <summary>
		/// Draws the fill for this element.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> for state tracking.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Use the fore color to draw the plus/minus for the expansion indicator
			Color textColor = drawParams.AppearanceData.GetForeColor( this.Enabled );

			Rectangle rect = this.RectInsideBorders;
			// This shrinks the glyph by one pixel on each side. For example, a 7x7 rect at (0,0)
			// becomes (1,1,5,5), so the bar runs from x=1 to x=5 at y=3.
			rect.Inflate( -1, -1 );
			Pen pen = drawParams.GetPen( DrawCache.PenType.Solid, textColor );

			// The horizontal bar is drawn in both states. Only the closed state adds the vertical
			// bar that turns it into a plus.
			drawParams.Graphics.DrawLine( pen, rect.Left, rect.Top + rect.Height / 2, rect.Right - 1, rect.Top + rect.Height / 2 );

			// Draw plus if it is needed
			if ( !this.IsOpen )
				drawParams.Graphics.DrawLine( pen, rect.Left + rect.Width / 2, rect.Top, rect.Left + rect.Width / 2, rect.Bottom - 1 );
		}

		#endregion // OverrideMethods

		/// <summary>
		/// Called by a control when the left mouse button has be depressed. The control's MouseDownHandler, or virtually
		/// overridden equivalent, may call this method, passing it the .NET event args for the MouseDown event, and a
		/// bool indicating whether the mouse is captured.
		/// </summary>
		/// <param name="e">MouseEventArgs from a MouseDown event.</param>
		/// <param name="adjustableArea">A bool indicating whether the mouse is currently in the area where it would be
		/// possible to click-and-drag to adjust the size of an adjustable element.</param>
		/// <returns>True if the element intends to capture the mouse.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Buttons other than the left one get the base handling and never change the state.
			if ( e.Button != System.Windows.Forms.MouseButtons.Left )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// A closed indicator whose CanExpand is false ignores the click. An open indicator can
			// always collapse, whatever CanExpand returns.
			if ( !this.IsOpen && !this.CanExpand )
				return false;

			// The field flips before Toggle runs, so the base IsOpen already reports the new state
			// inside Toggle.
			this.isOpen = !this.isOpen;
			this.Toggle();

			this.Invalidate();

			// This returns false even after a toggle, so the indicator never asks to capture the
			// mouse.
			return false;
		}

		/// <summary>
		/// Called by a control when the Mouse has been double clicked.
		/// </summary>
		/// <param name="adjustableArea">Whether the mouse position at the time of the double click was in the
		/// area where adjustment would normally apply</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
		}

		/// <summary>
		/// Overriden virtual method that returns the border style used to draw the border for the given element. UIElement returns UIElementBorderStyle.Default.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
		}
	}
}
