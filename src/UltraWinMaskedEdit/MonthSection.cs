using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The month section of a date mask ("mm"), 1 through 12.
	/// </summary>
	public class MonthSection : NumberSection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="MonthSection"/>.
		/// </summary>
		internal MonthSection() : base( 2, 1, 12 )
		{
		}

		#endregion // Constructor
	}
}
