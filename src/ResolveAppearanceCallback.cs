using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Represents a method that resolves the appearance of an element on behalf of its owner.
	/// </summary>
	/// <param name="appearance">The appearance being resolved. The method sets the properties it provides.</param>
	/// <param name="requestedProps">The properties still to be resolved. The method clears the flags of the properties it has set.</param>
	public delegate void ResolveAppearanceCallback( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );
}
