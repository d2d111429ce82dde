/*
 * Turns a past UTC date into relative wording. It counts calendar days between that date and
 * today's UTC date, then picks a localized phrase for the range the count falls in; future dates
 * count as zero days.
 */
using System;
using Zalvidor.Resources;

namespace Zalvidor.Util
{
	public static class DateTimeUtils
	{

		public static string DescriptionForDaysAgo(DateTime date)
		{
			var numDays = NumberOfDaysBetweenDates(DateTime.UtcNow, date);

			// Integer division rounds down: 20 days gives 2 weeks, 100 days gives 3 months and 800
			// days gives 2 years.
			if (numDays <= 0)
				return Strings.Today;
			else if (numDays == 1)
				return Strings.Yesterday;
			else if (numDays < 7)
				return string.Format(Strings.DaysAgoFormat, numDays);
			else if (numDays < 14)
				return Strings.PreviousWeek;
			else if (numDays < 30)
				return string.Format(Strings.WeeksAgoFormat, numDays / 7);
			else if (numDays < 60)
				return Strings.PreviousMonth;
			else if (numDays <= 365)
				return string.Format(Strings.MonthsAgoFormat, numDays / 30);
			else if (numDays <= 365 * 2)
				return Strings.PreviousYear;
			else
				return string.Format(Strings.YearsAgoFormat, numDays / 365);
		}

		public static string DescriptionForTimeAgo(DateTime date)
		{
			if (NumberOfDaysBetweenDates(DateTime.UtcNow, date) <= 0)
				return date.ToLocalTime().ToShortTimeString();
			else
				return DescriptionForDaysAgo(date);
		}

		static int NumberOfDaysBetweenDates(DateTime later, DateTime first)
		{
			// Only the date parts are compared, so 23:59 yesterday and 00:01 today are one day
			// apart. Neither value's Kind is converted, so date is read against the UTC calendar.
			return (later.Date - first.Date).Days;
		}

	}
}
