/*
 * Shared base for fragments that show the active timeline of a MultipleTimelinesViewModel as a
 * vertical list with an optional header row and a progress footer, refreshed by a swipe. OnCreate
 * builds a CheckInAdapter and wraps it in a DecorRecyclerViewAdapter once. Each OnCreateView
 * attaches that wrapper to the new RecyclerView, subscribes to the view model's events and starts
 * a fresh load, and OnDestroyView detaches the wrapper and removes the same handlers. Item events
 * reach the adapter only when they concern the active timeline, while loading events switch the
 * swipe spinner or the footer's progress bar on and off. Subclasses pick the adapter mode and the
 * header, and OnDestroy cancels the pending request and ends the view model.
 */
using System;

using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;

using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Adapters.ViewHolders;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Zalvidor.Util;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Utils;

namespace Zalvidor.Droid.Fragments
{
    public abstract class BaseMultipleTimelineFragment : BaseToolbarFragment, SwipeRefreshLayout.IOnRefreshListener
    {

        #region Instance Variables

        protected RecyclerView.LayoutManager _recyclerViewLayoutManager;
        /// <summary>
        /// Wraps _adapter and puts header and footer rows around its items; this wrapper, not
        /// _adapter, is what the RecyclerView is given.
        /// </summary>
        protected DecorRecyclerViewAdapter _headerFooterAdapter;

        protected CheckInAdapter _adapter;

        protected BaseProfileDetailFooterHolder _footerHolder;

        #endregion Instance Variables

        #region Abstract Methods

        /// <summary>
        /// Supplied by subclasses and passed to the CheckInAdapter constructor in OnCreate.
        /// </summary>
        protected abstract CheckInAdapter.Mode CheckInMode { get; }
        /// <summary>
        /// A null value means no header row is added in OnCreateView.
        /// </summary>
        protected abstract DecorRecyclerViewAdapter.Holder HeaderHolder { get; }

        #endregion Abstract Methods

        #region Properties

        /// <summary>
        /// Kept in the base class's _viewModel; the getter casts with as, so it yields null if a
        /// view model of another type is stored there.
        /// </summary>
        protected MultipleTimelinesViewModel ViewModel
        {
            get { return _viewModel as MultipleTimelinesViewModel; }
            set { _viewModel = value; }
        }

        /// <summary>
        /// Built on first read, inflating the footer layout against _recyclerView and passing the
        /// active timeline view model current at that moment; later reads return that same holder.
        /// Being virtual, an override may return null, which is why callers check it.
        /// </summary>
        protected virtual BaseProfileDetailFooterHolder FooterHolder
        {
            get
            {
                if (_footerHolder == null)
                {
                    _footerHolder = new BaseProfileDetailFooterHolder(_parentActivity.LayoutInflater.Inflate(Resource.Layout.adapter_profile_detail_footer, _recyclerView, false), ViewModel.ActiveTimelineViewModel);
                }

                return _footerHolder;
            }
        }

        #endregion Properties

        [InjectView(Resource.Id.recyclerView)]
        protected RecyclerView _recyclerView;

        [InjectView(Resource.Id.swipe_layout)]
        protected SwipeRefreshLayout _swipeLayout;


        #region Lifecycle Event Handling

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The adapters are made once per fragment and kept across view re-creation. Header and
            // footer are added to them with the first view only.
            _adapter = new CheckInAdapter(ViewModel, CheckInMode);
            _headerFooterAdapter = new DecorRecyclerViewAdapter(_adapter);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            _swipeLayout.SetOnRefreshListener(this);

            _recyclerViewLayoutManager = new LinearLayoutManager(inflater.Context, LinearLayoutManager.Vertical, false);
            _recyclerView.SetLayoutManager(_recyclerViewLayoutManager);

            if (HeaderHolder != null && _headerFooterAdapter.HeaderCount == 0)
            {
                _headerFooterAdapter.AddHeader(HeaderHolder);
            }

            if (FooterHolder != null && _headerFooterAdapter.FooterCount == 0)
            {
                _headerFooterAdapter.AddFooter(FooterHolder);
            }

            _recyclerView.SetAdapter(_headerFooterAdapter);

            // Each handler added here is removed in OnDestroyView, so a re-created view never
            // receives an event twice.
            ViewModel.AddedItems += OnItemsAdded;
            ViewModel.RemovedItems += OnItemsRemoved;
            ViewModel.UpdatedItems += OnItemsChanged;
            ViewModel.LoadingMoreItems += OnLoadingMoreItems;
            ViewModel.FinishedLoadingMoreItems += OnFinishedLoadingMoreItems;
            ViewModel.ShowProfileDetailEvent += OnShowProfileDetail;
            ViewModel.UserRated += OnUserRated;
            ViewModel.ShowFullScreenPhotoForUrlEvent += OnShowFullScreenPhotoForUrl;
            ViewModel.ShowChatForUserUUIDEvent += OnShowChatForUserUUID;

            // Each new view clears the view model and loads from the start, with userInitiated
            // false.
            DoRefresh(false);

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // The old list lets go of the header and footer views, so the next view can show them.
            _recyclerView.SetAdapter(null);

            // Mirrors the subscriptions in OnCreateView; a handler left attached would keep
            // updating a view that is gone.
            ViewModel.AddedItems -= OnItemsAdded;
            ViewModel.RemovedItems -= OnItemsRemoved;
            ViewModel.UpdatedItems -= OnItemsChanged;
            ViewModel.LoadingMoreItems -= OnLoadingMoreItems;
            ViewModel.FinishedLoadingMoreItems -= OnFinishedLoadingMoreItems;
            ViewModel.ShowProfileDetailEvent -= OnShowProfileDetail;
            ViewModel.UserRated -= OnUserRated;
            ViewModel.ShowFullScreenPhotoForUrlEvent -= OnShowFullScreenPhotoForUrl;
            ViewModel.ShowChatForUserUUIDEvent -= OnShowChatForUserUUID;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Runs when the fragment itself is destroyed, not when only its view is, so a load
            // started by one view can carry on until here.
            ViewModel.CancelRequest();
            ViewModel.OnDestroy();
        }

