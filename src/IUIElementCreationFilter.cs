using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Lets an application change the child elements that an element creates.
	/// </summary>
	/// <remarks>
	/// <p class="body">Assigned to the control's CreationFilter property.</p>
	/// </remarks>
	public interface IUIElementCreationFilter
	{
		/// <summary>
		/// Called before an element creates its child elements.
		/// </summary>
		/// <param name="parent">The element whose child elements are about to be created.</param>
		/// <returns>True if the filter has created the child elements and the element must not create them.</returns>
		bool BeforeCreateChildElements( UIElement parent );

		/// <summary>
		/// Called after an element has created its child elements.
		/// </summary>
		/// <param name="parent">The element whose child elements were created.</param>
		void AfterCreateChildElements( UIElement parent );
	}
}
