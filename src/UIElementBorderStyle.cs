using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Determines how the border of a <see cref="UIElement"/> is drawn.
	/// </summary>
	/// <remarks>
	/// <p class="body"><b>Default</b> leaves the choice to the element or its owner, which
	/// resolves it to one of the other values before drawing.</p>
	/// </remarks>
	public enum UIElementBorderStyle
	{
		/// <summary>
		/// Use the default border style of the element or its owner.
		/// </summary>
		Default		= 0,

		/// <summary>
		/// No border.
		/// </summary>
		None		= 1,

		/// <summary>
		/// A solid line, one pixel wide.
		/// </summary>
		Solid		= 2,

		/// <summary>
		/// A two pixel 3D border that appears sunken.
		/// </summary>
		Inset		= 3,

		/// <summary>
		/// A two pixel 3D border that appears raised.
		/// </summary>
		Raised		= 4,

		/// <summary>
		/// A dashed line, one pixel wide.
		/// </summary>
		Dashed		= 5,

		/// <summary>
		/// A dotted line, one pixel wide.
		/// </summary>
		Dotted		= 6,

		/// <summary>
		/// A two pixel etched border.
		/// </summary>
		Etched		= 7,

		/// <summary>
		/// A one pixel border that appears sunken.
		/// </summary>
		InsetSoft	= 8,

		/// <summary>
		/// A one pixel border that appears raised.
		/// </summary>
		RaisedSoft	= 9
	}
}
