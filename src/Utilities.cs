namespace Infragistics.Win
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	/// <summary>
	/// Helpers the library's elements and controls share: brushes, pens and timers,
	/// screens, forms and message filters, and a few text and colour conversions.
	/// </summary>
	public sealed class Utilities
	{
		/// <summary>
		/// Only static members are used, so the class is never instantiated.
		/// </summary>
		private Utilities()
		{
		}

		#region Brushes, pens and colours

		/// <summary>
		/// Creates a solid brush of the colour (a system colour is taken by its current value).
		/// </summary>
		public static SolidBrush CreateSolidBrush( Color color )
		{
			return new SolidBrush( Utilities.GetNonSystemColor( color ) );
		}

		/// <summary>
		/// Creates a pen of the colour, one pixel wide.
		/// </summary>
		public static Pen CreatePen( Color color )
		{
			return Utilities.CreatePen( color, 1f );
		}

		/// <summary>
		/// Creates a pen of the colour and width.
		/// </summary>
		public static Pen CreatePen( Color color, float width )
		{
			return new Pen( Utilities.GetNonSystemColor( color ), width );
		}

		/// <summary>
		/// Returns a system colour as the plain colour of its current value, so that it
		/// can be blended and compared; other colours are returned as they are.
		/// </summary>
		public static Color GetNonSystemColor( Color color )
		{
			// FromArgb(ToArgb()) copies the value at the time of the call. A brush or pen made
			// from it does not follow later changes to the system colour.
			if ( color.IsSystemColor )
				return Color.FromArgb( color.ToArgb() );

			return color;
		}

		/// <summary>
		/// Returns true if the two values of an enum are equal.
		/// </summary>
		public static bool EnumValuesAreEqual( EmbeddableElementDisplayStyle value1, EmbeddableElementDisplayStyle value2 )
		{
			return value1 == value2;
		}

		#endregion // Brushes, pens and colours

		#region Graphics and screens

		/// <summary>
		/// Copies the area of the source graphics to the destination point of the
		/// destination graphics. Both must be device contexts of Windows; elsewhere there
		/// is nothing to copy from and the destination is left as it is.
		/// </summary>
		public static void CopyGraphics( Graphics destination, Point destinationPoint, Graphics source, Rectangle sourceRect )
		{
			// GetHdc and BitBlt exist only on Windows. Elsewhere the call does nothing at all.
			if ( !NativeWindowMethods.IsWindows )
				return;

			// Each GetHdc must be matched by ReleaseHdc, or the Graphics cannot be drawn on again.
			// The destination context is taken first and released last. The nested finally blocks
			// release both contexts even if the second GetHdc or the copy throws.
			IntPtr destinationDC = destination.GetHdc();

			try
			{
				IntPtr sourceDC = source.GetHdc();

				try
				{
					// The copy is pixel for pixel at the source size, with no scaling.
					NativeWindowMethods.BitBltApi( destinationDC, destinationPoint.X, destinationPoint.Y,
						sourceRect.Width, sourceRect.Height, sourceDC, sourceRect.X, sourceRect.Y, NativeWindowMethods.SRCCOPY );
				}
				finally
				{
					source.ReleaseHdc( sourceDC );
				}
			}
			finally
			{
				destination.ReleaseHdc( destinationDC );
			}
		}

		/// <summary>
		/// Returns a bitmap of the area of the screen.
		/// </summary>
		public static Bitmap CaptureScreen( Rectangle screenRect )
		{
			// Bitmap throws for a zero or negative size, so an empty rectangle yields a 1 x 1
			// bitmap. The caller owns the bitmap and disposes it.
			Bitmap bitmap = new Bitmap( Math.Max( 1, screenRect.Width ), Math.Max( 1, screenRect.Height ), PixelFormat.Format32bppArgb );

			using ( Graphics g = Graphics.FromImage( bitmap ) )
			{
				g.CopyFromScreen( screenRect.Location, Point.Empty, screenRect.Size );
			}

			return bitmap;
		}

		/// <summary>
		/// Returns the screen that holds the largest part of the rectangle.
		/// </summary>
		public static Screen ScreenFromRectangle( Rectangle rect )
		{
			return Screen.FromRectangle( rect );
		}

		#endregion // Graphics and screens

		#region Timers and message filters

		/// <summary>
		/// Creates a timer of the user interface thread.
		/// </summary>
		public static Timer CreateTimer()
		{
			return new Timer();
		}

		/// <summary>
		/// Creates a timer of the user interface thread that the container disposes.
		/// </summary>
		public static Timer CreateTimer( IContainer container )
		{
			// With no container, the timer belongs to the caller, who must dispose it.
			return null != container ? new Timer( container ) : new Timer();
		}

		/// <summary>
		/// Adds a filter of the application's messages.
		/// </summary>
		public static void AddMessageFilter( IMessageFilter filter )
		{
			Application.AddMessageFilter( filter );
		}

		/// <summary>
		/// Removes a filter of the application's messages.
		/// </summary>
		public static void RemoveMessageFilter( IMessageFilter filter )
		{
			Application.RemoveMessageFilter( filter );
		}

		#endregion // Timers and message filters

		#region Forms

		/// <summary>
		/// Returns true if the control is on the active form (or on its active MDI child).
		/// </summary>
		public static bool IsControlOnActiveForm( Control control )
		{
			Form activeForm = Form.ActiveForm;

			// A null control, or having no active form in the application, both give false.
			if ( null == control || null == activeForm )
				return false;

			Form form = control.FindForm();

			// Only the active form's own active MDI child counts.
			return null != form && ( form == activeForm || form == activeForm.ActiveMdiChild );
		}

		/// <summary>
		/// Returns true if the active form is the control's form, or owns it or is owned
		/// by it.
		/// </summary>
		public static bool IsActiveFormRelated( Control control )
		{
			Form activeForm = Form.ActiveForm;

			if ( null == control || null == activeForm )
				return false;

			Form form = control as Form;
			if ( null == form )
				form = control.FindForm();

			if ( null == form )
				return false;

			// True if the control's form is the active form, or owns it through any number of
			// Owner links.
			for ( Form f = activeForm; null != f; f = f.Owner )
			{
				if ( f == form )
					return true;
			}

			// True if the active form owns the control's form through any number of Owner links.
			for ( Form f = form; null != f; f = f.Owner )
			{
				if ( f == activeForm )
					return true;
			}

			return false;
		}

		#endregion // Forms

		#region Text

		/// <summary>
		/// Returns the text up to its first line break.
		/// </summary>
		public static string GetFirstLineOfString( string text )
		{
			if ( null == text )
				return null;

			// Either break character ends the line: "a\r\nb" gives "a", and "\nb" gives an empty
			// string.
			int index = text.IndexOfAny( new char[] { '\r', '\n' } );

			return index < 0 ? text : text.Substring( 0, index );
		}

		/// <summary>
		/// Removes the mnemonic ampersands of a text ("&amp;&amp;" stands for one ampersand).
		/// </summary>
		public static string StripMnemonics( string text )
		{
			// A text without an ampersand is returned as the same instance.
			if ( null == text || text.IndexOf( '&' ) < 0 )
				return text;

			System.Text.StringBuilder sb = new System.Text.StringBuilder( text.Length );

			for ( int i = 0; i < text.Length; i++ )
			{
				if ( text[i] == '&' )
				{
					// "&&" gives one "&", and a lone "&" is dropped, even a trailing one. "&Save
					// && Exit" gives "Save & Exit", and "&&&x" gives "&x".
					if ( i + 1 < text.Length && text[i + 1] == '&' )
					{
						sb.Append( '&' );
						i++;
					}

					continue;
				}

				sb.Append( text[i] );
			}

			return sb.ToString();
		}

		#endregion // Text

		#region Time zones

		/// <summary>
		/// Returns the time zones of the system as <see cref="TimeZoneInfo"/> objects, ordered by
		/// their standard offset from UTC and then by name; the <see cref="TimeZoneInfo.Index"/>
		/// of each is its position in the list.
		/// </summary>
		/// <remarks>
		/// <p class="body">The zones come from <see cref="System.TimeZoneInfo.GetSystemTimeZones"/>. A
		/// display name that does not begin with its offset, as the zone names of Mono's zone data
		/// don't, is given one in the form "(UTC+01:00) Europe/Berlin". The standard and daylight
		/// dates are the dates of the current year on which daylight saving time ends and begins;
		/// they are DateTime.MinValue for a zone that has none in the current year.</p>
		/// </remarks>
		public static ArrayList GetTimeZones()
		{
			ArrayList sortedZones = new ArrayList();

			foreach ( System.TimeZoneInfo zone in System.TimeZoneInfo.GetSystemTimeZones() )
			{
				string displayName = zone.DisplayName;

				// The sign comes from the whole offset, and the magnitudes come from its parts. An
				// offset of -3:30 has Hours -3 and Minutes -30, so it gives "(UTC-03:30) "
				// followed by the zone id.
				if ( null == displayName || !displayName.StartsWith( "(" ) )
					displayName = string.Format( "(UTC{0}{1:00}:{2:00}) {3}", zone.BaseUtcOffset < TimeSpan.Zero ? "-" : "+",
						Math.Abs( zone.BaseUtcOffset.Hours ), Math.Abs( zone.BaseUtcOffset.Minutes ), zone.Id );

				// The zone is paired with its display name because the name may have been built
				// above, and the comparer orders by it.
				sortedZones.Add( new object[] { zone, displayName } );
			}

			sortedZones.Sort( new TimeZoneComparer() );

			ArrayList timeZones = new ArrayList( sortedZones.Count );
			// The day is read once, so every zone is worked out for the same year.
			DateTime today = DateTime.Today;

			foreach ( object[] entry in sortedZones )
			{
				System.TimeZoneInfo zone = (System.TimeZoneInfo)entry[0];

				// The transition dates are worked out by the zone's own helper, so the zone is
				// created first and given its values once they are known.
				//
				TimeZoneInfo timeZone = new TimeZoneInfo( 0, 0, 0, null, null, null, DateTime.MinValue, DateTime.MinValue, timeZones.Count );

				// The dates of the current year on which daylight saving time begins and ends. A
				// rule may cover a run of years (Windows' zone data) or one period from a transition
				// to the next (Mono's): a transition counts in the rule whose dates hold it.
				//
				DateTime standardDate = DateTime.MinValue;
				DateTime daylightDate = DateTime.MinValue;
				TimeSpan daylightDelta = TimeSpan.Zero;

				foreach ( System.TimeZoneInfo.AdjustmentRule rule in zone.GetAdjustmentRules() )
				{
					// A rule with no daylight delta, or one that does not touch the current year,
					// adds no transitions.
					if ( rule.DaylightDelta == TimeSpan.Zero || rule.DateStart.Year > today.Year || rule.DateEnd.Year < today.Year )
						continue;

					DateTime start = Utilities.GetTransitionDate( timeZone, rule.DaylightTransitionStart, today.Year );
					DateTime end = Utilities.GetTransitionDate( timeZone, rule.DaylightTransitionEnd, today.Year );

					// The first rule whose dates hold the transition wins. The delta is taken from
					// the same rule as the start date.
					if ( DateTime.MinValue == daylightDate && start.Date >= rule.DateStart.Date && start.Date <= rule.DateEnd.Date )
					{
						daylightDate = start;
						daylightDelta = rule.DaylightDelta;
					}

					if ( DateTime.MinValue == standardDate && end.Date >= rule.DateStart.Date && end.Date <= rule.DateEnd.Date )
						standardDate = end;
				}

				// The current offset is read at the current UTC instant, so during daylight time
				// it differs from the base offset. For example, a base of +60 minutes with a delta
				// of 60 gives a daylight offset of 120.
				timeZone.InitFrom( (int)zone.GetUtcOffset( DateTime.UtcNow ).TotalMinutes,
					(int)zone.BaseUtcOffset.TotalMinutes,
					(int)( zone.BaseUtcOffset + daylightDelta ).TotalMinutes,
					(string)entry[1],
					zone.StandardName,
					zone.DaylightName,
					standardDate,
					daylightDate,
					timeZones.Count );

				timeZones.Add( timeZone );
			}

			return timeZones;
		}

		// Returns the date of the year on which the transition takes place.
		//
		private static DateTime GetTransitionDate( TimeZoneInfo timeZone, System.TimeZoneInfo.TransitionTime transition, int year )
		{
			DateTime timeOfDay = transition.TimeOfDay;

			if ( transition.IsFixedDateRule )
			{
				// A fixed day past the month's end is clamped. Day 31 in a 30-day month gives 30,
				// and February 29 gives 28 in a non-leap year.
				int day = Math.Min( transition.Day, DateTime.DaysInMonth( year, transition.Month ) );

				// Only the clock part of TimeOfDay is used; its date part is ignored.
				return new DateTime( year, transition.Month, day, timeOfDay.Hour, timeOfDay.Minute, timeOfDay.Second, timeOfDay.Millisecond );
			}

			return timeZone.GetDateFromDayInMonthFormatInfo( (short)transition.Month, (short)transition.DayOfWeek, (short)transition.Week,
				(short)timeOfDay.Hour, (short)timeOfDay.Minute, (short)timeOfDay.Second, (short)timeOfDay.Millisecond );
		}

		// Orders the zones (with their display names) by standard offset, then by display name.
		//
		private class TimeZoneComparer : IComparer
		{
			public int Compare( object x, object y )
			{
				object[] entry1 = (object[])x;
				object[] entry2 = (object[])y;

				// Base offsets are compared first. Ties are broken by a current-culture comparison
				// of the display names.
				int result = ( (System.TimeZoneInfo)entry1[0] ).BaseUtcOffset.CompareTo( ( (System.TimeZoneInfo)entry2[0] ).BaseUtcOffset );

				return 0 != result ? result : ( (string)entry1[1] ).CompareTo( (string)entry2[1] );
			}
		}

		#endregion // Time zones
	}
}
