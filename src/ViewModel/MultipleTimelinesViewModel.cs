/*
 * Keeps three timelines, All, Hero and Liked, and exposes the one that matches Filter.ActiveMode
 * as the active timeline. Item lists, paging state, OnStop, Reset and GetMoreItems are forwarded
 * to that timeline. Every inner timeline event is raised again with a flag telling whether it came
 * from the active timeline, so views can ignore background updates. On a filter switch, a timeline
 * that has never been asked for items is cleared and loaded. Otherwise the view is shifted from
 * the old item count to the new one with remove, add and update index ranges. Ratings, matches and
 * unmatches refresh the active timeline and bring the others into step; the hero and liked badge
 * counts come from the active timeline's metadata after each load.
 */
using System;
using System.Collections.Generic;
using Zalvidor.WebApi;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.Util;
using System.Linq;
using System.Threading.Tasks;

namespace Zalvidor.ViewModel
{
	public class MultipleTimelinesViewModel : BaseViewModel, ITimeline
	{
		/// <summary>
		/// Created on first access through Filter, which also subscribes to its change events.
		/// </summary>
		TimelineFilterViewModel _filterViewModel;
		/// <summary>
		/// Item count of the timeline that was shown before a filter switch, recorded in
		/// OnFilterWillChanged and used to build index ranges for the switch.
		/// </summary>
		int _numberOfItemsBeforeApplyingNewFilter;

		TimelineViewModel _timelineAll;
		TimelineViewModel _timelineHero;
		TimelineViewModel _timelineLikesYou;

		/// <summary>
		/// Set to true once a mode has been asked for items; nothing in this class sets them back
		/// to false. OnFilterDidChange treats false as needing a first load.
		/// </summary>
		bool _getMoreItemsHasCalledForAll = false;
		bool _getMoreItemsHasCalledForHero = false;
		bool _getMoreItemsHasCalledForLikesYou = false;

		/// <summary>
		/// Badge counts, taken from the metadata of the last load or cut in place after a rating in
		/// Liked mode.
		/// </summary>
		long _heroItemIndicator = 0;
		long _likedItemIndicator = 0;

		#region public events

		public event Action<WebProfile, WebRatingAction> UserRated;
		public event Action<bool, int[]> AddedItems;
		public event Action<bool, int[]> UpdatedItems;
		public event Action<bool, int[]> RemovedItems;
		public event Action<bool, int, int> MovedItem;
		public event Action<bool> WillUpdateItems;
		public event Action<bool> DidUpdateItems;
		public event Action<bool> LoadingMoreItems;
		public event Action<bool> FinishedLoadingMoreItems;
		public event Action<object> ShowStoreEvent;
		public event Action<string> ShowFullScreenPhotoForUrlEvent;
		public event Action<WebProfile> ShowChatForUserUUIDEvent;
		public event Action<WebProfile> ShowProfileDetailEvent;
		public event Action TimelineInfoDidChange;

		#endregion public events

		#region public props

		public bool IsLoadingMore => ActiveTimelineViewModel.IsLoadingMore;

		public bool HasMoreItems => ActiveTimelineViewModel.HasMoreItems;

		/// <summary>
		/// Any read of ActiveTimelineViewModel or Is1By1Timeline goes through here, so the filter
		/// and its subscriptions exist from the first such read.
		/// </summary>
		public TimelineFilterViewModel Filter
		{
			get
			{
				if (_filterViewModel == null)
				{
				    _filterViewModel = new TimelineFilterViewModel();
				    _filterViewModel.FilterWillChanged += OnFilterWillChanged;
				    _filterViewModel.FilterDidChanged += OnFilterDidChange;
				}

				return _filterViewModel;
			}
	    }

		public long HeroItemIndicator
		{
			get { return _heroItemIndicator; }
		}

		public long LikedItemIndicator
		{
			get { return _likedItemIndicator; }
		}

		/// <summary>
		/// All and Hero count as one-by-one modes; Liked is the only other mode handled here.
		/// </summary>
		public bool Is1By1Timeline
		{
			get
			{
				return Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Hero ||
				       Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.All;
			}
		}

		/// <summary>
		/// Any mode other than All or Hero resolves to the likes timeline.
		/// </summary>
		public TimelineViewModel ActiveTimelineViewModel
		{
			get
			{
				if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.All)
				{
					return _timelineAll;
				}

				if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Hero)
				{
					return _timelineHero;
				}

