/*
 * Mask literal that shows its section's decimal separator rather than its stored character; it
 * cannot be set, and input matches that separator or else the stored literal.
 */
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	internal sealed class DecimalSeperatorChar : LiteralChar
	{
		#region Constructor
		internal DecimalSeperatorChar(char decimalSeperatorChar) : base(decimalSeperatorChar)
		{
		}
		#endregion // Constructor

		#region Char
		public override char Char 
		{ get 
		{ 
			// Without a section, the character given at construction is shown.
			if ( this.Section != null )
				return this.Section.DecimalSeperatorChar;
				
			return base.Char; 
		} 
		set 
			{ 
				throw new ArgumentException(SR.GetString("LE_ArgumentException_48"));
			}
		}
		#endregion //Char

		#region MatchChar
		public override bool MatchChar(char c)
		{
			if ( c == this.Section.DecimalSeperatorChar )
				return true;
				
			return base.MatchChar(c);
		}
		#endregion //MatchChar
			
		#region InternalClone
		internal override DisplayCharBase InternalClone(SectionBase section)
		{
			DecimalSeperatorChar d = new DecimalSeperatorChar(this.literal);

			this.InternalCopy(d);
			// The clone's constructor takes no section, so it is attached here.
			d.Initialize(section);
				
			return d;
		}
		#endregion //InternalClone	
	}
}
