// Stand-in for the parts of Microsoft.VisualBasic that ColorPickerEditor calls
// (Strings.InStr, CompareMethod): Mono here has no runtime for it and NuGet serves
// none for net48. Written from the callers in this library's src/.
using System;

namespace Microsoft.VisualBasic
{
	/// <summary>
	/// How strings are compared.
	/// </summary>
	public enum CompareMethod
	{
		/// <summary>Ordinal, case sensitive.</summary>
		Binary = 0,

		/// <summary>Case insensitive.</summary>
		Text = 1
	}

	/// <summary>
	/// String functions in the Visual Basic manner.
	/// </summary>
	public sealed class Strings
	{
		private Strings()
		{
		}

		/// <summary>
		/// Returns the 1-based position of the first occurrence of String2 in String1, or 0
		/// when it does not occur; an empty String2 gives 1 (as Visual Basic does).
		/// </summary>
		public static int InStr( string String1, string String2, CompareMethod Compare )
		{
			return InStr( 1, String1, String2, Compare );
		}

		/// <summary>
		/// Returns the 1-based position of the first occurrence of String2 in String1 at or
		/// after Start, or 0 when it does not occur.
		/// </summary>
		public static int InStr( int Start, string String1, string String2, CompareMethod Compare )
		{
			if ( Start < 1 )
				throw new ArgumentException( "Start must be at least 1.", "Start" );

			if ( null == String1 || String1.Length == 0 || Start > String1.Length )
				return 0;

			if ( null == String2 || String2.Length == 0 )
				return Start;

			StringComparison comparison = Compare == CompareMethod.Text ?
				StringComparison.CurrentCultureIgnoreCase : StringComparison.Ordinal;

			return String1.IndexOf( String2, Start - 1, comparison ) + 1;
		}
	}
}
