using System;
using System.Globalization;
using System.Text;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// A numeric section of an input mask ("n" placeholders, with optional comma positions and
	/// sign). Digits are entered as on a calculator: they stay right-aligned and the digits
	/// before the caret shift left as a digit is typed. The minus sign toggles the sign.
	/// </summary>
	/// <remarks>
	/// <p class="body">The fraction part and the date and time sections derive from this class;
	/// they fill their digits from the left instead.</p>
	/// </remarks>
	public class NumberSection : SectionBase
	{
		#region Private Vars

		private int					digits;
		private SignDisplayType		signType;
		private decimal				minValue;
		private decimal				maxValue;
		private bool				ignoreStrictSignChecking = false;

		private bool isDateTime;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a date or time section: a fixed-width field of the digits whose typed
		/// digits fill from the left and overwrite, within the minimum and maximum.
		/// </summary>
		/// <param name="digits">The number of digits.</param>
		/// <param name="minValue">The least value.</param>
		/// <param name="maxValue">The greatest value.</param>
		internal NumberSection( int digits, int minValue, int maxValue ) : this( digits, null, SignDisplayType.None )
		{
			// The chained constructor built unsigned digit chars with the range 0 to 10^digits-1.
			// That range is replaced here, e.g. by 1..12 for a month.
			this.isDateTime = true;
			this.MinValue = minValue;
			this.MaxValue = maxValue;
		}

		/// <summary>
		/// Initializes a new <see cref="NumberSection"/>.
		/// </summary>
		/// <param name="digits">The number of digits.</param>
		/// <param name="commaPositions">The indexes of the digits that a comma follows.</param>
		/// <param name="signType">How the sign is displayed; with a sign the section takes one more character for it.</param>
		internal NumberSection( int digits, int[] commaPositions, SignDisplayType signType )
		{
			if ( digits < 1 )
				digits = 1;

			// A decimal holds 28 digits.
			//
			if ( digits > 28 )
				digits = 28;

			this.digits = digits;
			this.signType = signType;

			// A sign takes one extra char to the left of the digits: "-nnn" gives 4 chars.
			int signChars = SignDisplayType.None == signType ? 0 : 1;

			for ( int i = 0; i < digits + signChars; i++ )
				this.AddDisplayChar( new DigitChar() );

			if ( null != commaPositions )
			{
				for ( int i = 0; i < commaPositions.Length; i++ )
				{
					// Positions count digits, so they shift by the sign char. The last char never
					// gets a comma, and out-of-range positions are ignored.
					int index = commaPositions[ i ] + signChars;

					if ( index >= signChars && index < this.DisplayChars.Count - 1 )
						( (DigitChar)this.DisplayChars[ index ] ).HasComma = true;
				}
			}

			// For example, 3 digits give 0..999, or -999..999 with a sign.
			this.maxValue = NumberSection.Pow10( digits ) - 1;
			this.minValue = SignDisplayType.None == signType ? 0 : -this.maxValue;
		}

		#endregion // Constructor

		#region Properties

		#region Digits

		/// <summary>
		/// The number of digits of the section.
		/// </summary>
		internal int Digits
		{
			get { return this.digits; }
		}

		#endregion // Digits

		#region SignType

		/// <summary>
		/// How the sign of the number is displayed.
		/// </summary>
		internal SignDisplayType SignType
		{
			get { return this.signType; }
		}

		#endregion // SignType

		#region MinValue / MaxValue

		/// <summary>
		/// The smallest value the section takes.
		/// </summary>
		internal decimal MinValue
		{
			get { return this.minValue; }
			set { this.minValue = value; }
		}

		/// <summary>
		/// The largest value the section takes.
		/// </summary>
		internal decimal MaxValue
		{
			get { return this.maxValue; }
			set { this.maxValue = value; }
		}

		/// <summary>
		/// The largest value the section takes given the other sections (the day section
		/// depends on the month and the year).
		/// </summary>
		internal virtual decimal EffectiveMaxValue
		{
			get { return this.maxValue; }
		}

		#endregion // MinValue / MaxValue

		#region IgnoreStrictSignChecking

		/// <summary>
		/// When true, a sign or a digit is accepted by a digit placeholder wherever the sign stands.
		/// </summary>
		internal bool IgnoreStrictSignChecking
		{
			get { return this.ignoreStrictSignChecking; }
			set { this.ignoreStrictSignChecking = value; }
		}

		#endregion // IgnoreStrictSignChecking

		#region Sign characters

		internal char MinusSignChar
		{
			get { return this.GetCultureCharOrDefault( '-' ); }
		}

		internal char PlusSignChar
		{
			get { return this.GetCultureCharOrDefault( '+' ); }
		}

		#endregion // Sign characters

		#region IsNegative

		/// <summary>
		/// True if the section holds the minus sign.
		/// </summary>
		internal bool IsNegative
		{
			get
			{
				char minus = this.MinusSignChar;
				DisplayCharsCollection chars = this.DisplayChars;

				// The minus char counts in any position.
				for ( int i = 0; i < chars.Count; i++ )
				{
					if ( minus == chars[ i ].Char )
						return true;
				}

				return false;
			}
		}

		#endregion // IsNegative

		#region FirstFilledChar

		/// <summary>
		/// The first display character that holds a character, or null.
		/// </summary>
		internal DisplayCharBase FirstFilledChar
		{
			get
			{
				DisplayCharsCollection chars = this.DisplayChars;

				for ( int i = 0; i < chars.Count; i++ )
				{
					if ( ! chars[ i ].IsEmpty )
						return chars[ i ];
				}

				return null;
			}
		}

		#endregion // FirstFilledChar

		#region FillsFromLeft

		/// <summary>
		/// False for a number, whose digits are right-aligned; true for the date and time
		/// sections, which fill their digits from the left.
		/// </summary>
		internal virtual bool FillsFromLeft
		{
			get { return this.isDateTime; }
		}

		/// <summary>
		/// True for the date and time sections.
		/// </summary>
		internal virtual bool IsDateTimeSection
		{
			get { return this.isDateTime; }
		}

		#endregion // FillsFromLeft

		#region Fraction

		/// <summary>
		/// The fraction part that follows this number after the decimal separator, or null.
		/// </summary>
		internal FractionPart Fraction
		{
			get
			{
				if ( this.FillsFromLeft )
					return null;

				return this.NextEditSection as FractionPart;
			}
		}

		#endregion // Fraction

		#region HasValue

		/// <summary>
		/// True if the number (with its fraction part) holds a digit.
		/// </summary>
		internal bool HasValue
		{
			get
			{
				if ( this.GetDigitsString().Length > 0 )
					return true;

				FractionPart fraction = this.Fraction;

				return null != fraction && fraction.GetDigitsString().Length > 0;
			}
		}

		#endregion // HasValue

		#region IsSpinnable

		internal override bool IsSpinnable
		{
			get { return true; }
		}

		#endregion // IsSpinnable

		#endregion // Properties

		#region Methods

		#region Pow10

		internal static decimal Pow10( int power )
		{
			decimal result = 1m;

			for ( int i = 0; i < power; i++ )
				result *= 10m;

			return result;
		}

		#endregion // Pow10

		#region GetDigitsString

		/// <summary>
		/// Returns the digits the section holds, in order, without the sign.
		/// </summary>
		internal string GetDigitsString()
		{
			StringBuilder sb = new StringBuilder( this.DisplayChars.Count );
			DisplayCharsCollection chars = this.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
			{
				char c = chars[ i ].Char;

				// Only ASCII digits count; the sign and empty positions are skipped.
				if ( c >= '0' && c <= '9' )
					sb.Append( c );
			}

			return sb.ToString();
		}

		#endregion // GetDigitsString

		#region SetContent

		/// <summary>
		/// Replaces the content of the section with the digits and the sign, right-aligned for
		/// a number and from the left for the other sections.
		/// </summary>
		internal void SetContent( string digitsText, bool negative )
		{
			DisplayCharsCollection chars = this.DisplayChars;

			this.Clear();

			if ( null == digitsText )
				digitsText = string.Empty;

			// Too many digits keep the rightmost ones: "12345" in 4 chars is "2345".
			if ( digitsText.Length > chars.Count )
				digitsText = digitsText.Substring( digitsText.Length - chars.Count );

			// Right-aligned: "12" in 4 chars fills positions 2 and 3.
			int start = this.FillsFromLeft ? 0 : chars.Count - digitsText.Length;

			// The minus goes just left of the first digit. When start is 0 no minus can be shown.
			// InsertChar keeps a signed number within Digits, which always leaves that position
			// free.
			if ( negative && SignDisplayType.None != this.signType && start > 0 )
				chars[ start - 1 ].Char = this.MinusSignChar;

			for ( int i = 0; i < digitsText.Length; i++ )
				chars[ start + i ].Char = digitsText[ i ];
		}

		#endregion // SetContent

		#region TrimLeadingZeros

		private static string TrimLeadingZeros( string digitsText )
		{
			int i = 0;

			// At least one digit is kept: "000" gives "0" and "0012" gives "12".
			while ( i < digitsText.Length - 1 && '0' == digitsText[ i ] )
				i++;

			return digitsText.Substring( i );
		}

		#endregion // TrimLeadingZeros

		#region ParseDigits

		internal static decimal ParseDigits( string digitsText )
		{
			if ( null == digitsText || 0 == digitsText.Length )
				return 0m;

			// NumberStyles.None accepts digits only; a sign, space or separator throws
			// FormatException. 28 digits fit in a decimal.
			return decimal.Parse( digitsText, NumberStyles.None, CultureInfo.InvariantCulture );
		}

		#endregion // ParseDigits

		#region InsertChar

		/// <summary>
		/// Takes a typed digit or sign.
		/// </summary>
		internal override int InsertChar( int position, char c, bool insertMode )
		{
			if ( this.FillsFromLeft )
				return this.InsertCharFromLeft( position, c, insertMode );

			DisplayCharsCollection chars = this.DisplayChars;
			int count = chars.Count;
			string d = this.GetDigitsString();
			bool negative = this.IsNegative;
			// The digits sit at the right end, so filledStart is the position of the first digit.
			int filledStart = count - d.Length;

			// The minus sign toggles the sign, the plus sign makes the number positive.
			//
			if ( '-' == c || this.MinusSignChar == c )
			{
				// A sign is refused when the section has no sign position or its minimum is not
				// negative.
				if ( this.minValue >= 0 || SignDisplayType.None == this.signType )
					return -1;

				this.SetContent( d, ! negative );
				return Math.Max( 0, Math.Min( position, count ) );
			}

			if ( '+' == c || this.PlusSignChar == c )
			{
				if ( this.minValue >= 0 || SignDisplayType.None == this.signType )
					return -1;

				this.SetContent( d, false );
				return Math.Max( 0, Math.Min( position, count ) );
			}

			if ( c < '0' || c > '9' )
				return -1;

			// The index into the digit string. A caret left of the digits inserts at the front,
			// and one past them appends.
			int i = Math.Max( 0, Math.Min( d.Length, position - filledStart ) );

			string nd;
			if ( ! insertMode && i < d.Length )
				nd = d.Substring( 0, i ) + c + d.Substring( i + 1 );
			else
				nd = d.Insert( i, c.ToString() );

			string trimmed = NumberSection.TrimLeadingZeros( nd );
			int removed = nd.Length - trimmed.Length;

			// Checked before parsing, so ParseDigits never sees more digits than the section
			// holds.
			if ( trimmed.Length > this.digits )
				return -1;

			decimal value = NumberSection.ParseDigits( trimmed );

			if ( negative )
				value = -value;

			// Only MinValue and MaxValue apply here, not EffectiveMaxValue.
			if ( value > this.maxValue || value < this.minValue )
				return -1;

			this.SetContent( trimmed, negative );

			// With 4 chars and "12" at 2..3, inserting '5' at position 3 gives "152" and a caret
			// of 4-3+1+1 = 3, just after the 5. Typing '5' after a lone "0" gives "05", trimmed to
			// "5" with removed 1, and a caret of 4.
			int caret = count - trimmed.Length + i + 1 - removed;

			return Math.Max( count - trimmed.Length, Math.Min( count, caret ) );
		}

		private int InsertCharFromLeft( int position, char c, bool insertMode )
		{
			if ( c < '0' || c > '9' )
				return -1;

			int count = this.DisplayChars.Count;
			string d = this.GetDigitsString();
			// Clamped to the digit count, so the digits never leave gaps: typing past the last
			// digit appends.
			int i = Math.Max( 0, Math.Min( d.Length, position ) );

			string nd;
			// Date and time sections overwrite the digit under the caret even in insert mode.
			if ( ( this.IsDateTimeSection || ! insertMode ) && i < d.Length )
				nd = d.Substring( 0, i ) + c + d.Substring( i + 1 );
			else
				nd = d.Insert( i, c.ToString() );

			if ( nd.Length > count )
				return -1;

			// May return completed digits; in a month "4" becomes "04".
			string accepted = this.ValidateEntry( nd );

			// Typing at the start of a filled section starts a new entry.
			//
			if ( null == accepted && 0 == i && d.Length > 0 )
				accepted = this.ValidateEntry( c.ToString() );

			// For example, a month holds "12" and '5' is typed at 0. "52" is refused, "5" alone
			// becomes "05", and the caret goes to 2.
			if ( null == accepted )
				return -1;

			this.SetContent( accepted, false );

			// A completed or restarted entry puts the caret after its digits.
			//
			if ( accepted != nd )
				return accepted.Length;

			return i + 1;
		}

		#endregion // InsertChar

		#region ValidateEntry

		/// <summary>
		/// Validates the digits entered so far in a section filled from the left and returns
		/// the digits to keep (possibly completed), or null to refuse the entry.
		/// </summary>
		/// <remarks>
		/// <p class="body">A date or time section keeps a partial entry that can still be completed
		/// within its range; otherwise, when the digits alone are a value of the range, they are
		/// completed with leading zeros ("4" in a month becomes "04").</p>
		/// </remarks>
		internal virtual string ValidateEntry( string digitsText )
		{
			// Only date and time sections are checked; other sections keep the digits as given.
			if ( ! this.IsDateTimeSection )
				return digitsText;

			int count = this.DisplayChars.Count;
			decimal value = NumberSection.ParseDigits( digitsText );
			decimal min = this.MinValue;
			decimal max = this.EffectiveMaxValue;

			// A full-width entry must lie within MinValue and EffectiveMaxValue.
			if ( digitsText.Length >= count )
				return value >= min && value <= max ? digitsText : null;

			// For a month (2 chars, 1..12): "1" spans 10..19 and is kept, and "0" spans 0..9 and
			// is kept. "4" spans 40..49, so it is padded to "04". For a minute (0..59), "7"
			// becomes "07".
			decimal scale = NumberSection.Pow10( count - digitsText.Length );
			decimal low = value * scale;
			decimal high = low + scale - 1m;

			// A partial entry is kept while the section's whole range can complete it; the
			// entry is checked against the other sections when it is complete.
			//
			if ( high >= min && low <= this.MaxValue )
				return digitsText;

			if ( value >= min && value <= max )
				return digitsText.PadLeft( count, '0' );

			return null;
		}

		#endregion // ValidateEntry

		#region Date and time sections

		/// <summary>
		/// The value of a date or time section, -1 when it is empty.
		/// </summary>
		internal int IntValue
		{
			get
			{
				string d = this.GetDigitsString();

				// An empty section gives -1, so OnDateTimeSpun never lowers an empty day.
				if ( 0 == d.Length )
					return -1;

				return (int)NumberSection.ParseDigits( d );
			}
		}

		/// <summary>
		/// Puts a value into a date or time section, with leading zeros.
		/// </summary>
		internal virtual void SetIntValue( int value )
		{
			// Math.Abs drops a sign, and for int.MinValue it throws OverflowException. A value
			// wider than the section keeps only its rightmost digits.
			string d = Math.Abs( value ).ToString( CultureInfo.InvariantCulture ).PadLeft( this.DisplayChars.Count, '0' );
			this.SetContent( d, false );
		}

		/// <summary>
		/// Completes a partial entry of a date or time section with leading zeros.
		/// </summary>
		internal override void Complete()
		{
			if ( ! this.IsDateTimeSection )
				return;

			string d = this.GetDigitsString();

			// Only a partial entry is completed. An empty or full one is left alone, and so is a
			// partial value outside the range.
			if ( 0 == d.Length || d.Length >= this.DisplayChars.Count )
				return;

			decimal value = NumberSection.ParseDigits( d );

			if ( value >= this.MinValue && value <= this.EffectiveMaxValue )
				this.SetIntValue( (int)value );
		}

		/// <summary>
		/// Steps a date or time section by one, wrapping around its range.
		/// </summary>
		private bool SpinWrapped( bool up )
		{
			int min = (int)this.MinValue;
			int max = (int)this.EffectiveMaxValue;
			int value = this.IntValue;

			// An empty section starts at the minimum going up and at the maximum going down. A
			// month wraps from 12 to 1 going up and from 1 to 12 going down.
			if ( value < 0 )
				value = up ? min : max;
			else if ( up )
				value = value >= max ? min : value + 1;
			else
				value = value <= min ? max : value - 1;

			this.SetIntValue( value );
			// Spinning a month or a year can lower the day's maximum.
			this.OnDateTimeSpun();

			return true;
		}

		/// <summary>
		/// Called after a date or time section is spun, for the day to follow the month and the year.
		/// </summary>
		internal void OnDateTimeSpun()
		{
			// A section outside a collection has no other sections to adjust.
			if ( null == this.Sections )
				return;

			DaySection day = this.Sections.Find( typeof( DaySection ) ) as DaySection;

			// Only a day above its new maximum is lowered. The day's own spin already wraps within
			// its EffectiveMaxValue.
			if ( null != day && day != this && day.IntValue > (int)day.EffectiveMaxValue )
				day.SetIntValue( (int)day.EffectiveMaxValue );
		}

		#endregion // Date and time sections

		#region DeleteRange

		/// <summary>
		/// Removes the digits in the range; a right-aligned number closes the gap from the left.
		/// </summary>
		internal override int DeleteRange( int start, int count )
		{
			DisplayCharsCollection chars = this.DisplayChars;
			int length = chars.Count;

			start = Math.Max( 0, start );
			int end = Math.Min( length, start + count );

			if ( end <= start )
				return start;

			string d = this.GetDigitsString();
			bool negative = this.IsNegative;

			// Digits filled from the left start at position 0, so positions are digit indices.
			// Later digits shift left, and positions past the digits remove nothing.
			if ( this.FillsFromLeft )
			{
				int from = Math.Min( start, d.Length );
				int to = Math.Min( end, d.Length );

				this.SetContent( d.Remove( from, to - from ), false );
				return start;
			}

			// For example, with "1234" in 4 chars, deleting position 1 leaves "134" at 1..3. The
			// method returns 2, so the caret stays before the '3'.
			int filledStart = length - d.Length;
			int removed = 0;
			StringBuilder sb = new StringBuilder( d.Length );

			for ( int k = 0; k < d.Length; k++ )
			{
				int position = filledStart + k;

				if ( position >= start && position < end )
					removed++;
				else
					sb.Append( d[ k ] );
			}

			// Removing the sign position makes the number positive.
			//
			if ( negative && filledStart - 1 >= start && filledStart - 1 < end )
				negative = false;

			this.SetContent( sb.ToString(), negative );

			return Math.Min( length, start + removed );
		}

		#endregion // DeleteRange

		#region GetNumber / SetNumber

		/// <summary>
		/// Returns the number the section holds, with its fraction part.
		/// </summary>
		internal decimal GetNumber()
		{
			decimal value = NumberSection.ParseDigits( this.GetDigitsString() );

			FractionPart fraction = this.Fraction;

			if ( null != fraction )
			{
				string fd = fraction.GetDigitsString();

				if ( fd.Length > 0 )
					value += NumberSection.ParseDigits( fd ) / NumberSection.Pow10( fd.Length );
			}

			// The sign covers the fraction too.
			return this.IsNegative ? -value : value;
		}

		/// <summary>
		/// Puts a number into the section and its fraction part.
		/// </summary>
		/// <returns>False if the number does not fit.</returns>
		internal bool SetNumber( decimal value )
		{
			bool negative = value < 0;

			if ( negative )
				value = -value;

			FractionPart fraction = this.Fraction;

			// Math.Round on a decimal rounds half to even: 12.345 with 2 fraction digits gives
			// 12.34.
			value = Math.Round( value, null != fraction ? fraction.Digits : 0 );

			decimal integerPart = decimal.Truncate( value );
			// Zero formats as "0", so a zero value shows one digit.
			string d = integerPart.ToString( "0", CultureInfo.InvariantCulture );

			// Both refusals come before SetContent, so a number that does not fit leaves the
			// content unchanged.
			if ( d.Length > this.digits )
				return false;

			// A value that rounds to zero is shown without a minus.
			if ( 0m == value )
				negative = false;

			if ( negative && ( SignDisplayType.None == this.signType || this.minValue >= 0 ) )
				return false;

			this.SetContent( d, negative );

			if ( null != fraction )
			{
				// With 2 fraction digits, 12.05 gives "05", 12.5 gives "50" trimmed to "5", and 12
				// gives an empty fraction.
				decimal fractionDigits = ( value - integerPart ) * NumberSection.Pow10( fraction.Digits );
				string fd = decimal.Truncate( fractionDigits ).ToString( "0", CultureInfo.InvariantCulture ).PadLeft( fraction.Digits, '0' );

				// The fraction part shows its significant digits, so that typing can go on after them.
				//
				fd = fd.TrimEnd( '0' );

				fraction.SetContent( fd, false );
			}

			return true;
		}

		#endregion // GetNumber / SetNumber

		#region Spin

		/// <summary>
		/// Steps the number by one within the range of the section; an empty number becomes 0.
		/// </summary>
		internal override bool Spin( bool up )
		{
			if ( this.IsDateTimeSection )
				return this.SpinWrapped( up );

			// 0 lies in the range of every plain number section
			decimal value = 0m;

			if ( this.HasValue )
			{
				// Includes the fraction. 998.5 spun up becomes 999.5, which 3 digits allow because
				// only the integer part is checked.
				value = this.GetNumber() + ( up ? 1m : -1m );

				if ( decimal.Truncate( value ) > this.maxValue || decimal.Truncate( value ) < this.minValue )
					return false;
			}

			return this.SetNumber( value );
		}

		#endregion // Spin

		#endregion // Methods
	}
}
