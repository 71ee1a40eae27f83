namespace Infragistics.Win
{
	/// <summary>
	/// Used for specifying the alpha blending mode.
	/// </summary>
	/// <remarks>
	/// <p class="body">This enumeration provides the values for the associated AlphaBlendMode property.</p> 
	/// <p class="body">This controls the mode used by the UIElement instance to blend its drawing with the background. 
	/// The default value is <b>Optimized</b>,
	/// which attempts to determine when the alpha-blending is not needed even though a non-zero value is provided in
	/// the appearance or where specified by calls to the GetAlphaTransparencyValue method of the drawing filter. For 
	/// example, if a non-zero transparency level is provided for a disabled element
	/// and none of the disabled state appearances define disabled colors, there is no need to blend so that the element
	/// is drawn in an 'enabled' state. This mode avoids the potentially expensive alpha-blending except where it is
	/// needed.</p>
	/// </remarks>
	public enum AlphaBlendMode
	{
		/// <summary>
		/// Never attempt to use a double buffer to perform the alpha blending.
		/// </summary>
		Disabled = 0,

		/// <summary>
		/// Always use a double buffer to perform the alpha blending.
		/// </summary>
		Standard = 1,

		/// <summary>
		/// Alpha blending is enabled: the same value as <b>Standard</b>.
		/// </summary>
		Enabled = Standard,

		/// <summary>
		/// Attempt to determine whether it is necessary to use a double buffer for performing the alpha-blending. For
		/// example, if a non-zero transparency level is provided for a disabled element
		/// and none of the disabled state appearances define disabled colors, there is no need to blend so that the element
		/// is drawn in an 'enabled' state. This mode avoids the potentially expensive alpha-blending except where it is
		/// needed.
		/// </summary>
		Optimized = 2
	}
}
