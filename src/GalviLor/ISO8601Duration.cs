/*
 * Holds a duration as seven optional double components, where NaN (NoValue) marks a component that
 * was not given. Either the six year-to-second components or the weeks component is set, never
 * both: the six-argument constructor leaves weeks as NaN, the weeks constructor leaves the rest as
 * NaN, and each static From method fills one component through one of them. Equality compares
 * components one by one and treats two NaNs as equal. ToString and GetHashCode both go through
 * ISO8601DurationFormat.
 */
using System;

namespace GalviLor
{
    /// <summary>
    /// Utility class for working with ISO8601 duration strings (http://tools.ietf.org/html/rfc2445#section-4.3.6),
    /// eg. "P1Y2M3DT12H13M14.5S".
    /// </summary>
    public class ISO8601Duration
    {
        /// <summary>
        /// Marks an absent component; test it with double.IsNaN, because NaN == NaN is false.
        /// </summary>
        public const double NoValue = double.NaN;
 
        double _years;
        double _months;
        double _days;
        double _hours;
        double _minutes;
        double _seconds;
        double _weeks;

        public static ISO8601Duration FromYears(double years)
        {
            return new ISO8601Duration(years, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
        }

        public static ISO8601Duration FromMonths(double months)
        {
            return new ISO8601Duration(double.NaN, months, double.NaN, double.NaN, double.NaN, double.NaN);
        }

        public static ISO8601Duration FromDays(double days)
        {
            return new ISO8601Duration(double.NaN, double.NaN, days, double.NaN, double.NaN, double.NaN);
        } 

        public static ISO8601Duration FromHours(double hours)
        {
            return new ISO8601Duration(double.NaN, double.NaN, double.NaN, hours, double.NaN, double.NaN);
        }

        public static ISO8601Duration FromMinutes(double minutes)
        {
            return new ISO8601Duration(double.NaN, double.NaN, double.NaN, double.NaN, minutes, double.NaN);
        }

        public static ISO8601Duration FromSeconds(double seconds)
        {
            return new ISO8601Duration(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, seconds);
        }

        public static ISO8601Duration FromWeeks(double weeks)
        {
            return new ISO8601Duration(weeks);
        }

        public ISO8601Duration(double years, double months, double days, double hours, double minutes, double seconds)
        {
            // Only the all-NaN case is rejected. Zero counts as a value, so new ISO8601Duration(0,
            // NaN, NaN, NaN, NaN, NaN) is accepted, and IsEmpty then reports it as empty.
            if(double.IsNaN(years) && double.IsNaN(months) && double.IsNaN(days) 
                && double.IsNaN(hours) && double.IsNaN(minutes) && double.IsNaN(seconds))
                throw new ArgumentException("At least one duration components must have a value.");

            // NaN compares false against 0, so absent components pass this check. Only given
            // negatives fail, for example days = -1.
            if (years < 0 || months < 0 || days < 0 || hours < 0 || minutes < 0 || seconds < 0)
                throw new ArgumentException("All duration components must be non-negative floating point values.");

            _years = years;
            _months = months;
            _days = days;
            _hours = hours;
            _minutes = minutes;
            _seconds = seconds;
            _weeks = NoValue;
        }

        public ISO8601Duration(double weeks)
        {
            if (double.IsNaN(weeks))
                throw new ArgumentException("At least one duration components must have a value.");
            if (weeks < 0)
                throw new ArgumentException("All duration components must be non-negative floating point values.");
            _years = NoValue;
            _months = NoValue;
            _days = NoValue;
            _hours = NoValue;
            _minutes = NoValue;
            _seconds = NoValue;
            _weeks = weeks;

        }
        public double Years { get { return _years; } }

        public double Months { get { return _months; } }

        public double Days { get { return _days; } }

        public double Hours { get { return _hours; } }

        public double Minutes { get { return _minutes; } }

        public double Seconds { get { return _seconds; } }

        public double Weeks { get { return _weeks; } }

        /// <summary>
        /// True when each component is either absent or exactly zero. FromDays(0) and FromWeeks(0)
        /// are both empty, yet they are not Equal, because ComponentEquals tells absent apart from
        /// zero.
        /// </summary>
        public bool IsEmpty { get { 
            return (double.IsNaN(_years) || _years == 0) 
                && (double.IsNaN(_months) || _months == 0) 
                && (double.IsNaN(_days) || _days == 0) 
                && (double.IsNaN(_hours) || _hours == 0) 
                && (double.IsNaN(_minutes) || _minutes == 0) 
                && (double.IsNaN(_seconds) || _seconds == 0) 
                && (double.IsNaN(_weeks) || _weeks == 0); } }

        public override int GetHashCode()
        {
            // Hashes the formatted text, which is built from the same seven components that Equals
            // compares.
            return "ISO8601Duration".GetHashCode() ^ ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            ISO8601Duration id = obj as ISO8601Duration;
            if (id == null) return false;
            return 
                ComponentEquals(_years, id._years)
                && ComponentEquals(_months, id._months)
                && ComponentEquals(_days, id._days)
                && ComponentEquals(_hours, id._hours)
                && ComponentEquals(_minutes, id._minutes)
                && ComponentEquals(_seconds, id._seconds)
                && ComponentEquals(_weeks, id._weeks);
        }

        /// <summary>
        /// Plain == would make two absent components unequal, since NaN == NaN is false. Here NaN
        /// acts as a distinct absent value that matches only itself.
        /// </summary>
        bool ComponentEquals(double c1, double c2)
        {
            if (double.IsNaN(c1) && double.IsNaN(c2)) return true;
            if (double.IsNaN(c1) && !double.IsNaN(c2)) return false;
            if (!double.IsNaN(c1) && double.IsNaN(c2)) return false;
            return c1 == c2;
        }

        public override string ToString()
        {
            return GalviLor.ISO8601DurationFormat.ToString(this);
        }
    }
}
