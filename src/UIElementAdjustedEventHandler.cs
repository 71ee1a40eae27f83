using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Represents the method that handles the ElementAdjusted event of an 
	/// <see cref="AdjustableUIElement"/>.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A <see cref="UIElementAdjustedEventArgs"/> that holds the adjustment.</param>
	public delegate void UIElementAdjustedEventHandler( object sender, UIElementAdjustedEventArgs e );
}
