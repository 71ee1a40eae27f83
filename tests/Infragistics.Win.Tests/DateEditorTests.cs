/*
 * Tests a DateTimeEditor hosted on a form, driving it with simulated and real key and mouse input
 * and checking the masked text, the editor's value and the host's committed value. Each test
 * builds its host through DateHost, which fixes the culture on the owner, and then enters edit
 * mode through MaskedEditTests.Edit before typing. Enter commits the editor's value to host.Value,
 * while text that is no valid date leaves the host's previous value in place. The calendar helpers
 * locate the dropped-down MonthDropDown among the open forms and find the pixel where a given day
 * is drawn.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Example;
using Xunit;

namespace Infragistics.Win.Tests
{
	public class DateEditorTests
	{
		#region Helpers

		// a date editor in a host on the form, with the culture of the given name
		private static EditorHostControl DateHost( Form form, string mask, string culture )
		{
			EditorHostControl host = MaskedEditTests.Host( form, new DateTimeEditor(), mask, typeof( DateTime ) );
			// The culture set here decides the order of day and month in the default mask, and so
			// which digits the mask refuses.
			host.Owner.FormatProvider = new CultureInfo( culture );
			host.Owner.Appearance = new Infragistics.Win.Appearance();
			host.Owner.Appearance.BackColor = SystemColors.Window;
			return host;
		}

		private static string Text( EditorWithMask editor )
		{
			// IncludeBoth keeps both the literals and the prompt characters, so unfilled positions
			// read as underscores, e.g. "31.1_.____".
			return editor.GetText( MaskMode.IncludeBoth );
		}

		#endregion Helpers

		#region Enter a date

		[Fact]
		public void TypingIntoTheCulturesDefaultDateMaskGivesADate()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = DateHost( form, null, "de-DE" );
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );
				Assert.Equal( "__.__.____", Text( editor ) );

				// Only digits are typed; the mask supplies the dots, so "24122025" fills in as
				// "24.12.2025".
				Input.Type( host, "24122025" );
				Assert.Equal( "24.12.2025", Text( editor ) );
				Input.Key( host, Keys.Enter );
				Assert.Equal( new DateTime( 2025, 12, 24 ), host.Value );
			}
		}

		[Fact]
		public void MonthThirteenIsRefusedAndTheThirtyFirstOfFebruaryIsNoDate()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = DateHost( form, null, "de-DE" );
				host.Value = new DateTime( 2025, 1, 1 );
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );
				ArrayList refused = new ArrayList();
				// Every character the mask rejects is recorded, so the test can tell which
				// keystroke was refused.
				editor.EditInfo.InvalidChar += delegate( object sender, InvalidCharEventArgs e ) { refused.Add( e.Char ); };

				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Shift | Keys.End );
				// 3 and 1 fill the day and 1 starts the month; the final 3 would make month 13, so
				// it is refused and the month stays "1_".
				Input.Type( host, "3113" );
				Assert.Equal( new object[] { '3' }, refused.ToArray() );
				Assert.Equal( "31.1_.____", Text( editor ) );

				// the month may follow the day: the date is checked when it is complete
				Input.Key( host, Keys.Back );
				Input.Type( host, "022025" );
				Assert.Equal( "31.02.2025", Text( editor ) );
				// The text is complete but is no real date, so the editor reports it as invalid,
				// and Enter keeps the host's 1 January.
				Assert.False( editor.IsValid );
				Input.Key( host, Keys.Enter );
				Assert.Equal( new DateTime( 2025, 1, 1 ), host.Value );

				// in the month-first order the day is checked against the month as it is typed
				host.Owner.FormatProvider = new CultureInfo( "en-US" );
				// Clearing the value makes the next edit start from an empty en-US mask.
				host.Value = null;
				editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );
				refused.Clear();
				Input.Type( host, "0231" );
				// With "02" already typed as the month, 3 is accepted as the day's tens digit, but
				// 1 would make 31 February, so only '1' is refused.
				Assert.Equal( new object[] { '1' }, refused.ToArray() );
			}
		}

		#endregion Enter a date

		#region Date and time

		[Fact]
		public void DateAndTimeMaskTakesHoursMinutesSecondsAndAmPm()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = DateHost( form, "{LOC}mm/dd/yyyy hh:mm:ss tt", "en-US" );
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );
				Assert.Equal( "__/__/____ __:__:__ __", Text( editor ) );

				// The final "p" fills the AM/PM section, so the typed 09 becomes hour 21 in the
				// committed value.
				Input.Type( host, "12252025093015p" );
				Assert.Equal( "12/25/2025 09:30:15 PM", Text( editor ) );
				Input.Key( host, Keys.Enter );
				Assert.Equal( new DateTime( 2025, 12, 25, 21, 30, 15 ), host.Value );

				// hours run from 1 to 12; a single hour digit is completed
				editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );
				// From Home, the three Ctrl+Right presses move past the month, day and year
				// sections and land on the hour.
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Control | Keys.Right );
				Input.Key( host, Keys.Control | Keys.Right );
				Input.Key( host, Keys.Control | Keys.Right );
				Input.Type( host, "7:05:00a" );
				Assert.Equal( "12/25/2025 07:05:00 AM", Text( editor ) );
				// The editor's value already reflects the edit before Enter, so it is read from
				// the editor rather than from the host.
				Assert.Equal( new DateTime( 2025, 12, 25, 7, 5, 0 ), editor.Value );
			}
		}

		#endregion Date and time

		#region Spin

		[Fact]
		public void SpinningStepsTheDayMonthAndYearWithinTheOwnersMinAndMax()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = DateHost( form, "{LOC}mm/dd/yyyy", "en-US" );
				host.Owner.MinValue = new DateTime( 2025, 1, 1 );
				host.Owner.MaxValue = new DateTime( 2025, 12, 31 );
				host.Value = new DateTime( 2025, 1, 31 );
				( (DateTimeEditor)host.Editor ).SetSpinButtonDisplayStyle( ButtonDisplayStyle.Always );
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );
				int refusals = 0;
				// Counts each spin the editor refuses, so the test can tell a refusal apart from a
				// step that leaves the value unchanged.
				editor.EditInfo.InvalidOperation += delegate { refusals++; };

				// the day wraps within its month, by the spin button or the keys
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Control | Keys.Right );
				UIElement up = ScrollBarTests.Find( host, typeof( EditorWithMaskSpinScrollButtonUIElement ), delegate( UIElement e ) { return ( (EditorWithMaskSpinScrollButtonUIElement)e ).Direction == ScrollButton.Up; } );
				Input.MouseDown( host, Input.Center( up.Rect ), MouseButtons.Left );
				Input.MouseUp( host, Input.Center( up.Rect ), MouseButtons.Left );
				// Up from the 31st wraps to the 1st of the same month instead of moving on to 1
				// February.
				Assert.Equal( new DateTime( 2025, 1, 1 ), editor.Value );
				Input.Key( host, Keys.Down );
				Assert.Equal( new DateTime( 2025, 1, 31 ), editor.Value );

				// the month steps, and the day follows it into a shorter month
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Up );
				// The month moves to February, and the day of 31 is cut to 28 because 2025 is no
				// leap year.
				Assert.Equal( new DateTime( 2025, 2, 28 ), editor.Value );

				// the year stays within the owner's min and max
				Input.Key( host, Keys.End );
				Input.Key( host, Keys.Up );
				Assert.Equal( new DateTime( 2025, 2, 28 ), editor.Value );
				// Up on the year would give 2026, past the max, so the value stays and one refusal
				// is counted; Down below gives 2024, under the min, which is the second.
				Assert.Equal( 1, refusals );
				Input.Key( host, Keys.Down );
				Assert.Equal( new DateTime( 2025, 2, 28 ), editor.Value );
				Assert.Equal( 2, refusals );

				// the month wraps from January to December
				host.Owner.MaxValue = null;
				host.Owner.MinValue = null;
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Down );
				Input.Key( host, Keys.Down );
				// With no limits, Down from February gives January and then wraps to December,
				// keeping the day of 28 and the year 2025.
				Assert.Equal( new DateTime( 2025, 12, 28 ), editor.Value );
			}
		}

		#endregion Spin

		#region Drop-down calendar

		// the calendar the drop-down form shows, null when none shows
		private static MonthDropDown ShownCalendar()
		{
			// Both the form and the calendar must be visible, so a closed drop-down form that is
			// still open counts as none.
			foreach ( Form form in Application.OpenForms )
			{
				foreach ( Control control in form.Controls )
				{
					if ( control is MonthDropDown && form.Visible && control.Visible )
						return (MonthDropDown)control;
				}
			}

			return null;
		}

		// the point of the calendar where the date is shown
		private static Point PointOfDate( MonthCalendar calendar, DateTime date )
		{
			// Samples the calendar on a three-pixel grid and hit-tests each point, returning a
			// point two pixels inside the first one found on the wanted day.
			for ( int y = 0; y < calendar.Height; y += 3 )
			{
				for ( int x = 0; x < calendar.Width; x += 3 )
				{
					MonthCalendar.HitTestInfo info = calendar.HitTest( x, y );

					if ( MonthCalendar.HitArea.Date == info.HitArea && date == info.Time.Date )
						return new Point( x + 2, y + 2 );
				}
			}

			throw new ArgumentException( "The calendar does not show " + date );
		}

		[Fact]
		public void TheButtonOfTheExampleDropsTheCalendarAndAClickedDayBecomesTheValue()
		{
			using ( ExampleForm form = Input.ShowExample( "Masked editors" ) )
			{
				EditorHostControl host = form.DateEditor;
				host.Value = new DateTime( 2025, 6, 10 );
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );

				UIElement button = MaskedEditTests.Find( host, typeof( DateTimeEditorDropDownButtonUIElement ) );
				Input.MouseDown( host, Input.Center( button.Rect ), MouseButtons.Left );
				Input.MouseUp( host, Input.Center( button.Rect ), MouseButtons.Left );
				// Lets the drop-down form show before the test asks whether it is dropped down.
				Application.DoEvents();
				Assert.True( editor.IsDroppedDown );

				MonthDropDown calendar = ShownCalendar();
				Assert.NotNull( calendar );
				// The calendar opens with its selection on the editor's current value.
				Assert.Equal( new DateTime( 2025, 6, 10 ), calendar.SelectionStart );

				// the real pointer and keyboard: the editor keeps the keyboard and Enter commits
				Point day = PointOfDate( calendar, new DateTime( 2025, 6, 18 ) );
				Input.LeftButton( calendar, day, true );
				Input.LeftButton( calendar, day, false );
				Assert.False( editor.IsDroppedDown );
				Assert.Null( ShownCalendar() );
				// Picking a day closes the calendar and sets the editor's value, but the host
				// keeps 10 June until the edit is committed.
				Assert.Equal( new DateTime( 2025, 6, 18 ), editor.Value );

				Input.Press( Keys.Enter );
				// A real key press goes through the message queue, so the test polls for up to a
				// second for the host's value to change.
				Assert.True( Input.WaitUntil( delegate { return null != host.Value && new DateTime( 2025, 6, 18 ) == (DateTime)host.Value; }, 1000 ) );
			}
		}

		[Fact]
		public void TheKeyboardDropsTheCalendarMovesTheDayAndEscapeClosesItUnchanged()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = DateHost( form, null, "en-US" );
				host.Value = new DateTime( 2025, 6, 10 );
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );

				Input.Key( host, Keys.Alt | Keys.Down );
				Application.DoEvents();
				Assert.True( editor.IsDroppedDown );
				// Escape closes only the calendar: edit mode and the value of 10 June stay.
				Input.Key( host, Keys.Escape );
				Assert.False( editor.IsDroppedDown );
				Assert.Null( ShownCalendar() );
				Assert.True( editor.IsInEditMode );
				Assert.Equal( new DateTime( 2025, 6, 10 ), editor.Value );

				Input.Key( host, Keys.F4 );
				Application.DoEvents();
				Assert.True( editor.IsDroppedDown );
				Input.Key( host, Keys.Right );
				Input.Key( host, Keys.Down );
				Input.Key( host, Keys.Enter );
				Assert.False( editor.IsDroppedDown );
				// Right adds one day and Down adds a week: 10 June gives 11 and then 18.
				Assert.Equal( new DateTime( 2025, 6, 18 ), editor.Value );

				// the real keyboard, with the host focused: the open calendar takes the keys that
				// the editor forwards, and a second Enter commits the day picked
				Input.Activate( form );
				Input.Press( Keys.F4 );
				Assert.True( Input.WaitUntil( delegate { return editor.IsDroppedDown; }, 1000 ) );
				Input.Press( Keys.Right );
				Input.Press( Keys.Enter );
				Assert.True( Input.WaitUntil( delegate { return ! editor.IsDroppedDown; }, 1000 ) );
				// Right moves the calendar from the 18th to the 19th, and the first Enter picks
				// that day without committing it.
				Assert.Equal( new DateTime( 2025, 6, 19 ), editor.Value );
				Input.Press( Keys.Enter );
				Assert.True( Input.WaitUntil( delegate { return null != host.Value && new DateTime( 2025, 6, 19 ) == (DateTime)host.Value; }, 1000 ) );
			}
		}

		#endregion Drop-down calendar

		#region Null

		[Fact]
		public void AnEmptyDateGivesNullWhenTheOwnerAllowsIt()
		{
			using ( Form form = new Form() )
			{
				EditorHostControl host = DateHost( form, null, "en-US" );
				host.Value = new DateTime( 2025, 6, 10 );
				// With Nullable off, an empty mask is invalid, so Enter leaves the host at 10
				// June.
				host.Owner.Nullable = DefaultableBoolean.False;
				DateTimeEditor editor = (DateTimeEditor)MaskedEditTests.Edit( form, host );

				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Shift | Keys.End );
				Input.Key( host, Keys.Delete );
				Assert.Equal( "__/__/____", editor.GetText( MaskMode.IncludeBoth ) );
				Assert.False( editor.IsValid );
				Input.Key( host, Keys.Enter );
				Assert.Equal( new DateTime( 2025, 6, 10 ), host.Value );

				host.Owner.Nullable = DefaultableBoolean.True;
				MaskedEditTests.Edit( form, host );
				Input.Key( host, Keys.Home );
				Input.Key( host, Keys.Shift | Keys.End );
				Input.Key( host, Keys.Delete );
				// With Nullable on, the same empty mask counts as valid, and Enter commits null to
				// the host.
				Assert.True( editor.IsValid );
				Input.Key( host, Keys.Enter );
				Assert.Null( host.Value );
			}
		}

		#endregion Null
	}
}
