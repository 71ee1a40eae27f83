using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Inputable characters are characters that can be entered by the user at runtime and can match special characters assigned by the developer. 
	/// </summary>
	public abstract class InputCharBase : DisplayCharBase
	{
		/// <summary>
		/// '\0' means the position is unfilled.
		/// </summary>
		private char inputChar = '\0';

		#region Constructors
		internal InputCharBase() : base()
		{
		}
		internal InputCharBase(SectionBase section) : base(section)
		{
		}
		#endregion // Constructors

		#region IsEditable
		/// <summary>
		/// Indicates whether the element is editable or whether it is a literal.
		/// </summary>
		public override bool IsEditable { get { return true; } }

		#endregion //IsEditable	
		
		#region Char
		/// <summary>
		/// Represents the character contained within this display character.
		/// </summary>
		public override char Char
		{
			get 
			{ 
				return this.inputChar;
			}

			set 
			{ 
				// '\0' is always accepted, which clears the position. Any other value must pass
				// MatchChar or an ArgumentException leaves the stored character unchanged. The
				// stored form is filtered: with UpperCase, 'a' is stored as 'A'.
				if ( value != '\0' && !this.MatchChar( value ) )
					throw new ArgumentException(SR.GetString("LE_ArgumentException_47"));
				if ( value != this.inputChar )
					this.inputChar = this.Filter(value);
			}
		}
		#endregion //Char

		#region GetDrawChar
		internal override char GetDrawChar()
		{
			char c = base.GetDrawChar();

			// In a ShowAlways number section that is not negative, the empty position just before
			// the first filled character draws the plus sign, so "__12" draws as "_+12".
			if ( this.Char == '\0' )
			{
				NumberSection ns = this.Section as NumberSection;

				if (ns != null && 
					SignDisplayType.ShowAlways == ns.SignType && 
					!ns.IsNegative)
				{
					// get the first filled character 
					DisplayCharBase firstDB = ns.FirstFilledChar;
					DisplayCharBase prevDB = firstDB != null ? firstDB.PrevDisplayChar  : null;

					if (this == prevDB)
						c = ns.PlusSignChar;
				}
			}
			return c;
		}
		#endregion //GetDrawChar		
	
		#region InternalCopy
		internal override void InternalCopy(DisplayCharBase dest)
		{
			base.InternalCopy(dest);
			InputCharBase icb = (InputCharBase)dest;
			// The typed character is copied as stored, without a MatchChar check against dest.
			icb.inputChar = this.inputChar;
			
		}
		#endregion //InternalCopy		
	}
}
