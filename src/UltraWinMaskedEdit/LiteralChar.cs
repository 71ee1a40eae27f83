/*
 * Fixed, non-editable mask character: it always reports the literal it was built with, rejects
 * assignment with an ArgumentException, and accepts input equal to that literal after case
 * filtering. Copies carry the literal along with the base state.
 */
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	internal class LiteralChar : InputCharBase
	{
		
		protected char literal;

		#region MatchChar
		public override bool MatchChar(char c)
		{
			// Both sides pass through the filter, so with UpperCase a literal 'x' matches both 'x'
			// and 'X'.
			return	this.Filter(c) == this.Filter(this.literal);
		}
		#endregion //MatchChar

		#region Constructors
		internal LiteralChar( char literal ) : base()
		{
			this.literal = literal;
		}
		
		internal LiteralChar( char literal, SectionBase section ) : base(section)
		{
			this.literal = literal;
		}
		#endregion // Constructors		
	
		#region IsEditable
		/// <summary>
		/// Indicates whether the element is editable; a literal never is.
		/// </summary>
		public override bool IsEditable { get { return false; } }
		#endregion //IsEditable	

		#region Char
		/// <summary>
		/// Gets/sets character which this display character represents.
		/// </summary>
		public override char Char
		{
			get 
			{ 
				return this.literal;
			}

			set 
			{ 
				throw new ArgumentException(SR.GetString("LE_ArgumentException_48"));
			}
		}
		#endregion //Char

		#region InternalCopy
		internal override void InternalCopy(DisplayCharBase dest)
		{
			base.InternalCopy(dest);
			LiteralChar lc = (LiteralChar)dest;
			// The base copy requires dest to be the same exact type, so this cast holds.
			lc.literal = this.literal;
			
		}
		#endregion //InternalCopy				

		#region InternalClone

		internal override DisplayCharBase InternalClone(SectionBase section)
		{
			LiteralChar lc = new LiteralChar( this.literal, section );

			this.InternalCopy(lc);
			return lc;
		}
		#endregion //InternalClone
	}
}
