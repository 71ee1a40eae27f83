using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Resources;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win
{
    #region class TimeZoneInfo

    ///<summary>
    /// Object representing the the TimeZone information. 
    /// Access this class through it's various properties to
    /// retrive all the required information.
    /// </summary>
    public class TimeZoneInfo : IComparable
    {
        #region Private Variables

        private System.TimeSpan utcOffset;
        private System.TimeSpan standardUtcOffset;
        private System.TimeSpan daylightUtcOffset;
        private string displayName;
        private string standardName;
        private string daylightName;
        private int index;
        private System.DateTime standardDate;
        private System.DateTime daylightDate;

        #endregion Private Variables

        /// <summary>
        /// Initializes a new TimeZoneInfo from time zone info values (the offsets in minutes), as Dump writes it.
        /// </summary>
        public TimeZoneInfo(int utcOffset, int standardUtcOffset, int daylightUtcOffset, string displayName, string standardName, string daylightName, DateTime standardDate, DateTime daylightDate, int index)
        {
            this.InitFrom(utcOffset, standardUtcOffset, daylightUtcOffset, displayName, standardName, daylightName, standardDate, daylightDate, index);
        }

        #region TimeZoneInfo Information

        /// <summary>
        /// Used in Bulk Copy Operations.
        /// </summary>
        /// <param name="timeZoneInfo"></param>
        public void InitFrom(TimeZoneInfo timeZoneInfo)
        {
            // Copies every field from the source, so a null source throws NullReferenceException
            // on the first line.
            this.utcOffset = timeZoneInfo.UtcOffset;
            this.standardUtcOffset = timeZoneInfo.StandardUtcOffset;
            this.daylightUtcOffset = timeZoneInfo.DaylightUtcOffset;
            this.displayName = timeZoneInfo.DisplayName;
            this.standardName = timeZoneInfo.StandardName;
            this.daylightName = timeZoneInfo.DaylightName;
            this.standardDate = timeZoneInfo.standardDate;
            this.daylightDate = timeZoneInfo.daylightDate;
            this.index = timeZoneInfo.index;
        }
        
        /// <summary>
        /// Initializes from time zone info values.
        /// </summary>
        public void InitFrom(int utcOffset, 
            int standardUtcOffset, 
            int daylightUtcOffset, 
            string displayName, 
            string standardName, 
            string daylightName, 
            DateTime standardDate, 
            DateTime daylightDate, 
            int index)
        {
            // The offsets arrive in minutes. For example, 330 becomes 5:30 and -300 becomes -5:00.
            this.utcOffset = new TimeSpan(0, utcOffset, 0);
            this.standardUtcOffset = new TimeSpan(0, standardUtcOffset, 0);
            this.daylightUtcOffset = new TimeSpan(0, daylightUtcOffset, 0);
            this.displayName = displayName;
            this.standardName = standardName;
            this.daylightName = daylightName;
            this.standardDate = standardDate;
            this.daylightDate = daylightDate;
            this.index = index;
        }

        /// <summary>
        /// Returns the UTC offset. Number of hours we are ahead from UTC time right now.
        /// For example, if this is India's time, then UTC offset is 5.5 because India is 
        /// 5.5 hours ( 5 hours 30 minutes) ahead of UTC right now.
        /// </summary>
        public System.TimeSpan UtcOffset
        {
            get
            {
                return this.utcOffset;
            }
        }

        /// <summary>
        /// Returns the UTC offset during standard time. Number of hours we are ahead 
        /// from UTC time during standard time.
        /// For example, if this is India's time, then UTC offset is 5.5 because India is 
        /// 5.5 hours ( 5 hours 30 minutes) ahead of UTC during the standard time.
        /// </summary>
        public System.TimeSpan StandardUtcOffset
        {
            get
            {
                return this.standardUtcOffset;
            }
        }

        /// <summary>
        /// Returns the UTC offset during daylight time. Number of hours we are ahead 
        /// from UTC during daylight time.
        /// For example, if this is India's time, then UTC offset is 5.5 because India is 
        /// 5.5 hours ( 5 hours 30 minutes) ahead of UTC during the daylight time.
        /// </summary>
        public System.TimeSpan DaylightUtcOffset
        {
            get
            {
                return this.daylightUtcOffset;
            }
        }

        /// <summary>
        /// Display name of the TimeZoneInfo.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// Standard time name of the TimeZoneInfo.
        /// </summary>
        public string StandardName
        {
            get
            {
                return this.standardName;
            }
        }

        /// <summary>
        /// Daylight time name of the TimeZoneInfo.
        /// </summary>
        public string DaylightName
        {
            get
            {
                return this.daylightName;
            }
        }

        ///<summary>
        /// Index in the usabilities timezone list file file.
        /// This can be used to later load the zone info from
        /// the usabilities timezone list without having to 
        /// sort the zone info.
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
        }

        ///<summary>
        /// Returns the standared date of the current year for this timezone.
        ///</summary>
        ///<returns></returns>
        public System.DateTime StandardDate
        {
            get
            {
                return this.standardDate;
            }
        }

        /// <summary>
        /// Returns the daylight date of the current year for this timezone.
        /// </summary>
        /// <returns></returns>
        public System.DateTime DaylightDate
        {
            get
            {
                return this.daylightDate;
            }
        }

        /// <summary>
        /// Returns the _right_now_ time for this zone.If this is India's time, retutn the current India's time.
        /// </summary>
        public System.DateTime Now
        {
            get
            {
                // Rebuilding from Ticks drops the Utc kind that UtcNow carries. The shifted value
                // is then Unspecified rather than mislabelled as UTC.
                return new System.DateTime(System.DateTime.UtcNow.Add(this.UtcOffset).Ticks);
            }
        }

        /// <summary>
        /// Returns the date in this timezone.
        /// </summary>
        public System.DateTime Today
        {
            get
            {
                return this.Now.Date;
            }
        }
        #endregion TimeZoneInfo Information

        #region System.Object Overridden Methods

        ///<summary>
        /// Returns the string representation of the object.ie, the display name of this time zone.
        ///</summary>
        public override string ToString()
        {
            return this.displayName;
        }

        #endregion System.Object Overridden Methods

        #region Methods

        ///<summary>
		/// Returns the time converted to the local time zone.
        /// Example: if this is India's timezone, we will convert
        /// the given time from the India time to local time.
		///</summary>
		public System.DateTime ToLocalTime( System.DateTime time )
		{
			// The local offset in effect today is added, then this zone's offset is subtracted.
			// With local at -5:00 and this zone at +5:30, 12:00 becomes 01:30.
			return time.Add( System.TimeZone.CurrentTimeZone.GetUtcOffset( System.DateTime.Today ) ).Subtract( this.UtcOffset );
		}

        
        /// <summary>
        /// Returns true if the given time value is daylight saving time, false otherwise.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool IsDaylightSavingTime(System.DateTime time)
        {
            // MinValue in either date means the zone has no transition, so it never observes
            // daylight time. Equal dates also give false, below.
            if (   this.DaylightDate == System.DateTime.MinValue 
                || this.StandardDate == System.DateTime.MinValue)
                return false;

            // Here daylight time starts earlier in the year, so daylight time is the half-open
            // range [DaylightDate, StandardDate).
            if (this.StandardDate > this.DaylightDate)
            {
                if (      time >= this.DaylightDate
                    &&    time < this.StandardDate)
                    return true;
                else
                    return false;
            }
            else if (this.StandardDate < this.DaylightDate)
            {
                // Here standard time starts earlier in the year than daylight time, so daylight
                // time is everything outside [StandardDate, DaylightDate). That range wraps across
                // both ends of the year.
                if (      time >= this.StandardDate
                    &&    time < this.DaylightDate)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        #endregion Methods

        #region Internal Methods

        /// <summary>
        /// Returns the date in the current year for the given occurrence of a day of week
        /// within a month, at the given time of day.
        /// </summary>
        /// <param name="month"></param>
        /// <param name="dayOfWeek"></param>
        /// <param name="occurrence"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="millisecond"></param>
        /// <returns></returns>
        internal DateTime GetDateFromDayInMonthFormatInfo(
            short   month,
            short   dayOfWeek,
            short   occurrence,
            short   hour,
            short   minute,
            short   second,
            short   millisecond)
        {
            // Any out-of-range part gives MinValue. That is the value IsDaylightSavingTime treats
            // as having no transition.
            if (    month < 1  || month > 12
                ||  dayOfWeek < 0 || dayOfWeek > 6
                ||  hour < 0 || hour > 24
                ||  minute < 0 || minute > 59
                ||  second < 0 || second > 59
                ||  millisecond < 0 || millisecond > 999
                )
                return DateTime.MinValue;

            // We can only have at max 5 occurances irrespective of month.
            //
            occurrence = (short)Math.Min(occurrence, (short)5);

            // The year comes from the local date at the time of the call, so the result always
            // falls in the current year. It changes once the year rolls over.
            DateTime dateTime = DateTime.Today;
            int year = dateTime.Year;

            DayOfWeek currentDayOfWeek = (DayOfWeek)dayOfWeek;

            // The date of the fixed month.
            //
            DateTime dateTimeForFixedMonth = new DateTime(
                year, month, 1, hour, minute, second );

            int days;

            // Find the first day in that month, that matches the 
            // requested day of week.
            //
            for (days=1; days<=7; ++days)
            {
                if (dateTimeForFixedMonth.DayOfWeek == currentDayOfWeek)
                    break;

                dateTimeForFixedMonth = dateTimeForFixedMonth.AddDays(1);
            }

            // If the occurrence required is 1, just return the date.
            //
            if (occurrence == 1)
                return dateTimeForFixedMonth;

            // An occurrence of 0 or below also yields the first match, because the loop below
            // starts at 2.
            int occur;
            // Add a week for each further occurrence.
            //
            for (occur=2; occur<=occurrence; ++occur)
            {
                // Occurrence 5 adds 28 days. If the first match is the 3rd of a 30-day month, that
                // lands on the 1st of the next month. The month check below then steps back to the
                // 24th, so 5 means the last match.
                dateTimeForFixedMonth = dateTimeForFixedMonth.AddDays(7);
            }

            //Check if this crosses the month month.
            //if yes go back one step.
            //
            if ((short)dateTimeForFixedMonth.Month != month)
                dateTimeForFixedMonth = dateTimeForFixedMonth.AddDays(-7);

            return dateTimeForFixedMonth;
        }

        #endregion Internal Methods

        #region DEBUG Methods

        /// <summary>
        /// Creates a string equivalent to an array list object with one object that corresponds
        /// to this TimeZoneInfo.
        /// dont call these methods in product test cases.
        /// </summary>
        /// <returns></returns>
        internal string Dump(string arrayListVariableName)
        {
            // Builds one C# statement that recreates this zone through the minutes-based
            // constructor.
            StringBuilder sb = new StringBuilder(256);

            // With a null or empty variable name, the bare constructor expression is written with
            // no .Add( wrapper. The matching close below is skipped too.
            if (null != arrayListVariableName && 0 < arrayListVariableName.Length)
            {
                sb.Append(arrayListVariableName + ".Add( ");
            }
            
            sb.Append("new TimeZoneInfo( ");

            // TotalMinutes matches the minute units of the constructor parameters. For example, a
            // 5:30 offset is written as 330.
            sb.Append(this.UtcOffset.TotalMinutes);
            sb.Append(", ");
            sb.Append(this.StandardUtcOffset.TotalMinutes);
            sb.Append(", ");
            sb.Append(this.DaylightUtcOffset.TotalMinutes);
            sb.Append(", ");
            sb.Append('"');
            sb.Append(this.DisplayName);
            sb.Append('"');
            sb.Append(", ");
            sb.Append('"');
            sb.Append(this.StandardName);
            sb.Append('"');
            sb.Append(", ");
            sb.Append('"');
            sb.Append(this.DaylightName);
            sb.Append('"');
            sb.Append(", ");

            // Each date is written as a seven-argument DateTime constructor, with milliseconds
            // last.
            sb.Append("new DateTime( ");
            sb.Append(this.StandardDate.Year.ToString() + ", ");
            sb.Append(this.StandardDate.Month.ToString() + ", ");
            sb.Append(this.StandardDate.Day.ToString() + ", ");
            sb.Append(this.StandardDate.Hour.ToString() + ", ");
            sb.Append(this.StandardDate.Minute.ToString() + ", ");
            sb.Append(this.StandardDate.Second.ToString() + ", ");
            sb.Append(this.StandardDate.Millisecond.ToString() + " ), ");

            sb.Append("new DateTime( ");
            sb.Append(this.DaylightDate.Year.ToString() + ", ");
            sb.Append(this.DaylightDate.Month.ToString() + ", ");
            sb.Append(this.DaylightDate.Day.ToString() + ", ");
            sb.Append(this.DaylightDate.Hour.ToString() + ", ");
            sb.Append(this.DaylightDate.Minute.ToString() + ", ");
            sb.Append(this.DaylightDate.Second.ToString() + ", ");
            sb.Append(this.DaylightDate.Millisecond.ToString() + " ), ");
      
            sb.Append(this.Index);
            sb.Append(" )");

            // Closes the .Add( opened above, under the same condition.
            if (null != arrayListVariableName && 0 < arrayListVariableName.Length)
            {
                sb.Append(" )"); // end of arraylist add
            }
            sb.Append(";");   // end of current statement..

            // Add a new line character for readibility.
            //
            sb.Append("\r\n");

            return sb.ToString();
        }

        #endregion DEBUG Methods

        #region IComparable Interface Implementation

        int IComparable.CompareTo(object obj)
        {
            // Null or any other type compares as equal rather than throwing.
            if (!(obj is TimeZoneInfo))
                return 0;

            TimeZoneInfo tzo = obj as TimeZoneInfo;

            // Offsets are compared in whole minutes. Zones with the same offset sort by display
            // name, using the culture-sensitive string CompareTo.
            if (tzo.UtcOffset.TotalMinutes == this.UtcOffset.TotalMinutes)
                return this.DisplayName.CompareTo(tzo.DisplayName);
            
            // When the offsets differ, the order falls to Index, so zones with different offsets
            // keep the order of their Index values. Equal indices compare as 0.
            if (this.Index == tzo.Index)
                return 0;
            else if (this.Index < tzo.Index)
                return -1;
            else
                return 1;
        }

        #endregion IComparable Interface Implementation
    }
    #endregion class TimeZoneInfo
}
