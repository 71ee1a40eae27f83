namespace Infragistics.Win
{
	/// <summary>
	/// Used to specify the gradient style to use when painting a background with a gradient.
	/// </summary>
	public enum GradientStyle
	{
        /// <summary>
        /// Specifies a gradient style that is the same as None.
        /// </summary>
		Default,

        /// <summary>
        /// Specifies no gradient.
        /// </summary>
		None, 

		/// <summary>
		/// Specifies a vertical linear gradient.
		/// </summary>
		Vertical,

		/// <summary>
		/// Specifies a horizontal linear gradient.
		/// </summary>
		Horizontal, 

		/// <summary>
		/// Specifies a backwards diagonal linear gradient.
		/// </summary>
		BackwardDiagonal,

		/// <summary>
		/// Specifies a forwards diagonal linear gradient.
		/// </summary>
		ForwardDiagonal, 

		/// <summary>
		/// Specifies a horizontal 3-color linear gradient with the second color in the middle.
		/// </summary>
		HorizontalBump, 

		/// <summary>
		/// Specifies a vertical 3-color linear gradient with the second color in the middle.
		/// </summary>
		VerticalBump, 

		/// <summary>
		/// Specifies a path gradient that follows a circular path.
		/// </summary>
		Circular, 

		/// <summary>
		/// Specifies a path gradient that follows a rectangular path.
		/// </summary>
		Rectangular, 

		/// <summary>
		/// Specifies a path gradient that follows an elliptical path.
		/// </summary>
		Elliptical, 

		/// <summary>
		/// Specifies a solid fill with no gradient (the same value as None).
		/// </summary>
		Solid = None,
	}
}
