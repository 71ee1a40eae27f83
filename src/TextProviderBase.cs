using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Drawing.Text;
namespace Infragistics.Win
{
	/// <summary>
	/// A base class for all UI element text providers
	/// </summary>
	public abstract class TextProviderBase : IUIElementTextProvider, IUIElementProvider
	{
		private UIElement element;

		/// <summary>
		/// Returns a string corresponding to the text in the element
		/// </summary>
		/// <param name="element">The text element that requires the text</param>
		public abstract string GetText(DependentTextUIElement element);  

		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="element"></param>
		protected TextProviderBase(UIElement element) 
		{
			// The element is kept only for GetCursor; the other members use the element passed to
			// each call.
			this.element = element;	
		}

		/// <summary>
		/// Returns the border style of the element
		/// </summary>
		/// <param name="element">The requesting element</param>
		public virtual UIElementBorderStyle GetBorderStyle(UIElement element)
		{
			return UIElementBorderStyle.None;
		}

		/// <summary>
		/// Returns the border sides for the border of the element
		/// </summary>
		/// <param name="element">The requesting element</param>
		public virtual Border3DSide GetBorderSides(UIElement element)
		{
			// Zero sets no Border3DSide flags. Together with BorderStyle None, the default
			// provider gives a borderless element.
			return (Border3DSide)0;
		}
		
		/// <summary>
		/// Returns the cursor that should be displayed
		/// </summary>
		/// <param name="element">The element requesting cursor</param>
		public virtual Cursor GetCursor(UIElement element)
		{
			// This uses the element given to the constructor, not the argument, and reads its
			// Parent. Both must be non-null when the cursor is requested, or this throws
			// NullReferenceException.
			return this.element.Parent.Cursor;
		}
		
		/// <summary>
		/// Called to initialize the element appearance
		/// </summary>
		/// <param name="element">The element </param>
		/// <param name="appearance">The appearance being resolved</param>
		/// <param name="requestedProps">The requested properties</param>
		public virtual void InitElementAppearance(UIElement element, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}
		
		/// <summary>
		/// Indicates if the text in the element is multiline or not
		/// </summary>
		/// <param name="element">The element</param>
		public virtual bool IsMultiLine(DependentTextUIElement element)
		{
			return false;
		}

		/// <summary>
		/// Returns the padding to be shown around the text.
		/// </summary>
		/// <param name="element">The element</param>
		/// <param name="padding">The padding variable that needs to be resolved</param>
		public virtual void GetTextPadding(DependentTextUIElement element, ref Size padding)
		{
		}

		/// <summary>
		/// Allows the provider to adjust the rectangle where the text is displayed.
		/// </summary>
		/// <param name="element">The element</param>
		/// <param name="displayRect">The element display rect</param>
		public virtual void AdjustTextDisplayRect(DependentTextUIElement element, ref Rectangle displayRect)
		{
		}

		/// <summary>
		/// Indicates if the text is to be displayed vertically.
		/// </summary>
		/// <param name="element">The element</param>
		public virtual bool IsVertical(DependentTextUIElement element)
		{
			return false;
		}

		/// <summary>
		/// Returns whether the text should be wrapped if it is larger than the assigned rectangle
		/// </summary>
		/// <param name="element">The element</param>
		public virtual bool WrapText(DependentTextUIElement element)
		{
			// Wrapping follows IsMultiLine by default, so a subclass that only overrides
			// IsMultiLine also gets wrapped text.
			return this.IsMultiLine(element);
		}

		/// <summary>
		/// Returns whether the text supports hot key notation. 
		/// Default is none 
		/// </summary>		
		/// <param name="element">The element</param>
		public virtual System.Drawing.Text.HotkeyPrefix HotkeyPrefix(DependentTextUIElement element)
		{
			// With no hotkey prefix handling, an ampersand in the text is shown as is.
			return System.Drawing.Text.HotkeyPrefix.None;
		}
	}
}
