using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The system sounds that <see cref="UltraControlBase.PlaySound(SoundEvents)"/> can play.
	/// </summary>
	public enum SoundEvents
	{
		/// <summary>
		/// The Asterisk system sound.
		/// </summary>
		Asterisk		= 0,

		/// <summary>
		/// The Exclamation system sound.
		/// </summary>
		Exclamation		= 1,

		/// <summary>
		/// The Exit Windows system sound.
		/// </summary>
		Exit			= 2,

		/// <summary>
		/// The Critical Stop (Hand) system sound.
		/// </summary>
		Hand			= 3,

		/// <summary>
		/// The Question system sound.
		/// </summary>
		Question		= 4,

		/// <summary>
		/// The Start Windows system sound.
		/// </summary>
		Start			= 5
	}
}
