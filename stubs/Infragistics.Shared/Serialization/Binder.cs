// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// A serialization binder that finds a type by its name in the named assembly, or,
	/// where that assembly's version is not the one loaded, in the loaded assembly of the
	/// same simple name.
	/// </summary>
	public class Binder : SerializationBinder
	{
		/// <summary>
		/// Returns the type to deserialize for the assembly and type names.
		/// </summary>
		public override Type BindToType( string assemblyName, string typeName )
		{
			Type type = Type.GetType( string.Format( "{0}, {1}", typeName, assemblyName ) );

			if ( null != type )
				return type;

			string simpleName = new AssemblyName( assemblyName ).Name;

			foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
			{
				if ( assembly.GetName().Name == simpleName )
				{
					type = assembly.GetType( typeName );

					if ( null != type )
						return type;
				}
			}

			return null;
		}
	}
}
