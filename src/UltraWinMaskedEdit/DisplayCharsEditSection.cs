using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// A section of placeholders (digits, letters and other characters) that the user fills
	/// from left to right, one character per placeholder.
	/// </summary>
	public class DisplayCharsEditSection : SectionBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new, empty <see cref="DisplayCharsEditSection"/>; the mask parser adds its characters.
		/// </summary>
		internal DisplayCharsEditSection()
		{
		}

		#endregion // Constructor

		#region InsertChar

		/// <summary>
		/// Puts the character in the placeholder at the position. In insert mode the characters
		/// from there on move one placeholder to the right, provided each fits its new placeholder
		/// and the last placeholder is empty.
		/// </summary>
		internal override int InsertChar( int position, char c, bool insertMode )
		{
			DisplayCharsCollection chars = this.DisplayChars;

			// Out of range, a literal, or a character the placeholder refuses returns -1 and
			// changes nothing.
			if ( position < 0 || position >= chars.Count )
				return -1;

			DisplayCharBase dc = chars[ position ];

			if ( ! dc.IsEditable || ! dc.MatchChar( c ) )
				return -1;

			// Only an occupied placeholder shifts in insert mode. An empty one is just filled.
			if ( insertMode && ! dc.IsEmpty )
			{
				int last = chars.Count - 1;

				// All checks run before anything moves, so a refused insert leaves the characters
				// untouched.
				if ( ! chars[ last ].IsEmpty )
					return -1;

				for ( int i = last; i > position; i-- )
				{
					char moved = chars[ i - 1 ].Char;

					if ( '\0' != moved && ! chars[ i ].MatchChar( moved ) )
						return -1;
				}

				for ( int i = last; i > position; i-- )
				{
					char moved = chars[ i - 1 ].Char;
					// The target is cleared first so that an empty source leaves it empty.
					chars[ i ].Char = '\0';

					if ( '\0' != moved )
						chars[ i ].Char = moved;
				}
			}

			dc.Char = c;

			// The returned position is local to the section: the placeholder after the one filled.
			return position + 1;
		}

		#endregion // InsertChar

		#region DeleteRange

		/// <summary>
		/// Empties the range; the characters after it move left into it when each fits its
		/// new placeholder.
		/// </summary>
		internal override int DeleteRange( int start, int count )
		{
			DisplayCharsCollection chars = this.DisplayChars;

			start = Math.Max( 0, start );
			// Start is raised to 0 and count is cut at the section end. A start at or past the end
			// leaves nothing to delete.
			count = Math.Min( count, chars.Count - start );

			if ( count <= 0 )
				return start;

			bool canShift = true;

			for ( int i = start + count; i < chars.Count; i++ )
			{
				char moved = chars[ i ].Char;

				if ( '\0' != moved && ! chars[ i - count ].MatchChar( moved ) )
				{
					canShift = false;
					break;
				}
			}

			// If any following character would not fit its new placeholder, nothing shifts and the
			// base empties the range in place.
			if ( ! canShift )
				return base.DeleteRange( start, count );

			for ( int i = start; i < chars.Count; i++ )
			{
				// The last count placeholders become empty.
				char moved = i + count < chars.Count ? chars[ i + count ].Char : '\0';
				chars[ i ].Char = '\0';

				if ( '\0' != moved )
					chars[ i ].Char = moved;
			}

			return start;
		}

		#endregion // DeleteRange
	}
}
