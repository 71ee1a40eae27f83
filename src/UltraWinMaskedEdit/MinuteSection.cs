using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The minute section of a time mask ("mm"), 0 through 59.
	/// </summary>
	public class MinuteSection : NumberSection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="MinuteSection"/>.
		/// </summary>
		internal MinuteSection() : base( 2, 0, 59 )
		{
		}

		#endregion // Constructor
	}
}
