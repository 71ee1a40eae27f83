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
		internal MonthSection() : base( 2, null, SignDisplayType.None )
		{
			this.MinValue = 1;
			this.MaxValue = 12;
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override bool FillsFromLeft
		{
			get { return true; }
		}

		internal override bool AlwaysOverwrites
		{
			get { return true; }
		}

		internal override bool IsDateTimeSection
		{
			get { return true; }
		}

		#endregion // Base Class Overrides
	}
}
