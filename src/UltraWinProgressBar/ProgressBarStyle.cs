using System;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Determines how the filled portion of a progress bar is drawn.
	/// </summary>
	public enum ProgressBarStyle
	{
		/// <summary>
		/// The filled portion is one continuous bar.
		/// </summary>
		Continuous	= 0,

		/// <summary>
		/// The filled portion is made of separate segments and grows a whole segment at a time.
		/// </summary>
		Segmented	= 1
	}
}
