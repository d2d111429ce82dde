/*
 * A user's settings: the check-in delay as an ISO 8601 duration, the preferred genders and an age
 * range.
 */
using GalviLor;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebSettings
	{
		/// <summary>
		/// Age bounds of 18 to 99; this class does not check AgeRange against them.
		/// </summary>
		public const int MinPossibleAge = 18;
		public const int MaxPossibleAge = 99;

		[JsonProperty("userId"), JsonRequired]
		public string UserUUID { get; set; }

		[JsonProperty("checkInDelay")]
		public ISO8601Duration CheckInDelay { get; set; }

		[JsonProperty("genderPreference")]
		public string[] GenderPreference { get; set; }

		[JsonProperty("ageRange")]
		public WebIntegerRange AgeRange { get; set; }
	}
}
