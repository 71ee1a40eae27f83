using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// A section of literal characters of an input mask: separators and any other character
	/// that the user does not enter.
	/// </summary>
	public class LiteralSection : SectionBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new, empty <see cref="LiteralSection"/>; the mask parser adds its characters.
		/// </summary>
		internal LiteralSection()
		{
		}

		#endregion // Constructor

		#region IsEditSection

		/// <summary>
		/// Returns false: literals are not entered.
		/// </summary>
		internal override bool IsEditSection
		{
			get { return false; }
		}

		#endregion // IsEditSection
	}
}
