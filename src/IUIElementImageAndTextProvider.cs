using System;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// Supplies the image and text, and how they are laid out, of an <see cref="ImageAndTextUIElement"/>.
	/// </summary>
	public interface IUIElementImageAndTextProvider : IUIElementProvider
	{
		/// <summary>
		/// Returns true if room is kept for the shadow of the image.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool ReserveShadowSpace( ImageAndTextUIElement element );

		/// <summary>
		/// Returns true if the image is drawn with a shadow.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool ShadowImage( ImageAndTextUIElement element );

		/// <summary>
		/// Returns the size to which the image is scaled.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Size GetScaledImageSize( ImageAndTextUIElement element );

		/// <summary>
		/// Returns where the text is placed relative to the image.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		TextPlacement GetTextPlacement( ImageAndTextUIElement element );

		/// <summary>
		/// Returns when the image is scaled.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		ScaleImage ScaleImage( ImageAndTextUIElement element );

		/// <summary>
		/// Returns the image of the element, or null.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Image GetImage( ImageAndTextUIElement element );

		/// <summary>
		/// Returns the text of the element.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		string GetText( ImageAndTextUIElement element );

		/// <summary>
		/// Returns true if the text may span several lines.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool IsMultiLine( ImageAndTextUIElement element );

		/// <summary>
		/// Returns the padding around the text.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Size GetTextPadding( ImageAndTextUIElement element );

		/// <summary>
		/// Returns the padding around the image.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Size GetImagePadding( ImageAndTextUIElement element );

		/// <summary>
		/// Lets the provider adjust the rectangle in which the text is drawn.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		/// <param name="displayRect">The rectangle of the text, which the provider may change.</param>
		void AdjustTextDisplayRect( ImageAndTextUIElement element, ref Rectangle displayRect );

		/// <summary>
		/// Lets the provider adjust the rectangle in which the image is drawn.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		/// <param name="displayRect">The rectangle of the image, which the provider may change.</param>
		void AdjustImageDisplayRect( ImageAndTextUIElement element, ref Rectangle displayRect );

		/// <summary>
		/// Returns true if the text is drawn vertically.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool IsVertical( ImageAndTextUIElement element );

		/// <summary>
		/// Returns how mnemonic prefixes (ampersands) in the text are handled.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		HotkeyPrefix HotkeyPrefix( ImageAndTextUIElement element );

		/// <summary>
		/// Returns true if the text is wrapped when it is wider than its area.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool WrapText( ImageAndTextUIElement element );

		/// <summary>
		/// Returns the padding around the image and text together.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Size GetPadding( ImageAndTextUIElement element );

		/// <summary>
		/// Returns true if the text is placed by <see cref="GetTextPlacement"/> rather than by the alignments of the appearance.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool UseTextPlacement( ImageAndTextUIElement element );

		/// <summary>
		/// Returns true if the text is rotated with the element's orientation.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool RotateText( ImageAndTextUIElement element );
	}
}
