using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The second section of a time mask ("ss"), 0 through 59.
	/// </summary>
	public class SecondSection : NumberSection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SecondSection"/>.
		/// </summary>
		internal SecondSection() : base( 2, 0, 59 )
		{
		}

		#endregion // Constructor
	}
}
