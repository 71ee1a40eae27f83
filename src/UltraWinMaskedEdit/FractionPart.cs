using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The fraction part of a number, the "n" placeholders after the decimal separator. Its
	/// digits fill from the left.
	/// </summary>
	public class FractionPart : NumberSection
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FractionPart"/>.
		/// </summary>
		/// <param name="digits">The number of digits after the decimal separator.</param>
		internal FractionPart( int digits ) : base( digits, null, SignDisplayType.None )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number section the fraction part belongs to, or null.
		/// </summary>
		internal NumberSection IntegerSection
		{
			get
			{
				NumberSection section = this.PrevEditSection as NumberSection;

				if ( null != section && ! section.FillsFromLeft )
					return section;

				return null;
			}
		}

		#endregion // Properties

		#region Base Class Overrides

		internal override bool FillsFromLeft
		{
			get { return true; }
		}

		internal override bool IsSpinnable
		{
			get { return null != this.IntegerSection; }
		}

		/// <summary>
		/// Spinning the fraction part steps the whole number.
		/// </summary>
		internal override bool Spin( bool up )
		{
			NumberSection section = this.IntegerSection;

			return null != section && section.Spin( up );
		}

		#endregion // Base Class Overrides
	}
}
