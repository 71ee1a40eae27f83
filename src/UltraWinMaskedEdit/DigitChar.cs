using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The DigitChar represents a character that will either be a Digit or a +/- sign. With a MaskedEdit control configured to display only digits,
	/// entries such as the following will be possible:
	/// e.g., 6, +6, -6.  
	/// Sample:  <c>MaskChar("#")</c>
	/// </summary>
	public class DigitChar : InputCharBase
	{
		/// <summary>
		/// Copied by InternalCopy. When false, ShouldIncludeComma always returns false.
		/// </summary>
		private bool hasComma = false;
		
		#region MatchChar
		/// <summary>
		/// Sign characters are considered only in a NumberSection whose MinValue is negative.
		/// Everywhere else only digits pass.
		/// </summary>
		public override bool MatchChar(char c)
		{
			char filteredCharacter = this.Filter(c);
			NumberSection section =  this.Section as NumberSection;
			if ( section != null && section.MinValue < 0)
			{
				char plusChar = section.PlusSignChar; // '+';
				char minusChar = section.MinusSignChar;// '-';
				// The raw character, not the filtered one, is compared with the sign characters.
				if ( plusChar == c || minusChar == c)
				{
					// If IgnoreStrictSignChecking is true then if user enters a minus sign 
					// even if minus sign is not allowed at that location he will still be 
					// able to enter.
					// 
					if ( !section.IgnoreStrictSignChecking)
					{
						// Strict mode accepts a sign only if every filled position from the start
						// up to and including this one holds a sign. A digit before it rejects the
						// sign.
						for ( int i = 0; i < section.DisplayChars.Count; i++)
						{
							DisplayCharBase d = section.DisplayChars[i];

							if ( !d.IsEmpty && ( plusChar != d.Char && minusChar != d.Char ) )
								return false;

							if ( this == d )
								break;
						}
					}

					return true;
				}
				else if ( Char.IsDigit( c ) ) // entering a digit
				{
					// If IgnoreStrictSignChecking is true then if user enters a digit 
					// he will still be able to enter even if the sign display for that 
					// location is being displayed. 
					// 
					if ( !section.IgnoreStrictSignChecking)
					{
						// Strict mode rejects a digit if any filled position after this one holds
						// a sign. This keeps digits from being typed ahead of a sign.
						int index = this.Index;
						// Index is -1 when this character is not in the section's collection, and
						// the scan is then skipped.
						if (index >= 0 )
						{
							for ( int i=index+1 , count = section.DisplayChars.Count; i < count; i++)
							{
								DisplayCharBase d = section.DisplayChars[i];
								if ( null != d && !d.IsEmpty )
								{
									if ( plusChar == d.Char || minusChar == d.Char )
										return false;
								}
							}
						}
					}
					
					return true;
				}
			}
			// Reached for non-number sections, for sections whose MinValue is not negative, and
			// for input that is neither a digit nor a sign.
			return Char.IsDigit(filteredCharacter);
		}
		#endregion //MatchChar

		#region Constructors
		internal DigitChar() : base()
		{
		}

        internal DigitChar(SectionBase section)
            : base(section)
		{
		}
		#endregion // Constructors		

        
		#region ShouldIncludeComma
		/// <summary>
		/// The separator is shown only for a filled digit (not a sign) in a NumberSection, and only
		/// in modes that include literals.
		/// </summary>
		internal virtual bool ShouldIncludeComma(MaskMode maskMode)
		{
			if (!this.HasComma)
				return false;

            NumberSection section = this.Section as NumberSection;
		    if ( section == null )
			    return false;

			if ( this.Char == '\0' )
				return false;

			if ( section.MinusSignChar == this.Char || section.PlusSignChar == this.Char )
				return false;

			// MaskMode can include only one for each DisplayChar
			// 
			// Converted to a switch statement since we are dealing 
			// with a constants.
			//
			MaskMode mm = maskMode;

			switch ( mm )
			{
				case MaskMode.IncludeLiterals:
				case MaskMode.IncludeBoth:
				case MaskMode.IncludeLiteralsWithPadding:
					return true;

				case MaskMode.IncludePromptChars:
				default:
					return false;
			}

		}
		#endregion //ShouldIncludeComma		

		#region DrawComma
		internal override bool DrawComma { get {
		if ( this.MaskInfo == null )
			return false;

		// While the element is focused for editing, IncludeBoth is used. Otherwise the configured
		// display mode decides.
		return this.ShouldIncludeComma(this.MaskInfo.IsBeingEditedAndFocused ? MaskMode.IncludeBoth : this.MaskInfo.DisplayMode); } }
		#endregion //DrawComma	

		#region HasComma
		internal virtual bool HasComma 
		{
			get 
			{ 
				return this.hasComma; 
			}
			set 
			{
				this.hasComma = value;
			}
		}
		#endregion //HasComma	
	
		#region InternalCopy
		/// <summary>
		/// The base call runs first, so its type check happens before this cast.
		/// </summary>
		internal override void InternalCopy(DisplayCharBase dest)
		{
			base.InternalCopy(dest);
			DigitChar dstDC = (DigitChar)dest;
			dstDC.hasComma = this.hasComma;
		}
		#endregion //InternalCopy		

		#region InternalClone
		internal override DisplayCharBase InternalClone(SectionBase section)
		{
			DigitChar d = new DigitChar(section);

			this.InternalCopy(d);
			
			return d;
		}
		#endregion //InternalClone	

	}
}
