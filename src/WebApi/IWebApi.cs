/*
 * The contract for every call the app makes to its backend, all asynchronous. The calls cover
 * sessions (Login, Refresh, Logout), the user's profile, location and settings, places and events
 * near a position, check-ins with an optional image, timelines, ratings, reports, messages and
 * subscriptions. Paged calls take the token from the previous page's results. Many calls accept an
 * optional CancellationToken, and several send the caller's current Position along.
 */
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// The app's backend web service. See DefaultWebApi for the requests behind each call.
	/// </summary>
	public interface IWebApi
	{
		/// <summary>
		/// The push token is optional; UpdatePushToken can send it later.
		/// </summary>
		Task<WebSession> Login(string facebookAccessToken, Position position, string pushToken = null);

		Task Logout();

		Task UpdateUserLocation(Position position, CancellationToken? token = null);

		Task DeleteAccount();

		Task<WebProfile> UpdateProfile(string facebookAccessToken, Position position, string[] photoIds = null, string biography = null, CancellationToken? token = null);

		Task UpdatePushToken(string pushToken);

		/// <summary>
		/// Places and SearchPlaces take the same coordinates and both return a PlacesResponse.
		/// </summary>
		Task<PlacesResponse> Places(double latitude, double longitude, CancellationToken? token = null);

		Task<PlacesResponse> SearchPlaces(double latitude, double longitude, CancellationToken? token = null);

		Task<EventsResponse> Events(double latitude, double longitude, CancellationToken? token = null);

		Task<EventsResponse> SearchEvents(string query, CancellationToken? token = null);

		/// <summary>
		/// Returns a WebImage, the type CheckIn takes as its image.
		/// </summary>
		Task<WebImage> CreateImage();

		Task UploadImage(string sourcePath, string destinationURL);

		/// <summary>
		/// One overload per kind of place: events here, and normal places below.
		/// </summary>
		Task<WebResult<WebCheckIn>> CheckIn(WebEventPlace place, string moodID, string message, WebImage image, Position position);

		Task<WebResult<WebCheckIn>> CheckIn(WebNormalPlace place, string moodID, string message, WebImage image, Position position);

		/// <summary>
		/// Passing null asks for the first page; a later page's token comes from the previous
		/// results.
		/// </summary>
		Task<WebPaginatedResults<WebCheckIn>> CurrentUserCheckIns(string nextPageToken = null, CancellationToken? token = null);

		Task<WebPaginatedResults<WebCheckIn>> CheckIns(string userUUID, string nextPageToken = null, CancellationToken? token = null);

		Task<WebListTimeline> LikesYouTimeline(Position position, string nextPageToken = null, CancellationToken? token = null);

		Task<WebSlideshowTimeline> HeroTimeline(Position position, CancellationToken? token = null);

		Task<WebSlideshowTimeline> AllTimeline(Position position, CancellationToken? token = null);

		/// <summary>
		/// Rating is the only type here taken from the view model layer.
		/// </summary>
		Task<WebRatingAction> RateUser(Zalvidor.ViewModel.Rating rating, string userUUID, string message);

		Task<WebProfile> GetUserInformation(string userUUID);

		Task<WebSettings> Settings();

		/// <summary>
		/// The overload with arguments sends settings along with a position; the one without
		/// arguments reads them.
		/// </summary>
		Task Settings(WebSettings settings, Position position);

		Task<WebUser> GetCurrentUser();

		Task ReportUserProfile(string userUUID, string reason, string description, CancellationToken? token = null);

		Task<int> CheckInCount(WebCheckIn checkin);

		Task DeleteAllCheckInsForEvent(string eventSource, string eventID, Position position);

		Task DeleteAllCheckInsForPlace(string placeSource, string placeId, Position position);

		Task DeleteCheckIn(string checkInId, Position position);

		/// <summary>
		/// Messages before the given page token; without one, the newest page.
		/// </summary>
		Task<WebPaginatedResults<WebMessage>> Messages(string previousPageToken = null);

		Task<WebMessage> SendMessage(string userUUID, string content);

		Task<WebSubscriptionProducts> GetSubscriptionProducts();

		Task<WebIOSSubscription> UpdateSubscriptionIOS(string receipt);

		Task<WebAndroidSubscription> UpdateSubscriptionAndroid(string subscriptionID, string token);

		Task<WebSubscriptionActivation> GetSubscriptionsActivationTime();

		/// <summary>
		/// Exchanges a refresh token for a new WebSession, the same type Login returns.
		/// </summary>
		Task<WebSession> Refresh(string refreshToken);
	}
}
