/*
 * Turns an input mask string into a SectionsCollection. Parse is the entry point: it creates a
 * parser bound to a format provider, runs Analyze once and returns the collected sections. Analyze
 * scans the mask left to right with a small state machine that moves between Initial, escape,
 * date, time, number and fraction states. Each pass either switches state, creates a typed section
 * such as a month, hour or number, or creates a display char that joins its neighbours in a
 * literal or edit section. A final pass marks one decimal separator as always included and limits
 * hours to 1 through 12 when an AM/PM section exists.
 */
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Parses an InputMask string, as defined in the Developer's guide, into object representation
	/// </summary>
	internal class InputMaskParser
	{
		/// <summary>
		/// private constructor, prevents public use
		/// </summary>
		private InputMaskParser( System.IFormatProvider formatProvider )
		{
			// The provider is kept for the culture lookups made while parsing: date and time
			// separators, the decimal separator, AM/PM designators and localized literal chars.
			this.formatProvider = formatProvider;
		}

		#region State

		/// <summary>
		/// The states of the parser while it analyzes an input mask.
		/// </summary>
		private enum State
		{
			/// <summary>
			/// Not inside any section: the next token starts a new one.
			/// </summary>
			Initial,

			/// <summary>
			/// A backslash was read: the next character is a literal.
			/// </summary>
			LiteralEscape,

			/// <summary>
			/// Inside a date (month, day and year sections and their separators).
			/// </summary>
			Date,

			/// <summary>
			/// Inside a time (hour, minute, second and AM/PM sections and their separators).
			/// </summary>
			Time,

			/// <summary>
			/// Inside the integer part of a number.
			/// </summary>
			Number,

			/// <summary>
			/// Inside the fraction part of a number, after the decimal separator.
			/// </summary>
			FractionPart
		}

		#endregion State

		/// <summary>
		/// State carries across the loop passes in Analyze; it starts at Initial and is never
		/// reset, which works because Parse builds a new parser for each mask.
		/// </summary>
		private State state = State.Initial;

		/// <summary>
		/// Stays null until the Sections property is first read; Parse reads this field directly.
		/// </summary>
		private SectionsCollection sections = null;
		
		private System.IFormatProvider formatProvider = null;

		private System.IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
		}

		private char[] DateSeperators
		{
			get
			{
				// A nonzero culture date separator is put in front of the fixed "-/". For example,
				// a culture answering '.' gives the set ".-/". If the culture answers '/', the set
				// holds '/' twice, which IndexOfAny treats the same as once.
				char dateSeperator1 = EditorWithMask.GetCultureChar( '/', FormatProvider );
				string sDateSeperators = "-/";
				if ( dateSeperator1 != ( char ) 0 )
					sDateSeperators = dateSeperator1 + sDateSeperators;
				return sDateSeperators.ToCharArray();
			}
		}

		private char[] TimeSeperators
		{
			get
			{
				// Same pattern as DateSeperators: a nonzero culture time separator is put in front
				// of ':'.
				char timeSeperator1 = EditorWithMask.GetCultureChar( ':', FormatProvider );
				string sTimeSeperators = ":";
				if ( timeSeperator1 != ( char ) 0 )
					sTimeSeperators = timeSeperator1 + sTimeSeperators;
				return sTimeSeperators.ToCharArray();
			}
		}

		private char CultureDecimalSeperator
		{
			get
			{
				// Looked up again on every read, including once per literal char in the decimal
				// pass at the end of Analyze.
				return EditorWithMask.GetCultureChar( '.', FormatProvider );
			}
		}

		private SectionsCollection Sections
		{
			get
			{
				// Created on first access, so any read of this property, even just for Count,
				// leaves the field non-null.
				if ( this.sections == null )
					this.sections = new SectionsCollection();
				return this.sections;
			}
		}

		/// <summary>
		/// checks length of the string and startIndex before performing Substring
		/// </summary>
		/// <param name="str">string</param>
		/// <param name="startIndex"> starting index</param>
		/// <param name="length">length desired</param>
		private string SafeSubstring( string str, int startIndex, int length )
		{
			// Clamps a negative start to 0 and returns an empty string when the start is past the
			// end or the length is not positive; no input makes it throw for a non-null string.
			if ( startIndex < 0 )
				startIndex = 0;
			if ( startIndex >= str.Length )
				return string.Empty;
			if ( length <= 0 )
				return string.Empty;
			// Cuts the length so the slice ends at the last char. For "abc" with start 2 and
			// length 2, 2+2-1 = 3 >= 3, so the length becomes 1 and "c" is returned. A lookahead
			// past the end therefore gives a shorter string that fails the Equals checks in
			// Analyze.
			if ( startIndex + length - 1 >= str.Length )
				length = str.Length - startIndex;
			if ( length <= 0 )
				return string.Empty;
			return str.Substring( startIndex, length );			
		}

		/// <summary>
		/// Searches a window of count chars from startIndex, clamped to the string, for any of the
		/// given chars, and returns the absolute index found or -1. Analyze calls it with count 1
		/// to test whether one position holds a separator.
		/// </summary>
		private int SafeIndexOfAny( string str, char[] array, int startIndex, int count )
		{
			if ( startIndex < 0 )
				startIndex = 0;
			if ( startIndex >= str.Length )
				return -1;
			// When the window would touch the last char, count becomes the rest of the string.
			// With length 3, start 1 and count 1, 1+1+1 = 3 >= 3, so count becomes 2 and two chars
			// are searched; with length 5, start 2 and count 1, count stays 1.
			if ( 1 + startIndex + count >= str.Length )
				count = str.Length - startIndex;
			if ( count <= 0 )
				return -1;
			return str.IndexOfAny( array, startIndex, count );
		}

		/// <summary>
		/// analyzes a input mask string and fills out sections
		/// </summary>
		/// <param name="inputMask"></param>
		private void Analyze( string inputMask )
		{
			// startIndex is the read position. section holds, across passes, the literal or edit
			// section still open for display chars, so neighbouring chars of the same kind join
			// it.
			int startIndex = 0;
			SectionBase section = null;
			// Case filter set by '<' or '>' and applied to every later char and section until the
			// other marker appears; nothing in the mask sets it back to Unchanged.
			FilterType filterType = FilterType.Unchanged;
			// The separator sets are read once here instead of at every char.
			char[] arTimeSeperators = this.TimeSeperators;
			char[] arDateSeperators = this.DateSeperators;

			bool isLocalized = false;
			// A mask that starts with the localized escape sequence skips it. Localized mode then
			// replaces ':' and '/' separators and the literals $ / : , . + - with culture chars
			// further down.
			if ( inputMask.StartsWith( EditorWithMask.LOCALIZED_ESCAPE_SEQUENCE ) )
			{
				isLocalized = true;
				startIndex = EditorWithMask.LOCALIZED_ESCAPE_SEQUENCE.Length;
			}

			// Each pass either consumes chars or only changes state. A pass that only changes
			// state (date, time and ".n" detection) lets the next pass reread the same position in
			// the new state.
			while ( startIndex < inputMask.Length )
			{
				DisplayCharBase displayChar = null;
				// Line breaks are skipped and produce nothing.
				if ( '\n' == inputMask[startIndex] || '\r' == inputMask[startIndex] )
				{
					startIndex++;
				}
				else
					if ( State.LiteralEscape != this.state && "\\".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) 
						&& inputMask.Length > 1 + startIndex )
					{
						// A backslash with at least one char after it enters the escape state. A
						// backslash as the last char fails the length check and falls through to
						// the plain-literal branch.
						this.state = State.LiteralEscape;
						startIndex ++;
					}
					else
						if ( State.LiteralEscape == this.state )
						{
							// Whatever follows the backslash becomes a non-required literal, so
							// "\#" gives a literal '#' instead of a digit. Going back to Initial
							// also ends any date, time or number context.
							displayChar = new LiteralChar( inputMask[startIndex] );
							displayChar.Required = false;
							startIndex ++;
							this.state = State.Initial;
						}
						else
						{
							// Date detection, tried only from Initial, looks for a two-char part,
							// one separator, then another part at offset 3. For "mm/dd/yyyy",
							// index 0 holds "mm", index 2 holds '/' and index 3 holds "dd", so the
							// state becomes Date and continue rereads index 0 as a month.
							if ( State.Initial == state && "mm".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) 
								&& SafeIndexOfAny( inputMask, arDateSeperators, startIndex + 2, 1 ) >= 0 )	
							{
								if ( "dd".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) 
									|| "yy".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) )
								{
									this.state = State.Date;
									continue;
								}
							}
							if ( State.Initial == state && "dd".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) 
								&& SafeIndexOfAny( inputMask, arDateSeperators, startIndex + 2, 1 ) >= 0 )
							{
								if ( "mm".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) 
									|| "yy".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) )
								{
									this.state = State.Date;
									continue;
								}
							}
							if ( State.Initial == state && "yy".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) 
								&& SafeIndexOfAny( inputMask, arDateSeperators, startIndex + 2, 1 ) >= 0 )
							{
								if ( "mm".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) 
									|| "dd".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) )
								{
									this.state = State.Date;
									continue;
								}
							}
							// A four-digit year gets past the "yy" test above because its third
							// char is 'y', not a separator. Then "yyyy-mm-dd" matches here, with
							// '-' at index 4 and "mm" at index 5.
							if ( State.Initial == state && "yyyy".Equals( SafeSubstring( inputMask, startIndex, 4 ) ) 
								&& SafeIndexOfAny( inputMask, arDateSeperators, startIndex + 4, 1 ) >= 0 )
							{
								if ( "mm".Equals( SafeSubstring( inputMask, startIndex + 5, 2 ) ) 
									|| "dd".Equals( SafeSubstring( inputMask, startIndex + 5, 2 ) ) )
								{
									this.state = State.Date;
									continue;
								}
							}

							// Inside a date, "mm" is a month; the same letters in Time state
							// become minutes.
							if ( State.Date == state && "mm".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								section = new MonthSection();
								startIndex += 2;
							}
							else if ( State.Date == state && "yyyy".Equals( SafeSubstring( inputMask, startIndex, 4 ) ) )
							{
								// "yyyy" is tested before "yy", so a four-digit year becomes one
								// YearSection(true) instead of two two-digit years.
								section = new YearSection( true );
								startIndex += 4;
							}
							else if ( State.Date == state && "yy".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								section = new YearSection( false );
								startIndex += 2;
							}
							else if ( State.Date == state && "dd".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								section = new DaySection();
								startIndex += 2;
							}
							else if ( State.Initial == state && "hh".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) 
								&& SafeIndexOfAny( inputMask, arTimeSeperators, startIndex + 2, 1 ) >= 0
								&& "mm".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) )
							{
								// Time detection from Initial looks for "hh", a time separator and
								// "mm" at offset 3, as in "hh:mm:ss tt". Only the state changes
								// and nothing is consumed, so the next pass reads the hour.
								state = State.Time;
							}
							else if ( State.Initial == state && "h".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) 
								&& SafeIndexOfAny( inputMask, arTimeSeperators, startIndex + 1, 1 ) >= 0
								&& "mm".Equals( SafeSubstring( inputMask, startIndex + 2, 2 ) ) )
							{
								// One-letter hour form, as in "h:mm", with the minutes at offset
								// 2.
								state = State.Time;
							}
							else if ( State.Initial == state && "mm".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) 
								&& SafeIndexOfAny( inputMask, arTimeSeperators, startIndex + 2, 1 ) >= 0
								&& "ss".Equals( SafeSubstring( inputMask, startIndex + 3, 2 ) ) )
							{
								// "mm:ss" also starts a time, so its "mm" becomes minutes; "mm/dd"
								// was already taken as a date because the date tests run first.
								state = State.Time;
							}
							else if ( State.Time == state && "mm".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								section = new MinuteSection();
								startIndex += 2;
							}
							else if ( State.Time == state && "hh".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								// "hh" is tested before "h", so a two-letter hour is consumed
								// whole; "h" gives the same HourSection but consumes one char.
								section = new HourSection();
								startIndex += 2;
							}
							else if ( State.Time == state && "h".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
							{
								section = new HourSection();
								startIndex += 1;
							}
							else if ( State.Time == state && "ss".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								section = new SecondSection();
								startIndex += 2;
							}
							else if ( State.Time == state && " ".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
							{
								// A space inside a time becomes a literal, which keeps the Time
								// state up to an AM/PM part, as in "ss tt".
								displayChar = new LiteralChar( ' ' );
								startIndex++;
							}
							else if ( State.Time == state && "tt".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
							{
								// Both designators come from the format provider's culture and
								// become the two choices of the AMPMSection.
								string ampmDesg	= EditorWithMask.GetCultureAMPMDesignator(
									true, 
									FormatProvider );

								string ampmDesg2	= EditorWithMask.GetCultureAMPMDesignator(
									false, 
									FormatProvider );

								section = new AMPMSection( ampmDesg, ampmDesg2 );
								startIndex += 2;
							}
							else if ( State.Time == state  && SafeIndexOfAny( inputMask, arTimeSeperators, startIndex, 1 ) >= 0 )
							{
								// In a localized mask a ':' is replaced by the culture's time
								// separator; any other separator char is kept as written.
								char localSeperator = isLocalized && inputMask[startIndex] == ':' 
										? EditorWithMask.GetCultureChar( inputMask[startIndex], FormatProvider ) 
										: inputMask[startIndex];
								displayChar = new LiteralChar( localSeperator );
								startIndex ++;
							}
							else if( State.Date == state  && SafeIndexOfAny( inputMask, arDateSeperators, startIndex, 1 ) >= 0 )
							{
								// Same rule for dates: only '/' is replaced with the culture char,
								// and only in a localized mask.
								char localSeperator = isLocalized && inputMask[startIndex] == '/' 
									? EditorWithMask.GetCultureChar( inputMask[startIndex], FormatProvider ) 
									: inputMask[startIndex];
								displayChar = new LiteralChar( localSeperator );
								startIndex ++;
							}
							else if ( "#".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
							{
								// '#' is a required digit and '9' an optional one. Both take the
								// current case filter and return to Initial, which also ends a
								// date, time or number context.
								displayChar = new DigitChar();
								displayChar.FilterType = filterType;
								displayChar.Required = true;
								startIndex ++;
								this.state = State.Initial;
							}
							else if ( "9".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
							{
								displayChar = new DigitChar();
								displayChar.FilterType = filterType;
								displayChar.Required = false;
								startIndex ++;
								this.state = State.Initial;
							}
							else if ( State.Number == state 
								&& ".".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) 
								&& "n".Equals( SafeSubstring( inputMask, 1 + startIndex, 1 ) ) )
							{
								// Reached only in Number state, after a number section, with ".n"
								// ahead. The char shown is the culture's decimal separator. Only
								// the '.' is consumed, and FractionPart state makes the next pass
								// read the digits.
								displayChar = new DecimalSeperatorChar( CultureDecimalSeperator );
								startIndex ++;
								this.state = State.FractionPart;
							}
							else if ( State.FractionPart == state 
								&& "n".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
							{
								// Counts the run of 'n' chars. For "nnn.nn", the pass at index 4
								// stops at index 6, so FractionPart gets 2 digits.
								int index = startIndex;
								while ( index < inputMask.Length && 'n' == inputMask[index] )
									index ++;
								section = new FractionPart( index - startIndex );
								startIndex = index;
								this.state = State.Initial;
							}
							else
								if ( State.Initial == state 
									&& ".n".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
								{
									// A mask that starts a number with ".n" and no integer part,
									// such as ".nn", only switches to Number here; the next pass
									// then takes the decimal branch.
									this.state = State.Number;
								}
								else
									if ( "n".Equals( SafeSubstring( inputMask, startIndex, 1 ) )
										|| "-n".Equals( SafeSubstring( inputMask, startIndex, 2 ) )
										|| "+n".Equals( SafeSubstring( inputMask, startIndex, 2 ) ) )
									{
										// A leading '-' shows the sign only for negative values
										// and '+' shows it always; the sign char is consumed and
										// is not counted as a digit.
										SignDisplayType signType = SignDisplayType.None;
										if ( '-' == inputMask[startIndex] )
										{
											signType = SignDisplayType.ShowWhenNegative;
											startIndex ++;
										}
										else
											if ( '+' == inputMask[startIndex] )
											{
												signType = SignDisplayType.ShowAlways;
												startIndex ++;
											}
										// Scans the run of 'n' and ',' chars. Each comma followed
										// by an 'n' records the 0-based digit position just before
										// it. For "nn,nnn,nnn", the commas at 2 and 6 give 2-0-0-1
										// = 1 and 6-0-1-1 = 4, and the digit count is 10-2 = 8.
										int rollingIndex = startIndex;
										System.Collections.ArrayList arInts = new ArrayList( 5 );
										while( rollingIndex < inputMask.Length 
											&& ( 'n' == inputMask[rollingIndex] 
												|| ',' == inputMask[rollingIndex] ) )
										{
											if ( ',' == inputMask[rollingIndex] 
												&& 1 + rollingIndex < inputMask.Length )
											{
                                                // A comma not followed by 'n' ends the run without
                                                // being consumed, so a later pass handles it as a
                                                // literal. Worked case: "-n,nnn" gives
                                                // ShowWhenNegative, 4 digits and the comma list [0].
                                                if (1 + rollingIndex >= inputMask.Length 
                                                    || 'n' != inputMask[1 + rollingIndex])
                                                    break;
                                                arInts.Add(rollingIndex - startIndex - arInts.Count - 1);
											}
											rollingIndex ++;
										}
										NumberSection numberSection = new NumberSection( 
											rollingIndex - startIndex - arInts.Count, 
											( int[] ) arInts.ToArray( typeof( int ) ), 
											signType );
										section = numberSection;

										startIndex = rollingIndex;
										// Number state lets a following ".n" be read as the
										// decimal separator and fraction.
										state = State.Number;
									}
									else
									{
										// In a localized mask these chars are passed through
										// GetCultureChar instead of kept as written. ',' and '.'
										// reach this branch only when the number branches above
										// did not take them.
										if ( isLocalized 
											&& ( '$' == inputMask[startIndex] 
													|| '/' == inputMask[startIndex] 
													|| ':' == inputMask[startIndex] 
													|| ',' == inputMask[startIndex]
													|| '.' == inputMask[startIndex]
													|| '+' == inputMask[startIndex]
													|| '-' == inputMask[startIndex] ) )
										{
											char localChar = EditorWithMask.GetCultureChar( 
												inputMask[startIndex], 
												FormatProvider );
											displayChar = new LiteralChar( localChar );
											displayChar.FilterType = filterType;
											startIndex ++;
											this.state = State.Initial;
										}
										else if ( "A".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
										{
											// 'A' is a required alphanumeric char and 'a' the
											// optional form; '?' is an optional letter, and '&' or
											// 'C' an optional keyboard or foreign char. Each takes
											// the current case filter.
											displayChar = new AlphaNumericChar();
											displayChar.FilterType = filterType;
											displayChar.Required = true;
											startIndex ++;
											this.state = State.Initial;
										}
										else
										if ( "a".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
										{
											displayChar = new AlphaNumericChar();
											displayChar.FilterType = filterType;
											displayChar.Required = false;
											startIndex ++;
											this.state = State.Initial;
										}
										else
										if ( "?".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
										{
											displayChar = new AlphaChar();
											displayChar.FilterType = filterType;
											displayChar.Required = false;
											startIndex ++;
											this.state = State.Initial;
										}
										else 
										if ( "&".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) 
											|| "C".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
										{
											displayChar = new KeyboardAndForeignChar();
											displayChar.FilterType = filterType;
											displayChar.Required = false;
											startIndex ++;
											this.state = State.Initial;
										}
										else if ( "<".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
										{
											// '<' and '>' produce nothing themselves; they only
											// change the filter for what follows. For example,
											// ">??<??" gives two chars with UpperCase and then two
											// with LowerCase.
											filterType = FilterType.LowerCase;
											startIndex ++;
										}
										else if ( ">".Equals( SafeSubstring( inputMask, startIndex, 1 ) ) )
										{
											filterType = FilterType.UpperCase;
											startIndex ++;
										}
										else
										{
											// Anything else is a literal
											displayChar = new LiteralChar( inputMask[startIndex] );
											// Any other char, including a date or time separator
											// outside its context, becomes a non-required literal
											// and ends the current date, time or number context.
											displayChar.Required = false;
											this.state = State.Initial;
											startIndex ++;
										}
									}
							}
				// At this point section is either a section made in this pass or the literal or
				// edit section left open by earlier passes. A section added here is closed at
				// once, so the next display char starts a new literal or edit section after it.
				// Each added section gets the filter in effect when it was read.
				if ( null != section )
				{
					// Edit and literal sections stay open to collect display chars;
					// AMPM sections and all other sections are added at once.
					if ( section is DisplayCharsEditSection || section is LiteralSection )
					{
						if ( section is AMPMSection )
						{
							this.Sections.Add( section );
							section.SetFilterToAllChars( filterType );
							section = null;
						}
					}
					else
					{
						this.Sections.Add( section );
						section.SetFilterToAllChars( filterType );
						section = null;
					}
				}
					
				// Assign the current section to all sections until the section is complete.

				if ( displayChar != null )
				{
					// A display char joins the open section of its kind, and a change of kind
					// opens a new one. For example, "###-##" gives an edit section of three
					// digits, a literal section holding '-', then an edit section of two digits.
					if ( displayChar is LiteralChar )
					{
						if ( null == section || !( section is LiteralSection ) )
						{
							section = new LiteralSection();
							this.Sections.Add( section );
						}
					}
					else
					{
						if ( null == section || !( section is DisplayCharsEditSection ) )
						{
							section = new DisplayCharsEditSection();
							this.Sections.Add( section );
						}
					}
					if( section != null )
					{
						section.DisplayChars.Add( displayChar );
						// Initialize runs after the char is in the section's list and binds the
						// char to that section.
						displayChar.Initialize( section );
					}
				}

			} // while
			// An AMPM section limits the hour section to 1 through 12.
			bool ampm = false;
			// If a mask has several hour sections, only the last one found is kept and limited.
			HourSection hoursSection = null;
			DisplayCharBase decimalDisplayChar =  null;
			
			// Reading Sections here creates the collection when no section was added. So Parse
			// returns an empty collection, not null, for an empty mask or for one with only line
			// breaks or case markers.
			for ( int i = 0; i < Sections.Count ; i ++ )
			{
				SectionBase currentSection = this.Sections[i];
				if ( typeof( AMPMSection ) == currentSection.GetType() )
				{
					ampm = true;
				}
				if ( typeof( HourSection ) == currentSection.GetType() )
				{
					hoursSection = currentSection as HourSection;
				}
				// 
				// Default setting of the decimal separator
				//
				for ( int j = 0; j < currentSection.DisplayChars.Count; j ++ )
				{
					DisplayCharBase theChar = currentSection.DisplayChars[j];
					if ( theChar is LiteralChar )
					{
						// A literal '.' or culture decimal char counts as a decimal separator when
						// it sits between two digit chars or between chars of number sections. The
						// first one found is set to Always. A second one sets the first back to
						// Default and is not changed itself. So "##.##" marks its '.' as Always,
						// while "##.##.##" leaves both at their defaults.
						if ( theChar.Char == CultureDecimalSeperator || '.' == theChar.Char )
						{
							DisplayCharBase prev = theChar.PrevDisplayChar;
							DisplayCharBase next = theChar.NextDisplayChar;
							if ( next != null && prev != null )
							{
								if ( ( next is DigitChar  
									&& prev is DigitChar ) 
									|| ( next.Section is NumberSection 
										&& prev.Section is NumberSection ) )
								{
									// This tests the parser state left after the whole scan, not
									// the state when the char was read, so a mask that ends inside
									// a date skips the marking for every literal.
									if ( state != State.Date )
									{
										if ( null == decimalDisplayChar )
										{
											decimalDisplayChar = theChar;
											theChar.IncludeMethod = DisplayCharIncludeMethod.Always;
										}
										else
										{
												decimalDisplayChar.IncludeMethod 
													= DisplayCharIncludeMethod.Default;
										}
									}
								}
							}
						}
					}
				}
			}
			// Applied after the scan, so the 1 to 12 limit holds whether the AM/PM part comes
			// before or after the hour.
			if ( ampm && null != hoursSection )
			{
				hoursSection.MinValue = new decimal( 1 );
				hoursSection.MaxValue = new decimal( 12 );
			}
		}

		internal static void Parse( string inputMask, out SectionsCollection sections, System.IFormatProvider formatProvider )
		{
			// A new parser per call means state, filter and sections never carry over from an
			// earlier mask.
			InputMaskParser parser = new InputMaskParser( formatProvider );
			parser.Analyze( inputMask );
			// Reads the field filled by Analyze; the decimal pass at the end of Analyze has always
			// created it by this point.
			sections = parser.sections;
		}
	}
	
}
