/*
 * Shows the signed-in user's own profile and check-in timeline. The profile comes from
 * UserController, with an empty placeholder when nobody is signed in. Timeline pages are fetched
 * from the web API, and a page token is kept between calls. The delete methods first call the API
 * with the device's current position, then drop the matching timeline entries locally between
 * WillUpdate and DidUpdate, so the view receives one batch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel {
    public class UserProfileDetailViewModel : BaseProfileDetailViewModel {
        public event Action<WebCheckIn> DeleteCheckInEvent;
        public event Action ShowEditPicturesEvent;
        public event Action ShowEditProfileTextEvent;
        public event Action ShowCheckInEvent;

        /// <summary>
        /// The profile is built by a static method because it must exist before the base
        /// constructor runs.
        /// </summary>
        public UserProfileDetailViewModel() : base(GetUserProfile()) {
        }

        private static WebProfile GetUserProfile() {
            if (ServiceLocator.Locate<UserController>().CurrentProfile == null) {
                // Placeholder with empty arrays, so ProfileImages and other readers get non-null
                // collections.
                return new WebProfile {
                    UserUUID = "",
                    FirstName = "",
                    Gender = "male",
                    Interests = new WebInterest[0] {},
                    Pictures = new WebImage[0] {}
                };
            }

            return ProfileUtils.ToWebProfile(ServiceLocator.Locate<UserController>().CurrentProfile);
        }

        protected override async Task<WebCheckIn[]> FetchTimelineItems(Plugin.Geolocator.Abstractions.Position position = null) {
            // Continues from the stored page token and uses the shared cancellation source, which
            // must be set up before this runs. The returned token is stored for the next page.
            var results = await ServiceLocator.Locate<IWebApi>().CurrentUserCheckIns(_nextPageToken, _cancellationTokenSource.Token);
            _nextPageToken = results.NextPageToken;
            return results.Results;
        }

        public void RefreshProfile() {
            if (ServiceLocator.Locate<UserController>().CurrentProfile != null) {
                Profile = ProfileUtils.ToWebProfile(ServiceLocator.Locate<UserController>().CurrentProfile);
            }
        }

        public async Task<int> GetCheckInCount(WebCheckIn checkin){
            try {
                return await ServiceLocator.Locate<IWebApi>().CheckInCount(checkin);
            } catch (Exception e) {
                HandleException(e);
                // Returns -1 to tell the caller the lookup failed, after the error has been
                // handled.
                return -1;
            }
        }

        /// <summary>
        /// Because this is async void, errors are handled here and never reach the caller. The
        /// local list changes only after the server delete succeeds.
        /// </summary>
        public async void DeleteCheckIn(WebCheckIn checkIn) {
            try {
                var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
                await ServiceLocator.Locate<IWebApi>().DeleteCheckIn(checkIn.UUID, position);

                var indicesToDelete = new List<int>();
                for (var i = 0; i < TimelineItems.Count; i++) {
                    if (TimelineItems[i].UUID == checkIn.UUID) {
                        indicesToDelete.Add(i);
                        // Stops at the first entry with this UUID, so only that one is removed.
                        break;
                    }
                }

                WillUpdate();
                RemoveItemsAtIndices(indicesToDelete);
                RemovedIndices(indicesToDelete);
                DidUpdate();
            } catch (Exception e) {
                HandleException(e);
            }
        }

        public async void DeleteAllCheckInsForPlace(string placeSource, string placeId) {
            try {
                var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
                await ServiceLocator.Locate<IWebApi>().DeleteAllCheckInsForPlace(placeSource, placeId, position);

                var indicesToDelete = new List<int>();
                // Indices are collected in ascending order, which index-based removal needs
                // because earlier removals shift later items.
                for (var i = 0; i < TimelineItems.Count; i++) {
                    if (TimelineItems[i].PlaceID == placeId) {
                        indicesToDelete.Add(i);
                    }
                }

                WillUpdate();
                RemoveItemsAtIndices(indicesToDelete);
                RemovedIndices(indicesToDelete);
                DidUpdate();
            } catch (Exception e) {
                HandleException(e);
            }
        }

        public async void DeleteAllCheckInsForEvent(string eventSource, string eventId) {
            try {
                var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
                await ServiceLocator.Locate<IWebApi>().DeleteAllCheckInsForEvent(eventSource, eventId, position);

                var indicesToDelete = new List<int>();
                // Every entry for the event is collected, not just the first.
                for (var i = 0; i < TimelineItems.Count; i++) {
                    if (TimelineItems[i].EventID == eventId) {
                        indicesToDelete.Add(i);
                    }
                }

                WillUpdate();
                RemoveItemsAtIndices(indicesToDelete);
                RemovedIndices(indicesToDelete);
                DidUpdate();
            } catch (Exception e) {
                HandleException(e);
            }
        }

        public void TriggerDeleteCheckin(WebCheckIn webCheckIn) {
            if (DeleteCheckInEvent != null && webCheckIn != null) {
                DeleteCheckInEvent(webCheckIn);
            }
        }

        public void ShowEditPictures() {
            if (ShowEditPicturesEvent != null) {
                ShowEditPicturesEvent();
            }
        }

        public void ShowEditProfileText() {
            if (ShowEditProfileTextEvent != null) {
                ShowEditProfileTextEvent();
            }
        }

        public void ShowCheckIn() {
            if (ShowCheckInEvent != null) {
                ShowCheckInEvent();
            }
        }

        /// <summary>
        /// Sends the Biography currently held in Profile, so edits must be written to Profile
        /// before this is called.
        /// </summary>
        public async Task UpdateBiography() {
            await ServiceLocator.Locate<UserController>().UpdateProfileBiography(Profile.Biography);
        }
    }
}
