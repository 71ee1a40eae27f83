using System;
using System.Globalization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The AM/PM designator section of a time mask ("tt"). Typing the first letter of a
	/// designator, or spinning, switches between the two.
	/// </summary>
	public class AMPMSection : DisplayCharsEditSection
	{
		#region Private Vars

		private string amDesignator;
		private string pmDesignator;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="AMPMSection"/> with the designators of the culture.
		/// </summary>
		/// <param name="amDesignator">The AM designator.</param>
		/// <param name="pmDesignator">The PM designator.</param>
		internal AMPMSection( string amDesignator, string pmDesignator )
		{
			// Both designators are padded to the longer length, so the section has a fixed width
			// and either one compares against the full text, e.g. "AM" and "p.m." become "AM  "
			// and "p.m.". A null designator throws.
			int length = Math.Max( amDesignator.Length, pmDesignator.Length );

			this.amDesignator = amDesignator.PadRight( length );
			this.pmDesignator = pmDesignator.PadRight( length );

			for ( int i = 0; i < length; i++ )
				this.AddDisplayChar( new KeyboardAndForeignChar() );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// True if the section holds the PM designator.
		/// </summary>
		internal bool IsPM
		{
			// When both designators compare equal ignoring case, the section counts as AM, never
			// PM.
			get { return this.IsText( this.pmDesignator ) && ! this.IsText( this.amDesignator ); }
		}

		/// <summary>
		/// True if the section holds the AM designator.
		/// </summary>
		internal bool IsAM
		{
			get { return this.IsText( this.amDesignator ); }
		}

		private bool IsText( string designator )
		{
			// The comparison ignores case under the current culture.
			return 0 == string.Compare( this.Text, designator, true, CultureInfo.CurrentCulture );
		}

		private string Text
		{
			get
			{
				DisplayCharsCollection chars = this.DisplayChars;
				char[] text = new char[ chars.Count ];

				for ( int i = 0; i < chars.Count; i++ )
					text[ i ] = '\0' == chars[ i ].Char ? ' ' : chars[ i ].Char;

				return new string( text );
			}
		}

		internal override bool IsSpinnable
		{
			get { return true; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Puts the AM or the PM designator into the section.
		/// </summary>
		internal void SetDesignator( bool pm )
		{
			string text = pm ? this.pmDesignator : this.amDesignator;
			DisplayCharsCollection chars = this.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
				chars[ i ].Char = i < text.Length && ' ' != text[ i ] ? text[ i ] : '\0';
		}

		/// <summary>
		/// Sets the designator whose first letter is the typed character.
		/// </summary>
		internal override int InsertChar( int position, char c, bool insertMode )
		{
			// AM is tried first, so when both designators start with the same letter, typing it
			// always gives AM.
			if ( this.Matches( this.amDesignator, c ) )
				this.SetDesignator( false );
			else if ( this.Matches( this.pmDesignator, c ) )
				this.SetDesignator( true );
			else
				return -1;

			// Returning the count puts the caret after the section.
			return this.DisplayChars.Count;
		}

		private bool Matches( string designator, char c )
		{
			return designator.Length > 0 &&
				char.ToUpper( designator[ 0 ], CultureInfo.CurrentCulture ) == char.ToUpper( c, CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// The designator is deleted as a whole.
		/// </summary>
		internal override int DeleteRange( int start, int count )
		{
			// Any range clears the whole designator, and the caret goes to the section start.
			this.Clear();
			return 0;
		}

		/// <summary>
		/// Switches between AM and PM.
		/// </summary>
		internal override bool Spin( bool up )
		{
			// Empty or AM spins to PM; PM spins to AM.
			this.SetDesignator( ! this.IsPM );
			return true;
		}

		#endregion // Methods
	}
}
