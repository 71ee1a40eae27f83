using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of mouse message that a <see cref="MouseMessageInfo"/> describes.
	/// </summary>
	public enum MouseMessageType
	{
		/// <summary>
		/// A mouse button was pressed.
		/// </summary>
		Down	= 0,

		/// <summary>
		/// A mouse button was released.
		/// </summary>
		Up		= 1,

		/// <summary>
		/// The mouse moved.
		/// </summary>
		Move	= 2
	}
}
