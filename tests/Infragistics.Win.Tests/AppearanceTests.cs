/*
 * Checks Appearance objects with xUnit. Setting a property should raise SubObjectPropChanged with
 * that property's id and mark it as set, and Reset should undo what ShouldSerialize reports.
 * MergeData should fill only the requested flags, with the first appearance merged winning. A
 * holder bound to an AppearancesCollection should follow the shared appearance. Appearances should
 * survive a save and load and convert to an InstanceDescriptor. Each test builds its own objects.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class AppearanceTests
	{
		[Fact]
		public void DefiningAnAppearanceNotifiesAndSerializes()
		{
			Appearance appearance = new Appearance();
			PropChangeInfo change = null;
			// The handler keeps only the latest change, so each assert reads the change caused by
			// the property set just before it.
			appearance.SubObjectPropChanged += delegate( PropChangeInfo info ) { change = info; };

			appearance.BackColor = Color.Red;
			Assert.Equal( AppearancePropIds.BackColor, change.PropId );
			Assert.True( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) );

			// A change inside FontData is expected to reach the appearance's listeners under the
			// FontData id, not under the font's own property id.
			appearance.FontData.Bold = DefaultableBoolean.True;
			Assert.Equal( AppearancePropIds.FontData, change.PropId );

			// Asking through the property descriptor checks what a designer would persist, not
			// just the in-memory flag.
			PropertyDescriptor backColor = TypeDescriptor.GetProperties( appearance )[ "BackColor" ];
			Assert.True( backColor.ShouldSerializeValue( appearance ) );
			Assert.True( appearance.ShouldSerialize() );

			// Reset is expected to clear the serialize state and the set flag, and to return
			// BackColor to Color.Empty.
			appearance.Reset();
			Assert.False( backColor.ShouldSerializeValue( appearance ) );
			Assert.False( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) );
			Assert.Equal( Color.Empty, appearance.BackColor );
		}

		[Fact]
		public void MergingTakesTheHigherPriorityValueForRequestedPropertiesOnly()
		{
			Appearance high = new Appearance();
			high.ForeColor = Color.Blue;

			Appearance low = new Appearance();
			low.ForeColor = Color.Green;
			low.BackColor = Color.Yellow;
			low.TextHAlign = HAlign.Right;

			AppearanceData resolved = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.ForeColor | AppearancePropFlags.BackColor;

			// Order matters here. high is merged first, so its Blue fills ForeColor and ForeColor
			// leaves requested. low then supplies only the still-requested BackColor (Yellow). Its
			// Green and its never-requested TextHAlign are ignored.
			high.MergeData( ref resolved, ref requested );
			low.MergeData( ref resolved, ref requested );

			Assert.Equal( Color.Blue, resolved.ForeColor );
			Assert.Equal( Color.Yellow, resolved.BackColor );
			Assert.False( resolved.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) );
			// Once resolved, both requested flags are expected to have been cleared from
			// requested.
			Assert.Equal( (AppearancePropFlags)0, requested & ( AppearancePropFlags.ForeColor | AppearancePropFlags.BackColor ) );
		}

		[Fact]
		public void SharedAppearancesResolveThroughTheCollection()
		{
			AppearancesCollection appearances = new AppearancesCollection( null );
			Appearance red = appearances.Add( "Red" );
			red.BackColor = Color.Red;

			AppearanceHolder holder = new AppearanceHolder();
			holder.Collection = appearances;
			holder.Appearance = red;
			Assert.Equal( Color.Red, holder.Appearance.BackColor );

			// Changing the shared appearance after assigning it shows the holder reads through to
			// the collection's instance, confirmed by Assert.Same below.
			red.BackColor = Color.Maroon;
			Assert.Equal( Color.Maroon, holder.Appearance.BackColor );
			Assert.Same( red, holder.RootAppearance );
		}

		[Fact]
		public void AppearancesSaveAndLoad()
		{
			AppearancesCollection appearances = new AppearancesCollection( null );
			Appearance appearance = appearances.Add( "Header" );
			appearance.BackColor = Color.Navy;
			appearance.TextVAlign = VAlign.Bottom;
			appearance.FontData.Name = "Arial";
			appearance.FontData.Italic = DefaultableBoolean.True;

			// Covers the collection by key, including the nested FontData values.
			AppearancesCollection loaded = SharedTests.RoundTrip( appearances );

			Assert.Equal( 1, loaded.Count );
			Appearance loadedAppearance = loaded[ "Header" ];
			Assert.Equal( Color.Navy, loadedAppearance.BackColor );
			Assert.Equal( VAlign.Bottom, loadedAppearance.TextVAlign );
			Assert.Equal( "Arial", loadedAppearance.FontData.Name );
			Assert.Equal( DefaultableBoolean.True, loadedAppearance.FontData.Italic );
		}

		[Fact]
		public void AppearanceConvertsForThePropertyGrid()
		{
			Appearance appearance = new Appearance( "Caption" );
			TypeConverter converter = TypeDescriptor.GetConverter( appearance );

			// Invoke runs the constructor that the converter chose, so the Key must survive the
			// code-generation path.
			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo( appearance, typeof( InstanceDescriptor ) );
			Appearance created = (Appearance)descriptor.Invoke();
			Assert.Equal( "Caption", created.Key );

			TypeConverter imageConverter = new Appearance.AppearanceImageTypeConverter();
			// An int is expected to show as an image-list index through the localized format
			// string, and a Bitmap as its type name.
			Assert.Equal( SR.GetString( "AppearanceImageConverter_ImagelistIndexLiteral", "3" ), imageConverter.ConvertTo( 3, typeof( string ) ) );
			Assert.Equal( "Bitmap", imageConverter.ConvertTo( new Bitmap( 2, 2 ), typeof( string ) ) );
		}
	}
}
