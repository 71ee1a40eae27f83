namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// <p class="body">The KeyboardAndForeignChar represents a character that can all be entered from the keyboard and has a character code of 32 or above.
    /// Sample: <c>MaskChar("c")</c></p>
    /// </summary>	
	internal sealed class KeyboardAndForeignChar : InputCharBase
	{
		#region MatchChar
		public override bool MatchChar(char c)
		{
			char filteredCharacter = this.Filter( c );

			// Rejects control codes 0 to 31 and 127. Every other code passes, including all
			// non-ASCII characters.
			int charCode = (int)filteredCharacter;

			// accept any character code above 31 except DEL (127)
			return charCode > 31 && charCode != 127;
		}
		#endregion //MatchChar
		
		#region Constructors
		internal KeyboardAndForeignChar() : base()
		{
		}
		
		internal KeyboardAndForeignChar(SectionBase section) : base(section)
		{
		}			
		#endregion // Constructors

		#region InternalClone
		/// <summary>
		/// Builds a new instance bound to the given section, then copies this character's state
		/// into it.
		/// </summary>
		internal override DisplayCharBase InternalClone(SectionBase section)
		{
			KeyboardAndForeignChar kafc = new KeyboardAndForeignChar(section);

			
			this.InternalCopy(kafc);

			return kafc;
		}
		#endregion //InternalClone

	}
}
