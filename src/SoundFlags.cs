using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Options for <see cref="UltraControlBase.PlaySound(SoundEvents, SoundFlags)"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The values are the flags of the Win32 PlaySound function, to which they are passed unchanged.</p>
	/// </remarks>
	[Flags()]
	public enum SoundFlags
	{
		/// <summary>
		/// Play the sound asynchronously: return as soon as it starts (SND_ASYNC).
		/// </summary>
		Asynchronous	= 0x00000001,

		/// <summary>
		/// The sound names a system sound event of the registry (SND_ALIAS).
		/// </summary>
		SystemSound		= 0x00010000,

		/// <summary>
		/// The sound is the path of a sound file (SND_FILENAME).
		/// </summary>
		StringSounds	= 0x00020000,

		/// <summary>
		/// The sound names a resource (SND_RESOURCE).
		/// </summary>
		Resource		= 0x00040004
	}
}
