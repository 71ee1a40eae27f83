// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// Helpers with which the library's ISerializable classes write and read their properties.
	/// </summary>
	public sealed class Utils
	{
		private Utils()
		{
		}

		#region SerializeProperty / DeserializeProperty

		/// <summary>
		/// Writes a property value under the specified name.
		/// </summary>
		public static void SerializeProperty( SerializationInfo info, string name, object value )
		{
			info.AddValue( name, value );
		}

		/// <summary>
		/// Reads a property value written by <see cref="SerializeProperty"/> as the specified
		/// type; returns the default value when the entry holds null or can't be converted.
		/// </summary>
		public static object DeserializeProperty( SerializationEntry entry, Type type, object defaultValue )
		{
			object value = entry.Value;

			if ( null == value || value is DBNull )
				return defaultValue;

			if ( null == type || type.IsInstanceOfType( value ) )
				return value;

			try
			{
				if ( type.IsEnum )
				{
					if ( value is string )
						return Enum.Parse( type, (string)value, true );

					return Enum.ToObject( type, value );
				}

				return ConvertValue( value, type, false );
			}
			catch ( Exception )
			{
				return defaultValue;
			}
		}

		#endregion // SerializeProperty / DeserializeProperty

		#region SerializeObjectProperty / DeserializeObjectProperty

		/// <summary>
		/// Writes a property of type object (a Tag or a data value) when its value can be
		/// serialized.
		/// </summary>
		public static void SerializeObjectProperty( SerializationInfo info, string name, object value )
		{
			if ( IsSafelySerializable( value ) )
				info.AddValue( name, value, typeof( object ) );
		}

		/// <summary>
		/// Reads a property written by <see cref="SerializeObjectProperty"/>.
		/// </summary>
		public static object DeserializeObjectProperty( SerializationEntry entry )
		{
			return entry.Value;
		}

		/// <summary>
		/// Returns true if the value is null or of a serializable type.
		/// </summary>
		public static bool IsSafelySerializable( object value )
		{
			if ( null == value )
				return true;

			return value.GetType().IsSerializable;
		}

		#endregion // SerializeObjectProperty / DeserializeObjectProperty

		#region ConvertValue / ConvertToString

		/// <summary>
		/// Converts a value to the specified type through the type converters; returns null
		/// instead of throwing when the conversion fails and ignoreErrors is true.
		/// </summary>
		public static object ConvertValue( object value, Type type, bool ignoreErrors )
		{
			if ( null == value || value is DBNull )
				return null;

			if ( type.IsInstanceOfType( value ) )
				return value;

			try
			{
				TypeConverter converter = TypeDescriptor.GetConverter( value.GetType() );

				if ( null != converter && converter.CanConvertTo( type ) )
					return converter.ConvertTo( null, CultureInfo.CurrentCulture, value, type );

				converter = TypeDescriptor.GetConverter( type );

				if ( null != converter && converter.CanConvertFrom( value.GetType() ) )
					return converter.ConvertFrom( null, CultureInfo.CurrentCulture, value );

				return Convert.ChangeType( value, type, CultureInfo.CurrentCulture );
			}
			catch ( Exception )
			{
				if ( ignoreErrors )
					return null;

				throw;
			}
		}

		/// <summary>
		/// Returns the value as text in the specified format, or through its type converter
		/// where it is not formattable.
		/// </summary>
		public static string ConvertToString( object value, string format, IFormatProvider provider )
		{
			if ( null == value || value is DBNull )
				return string.Empty;

			IFormattable formattable = value as IFormattable;

			if ( null != formattable )
				return formattable.ToString( null != format && format.Length > 0 ? format : null, provider );

			string text = ConvertValue( value, typeof( string ), true ) as string;

			return null != text ? text : value.ToString();
		}

		#endregion // ConvertValue / ConvertToString
	}
}
