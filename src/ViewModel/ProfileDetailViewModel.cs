/*
 * Shows another member's profile with their check-ins fetched page by page, and copies ratings of
 * that member made elsewhere into the shown profile. The constructors subscribe OnUserRated to
 * UserRated and OnStop removes it, so OnStop is needed once the view is done.
 */
using System;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.WebApi;
using Zalvidor.Util;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.ViewModel
{
    public class ProfileDetailViewModel : BaseProfileDetailViewModel
    {
        /// <summary>
        /// Null when logged out; otherwise finds the common interests between the signed-in user's
        /// profile and Profile.
        /// </summary>
        public string CommonInterests
        {
            get
            {
                bool loggedOut = !ServiceLocator.Locate<UserController>().IsLoggedIn;

                if (loggedOut)
                {
                    return null;
                }
                else
                {
                    WebProfile myWebProfile = ServiceLocator.Locate<UserController>().CurrentProfile.ToWebProfile();
                    WebProfile otherWebProfile = Profile;
                    return myWebProfile.FindCommonInterests(otherWebProfile);
                }
            }
        }

        public ProfileDetailViewModel()
            : base()
        {
            UserRated += OnUserRated;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the rating handler is also subscribed
        /// exactly once here.
        /// </summary>
        public ProfileDetailViewModel(WebProfile profile)
            : this()
        {
            Profile = profile;
        }

        public void OnStop()
        {
            UserRated -= OnUserRated;
        }

        /// <summary>
        /// Requests the page after _nextPageToken for this profile's user and stores the server's
        /// next token for the following call.
        /// </summary>
        protected override async Task<WebCheckIn[]> FetchTimelineItems(Position position = null)
        {
            var webTimeline = await ServiceLocator.Locate<IWebApi>().CheckIns(
                           Profile.UserUUID,
                           _nextPageToken,
                           _cancellationTokenSource.Token);

            _nextPageToken = webTimeline.NextPageToken;

            return webTimeline.Results;
        }

        void OnUserRated(WebProfile profile, WebRatingAction action)
        {
            if (Profile != null && Profile.UserUUID == profile.UserUUID)
            {
                // Keeps the displayed rating in step with a rating of the same member made
                // elsewhere. Nothing changes before a profile is set.
                Profile.UserRating = action.Rating;
            }
        }
    }
}
