using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Represents the method that handles the PropertyChanged event of a control.
	/// </summary>
	/// <param name="sender">The object that raised the event.</param>
	/// <param name="e">A <see cref="PropertyChangedEventArgs"/> that holds the change information.</param>
	public delegate void PropertyChangedEventHandler( object sender, PropertyChangedEventArgs e );
}
