namespace Infragistics.Win
{
    /// <summary>
    /// Specifies a hatch style.
    /// </summary>
	public enum BackHatchStyle
    {

        /// <summary>
        /// Specifies a hatch style that is the same as None.
        /// </summary>
		Default,            

        /// <summary>
        /// Specifies no pattern.
        /// </summary>
		None,  

		/// <summary>
		/// Specifies a horizontal pattern.
		/// </summary>
		Horizontal,			

		/// <summary>
		/// Specifies a vertical pattern.
		/// </summary>
		Vertical,

		/// <summary>
		/// Specifies a pattern that is composed of right-pointing diagonal lines.
		/// </summary>
		ForwardDiagonal,

		/// <summary>
		/// Specifies a pattern that is composed of left-pointing diagonal lines.
		/// </summary>
		BackwardDiagonal,

		/// <summary>
		/// Specifies a pattern of crossing horizontal and vertical lines.
		/// </summary>
		LargeGrid,

		/// <summary>
		/// Specifies a pattern of crossing horizontal and vertical lines. Same as LargeGrid.
		/// </summary>
		Cross = LargeGrid,	

		/// <summary>
		/// Specifies a pattern of small diamonds.
		/// </summary>
		DiagonalCross,		

		/// <summary>
		/// Specifies a pattern that is 5 percent filled with the foreground color.
		/// </summary>
		Percent05,			

		/// <summary>
		/// Specifies a pattern that is 10 percent filled with the foreground color.
		/// </summary>
		Percent10,			

		/// <summary>
		/// Specifies a pattern that is 20 percent filled with the foreground color.
		/// </summary>
		Percent20,			

		/// <summary>
		/// Specifies a pattern that is 25 percent filled with the foreground color.
		/// </summary>
		Percent25,			

		/// <summary>
		/// Specifies a pattern that is 30 percent filled with the foreground color.
		/// </summary>
		Percent30,			

		/// <summary>
		/// Specifies a pattern that is 40 percent filled with the foreground color.
		/// </summary>
		Percent40,			

		/// <summary>
		/// Specifies a pattern that is 50 percent filled with the foreground color.
		/// </summary>
		Percent50,			

		/// <summary>
		/// Specifies a pattern that is 60 percent filled with the foreground color.
		/// </summary>
		Percent60,			

		/// <summary>
		/// Specifies a pattern that is 70 percent filled with the foreground color.
		/// </summary>
		Percent70,			

		/// <summary>
		/// Specifies a pattern that is 75 percent filled with the foreground color.
		/// </summary>
		Percent75,			

		/// <summary>
		/// Specifies a pattern that is 80 percent filled with the foreground color.
		/// </summary>
		Percent80,			

		/// <summary>
		/// Specifies a pattern that is 90 percent filled with the foreground color.
		/// </summary>
		Percent90,			

		/// <summary>
		/// Specifies a pattern of parallel downward diagonal lines.
		/// </summary>
		LightDownwardDiagonal,	

		/// <summary>
		/// Specifies a pattern of parallel upward diagonal lines.
		/// </summary>
		LightUpwardDiagonal,	

		/// <summary>
		/// Specifies a pattern of closely spaced parallel downward diagonal lines.
		/// </summary>
		DarkDownwardDiagonal,	

		/// <summary>
		/// Specifies a pattern of closely spaced parallel upward diagonal lines.
		/// </summary>
		DarkUpwardDiagonal,		

		/// <summary>
		/// Specifies a pattern of wide parallel downward diagonal lines.
		/// </summary>
		WideDownwardDiagonal,	

		/// <summary>
		/// Specifies a pattern of wide parallel upward diagonal lines.
		/// </summary>
		WideUpwardDiagonal,		

		/// <summary>
		/// Specifies a pattern of light parallel vertical lines.
		/// </summary>
		LightVertical,			

		/// <summary>
		/// Specifies a pattern of light parallel horizontal lines.
		/// </summary>
		LightHorizontal,		

		/// <summary>
		/// Specifies a pattern of narrowly spaced parallel vertical lines.
		/// </summary>
		NarrowVertical,			

		/// <summary>
		/// Specifies a pattern of narrowly spaced parallel horizontal lines.
		/// </summary>
		NarrowHorizontal,		

		/// <summary>
		/// Specifies a pattern of closely spaced parallel vertical lines.
		/// </summary>
		DarkVertical,			

		/// <summary>
		/// Specifies a pattern of closely spaced parallel horizontal lines.
		/// </summary>
		DarkHorizontal,			

		/// <summary>
		/// Specifies a pattern of dashed downward diagonal lines.
		/// </summary>
		DashedDownwardDiagonal,	

		/// <summary>
		/// Specifies a pattern of dashed upward diagonal lines.
		/// </summary>
		DashedUpwardDiagonal,	

		/// <summary>
		/// Specifies a pattern of dashed horizontal lines.
		/// </summary>
		DashedHorizontal,		

		/// <summary>
		/// Specifies a pattern of dashed vertical lines.
		/// </summary>
		DashedVertical,			

		/// <summary>
		/// Specifies a pattern of small confetti.
		/// </summary>
		SmallConfetti,			

		/// <summary>
		/// Specifies a pattern of large confetti.
		/// </summary>
		LargeConfetti,			

		/// <summary>
		/// Specifies a pattern of alternating up and down diagonal lines.
		/// </summary>
		ZigZag,					

		/// <summary>
		/// Specifies a wave pattern.
		/// </summary>
		Wave,					

		/// <summary>
		/// Specifies a pattern of diagonal bricks.
		/// </summary>
		DiagonalBrick,			

		/// <summary>
		/// Specifies a pattern of horizontal rectangles.
		/// </summary>
		HorizontalBrick,		

		/// <summary>
		/// Specifies a woven pattern.
		/// </summary>
		Weave,					

		/// <summary>
		/// Specifies a plaid pattern.
		/// </summary>
		Plaid,					

		/// <summary>
		/// Specifies a pattern of divots.
		/// </summary>
		Divot,					

		/// <summary>
		/// Specifies a pattern of small dots spaced far apart.
		/// </summary>
		DottedGrid,				

		/// <summary>
		/// Specifies a pattern of dotted diamonds.
		/// </summary>
		DottedDiamond,			

		/// <summary>
		/// Specifies a shingle pattern.
		/// </summary>
		Shingle,				

		/// <summary>
		/// Specifies a trellis pattern.
		/// </summary>
		Trellis,				

		/// <summary>
		/// Specifies a pattern of spheres.
		/// </summary>
		Sphere,					

		/// <summary>
		/// Specifies a pattern of small grid shapes.
		/// </summary>
		SmallGrid,				

		/// <summary>
		/// Specifies a pattern of alternating filled and unfilled small squares.
		/// </summary>
		SmallCheckerBoard,		

		/// <summary>
		/// Specifies a pattern of alternating filled and unfilled large squares.
		/// </summary>
		LargeCheckerBoard,		

		/// <summary>
		/// Specifies a pattern of small unfilled diamonds.
		/// </summary>
		OutlinedDiamond,		

		/// <summary>
		/// Specifies a pattern of filled diamonds.
		/// </summary>
		SolidDiamond			
	}
}
