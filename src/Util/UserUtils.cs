/*
 * Maps the local User's flat setting fields to and from the WebSettings API type. The check-in
 * delay is ISO 8601 text parsed and formatted by GalviLor, the gender preference uses
 * ProfileUtils' bar-delimited encoding, and the ages form a min/max range.
 */
using System;
using Zalvidor.Model;
using Zalvidor.WebApi;

namespace Zalvidor.Util
{
	public static class UserUtils
	{

		public static WebSettings ToWebSettings(this User user, WebSettings target = null)
		{
			if (user == null)
				throw new ArgumentNullException(nameof(user));

			if (target == null)
				target = new WebSettings();

			target.UserUUID = user.UUID;
			target.CheckInDelay = GalviLor.ISO8601DurationFormat.Parse(user.SettingCheckInDelay);
			target.GenderPreference = ProfileUtils.SplitString(user.SettingGenderPreference);
			target.AgeRange = new WebIntegerRange(user.SettingMinAge, user.SettingMaxAge);
			return target;
		}

		public static void ApplyWebSettings(this User user, WebSettings webSettings)
		{
			if (user == null)
				throw new ArgumentNullException(nameof(user));

			// This is a partial update: a null webSettings, or any null member, leaves the
			// existing values untouched, whereas ToWebSettings writes every field.
			if (webSettings == null)
				return;

			if (webSettings.CheckInDelay != null)
				user.SettingCheckInDelay = GalviLor.ISO8601DurationFormat.ToString(webSettings.CheckInDelay);

			if (webSettings.GenderPreference != null)
				user.SettingGenderPreference = ProfileUtils.JoinStrings(webSettings.GenderPreference);

			if (webSettings.AgeRange != null)
			{
				user.SettingMinAge = webSettings.AgeRange.Min;
				user.SettingMaxAge = webSettings.AgeRange.Max;
			}
		}

	}
}
