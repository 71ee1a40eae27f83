namespace Infragistics.Win
{
	using System;
	using System.Globalization;

	/// <summary>
	/// An integer value that can also be left unset (default).
	/// </summary>
	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(Infragistics.Win.Design.DefaultableIntegerTypeConverter))]
	public struct DefaultableInteger : IComparable, IFormattable, IConvertible
	{
		// use a bool to determine if the value has been set and an int to store 
		// the actual value. 
		bool	hasValueBeenSet;
		/// <summary>
		/// default(DefaultableInteger) has hasValueBeenSet false and integerValue 0. Every member
		/// treats an unset value as integer 0 plus the flag.
		/// </summary>
		int		integerValue;	
				
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value">Constructor value.</param>
        public DefaultableInteger(int value)
        {
            // Any int counts as set, including 0, so new DefaultableInteger(0) is not IsDefault.
            this.hasValueBeenSet = true;
            this.integerValue = value;
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value">Constructor value.</param>
        public DefaultableInteger(DefaultableInteger value)
        {
            this.hasValueBeenSet = value.hasValueBeenSet;
            this.integerValue = value.integerValue;
        }

		/// <summary>
		/// The default value.
		/// </summary>
		///<returns>The default value</returns>
        public static DefaultableInteger Default
        {
            // The parameterless struct constructor zeroes both fields, giving an unset value with
            // integer 0.
            get { return new DefaultableInteger();  }
        }


		/// <summary>
		/// Determines whether the value has been set to a non-default value
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool IsDefault
        {
            get { return false == this.hasValueBeenSet; }
        }

		/// <summary>
		/// The value of the structure.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int Value
        {
            // Returns 0 for an unset value, so callers must check IsDefault to tell it apart from
            // a real 0.
            get { return this.integerValue; }
        }

   		/// <summary>
		/// Compares this instance to the specified object, and returns an integer that indicates whether the value of this instance is less than, equal to, or greater than the value of the specified object.
		/// </summary>
		/// <param name="value">An Object to compare, or null. </param>
		/// <returns>A signed number indicating the relative values of this instance and value.
		/// Return Value               Description
		/// Less than zero             This instance is less than value. 
		/// Zero                       This instance is equal to value. 
		/// Greater than zero          This instance is greater than value -or- value is null. 
		/// </returns>
        public int CompareTo(object value)
        {
            // An unset value sorts below every set value, whatever the integers are. For example,
            // Default compared to new DefaultableInteger(-5) gives -1. Two unset values compare
            // equal because both integers are 0.
            if (value is DefaultableInteger)
            {
                if (this.hasValueBeenSet != ((DefaultableInteger)value).hasValueBeenSet)
                    if (this.hasValueBeenSet)
                        return 1;
                    else
                        return -1;
                return this.integerValue.CompareTo(((DefaultableInteger)value).integerValue);
            }
            
            // An unset instance returns -1 for every object that is not a DefaultableInteger, null
            // included.
            if (false == this.hasValueBeenSet)
                return -1;

			// Only a boxed int is compared by value. A set instance is greater than null, a long,
			// a string or any other object.
			if (!(value is int))
				return 1;

			return this.integerValue.CompareTo((int)value);
        }

		/// <summary>
		/// Returns a DefaultableInteger from an ordinary integer value.
		/// </summary>
		/// <param name="value">The integer value to create from.</param>
		/// <returns>A new DefaultableInteger.</returns>
        public static DefaultableInteger FromInteger(int value)
        {
            return new DefaultableInteger(value);
        }

		/// <summary>
		/// Converts the specified string to its DefaultableInteger equivalent.
		/// </summary>
		/// <param name="s"> A string that contains an integer representation.</param>
		/// <returns><b>DefaultableInteger</b>.</returns>
        public static DefaultableInteger Parse(string s)
        {
			// The defaultinteger should be checked for empty strings rather than letting
			// the integer parser throw an exception for a non-parsable value.
			if (s == null || s.Length < 1)
				return Default;

            // Only null and the empty string become Default. Whitespace or non-digits throw
            // FormatException from int.Parse, and values outside the int range throw
            // OverflowException. This overload parses with the current culture.
            return new DefaultableInteger(int.Parse(s));
        }

		/// <summary>
		/// Converts the specified string to its DefaultableInteger equivalent.
		/// </summary>
		/// <param name="s"> A string that contains an integer representation.</param>
		/// <param name="provider">A format provider.</param>
		/// <returns><b>DefaultableInteger</b>.</returns>
        public static DefaultableInteger Parse(string s, IFormatProvider provider)
        {
			// The defaultinteger should be checked for empty strings rather than letting
			// the integer parser throw an exception for a non-parsable value.
			if (s == null || s.Length < 1)
				return Default;

            // Same rules as Parse(string), but the number is read with the given provider.
            return new DefaultableInteger(int.Parse(s, provider));
        }

		/// <summary>
		/// Converts the specified string to its DefaultableInteger equivalent.
		/// </summary>
		/// <param name="s"> A string that contains an integer representation.</param>
		/// <param name="style">A combination of System.Globalization.NumberStyles values that specifies the style elements that can be present in the s parameter.</param>
		/// <param name="provider">A format provider.</param>
		/// <returns><b>DefaultableInteger</b>.</returns>
        public static DefaultableInteger Parse(string s, NumberStyles style, IFormatProvider provider)
        {
			// The defaultinteger should be checked for empty strings rather than letting
			// the integer parser throw an exception for a non-parsable value.
			if (s == null || s.Length < 1)
				return Default;

            // Same rules as Parse(string); style and provider are passed straight to int.Parse.
            return new DefaultableInteger(int.Parse(s, style, provider));
        }


		/// <summary>
		/// Converts the specified string to its DefaultableInteger equivalent.
		/// </summary>
		/// <param name="s"> A string that contains an integer representation.</param>
		/// <param name="style">A combination of System.Globalization.NumberStyles values that specifies the style elements that can be present in the s parameter.</param>
		/// <returns><b>DefaultableInteger</b>.</returns>
        public static DefaultableInteger Parse(string s, NumberStyles style)
        {
			// The defaultinteger should be checked for empty strings rather than letting
			// the integer parser throw an exception for a non-parsable value.
			if (s == null || s.Length < 1)
				return Default;

            // Same rules as Parse(string); style is passed straight to int.Parse with the current
            // culture.
            return new DefaultableInteger(int.Parse(s, style));
        }

		/// <summary>
		/// Compares two objects to determine is they are equal in value.
		/// </summary>
		/// <param name="obj">Object to compare with.</param>
		/// <returns>True if objects are equal</returns>
        public override bool Equals(object obj)
        {
            if(obj is DefaultableInteger)
            {
				// Against another DefaultableInteger the set flag must match, so Default does not
				// equal new DefaultableInteger(0).
				if(this.hasValueBeenSet != ((DefaultableInteger)obj).hasValueBeenSet)
					return false;
                return this.integerValue == ((DefaultableInteger)obj).integerValue;
            }
            
            // Against a boxed int only the integer is compared and the flag is ignored.
            // Default.Equals(0) is true, while Default == new DefaultableInteger(0) is false. A
            // boxed long never matches.
            if(!(obj is int))
                return false;

            return this.integerValue == (int)obj;
        }

		/// <summary>
		/// Returns the unique hashcode to identify this class.
		/// </summary>
		/// <returns>Unique Hash</returns>
        public override int GetHashCode()
        {
            // The hash uses only the integer, so Default and a set 0 hash alike. This stays
            // consistent with Equals, because equal values always share the integer.
            return this.integerValue.GetHashCode();
        }

		/// <summary>
		/// Converts the numeric value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>If IsDefault is true, an empty string; otherwise, the string representation of the value of this instance, consisting of a sequence of digits ranging from 0 to 9 with a leading sign if the value is negative. </returns>
		public override string ToString()
		{
			// The cast goes through the implicit int operator. An unset value gives an empty
			// string rather than "0".
			return this.IsDefault ? string.Empty : ((int)this).ToString();
		}

		/// <summary>
		/// Converts the numeric value of this instance to its equivalent string representation using the specified format.
		/// </summary>
		/// <param name="format">A numeric format string (see the Remarks section). </param>
		/// <returns>If IsDefault is true, an empty string; otherwise, the string representation of the value of this instance as specified by format.</returns>
		public string ToString(string format)
		{
			// A null format makes int.ToString use its general format.
			return this.ToString(format, null);
		}

		/// <summary>
		/// Converts the numeric value of this instance to its equivalent string representation using the specified culture-specific format information.
		/// </summary>
		/// <param name="formatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <returns>If IsDefault is true, an empty string; otherwise, the string representation of the value of this instance as specified by provider.</returns>
		public string ToString(IFormatProvider formatProvider)
		{
			return this.ToString(null, formatProvider);
		}

		/// <summary>
		/// Converts the numeric value of this instance to its equivalent string representation using the specified format and culture-specific format information.
		/// </summary>
		/// <param name="format">A numeric format string (see the Remarks section). </param>
		/// <param name="formatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <returns>If IsDefault is true, an empty string; otherwise, the string representation of the value of this instance as specified by format and provider.</returns>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return this.IsDefault ? string.Empty : ((int)this).ToString(format, formatProvider);
		}

		/// <summary>
		/// Overloaded. Compares if one -Integer is equal to another -Integer.
		/// </summary>
		/// <param name="x">x operand</param>
		/// <param name="y">y operand</param>
		/// <returns>True if the two are equal.</returns>
		public static bool operator ==(DefaultableInteger x, DefaultableInteger y)
		{
			// Both the flag and the integer must match. This is stricter than Equals(object) with
			// an int argument.
			return (x.hasValueBeenSet == y.hasValueBeenSet) && (x.integerValue == y.integerValue);
		}

		/// <summary>
		/// Overloaded. Compares if one -Integer is not equal to another -Integer.
		/// </summary>
		/// <param name="x">x operand</param>
		/// <param name="y">y operand</param>
		/// <returns>True if the two are not equal.</returns>
		public static bool operator !=(DefaultableInteger x, DefaultableInteger y)
		{
			return !(x == y);
		}

		/// <summary>
		/// Overloaded. Adds two -Integer.
		/// </summary>
		/// <param name="a">First value</param>
		/// <param name="b">Second value</param>
		/// <returns>The sum</returns>
		public static DefaultableInteger operator +(DefaultableInteger a, DefaultableInteger b)
		{
			// The result is Default only when both operands are unset; a single unset operand
			// counts as 0, so Default + 5 gives a set 5. Overflow follows the project's checked
			// setting. Unchecked, int.MaxValue + 1 wraps to int.MinValue.
			if (a.IsDefault && b.IsDefault)
				return DefaultableInteger.Default;
			else
				return new DefaultableInteger(a.integerValue + b.integerValue);
		}
		
		/// <summary>
		/// Overloaded. Subtracts two -Integer.
		/// </summary>
		/// <param name="a">First value</param>
		/// <param name="b">Second value</param>
		/// <returns>The difference</returns>
		public static DefaultableInteger operator -(DefaultableInteger a, DefaultableInteger b)
		{
			// A single unset operand counts as 0, so Default - 7 gives a set -7.
			if (a.IsDefault && b.IsDefault)
				return DefaultableInteger.Default;
			else
				return new DefaultableInteger(a.integerValue - b.integerValue);
		}

		/// <summary>
		/// Overloaded. Multiplies two -Integer.
		/// </summary>
		/// <param name="a">First value</param>
		/// <param name="b">Second value</param>
		/// <returns>The product</returns>
		public static DefaultableInteger operator *(DefaultableInteger a, DefaultableInteger b)
		{
			// A single unset operand counts as 0, so Default * 5 gives a set 0, not Default.
			if (a.IsDefault && b.IsDefault)
				return DefaultableInteger.Default;
			else
				return new DefaultableInteger(a.integerValue * b.integerValue);
		}

		/// <summary>
		/// Overloaded. Divids two -Integer.
		/// </summary>
		/// <param name="a">First value</param>
		/// <param name="b">Second value</param>
		/// <returns>The quotient</returns>
		public static DefaultableInteger operator /(DefaultableInteger a, DefaultableInteger b)
		{
			// An unset divisor is 0, so 10 / Default throws DivideByZeroException. Default / 5
			// gives a set 0.
			if (a.IsDefault && b.IsDefault)
				return DefaultableInteger.Default;
			else
				return new DefaultableInteger(a.integerValue / b.integerValue);
		}

		/// <summary>
		/// Implicit conversion operator from DefaultableInteger to Integer
		/// </summary>
		/// <param name="value">The value to be converted</param>
		/// <returns>The integer contained in the DefaultableInteger parameter</returns>
		public static implicit operator int(DefaultableInteger value)
		{
			// The flag is dropped here, so Default becomes 0. Every (int) cast in this struct
			// relies on that.
			return value.integerValue;
		}

		/// <summary>
		/// Implicit conversion operator from Integer to DefaultableInteger
		/// </summary>
		/// <param name="value">The value to be converted</param>
		/// <returns>The DefaultableInteger representing the integer value</returns>
		public static implicit operator DefaultableInteger(int value)
		{
			// Every int converts to a set value, 0 included.
			return new DefaultableInteger(value);
		}

		#region IConvertible Members

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to an unsigned long integer.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		ulong System.IConvertible.ToUInt64(IFormatProvider provider)
		{
			// All IConvertible conversions use only the integer, so Default converts as 0.
			// Narrowing conversions throw OverflowException when out of range. For example, -1 to
			// UInt64 throws, and 300 to Byte throws.
			return ((IConvertible)this.integerValue).ToUInt64(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a signed byte.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		sbyte System.IConvertible.ToSByte(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToSByte(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a double-precision floating point number.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		double System.IConvertible.ToDouble(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDouble(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a DateTime.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		DateTime System.IConvertible.ToDateTime(IFormatProvider provider)
		{
			// Int32 does not support conversion to DateTime, so this throws InvalidCastException.
			return ((IConvertible)this.integerValue).ToDateTime(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a single-precision floating point number.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		float System.IConvertible.ToSingle(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToSingle(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a Boolean value.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		bool System.IConvertible.ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToBoolean(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a 32-bit signed integer.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		int System.IConvertible.ToInt32(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt32(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to an unsigned short integer.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		ushort System.IConvertible.ToUInt16(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt16(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a signed short integer.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		short System.IConvertible.ToInt16(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt16(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to an unsigned byte.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		byte System.IConvertible.ToByte(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToByte(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a Unicode character.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		char System.IConvertible.ToChar(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToChar(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a signed long integer.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		long System.IConvertible.ToInt64(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToInt64(provider);
		}

		/// <summary>
		/// Returns the TypeCode for value type DefaultableInteger.
		/// </summary>
		/// <returns>The enumerated constant, Int32.</returns>
		TypeCode System.IConvertible.GetTypeCode()
		{
			// Int32 is reported even for an unset value, so Convert treats both states as an int.
			return TypeCode.Int32;
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to a decimal number.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		decimal System.IConvertible.ToDecimal(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToDecimal(provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to an object of a specified type.
		/// </summary>
		/// <param name="conversionType">The type of object to return.</param>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns></returns>
		object System.IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			// The flag survives only for DefaultableInteger and string targets. Here an unset
			// value becomes an empty string, and every other target sees 0.
			if (conversionType == typeof(DefaultableInteger))
				return new DefaultableInteger(this);
			else if (conversionType == typeof(string))
				return this.ToString(provider);

			return ((IConvertible)this.integerValue).ToType(conversionType, provider);
		}

		/// <summary>
		/// Converts the value of the current DefaultableInteger object to an unsigned integer.
		/// </summary>
		/// <param name="provider">An <b>IFormatProvider</b> interface implementation that supplies culture-specific formatting information.</param>
		/// <returns>The converted value of the current DefaultableInteger object.</returns>
		uint System.IConvertible.ToUInt32(IFormatProvider provider)
		{
			return ((IConvertible)this.integerValue).ToUInt32(provider);
		}
		#endregion // IConvertible Members
	}
}
