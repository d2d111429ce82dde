/*
 * Loads places and events near the device for a check-in list, caches each kind in fields and
 * exposes them according to the selected list type. GetCheckInPlacesAsync is the entry point: it
 * obtains a position, loads events and/or locations through the two Get methods, and throws if the
 * load was cancelled. Those methods fetch only when nothing is cached or a refresh is forced.
 * ChangeListType only changes which cached arrays the properties expose, and the array properties
 * return empty arrays instead of null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using GalviLor.ServiceLocator;
using Newtonsoft.Json;
using Zalvidor.WebApi;
using Zalvidor.Services;
using Zalvidor.Resources;
using System.Linq;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.ViewModel
{
    public class CheckInPlacesViewModel : BaseViewModel
    {
        public enum PlacesLoadingState
        {
            GettingPosition,
            LoadingPlaces
        }

        public PlacesLoadingState LoadingState { get; private set; }

        const string CustomEventSource = "custom";

        [JsonProperty]
        Position _position;
        public Position Position
        {
            get
            {
                return _position;
            }
        }

        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Holds results whose Source is not "custom"; _customPlaces holds the "custom" ones from
        /// the same response.
        /// </summary>
        [JsonProperty]
        WebNormalPlace[] _places = null;
        [JsonProperty]
        WebNormalPlace[] _customPlaces = null;
        [JsonProperty]
        WebSuggestedPlace[] _suggestedPlaces = null;
        [JsonProperty]
        WebSuggestedPlace _earlierTodaySuggestedPlace = null;

        CheckInPlacesType _placesType;

        WebEventPlace[] _events = null;

        /// <summary>
        /// Shown for Locations and All; for Events an empty array is returned while the cache is
        /// kept, so switching back to Locations shows the places again without a fetch.
        /// </summary>
        public WebNormalPlace[] Places
        {
            get
            {
                if (_placesType == CheckInPlacesType.Locations || _placesType == CheckInPlacesType.All)
                {
                    return _places ?? new WebNormalPlace[0];
                }
                else
                {
                    return new WebNormalPlace[0];
                }
            }
        }

        public WebNormalPlace[] CustomPlaces
        {
            get
            {
                if (_placesType == CheckInPlacesType.Locations || _placesType == CheckInPlacesType.All)
                {
                    return _customPlaces ?? new WebNormalPlace[0];
                }
                else
                {
                    return new WebNormalPlace[0];
                }
            }
        }

        public WebSuggestedPlace[] SuggestedPlaces
        {
            get
            {
                if (_placesType == CheckInPlacesType.Locations || _placesType == CheckInPlacesType.All)
                {
                    return _suggestedPlaces ?? new WebSuggestedPlace[0];
                }
                else
                {
                    return new WebSuggestedPlace[0];
                }
            }
        }

        public WebSuggestedPlace EarlierTodaySuggestedPlace
        {
            get
            {
                if (_placesType == CheckInPlacesType.Locations || _placesType == CheckInPlacesType.All)
                {
                    return _earlierTodaySuggestedPlace;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Shown for Events and All only.
        /// </summary>
        public WebEventPlace[] Events
        {
            get
            {
                if (_placesType == CheckInPlacesType.Events || _placesType == CheckInPlacesType.All)
                {
                    return _events ?? new WebEventPlace[0];
                }
                else
                {
                    return new WebEventPlace[0];
                }
            }
        }

        public CheckInPlacesType PlacesType { get { return _placesType; } }

        public bool Searchable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// All and Locations both use the places text; only Events uses the events text.
        /// </summary>
        public string SearchPlaceholder
        {
            get
            {
                return PlacesType == CheckInPlacesType.Events ? Strings.CheckInEventsSearch : Strings.CheckInPlacesSearch;
            }
        }

        public string SearchHeader
        {
            get
            {
                return PlacesType == CheckInPlacesType.Events ? Strings.CheckInEventsHeaderSearch : Strings.CheckInPlacesHeaderSearch;
            }
        }
        public CheckInPlacesViewModel()
        {
            _placesType = CheckInPlacesType.Locations;
        }
        /// <summary>
        /// Fetches only when a position is known and either the cache is empty or forceRefresh is
        /// set; otherwise it returns the cached array, which can be null. The suggested places and
        /// the earlier-today suggestion are refreshed only together with the places.
        /// </summary>
        public async Task<WebNormalPlace[]> GetCheckInLocationsAsync(
            CancellationTokenSource cancellationTokenSource,
            Action<PlacesLoadingState> loadingStateDelegate = null,
            bool forceRefresh = false)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            if ((_places == null || forceRefresh) && _position != null)
            {
                LoadingState = PlacesLoadingState.LoadingPlaces;
                if (loadingStateDelegate != null)
                {
                    loadingStateDelegate(LoadingState);
                }

                var response = await ServiceLocator.Locate<IWebApi>().Places(
                    _position.Latitude,
                    _position.Longitude,
                    cancellationTokenSource.Token);

                _suggestedPlaces = response.SuggestedPlaces;

                var results = response.SearchResults.Results;

                // Splits one response by source; for example, sources "custom", "a", "custom" give
                // one place and two custom places.
                _places = results.Where(place => place.Source != CustomEventSource).ToArray();
                _customPlaces = results.Where(place => place.Source == CustomEventSource).ToArray();

                var locationService = ServiceLocator.Locate<LocationService>();
                _earlierTodaySuggestedPlace = locationService.GetLastNotificationSuggestedPlace();
            }
            return _places;
        }

        /// <summary>
        /// Follows the same caching rule as locations: with no position, or with a cached array and
        /// no forceRefresh, no request is made, and the return value can be null.
        /// </summary>
        public async Task<WebEventPlace[]> GetCheckInEventsAsync(
            CancellationTokenSource cancellationTokenSource,
            Action<PlacesLoadingState> loadingStateDelegate = null,
            bool forceRefresh = false)
        {
            if ((_events == null || forceRefresh) && _position != null)
            {
                LoadingState = PlacesLoadingState.LoadingPlaces;
                if (loadingStateDelegate != null)
                {
                    loadingStateDelegate(LoadingState);
                }

                var response = await ServiceLocator.Locate<IWebApi>().Events(
                    _position.Latitude,
                    _position.Longitude,
                    cancellationTokenSource.Token);

                _events = response.Results.ToArray();
            }

            return _events;
        }

        /// <summary>
        /// Load places near position.
        /// </summary>
        public async Task<WebPlace[]> GetCheckInPlacesAsync(
            CheckInPlacesType placesType,
            Action<PlacesLoadingState> loadingStateDelegate = null,
            bool forceRefresh = false)
        {
            // Stays null for Events, since only the locations branch sets it; events are read
            // through the Events property instead.
            WebPlace[] places = null;

            _cancellationTokenSource = new CancellationTokenSource();

            // Load position.
            _position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
            // Without a position, the cached places are dropped and a second request is made after
            // reporting GettingPosition. If the position is still null, both loaders skip their
            // fetch, and cached events are kept.
            if (_position == null)
            {
                _places = null;
                _customPlaces = null;

                LoadingState = PlacesLoadingState.GettingPosition;
                if (loadingStateDelegate != null)
                {
                    loadingStateDelegate(LoadingState);
                }

                _position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
            }

            // For All, events load before locations and both use the same token source.
            if (placesType == CheckInPlacesType.All || placesType == CheckInPlacesType.Events)
            {
                await GetCheckInEventsAsync(_cancellationTokenSource, loadingStateDelegate, forceRefresh);
            }

            if (placesType == CheckInPlacesType.All || placesType == CheckInPlacesType.Locations)
            {
                places = await GetCheckInLocationsAsync(_cancellationTokenSource, loadingStateDelegate, forceRefresh);
            }

            // When CancelPlacesRequest runs during the load, it has already disposed this source
            // and set the field to null, which counts as cancelled too.
            if (_cancellationTokenSource?.IsCancellationRequested != false)
            {
                // The caller learns of a cancelled load through a plain Exception instead of a
                // result.
                _cancellationTokenSource?.Dispose();
                _cancellationTokenSource = null;
                throw new Exception();
            }
            else
            {
                // On success the source is disposed and the field cleared, so a later
                // CancelPlacesRequest does nothing.
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }

            return places;
        }

        /// <summary>
        /// Does nothing when no token source is held.
        /// </summary>
        public void CancelPlacesRequest()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Loads nothing; the next reads of the array properties reflect the new type.
        /// </summary>
        public void ChangeListType(CheckInPlacesType newType)
        {
            _placesType = newType;
        }
    }
}
