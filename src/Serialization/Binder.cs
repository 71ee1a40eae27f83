using System;
using System.Reflection;


namespace Infragistics.Win.Serialization
{
    /// <summary>
    /// A custom serialization binder used to custom binding to Infragistics types with the proper version (during deserialization).
	/// </summary>
    /// <remarks>
    /// <p class="note"><b>Note:</b> The successful binding to a type is dependent on the version of multiple assemblies, so appropriate use of this
    /// object requires an understanding of the inter-dependencies of the libraries.
    /// </p>
    /// </remarks>
    public class Binder : Infragistics.Shared.Serialization.Binder
    {
		/// <summary>
		/// Controls the binding of a serialized object to a type.
		/// </summary>
		/// <remarks>
        /// <p>Overrides BindToType and provides a custom binding to Infragistics objects with the current version.</p>
		/// </remarks>	
		/// <param name="assemblyName">Specifies the .NET assembly's name.</param>
		/// <param name="typeName">Specifies the name of the type.</param>
		/// <returns>A .NET Type object.</returns>
		public override Type BindToType(string assemblyName, string typeName) 
        {
			// Only names beginning with "Infragistics.Win" are rebound. Null names and all other
			// assemblies go to the base binder unchanged.
			if ( assemblyName == null || !assemblyName.StartsWith( "Infragistics.Win" ) )
				return base.BindToType( assemblyName, typeName );

            Type typeToDeserialize         = null;

			// get the assembly object representing our inner framework assembly

			{
				try
				{
					// The serialized assembly name is replaced by the full name of the assembly
					// that holds Appearance, so data written by another build of this assembly
					// binds to the loaded one. If that lookup throws, the fixed name below is used
					// instead.
					assemblyName = typeof( Appearance ).Assembly.FullName;
				}
				catch
				{
					assemblyName = "Infragistics.Win.v3.1";
				}
			}

			// Now get the type for the object being deserialized
			//
			typeToDeserialize = Type.GetType( string.Format( "{0}, {1}", typeName, assemblyName ) );

			// When the rebuilt name resolves to no type, the base binder gets a second try, using
			// the rewritten assembly name.
			if ( typeToDeserialize == null )
			{
				// If we couldn't determine the type let our base class take a stab at it
				//
				return base.BindToType( assemblyName, typeName );
			}

            return typeToDeserialize;
        }
    }
}
