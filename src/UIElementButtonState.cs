using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The state of a button element, as a combination of flags.
	/// </summary>
	/// <remarks>
	/// <p class="body"><b>MouseDownAndOver</b> is the combination of <b>MouseDown</b> and 
	/// <b>MouseOver</b>: the button keeps <b>MouseDown</b> while the mouse is captured and 
	/// loses <b>MouseOver</b> when the mouse leaves it, so a test for <b>MouseDownAndOver</b> 
	/// fails while the pressed mouse is outside the button.</p>
	/// <p class="body"><b>HotTracked</b> is another name for <b>MouseOver</b>, and 
	/// <b>Disabled</b> another name for <b>Inactive</b>.</p>
	/// </remarks>
	[Flags()]
	public enum UIElementButtonState
	{
		/// <summary>
		/// The button is neither pressed nor under the mouse.
		/// </summary>
		Normal				= 0x0000,

		/// <summary>
		/// The mouse button was pressed on the button and is still down.
		/// </summary>
		MouseDown			= 0x0001,

		/// <summary>
		/// The mouse is over the button.
		/// </summary>
		MouseOver			= 0x0002,

		/// <summary>
		/// The mouse button is down and the mouse is over the button (MouseDown | MouseOver).
		/// </summary>
		MouseDownAndOver	= MouseDown | MouseOver,

		/// <summary>
		/// A state (toggle) button is in its down, or checked, position.
		/// </summary>
		StateButtonDown		= 0x0004,

		/// <summary>
		/// A state (toggle) button is in its indeterminate position.
		/// </summary>
		Indeterminate		= 0x0008,

		/// <summary>
		/// The button is disabled.
		/// </summary>
		Inactive			= 0x0010,

		/// <summary>
		/// The button is disabled. Same as <see cref="Inactive"/>.
		/// </summary>
		Disabled			= Inactive,

		/// <summary>
		/// The mouse is over the button. Same as <see cref="MouseOver"/>.
		/// </summary>
		HotTracked			= MouseOver
	}
}
