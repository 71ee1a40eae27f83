using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Supplies the image, and where it is shown, of a <see cref="DependentImageUIElement"/>.
	/// </summary>
	public interface IUIElementImageProvider : IUIElementProvider
	{
		/// <summary>
		/// Returns the image of the element, or null.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Image GetImage( DependentImageUIElement element );

		/// <summary>
		/// Lets the provider adjust the rectangle in which the image is drawn.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		/// <param name="displayRect">The rectangle of the image, which the provider may change.</param>
		void AdjustImageDisplayRect( DependentImageUIElement element, ref Rectangle displayRect );
	}
}
