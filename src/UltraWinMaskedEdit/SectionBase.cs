using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The base class of the sections an input mask is parsed into. A section holds a run of
	/// display characters that are edited, validated and spun as a whole.
	/// </summary>
	public abstract class SectionBase : SubObjectBase
	{
		#region Private Vars

		/// <summary>
		/// Created lazily by the DisplayChars getter; null until first read.
		/// </summary>
		private DisplayCharsCollection	displayChars = null;
		/// <summary>
		/// Null until InitializeSections is called. Until then Index is -1, MaskInfo is null, and
		/// there are no neighbouring sections.
		/// </summary>
		private SectionsCollection		sections = null;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SectionBase"/>.
		/// </summary>
		internal SectionBase()
		{
		}

		#endregion // Constructor

		#region Public Properties

		#region DisplayChars

		/// <summary>
		/// Returns the display characters of this section.
		/// </summary>
		public DisplayCharsCollection DisplayChars
		{
			get
			{
				// Created on first read and bound to this section, so every caller sees the same
				// collection.
				if ( null == this.displayChars )
					this.displayChars = new DisplayCharsCollection( this );

				return this.displayChars;
			}
		}

		#endregion // DisplayChars

		#endregion // Public Properties

		#region Internal Properties

		#region Sections

		internal SectionsCollection Sections
		{
			get { return this.sections; }
		}

		internal void InitializeSections( SectionsCollection sections )
		{
			this.sections = sections;
		}

		#endregion // Sections

		#region MaskInfo

		internal MaskInfo MaskInfo
		{
			get
			{
				// A section not yet placed in a collection has no mask info, and so no editor.
				return null != this.sections ? this.sections.MaskInfo : null;
			}
		}

		#endregion // MaskInfo

		#region MaskedEdit

		internal EditorWithMask MaskedEdit
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				return null != maskInfo ? maskInfo.MaskedEdit : null;
			}
		}

		#endregion // MaskedEdit

		#region FormatProvider

		internal IFormatProvider FormatProvider
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;

				// Falls back to the current culture so that culture characters still resolve
				// before the section has mask info.
				return null != maskInfo ? maskInfo.ResolvedFormatProvider : System.Globalization.CultureInfo.CurrentCulture;
			}
		}

		#endregion // FormatProvider

		#region Index

		internal int Index
		{
			get
			{
				if ( null == this.sections )
					return -1;

				// Worked out again on each read rather than stored, so it follows any change to
				// the collection.
				return this.sections.IndexOf( this );
			}
		}

		#endregion // Index

		#region PrevSection / NextSection

		internal SectionBase PrevSection
		{
			get
			{
				int index = this.Index;

				// Covers both the first section and a section with no collection, where Index is
				// -1.
				if ( index <= 0 )
					return null;

				return this.sections[ index - 1 ];
			}
		}

		internal SectionBase NextSection
		{
			get
			{
				int index = this.Index;

				// The index < 0 test comes first so that a section with no collection returns null
				// before Count is read.
				if ( index < 0 || index + 1 >= this.sections.Count )
					return null;

				return this.sections[ index + 1 ];
			}
		}

		#endregion // PrevSection / NextSection

		#region PrevEditSection / NextEditSection

		internal SectionBase NextEditSection
		{
			get
			{
				SectionBase section = this.NextSection;

				// Skips sections whose IsEditSection is false. Returns null when no edit section
				// is left in that direction.
				while ( null != section && ! section.IsEditSection )
					section = section.NextSection;

				return section;
			}
		}

		internal SectionBase PrevEditSection
		{
			get
			{
				SectionBase section = this.PrevSection;

				while ( null != section && ! section.IsEditSection )
					section = section.PrevSection;

				return section;
			}
		}

		#endregion // PrevEditSection / NextEditSection

		#region FirstDisplayChar / LastDisplayChar

		internal DisplayCharBase FirstDisplayChar
		{
			get
			{
				if ( this.DisplayChars.Count <= 0 )
					return null;

				return this.DisplayChars[ 0 ];
			}
		}

		internal DisplayCharBase LastDisplayChar
		{
			get
			{
				int count = this.DisplayChars.Count;

				if ( count <= 0 )
					return null;

				return this.DisplayChars[ count - 1 ];
			}
		}

		#endregion // FirstDisplayChar / LastDisplayChar

		#region StartIndex

		/// <summary>
		/// The overall index, among the display characters of all sections, of the first
		/// display character of this section.
		/// </summary>
		internal int StartIndex
		{
			get
			{
				int index = this.Index;
				int start = 0;

				// Sums the character counts of the earlier sections. For example, with sections of
				// 2, 1 and 2 characters, the third starts at 3. When Index is -1 the loop does not
				// run and 0 is returned.
				for ( int i = 0; i < index; i++ )
					start += this.sections[ i ].DisplayChars.Count;

				return start;
			}
		}

		#endregion // StartIndex

		#region Culture characters

		/// <summary>
		/// Returns the character that the culture of the format provider uses for the specified
		/// character or, if the culture has none, the character itself.
		/// </summary>
		/// <param name="c">The character to look up.</param>
		/// <returns>The culture's character, or the specified character.</returns>
		internal char GetCultureCharOrDefault( char c )
		{
			char cultureChar = EditorWithMask.GetCultureChar( c, this.FormatProvider );
			// A zero from the lookup means the culture has no character of its own, so the given
			// one is used.
			return (char)0 != cultureChar ? cultureChar : c;
		}

		internal char DecimalSeperatorChar
		{
			get { return this.GetCultureCharOrDefault( '.' ); }
		}

		internal char CommaChar
		{
			get { return this.GetCultureCharOrDefault( ',' ); }
		}

		#endregion // Culture characters

		#region IsEditSection

		/// <summary>
		/// True if the section holds characters that the user enters.
		/// </summary>
		internal virtual bool IsEditSection
		{
			get { return true; }
		}

		#endregion // IsEditSection

		#region IsEmpty / IsFull

		/// <summary>
		/// True if no editable character of the section holds a character.
		/// </summary>
		internal virtual bool IsEmpty
		{
			get
			{
				DisplayCharsCollection chars = this.DisplayChars;

				for ( int i = 0; i < chars.Count; i++ )
				{
					// Non-editable characters are ignored. A section of only literals is therefore
					// both empty and full.
					if ( chars[ i ].IsEditable && ! chars[ i ].IsEmpty )
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// True if every editable character of the section holds a character.
		/// </summary>
		internal virtual bool IsFull
		{
			get
			{
				DisplayCharsCollection chars = this.DisplayChars;

				for ( int i = 0; i < chars.Count; i++ )
				{
					if ( chars[ i ].IsEditable && chars[ i ].IsEmpty )
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// True if every required character of the section holds a character.
		/// </summary>
		internal virtual bool AreRequiredCharsFilled
		{
			get
			{
				DisplayCharsCollection chars = this.DisplayChars;

				for ( int i = 0; i < chars.Count; i++ )
				{
					if ( chars[ i ].IsEditable && chars[ i ].Required && chars[ i ].IsEmpty )
						return false;
				}

				return true;
			}
		}

		#endregion // IsEmpty / IsFull

		#endregion // Internal Properties

		#region Internal Methods

		#region SetFilterToAllChars

		internal void SetFilterToAllChars( FilterType filterType )
		{
			DisplayCharsCollection chars = this.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
				chars[ i ].FilterType = filterType;
		}

		#endregion // SetFilterToAllChars

		#region AddDisplayChar

		/// <summary>
		/// Adds a display character that a section creates for itself.
		/// </summary>
		internal void AddDisplayChar( DisplayCharBase displayChar )
		{
			this.DisplayChars.Add( displayChar );
			displayChar.Initialize( this );
		}

		#endregion // AddDisplayChar

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance of the characters of this section from the editor. The
		/// back color is left to the elements that draw the background.
		/// </summary>
		internal virtual void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps,
			EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement, bool forceLiterals )
		{
			EditorWithMask maskedEdit = this.MaskedEdit;

			if ( null == maskedEdit || null == maskedEditEmbeddableElement )
				return;

			// BackColor is taken out before the editor resolves, so the editor cannot fill it. It
			// is put back afterwards, so the caller still sees it as unresolved and the background
			// elements resolve it.
			AppearancePropFlags backColorFlag = requestedProps & AppearancePropFlags.BackColor;
			requestedProps &= ~AppearancePropFlags.BackColor;

			maskedEdit.ResolveAppearance( ref appData, ref requestedProps, maskedEditEmbeddableElement );

			requestedProps |= backColorFlag;
		}

		#endregion // ResolveAppearance

		#region Measuring

		/// <summary>
		/// Returns the width the display character takes when drawn, its comma included.
		/// </summary>
		internal int GetCharWidth( DisplayCharBase displayChar )
		{
			MaskInfo maskInfo = this.MaskInfo;

			if ( null == maskInfo )
				return 0;

			char c = displayChar.GetDrawChar();

			// Characters that draw nothing take no width. SectionUIElement gives them no element.
			if ( '\0' == c )
				return 0;

			int width = maskInfo.MeasureChar( c, null ).Width;

			if ( displayChar.DrawComma )
				width += maskInfo.MeasureChar( this.CommaChar, null ).Width;

			return width;
		}

		/// <summary>
		/// Returns the size of the section as its characters are drawn now.
		/// </summary>
		internal Size CalcSize()
		{
			MaskInfo maskInfo = this.MaskInfo;

			if ( null == maskInfo )
				return Size.Empty;

			int width = 0;
			DisplayCharsCollection chars = this.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
				width += this.GetCharWidth( chars[ i ] );

			return new Size( width, maskInfo.FontHeight );
		}

		/// <summary>
		/// Measures a display character and the comma drawn after it.
		/// </summary>
		/// <param name="g">Graphics to measure with.</param>
		/// <param name="displayChar">The display character.</param>
		/// <param name="sizeInfo">The size of the character.</param>
		/// <param name="commaSizeInfo">The size of the comma.</param>
		/// <param name="cx">The width the comma takes after the character, 0 when no comma is drawn.</param>
		/// <param name="maskInfo">The mask info whose font is used.</param>
		internal void MeasureChar( Graphics g, DisplayCharBase displayChar, out Size sizeInfo, out Size commaSizeInfo, out int cx, MaskInfo maskInfo )
		{
			sizeInfo = Size.Empty;
			commaSizeInfo = Size.Empty;
			cx = 0;

			if ( null == maskInfo )
				maskInfo = this.MaskInfo;

			if ( null == maskInfo )
				return;

			char c = displayChar.GetDrawChar();

			if ( '\0' != c )
				sizeInfo = maskInfo.MeasureChar( c, g );

			// The comma is always measured, so commaSizeInfo is set even when no comma is drawn.
			// Only cx depends on DrawComma.
			commaSizeInfo = maskInfo.MeasureChar( this.CommaChar, g );

			if ( displayChar.DrawComma )
				cx = commaSizeInfo.Width;
		}

		#endregion // Measuring

		#region Editing

		/// <summary>
		/// Puts a typed character at a position of the section.
		/// </summary>
		/// <param name="position">Index within the section where the character goes.</param>
		/// <param name="c">The character.</param>
		/// <param name="insertMode">True to insert, false to overwrite.</param>
		/// <returns>The index within the section where the caret goes, or -1 if the character is refused.</returns>
		internal virtual int InsertChar( int position, char c, bool insertMode )
		{
			// By default every character is refused. Sections that accept input override this.
			return -1;
		}

		/// <summary>
		/// Deletes a range of characters of the section.
		/// </summary>
		/// <param name="start">Index within the section of the first character.</param>
		/// <param name="count">Number of characters.</param>
		/// <returns>The index within the section where the caret goes.</returns>
		internal virtual int DeleteRange( int start, int count )
		{
			DisplayCharsCollection chars = this.DisplayChars;

			// The range is clamped to the collection, and literals are left alone. The returned
			// caret index is start as passed, not clamped.
			for ( int i = Math.Max( 0, start ); i < start + count && i < chars.Count; i++ )
			{
				if ( chars[ i ].IsEditable )
					chars[ i ].Char = '\0';
			}

			return start;
		}

		/// <summary>
		/// Empties every editable character of the section.
		/// </summary>
		internal virtual void Clear()
		{
			DisplayCharsCollection chars = this.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
			{
				if ( chars[ i ].IsEditable )
					chars[ i ].Char = '\0';
			}
		}

		/// <summary>
		/// Called when the caret leaves the section, to complete a partial entry.
		/// </summary>
		internal virtual void Complete()
		{
		}

		/// <summary>
		/// True if the section can step its value.
		/// </summary>
		internal virtual bool IsSpinnable
		{
			get { return false; }
		}

		/// <summary>
		/// Steps the value of the section up or down.
		/// </summary>
		/// <returns>True if the value was stepped.</returns>
		internal virtual bool Spin( bool up )
		{
			return false;
		}

		#endregion // Editing

		#region State

		/// <summary>
		/// Returns the characters of the section, to be restored with <see cref="RestoreState"/>.
		/// </summary>
		internal char[] SaveState()
		{
			DisplayCharsCollection chars = this.DisplayChars;
			char[] state = new char[ chars.Count ];

			// Literal positions hold '\0', so the array lines up by index with DisplayChars and
			// has the same length.
			for ( int i = 0; i < chars.Count; i++ )
				state[ i ] = chars[ i ].IsEditable ? chars[ i ].Char : '\0';

			return state;
		}

		/// <summary>
		/// Restores the characters saved by <see cref="SaveState"/>.
		/// </summary>
		internal void RestoreState( char[] state )
		{
			DisplayCharsCollection chars = this.DisplayChars;

			// Empty them first so that the sign rules of digits hold while they are set.
			//
			this.Clear();

			// Stops at the shorter of the two lengths. Positions saved as '\0' stay empty.
			for ( int i = 0; i < chars.Count && i < state.Length; i++ )
			{
				if ( chars[ i ].IsEditable && '\0' != state[ i ] )
				{
					// A character the display char refuses with ArgumentException is skipped, and
					// the rest are still restored.
					try
					{
						chars[ i ].Char = state[ i ];
					}
					catch ( ArgumentException )
					{
					}
				}
			}
		}

		#endregion // State

		#endregion // Internal Methods
	}
}
