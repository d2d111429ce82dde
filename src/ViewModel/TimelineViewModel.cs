/*
 * A timeline whose server feed follows Filter. The Liked feed is paged with a next-page token,
 * while the Hero and All feeds return one check-in and are fetched only while the list is empty. A
 * 404 from the server counts as an empty result, and other server errors propagate. Filter is
 * serialized as "filter" under opt-in serialization and must be present when reading JSON.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.WebApi;
using Zalvidor.Services;
using Plugin.Geolocator.Abstractions;
using Newtonsoft.Json;
using Zalvidor.Resources;

namespace Zalvidor.ViewModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class TimelineViewModel : BaseTimelineViewModel
    {
        [JsonProperty("filter")]
        [JsonRequired]
        public TimelineFilterViewModel.TimelineFilterMode Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Hides the base property rather than overriding it, so code typed as the base class,
        /// including its GetMoreItems, still uses the base check. For Liked it defers to the token;
        /// otherwise it is true until a load has been tried, and afterwards while any item is held.
        /// </summary>
        public bool HasMoreItems
        {
            get
            {
                if (Filter == TimelineFilterViewModel.TimelineFilterMode.Liked)
                {
                    return base.HasMoreItems;
                }
                else
                {
                    // If we haven't tried loading any data, then return true so that we trigger a load.
                    if (!_hasTriedLoadingItems)
                    {
                        return true;
                    }

                    return TimelineItems.Count > 0;
                }
            }
        }

        public WebTimelineMetadata TimelineMetadata { get; set; }

        public TimelineViewModel() : base()
        {
        }

        protected override void RemoveItemsAtIndices(List<int> indices)
        {
            base.RemoveItemsAtIndices(indices);
        }

        protected override async Task<WebCheckIn[]> FetchTimelineItems(Position position = null)
        {
            WebCheckIn[] parsedTimelineItems = null;

            var api = ServiceLocator.Locate<IWebApi>();

            try
            {
                switch (Filter)
                {
                    case TimelineFilterViewModel.TimelineFilterMode.Liked:
                        {
                            // Only the Liked filter pages with _nextPageToken.
                            var listTimeline = await api.LikesYouTimeline(position, _nextPageToken, _cancellationTokenSource.Token);
                            TimelineMetadata = listTimeline.TimelineMetadata;
                            _nextPageToken = listTimeline.NextPageToken;
                            parsedTimelineItems = listTimeline.CheckIns;
                        }
                        break;

                    case TimelineFilterViewModel.TimelineFilterMode.Hero:
                        if (TimelineItems.Count > 0)
                        {
                            // We want to execute this for only the first time the user sees this page.
                            return new WebCheckIn[0];
                        }

                        var heroSlideshowTimeline = await api.HeroTimeline(position, _cancellationTokenSource.Token);
                        TimelineMetadata = heroSlideshowTimeline.TimelineMetadata;
                        // The single check-in is wrapped in an array; a null check-in is then
                        // dropped by the null filter in GetMoreItems.
                        parsedTimelineItems = new WebCheckIn[] { heroSlideshowTimeline.CheckIn };
                        break;

                    default:
                        if (TimelineItems.Count > 0)
                        {
                            // We want to execute this for only the first time the user sees this page.
                            return new WebCheckIn[0];
                        }

                        var allSlideshowTimeline = await api.AllTimeline(position, _cancellationTokenSource.Token);
                        TimelineMetadata = allSlideshowTimeline.TimelineMetadata;
                        parsedTimelineItems = new WebCheckIn[] { allSlideshowTimeline.CheckIn };
                        break;
                }
            }
            catch (WebApiServerException ex)
            {
                // We only want to consume the HTTP 404 responses indicating no
                // new data.
                if (ex.Status == 404)
                {
                    parsedTimelineItems = new WebCheckIn[0];
                }
                else
                {
                    throw;
                }
            }

            return parsedTimelineItems;
        }

        public void OnStop()
        {
        }
        /// <summary>
        /// Collects every index in the current list whose author is the rated user; for example,
        /// authors A, B, A and a rating of A give [0, 2]. It removes those items through the
        /// index-mapping override, reports the same indices and returns their count. A null rating
        /// returns 0 with no update notifications.
        /// </summary>
        public int UpdateTimelineItemsForRating(Zalvidor.WebApi.WebUserRating rating)
        {
            if (rating == null)
            {
                return 0;
            }

            List<int> indicesToRemove = new List<int>();

            for (int i = 0; i < TimelineItems.Count; i++)
            {
                if (TimelineItems[i].UserUUID == rating.RatedUserUUID)
                {
                    indicesToRemove.Add(i);
                }
            }

            WillUpdate();
            RemoveItemsAtIndices(indicesToRemove);
            RemovedIndices(indicesToRemove);
            DidUpdate();

            return indicesToRemove.Count;
        }

        /// <summary>
        /// Defers entirely to the base load, which checks the base HasMoreItems.
        /// </summary>
        public override async Task<bool> GetMoreItems(Action<LoadingStateType> loadingStateDelegate = null)
        {
            return await base.GetMoreItems(loadingStateDelegate);
        }
    }
}
