/*
 * Keeps a paged list of check-ins with no repeated UUIDs and loads more of them on request.
 * GetMoreItems gets a position and calls the overridable FetchTimelineItems. It then drops null
 * entries and check-ins whose UUID is already held, appends the rest and reports their indices
 * between WillUpdate and DidUpdate. _currentTimeline and _currentTimelineIds change together on
 * add and on Reset, while _nextPageToken and _hasTriedLoadingItems decide whether another load is
 * attempted. The Show methods pass user actions to subscribers of the matching events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.WebApi;
using Zalvidor.Util;
using Zalvidor.Services;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.ViewModel
{
    public partial class BaseTimelineViewModel : BaseListViewModel, ITimeline
    {
        public enum LoadingStateType
        {
            GettingPosition,
            LoadingData,
        }

        /// <summary>
        /// Set just before the GetMoreItems callback is invoked: GettingPosition while a position
        /// is requested, LoadingData right before the fetch.
        /// </summary>
        public LoadingStateType LoadingState { get; private set; }

        const string CustomEventSource = "custom";

        protected ObservableCollection<WebCheckIn> _currentTimeline;
        /// <summary>
        /// Holds the UUID of every check-in added since the last Reset and is used to skip repeats
        /// from later pages; removing items by index leaves it unchanged.
        /// </summary>
        private ISet<string> _currentTimelineIds;

        /// <summary>
        /// Returns a new List copy on every access, so a loop that reads it on each pass rebuilds
        /// the copy each time; indices into it match _currentTimeline.
        /// </summary>
        public List<WebCheckIn> TimelineItems
        {
            get
            {
                return _currentTimeline.ToList();
            }
        }

        /// <summary>
        /// True until a fetch has completed, so the first GetMoreItems call goes ahead; afterwards
        /// true only while the server supplied a next-page token.
        /// </summary>
        public bool HasMoreItems
        {
            get
            {
                return _nextPageToken != null || !_hasTriedLoadingItems;
            }
        }

        protected bool _hasTriedLoadingItems = false;
        protected string _nextPageToken = null;

        #region Events
        public event Action<string> ShowFullScreenPhotoForUrlEvent;
        public event Action<WebProfile> ShowChatForUserUUIDEvent;
        public event Action<WebProfile> ShowProfileDetailEvent;
        public event Action<object> ShowStoreEvent;
        #endregion

        public BaseTimelineViewModel()
        {
            _currentTimeline = new ObservableCollection<WebCheckIn>();
            _currentTimelineIds = new HashSet<string>();
            _nextPageToken = null;

            _currentTimeline.CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs e)
            {
            };
        }

        /// <summary>
        /// Indices are gathered before clearing, since Count is 0 afterwards; for example, 3 items
        /// give [0, 1, 2]. Clearing the token and the tried flag makes HasMoreItems true again, so
        /// the next GetMoreItems starts from the first page with a fresh position.
        /// </summary>
        public void Reset()
        {
            var indicesToRemove = new List<int>();
            for (int i = 0; i < TimelineItems.Count; i++)
            {
                indicesToRemove.Add(i);
            }

            WillUpdate();

            _currentTimeline.Clear();
            _currentTimelineIds.Clear();

            RemovedIndices(indicesToRemove);
            DidUpdate();

            _nextPageToken = null;
            _hasTriedLoadingItems = false;
        }

        /// <summary>
        /// Returns true when nothing needed loading, including while another load is running, and
        /// false on any failure; cancellation also gives false but is not passed to
        /// HandleException.
        /// </summary>
        public virtual async Task<bool> GetMoreItems(Action<LoadingStateType> loadingStateDelegate = null)
        {
            bool finishedSuccessfully = true;
            if (!HasMoreItems || IsLoadingMore)
            {
                return finishedSuccessfully;
            }

            try
            {
                Position position = ServiceLocator.Locate<LocationService>().CurrentPosition;
                // A fresh position is requested for the first page, when there is no token yet, or
                // when none is cached; later pages reuse the cached position.
                if (position == null || _nextPageToken == null)
                {
                    LoadingState = LoadingStateType.GettingPosition;
                    if (loadingStateDelegate != null)
                    {
                        loadingStateDelegate(LoadingState);
                    }

                    position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
                }

                LoadingMore();

                LoadingState = LoadingStateType.LoadingData;
                if (loadingStateDelegate != null)
                {
                    loadingStateDelegate(LoadingState);
                }

                SetupCancellationToken();
                var parsedTimelineItems = await FetchTimelineItems(position);
                CleanUpCancellation();

                // Set only after a fetch returns, so a failed first fetch leaves HasMoreItems
                // true.
                _hasTriedLoadingItems = true;

                // The filter checks ids held before this batch; the new ids are recorded only
                // after the whole batch has been appended.
                var validTimelineItems = parsedTimelineItems
                    .Where(checkIn => { return checkIn != null && !_currentTimelineIds.Contains(checkIn.UUID); })
                        .ToList();

                var insertedIndices = new List<int>();

                // Indices are computed before any add and continue from the current count: with 3
                // items held and 2 new ones, this yields [3, 4].
                foreach (var x in validTimelineItems)
                {
                    insertedIndices.Add(insertedIndices.Count + TimelineItems.Count);
                }

                WillUpdate();

                validTimelineItems.ForEach(x =>
                {
                    _currentTimeline.Add(x);
                });

                foreach (var x in validTimelineItems)
                {
                    _currentTimelineIds.Add(x.UUID);
                }

                AddedIndices(insertedIndices);
                DidUpdate();
            }
            catch (Exception e)
            {
                finishedSuccessfully = false;

                if (!CanceledHelper.IsCanceledException(e))
                {
                    HandleException(e);
                }
            }
            finally
            {
                DoneLoadingMore();
            }

            return finishedSuccessfully;
        }

        /// <summary>
        /// Hides the base method so that empty or whitespace-only messages are sent as null; for
        /// example, "  " becomes null.
        /// </summary>
        public async new Task<WebRatingAction> RateUser(WebProfile profile, Rating rating, string message = null)
        {
            return await base.RateUser(profile, rating, string.IsNullOrWhiteSpace(message) ? null : message);
        }

        /// <summary>
        /// Takes indices into the TimelineItems copy, looks up each element in _currentTimeline and
        /// passes the resulting positions, together with the collection, to the base overload.
        /// </summary>
        protected virtual void RemoveItemsAtIndices(List<int> indices)
        {
            var timelineIndices = new List<int>();
            for (int i = 0; i < indices.Count; i++)
            {
                var elementToRemove = TimelineItems[indices[i]];
                var index = _currentTimeline.IndexOf(elementToRemove);
                timelineIndices.Add(index);
            }

            RemoveItemsAtIndices(_currentTimeline, timelineIndices);
        }

        public void ShowProfileDetail(WebProfile webProfile)
        {
            if (ShowProfileDetailEvent != null)
            {
                if (webProfile != null)
                {
                    ShowProfileDetailEvent(webProfile);
                }
            }
        }

        /// <summary>
        /// Raised only when a handler is attached and the profile has a non-empty first name.
        /// </summary>
        public void ShowChatForUserUUID(WebProfile webProfile)
        {
            if (ShowChatForUserUUIDEvent != null)
            {
                if (webProfile != null)
                {
                    if (!string.IsNullOrEmpty(webProfile.FirstName))
                    {
                        ShowChatForUserUUIDEvent(webProfile);
                    }
                }
            }
        }

        public void ShowFullScreenPhotoForUrl(string photoUrl)
        {
            if (ShowFullScreenPhotoForUrlEvent != null)
            {
                if (!string.IsNullOrEmpty(photoUrl))
                {
                    ShowFullScreenPhotoForUrlEvent(photoUrl);
                }
            }
        }

        public void ShowStore(object defaultPage)
        {
            if (ShowStoreEvent != null)
            {
                ShowStoreEvent(defaultPage);
            }
        }

        /// <summary>
        /// Yields no items and is meant to be overridden. With this version, the first GetMoreItems
        /// call adds nothing, and since no token is set, HasMoreItems then turns false.
        /// </summary>
        protected virtual Task<WebCheckIn[]> FetchTimelineItems(Position position = null)
        {
            return Task.FromResult(new WebCheckIn[0]);
        }
    }
}
