using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace GalviLor
{
    public static class ISO8601DurationFormat
    {
        /// <summary>
        /// Groups are in integral/fraction pairs: 1-2 Y, 3-4 M, 5-6 D, 7-8 H, 9-10 M, 11-12 S. The
        /// T and the time part are optional together, so "P1D" and "P1DT" both match.
        /// </summary>
        private static readonly Regex DefaultPattern = new Regex(@"^P(?:([0-9]*)(?:(?:\.|,)([0-9]*))?Y)?(?:([0-9]*)(?:(?:\.|,)([0-9]*))?M)?(?:([0-9]*)(?:(?:\.|,)([0-9]*))?D)?(?:T(?:([0-9]*)(?:(?:\.|,)([0-9]*))?H)?(?:([0-9]*)(?:(?:\.|,)([0-9]*))?M)?(?:([0-9]*)(?:(?:\.|,)([0-9]*))?S)?)?$", RegexOptions.CultureInvariant);
        /// <summary>
        /// Matches only a lone weeks value such as P2W or P1,5W; weeks cannot be mixed with the
        /// other components.
        /// </summary>
        private static readonly Regex WeekPattern = new Regex(@"^P([0-9]*)(?:(?:\.|,)([0-9]*))?W$", RegexOptions.CultureInvariant);

        public static ISO8601Duration Parse(string s)
        {
            if(s == null)
                throw new ArgumentNullException(nameof(s));

            Match m = DefaultPattern.Match(s);

            if (m.Success)
            {
                var years = ToDouble(m.Groups[1].Value, m.Groups[2].Value);
                var months = ToDouble(m.Groups[3].Value, m.Groups[4].Value);
                var days = ToDouble(m.Groups[5].Value, m.Groups[6].Value);
                var hours = ToDouble(m.Groups[7].Value, m.Groups[8].Value);
                var minutes = ToDouble(m.Groups[9].Value, m.Groups[10].Value);
                var seconds = ToDouble(m.Groups[11].Value, m.Groups[12].Value);

                // Every group may be empty, so "P" and "PT" match the pattern yet carry no value.
                // They are rejected here with FormatException, before the constructor can throw
                // ArgumentException.
                if (double.IsNaN(years) && double.IsNaN(months) && double.IsNaN(days) && double.IsNaN(hours) && double.IsNaN(minutes) && double.IsNaN(seconds))
                    throw new FormatException("'" + s + "' is not a valid ISO8601 duration.");

                return new ISO8601Duration(years, months, days, hours, minutes, seconds);
            }
            else
            {
                m = WeekPattern.Match(s);

                double weeks = double.NaN;

                if(m.Success)
                {
                    weeks = ToDouble(m.Groups[1].Value, m.Groups[2].Value);
                }

                // "PW" matches the week pattern with both groups empty, which leaves weeks as NaN,
                // so it falls through to the FormatException.
                if(!double.IsNaN(weeks))
                    return new ISO8601Duration(weeks);

                throw new FormatException("'" + s + "' is not a valid ISO8601 duration.");
            }
        }

        public static string ToString(ISO8601Duration d)
        {
            if(d == null)
                throw new ArgumentNullException(nameof(d));

            var sb = new StringBuilder("P");

            // A NaN weeks value marks the six-component form; the W form is written only when
            // weeks is set.
            if (double.IsNaN(d.Weeks))
            {
                if (!double.IsNaN(d.Years))
                {
                    sb.Append(d.Years.ToString(CultureInfo.InvariantCulture));
                    sb.Append("Y");
                }

                if (!double.IsNaN(d.Months))
                {
                    sb.Append(d.Months.ToString(CultureInfo.InvariantCulture));
                    sb.Append("M");
                }

                if (!double.IsNaN(d.Days))
                {
                    sb.Append(d.Days.ToString(CultureInfo.InvariantCulture));
                    sb.Append("D");
                }

                // Load up the start of the time part of the duration (since all subsequent elements require it).
                sb.Append("T");

                // T has already been written unconditionally, so FromDays(3) formats as "P3DT".
                // The default pattern accepts a trailing T, so that text parses back.
                if (!double.IsNaN(d.Hours))
                {
                    sb.Append(d.Hours.ToString(CultureInfo.InvariantCulture));
                    sb.Append("H");
                }

                if (!double.IsNaN(d.Minutes))
                {
                    sb.Append(d.Minutes.ToString(CultureInfo.InvariantCulture));
                    sb.Append("M");
                }

                if (!double.IsNaN(d.Seconds))
                {
                    sb.Append(d.Seconds.ToString(CultureInfo.InvariantCulture));
                    sb.Append("S");
                }
            }
            else
            {
                sb.Append(d.Weeks.ToString(CultureInfo.InvariantCulture));
                sb.Append("W");
            }

            return sb.ToString();

        }

        /// <summary>
        /// Joins the two regex groups with '.', which also normalizes a comma in the input.
        /// ("1","5") gives 1.5, ("","5") parses ".5" to 0.5, ("3","") gives 3, and ("","") gives
        /// NaN for an absent component.
        /// </summary>
        static double ToDouble(string integral, string fractional)
        {
            if (string.IsNullOrEmpty(fractional))
            {
                if (string.IsNullOrEmpty(integral))
                    return double.NaN;

                return double.Parse(integral, CultureInfo.InvariantCulture);
            }

            return double.Parse(integral + "." + fractional, CultureInfo.InvariantCulture);
        }
    }
}
