/*
 * Converts profiles between the local Profile model, which keeps list data in flat strings, and
 * the WebProfile API type, and derives display text from either. Locally, list fields such as
 * picture URLs and education concentrations use a bar-delimited encoding written by JoinStrings
 * and read by SplitString, while interests are stored as JSON. ToWebProfile and ToLocalProfile
 * depend on that pairing, so the two encoders must stay symmetric. Further helpers map gender
 * codes to localized words, pick one occupation line, and list interests two profiles share by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.WebApi;
using GalviLor;
using GalviLor.ServiceLocator;
using Newtonsoft.Json;
using System.Text;

namespace Zalvidor.Util
{
	public static class ProfileUtils
	{

		#region Delimited string encoding for arrays

		/// <summary>
		/// Parses a string with vertical-bar-delimited strings.
		/// </summary>
		/// <returns>The parsed strings, or an empty array if the string had length 0.</returns>
		/// <param name="str">The delimited string to parse.</param>
		/// <exception cref="FormatException">Thrown if the input string does not constitute a valid list of delimited strings.</exception>
		public static string[] SplitString(string str)
		{
			// A null input returns null rather than an empty array, so a field that was never
			// stored stays null for callers such as ToWebProfile.
			if (str == null)
				return null;

			// Every element, the last one included, ends with '|', and a backslash escapes a
			// following '\' or '|'. For example "a|b\|c|" splits into ["a", "b|c"], "|" into one
			// empty string, and "" into an empty array.
			var sb = new StringBuilder();
			var result = new List<string>();
			var escaped = false;

			foreach (var ch in str)
			{
				if (escaped)
				{

					// Only '\' and '|' may follow a backslash; any other character means the text
					// was not produced by JoinStrings.
					if (ch == '\\' || ch == '|')
						sb.Append(ch);
					else
						throw new FormatException("Joined string \"" + str + "\" contains an invalid escaped character.");

					escaped = false;
				}
				else if (ch == '\\')
					escaped = true;

				else if (ch == '|')
				{
					result.Add(sb.ToString());
					sb.Clear();
				}
				else
					sb.Append(ch);
			}

			// Leftover characters mean the last element lacked its closing '|', as in "a|b".
			if (sb.Length > 0)
				throw new FormatException("Joined string \"" + str + "\" does not end with a delimiter.");

			return result.ToArray();
		}

		/// <summary>
		/// Joins an array of strings into a vertical-bar-delimited string.
		/// </summary>
		/// <returns>The joined string, or an empty string if the number of strings was 0, or null if the strings were null.</returns>
		/// <param name="strs">The strings to join.</param>
		public static string JoinStrings(IEnumerable<string> strs)
		{
			// Each element is escaped and followed by '|', so ["a", "b|c"] becomes "a|b\|c|" and
			// [""] becomes "|", which stays distinct from the "" written for an empty list.
			// Elements must not be null, because the inner foreach throws NullReferenceException
			// on one.
			if (strs == null)
				return null;

			var sb = new StringBuilder();

			foreach (var str in strs)
			{
				foreach (var ch in str)
				{
					if (ch == '\\')
						sb.Append("\\\\");
					else if (ch == '|')
						sb.Append("\\|");
					else
						sb.Append(ch);
				}
				sb.Append('|');
			}

			return sb.ToString();
		}

		#endregion

		#region WebProfile <-> Profile conversions

		/// <summary>
		/// Sets the contents of the <paramref name="target"/> web profile to reflect the <paramref name="profile"/> specified in local format.
		/// </summary>
		/// <returns>The <paramref name="target"/> web profile.</returns>
		/// <param name="profile">The profile to retrieve data from.</param>
		/// <param name="target">The web profile instance to update, or <c>null</c> to create a new one.</param>
		/// <exception cref="ArgumentNullException"><paramref name="profile"/> was <c>null</c></exception>
		public static WebProfile ToWebProfile(this Profile profile, WebProfile target = null)
		{
			if (profile == null)
				throw new ArgumentNullException(nameof(profile));

			if (target == null)
				target = new WebProfile();

			target.UserUUID = profile.UserUUID;
			target.FirstName = profile.FirstName;
			target.Gender = profile.Gender;
			target.Biography = profile.Bio;
			target.Age = profile.Age;

			// Interests are stored locally as JSON text written by ToLocalProfile; a null field
			// becomes an empty array rather than null.
			if (profile.Interests == null)
				target.Interests = new WebInterest[0];
			else
				target.Interests = JsonConvert.DeserializeObject<WebInterest[]>(profile.Interests);

			// Pictures are rebuilt only when at least one URL string is stored; otherwise Pictures
			// is null.
			if (profile.ThumbnailPictureURLsString != null || profile.FullscreenPictureURLsString != null || profile.OriginalPictureURLsString != null)
			{
				var thumbnailPictureURLs = SplitString(profile.ThumbnailPictureURLsString);
				var fullscreenPictureURLs = SplitString(profile.FullscreenPictureURLsString);
				var originalPictureURLs = SplitString(profile.OriginalPictureURLsString);
				var pictureIDs = SplitString(profile.FacebookPictureIDsString);
				// The thumbnail list sets the count, and the other three lists are read at the
				// same indexes. All four strings, the ID string included, must therefore be
				// non-null and hold at least that many entries; ToLocalProfile writes all four
				// with one entry per picture.
				var count = thumbnailPictureURLs.Length;
				target.Pictures = new WebImage[count];

				for (int i = 0; i < count; i++)
				{
					var webImage = new WebImage();

					// Empty entries, which ToLocalProfile writes for a missing size, leave that
					// size null.
					if (!string.IsNullOrEmpty(thumbnailPictureURLs[i]))
					{
						webImage.Thumbnail = new WebImageInfo();
						webImage.Thumbnail.URL = thumbnailPictureURLs[i];
					}

					if (!string.IsNullOrEmpty(fullscreenPictureURLs[i]))
					{
						webImage.Fullscreen = new WebImageInfo();
						webImage.Fullscreen.URL = fullscreenPictureURLs[i];
					}

					if (!string.IsNullOrEmpty(originalPictureURLs[i]))
					{
						webImage.Original = new WebImageInfo();
						webImage.Original.URL = originalPictureURLs[i];
					}

					// ToLocalProfile stores "me/profile" for a missing ID, so such pictures come
					// back with that ID rather than null.
					if (!string.IsNullOrEmpty(pictureIDs[i]))
					{
						webImage.ID = pictureIDs[i];
					}

					target.Pictures[i] = webImage;
				}
			}
			else
			{
				target.Pictures = null;
			}

			// Work and Education objects are created only when at least one of their fields is
			// set, so an all-null group round-trips as null.
			if (profile.WorkEmployer != null || profile.WorkLocation != null || profile.WorkPosition != null)
			{
				target.Work = new WebProfileWork();
				target.Work.Employer = profile.WorkEmployer;
				target.Work.Location = profile.WorkLocation;
				target.Work.Position = profile.WorkPosition;
			}
			else
			{
				target.Work = null;
			}

			if (profile.EducationType != null || profile.EducationSchool != null || profile.EducationConcentration != null)
			{
				target.Education = new WebProfileEducation();
				target.Education.Type = profile.EducationType;
				target.Education.School = profile.EducationSchool;
				// Concentration is stored as a bar-delimited list, and SplitString keeps a null
				// field null.
				target.Education.Concentration = SplitString(profile.EducationConcentration);
			}
			else
			{
				target.Education = null;
			}

			if (profile.Rating != null)
			{
				// The rating's author is the signed-in user from UserController; if nobody is
				// signed in, its UserUUID is null.
				var currentUser = ServiceLocator.Locate<UserController>().CurrentUser;

				target.UserRating = new WebUserRating();
				target.UserRating.UserUUID = currentUser != null ? currentUser.UUID : null;
				target.UserRating.RatedUserUUID = profile.UserUUID;
				target.UserRating.Rating = profile.Rating.Value;
				target.UserRating.IsMutual = profile.RatingIsMutual ?? false;
				// Profile keeps no rating timestamps, so they are sent as DateTime's default
				// value, and a missing mutual flag becomes false.
				target.UserRating.CreatedAt = default(DateTime);
				target.UserRating.UpdatedAt = default(DateTime);
			}
			else
			{
				target.UserRating = null;
			}

			return target;
		}

		/// <summary>
		/// Sets the contents of the <paramref name="target"/> profile to reflect the <paramref name="webProfile"/> specified in web API format.
		/// </summary>
		/// <returns>The <paramref name="target"/> profile.</returns>
		/// <param name="webProfile">The web profile to retrieve data from.</param>
		/// <param name="target">The profiile instance to update, or <c>null</c> to create a new one.</param>
		/// <exception cref="ArgumentNullException"><paramref name="webProfile"/> was <c>null</c></exception>
		public static Profile ToLocalProfile(this WebProfile webProfile, Profile target = null)
		{
			if (webProfile == null)
				throw new ArgumentNullException(nameof(webProfile));

			if (target == null)
				target = new Profile();

			target.UserUUID = webProfile.UserUUID;
			target.FirstName = webProfile.FirstName;
			target.Gender = webProfile.Gender;
			target.Bio = webProfile.Biography;
			target.Age = webProfile.Age;
			// Stored as JSON text so that ToWebProfile can deserialize it back into WebInterest[].
			target.Interests = JsonConvert.SerializeObject(webProfile.Interests);
			// The strings are cleared first so a reused target does not keep old URLs when the web
			// profile has no pictures. Null strings then make ToWebProfile set Pictures to null.
			target.ThumbnailPictureURLsString = null;
			target.FullscreenPictureURLsString = null;
			target.OriginalPictureURLsString = null;
			// An empty Pictures array is handled the same as null.
			if (webProfile.Pictures != null && webProfile.Pictures.Length > 0)
			{
				var thumbnailPictureURLs = new string[webProfile.Pictures.Length];
				var fullscreenPictureURLs = new string[webProfile.Pictures.Length];
				var originalPictureURLs = new string[webProfile.Pictures.Length];
				var pictureIDs = new string[webProfile.Pictures.Length];

				for (int i = 0; i < webProfile.Pictures.Length; i++)
				{
					var webImage = webProfile.Pictures[i];

					// Each picture adds one entry to all four arrays, an empty string for a
					// missing size, so the joined strings line up index by index for ToWebProfile.
					thumbnailPictureURLs[i] = WebImageInfo.GetUrlOrEmptyString(webImage.Thumbnail);
					fullscreenPictureURLs[i] = WebImageInfo.GetUrlOrEmptyString(webImage.Fullscreen);
					originalPictureURLs[i] = WebImageInfo.GetUrlOrEmptyString(webImage.Original);
					pictureIDs[i] = webImage.ID ?? "me/profile";
				}

				target.ThumbnailPictureURLsString = JoinStrings(thumbnailPictureURLs);
				target.FullscreenPictureURLsString = JoinStrings(fullscreenPictureURLs);
				target.OriginalPictureURLsString = JoinStrings(originalPictureURLs);
				target.FacebookPictureIDsString = JoinStrings(pictureIDs);
			}

			// An absent group clears its fields, so nothing from a reused target survives.
			if (webProfile.Work != null)
			{
				target.WorkEmployer = webProfile.Work.Employer;
				target.WorkLocation = webProfile.Work.Location;
				target.WorkPosition = webProfile.Work.Position;
			}
			else
			{
				target.WorkEmployer = null;
				target.WorkLocation = null;
				target.WorkPosition = null;
			}

			if (webProfile.Education != null)
			{
				target.EducationType = webProfile.Education.Type;
				target.EducationSchool = webProfile.Education.School;
				// JoinStrings returns null for a null concentration array, which SplitString
				// returns as null again.
				target.EducationConcentration = JoinStrings(webProfile.Education.Concentration);
			}
			else
			{
				target.EducationType = null;
				target.EducationSchool = null;
				target.EducationConcentration = null;
			}

			if (webProfile.UserRating != null)
			{
				target.Rating = webProfile.UserRating.Rating;
				target.RatingIsMutual = webProfile.UserRating.IsMutual;
			}
			else
			{
				// With no UserRating both fields are null, which ToWebProfile reads as no rating.
				target.Rating = null;
				target.RatingIsMutual = null;
			}

			return target;
		}

		#endregion

		#region Localization

		public static string GetLocalizedGender(this Profile profile)
		{
			if (profile == null)
				throw new ArgumentNullException(nameof(profile));

			return GetLocalizedGender(profile.Gender);
		}

		public static string GetLocalizedGender(this WebProfile webProfile)
		{
			if (webProfile == null)
				throw new ArgumentNullException(nameof(webProfile));

			return GetLocalizedGender(webProfile.Gender);
		}

		/// <summary>
		/// Codes match exactly and case-sensitively, so "Male" gives GenderOther, while null gives
		/// GenderUnknown.
		/// </summary>
		public static string GetLocalizedGender(string gender)
		{
			switch (gender)
			{
				case "male":
					return Strings.GenderMale;
				case "female":
					return Strings.GenderFemale;
				case null:
					return Strings.GenderUnknown;
				default:
					return Strings.GenderOther;
			}
		}

		/// <summary>
		/// Null and unrecognized codes both give the neutral form.
		/// </summary>
		public static string GetLocalizedPossessiveAdjective(string gender)
		{
			switch (gender)
			{
				case "male":
					return Strings.SuperLikeChatMessageGenderMasculine;
				case "female":
					return Strings.SuperLikeChatMessageGenderFemale;
				default:
					return Strings.SuperLikeChatMessageGenderNeutral;
			}
		}

		public static string GetLocalizedPronoun(this WebProfile webProfile, bool capitalized = false)
		{
			if (webProfile == null)
				throw new ArgumentNullException(nameof(webProfile));

			string pronoun;
			switch (webProfile.Gender)
			{
				case "male":
					pronoun = Strings.PronounMasculine;
					break;
				case "female":
					pronoun = Strings.PronounFemale;
					break;
				default:
					pronoun = Strings.PronounNeutral;
					break;
			}

			if (capitalized)
			{
				// Only the first character is upper-cased, using Strings.Culture; a null or empty
				// pronoun is returned as it is.
				if (pronoun != null && pronoun.Length >= 1)
					pronoun = pronoun.Substring(0, 1).ToUpper(Strings.Culture) + pronoun.Substring(1);
			}

			return pronoun;
		}

		public static string GetLocalizedOccupation(this Profile profile)
		{
			if (profile == null)
				throw new ArgumentNullException(nameof(profile));

			// The stored concentration string is split so that both overloads pass the same
			// string[] form.
			return GetLocalizedOccupation(
				workEmployer: profile.WorkEmployer,
				workLocation: profile.WorkLocation,
				workPosition: profile.WorkPosition,
				educationType: profile.EducationType,
				educationSchool: profile.EducationSchool,
				educationConcentration: SplitString(profile.EducationConcentration)
			);
		}

		public static string GetLocalizedOccupation(this WebProfile webProfile)
		{
			if (webProfile == null)
				throw new ArgumentNullException(nameof(webProfile));

			return GetLocalizedOccupation(
				workEmployer: webProfile.Work?.Employer,
				workLocation: webProfile.Work?.Location,
				workPosition: webProfile.Work?.Position,
				educationType: webProfile.Education?.Type,
				educationSchool: webProfile.Education?.School,
				educationConcentration: webProfile.Education?.Concentration
			);
		}

		public static string GetLocalizedOccupation(
			string workEmployer, string workLocation, string workPosition,
			string educationType, string educationSchool, string[] educationConcentration
		)
		{
			// The order of preference is job position, then the first education concentration,
			// then education type, else null. Example: with no position and concentrations ["",
			// "Law"], the method falls through to educationType, because only the first entry is
			// checked.
			if (!string.IsNullOrEmpty(workPosition))
				return workPosition;

			if (educationConcentration != null && educationConcentration.Length > 0 && !string.IsNullOrEmpty(educationConcentration[0]))
				return educationConcentration[0];

			if (!string.IsNullOrEmpty(educationType))
				return educationType;

			return null;
		}

		#endregion

		#region Common Interests

		/// <summary>
		/// Finds the interests that are common to the two profiles.
		/// </summary>
		/// <returns>The interests that are common to the two profiles, or <c>null</c> if there are none.</returns>
		public static string FindCommonInterests(this WebProfile profile1, WebProfile profile2)
		{
			// Interests match by ID in a nested loop; each name is taken from profile1 once, in
			// profile1's order. Example: IDs 1 "Jazz" and 2 "Golf" against IDs 2 and 3 give
			// "Golf", and no match gives null rather than an empty string.
			if (profile1.Interests == null || profile2.Interests == null)
				return null;

			var common = new List<string>();

			foreach (var interest1 in profile1.Interests)
			{
				foreach (var interest2 in profile2.Interests)
				{
					if (interest1.ID == interest2.ID && !common.Contains(interest1.Name))
						common.Add(interest1.Name);
				}
			}

			if (common.Count > 0)
				return string.Join(", ", common.ToArray());
			else
				return null;
		}

		#endregion

	}
}
