/*
 * Renders an ISO8601Duration as localized text. Each non-zero component is appended in the fixed
 * order years, months, days, hours, minutes, seconds, then weeks, with a localized separator
 * between them. A duration with no usable component falls back to the plural seconds format with
 * 0.
 */
using System;
using System.Text;
using GalviLor;
using Zalvidor.Resources;

namespace Zalvidor.Util
{
	public static class ISO8601DurationUtils
	{

		public static string ToDisplayString(this ISO8601Duration duration)
		{
			var sb = new StringBuilder();

			AppendComponent(sb, duration.Years, Strings.ISO8601DurationYear, Strings.ISO8601DurationYears);
			AppendComponent(sb, duration.Months, Strings.ISO8601DurationMonth, Strings.ISO8601DurationMonths);
			AppendComponent(sb, duration.Days, Strings.ISO8601DurationDay, Strings.ISO8601DurationDays);
			AppendComponent(sb, duration.Hours, Strings.ISO8601DurationHour, Strings.ISO8601DurationHours);
			AppendComponent(sb, duration.Minutes, Strings.ISO8601DurationMinute, Strings.ISO8601DurationMinutes);
			AppendComponent(sb, duration.Seconds, Strings.ISO8601DurationSecond, Strings.ISO8601DurationSeconds);
			AppendComponent(sb, duration.Weeks, Strings.ISO8601DurationWeek, Strings.ISO8601DurationWeeks);

			if (sb.Length == 0)
				sb.Append(String.Format(Strings.Culture, Strings.ISO8601DurationSeconds, 0));

			return sb.ToString();
		}

		static void AppendComponent(StringBuilder sb, double value, string singular, string plural)
		{
			// NaN is treated as an absent component, just like zero.
			if (Double.IsNaN(value) || value == 0)
				return;

			if (sb.Length > 0)
				sb.Append(Strings.ISO8601DurationSeparator);

			// Only exactly 1 takes the singular format, so 1.5 or 2 take the plural; numbers are
			// formatted with Strings.Culture.
			sb.Append(String.Format(Strings.Culture, (value == 1) ? singular : plural, value));
		}

	}
}
