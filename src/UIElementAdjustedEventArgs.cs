using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Event arguments used with the <see cref="ALEvent.UIElementAdjusted"/> event.
	/// </summary>
	public class UIElementAdjustedEventArgs : Infragistics.Win.UIElementEventArgs
	{
		/// <summary>
		/// An offset pair (X, Y), not a location on screen.
		/// </summary>
		private Point delta;

		/// <summary>
		/// Initializes an instance of the UIElementAdjustedEventArgs object.
		/// </summary>
		/// <param name="element">The element that was adjusted.</param>
		/// <param name="delta">The adjustment amount.</param>
		public UIElementAdjustedEventArgs( AdjustableUIElement element, Point delta )
			: base( element )
		{
			// The base constructor stores the element as a UIElement; this type accepts only
			// adjustable ones.
			if ( element == null )
				throw new ArgumentNullException();

			this.delta = delta;
		}
		/// <summary>
		/// Returns the amount by which the element was just adjusted.
		/// </summary>
		public Point Delta
		{
 			get { return this.delta; }
		}
	}
}
