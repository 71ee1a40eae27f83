using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The modifier keys (Shift, Ctrl, Alt) that a key action mapping requires or disallows.
	/// </summary>
	[Flags()]
	public enum SpecialKeys
	{
		/// <summary>
		/// No modifier key.
		/// </summary>
		None		= 0x0000,

		/// <summary>
		/// The Shift key.
		/// </summary>
		Shift		= 0x0001,

		/// <summary>
		/// The Ctrl key.
		/// </summary>
		Ctrl		= 0x0002,

		/// <summary>
		/// The Alt key.
		/// </summary>
		Alt			= 0x0004,

		/// <summary>
		/// The Shift and Ctrl keys (Shift | Ctrl).
		/// </summary>
		ShiftCtrl	= Shift | Ctrl
	}
}
