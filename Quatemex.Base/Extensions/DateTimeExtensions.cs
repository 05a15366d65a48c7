namespace Quatemex.Base.Extensions {

    using System;
    using System.Globalization;

    public static class DateTimeExtensions {

        public static DateTime NextWorkDay(this DateTime date) {
            var day = date;

            // Saturday and Sunday are the only non-working days here; public holidays are not
            // considered. A working date is returned unchanged.
            while (!day.IsWorkingDay()) {
                day = day.AddDays(1);
            }

            return day;
        }

        public static bool IsWorkingDay(this DateTime date) => date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;

        /// <summary>
        /// Compares against UtcNow only for UTC values; Local and Unspecified are both compared
        /// with local time.
        /// </summary>
        public static TimeSpan Elapsed(this DateTime datetime) {
            return datetime.Kind == DateTimeKind.Utc
                ? DateTime.UtcNow - datetime
                : DateTime.Now - datetime;
        }

        /// <summary>
        /// Returns the week number of the year for the given date
        /// </summary>
        /// <param name="datetime">DateTime value</param>
        /// <param name="weekrule">The CalendarWeekRule</param>
        /// <param name="firstDayOfWeek">The Week starting day</param>
        /// <returns>Week of the year</returns>
        public static int WeekOfYear(this DateTime datetime, CalendarWeekRule weekrule, DayOfWeek firstDayOfWeek) {
            // Uses the current culture's calendar, so the result can differ between cultures.
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(datetime, weekrule, firstDayOfWeek);
        }

        /// <summary>
        /// Returns the week number of the year for the given date
        /// </summary>
        /// <param name="datetime">DateTime value</param>
        /// <param name="firstDayOfWeek">The Week starting day</param>
        /// <returns>Week of the year</returns>
        public static int WeekOfYear(this DateTime datetime, DayOfWeek firstDayOfWeek) {
            // A new DateTimeFormatInfo carries the invariant culture's defaults, not the current
            // culture's week rule.
            var currentDateTimeFormat = new DateTimeFormatInfo();
            var rule = currentDateTimeFormat.CalendarWeekRule;

            return WeekOfYear(datetime, rule, firstDayOfWeek);
        }

        /// <summary>
        /// Returns the week number of the year for the given date
        /// </summary>
        /// <param name="datetime">DateTime value</param>
        /// <param name="weekrule">The CalendarWeekRule</param>
        /// <returns>Week of the year</returns>
        public static int WeekOfYear(this DateTime datetime, CalendarWeekRule weekrule) {
            // First day of week comes from the invariant defaults, which is Sunday, not from the
            // current culture.
            var currentDateTimeFormat = new DateTimeFormatInfo();
            var firstDayOfWeek = currentDateTimeFormat.FirstDayOfWeek;

            return WeekOfYear(datetime, weekrule, firstDayOfWeek);
        }

        /// <summary>
        /// Returns the week number of the year for the given date
        /// </summary>
        /// <param name="datetime">DateTime value</param>
        /// <returns>Week of the year</returns>
        public static int WeekOfYear(this DateTime datetime) {
            var currentDateTimeFormat = new DateTimeFormatInfo();
            var rule = currentDateTimeFormat.CalendarWeekRule;
            var firstDayOfWeek = currentDateTimeFormat.FirstDayOfWeek;

            return WeekOfYear(datetime, rule, firstDayOfWeek);
        }

        /// <summary>
        /// Gets the week of year. Week starting day is Monday
        /// </summary>
        public static int WeekOfYearIso8601(this DateTime date) {
            var thursdayDate = date;

            // The invariant calendar, so the weekday does not depend on culture.
            var calendar = CultureInfo.InvariantCulture.Calendar;
            var dayOfWeekNumber = calendar.GetDayOfWeek(date);

            // Make sure we are using the "Iso 8601-compliant" week number definition
            if (dayOfWeekNumber >= DayOfWeek.Monday && dayOfWeekNumber <= DayOfWeek.Wednesday) {
                thursdayDate = date.AddDays(3);
            }

            // The week number defined in the Iso8601-standard
            var weekNumber = thursdayDate.WeekOfYear(CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            return weekNumber;
        }

        public static DateTime RoundUp(this DateTime dateTime, TimeSpan timeSpan) {
            // Rounds up to the next multiple of the span, e.g. 10:07 with 15 minutes gives 10:15.
            // Kind is dropped and becomes Unspecified, and a zero span divides by zero.
            return new DateTime((dateTime.Ticks + timeSpan.Ticks - 1) / timeSpan.Ticks * timeSpan.Ticks);
        }

        public static TimeSpan RoundUp(this TimeSpan timeSpan, int precision) {
            // precision is the count of fractional second digits kept out of 7 tick digits, e.g. 3
            // gives units of 10,000 ticks, one millisecond.
            var precisionPow = (int)Math.Pow(10, 7 - precision);

            // Rounds up to the next multiple of the unit.
            return new TimeSpan((long)Math.Ceiling(timeSpan.Ticks * 1.0 / precisionPow) * precisionPow);
        }
    }
}
