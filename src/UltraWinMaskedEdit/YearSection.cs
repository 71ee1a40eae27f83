using System;
using System.Globalization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The year section of a date mask: four digits ("yyyy") or two ("yy"), which the
	/// calendar of the culture turns into a four-digit year.
	/// </summary>
	public class YearSection : NumberSection
	{
		#region Private Vars

		private bool fourDigits;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="YearSection"/>.
		/// </summary>
		/// <param name="fourDigits">True for a four-digit year, false for a two-digit year.</param>
		internal YearSection( bool fourDigits ) : base( fourDigits ? 4 : 2, fourDigits ? 1 : 0, fourDigits ? 9999 : 99 )
		{
			this.fourDigits = fourDigits;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The four-digit year the section holds, -1 when it is empty.
		/// </summary>
		internal int FullYear
		{
			get
			{
				int value = this.IntValue;

				// A negative IntValue is reported as -1 without going through the calendar.
				if ( value < 0 )
					return -1;

				// A "yyyy" section holding only one or two digits is read as a two-digit year, so
				// "24" yields the calendar's four-digit year rather than year 24.
				if ( ! this.fourDigits || this.GetDigitsString().Length <= 2 )
					return this.Calendar.ToFourDigitYear( value );

				return value;
			}
		}

		private Calendar Calendar
		{
			get { return DateTimeFormatInfo.GetInstance( this.FormatProvider ).Calendar; }
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>
		/// Puts a year into the section; a two-digit section keeps the last two digits.
		/// </summary>
		internal override void SetIntValue( int value )
		{
			// Only the last two digits are kept, so 2024 is stored as 24.
			if ( ! this.fourDigits )
				value %= 100;

			base.SetIntValue( value );
		}

		/// <summary>
		/// Completes a four-digit year entered with one or two digits through the calendar of
		/// the culture ("24" becomes "2024").
		/// </summary>
		internal override void Complete()
		{
			string d = this.GetDigitsString();

			// Only one or two entered digits are expanded. An empty section, or one with three or
			// four digits, goes to the base completion.
			if ( this.fourDigits && d.Length > 0 && d.Length <= 2 )
			{
				this.SetIntValue( this.Calendar.ToFourDigitYear( (int)NumberSection.ParseDigits( d ) ) );
				return;
			}

			base.Complete();
		}

		#endregion // Base Class Overrides
	}
}
