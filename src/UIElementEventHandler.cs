using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Represents the method that handles an event about a <see cref="UIElement"/>, 
	/// such as the mouse entering or leaving it, or a click on it.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A <see cref="UIElementEventArgs"/> that holds the element.</param>
	public delegate void UIElementEventHandler( object sender, UIElementEventArgs e );
}
