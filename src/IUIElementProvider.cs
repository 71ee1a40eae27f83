using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Supplies the border, cursor and appearance of an element that leaves them to another object.
	/// </summary>
	/// <remarks>
	/// <p class="body">The base of <see cref="IUIElementTextProvider"/>, <see cref="IUIElementImageProvider"/> 
	/// and <see cref="IUIElementImageAndTextProvider"/>.</p>
	/// </remarks>
	public interface IUIElementProvider
	{
		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		UIElementBorderStyle GetBorderStyle( UIElement element );

		/// <summary>
		/// Returns the sides of the element on which the border is drawn.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Border3DSide GetBorderSides( UIElement element );

		/// <summary>
		/// Returns the cursor shown over the element, or null for the default cursor.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		Cursor GetCursor( UIElement element );

		/// <summary>
		/// Initializes the appearance of the element.
		/// </summary>
		/// <param name="element">The requesting element.</param>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to be resolved. The flags of the properties set are cleared.</param>
		void InitElementAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps );
	}
}
