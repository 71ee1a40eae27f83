namespace Infragistics.Win
{
	using System;
	using System.Windows.Forms;
	using Infragistics.Shared;

	/// <summary>
	/// Represents the scrollbar intersection area
	/// </summary>
	public class ScrollbarIntersectionUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new instance of the ScrollbarIntersectionUIElement class.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		public ScrollbarIntersectionUIElement( UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Called to initialize the appearance info for the element
		/// </summary>
		/// <param name="appearance">appearance info to be resolved</param>
		/// <param name="requestedProps">indicates which AppearanceData props are to be resolved.</param>
		/// <exception cref="System.ArgumentNullException">The <paramref name="appearance"/> parameter is null.</exception>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Use the system control color as the back color and mark it as resolved.
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				// Only BackColor is supplied here; every other requested flag stays set in
				// requestedProps for the caller to resolve.
				appearance.BackColor = System.Drawing.SystemColors.Control;
				// Clearing the bit reports this property as resolved, so the caller does not
				// resolve it again.
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
	}
}
