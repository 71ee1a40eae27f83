namespace Infragistics.Win
{
    using Infragistics.Shared;

	/// <summary>
	/// Provides resource information for this assembly.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public sealed class Resources
	{
		/// <summary>
		/// The private constructor stops instances from being made, so the class is used only
		/// through its static members.
		/// </summary>
		private Resources() 
		{
		}

		/// <summary>
		/// Returns the ResourceCustomizer that can be used to customize the localized strings provided
		/// by the Infragistics assemblies.
		/// </summary>
		public static ResourceCustomizer Customizer
		{
			get
			{
				return ResourceCustomizerLocator.Customizer;
			}
		}
	}
}
