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
		internal MinuteSection() : base( 2, null, SignDisplayType.None )
		{
			this.MinValue = 0;
			this.MaxValue = 59;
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
