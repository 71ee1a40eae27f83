using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The AlphaNumerical char represents characters that will be Alpha (A-Z or a-z) or Digit (0-9).
	/// Sample: <c>MaskChar("a#")</c>
	/// </summary>
	public sealed class AlphaNumericChar : InputCharBase
	{
		#region MatchChar
		/// <summary>
		/// After filtering, this accepts any Unicode letter or decimal digit, including non-Latin
		/// ones.
		/// </summary>
		public override bool MatchChar(char c)
		{
			char filteredCharacter = this.Filter( c );
			return Char.IsLetterOrDigit(filteredCharacter);
		}
		#endregion //MatchChar

		#region Constructors
		internal AlphaNumericChar() : base()
		{
		}
		
		internal AlphaNumericChar(SectionBase section) : base(section)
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
			AlphaNumericChar anc = new AlphaNumericChar(section);

			this.InternalCopy(anc);
			return anc;
		}
		#endregion //InternalClone
		
	}
}
