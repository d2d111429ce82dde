using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace GalviLor
{
    /// <summary>
    /// Utility class for working with ISO8601 date / time strings.
    /// The minimum range is supported, see http://www.w3.org/TR/NOTE-datetime
    /// </summary>
    public static class ISO8601DateFormat
    {
        /// <summary>
        /// Groups: 1-3 date, 4-7 hour, minute, second and fraction, 8 the Z, 9-11 offset sign,
        /// hours and minutes. Separators are optional, so both 20240105T1030Z and 2024-01-05T10:30Z
        /// match.
        /// </summary>
        private static readonly Regex Pattern = new Regex(@"^([0-9]{4})-?([0-9]{2})-?([0-9]{2})(?:T([0-9]{2})(?::?([0-9]{2})(?::?([0-9]{2})(?:(?:\.|,)([0-9]+))?)?)?)?(?:(Z)|(?:(\+|-)([0-9]{2})(?::?([0-9]{2}))?))?$", RegexOptions.CultureInvariant);

        /// <summary>
        /// Fixed Gregorian calendar so parsing and formatting do not depend on the current
        /// culture's calendar.
        /// </summary>
        private static readonly Calendar DefaultCalendar = new GregorianCalendar(GregorianCalendarTypes.USEnglish);

	    /// <summary>
	    /// Returns a DateTime of kind Utc. The offset in the text is subtracted, so 10:00+02:00
	    /// becomes 08:00 UTC.
	    /// </summary>
	    public static DateTime Parse(string s)
    	{
            if(s == null)
                throw new ArgumentNullException(nameof(s));

	        Match m = Pattern.Match(s);
            if (m.Success)
	        {
	            int offset;
	            if (m.Groups[8].Success) // The zulu indicator is that the timezone offset is 0
	            {
	                offset = 0;
	            }
                else if (m.Groups[9].Success) // +HH:MM, -HH:MM, +HH, -HH are the forms for timezone offset
	            {
	                // Offset is kept in seconds. For example -05:30 gives 5*3600 + 30*60 = 19800,
	                // then it is negated to -19800.
	                offset = int.Parse(m.Groups[10].Value) * 3600;
	                if (m.Groups[11].Success) // MM is optional
	                {
	                    offset += int.Parse(m.Groups[11].Value) * 60;
	                }
	                if (m.Groups[9].Value == "-") // Negate offset if it was specified as a negative timezone offset
	                {
	                    offset = -offset;
	                }
	            }
                else
	            {
	                // No timezone specified, use the base offset of the local machine time zone.
	                offset = (int) Math.Round(TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds, MidpointRounding.AwayFromZero);
	            }

	            int year = int.Parse(m.Groups[1].Value);
                int month = int.Parse(m.Groups[2].Value);
                int day = int.Parse(m.Groups[3].Value);

                int hours = 0;
                int minutes = 0;
                int seconds = 0;
                int milliseconds = 0;

                if (m.Groups[4].Success) // Hours are optional
	            {
	                hours = int.Parse(m.Groups[4].Value);
	            }
	            if (m.Groups[5].Success) // Minutes are optional
	            {
	                minutes = int.Parse(m.Groups[5].Value);
	            }
	            if (m.Groups[6].Success) // Seconds are optional
	            {
	                seconds = int.Parse(m.Groups[6].Value);
	            }
	            if (m.Groups[7].Success) // Milliseconds are optional
	            {
	                // The fraction digits are read as a decimal fraction, so ".5" gives 500 ms and
	                // ".1236" gives 124 ms. ".9995" rounds to 1000, which carries into the next
	                // second when added below.
	                milliseconds = (int) Math.Round(double.Parse("0." + m.Groups[7], CultureInfo.InvariantCulture)*1000, 0,
	                    MidpointRounding.AwayFromZero);
	            }

	            // Built as Utc first, then shifted by the offset. Building in local time would
	            // apply the zone twice.
	            DateTime dt = new DateTime(year, month, day, hours, minutes, seconds, 0, DefaultCalendar, DateTimeKind.Utc);
	            dt = DefaultCalendar.AddMilliseconds(dt, milliseconds);
				
				// The local default uses the base offset only, so daylight saving is ignored for
				// strings without a zone.
				dt = DefaultCalendar.AddSeconds(dt, -offset);
				
				return dt;
	        }
            throw new FormatException("'" + s + "' is not a valid ISO8601 timestamp.");
	    }

        /// <summary>
        /// Converts a DateTime DateTimeKind.Utc or DateTimeKind.Local into a string representation, e.g. 1985-04-12T23:20:50.52Z
        /// </summary>
        /// <param name="dt">DateTime in UTC or Local.</param>
        /// <returns>ISO8601 formatted date/time string.</returns>
        /// <exception cref="System.InvalidOperationException">This exception occurs when timestamps contain milliseconds outside the range 0-1000.</exception>
        public static string ToString(DateTime dt)
        {
            // Unspecified kind is treated like Utc and printed with a Z suffix without conversion.
            if (dt.Kind == DateTimeKind.Local)
                return ToString(dt, TimeZoneInfo.Local);

            return ToString(dt, TimeZoneInfo.Utc);
        }

        /// <summary>
        /// Converts the DateTime into a string representation, e.g. 1985-04-12T23:20:50.52Z, using the provided TimeZoneInfo timezone.
        /// If the provided DateTime is UTC, it will be converted to the timezone. If the provided DateTime is Local, and is in a different
        /// timezone, it will be converted to UTC before being converted to the provided timezone.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="timeZoneInfo"></param>
        /// <returns></returns>
        /// <exception cref="System.InvalidOperationException">This exception occurs when timestamps contain milliseconds outside the range 0-1000.</exception>
        /// <exception cref="System.ArgumentNullException">This exception occurs if the provided timeZoneInfo is null</exception>
        public static string ToString(DateTime dt, TimeZoneInfo timeZoneInfo)
        {
			if (timeZoneInfo == null)
                throw new ArgumentNullException(nameof(timeZoneInfo));
				
            // An Unspecified DateTime is never converted, whatever zone is passed.
            if (dt.Kind == DateTimeKind.Utc)
            {
                if (timeZoneInfo != TimeZoneInfo.Utc)
                    dt = TimeZoneInfo.ConvertTimeFromUtc(dt, timeZoneInfo);
            }
            else if (dt.Kind == DateTimeKind.Local && timeZoneInfo != TimeZoneInfo.Local)
                dt = TimeZoneInfo.ConvertTime(dt, timeZoneInfo);

            var year = DefaultCalendar.GetYear(dt);
            var month = DefaultCalendar.GetMonth(dt);
            var day = DefaultCalendar.GetDayOfMonth(dt);
            var hour = DefaultCalendar.GetHour(dt);
            var minute = DefaultCalendar.GetMinute(dt);
            var second = DefaultCalendar.GetSecond(dt);
            // Rounding can yield 1000, which is clamped to 999 below so the seconds field never
            // has to carry.
            var millisecond = (int)Math.Round(DefaultCalendar.GetMilliseconds(dt), 0, MidpointRounding.AwayFromZero);

            if (millisecond < 0 || millisecond > 1000)
                throw new InvalidOperationException("Milliseconds is out of range (" + millisecond + ").");
            if (millisecond == 1000)
                millisecond = 999;

            // Offset is taken at the converted time, so daylight saving for that moment is
            // included.
            var utcOffset = (int) Math.Round(timeZoneInfo.GetUtcOffset(dt).TotalSeconds, 0, MidpointRounding.AwayFromZero);
            string offset;
            if (utcOffset == 0)
            {
                // "UTC+00:00" can be shown as Z with no ambiguity
                offset = "Z";
            }
            else
            {
                // For example 19800 seconds gives 5 hours and 30 minutes, written as +0530 with no
                // colon.
                var totalSeconds = Math.Abs(utcOffset);
                var offsetHour = totalSeconds / 3600;
                var offsetMinute = (int) Math.Round(((double) totalSeconds % 3600) / 60, 0, MidpointRounding.AwayFromZero);

                offset = string.Format(CultureInfo.InvariantCulture, "{0}{1:D2}{2:D2}",
                    utcOffset > 0 ? "+" : "-", offsetHour, offsetMinute);
            }

            // Milliseconds are omitted when zero and otherwise always padded to three digits, e.g.
            // .520, never .52.
            return
                string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2}T{3:D2}:{4:D2}:{5:D2}{6}{7}",
                    year, month, day, hour, minute, second,
                    millisecond > 0 ? string.Format(CultureInfo.InvariantCulture, ".{0:D3}", millisecond) : "",
                    offset);
        }
    }
}
