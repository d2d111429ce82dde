/*
 * Shows a pull-to-refresh list of check-ins from a BaseTimelineViewModel in a vertical
 * RecyclerView. OnCreate builds the check-in adapter and its header/footer wrapper once per
 * fragment. Each OnCreateView attaches that wrapper, adds the subclass header and a lazily built
 * footer if they are missing, subscribes to the view-model events and reloads from scratch.
 * OnDestroyView detaches the adapter and removes the same handlers. Progress shows on the swipe
 * layout when it is enabled and otherwise in the footer, and subclasses choose the adapter mode
 * and header.
 */
using System;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Utils;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Fragments
{
	public abstract class BaseTimelineFragment : BaseToolbarFragment, SwipeRefreshLayout.IOnRefreshListener
	{
		/// <summary>
		/// Replaced with a new LinearLayoutManager on every OnCreateView, because a layout manager
		/// belongs to one RecyclerView.
		/// </summary>
		protected RecyclerView.LayoutManager _recyclerViewLayoutManager;

		[Cheeseknife.InjectView(Resource.Id.list_view)]
		protected RecyclerView _recyclerView;
		[Cheeseknife.InjectView(Resource.Id.swipe_layout)]
		protected SwipeRefreshLayout _swipeLayout;

		protected DecorRecyclerViewAdapter _headerFooterAdapter;
		protected CheckInAdapter _adapter;
		protected BaseProfileDetailFooterHolder _footerHolder;

		/// <summary>
		/// Reads the shared _viewModel through an 'as' cast, so it yields null when the stored
		/// model is not a BaseTimelineViewModel.
		/// </summary>
		protected BaseTimelineViewModel ViewModel
		{
			get => _viewModel as BaseTimelineViewModel;
			set => _viewModel = value;
		}

		/// <summary>
		/// Built on first read and cached for the fragment's lifetime, so later view recreations
		/// reuse the same holder. It inflates against _recyclerView only for layout parameters
		/// (attach is false), so the first read needs the injected views, _parentActivity and
		/// ViewModel already set.
		/// </summary>
		protected virtual BaseProfileDetailFooterHolder FooterHolder
		{
			get
			{
				if (_footerHolder == null)
				{
					_footerHolder = new BaseProfileDetailFooterHolder(_parentActivity.LayoutInflater.Inflate(Resource.Layout.list_item_profile_detail_footer, _recyclerView, false), ViewModel);

				}
				return _footerHolder;
			}
		}

		protected abstract CheckInAdapter.Mode CheckInMode { get; }
		protected abstract DecorRecyclerViewAdapter.Holder HeaderHolder { get; }

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Adapters are built once per fragment instance in OnCreate, so they survive view
			// recreation and keep the view model binding; header and footer join them once.
			_adapter = new CheckInAdapter(ViewModel, CheckInMode);
			_headerFooterAdapter = new DecorRecyclerViewAdapter(_adapter);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			_swipeLayout.SetOnRefreshListener(this);

			_recyclerViewLayoutManager = new LinearLayoutManager(inflater.Context, LinearLayoutManager.Vertical, false);
			_recyclerView.SetLayoutManager(_recyclerViewLayoutManager);

			// The decor adapter outlives the view, so the count checks stop a recreated view from
			// adding the header or footer a second time.
			if (HeaderHolder != null && _headerFooterAdapter.HeaderCount == 0)
				_headerFooterAdapter.AddHeader(HeaderHolder);
			if (FooterHolder != null && _headerFooterAdapter.FooterCount == 0)
				_headerFooterAdapter.AddFooter(FooterHolder);
			_recyclerView.SetAdapter(_headerFooterAdapter);

			// Every handler added here is removed in OnDestroyView, so a view recreation never
			// leaves two subscriptions delivering the same event.
			ViewModel.AddedItems += OnItemsAdded;
			ViewModel.RemovedItems += OnItemsRemoved;
			ViewModel.UpdatedItems += OnItemsChanged;

			ViewModel.LoadingMoreItems += OnLoadingMoreItems;
			ViewModel.FinishedLoadingMoreItems += OnFinishedLoadingMoreItems;

			ViewModel.ShowProfileDetailEvent += OnShowProfileDetail;
			ViewModel.UserRated += OnUserRated;
			ViewModel.ShowFullScreenPhotoForUrlEvent += OnShowFullScreenPhotoForUrl;
			ViewModel.ShowChatForUserUUIDEvent += OnShowChatForUserUUID;

			// Each view creation, including a return from the back stack, resets the model and
			// loads from the start.
			DoRefresh(false);

			return view;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// The old list lets go of the header and footer views, so the next view can show them.
			_recyclerView.SetAdapter(null);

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

			// Any request still running is cancelled. The resulting cancellation exception is
			// filtered out by HandleException.
			ViewModel.CancelRequest();
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			ViewModel = GetViewModelFromSavedState<BaseTimelineViewModel>(savedInstanceState);
		}

		/// <summary>
		/// Called by the swipe gesture. The spinner goes on the swipe layout when it is enabled,
		/// otherwise on the footer, and then a user-initiated reload runs.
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

		/// <summary>
		/// Cancellation exceptions, such as the one from OnDestroy, are dropped silently; every
		/// other exception goes to the base handler.
		/// </summary>
		protected override void HandleException(Exception e)
		{
			if (!CanceledHelper.IsCanceledException(e))
				base.HandleException(e);
		}

		public void OnItemsAdded(BaseListViewModel source, int[] itemsAdded)
		{
			_adapter.OnItemsAdded(itemsAdded);
		}

		public void OnItemsChanged(BaseListViewModel source, int[] itemsChanged)
		{
			_adapter.OnItemsChanged(itemsChanged);
		}

		public void OnItemsRemoved(BaseListViewModel source, int[] itemsRemoved)
		{
			_adapter.OnItemsRemoved(itemsRemoved);
		}

		/// <summary>
		/// An empty list with an enabled swipe layout uses the full spinner and skips the footer.
		/// With 0 items the swipe layout spins; with 12 items the footer shows its progress bar.
		/// </summary>
		void OnLoadingMoreItems(BaseListViewModel source)
		{
			if (ViewModel.TimelineItems.Count == 0 && _swipeLayout.Enabled)
			{
				_swipeLayout.Refreshing = true;
				return;
			}

			if (FooterHolder != null)
				FooterHolder.ShowProgressBar = true;
		}

		/// <summary>
		/// Clears both indicators whichever one was turned on.
		/// </summary>
		protected void OnFinishedLoadingMoreItems(BaseListViewModel source)
		{
			if (_swipeLayout.Enabled)
				_swipeLayout.Refreshing = false;

			if (FooterHolder != null)
				FooterHolder.ShowProgressBar = false;
		}

		protected virtual void OnShowChatForUserUUID(WebProfile webProfile)
		{
			// only react when current fragment is on top
			if (UserVisibleHint)
				_parentActivity.ShowChat(webProfile, (int)ViewPagerAdapter.MainTabs.Chat);
		}

		protected virtual void OnUserRated(WebProfile webProfile, WebRatingAction action)
		{
			// The match dialog needs a positive rating that is mutual, and the fragment must be
			// the visible one.
			if (action.Rating.Rating && action.Rating.IsMutual && UserVisibleHint)
			{
				var matchModel = new MatchViewModel(webProfile);
				ViewUtils.ShowMatchDialog(_parentActivity, matchModel);
			}
		}

		protected void OnShowProfileDetail(WebProfile profile)
		{
			// only react when current fragment is on top
			if (UserVisibleHint)
			{
				// The 'as' cast passes null when the model is a timeline model of another type.
				_parentActivity.ShowProfileDetail(profile, ViewModel as TimelineViewModel, (int)ViewPagerAdapter.MainTabs.Checkins);
			}
		}

		/// <summary>
		/// userInitiated is false for the automatic load in OnCreateView and true from OnRefresh,
		/// so overrides can tell them apart. Reset runs before GetMoreItems, so the list is
		/// refilled from the start.
		/// </summary>
		protected virtual async void DoRefresh(bool userInitiated)
		{
			ViewModel.Reset();
			await ViewModel.GetMoreItems();
		}
	}
}
