/*
 * Wraps a versioned HTTP JSON API around one shared HttpClient. Every public call builds a path,
 * optional query parameters and an optional body, then passes them to the generic Request method.
 * Request adds the default version parameter and Accept header, attaches a bearer token when
 * asked, serializes the body, and either deserializes a JSON response or turns the outcome into a
 * WebApi exception. Access and refresh tokens live in fields guarded by _lock and are persisted
 * through IDB; the constructor loads them and reads the access-token expiry from its JWT payload.
 * An authenticated call that has no usable access token first runs one shared Refresh, and a
 * server error reporting an expired token clears the token and retries the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Java.Net;
using Zalvidor.Model;
using Zalvidor.Util;
using Zalvidor.ViewModel;

namespace Zalvidor.WebApi
{
    /// <summary>
    /// Every call on one instance shares the same HttpClient, token fields and refresh task, so
    /// concurrent calls coordinate only through _lock.
    /// </summary>
    public class DefaultWebApi : IWebApi
    {
        private const string AccessTokenDBKey = "DefaultWebApi.AccessToken";
        private const string RefreshTokenDBKey = "DefaultWebApi.RefreshToken";
        /// <summary>
        /// Safety margin in seconds: an access token with fewer than 30 seconds left counts as
        /// missing. For example, with 20 seconds to expiry, 20 &lt; 30, so the next authenticated
        /// call refreshes first.
        /// </summary>
        private const double AccessTokenExpirationSafeTime = 30;
        /// <summary>
        /// Applied as the HttpClient timeout, so each send gives up after 30 seconds.
        /// </summary>
        private const double RequestTimeout = 30;
        /// <summary>
        /// Sent as the "v" query parameter on each request built with default params, giving
        /// "?v=6".
        /// </summary>
        private const int ApiVersion = 6;

        private HttpClient _client;
        /// <summary>
        /// Guards the token strings, the expiry, and _refreshTask; Request also holds it while it
        /// copies token state and builds the query string.
        /// </summary>
        private object _lock;
        private string _accessToken;
        /// <summary>
        /// Set by ParseAccessToken: it holds the JWT expiry, or DateTime.MinValue when there is no
        /// access token.
        /// </summary>
        private DateTime _accessTokenExpiration;
        private string _refreshToken;
        /// <summary>
        /// The refresh currently in flight, or null. Only the caller that started it clears it, so
        /// concurrent callers await the same refresh instead of each sending one.
        /// </summary>
        private Task<WebSession> _refreshTask;

        public DefaultWebApi()
        {
            _client = new HttpClient();
            _client.Timeout = TimeSpan.FromSeconds(RequestTimeout);

            _lock = new object();

            // Loads the persisted token, or null when none was stored. ParseAccessToken must
            // follow so that _accessTokenExpiration matches the loaded value.
            _accessToken = GalviLor.ServiceLocator.ServiceLocator.Locate<IDB>().GetString(AccessTokenDBKey, null);
            ParseAccessToken();

            _refreshToken = GalviLor.ServiceLocator.ServiceLocator.Locate<IDB>().GetString(RefreshTokenDBKey, null);
            ParseRefreshToken();

            _refreshTask = null;
        }

        public string BaseURL
        {
            get
            {
				// An environment variable overrides the default base address. Request appends
				// relative paths directly, so the base must end with a slash: a base ending in "/"
				// plus "sessions" gives ".../sessions".
				return Environment.GetEnvironmentVariable("ZALVIDOR_API_URL") ?? "https://api-service.example/";
            }
        }

        public async Task<WebSession> Login(string facebookAccessToken, Plugin.Geolocator.Abstractions.Position position, string pushToken = null)
        {           
            var request = new LoginRequest(facebookAccessToken, pushToken);
            // Sent unauthenticated because no session exists yet; the location parameter is added
            // only when a position is given.
            var response = await Request<LoginRequest, WebSession>(HttpMethod.Post, "sessions", authenticated: false, queryParams: CreateLocationQueryParam(position), body: request);
            // SetTokens stores and persists both new tokens, which later authenticated calls will
            // use.
            SetTokens(response.AccessToken, response.RefreshToken);
            return response;
		}

		public async Task Logout()
		{
			// If the server call throws, DeleteTokens is never reached and the local tokens stay
			// in place.
			await Request<string, string>(HttpMethod.Delete, "sessions", authenticated: true);
            DeleteTokens();
        }

               

        public async Task UpdateUserLocation(Plugin.Geolocator.Abstractions.Position position, CancellationToken? token = null)
        {
            // A null position gives a null body, so the PUT has no content. A position with a zero
            // coordinate gives an empty JSON object.
            await Request<Dictionary<string, double>, string>(HttpMethod.Put, "user/location", authenticated: true, body: CreateLocationBody(position), token: token);
        }
        public async Task DeleteAccount()
        {
            await Request<string, string>(HttpMethod.Delete, "user", authenticated: true);
            DeleteTokens();
        }

        public async Task<WebProfile> UpdateProfile(string facebookAccessToken, Plugin.Geolocator.Abstractions.Position position, string[] photoIds = null, string biography = null, CancellationToken? token = null)
        {
            var request = new UpdateProfileRequest(facebookAccessToken, biography, photoIds);
            // The location parameter rides in the query string while the token, biography and
            // photo IDs go in the JSON body.
            return await Request<UpdateProfileRequest, WebProfile>(HttpMethod.Put, "profile", authenticated: true, queryParams: CreateLocationQueryParam(position), body: request, token: token);
        }

        public async Task UpdatePushToken(string pushToken)
        {
            var request = new UpdatePushTokenRequest(pushToken);
            // The returned session is discarded, so tokens are not updated here, unlike Login and
            // Refresh.
            await Request<UpdatePushTokenRequest, WebSession>(HttpMethod.Put, "sessions", authenticated: true, body: request);
        }      

        
        public async Task<PlacesResponse> Places(double latitude, double longitude, CancellationToken? token = null)
        {
            var query = new Dictionary<string, string>();
            // Invariant culture keeps a dot as the decimal separator: (52.5, 13.4) gives
            // "52.5,13.4". Request then escapes the comma, sending location=52.5%2C13.4.
            query.Add("location", string.Format(CultureInfo.InvariantCulture, "{0},{1}", latitude, longitude));
            return await Request<string, PlacesResponse>(HttpMethod.Get, "places", authenticated: true, queryParams: query, token: token);
        }

        public async Task<PlacesResponse> SearchPlaces(double latitude, double longitude, CancellationToken? token = null)
        {
            var query = new Dictionary<string, string>();
            query.Add("location", string.Format(CultureInfo.InvariantCulture, "{0},{1}", latitude, longitude));
            return await Request<string, PlacesResponse>(HttpMethod.Get, "places/search", authenticated: true, queryParams: query, token: token);
        }

        public virtual async Task<EventsResponse> Events(double latitude, double longitude, CancellationToken? token = null)
        {
            var query = new Dictionary<string, string>();
            query.Add("location", string.Format(CultureInfo.InvariantCulture, "{0},{1}", latitude, longitude));
			return await Request<string, EventsResponse>(HttpMethod.Get, "events/upcoming", authenticated: true, queryParams: query, token: token);
        }

        public virtual async Task<EventsResponse> SearchEvents(string query, CancellationToken? token = null)
        {
            var queryParams = new Dictionary<string, string>();
            // A null query becomes a bare "q" key with no "=" in the query string.
            queryParams.Add("q", query);
			return await Request<string, EventsResponse>(HttpMethod.Get, "events/search", authenticated: true, queryParams: queryParams, token: token);
        }

        public async Task<WebImage> CreateImage()
		{
            // POST with no body; the returned WebImage supplies the Thumbnail, Fullscreen and
            // Original UUIDs that CheckIn sends.
            return await Request<string, WebImage>(HttpMethod.Post, "images", authenticated: true);
		}

		public async Task UploadImage(string sourcePath, string destinationURL)
        {
            using (var stream = new FileStream(sourcePath, FileMode.Open))
            {
                // destinationURL contains "://", so Request uses it as given without BaseURL.
                // useDefaultParams false drops the "v" parameter and the Accept header, and no
                // bearer token is sent. The file stream is the raw body and stays open until the
                // request completes.
                await Request<Stream, string>(HttpMethod.Put, destinationURL, authenticated: false, body: stream, bodyContentType: "image/jpeg", useDefaultParams: false);
            }
		}

        public async Task<WebResult<WebCheckIn>> CheckIn(WebEventPlace place, string moodID, string message, WebImage image, Plugin.Geolocator.Abstractions.Position position)
        {
            // An event check-in fills only the event fields and leaves the place fields null. A
            // null image gives null UUIDs through the ?. operator.
            var request = new CheckInRequest(placeSource: null, placeID: null, eventSource: place.Source, eventID: place.ID, moodID: moodID, message: message, thumbnailImageUUID: image?.Thumbnail.UUID, fullscreenImageUUID: image?.Fullscreen.UUID, originalImageUUID: image?.Original.UUID);
            return await Request<CheckInRequest, WebResult<WebCheckIn>>(HttpMethod.Post, "check_ins", authenticated: true, queryParams: CreateLocationQueryParam(position), body: request);
        }

        public async Task<WebResult<WebCheckIn>> CheckIn(WebNormalPlace place, string moodID, string message, WebImage image, Plugin.Geolocator.Abstractions.Position position)
        {
            // The mirror of the event overload: only the place fields are set.
            var request = new CheckInRequest(placeSource: place.Source, placeID: place.ID, eventSource: null, eventID: null, moodID: moodID, message: message, thumbnailImageUUID: image?.Thumbnail.UUID, fullscreenImageUUID: image?.Fullscreen.UUID, originalImageUUID: image?.Original.UUID);
            return await Request<CheckInRequest, WebResult<WebCheckIn>>(HttpMethod.Post, "check_ins", authenticated: true, queryParams: CreateLocationQueryParam(position), body: request);
        }

        public async Task<WebPaginatedResults<WebCheckIn>> CurrentUserCheckIns(string nextPageToken = null, CancellationToken? token = null)
        {
            // Only a forward page token is passed; with none, the query holds just the default
            // version.
            return await Request<string, WebPaginatedResults<WebCheckIn>>(HttpMethod.Get, "check_ins", authenticated: true, queryParams: CreatePaginationQueryParams(beforePageToken: null, nextPageToken: nextPageToken), token: token);
        }

        public async Task<WebPaginatedResults<WebCheckIn>> CheckIns(string userUUID, string nextPageToken = null, CancellationToken? token = null)
        {
            if (userUUID == null) { throw new ArgumentNullException(nameof(userUUID)); }
            return await Request<string, WebPaginatedResults<WebCheckIn>>(HttpMethod.Get, string.Format(CultureInfo.InvariantCulture, "users/{0}/check_ins", userUUID), authenticated: true, queryParams: CreatePaginationQueryParams(beforePageToken: null, nextPageToken: nextPageToken), token: token);
        }

        public virtual async Task<WebListTimeline> LikesYouTimeline(Plugin.Geolocator.Abstractions.Position position, string nextPageToken = null, CancellationToken? token = null)
        {
			// CreatePaginationQueryParams adds the page token into the dictionary built by
			// CreateLocationQueryParam, so both are sent together.
			return await Request<string, WebListTimeline>(HttpMethod.Get, "timeline/liked", authenticated: true, queryParams: CreatePaginationQueryParams(beforePageToken: null, nextPageToken: nextPageToken, queryParams: CreateLocationQueryParam(position)), token: token);
        }

        public virtual async Task<WebSlideshowTimeline> HeroTimeline(Plugin.Geolocator.Abstractions.Position position, CancellationToken? token = null) {
			return await Request<string, WebSlideshowTimeline>(HttpMethod.Get, "timeline/helden", authenticated: true, queryParams: CreateLocationQueryParam(position), token: token);
		}

        public virtual async Task<WebSlideshowTimeline> AllTimeline(Plugin.Geolocator.Abstractions.Position position, CancellationToken? token = null) {
            return await Request<string, WebSlideshowTimeline>(HttpMethod.Get, "timeline", authenticated: true, queryParams: CreateLocationQueryParam(position), token: token);
        }

        public virtual async Task<WebRatingAction> RateUser(Zalvidor.ViewModel.Rating rating, string userUUID, string message)
        {
            var request = new RatingRequest(userUUID, rating, message);
            // The same PUT endpoint takes the rating and message for the given user.
            return await Request<RatingRequest, WebRatingAction>(HttpMethod.Put, string.Format(CultureInfo.InvariantCulture, "users/{0}/user_rating", userUUID), authenticated: true, body: request);
        }

        public async Task<WebProfile> GetUserInformation(string userUUID)
        {
            return await Request<string, WebProfile>(HttpMethod.Get, string.Format(CultureInfo.InvariantCulture, "users/{0}/profile", userUUID), authenticated: true);
        }

        public async Task<WebSettings> Settings()
        {
            return await Request<string, WebSettings>(HttpMethod.Get, "settings", authenticated: true);
        }

        public async Task Settings(WebSettings settings, Plugin.Geolocator.Abstractions.Position position)
        {
            if (settings == null) { throw new ArgumentNullException(nameof(settings)); }
            // The server's echo of the settings is discarded.
            await Request<WebSettings, WebSettings>(HttpMethod.Put, "settings", authenticated: true, queryParams: CreateLocationQueryParam(position), body: settings);
        }

        public async Task<WebUser> GetCurrentUser()
        {
            return await Request<string, WebUser>(HttpMethod.Get, "user", authenticated: true);
        }           

        public async Task ReportUserProfile(string userUUID, string reason, string description, CancellationToken? token = null)
        {
            if (userUUID == null) { throw new ArgumentNullException(nameof(userUUID)); }
            if (reason == null) { throw new ArgumentNullException(nameof(reason)); }
            var request = new ReportRequest(reason, description);
            await Request<ReportRequest, string>(HttpMethod.Put, string.Format(CultureInfo.InvariantCulture, "users/{0}/reports", userUUID), authenticated: true, body: request, token: token);
        }
        public async Task<int> CheckInCount(WebCheckIn checkin)
        {
            // Place IDs take priority: a check-in carrying both a place and an event counts
            // against the place.
            if (checkin.PlaceID != null)
            {
                var resp = await Request<string, WebCount>(HttpMethod.Get, string.Format(CultureInfo.InvariantCulture, "places/{0}/{1}/check_ins/count", checkin.PlaceSource, checkin.PlaceID), authenticated: true);
                return resp.Count;
            }
            if (checkin.EventID != null)
            {
                var resp = await Request<string, WebCount>(HttpMethod.Get, string.Format(CultureInfo.InvariantCulture, "events/{0}/{1}/check_ins/count", checkin.EventSource, checkin.EventID), authenticated: true);
                return resp.Count;
            }
            // Reached only when both PlaceID and EventID are null.
            throw new ArgumentNullException("placeId or eventID");
        }

        public async Task DeleteAllCheckInsForEvent(string eventSource, string eventID, Plugin.Geolocator.Abstractions.Position position)
        {
            if (eventID == null) { throw new ArgumentNullException(nameof(eventID)); }
            await Request<string, string>(HttpMethod.Delete, string.Format(CultureInfo.InvariantCulture, "events/{0}/{1}/check_ins", eventSource, eventID), authenticated: true, queryParams: CreateLocationQueryParam(position));
        }

        public async Task DeleteAllCheckInsForPlace(string placeSource, string placeId, Plugin.Geolocator.Abstractions.Position position)
        {
            if (placeId == null) { throw new ArgumentNullException(nameof(placeId)); }
            await Request<string, string>(HttpMethod.Delete, string.Format(CultureInfo.InvariantCulture, "places/{0}/{1}/check_ins", placeSource, placeId), authenticated: true, queryParams: CreateLocationQueryParam(position));
        }

        public async Task DeleteCheckIn(string checkInId, Plugin.Geolocator.Abstractions.Position position)
        {
            if (checkInId == null) { throw new ArgumentNullException(nameof(checkInId)); }
            await Request<string, string>(HttpMethod.Delete, string.Format(CultureInfo.InvariantCulture, "check_ins/{0}", checkInId), authenticated: true, queryParams: CreateLocationQueryParam(position));
        }

        public virtual async Task<WebPaginatedResults<WebMessage>> Messages(string previousPageToken = null)
        {
            // Messages page backward through beforePageToken, unlike the check-in lists, which use
            // the forward pageToken.
            var queryParams = CreatePaginationQueryParams(beforePageToken: previousPageToken, nextPageToken: null);
			return await Request<string, WebPaginatedResults<WebMessage>>(HttpMethod.Get, "messages", authenticated: true, queryParams: queryParams);
        }

        public async Task<WebMessage> SendMessage(string userUUID, string content)
        {
            if (userUUID == null) { throw new ArgumentNullException(nameof(userUUID)); }
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            var body = new SendMessageRequest(content);
            return await Request<SendMessageRequest, WebMessage>(HttpMethod.Post, string.Format(CultureInfo.InvariantCulture, "users/{0}/messages", userUUID), authenticated: true, body: body);
        }

        public async Task<WebSubscriptionProducts> GetSubscriptionProducts()
        {
            return await Request<string, WebSubscriptionProducts>(HttpMethod.Get, "subscription_products", authenticated: true);
        }

        public async Task<WebIOSSubscription> UpdateSubscriptionIOS(string receipt)
        {
            Dictionary<string, string> dict = null;
            // A null dictionary here behaves the same as leaving queryParams out.
            return await Request<WebIOSReceipt, WebIOSSubscription>(HttpMethod.Post, "subscriptions/purchase/ios", authenticated: true, queryParams: dict, body: new WebIOSReceipt(receipt));
        }

        public async Task<WebAndroidSubscription> UpdateSubscriptionAndroid(string subscriptionID, string token)
        {
            return await Request<WebAndroidToken, WebAndroidSubscription>(HttpMethod.Post, "subscriptions/purchase/android", authenticated: true, body: new WebAndroidToken(subscriptionID, token));
        }

        public async Task<WebSubscriptionActivation> GetSubscriptionsActivationTime()
        {
            return await Request<string, WebSubscriptionActivation>(HttpMethod.Get, "subscriptions/enforcement", authenticated: true);
        }

		public async Task<WebSession> Refresh(string refreshToken)
		{
            var request = new RefreshRequest(refreshToken);
            // Sent unauthenticated, so it never re-enters the refresh path in Request. If it
            // throws, SetTokens is skipped and the stored tokens are unchanged.
            var response = await Request<RefreshRequest, WebSession>(HttpMethod.Put, "sessions/refresh", authenticated: false, body: request);
            SetTokens(response.AccessToken, response.RefreshToken);
            return response;
		}

		/// <summary>
		/// Central send path. It copies token state and builds the query under the lock, refreshes
		/// if needed, sends the request, then maps the outcome. A string TResponse returns the raw
		/// body on 2xx; a JSON response is deserialized or turned into WebApiServerException; other
		/// failures become typed WebApi exceptions.
		/// </summary>
		private async Task<TResponse> Request<TRequest, TResponse>(HttpMethod method, string path,
			bool authenticated, Dictionary<string, string> queryParams = null, Dictionary<string, string> headers = null,
			TRequest body = null, string bodyContentType = "application/json", CancellationToken? token = null, bool useDefaultParams = true
		) where TRequest : class
		  where TResponse : class
		{
			string accessToken = null;
			string refreshToken = null;
			var queryString = new StringBuilder();
            Dictionary<string,string> defaultHeaders = null;
            // With no token supplied, a default never-cancelled token is used, so the later
            // cancellation checks are always false.
            CancellationToken cancellationToken = token == null ? new CancellationToken(false) : token.Value;

            // Copies the token state under the lock so later steps use consistent values without
            // holding the lock across awaits.
            lock (_lock)
            {
                if (_accessToken != null && _accessTokenExpiration.Subtract(DateTime.UtcNow).TotalSeconds >= AccessTokenExpirationSafeTime)
                {
                    accessToken = _accessToken;
                }
                refreshToken = _refreshToken;
                
                // Caller values overwrite defaults with the same key; a caller "v" would replace
                // the version.
                var query = useDefaultParams ? CreateDefaultQueryParams() : new Dictionary<string, string>();
                if (queryParams != null)
                {
                    foreach (var kvp in queryParams)
                    {
                        query[kvp.Key] = kvp.Value;
                    }
                }

                // The first pair gets "?" and later pairs get "&". For example, v=6 and q="a b"
                // give ?v=6&q=a%20b, in dictionary enumeration order. A null value emits only the
                // key.
                var queryCount = 0;
                foreach (var kvp in query)
                {
                    if (kvp.Key == null)
                    {
                        throw new ArgumentException("Keys in the queryParams dictionary can't be null.");
                    }
                    if (queryCount == 0)
                    {
                        queryString.Append('?');
                    }
                    else
                    {
                        queryString.Append('&');
                    }
                    queryString.Append(System.Web.HttpUtility.UrlPathEncode(kvp.Key));
                    if (kvp.Value != null)
                    {
                        queryString.Append('=');
                        queryString.Append(Uri.EscapeDataString(kvp.Value));
                    }
                    queryCount++;
                }

                // A raw upload gets no default headers; other calls get Accept: application/json.
                defaultHeaders = useDefaultParams ? CreateDefaultHeaders() : new Dictionary<string, string>();
            }

            // Checked before any refresh or network work, so a pre-cancelled call fails at once.
            if (cancellationToken.IsCancellationRequested)
            {
                throw new OperationCanceledException("Cancelled", cancellationToken);
            }

            // Only authenticated calls need a token; unauthenticated calls skip this whole block
            // even when the token has expired.
            if (authenticated && accessToken == null)
            {
               
				// After Logout or DeleteAccount both tokens are null, so authenticated calls fail
				// here without a request.
				if (refreshToken == null)
				{
					throw new WebApiAuthorizationException(WebApiAuthorizationError.NoRefreshToken);
				}

                Task<WebSession> refreshTask = null;
                var isSender = false;
				// The first caller to arrive starts Refresh and becomes the sender. Later callers
				// reuse the same task, so a burst of expired calls sends one refresh request.
				lock (_lock)
				{
					if (_refreshTask == null)
					{
						_refreshTask = Refresh(refreshToken);
                        isSender = true;
					}
                    refreshTask = _refreshTask;
				}

				try
				{
                    // A refresh failure surfaces here for every waiter; the finally block still
                    // runs, so the sender clears the shared task.
                    await refreshTask;
				}
				finally
				{
					// Clearing the task lets a later expiry start a new refresh. Every waiter
					// re-reads _accessToken, which SetTokens updated inside Refresh.
					lock (_lock)
					{
						if (isSender) { _refreshTask = null; }
                        if (_accessToken != null && _accessTokenExpiration.Subtract(DateTime.UtcNow).TotalSeconds >= AccessTokenExpirationSafeTime)
						{
							accessToken = _accessToken;
						}
					}
				}
                
				// The refresh completed, but the stored token is missing or already within the
				// 30-second safety margin.
				if (accessToken == null)
				{
                    throw new WebApiAuthorizationException(WebApiAuthorizationError.RefreshFailed);
				}
            }
            
			string uri;
			// An absolute URL, such as an upload destination, is used as given with only the query
			// string appended.
			if (path.IndexOf("://", StringComparison.Ordinal) >= 0)
			{
				uri = path + queryString;
			}
			else
			{
				uri = BaseURL + path + queryString;
            }
            // Disposed in the finally block whether the send succeeds, fails or retries.
            var request = new HttpRequestMessage(method, uri);
            
			try
            {
                // A new serializer with the ISO 8601 converter is built for each call and used for
                // both the request body and the response.
                var serializer = new JsonSerializer();
                serializer.Converters.Add(new ISO8601JsonConverter());
                if (body != null)
                {
                    // A Stream body is sent raw with bodyContentType. Any other body is serialized
                    // to JSON text and sent as UTF-8 with that content type.
                    var bodyStream = body as Stream;
                    if (bodyStream != null)
                    {
                        request.Content = new StreamContent(bodyStream);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue(bodyContentType);
                    }
                    else
                    {
                        using (var stringWriter = new StringWriter())
                        {
                            serializer.Serialize(stringWriter, body);
                            request.Content = new StringContent(stringWriter.ToString(), new UTF8Encoding(), bodyContentType);
                        }
                    }
                }

                foreach (var kvp in defaultHeaders)
                {
                    request.Headers.Add(kvp.Key, kvp.Value);
                }

                // accessToken is non-null here for authenticated calls, because the refresh path
                // above either set it or threw.
                if (authenticated && accessToken != null)
				{
					request.Headers.Add("Authorization", "Bearer " + accessToken);
				}

				if (headers != null)
				{
					foreach (var kvp in headers)
					{
						request.Headers.Add(kvp.Key, kvp.Value);
					}
				}

                // A second check just before the network send, after headers and body are built.
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException("Cancelled", token.Value);
                }

				try
				{
					// ResponseHeadersRead returns once the headers arrive; the body is read in the
					// branches below, and using disposes the response.
					using (var response = await _client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                    {
                        // Determine Content-Type
                        string contentType = null;
                        IEnumerable<string> contentTypeValues;
                        // Uses the first Content-Type value, drops any parameters and normalizes
                        // it. For example, "Application/JSON; charset=utf-8" becomes
                        // "application/json".
                        if (response.Content.Headers.TryGetValues("Content-Type", out contentTypeValues))
                        {
                            foreach (var v in contentTypeValues)
                            {
                                contentType = v;
                                var semiColonIndex = contentType.IndexOf(';');
                                if (semiColonIndex >= 0)
                                {
                                    contentType = contentType.Substring(0, semiColonIndex);
                                }
                                contentType = contentType.Trim().ToLower();
                                break;
                            }
                        }

                        // When TResponse is string, a 2xx raw body is returned whatever the
                        // content type; an error status goes on to the branches below.
                        if (typeof(string).IsAssignableFrom(typeof(TResponse)) && response.IsSuccessStatusCode)
                        {
                            return (TResponse)(object)await response.Content.ReadAsStringAsync();
                        }
                        else if (contentType == "application/json")
                        {
                            await response.Content.ReadAsStringAsync(); //must consume response fully before creating stream

                            using (var responseStream = await response.Content.ReadAsStreamAsync())
                            {
                                using (var streamReader = new StreamReader(responseStream))
                                {
                                    using (var jsonReader = new JsonTextReader(streamReader))
                                    {
                                        // A 2xx status deserializes TResponse. Any other status
                                        // deserializes an ErrorResponse into
                                        // WebApiServerException, which the catch block checks for
                                        // an expired token.
                                        if ((int)response.StatusCode >= 200 && (int)response.StatusCode < 300)
                                        {
                                            // Task.Run moves the blocking deserialization off the
                                            // calling thread.
                                            return await Task.Run(() => serializer.Deserialize<TResponse>(jsonReader));
                                        }
                                        else
                                        {
                                            throw new WebApiServerException(await Task.Run(() => serializer.Deserialize<ErrorResponse>(jsonReader)));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A response that is not JSON (and not a 2xx requested as string)
                            // always throws, even with a 2xx status. The body is kept in the
                            // exception.
                            var content = await response.Content.ReadAsStringAsync();
                            throw new WebApiUnexpectedResponseException((int)response.StatusCode, content);
                        }
                    }
				}
				catch (Exception ex) {
	                // Once the caller has cancelled, any failure, including HttpClient's own
	                // cancellation, becomes OperationCanceledException. token.Value is safe
	                // because only a supplied token can be cancelled.
	                if (cancellationToken.IsCancellationRequested)
	                {
	                    throw new OperationCanceledException("Cancelled", token.Value);
	                }

	                var webApiServerException = ex as WebApiServerException;
					// On an expired-token error, the access token is cleared and the whole call
					// runs again. The retry finds no token, so it goes through the shared refresh
					// before resending.
					if (webApiServerException != null && webApiServerException.ErrorCode == ErrorCodes.ExpiredAccessToken)
					{					
						lock (_lock)
						{
							_accessToken = null;
						}
	                    return await Request<TRequest, TResponse>(method, path, authenticated, queryParams, headers, body, bodyContentType, token);
	                }

					// Server, unexpected-response and authorization exceptions pass through
					// unchanged.
					if (ex is WebApiException)
					{
						throw;
	                }

	                // Determine if this is an Android error to perform a proper translation
	                if (ex is ConnectException)
	                {
	                    // Connection errors from the Java networking stack are mapped to the
	                    // matching WebExceptionStatus and wrapped in WebApiTransportException.
	                    throw new WebApiTransportException(new WebException(ex.Message, WebExceptionStatus.ConnectFailure));
	                }
	                else if(ex is NoRouteToHostException)
	                {
	                    throw new WebApiTransportException(new WebException(ex.Message, WebExceptionStatus.ConnectFailure));
	                }
	                else if (ex is UnknownHostException)
	                {
	                    throw new WebApiTransportException(new WebException(ex.Message, WebExceptionStatus.NameResolutionFailure));
	                }
	                else if (ex is SocketTimeoutException)
	                {
	                    throw new WebApiTransportException(new WebException(ex.Message, WebExceptionStatus.Timeout));
	                }

					// Any remaining failure is wrapped as a transport error. That includes an
					// HttpClient timeout, which surfaces as TaskCanceledException while the
					// caller's token is not cancelled.
					throw new WebApiTransportException(ex);
				}
			}
            finally {
                if (request != null) { request.Dispose(); }      
            }
		}

        private Dictionary<string, string> CreateDefaultQueryParams()
        {
            // Holds only the API version; Request merges caller parameters over it.
            return new Dictionary<string, string>()
            {
                { "v", ApiVersion.ToString(CultureInfo.InvariantCulture) },
            };
        }

        private Dictionary<string, string> CreateDefaultHeaders()
        {
            return new Dictionary<string, string>()
            {
                { "Accept", "application/json" },
            };
        }

        /// <summary>
        /// With no page tokens, the input is returned unchanged and may be null. Otherwise the
        /// tokens are written into the given dictionary, which is changed in place, or into a new
        /// one when it is null.
        /// </summary>
        private Dictionary<string, string> CreatePaginationQueryParams(string beforePageToken, string nextPageToken, Dictionary<string, string> queryParams = null)
        {
            if (beforePageToken == null && nextPageToken == null) { return queryParams; }
            if (queryParams == null) { queryParams = new Dictionary<string, string>(); }
            if (beforePageToken != null) { queryParams["beforePageToken"] = beforePageToken; }
            if (nextPageToken != null) { queryParams["pageToken"] = nextPageToken; }
            return queryParams;
        }

        /// <summary>
        /// A null position gives null, so no location is sent. If latitude or longitude is exactly
        /// 0, the result is an empty dictionary: (0, 13.4) sends nothing, while (52.5, 13.4) sends
        /// location=52.5,13.4.
        /// </summary>
        private Dictionary<string, string> CreateLocationQueryParam(Plugin.Geolocator.Abstractions.Position position = null)
        {
            if (position == null) {
                return null;
            }
            var queryParams = new Dictionary<string, string>();
            if (position != null && !position.Latitude.Equals(0) && !position.Longitude.Equals(0)) {
                queryParams.Add("location", string.Format(CultureInfo.InvariantCulture, "{0},{1}", position.Latitude, position.Longitude));
            }
            return queryParams;
        }

        /// <summary>
        /// Follows the same rules as CreateLocationQueryParam but builds a lat/lng body: null for a
        /// null position, empty when either coordinate is 0.
        /// </summary>
        private Dictionary<string, double> CreateLocationBody(Plugin.Geolocator.Abstractions.Position position = null)
        {
            if (position == null)
            {
                return null;
            }

            var body = new Dictionary<string, double>();

            if (position != null && !position.Latitude.Equals(0) && !position.Longitude.Equals(0)) {
                body.Add("lat", position.Latitude);
                body.Add("lng", position.Longitude);
            }
            return body;
        }

        /// <summary>
        /// Acts only when a non-empty value differs from the current one; null or empty arguments
        /// keep the current token. Both current values are then written to IDB on one connection. A
        /// storage failure is swallowed, so memory holds the new tokens even if they were not
        /// persisted. The lock is re-entrant, so ParseAccessToken can lock again here.
        /// </summary>
        private void SetTokens(string accessToken, string refreshToken)
        {
            lock (_lock)
            {
                if ((!string.IsNullOrEmpty(accessToken) && !object.Equals(accessToken, _accessToken)) || (!string.IsNullOrEmpty(refreshToken) && !object.Equals(refreshToken, _refreshToken)))
                {
                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        _accessToken = accessToken;
                        ParseAccessToken();
                    }
                    if (!string.IsNullOrEmpty(refreshToken))
                    {
                        _refreshToken = refreshToken;
                        ParseRefreshToken();
                    }
                    var db = GalviLor.ServiceLocator.ServiceLocator.Locate<IDB>();
                    try
                    {
                        var connection = db.Open();
                        db.PutString(connection, AccessTokenDBKey, _accessToken);
                        db.PutString(connection, RefreshTokenDBKey, _refreshToken);
                        connection.Close();
                    }
                    catch (Exception)
                    {
                        // not much to recover here
                    }
                }
            }
        }

        /// <summary>
        /// Clears both tokens, resets the expiry through ParseAccessToken, and writes null for both
        /// keys. Like SetTokens, it ignores storage failures, and it does nothing when both tokens
        /// are already null.
        /// </summary>
        private void DeleteTokens()
        {
            lock (_lock)
            {
                if (_accessToken != null || _refreshToken != null)
                {
                    if (_accessToken != null)
                    {
                        _accessToken = null;
                        ParseAccessToken();
                    }
                    if (_refreshToken != null)
                    {
                        _refreshToken = null;
                        ParseRefreshToken();
                    }
                    var db = GalviLor.ServiceLocator.ServiceLocator.Locate<IDB>();
                    try
                    {
                        var connection = db.Open();
                        db.PutString(connection, AccessTokenDBKey, null);
                        db.PutString(connection, RefreshTokenDBKey, null);
                        connection.Close();
                    }
                    catch (Exception)
                    {
                        // not much to recover here
                    }
                }
            }
        }

        /// <summary>
        /// Runs from the constructor and from inside SetTokens and DeleteTokens. With no token the
        /// expiry becomes DateTime.MinValue; otherwise it comes from the JWT "exp" claim.
        /// </summary>
        private void ParseAccessToken()
        {
            lock (_lock)
            {
                if (_accessToken == null)
                {
                    _accessTokenExpiration = DateTime.MinValue;
                }
                else
                {
                    var payload = JWT.DecodePayload<AccessTokenPayload>(_accessToken);
                    _accessTokenExpiration = payload.Expiration;
                }
            }
        }

        private void ParseRefreshToken()
        {
        }

        /// <summary>
        /// Maps the JWT claims through opt-in JSON properties; ParseAccessToken reads only
        /// Expiration.
        /// </summary>
        [JsonObject(MemberSerialization.OptIn)]
        private class AccessTokenPayload
        {
            [JsonProperty("sub")]
            public string UserUUID { get; set; }

            [JsonProperty("sid")]
            public string SessionUUID { get; set; }

            [JsonProperty("exp")]
            public DateTime Expiration { get; set; }
        }

        [JsonObject(MemberSerialization.OptIn)]
        private class RefreshTokenPayload
        {
            [JsonProperty("key")]
            public string Key { get; set; }

            [JsonProperty("sid")]
            public string SessionUUID { get; set; }
        }

        private class XLogTraceWriter: ITraceWriter
        {
            TraceLevel _levelFilter;

            /// <summary>
            /// The parameterless constructor uses Verbose, the least restrictive Json.NET trace
            /// filter.
            /// </summary>
            public XLogTraceWriter() : this(TraceLevel.Verbose)
            {
            }

            public XLogTraceWriter(TraceLevel levelFilter)
            {
                _levelFilter = levelFilter;
            }

            public TraceLevel LevelFilter => _levelFilter;

            public void Trace(TraceLevel level, string message, Exception ex)
            {
                switch (level)
                {
                    case TraceLevel.Error:
                        break;
                    case TraceLevel.Info:
                        break;
                    case TraceLevel.Verbose:
                        break;
                    case TraceLevel.Warning:
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
