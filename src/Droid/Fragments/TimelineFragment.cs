/*
 * Timeline tab: shows profiles from a MultipleTimelinesViewModel, with a header for filters and
 * badges and a footer for texts. In one-by-one mode it adds a collapsing name header and like,
 * reject and super-like buttons for the first item. View-model, activity, filter and subscription
 * events are subscribed in OnCreateView and unsubscribed in OnDestroyView. The filter-failure
 * handler is attached in OnStart and detached in OnStop. Rating and check-in results reload items
 * through Reset and GetMoreItems. Scroll and touch events move the name header and re-expand the
 * app bar.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Views;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Fragments
{
	public class TimelineFragment : BaseMultipleTimelineFragment, TabLayoutTab, View.IOnTouchListener
	{
		//==============================================================
		//		Fields
		//==============================================================

		[InjectView(Resource.Id.checkin_button)]
		private PressedOffsetRelativeLayout _checkinButton;
		[InjectView(Resource.Id.checkin_text)]
		private TextView _checkinTextView;
		[InjectView(Resource.Id.progress_text_view)]
		private TextView _progressTextView;

		[InjectView(Resource.Id.timeline_nav_bar_rating_buttons_container)]
		private ViewGroup _ratingButtonsContainer;
		[InjectView(Resource.Id.timeline_recycler_view)]
		private RecyclerView _listView;
		[InjectView(Resource.Id.profile_timeline_header)]
		private ViewGroup _timelineHeader;
		[InjectView(Resource.Id.profile_name_textview)]
		private TextView _profileNameTextView;
		[InjectView(Resource.Id.header_right_button)]
		private ImageView _headerRightButton;
		[InjectView(Resource.Id.timelineSuperLikeButton)]
		private TextView _superLikeButton;
		[InjectView(Resource.Id.app_bar)]
		private AppBarLayout AppBar;

		private TimelineHeaderHolder _headerHolder;

		/// <summary>
		/// Cleared by OnTouch on finger down or move and set on up or cancel. OnTimelineScrolled
		/// re-expands the app bar only when this is true.
		/// </summary>
		private bool _hasUserReleasedScrolling = true;
		private TimelineScrollListener scrollListener;

		//==============================================================
		//		Properties
		//==============================================================
		public override string Title
		{
			get
			{
				return Strings.TimelineTitle;
			}
        }

        public override int LayoutRes
        {
            get
            {
                return Resource.Layout.fragment_timeline;
            }
        }

        public int SelectedIconRes
		{
			get { return Resource.Drawable.ic_timeline_on; }
		}

		public int UnSelectedIconRes
		{
			get { return Resource.Drawable.ic_timeline_off; }
		}

		/// <summary>
		/// Returns null when _viewModel holds another BaseViewModel type.
		/// </summary>
		protected MultipleTimelinesViewModel ViewModel { get { return _viewModel as MultipleTimelinesViewModel; } set { _viewModel = value; } }

		protected override CheckInAdapter.Mode CheckInMode
		{
			get
			{
				return CheckInAdapter.Mode.Timeline;
			}
		}

		protected override DecorRecyclerViewAdapter.Holder HeaderHolder
		{
			get
			{
				// Built lazily, and only once the activity and view model exist. Until then it
				// returns null, and later calls return the same holder.
				if (_headerHolder == null && _parentActivity != null && ViewModel != null)
				{
					_headerHolder = new TimelineHeaderHolder(_parentActivity.LayoutInflater.Inflate(Resource.Layout.activity_profile_details_header, _recyclerView, false));
				}
				return _headerHolder;
			}
		}

		protected override BaseProfileDetailFooterHolder FooterHolder
		{
			get
			{
				if (_footerHolder == null && _parentActivity != null && ViewModel != null)
				{
					_footerHolder = new TimelineFooterHolder(_parentActivity.LayoutInflater.Inflate(Resource.Layout.profile_detail_footer, _recyclerView, false), ViewModel);
				}
				return _footerHolder;
			}
		}

		//==============================================================
		//		Lifecycle Methods
		//==============================================================
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base call inflates the layout and binds the [InjectView] fields, so every field
			// below is set from here on. _headerHolder and _footerHolder must already be non-null
			// when the code below uses them.
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			_checkinTextView.Text = Strings.CheckinButtonText;
			_checkinButton.SetOffsetsDp(0, 2);

			_superLikeButton.Text = Strings.SuperLikeName;

			((MainActivity)Activity).OnCheckinDone += OnCheckInDone;
			((MainActivity)Activity).OnProfileDetailReturn += OnProfileDetailReturn;
			// Each subscription here has a matching removal in OnDestroyView, so a recreated view
			// does not leave a second handler attached.
			ViewModel.TimelineInfoDidChange += OnTimelineInfoDidChange;
			ViewModel.ShowStoreEvent += ShowStore;
			ViewModel.DidUpdateItems += OnDidUpdateItems;
			ServiceLocator.Locate<SubscriptionService>().SubscriptionStateChangedEvent += OnSubscriptionStateChanged;

			((TimelineFooterHolder)_footerHolder).ViewModel = ViewModel;

			_headerHolder.TimelinesViewModel = ViewModel;
			_headerHolder.TimelinesViewModel.Filter.FilterDidChanged += OnFilterDidChange;

			UpdateTimelineFooterAndHeader();

			// A new listener is made for each view and removed in OnDestroyView.
			scrollListener = new TimelineScrollListener();
			scrollListener.OnScrollPositionChanged += OnTimelineScrolled;
			_listView.AddOnScrollListener(scrollListener);
            _listView.SetOnTouchListener(this);

            return view;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// Runs after the base OnDestroyView, so IsActive is already false and the view-model
			// exception handler is already detached.
			ServiceLocator.Locate<SubscriptionService>().SubscriptionStateChangedEvent -= OnSubscriptionStateChanged;
			ViewModel.ShowStoreEvent -= ShowStore;
			ViewModel.TimelineInfoDidChange -= OnTimelineInfoDidChange;
			ViewModel.DidUpdateItems -= OnDidUpdateItems;
			_listView.RemoveOnScrollListener(scrollListener);
			_headerHolder.TimelinesViewModel.Filter.FilterDidChanged -= OnFilterDidChange;

			((MainActivity)Activity).OnCheckinDone -= OnCheckInDone;
			((MainActivity)Activity).OnProfileDetailReturn -= OnProfileDetailReturn;
		}

		/// <summary>
		/// Adds the handler on every start and OnStop removes it, so one failure opens the store
		/// once.
		/// </summary>
		public override void OnStart()
		{
			base.OnStart();

			//We need to do this on the start method because
			// of the order of restoring events of the view model
			// based on activity life cycle
			_headerHolder.TimelineFilterFailedToChange += OnTimelineFilterFailedToChange;
		}

		public override void OnStop()
		{
			base.OnStop();
			_headerHolder.TimelineFilterFailedToChange -= OnTimelineFilterFailedToChange;
		}

		void OnTimelineFilterFailedToChange(TimelineFilterViewModel.TimelineFilterMode intendedMode)
		{
			// Only the Hero and Liked modes open the store, each on its own page. Other modes do
			// nothing.
			if (intendedMode == TimelineFilterViewModel.TimelineFilterMode.Hero)
			{
				TransactionUIUtils.ShowStore(_parentActivity, SubscriptionCarouselView.Page.HeroFilter);
			}
			else if (intendedMode == TimelineFilterViewModel.TimelineFilterMode.Liked)
			{
				TransactionUIUtils.ShowStore(_parentActivity, SubscriptionCarouselView.Page.LikedFilter);
			}
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			// Called by the base OnCreate, with a saved view model or a new
			// MultipleTimelinesViewModel.
			ViewModel = GetViewModelFromSavedState<MultipleTimelinesViewModel>(savedInstanceState);
		}

		void OnSubscriptionStateChanged()
		{
			// Rebinds every row, since a change in subscription state can change how each item is
			// drawn.
			_recyclerView.GetAdapter().NotifyDataSetChanged();
		}

		void OnDidUpdateItems(bool onActiveTimeline)
		{
			// Changes to timelines the user is not looking at leave the header and buttons alone.
			if (!onActiveTimeline)
			{
				return;
			}

			// In one-by-one mode the header shows the first item's name. Otherwise the name is
			// cleared and the button is made invisible but keeps its space.
			if (ViewModel.Is1By1Timeline && ViewModel.TimelineItems.Count > 0)
			{
				_profileNameTextView.Text = ViewModel.TimelineItems[0].Profile.FirstName;
				_headerRightButton.Visibility = ViewStates.Visible;
			}
			else
			{
				_profileNameTextView.Text = "";
				_headerRightButton.Visibility = ViewStates.Invisible;
			}
			UpdateTimelineFooterAndHeader();
		}

		void OnTimelineInfoDidChange()
		{
			_headerHolder.UpdateBadges();
		}

		void ShowStore(object defaultPage)
		{
			// defaultPage must be a boxed Page or null. A null value passes no default page to the
			// store.
			TransactionUIUtils.ShowStore(_parentActivity, (SubscriptionCarouselView.Page?)defaultPage);
		}

		protected override void OnUserRated(WebProfile webProfile, WebRatingAction action)
		{
			base.OnUserRated(webProfile, action);

			// The confirmation shows only for super-likes and only while the tab is visible.
			if (action.Rating.SuperLiked && UserVisibleHint)
			{
				var text = string.Format(Strings.Culture, Strings.SuperLikeInAppNotificationFormat, webProfile.FirstName);
				var notification = new InAppNotification(InAppNotificationStyle.Normal, text);
				ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
			}
		}

		private void OnCheckInDone(Result resultCode, Intent data)
		{
			// first we need to update the timeline
			if (resultCode == Result.Ok)
			{
				// Runs for every successful check-in before any dialog or notification appears.
				DoRefresh(false);
				// The first-check-in dialog needs the flag and the serialized place. The event
				// flag chooses which WebPlace type deserializes the place.
				if (data != null && data.GetBooleanExtra("did_first_checkin", false) && data.GetStringExtra("check_in_place") != null)
				{
					WebPlace place;
					if (data.GetBooleanExtra("is_event_palce", false))
					{
						place = WebEventPlace.Deserialize(data.GetStringExtra("check_in_place"));
					}
					else
					{
						place = WebNormalPlace.Deserialize(data.GetStringExtra("check_in_place"));
					}
					ViewUtils.ShowFirstCheckinDialog(_parentActivity, new FirstCheckInViewModel(place));
				}
				else if (IsActive)
				{
					var notification = new InAppNotification(InAppNotificationStyle.Normal, Strings.CheckInConfirmation);
					ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
				}
			}
		}

		private void OnProfileDetailReturn(Result resultCode, Intent data)
		{
			// Only a returned rating updates the items and badges. Other results from profile
			// details are ignored.
			if (data != null && data.GetStringExtra("user_rating") != null)
			{
				ViewModel.UpdateTimelineItemsForRating(WebUserRating.Deserialize(data.GetStringExtra("user_rating")));
				_headerHolder.UpdateBadges();
			}
		}

		private void OnFilterDidChange()
		{
			UpdateTimelineFooterAndHeader();
		}

		protected async override void DoRefresh(bool userInitiated)
		{
			// Clears the items and hides the header until loading ends. The header comes back
			// after the await, even if the view is gone by then.
			ViewModel.Reset();
			_headerHolder.Hide();

			await ViewModel.GetMoreItems(loadingState =>
			{
				// The location text shows only while the list is still empty, so a refresh of a
				// filled list shows no progress text.
				if (IsActive && _adapter.ItemCount == 0)
				{
					_progressTextView.Visibility = ViewStates.Visible;
					_progressTextView.Text = Strings.CheckInDeterminingLocation;
				}
			});

			// IsActive is checked again because the view may have been destroyed during the await.
			if (IsActive)
			{
				_progressTextView.Visibility = ViewStates.Gone;
			}

			_headerHolder.Show();
		}

		private async Task<bool> ApplyRate(Rating rating)
		{
			// Returns false without rating unless a one-by-one timeline has at least one item.
			if (!ViewModel.Is1By1Timeline || ViewModel.TimelineItems.Count <= 0)
			{
				return false;
			}

			var profile = ViewModel.TimelineItems[0].Profile;
			bool rated = await TransactionUIUtils.RateProfile((BaseActivity)Activity, rating, ViewModel.ActiveTimelineViewModel, profile);

			// The mode is checked again after the await, as it may have changed. The buttons stay
			// hidden until UpdateTimelineFooterAndHeader runs from the next item update.
			if (rated && ViewModel.Is1By1Timeline)
			{
				_ratingButtonsContainer.Visibility = ViewStates.Gone;
				ViewModel.Reset();
				await ViewModel.GetMoreItems();
			}
			return rated;
		}

		private void UpdateTimelineFooterAndHeader()
		{
			// Footer texts are not updated while a pull-to-refresh is running.
			if (!_swipeLayout.Refreshing)
			{
				((TimelineFooterHolder)_footerHolder).UpdateFooterTexts();
			}

			// The buttons need one-by-one mode and at least one item. The name header needs only
			// one-by-one mode.
			_ratingButtonsContainer.Visibility = ViewModel.Is1By1Timeline && ViewModel.TimelineItems.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
			_timelineHeader.Visibility = ViewModel.Is1By1Timeline ? ViewStates.Visible : ViewStates.Gone;
		}

		// ========================================================================
		//		Events
		// ========================================================================
		[InjectOnClick(Resource.Id.checkin_button)]
		protected void OnClickCheckin(object sender, EventArgs e)
		{
            // An exact type check, so an activity of a subclass of MainActivity does not start a
            // check-in.
            if (_parentActivity.GetType() == typeof(MainActivity))
            {
                ((MainActivity)_parentActivity).DoCheckin();
            }
		}

		[InjectOnClick(Resource.Id.rating_like_button)]
		async void OnClickLike(object sender, EventArgs e)
		{
			// The result is ignored. With no rateable item ApplyRate returns false and nothing
			// happens.
			await ApplyRate(Rating.Like);
		}

		[InjectOnClick(Resource.Id.rating_reject_button)]
		async void OnClickReject(object sender, EventArgs e)
		{
			await ApplyRate(Rating.Dislike);
		}

		[InjectOnClick(Resource.Id.timelineSuperLikeButton)]
		async void OnClickSuperLike(object sender, EventArgs e)
		{
			await ApplyRate(Rating.Superlike);
		}

		[InjectOnClick(Resource.Id.header_right_button)]
		void OnClickHeaderRightButton(object sender, EventArgs e)
		{
			if (!ViewModel.Is1By1Timeline || ViewModel.TimelineItems.Count <= 0)
			{
				return;
			}
			ViewModel.ActiveTimelineViewModel.ShowProfileDetail(ViewModel.TimelineItems[0].Profile);
		}

		private void OnTimelineScrolled(int newPosition, int delta)
		{
			// Expands the app bar when a scroll upward reaches the top of the list with no finger
			// down, as at the end of a fling.
			if (_listView.ComputeVerticalScrollOffset() == 0 && delta < 0 && _hasUserReleasedScrolling)
			{
				AppBar.SetExpanded(expanded: true, animate: true);
			}

			var titleHeight = _timelineHeader.Height;
			var firstNamePositionY = _adapter.FirstNameVerticalPositionOnScreen;

			// The header sits fully hidden at -titleHeight unless the first name has scrolled
			// above the screen. For example, with titleHeight 120 and firstNamePositionY -40, the
			// offset is -80 and alpha is 1 - 80/120 ≈ 0.33. At -150 it would be +30, and the Min
			// clamps it to 0, so alpha is 1.
			var offset = -1 * titleHeight;
			if (firstNamePositionY < 0)
			{
				offset = -1 * (titleHeight + firstNamePositionY);
				offset = System.Math.Min(offset, 0);
			}

			// Name and button fade together: offset 0 is fully opaque, and -titleHeight is fully
			// clear.
			_profileNameTextView.Alpha = _headerRightButton.Alpha = 1 - System.Math.Abs(((float)offset) / ((float)titleHeight));
			// The margin is set through a fresh LayoutParams copy, which is assigned back so the
			// layout picks it up.
			var layoutParams = new CoordinatorLayout.LayoutParams(_timelineHeader.LayoutParameters);
			layoutParams.SetMargins(0, offset, 0, 0);
			_timelineHeader.LayoutParameters = layoutParams;
		}

		public bool OnTouch(View v, MotionEvent e)
		{
			// Tracks only whether a finger is on the list. The scroll listener uses the flag.
			if (e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Move)
			{
				_hasUserReleasedScrolling = false;
			}
			else if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
			{
				_hasUserReleasedScrolling = true;
			}
			// Returning false leaves the event unconsumed, so the RecyclerView still scrolls
			// normally.
			return false;
		}
	}
}
