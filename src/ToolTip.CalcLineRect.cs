namespace Infragistics.Win
{
	#region Using directives

	using System;
	using System.Drawing;

	#endregion // Using directives

	public partial class ToolTip
	{
		#region CalcLineRect

		// Sizes the rect of one line of the tooltip text, which the caller places at its
		// location (in screen coordinates). On return the height is the height of the
		// line's text, wrapped where it is wider than the tooltip may be (its maxWidth,
		// and, where the width is adjusted, the desktop), and the width is the width of
		// the whole tooltip needed to show the line: the text plus the border and the
		// left and right margins, and never less than the width passed in. The location
		// is not changed; the callers fit the whole tooltip on the desktop.
		//
		private void CalcLineRect( ref Rectangle lineRect, Graphics g, string line, LocationAdjustInfo adjustInfo )
		{
			// With the fixed Border of 1 and the default margins of 1, this is 4.
			int extraWidth = 2 * this.Border + this.LeftMargin + this.RightMargin;

			// the widest the tooltip may be
			//
			int maxWidth = adjustInfo.maxWidth > 0 ? adjustInfo.maxWidth : int.MaxValue;

			if ( adjustInfo.adjustWidth )
			{
				Rectangle desktop = Utilities.ScreenFromRectangle( lineRect ).WorkingArea;

				maxWidth = Math.Min( maxWidth, desktop.Width );

				// a tooltip that may not move left can only extend to the right edge
				//
				if ( !adjustInfo.adjustX && !adjustInfo.rightAligned && desktop.Right > lineRect.X )
					maxWidth = Math.Min( maxWidth, desktop.Right - lineRect.X );
			}

			// Keeps the layout width positive when border and margins exceed maxWidth. For
			// example, maxWidth 3 with extraWidth 4 measures at width 1.
			int maxTextWidth = Math.Max( 1, maxWidth - extraWidth );

			// an empty line still takes the height of one line of text
			//
			bool isEmpty = line == null || line.Length == 0;
			SizeF textSize = g.MeasureString( isEmpty ? " " : line, this.Font, maxTextWidth, this.StringFormat );

			int textHeight = (int)Math.Ceiling( textSize.Height );
			// An empty line adds no text width, only border and margins.
			int width = ( isEmpty ? 0 : Math.Min( (int)Math.Ceiling( textSize.Width ), maxTextWidth ) ) + extraWidth;

			// The width passed in is a floor, so in a multi-line tooltip every line is at least as
			// wide as the widest one before it.
			if ( lineRect.Width > width )
				width = lineRect.Width;

			// The final clamp also cuts back a passed-in width above maxWidth.
			lineRect.Width = Math.Min( width, maxWidth );
			lineRect.Height = textHeight;
		}

		#endregion // CalcLineRect
	}
}
