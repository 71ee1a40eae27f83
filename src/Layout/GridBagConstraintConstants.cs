namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Constants used to indicate relative or remainder specifications.
	/// For example, a constraint of GridBagConstraintConstants.Relative
	/// indicates the component should be the next to last component in a
	/// row or column.  A value of GridBagConstraintConstants.Remainder indicates the
	/// component should be the last one in a row or column.  A value less than
	/// relative and remainder or greater than 0 represents an explicit position.
	/// </summary>
	public sealed class GridBagConstraintConstants
	{
		/// <summary>
		/// Relative.
		/// </summary>
		public const int Relative = -1;
		/// <summary>
		/// Remainder.
		/// </summary>
		public const int Remainder = 0;

		#region Private Constructor
		/// <summary>
		/// The private constructor and sealed class keep this a holder of constants only. Because
		/// Remainder is 0, a value of 0 is never an explicit position.
		/// </summary>
		private GridBagConstraintConstants() 
		{
			// Constant class, no public instances.
		}
		#endregion
	}
}