				return _timelineLikesYou;
			}
		}

		public List<WebCheckIn> TimelineItems => ActiveTimelineViewModel.TimelineItems;

		#endregion public props

		#region constructor

		public MultipleTimelinesViewModel()
		{
			_timelineAll = new TimelineViewModel();
			_timelineAll.Filter = TimelineFilterViewModel.TimelineFilterMode.All;

			_timelineHero = new TimelineViewModel();
			_timelineHero.Filter = TimelineFilterViewModel.TimelineFilterMode.Hero;

			_timelineLikesYou = new TimelineViewModel();
			_timelineLikesYou.Filter = TimelineFilterViewModel.TimelineFilterMode.Liked;

			// All three timelines share the same handlers; each handler tells them apart by
			// comparing the sender with the currently active timeline.
			foreach (var timeline in new[]{_timelineAll, _timelineHero, _timelineLikesYou})
			{
				timeline.UserRated += OnUserRated;
				timeline.AddedItems += OnAddedItems;
				timeline.RemovedItems += OnRemovedItems;
				timeline.UpdatedItems += OnUpdatedItems;
				timeline.MovedItem += OnMovedItem;
                timeline.WillUpdateItems += OnWillUpdateItems;
                timeline.DidUpdateItems += OnDidUpdateItems;
                timeline.LoadingMoreItems += OnLoadingMoreItems;
				timeline.FinishedLoadingMoreItems += OnFinishedLoadingMoreItems;
				timeline.ShowStoreEvent += OnShowStoreEvent;
				timeline.ShowProfileDetailEvent += OnShowProfileDetail;
				timeline.ShowFullScreenPhotoForUrlEvent += OnShowFullScreenPhotoForUrl;
				timeline.ShowChatForUserUUIDEvent += OnShowChatForUserUUID;
			}

			// Subscribing to the located ChatService ties this instance's lifetime to that service
			// until OnDestroy detaches.
			ServiceLocator.Locate<ChatService>().ReceivedMatchEvent += OnMatchEventReceived;
			ServiceLocator.Locate<ChatService>().ReceivedUnMatchEvent += OnUnmatchEventReceived;
		}

		/// <summary>
		/// Detaching here only runs once the object is collected. While ChatService holds
		/// OnMatchEventReceived, it keeps this instance reachable, so OnDestroy detaches from it.
		/// </summary>
		~MultipleTimelinesViewModel()
		{
			if (_filterViewModel != null)
			{
			    _filterViewModel.FilterDidChanged -= OnFilterDidChange;
			    _filterViewModel.FilterWillChanged -= OnFilterWillChanged;
			}

			foreach (var timeline in new[] { _timelineAll, _timelineHero, _timelineLikesYou })
			{
				timeline.UserRated -= OnUserRated;
				timeline.AddedItems -= OnAddedItems;
				timeline.RemovedItems -= OnRemovedItems;
				timeline.UpdatedItems -= OnUpdatedItems;
				timeline.MovedItem -= OnMovedItem;
                timeline.WillUpdateItems -= OnWillUpdateItems;
                timeline.DidUpdateItems -= OnDidUpdateItems;
                timeline.LoadingMoreItems -= OnLoadingMoreItems;
				timeline.FinishedLoadingMoreItems -= OnFinishedLoadingMoreItems;
				timeline.ShowStoreEvent -= OnShowStoreEvent;
				timeline.ShowProfileDetailEvent -= OnShowProfileDetail;
				timeline.ShowFullScreenPhotoForUrlEvent -= OnShowFullScreenPhotoForUrl;
				timeline.ShowChatForUserUUIDEvent -= OnShowChatForUserUUID;
			}

			ServiceLocator.Locate<ChatService>().ReceivedMatchEvent -= OnMatchEventReceived;
			ServiceLocator.Locate<ChatService>().ReceivedUnMatchEvent -= OnUnmatchEventReceived;
		}

		#endregion constructor

		#region public methods

		public void OnStop()
		{
			ActiveTimelineViewModel.OnStop();
		}

		/// <summary>
		/// Only the ChatService handlers are removed here; the inner timeline and filter
		/// subscriptions point at objects this instance owns and stay attached.
		/// </summary>
		public void OnDestroy()
		{
			ServiceLocator.Locate<ChatService>().ReceivedMatchEvent -= OnMatchEventReceived;
			ServiceLocator.Locate<ChatService>().ReceivedUnMatchEvent -= OnUnmatchEventReceived;
		}

		public void CancelRequest()
		{
			ActiveTimelineViewModel.CancelRequest();
		}

		public void Reset()
		{
			ActiveTimelineViewModel.Reset();
		}

		/// <summary>
		/// The mode is flagged as loaded before the await, so a filter switch during the load does
		/// not start a second first load.
		/// </summary>
		public async Task<bool> GetMoreItems(Action<BaseTimelineViewModel.LoadingStateType> loadingStateDelegate = null)
		{
			if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Liked)
			{
				_getMoreItemsHasCalledForLikesYou = true;
			}
			else if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Hero)
			{
				_getMoreItemsHasCalledForHero = true;
			}
			else // All
			{
				_getMoreItemsHasCalledForAll = true;
			}

			// ActiveTimelineViewModel is read again after the await, so the metadata below comes
			// from whichever timeline is active at that moment.
			var wasLoaded = await ActiveTimelineViewModel.GetMoreItems(loadingStateDelegate);

			// A failed load or missing metadata resets both badges to 0; TimelineInfoDidChange
			// fires in either case.
			if (wasLoaded && ActiveTimelineViewModel.TimelineMetadata != null)
			{
				_likedItemIndicator = ActiveTimelineViewModel.TimelineMetadata.LikedCount;
				_heroItemIndicator = ActiveTimelineViewModel.TimelineMetadata.HeldenCount;
			}
			else
			{
				_likedItemIndicator = 0;
				_heroItemIndicator = 0;
			}

			TimelineInfoDidChange?.Invoke();

			return wasLoaded;
		}
		/// <summary>
		/// The 1-by-1 modes (All, Hero) reload from scratch after a rating. Liked only drops the
		/// rated entries and lowers its badge by the number removed, e.g. 5 liked with 2 removed
		/// leaves 3.
		/// </summary>
		public async void UpdateTimelineItemsForRating(WebUserRating rating)
		{
			if (Is1By1Timeline)
			{
				Reset();
				await GetMoreItems();
			}
			else
			{
				var removedItemsCount = ActiveTimelineViewModel.UpdateTimelineItemsForRating(rating);
				_likedItemIndicator -= removedItemsCount;
			}

			// The inactive timelines are refreshed as well. All is always reloaded. Hero is
			// reloaded and Liked is trimmed only when a subscription is active.
			var subscriptionService = ServiceLocator.Locate<SubscriptionService>();
			if (_timelineAll != ActiveTimelineViewModel)
			{
				_getMoreItemsHasCalledForAll = true;
				_timelineAll.Reset();
				// These awaits run in turn, so a Hero reload starts only after All has finished
				// loading.
				await _timelineAll.GetMoreItems();
			}

			if (_timelineHero != ActiveTimelineViewModel && subscriptionService.HasActiveSubscription)
			{
				_getMoreItemsHasCalledForHero = true;
				_timelineHero.Reset();
				await _timelineHero.GetMoreItems();
			}

			if (_timelineLikesYou != ActiveTimelineViewModel && subscriptionService.HasActiveSubscription)
			{
				_timelineLikesYou.UpdateTimelineItemsForRating(rating);
			}
		}

		/// <summary>
		/// Any mode other than All or Hero returns the likes timeline's items.
		/// </summary>
		public List<WebCheckIn> GetTimelineItems(TimelineFilterViewModel.TimelineFilterMode filter)
		{
			if (filter == TimelineFilterViewModel.TimelineFilterMode.All)
			{
				return _timelineAll.TimelineItems;
			}
			if (filter == TimelineFilterViewModel.TimelineFilterMode.Hero)
			{
				return _timelineHero.TimelineItems;
			}
			return _timelineLikesYou.TimelineItems;
		}

		#endregion public methods

		#region private methods

		/// <summary>
		/// Tells views to drop every row shown before the switch; for example, 12 old items give
		/// indexes 0 through 11.
		/// </summary>
		private void ClearTimeline()
		{
			WillUpdateItems?.Invoke(true);

			RemovedItems(true, Enumerable.Range(0, _numberOfItemsBeforeApplyingNewFilter).ToArray());

			DidUpdateItems?.Invoke(true);
		}

		#endregion private methods

		#region event triggers

		/// <summary>
		/// When the new mode is already loaded, the view is adjusted from the old count to the new
		/// one. With 10 old and 4 new items, indexes 4..9 are removed and 0..3 updated; with 3 old
		/// and 7 new, 3..6 are added and 0..2 updated.
		/// </summary>
		private async void OnFilterDidChange()
		{
			if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Liked && !_getMoreItemsHasCalledForLikesYou)
			{
				ClearTimeline();
				await GetMoreItems();
				return;
			}
			if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Hero && !_getMoreItemsHasCalledForHero)
			{
				ClearTimeline();
				await GetMoreItems();
				return;
			}
			if (Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.All && !_getMoreItemsHasCalledForAll)
			{
				ClearTimeline();
				await GetMoreItems();
				return;
			}

			// The new count comes from the timeline active after the switch, the old one from the
			// snapshot taken before it.
			var items = ActiveTimelineViewModel.TimelineItems.Count;
			var oldItems = _numberOfItemsBeforeApplyingNewFilter;

			WillUpdateItems?.Invoke(true);

			if (oldItems > items)
			{
				RemovedItems(true, Enumerable.Range(items, oldItems - items).ToArray());
			}
			else if (oldItems < items)
			{
				AddedItems(true, Enumerable.Range(oldItems, items - oldItems).ToArray());
			}

			UpdatedItems(true, Enumerable.Range(0, Math.Min(oldItems, items)).ToArray());

			DidUpdateItems?.Invoke(true);
		}

		private void OnUserRated(WebProfile profile, WebRatingAction ratingAction)
		{
			UserRated?.Invoke(profile, ratingAction);

			// Each rating also triggers a refresh of the timelines through
			// UpdateTimelineItemsForRating.
			UpdateTimelineItemsForRating(ratingAction.Rating);
		}

		void OnMatchEventReceived(Message message, Profile profile)
		{
			// A null profile passes a null rating on to UpdateTimelineItemsForRating.
			UpdateTimelineItemsForRating(profile?.ToWebProfile().UserRating);
		}

		void OnUnmatchEventReceived(Message message, Profile profile)
		{
			UpdateTimelineItemsForRating(profile?.ToWebProfile().UserRating);
		}

		protected void OnShowProfileDetail(WebProfile profile)
		{
			ShowProfileDetailEvent?.Invoke(profile);
		}

		protected void OnShowFullScreenPhotoForUrl(string url)
		{
			ShowFullScreenPhotoForUrlEvent?.Invoke(url);
		}

		protected void OnShowChatForUserUUID(WebProfile profile)
		{
			ShowChatForUserUUIDEvent?.Invoke(profile);
		}

		#region internal timeline event triggers

		protected void OnAddedItems(BaseListViewModel source, int[] items)
		{
			if (AddedItems != null)
			{
				// The flag reflects the active mode at the moment the inner timeline raises the
				// event.
				bool isActiveSource = source == ActiveTimelineViewModel;
				AddedItems(isActiveSource, items);
			}
		}

		protected void OnMovedItem(BaseListViewModel source, int fromIndex, int toIndex)
		{
			if (MovedItem != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				MovedItem(isActiveSource, fromIndex, toIndex);
			}
		}

		protected void OnUpdatedItems(BaseListViewModel source, int[] items)
		{
			if (UpdatedItems != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				UpdatedItems(isActiveSource, items);
			}
		}

		protected void OnRemovedItems(BaseListViewModel source, int[] items)
		{
			if (RemovedItems != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				RemovedItems(isActiveSource, items);
			}
		}

		protected void OnWillUpdateItems(BaseListViewModel source)
		{
			if (WillUpdateItems != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				WillUpdateItems(isActiveSource);
			}
		}

		protected void OnDidUpdateItems(BaseListViewModel source)
		{
			if (DidUpdateItems != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				DidUpdateItems(isActiveSource);
			}
		}

		protected void OnLoadingMoreItems(BaseListViewModel source)
		{
			if (LoadingMoreItems != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				LoadingMoreItems(isActiveSource);
			}
		}

		protected void OnFinishedLoadingMoreItems(BaseListViewModel source)
		{
			if (FinishedLoadingMoreItems != null)
			{
				bool isActiveSource = source == ActiveTimelineViewModel;
				FinishedLoadingMoreItems(isActiveSource);
			}
		}

		protected void OnShowStoreEvent(object defaultPage)
		{
			ShowStoreEvent?.Invoke(defaultPage);
		}

		/// <summary>
		/// Records the count from whichever timeline is active when FilterWillChanged fires;
		/// OnFilterDidChange compares it with the newly active timeline's count.
		/// </summary>
		private void OnFilterWillChanged()
		{
			_numberOfItemsBeforeApplyingNewFilter = TimelineItems.Count;
		}

		private void OnTimelineInfoUpdate()
		{
			TimelineInfoDidChange?.Invoke();
		}

		#endregion internal timeline event triggers

		#endregion event triggers
	}
}
