using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A Type Converter for the <see cref="IValueList"/> interface
	/// </summary>
    /// <remarks>
	/// <p class="body">This converter converts the value of an <see cref="IValueList"/> object to a string.</p>
	/// </remarks>
	public sealed class IValueListTypeConverter : TypeConverter 
	{		

        /// <summary>
        /// Returns whether or not the converter can convert the object to the specified type
        /// </summary>
        /// <param name="context">Object context</param>
        /// <param name="destinationType">Type to be converted into</param>
        /// <returns>Returns true if the destinationType is a string</returns>
        /// <exclude/>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is the only target type added here. Any other type falls through to the base
            // converter.
            if (destinationType == typeof(string)) 
            {                
				return true;
            }

			return base.CanConvertTo( context, destinationType );
        }


        /// <summary>
        /// Converts an IValueList into a string rep
        /// </summary>
        /// <param name="context">Object Context</param>
        /// <param name="culture">Culture Types</param>
        /// <param name="value">The value to convert</param>
        /// <param name="destinationType">Type To convert into, if type is ValueList, 
        /// we convert the list value into a string</param>
        /// <returns>Returns the value as a string</returns>
        /// <exception cref="System.ArgumentNullException">If destinationType is null</exception>
        /// <exclude/>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
            // The null check comes before the string test, so a null destination type throws even
            // when the value is null.
            if (destinationType == null) 
            {
                throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));
            }

			if (destinationType == typeof(string)) 
			{                
				// A null value gives the "ValueListNull" resource text, a ValueList gives its
				// ToString, a Control gives its Name, and anything else gives ToString.
				// ValueListEditor matches items by these strings, so both sides must produce the
				// same text.
				if ( null == value )
					return SR.GetString("ValueListNull");
				else if ( value is ValueList )
					return ((ValueList)value).ToString();
				else if ( value is Control )
					return ((Control)value).Name;

				return value.ToString();
            }

			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}
