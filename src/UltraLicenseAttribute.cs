#region Using directives
using System;
#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Attribute to be applied to each ultra control component
	/// </summary>
	/// 
	/// <remarks>
	/// <p class="body">This attribute needs to be applied to every component to be licensed.</p>
	/// </remarks>
	/// 
	/// <see cref="Infragistics.Shared.UltraLicenseBaseAttribute"/>	
	[AttributeUsage( AttributeTargets.Class )]
	internal sealed class UltraLicenseAttribute : Infragistics.Shared.UltraLicenseBaseAttribute 
	{
		/// <summary>
		/// Creates the attribute for the component with the specified name.
		/// </summary>
		/// <param name="componentName"></param>
		internal UltraLicenseAttribute(string componentName) : base(componentName)
		{
		}

        /// <summary>
        /// Return an array of productinfo objects that list the product that the control is licensed to work with.
        /// </summary>
        /// <returns></returns>
        public override Infragistics.Shared.UltraProductInfoBase[] GetLicensedWithProducts()
        {
            // Every call returns the same static array instance.
            return UltraLicenseAttribute.products;
        }

        /// <summary>
        /// Shared by all instances of this attribute. It lists one unlicensed product entry for
        /// this assembly.
        /// </summary>
        private static Infragistics.Shared.UltraProductInfoBase[] products = 
        { 
            new Infragistics.Shared.UnlicensedProductInfo( "Infragistics.Win" ),
        };
	}
}
