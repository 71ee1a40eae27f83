/*
 * Checks shared value types and helpers. A localized message fills in its argument. Margins and
 * Insets raise change notifications, come back equal after a binary serialize-and-deserialize
 * round trip, and convert to text and sub-properties for the property grid. A DefaultableInteger
 * converts to and from strings and to an InstanceDescriptor that rebuilds it. RoundTrip is
 * internal and static, so the other test classes in the assembly can call it as well.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class SharedTests
	{
		/// <summary>
		/// Serializes the value into a memory stream, rewinds it and deserializes it with the
		/// library's binder, so a test can compare the separate deserialized object with the one
		/// that went in.
		/// </summary>
		internal static T RoundTrip<T>( T value )
		{
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize( stream, value );
			// Without rewinding, Deserialize would start reading at the end of what was just
			// written.
			stream.Position = 0;
			// The binder matters only for reading: it maps each serialized type name to the type
			// that is loaded.
			formatter.Binder = new Infragistics.Shared.Serialization.Binder();
			return (T)formatter.Deserialize( stream );
		}

		[Fact]
		public void LocalizedTextFillsItsArguments()
		{
			Assert.Equal( "The calculated maximum (42) is less than the minimum.", SR.GetString( "LE_ArgumentException_185", 42 ) );
		}

		[Fact]
		public void MarginsAndInsetsNotifySaveAndLoad()
		{
			Margins margins = new Margins();
			PropChangeInfo change = null;
			// The handler keeps the last notification so the asserts can read which property
			// changed and which object raised it.
			margins.SubObjectPropChanged += delegate( PropChangeInfo info ) { change = info; };
			margins.Left = 3;
			Assert.Equal( MarginsPropertyIds.Left, change.PropId );
			Assert.Same( margins, change.Source );
			// Left now holds a value the designer should write out.
			Assert.True( margins.ShouldSerializeLeft() );
			margins.Bottom = 9;

			Margins loadedMargins = RoundTrip( margins );
			// Margins compare by value here, because RoundTrip returns a different instance.
			Assert.Equal( margins, loadedMargins );
			Assert.Equal( 9, loadedMargins.Bottom );

			Insets insets = new Insets( 1, 2, 3, 4 );
			Insets loadedInsets = RoundTrip( insets );
			Assert.Equal( insets, loadedInsets );
			Assert.Equal( 4, loadedInsets.Bottom );
			insets.Reset();
			// After Reset, the Insets object reports that nothing needs saving.
			Assert.False( insets.ShouldSerialize() );

			// the property grid shows them as text and expands their four sides
			TypeConverter marginsConverter = TypeDescriptor.GetConverter( margins );
			// Top and Right were never set, so they print as 0.
			Assert.Equal( "Left = 3, Top = 0, Right = 0, Bottom = 9", marginsConverter.ConvertTo( margins, typeof( string ) ) );
			Assert.Equal( 4, marginsConverter.GetProperties( margins ).Count );
			TypeConverter insetsConverter = TypeDescriptor.GetConverter( loadedInsets );
			Assert.Equal( "[1, 2, 3, 4]", insetsConverter.ConvertTo( loadedInsets, typeof( string ) ) );
		}

		[Fact]
		public void DefaultableIntegerConvertsForThePropertyGrid()
		{
			TypeConverter converter = new Infragistics.Win.Design.DefaultableIntegerTypeConverter();
			DefaultableInteger value = (DefaultableInteger)converter.ConvertFrom( "12" );
			Assert.Equal( 12, value.Value );
			Assert.Equal( "12", converter.ConvertTo( value, typeof( string ) ) );
			// A null source converts to the default state rather than to a number.
			Assert.True( ( (DefaultableInteger)converter.ConvertFrom( null, null, null ) ).IsDefault );

			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo( value, typeof( InstanceDescriptor ) );
			// Invoking the descriptor builds a value equal to the one it was made from, which is
			// how designer code can recreate it.
			Assert.Equal( value, descriptor.Invoke() );
		}
	}
}
