// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Converts a property of type object that holds a primitive value (a number, a date,
	/// a bool or a string) to and from text. Text reads back as the type of the value the
	/// property holds, else as a string.
	/// </summary>
	public class PrimitiveTypeConverter : TypeConverter
	{
		/// <summary>Strings convert.</summary>
		public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
		{
			return sourceType == typeof( string ) || base.CanConvertFrom( context, sourceType );
		}

		/// <summary>Reads text as the type of the current value where it is primitive.</summary>
		public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
		{
			string text = value as string;

			if ( null == text )
				return base.ConvertFrom( context, culture, value );

			object current = null;

			if ( null != context && null != context.PropertyDescriptor && null != context.Instance )
				current = context.PropertyDescriptor.GetValue( context.Instance );

			if ( null != current && ( current.GetType().IsPrimitive || current is decimal || current is DateTime ) )
				return Convert.ChangeType( text, current.GetType(), null != culture ? culture : CultureInfo.CurrentCulture );

			return text;
		}
	}

	/// <summary>
	/// The editor of a property of type object that holds a primitive value: edited as text
	/// in the grid through <see cref="PrimitiveTypeConverter"/>, so it opens no editor.
	/// </summary>
	public class PrimitiveTypeUITypeEditor : UITypeEditor
	{
		/// <summary>None: the value is edited as text.</summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.None;
		}
	}
}