        #endregion Lifecycle Event Handling

        #region SavedInstanceState Handling

        protected override void RestoreViewModel(Bundle savedInstanceState)
        {
            // Takes the MultipleTimelinesViewModel back out of the saved bundle through the base
            // class helper.
            ViewModel = GetViewModelFromSavedState<MultipleTimelinesViewModel>(savedInstanceState);
        }
        #endregion SavedInstanceState Handling

        #region SwipeRefreshLayout Access

        /// <summary>
        /// Called by the SwipeRefreshLayout. When the swipe layout is disabled its spinner isn't
        /// used, and the footer's progress bar shows the refresh instead.
        /// </summary>
        public void OnRefresh()
        {
            if (_swipeLayout.Enabled)
            {
                _swipeLayout.Refreshing = true;
            }
            else if (FooterHolder != null)
            {
                FooterHolder.ShowProgressBar = true;
            }

            DoRefresh(true);
        }

        #endregion SwipeRefreshLayout Access

        #region Error Handling

        /// <summary>
        /// Exceptions that CanceledHelper reports as cancellations are dropped; every other one
        /// goes to the base handler.
        /// </summary>
        protected override void HandleException(Exception e)
        {
            if (!CanceledHelper.IsCanceledException(e))
            {
                base.HandleException(e);
            }
        }

        #endregion Error Handling

        #region Event Handling

        /// <summary>
        /// The view model raises item events for each timeline; only those for the active one reach
        /// _adapter, which receives the index array unchanged.
        /// </summary>
        public void OnItemsAdded(bool onActiveTimeline, int[] itemsAdded)
        {
            if (onActiveTimeline)
            {
                _adapter.OnItemsAdded(itemsAdded);
            }
        }

        public void OnItemsChanged(bool onActiveTimeline, int[] itemsChanged)
        {
            if (onActiveTimeline)
            {
                _adapter.OnItemsChanged(itemsChanged);
            }
        }

        public void OnItemsRemoved(bool onActiveTimeline, int[] itemsRemoved)
        {
            if (onActiveTimeline)
            {
                _adapter.OnItemsRemoved(itemsRemoved);
            }
        }

        /// <summary>
        /// An empty list with swipe enabled shows the swipe spinner; otherwise, unless that spinner
        /// is already running, as after OnRefresh, the footer progress bar shows. Example: a first
        /// load with 0 items uses the spinner, a later page added under 20 items uses the footer.
        /// </summary>
        private void OnLoadingMoreItems(bool onActiveTimeline)
        {
            if (!onActiveTimeline)
            {
                return;
            }

            if (ViewModel.TimelineItems.Count == 0 && _swipeLayout.Enabled)
            {
                _swipeLayout.Refreshing = true;
            }

            if (!_swipeLayout.Refreshing && FooterHolder != null)
            {
                FooterHolder.ShowProgressBar = true;
            }
        }

        /// <summary>
        /// Turns off both indicators, whichever one OnLoadingMoreItems or OnRefresh switched on.
        /// </summary>
        protected void OnFinishedLoadingMoreItems(bool onActiveTimeline)
        {
            if (!onActiveTimeline)
            {
                return;
            }

            if (_swipeLayout.Enabled)
            {
                _swipeLayout.Refreshing = false;
            }

            if (FooterHolder != null)
            {
                FooterHolder.ShowProgressBar = false;
            }
        }

        /// <summary>
        /// Opens the chat only while this fragment is marked visible to the user, reporting the
        /// feed as the action source.
        /// </summary>
        protected virtual void OnShowChatForUserUUID(WebProfile webProfile)
        {
            if (UserVisibleHint)
            {
                _parentActivity.ShowChat(webProfile, (int)WebChatActionSourceId.Feed);
            }
        }

        /// <summary>
        /// The match dialog shows only for a positive rating that is also mutual, and only while
        /// the fragment is visible to the user.
        /// </summary>
        protected virtual void OnUserRated(WebProfile webProfile, WebRatingAction action)
        {
            if (action.Rating.Rating && action.Rating.IsMutual)
            {
                if (UserVisibleHint)
                {
                    MatchViewModel match = new MatchViewModel(webProfile);
                    ViewUtils.ShowMatchDialog(_parentActivity, match);
                }
            }
        }

        /// <summary>
        /// Passes the active timeline view model along with the profile and the feed source id, and
        /// only while visible to the user.
        /// </summary>
        protected void OnShowProfileDetail(WebProfile profile)
        {
            if (UserVisibleHint)
            {
                _parentActivity.ShowProfileDetail(profile, ViewModel.ActiveTimelineViewModel, (int)WebProfileActionSourceId.Feed);
            }
        }
        #endregion Event Handling

        /// <summary>
        /// async void, so callers don't wait; the view model's loading events drive the progress
        /// indicators. Reset runs before GetMoreItems(null), so each refresh starts from a cleared
        /// view model rather than adding to the items already shown.
        /// </summary>
        protected virtual async void DoRefresh(bool userInitiated)
        {
            ViewModel.Reset();

            await ViewModel.GetMoreItems(null);
        }

        #region Constructors

        protected BaseMultipleTimelineFragment() : base()
        {
        }

        #endregion Constructors

    }
}
