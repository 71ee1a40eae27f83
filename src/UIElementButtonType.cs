using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Determines how a button element behaves when it is clicked.
	/// </summary>
	public enum UIElementButtonType
	{
		/// <summary>
		/// A push button, which returns to its up position when released.
		/// </summary>
		PushButton	= 0,

		/// <summary>
		/// A toggle (state) button, which stays down until it is clicked again.
		/// </summary>
		Toggle		= 1
	}
}
