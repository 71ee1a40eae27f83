using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Determines how a button element draws its borders and reacts to the mouse.
	/// </summary>
	/// <remarks>
	/// <p class="body"><b>Default</b> leaves the choice to the element or its owner, which
	/// resolves it to one of the other values before drawing.</p>
	/// </remarks>
	public enum UIElementButtonStyle
	{
		/// <summary>
		/// Use the default button style of the element or its owner.
		/// </summary>
		Default					= 0,

		/// <summary>
		/// A standard raised button.
		/// </summary>
		Button					= 1,

		/// <summary>
		/// A raised button with a soft, one pixel 3D border.
		/// </summary>
		ButtonSoft				= 2,

		/// <summary>
		/// A button with a 3D border.
		/// </summary>
		Button3D				= 3,

		/// <summary>
		/// A button with a 3D border drawn the older way.
		/// </summary>
		Button3DOldStyle		= 4,

		/// <summary>
		/// A flat button with a border.
		/// </summary>
		Flat					= 5,

		/// <summary>
		/// A flat button without a border until the mouse passes over it.
		/// </summary>
		FlatBorderless			= 6,

		/// <summary>
		/// A flat button that appears raised when the mouse passes over it.
		/// </summary>
		Popup					= 7,

		/// <summary>
		/// A borderless button that appears raised when the mouse passes over it.
		/// </summary>
		PopupBorderless			= 8,

		/// <summary>
		/// A flat button that appears softly raised when the mouse passes over it.
		/// </summary>
		PopupSoft				= 9,

		/// <summary>
		/// A borderless button that appears softly raised when the mouse passes over it.
		/// </summary>
		PopupSoftBorderless		= 10,

		/// <summary>
		/// A soft button whose border is emphasized when the mouse passes over it.
		/// </summary>
		ButtonSoftExtended		= 11,

		/// <summary>
		/// A button without a border.
		/// </summary>
		Borderless				= 12,

		/// <summary>
		/// A toolbar button in the style of Office XP.
		/// </summary>
		OfficeXPToolbarButton	= 13,

		/// <summary>
		/// A command button in the style of Windows XP.
		/// </summary>
		WindowsXPCommandButton	= 14,

		/// <summary>
		/// A toolbar button in the style of Office 2003.
		/// </summary>
		Office2003ToolbarButton	= 15
	}
}
