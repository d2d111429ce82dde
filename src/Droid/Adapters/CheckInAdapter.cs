using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.Views;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The check-ins of a timeline: feed cards on the timeline tab, or the compact rows of a
	/// profile (with a delete button on the user's own profile). Positions are those of the view
	/// model's items.
	/// </summary>
	public class CheckInAdapter : RecyclerView.Adapter
	{
		public enum Mode
		{
			Timeline,
			ProfileDetail,
			UserProfileDetail
		}

		/// <summary>
		/// Where a profile row sits in the list; LastWithMore is the last row while more can be
		/// loaded.
		/// </summary>
		public enum CheckInItemPositionType
		{
			First,
			Middle,
			Last,
			Only,
			LastWithMore
		}

		readonly Mode _mode;
		readonly MultipleTimelinesViewModel _timelinesViewModel;
		readonly BaseTimelineViewModel _timelineViewModel;

		/// <summary>
		/// The card bound to the first item, while it is; the timeline header follows its name.
		/// </summary>
		CheckInTimelineViewHolder _firstItemHolder;

		/// <summary>
		/// For the timeline tab, which shows the active one of several timelines.
		/// </summary>
		public CheckInAdapter(MultipleTimelinesViewModel viewModel, Mode mode)
		{
			_timelinesViewModel = viewModel;
			_mode = mode;
		}

		/// <summary>
		/// For a profile's check-ins.
		/// </summary>
		public CheckInAdapter(BaseTimelineViewModel viewModel, Mode mode)
		{
			_timelineViewModel = viewModel;
			_mode = mode;
		}

		List<WebCheckIn> Items => _timelinesViewModel != null ? _timelinesViewModel.TimelineItems : _timelineViewModel.TimelineItems;

		bool HasMoreItems => _timelinesViewModel != null ? _timelinesViewModel.HasMoreItems : _timelineViewModel.HasMoreItems;

		public override int ItemCount => Items.Count;

		/// <summary>
		/// The vertical position of the first card's name in the list, negative once it has
		/// scrolled above the top. While the first card is not bound it is far above the top.
		/// </summary>
		public int FirstNameVerticalPositionOnScreen => _firstItemHolder == null ? int.MinValue / 2 : _firstItemHolder.ItemView.Top + _firstItemHolder.ProfileName.Top;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var inflater = LayoutInflater.From(parent.Context);
			switch (_mode)
			{
				case Mode.Timeline:
					return new CheckInTimelineViewHolder(inflater.Inflate(Resource.Layout.list_item_checkin_timeline, parent, false), _timelinesViewModel);
				case Mode.UserProfileDetail:
					return new CheckInUserProfileDetailViewHolder(inflater.Inflate(Resource.Layout.list_item_checkin_profile_detail, parent, false), (UserProfileDetailViewModel)_timelineViewModel);
				default:
					return new CheckInProfileDetailViewHolder(inflater.Inflate(Resource.Layout.list_item_checkin_profile_detail, parent, false), _timelineViewModel);
			}
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var checkIn = Items[position];

			var timelineHolder = holder as CheckInTimelineViewHolder;
			if (timelineHolder == null)
			{
				((CheckInProfileDetailViewHolder)holder).Bind(checkIn, GetPositionType(position));
				return;
			}

			timelineHolder.Bind(checkIn);

			// One by one, the card shows the user's profile rating to subscribers and the
			// subscription carousel to everyone else, opened at the active filter's page.
			var subscriptionService = ServiceLocator.Locate<SubscriptionService>();
			bool premium = subscriptionService.HasActiveSubscription || !subscriptionService.IsServiceActive;
			timelineHolder.ExtraContent = !_timelinesViewModel.Is1By1Timeline ? (CheckInTimelineViewHolder.ExtraContentType?)null
				: premium ? CheckInTimelineViewHolder.ExtraContentType.ProfileRating : CheckInTimelineViewHolder.ExtraContentType.SubscriptionCarousel;
			timelineHolder.DefaultSubscriptionCarouselPage = _timelinesViewModel.Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Hero
				? SubscriptionCarouselView.Page.HeroFilter : SubscriptionCarouselView.Page.Likes;

			if (position == 0)
			{
				_firstItemHolder = timelineHolder;
			}
			else if (_firstItemHolder == timelineHolder)
			{
				_firstItemHolder = null;
			}
		}

		CheckInItemPositionType GetPositionType(int position)
		{
			if (Items.Count == 1)
			{
				return HasMoreItems ? CheckInItemPositionType.First : CheckInItemPositionType.Only;
			}
			if (position == 0)
			{
				return CheckInItemPositionType.First;
			}
			if (position == Items.Count - 1)
			{
				return HasMoreItems ? CheckInItemPositionType.LastWithMore : CheckInItemPositionType.Last;
			}
			return CheckInItemPositionType.Middle;
		}

		public void OnItemsAdded(int[] positions)
		{
			foreach (var position in positions.OrderBy(p => p))
			{
				NotifyItemInserted(position);
			}
		}

		public void OnItemsChanged(int[] positions)
		{
			foreach (var position in positions)
			{
				NotifyItemChanged(position);
			}
		}

		/// <summary>
		/// Highest first, so each position still means what it meant before the removal.
		/// </summary>
		public void OnItemsRemoved(int[] positions)
		{
			foreach (var position in positions.OrderByDescending(p => p))
			{
				NotifyItemRemoved(position);
			}
		}

		public void RefreshAll()
		{
			NotifyDataSetChanged();
		}
	}
}
