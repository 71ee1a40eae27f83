using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The hour section of a time mask ("hh" or "h"), 0 through 23, or 1 through 12 when the mask has an AM/PM section.
	/// </summary>
	public class HourSection : NumberSection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="HourSection"/>.
		/// </summary>
		internal HourSection() : base( 2, 0, 23 )
		{
		}

		#endregion // Constructor
	}
}
