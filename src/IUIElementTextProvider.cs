using System;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// Supplies the text, and how it is shown, of a <see cref="DependentTextUIElement"/>.
	/// </summary>
	public interface IUIElementTextProvider : IUIElementProvider
	{
		/// <summary>
		/// Returns the text of the element.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		string GetText( DependentTextUIElement element );

		/// <summary>
		/// Returns true if the text may span several lines.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool IsMultiLine( DependentTextUIElement element );

		/// <summary>
		/// Returns true if the text is wrapped when it is wider than the element.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool WrapText( DependentTextUIElement element );

		/// <summary>
		/// Returns true if the text is drawn vertically.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		bool IsVertical( DependentTextUIElement element );

		/// <summary>
		/// Returns how mnemonic prefixes (ampersands) in the text are handled.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		HotkeyPrefix HotkeyPrefix( DependentTextUIElement element );

		/// <summary>
		/// Lets the provider set the padding around the text.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		/// <param name="padding">The padding, which the provider may change.</param>
		void GetTextPadding( DependentTextUIElement element, ref Size padding );

		/// <summary>
		/// Lets the provider adjust the rectangle in which the text is drawn.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		/// <param name="displayRect">The rectangle of the text, which the provider may change.</param>
		void AdjustTextDisplayRect( DependentTextUIElement element, ref Rectangle displayRect );
	}
}
