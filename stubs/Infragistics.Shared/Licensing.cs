// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
// The licence check stays in force: a licence is granted only for a product that needs
// no key; any product that needs one is refused, since no key exists here.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A component that carries the licence its constructor obtained.
	/// </summary>
	public interface IUltraLicensedComponent
	{
		/// <summary>The component's licence, or null.</summary>
		UltraLicense License { get; }
	}

	/// <summary>
	/// Describes a product a component may be licensed with.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
		private string productName;

		/// <summary>Creates the description of the named product.</summary>
		protected UltraProductInfoBase( string productName )
		{
			this.productName = productName;
		}

		/// <summary>The product's name.</summary>
		public string ProductName
		{
			get { return this.productName; }
		}

		/// <summary>True if using the product needs a licence key.</summary>
		public abstract bool RequiresKey { get; }
	}

	/// <summary>
	/// A product that is used without a licence key.
	/// </summary>
	public class UnlicensedProductInfo : UltraProductInfoBase
	{
		/// <summary>Creates the description of the named product.</summary>
		public UnlicensedProductInfo( string productName ) : base( productName )
		{
		}

		/// <summary>Always false.</summary>
		public override bool RequiresKey
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Names the licensed component and lists the products it is licensed with.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		private string componentName;

		/// <summary>Creates the attribute for the named component.</summary>
		protected UltraLicenseBaseAttribute( string componentName )
		{
			this.componentName = componentName;
		}

		/// <summary>The component's name.</summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}

		/// <summary>The products the component is licensed with.</summary>
		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}

	/// <summary>
	/// The licence granted to a component.
	/// </summary>
	public class UltraLicense : License
	{
		private Type type;
		private UltraProductInfoBase product;

		/// <summary>Creates the licence of a component type for a product.</summary>
		public UltraLicense( Type type, UltraProductInfoBase product )
		{
			this.type = type;
			this.product = product;
		}

		/// <summary>Describes the licence.</summary>
		public override string LicenseKey
		{
			get { return this.product.ProductName + ": " + this.type.Name; }
		}

		/// <summary>Nothing to release.</summary>
		public override void Dispose()
		{
		}
	}

	/// <summary>
	/// Grants a licence to a component whose UltraLicenseBaseAttribute lists a product that
	/// needs no key; refuses every other request.
	/// </summary>
	public class UltraLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// Returns the licence of the component type, or null (or a LicenseException where
		/// exceptions are allowed) when it has none.
		/// </summary>
		public override License GetLicense( LicenseContext context, Type type, object instance, bool allowExceptions )
		{
			object[] attributes = type.GetCustomAttributes( typeof( UltraLicenseBaseAttribute ), true );

			if ( attributes.Length > 0 )
			{
				UltraProductInfoBase[] products = ( (UltraLicenseBaseAttribute)attributes[0] ).GetLicensedWithProducts();

				if ( null != products )
				{
					foreach ( UltraProductInfoBase product in products )
					{
						if ( null != product && !product.RequiresKey )
							return new UltraLicense( type, product );
					}
				}
			}

			if ( allowExceptions )
				throw new LicenseException( type, instance, "No valid licence for " + type.FullName + "." );

			return null;
		}
	}
}
