using GalviLor.ServiceLocator;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel
{
	/// <summary>
	/// The "it's a match" dialog: both profile pictures and a message naming the match.
	/// </summary>
	public class MatchViewModel
	{
		public MatchViewModel(WebProfile matchProfile)
		{
			MatchProfile = matchProfile;
		}

		public WebProfile MatchProfile { get; private set; }

		public string MatchProfilePictureURL => MatchProfile.MainPictureThumbnailUrl;

		/// <summary>
		/// The signed-in user's own picture; null while nobody is signed in.
		/// </summary>
		public string ProfilePictureURL => ServiceLocator.Locate<UserController>().CurrentProfile?.ToWebProfile().MainPictureThumbnailUrl;

		public string MatchMessage => string.Format(Strings.Culture, Strings.RemoteMatchNotificationTextFormat, MatchProfile.FirstName);
	}
}
