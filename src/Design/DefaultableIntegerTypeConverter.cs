namespace Infragistics.Win.Design
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using Infragistics.Win;
	using Infragistics.Shared;

	/// <summary>
	/// Type converter for the DefaultableInteger structure.
	/// </summary>
	[ComVisible(false)]
	public class DefaultableIntegerTypeConverter : TypeConverter
	{
		#region CanConvertTo
		/// <summary>
		/// Determines whether the converter can convert an object in the given source type to the native type of the converter.
		/// </summary>
		/// <param name="context">The context in which the object will be used.</param>
		/// <param name="destinationType">The destination type.</param>
		/// <returns>Returns true if converter can do the conversion. Otherwise, it returns false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
		{
			// Besides string and int, InstanceDescriptor is accepted so the designer can write the
			// value out as a constructor call.
			if (destinationType == typeof(InstanceDescriptor) ||
				destinationType == typeof(string) ||
				destinationType == typeof(int))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
		#endregion CanConvertTo

		#region ConvertTo
		/// <summary>
		/// Converts the given value from one type to another.
		/// </summary>
		/// <param name="context">The context in which this method will execute.</param>
		/// <param name="culture">The CultureInfo used to perform this conversion.</param>
		/// <param name="value">The value to be converted.</param>
		/// <param name="destinationType">The type to convert value to.</param>
		/// <returns>Returns the converted object.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
		{
			if (destinationType == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));

			// An unset value becomes an empty string. ConvertFrom parses that back to Default, so
			// the round trip keeps the unset state.
			if (destinationType == typeof(string) && value is DefaultableInteger)
				return ((DefaultableInteger)value).ToString(culture);
			else if (destinationType == typeof(int) && value is DefaultableInteger)
				return ((DefaultableInteger)value).Value;
			else if (destinationType == typeof(InstanceDescriptor) && value is DefaultableInteger)
			{
				// Create an instance descriptor for DefaultableInteger
				ConstructorInfo ci;

				// An unset value is described by the parameterless constructor, and a set one by
				// the int constructor. The true argument marks each description as complete. If
				// reflection finds no matching constructor, control falls to the base conversion.
				if (((DefaultableInteger)value).IsDefault)
				{
					ci = typeof(DefaultableInteger).GetConstructor(new Type[0]);

					if (ci != null)
						return new InstanceDescriptor(ci, new object[0], true);
				}
				else
				{
					ci = typeof(DefaultableInteger).GetConstructor(new Type[] { typeof(int) });

					if (ci != null)
						return new InstanceDescriptor(ci, new object[] { ((DefaultableInteger)value).Value}, true);
				}
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion ConvertTo

		#region CanConvertFrom
		/// <summary>
		/// Determines whether the converter can convert an object of the given type to the native type of the converter.
		/// </summary>
		/// <param name="context">The context in which the converter will be used.</param>
		/// <param name="sourceType">The source type being evaluated for conversion.</param>
		/// <returns>Returns true if the object can be converted to the native type. Otherwise, it returns false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
		{
			if (sourceType == typeof(string) || sourceType == typeof(int))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}	
		#endregion CanConvertFrom

		#region ConvertFrom
		/// <summary>
		/// Converts the given value to the converter's native type.
		/// </summary>
		/// <param name="context">The context of this converter.</param>
		/// <param name="culture">The CultureInfo used within this conversion.</param>
		/// <param name="value">The value to convert.</param>
		/// <returns>Returns the converted value to store in the appropriate property.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Strings are parsed with the culture as the format provider; null or empty text gives
			// Default. A null value also gives Default, while an int always gives a set value.
			if (value is string)
				return DefaultableInteger.Parse(value as string, culture);
			else if (value is int)
				return new DefaultableInteger((int)value);
			else if (value == null)
				return new DefaultableInteger();

			return base.ConvertFrom(context, culture, value);
		}
		#endregion ConvertFrom
	}
}
