namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Interface of the constraint that positions an item in the grid of a
	/// <see cref="GridBagLayoutManager"/>. <see cref="GridBagConstraint"/> implements it.
	/// </summary>
	public interface IGridBagConstraint
	{
		/// <summary>
		/// Returns the column of the item's top-left cell, or
		/// <see cref="GridBagConstraintConstants.Relative"/> to place the item after the previous one.
		/// </summary>
		int OriginX { get; }

		/// <summary>
		/// Returns the row of the item's top-left cell, or
		/// <see cref="GridBagConstraintConstants.Relative"/> to place the item below the previous one.
		/// </summary>
		int OriginY { get; }

		/// <summary>
		/// Returns the number of columns the item spans, or
		/// <see cref="GridBagConstraintConstants.Remainder"/> to span to the end of the row.
		/// </summary>
		int SpanX { get; }

		/// <summary>
		/// Returns the number of rows the item spans, or
		/// <see cref="GridBagConstraintConstants.Remainder"/> to span to the end of the column.
		/// </summary>
		int SpanY { get; }

		/// <summary>
		/// Returns the weight of the item in the allocation of extra horizontal space (non-negative).
		/// </summary>
		float WeightX { get; }

		/// <summary>
		/// Returns the weight of the item in the allocation of extra vertical space (non-negative).
		/// </summary>
		float WeightY { get; }

		/// <summary>
		/// Returns where the item is placed within its space when it is smaller than the space.
		/// </summary>
		AnchorType Anchor { get; }

		/// <summary>
		/// Returns whether the item is stretched to fill its space.
		/// </summary>
		FillType Fill { get; }

		/// <summary>
		/// Returns the padding around the item within its space.
		/// </summary>
		Insets Insets { get; }
	}
}
