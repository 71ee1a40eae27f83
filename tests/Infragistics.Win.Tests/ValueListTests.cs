/*
 * Exercises value lists in two ways. It works through the combo, font-name and time-zone editors
 * on the example form's "List editors" page, and it uses IValueList directly on lists built in the
 * tests. The job tests pick items by mouse, keys and typing, and check what the host shows and
 * what it commits. The rule tests check sorting, lookup by value or text, the must-be-in-list
 * rule, and daylight saving time against the system's zones. The asserts show the colour list's
 * values: Red is 1, Green 2, Blue 3, Yellow 4 and Black 5. Sorted by text they read Black, Blue,
 * Green, Red, Yellow.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Example;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class ValueListTests
	{
		#region Helpers

		// the text box in which an editor edits its text
		private static TextBox EditBox( EditorHostControl host )
		{
			// The host's editor must be an EditorWithText, or this cast throws.
			return ( (EditorWithText)host.Editor ).TextBox;
		}

		// the text and the image the host's element shows
		private static string ShownText( EditorHostControl host )
		{
			// Refresh makes the control repaint before DisplayedText reads it, so the text belongs
			// to the current value.
			host.Refresh();
			return EditorTests.DisplayedText( host );
		}

		private static Image ShownImage( EditorHostControl host )
		{
			UIElement image = ScrollBarTests.Find( host, typeof( ImageUIElement ), delegate( UIElement e ) { return true; } );
			// Returns null when the host's elements include no ImageUIElement.
			return null != image ? ( (ImageUIElement)image ).Image : null;
		}

		// the texts of the list's items, in the list's order
		private static string[] Texts( ValueList list )
		{
			// Reads DisplayText in the item collection's own order, which follows SortStyle.
			string[] texts = new string[ list.ValueListItems.Count ];
			for ( int i = 0; i < texts.Length; i++ )
				texts[i] = list.ValueListItems[i].DisplayText;
			return texts;
		}

		// the items of the list as its drop-down shows them
		private static string[] ListedTexts( ValueList list )
		{
			// Reads the items of the drop-down ComboBox as their ToString gives them.
			ComboBox dropDown = list.DropDown;
			string[] texts = new string[ dropDown.Items.Count ];
			for ( int i = 0; i < texts.Length; i++ )
				texts[i] = dropDown.Items[i].ToString();
			return texts;
		}

		// the middle of an item of the list a dropped down ComboBox shows below itself, in the
		// ComboBox's coordinates
		private static Point ItemCenter( ValueList list, int index )
		{
			// Items start one pixel below the ComboBox. The heights of the items before index are
			// added, then half of the item's own height. For example, index 1 with 15-pixel items
			// gives Height + 1 + 15 + 7.
			int top = list.DropDown.Height + 1;
			for ( int i = 0; i < index; i++ )
				top += list.DropDown.GetItemHeight( i );
			return new Point( list.DropDown.Width / 2, top + list.DropDown.GetItemHeight( index ) / 2 );
		}

		// lets the drop-down's close-up timer see that its list closed, for at most two seconds
		private static void WaitForCloseUp( EditorHostControl host )
		{
			Input.WaitUntil( delegate { return ! host.Editor.IsDroppedDown; }, 2000 );
		}

		private static string OffsetText( TimeSpan offset )
		{
			// Hours and Minutes are negative for a negative offset, so their absolute values are
			// printed after a single sign. For example, minus 3:30 gives (UTC-03:30), and zero
			// gives (UTC+00:00).
			return string.Format( "(UTC{0}{1:00}:{2:00})", offset < TimeSpan.Zero ? "-" : "+", Math.Abs( offset.Hours ), Math.Abs( offset.Minutes ) );
		}

		#endregion Helpers

		#region Jobs

		[Fact]
		public void ShowsADataValueAsItsItemSortedAsTheListSaysAndOtherValuesAsTheOwnerSays()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.ComboEditor;
				// The null text is what the host shows for a value it may display only from the
				// list and cannot find there.
				host.Owner.NullText = "(none)";

				Assert.Equal( "Red", ShownText( host ) );
				// Red's item has an image, and the host shows that same image object. Blue's item
				// has none.
				Assert.Same( form.ColourList.ValueListItems[3].Appearance.Image, ShownImage( host ) );
				host.Value = 3;
				Assert.Equal( "Blue", ShownText( host ) );
				Assert.Null( ShownImage( host ) );

				Assert.Equal( new string[] { "Black", "Blue", "Green", "Red", "Yellow" }, Texts( form.ColourList ) );
				// DescendingByValue reorders the item collection itself by DataValue, from 5 down
				// to 1.
				form.ColourList.SortStyle = ValueListSortStyle.DescendingByValue;
				Assert.Equal( new string[] { "Black", "Yellow", "Blue", "Green", "Red" }, Texts( form.ColourList ) );

				// a value the list doesn't hold: itself, or the null text where it must display from the list
				host.Value = 9;
				// No item holds 9, so the value itself is shown.
				Assert.Equal( "9", ShownText( host ) );
				host.Owner.SelectFromListOnly = DefaultableBoolean.True;
				// SelectFromListOnly also makes the host display from the list only, so 9 shows as
				// the null text.
				Assert.Equal( "(none)", ShownText( host ) );
				// An explicit False for DisplayFromListOnly overrides that, and the raw value
				// shows again.
				host.Owner.DisplayFromListOnly = DefaultableBoolean.False;
				Assert.Equal( "9", ShownText( host ) );
			}
		}

		[Fact]
		public void PicksFromTheListByMouseAndKeysAndEscapeLeavesTheValue()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.ComboEditor;
				ValueList list = form.ColourList;

				// the button drops the list down; a click on "Blue" picks it and closes the list
				UIElement button = ScrollBarTests.Find( host, typeof( EditorWithComboDropDownButtonUIElement ), delegate( UIElement e ) { return true; } );
				Input.Click( host, Input.Center( button.Rect ) );
				Assert.True( host.Editor.IsDroppedDown );
				// The press and release go to the drop-down ComboBox at index 1 in text order,
				// which is Blue.
				Input.LeftButton( list.DropDown, ItemCenter( list, 1 ), true );
				Input.LeftButton( list.DropDown, ItemCenter( list, 1 ), false );
				// Closing up is not immediate, so the test waits until the list reports it is
				// closed.
				WaitForCloseUp( host );
				Assert.False( host.Editor.IsDroppedDown );
				// The editor holds 3, but the host gets it only when Enter commits it.
				Assert.Equal( 3, host.Editor.Value );
				Assert.Equal( "Blue", EditBox( host ).Text );
				Input.Key( EditBox( host ), Keys.Enter );
				Assert.Equal( 3, host.Value );

				// a list to pick from only: F4 drops it down; arrows and page keys move through
				// Black, Blue, Green, Red, Yellow; Enter picks and closes it
				host.Owner.SelectFromListOnly = DefaultableBoolean.True;
				host.EnterEditMode();
				Input.Key( host, Keys.F4 );
				Assert.True( host.Editor.IsDroppedDown );
				// Starting from Blue, Down gives Green (2), PageDown gives the last item, Yellow
				// (4), and PageUp gives the first item, Black (5).
				Input.Key( host, Keys.Down );
				Assert.Equal( 2, host.Editor.Value );
				Input.Key( host, Keys.PageDown );
				Assert.Equal( 4, host.Editor.Value );
				Input.Key( host, Keys.PageUp );
				Assert.Equal( 5, host.Editor.Value );
				Input.Key( host, Keys.Enter );
				WaitForCloseUp( host );
				Assert.False( host.Editor.IsDroppedDown );
				// The first Enter only picks the item and closes the list. The editor stays in
				// edit mode until the second Enter commits.
				Assert.True( host.Editor.IsInEditMode );
				Input.Key( host, Keys.Enter );
				Assert.Equal( 5, host.Value );

				// Ctrl+Down drops it down and Ctrl+Up closes it; Escape closes it, and again leaves
				// the host's value as it was
				host.EnterEditMode();
				Input.Key( host, Keys.Control | Keys.Down );
				Assert.True( host.Editor.IsDroppedDown );
				Input.Key( host, Keys.Control | Keys.Up );
				WaitForCloseUp( host );
				Assert.False( host.Editor.IsDroppedDown );
				Input.Key( host, Keys.Control | Keys.Down );
				Assert.True( host.Editor.IsDroppedDown );
				Input.Key( host, Keys.Down );
				Input.Key( host, Keys.Escape );
				WaitForCloseUp( host );
				Assert.False( host.Editor.IsDroppedDown );
				Input.Key( host, Keys.Escape );
				Assert.False( host.Editor.IsInEditMode );
				Assert.Equal( 5, host.Value );
				// The host still shows Black, the item for its value 5.
				Assert.Equal( "Black", ShownText( host ) );
			}
		}

		[Fact]
		public void SelectedIndexIsTheItemOfTheValueInEditModeAndFollowsTheKeys()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.ComboEditor;
				EditorWithCombo editor = (EditorWithCombo)host.Editor;
				host.Value = 3;
				host.Focus();
				// Blue, value 3, is at index 1 in the list's text order.
				Assert.Equal( 1, editor.SelectedIndex );

				Input.Key( EditBox( host ), Keys.Down );
				Assert.Equal( 2, editor.Value );
				// Down moves to Green, which has value 2 and index 2.
				Assert.Equal( 2, editor.SelectedIndex );
			}

			// with no list from its owner, the combo has no selected index and the keys leave the text
			EditorHostControl plain = new EditorHostControl( new EditorWithCombo() );
			using ( Form form = Input.ShowHost( plain, "text" ) )
			{
				plain.Focus();
				// -1 means that no item is selected.
				Assert.Equal( -1, ( (EditorWithCombo)plain.Editor ).SelectedIndex );
				Input.Key( EditBox( plain ), Keys.Down );
				Input.Key( EditBox( plain ), Keys.PageUp );
				Assert.Equal( "text", EditBox( plain ).Text );
			}
		}

		[Fact]
		public void AddingAndRemovingAnItemRaisesListChangedOnceEach()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				int changes = 0;
				form.ColourList.ListChanged += delegate { changes++; };

				// Add returns the new item, which Remove then takes back out.
				ValueListItem white = form.ColourList.ValueListItems.Add( 6, "White" );
				Assert.Equal( 1, changes );
				form.ColourList.ValueListItems.Remove( white );
				Assert.Equal( 2, changes );
			}
		}

		[Fact]
		public void TypingCompletesFromTheListAndMustSelectFromListRefusesOtherText()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.ComboEditor;
				host.Focus();
				TextBox box = EditBox( host );
				box.SelectAll();

				// Typing g completes to Green and selects the added part, so further typing
				// replaces it.
				Input.Type( box, "g" );
				Assert.Equal( "Green", box.Text );
				Assert.Equal( "reen", box.SelectedText );
				Assert.Equal( 2, host.Editor.Value );
				Input.Key( box, Keys.Enter );
				Assert.Equal( 2, host.Value );

				// picking from the list only: typing searches the items and skips text none starts with
				host.Owner.SelectFromListOnly = DefaultableBoolean.True;
				host.EnterEditMode();
				// Here typing goes to the host and finds the first item in text order that starts
				// with b, which is Black (5), ahead of Blue.
				Input.Type( host, "b" );
				Assert.Equal( 5, host.Editor.Value );
				// No item starts with bx, so the x changes nothing.
				Input.Type( host, "x" );
				Assert.Equal( 5, host.Editor.Value );
				Input.Key( host, Keys.Enter );
				Assert.Equal( 5, host.Value );
				Assert.Equal( "Black", ShownText( host ) );
			}
		}

		[Fact]
		public void FontNameEditorListsTheInstalledFamiliesAndPutsTheChosenFontFirst()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.FontNameEditor;
				ValueList list = ( (FontNameEditor)host.Editor ).InternalValueList;
				host.Focus();
				TextBox box = EditBox( host );

				// Family names are deduplicated and sorted, giving the order the drop-down is
				// expected to list.
				ArrayList families = new ArrayList();
				foreach ( FontFamily family in new InstalledFontCollection().Families )
				{
					if ( ! families.Contains( family.Name ) )
						families.Add( family.Name );
				}
				families.Sort();

				Input.Key( box, Keys.F4 );
				Assert.Equal( (string[])families.ToArray( typeof( string ) ), ListedTexts( list ) );

				// each font chosen goes to the top of the list, above the fonts chosen before it
				Input.Key( box, Keys.Down );
				Input.Key( box, Keys.Enter );
				object first = host.Editor.Value;
				Input.Key( box, Keys.F4 );
				Input.Key( box, Keys.Down );
				Input.Key( box, Keys.Down );
				Input.Key( box, Keys.Enter );
				object second = host.Editor.Value;
				// The two rounds of picking, the second one Down further, are expected to land on
				// different fonts.
				Assert.NotEqual( first, second );

				Input.Key( box, Keys.F4 );
				string[] listed = ListedTexts( list );
				Assert.Equal( second, listed[0] );
				Assert.Equal( first, listed[1] );
				// The two chosen fonts are listed at the top as well as in their sorted places,
				// which adds 2 entries.
				Assert.Equal( families.Count + 2, listed.Length );
			}
		}

		[Fact]
		public void FontNameEditorEscapeInTheListPutsBackTheFontOfBeforeTheDropDown()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.FontNameEditor;
				object before = host.Value;
				host.Focus();
				TextBox box = EditBox( host );

				Input.Key( box, Keys.F4 );
				Input.Key( box, Keys.Down );
				// While the list is open, Down already changes the editor's value.
				Assert.NotEqual( before, host.Editor.Value );
				Input.Key( box, Keys.Escape );
				WaitForCloseUp( host );
				// Escape puts back both the value and the text that were there before the
				// drop-down.
				Assert.Equal( before, host.Editor.Value );
				Assert.Equal( before, box.Text );
			}
		}

		[Fact]
		public void TimeZoneEditorListsTheSystemZonesWithOffsetsAndConvertsTimes()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.TimeZoneEditor;
				ValueList list = ( (TimeZoneEditor)host.Editor ).InternalValueList;
				host.Focus();
				TextBox box = EditBox( host );

				Input.Key( box, Keys.F4 );
				// There is one drop-down entry for each system time zone.
				Assert.Equal( System.TimeZoneInfo.GetSystemTimeZones().Count, list.DropDown.Items.Count );
				TimeSpan previous = TimeSpan.MinValue;
				foreach ( ValueListItem item in list.ValueListItems )
				{
					Infragistics.Win.TimeZoneInfo zone = (Infragistics.Win.TimeZoneInfo)item.DataValue;
					// Each item's text starts with its standard offset as OffsetText formats it.
					// The items are ordered by that offset, which never decreases from one item to
					// the next.
					Assert.StartsWith( OffsetText( zone.StandardUtcOffset ) + " ", item.DisplayText );
					Assert.True( zone.StandardUtcOffset >= previous );
					previous = zone.StandardUtcOffset;
				}
				Input.Key( box, Keys.Escape );
				WaitForCloseUp( host );

				// a zone of the southern hemisphere, typed and committed
				box.SelectAll();
				Input.Type( box, "(UTC+10:00) Australia/Sydney" );
				Input.Key( box, Keys.Enter );
				Infragistics.Win.TimeZoneInfo sydney = (Infragistics.Win.TimeZoneInfo)host.Value;
				// The system zone is looked up by the same id that ends the typed text, so the two
				// can be compared.
				System.TimeZoneInfo system = System.TimeZoneInfo.FindSystemTimeZoneById( "Australia/Sydney" );

				// The Unspecified kind makes ConvertTime treat noon as a time in the Sydney zone.
				DateTime noon = DateTime.SpecifyKind( DateTime.Today.AddHours( 12 ), DateTimeKind.Unspecified );
				Assert.Equal( System.TimeZoneInfo.ConvertTime( noon, system, System.TimeZoneInfo.Local ), sydney.ToLocalTime( noon ) );
				// Now must match Sydney's current system time within five seconds either way,
				// which allows for the time between the two reads.
				Assert.InRange( ( sydney.Now - System.TimeZoneInfo.ConvertTime( DateTime.UtcNow, system ) ).TotalSeconds, -5, 5 );

				// Noon on every day of the current year is checked. In Sydney, daylight saving
				// time runs across the turn of the year.
				for ( DateTime day = new DateTime( DateTime.Today.Year, 1, 1, 12, 0, 0 ); day.Year == DateTime.Today.Year; day = day.AddDays( 1 ) )
					Assert.Equal( system.IsDaylightSavingTime( day ), sydney.IsDaylightSavingTime( day ) );
			}
		}

		#endregion Jobs

		#region Rules

		[Fact]
		public void EnsureValueIsInListRefusesATypedValueNoItemHas()
		{
			using ( ExampleForm form = Input.ShowExample( "List editors" ) )
			{
				EditorHostControl host = form.ComboEditor;
				// With ValueMustBeInList on, text that matches no item leaves the editor invalid.
				host.Owner.ValueMustBeInList = DefaultableBoolean.True;
				host.Focus();
				TextBox box = EditBox( host );
				box.SelectAll();

				Input.Type( box, "z" );
				Assert.False( host.Editor.IsValid );
				Input.Key( box, Keys.Enter );
				// Enter does not commit the invalid text, so the host keeps 1 (Red).
				Assert.Equal( 1, host.Value );

				host.EnterEditMode();
				box = EditBox( host );
				box.SelectAll();
				// blu begins Blue, so it completes to Blue and commits 3.
				Input.Type( box, "blu" );
				Input.Key( box, Keys.Enter );
				Assert.Equal( 3, host.Value );
			}
		}

		[Fact]
		public void ItemsSortByTextWithoutCaseOrByTypedValueAndKeepTheirOrderOnTies()
		{
			ValueList list = new ValueList();
			// Two texts differ only in case, and one item has a null value, so ties and nulls can
			// be tested.
			list.ValueListItems.Add( 10, "b" );
			list.ValueListItems.Add( 9, "A" );
			list.ValueListItems.Add( null, "a" );
			list.ValueListItems.Add( 2, "c" );
			IValueList values = list;

			list.SortStyle = ValueListSortStyle.Ascending;
			// Ascending sorts by text without regard to case. A and a tie and keep their insertion
			// order, so 9 comes before null, followed by b (10) and c (2).
			Assert.Equal( new object[] { 9, null, 10, 2 }, new object[] { values.GetValue( 0 ), values.GetValue( 1 ), values.GetValue( 2 ), values.GetValue( 3 ) } );

			list.SortStyle = ValueListSortStyle.DescendingByValue;
			// Sorted by value in descending order the list reads 10, 9, 2, with the null value
			// last.
			Assert.Equal( new object[] { 10, 9, 2, null }, new object[] { values.GetValue( 0 ), values.GetValue( 1 ), values.GetValue( 2 ), values.GetValue( 3 ) } );

			// an item whose text changes takes its new place
			list.SortStyle = ValueListSortStyle.Descending;
			// Index 3 is the last item in descending text order. Its new text, z, puts it first.
			list.ValueListItems[3].DisplayText = "z";
			Assert.Equal( "z", values.GetText( 0 ) );
		}

		[Fact]
		public void ItemsAreFoundByValueOfAnotherTypeAsTextAndNullOnlyWhereAnItemHoldsIt()
		{
			ValueList list = new ValueList();
			list.ValueListItems.Add( 1, "One" );
			list.ValueListItems.Add( 2, "Two" );
			IValueList values = list;

			int index = -1;
			// The string "2" finds the item whose int value is 2 by comparing them as text, and
			// index returns that item's position.
			Assert.Equal( "Two", values.GetText( "2", ref index ) );
			Assert.Equal( 1, index );
			index = -1;
			// No item holds null, so a null lookup finds nothing and index stays -1.
			Assert.Null( values.GetText( (object)null, ref index ) );
			Assert.Equal( -1, index );

			list.ValueListItems.Add( DBNull.Value, "None" );
			index = -1;
			// Once an item holds DBNull, a lookup by DBNull finds it.
			Assert.Equal( "None", values.GetText( DBNull.Value, ref index ) );

			// by display text: exact without regard to case, or the first that starts with it
			index = -1;
			// The whole text matches without regard to case, so one finds One, whose value is 1.
			Assert.Equal( 1, values.GetValue( "one", ref index ) );
			index = -1;
			// The overload with 0 and true also accepts a prefix, so t finds Two. The plain
			// overload needs the whole text and finds nothing.
			Assert.Equal( 2, values.GetValue( "t", ref index, 0, true ) );
			index = -1;
			Assert.Null( values.GetValue( "t", ref index ) );
		}

		[Fact]
		public void DaylightSavingTimeFollowsTheSystemInTheNorthAndWhereThereIsNone()
		{
			int zones = 0;
			foreach ( Infragistics.Win.TimeZoneInfo zone in Utilities.GetTimeZones() )
			{
				// Only two zones are checked, picked by the id that ends their display names.
				if ( ! zone.DisplayName.EndsWith( " Europe/Berlin" ) && ! zone.DisplayName.EndsWith( " Asia/Kolkata" ) )
					continue;

				zones++;

				// The system zone id is the part of the display name after its first space,
				// following the offset.
				System.TimeZoneInfo system = System.TimeZoneInfo.FindSystemTimeZoneById( zone.DisplayName.Substring( zone.DisplayName.IndexOf( ' ' ) + 1 ) );
				for ( DateTime day = new DateTime( DateTime.Today.Year, 1, 1, 12, 0, 0 ); day.Year == DateTime.Today.Year; day = day.AddDays( 1 ) )
					Assert.Equal( system.IsDaylightSavingTime( day ), zone.IsDaylightSavingTime( day ) );
			}

			// Both zones must be in the list GetTimeZones returns.
			Assert.Equal( 2, zones );
		}

		#endregion Rules
	}
}
