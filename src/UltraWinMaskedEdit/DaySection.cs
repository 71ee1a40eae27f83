using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The day section of a date mask ("dd"), 1 through the number of days of the month.
	/// </summary>
	public class DaySection : NumberSection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DaySection"/>.
		/// </summary>
		internal DaySection() : base( 2, 1, 31 )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// The number of days of the month the mask holds, in the year it holds when the
		/// year is known; 31 while the month is not known.
		/// </summary>
		internal override decimal EffectiveMaxValue
		{
			get
			{
				if ( null == this.Sections )
					return this.MaxValue;

				MonthSection monthSection = this.Sections.Find( typeof( MonthSection ) ) as MonthSection;
				// A missing or out-of-range month gives MaxValue, 31.
				int month = null != monthSection ? monthSection.IntValue : -1;

				if ( month < 1 || month > 12 )
					return this.MaxValue;

				YearSection yearSection = this.Sections.Find( typeof( YearSection ) ) as YearSection;
				// Only a fully typed year counts. A partial year is treated as unknown.
				int year = null != yearSection && yearSection.IsFull ? yearSection.FullYear : -1;

				// While the year is not known, February may have 29 days.
				//
				if ( year < 1 || year > 9999 )
					year = 2000;

				// E.g. month 2 of 2023 gives 28, and with no year (2000) it gives 29. MaxValue
				// still caps the result.
				return Math.Min( this.MaxValue, DateTime.DaysInMonth( year, month ) );
			}
		}

		#endregion // Base Class Overrides
	}
}
