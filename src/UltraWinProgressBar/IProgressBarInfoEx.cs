using System;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Extends <see cref="IProgressBarInfo"/> with the percent settings, which give the
	/// appearances used from given percentages on.
	/// </summary>
	public interface IProgressBarInfoEx : IProgressBarInfo
	{
		/// <summary>
		/// Returns the percent settings, or null.
		/// </summary>
		PercentSettingsCollection PercentSettings { get; }
	}
}
