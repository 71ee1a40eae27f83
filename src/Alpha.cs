namespace Infragistics.Win
{
	/// <summary>
	/// The alpha transparency values that are supported.
	/// </summary>
	/// <remarks>
	/// <p class="body">This enumeration provides the values for the associated AlphaLevel property.</p> 
	/// <seealso cref="UIElement.AlphaLevel"/>
	/// <seealso cref="AppearanceBase.AlphaLevel"/>
	/// <seealso cref="AppearanceBase.BackColorAlpha"/>
	/// <seealso cref="AppearanceBase.BorderAlpha"/>
	/// <seealso cref="AppearanceBase.ForegroundAlpha"/>
	/// <seealso cref="AppearanceBase.ImageAlpha"/>
	/// <seealso cref="AppearanceBase.ImageBackgroundAlpha"/>
	/// </remarks>
	public enum Alpha
	{

		/// <summary>
		/// Default alpha transparency level. Default is 'Opaque' unless overridden.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Use alpha transparency level as defined in AlphaLevel property. Useful for overriding 
		/// default.
		/// </summary>
		UseAlphaLevel = 1,

		/// <summary>
		/// Opaque.
		/// </summary>
		Opaque = 2,	

		/// <summary>
		/// Transparent.
		/// </summary>
		Transparent = 3
	}
}
