using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
    /// <p class="body">The AlphaChar represents a character that is in the latin Unicode code chart.  e.g., A-Z, a-z. The default setting for an AlphaChar is to
    /// not case the characters any.  Changing the setting for the Filter property to LowerCase or UpperCase will cast all characters typed into the appropriate case.</p>
    /// <p class="sample-code">Sample:  <c>MaskChar("a")</c></p>
	/// </summary>
	public sealed class AlphaChar : InputCharBase
	{
		#region Constructors
		internal AlphaChar() : base()
		{
		}
		
		internal AlphaChar(SectionBase section) : base(section)
		{
		}			
		#endregion // Constructors

		#region MatchChar
		/// <summary>
		/// The filter runs first. Char.IsLetter accepts any Unicode letter, not only A-Z.
		/// </summary>
		public override bool MatchChar(char c)
		{
			char filteredCharacter = this.Filter(c);
			return Char.IsLetter(filteredCharacter);
		}
		#endregion //MatchChar

		#region InternalClone
		/// <summary>
		/// Copies filter, include method, required flag, appearance and typed character into a new
		/// instance bound to the given section.
		/// </summary>
		internal override DisplayCharBase InternalClone(SectionBase section)
		{
			AlphaChar ac = new AlphaChar(section);

			this.InternalCopy(ac);
			return ac;
		}
		#endregion //InternalClone
	}
}
