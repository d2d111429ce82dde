/*
 * Shows one profile's details under a header, with menu actions to unlike, break up a match or
 * report the profile. The profile comes from saved view-model state, or else from the serialized
 * profile in the arguments. Rating results arrive through OnUserRated, which records the rating on
 * the parent activity's result intent and then either shows a match dialog or finishes the
 * activity. A dislike returned from the chat screen also finishes it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.Utils;
using Zalvidor.Resources;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Square.Picasso;
using Zalvidor.Droid.Interfaces;
using GalviLor.ServiceLocator;
using Zalvidor.Services;
using ViewPagerIndicator;
using Android.App;
using Android.Content;

namespace Zalvidor.Droid.Fragments
{
	public class ProfileDetailFragment : BaseProfileDetailFragment, ReportListener
	{
		const string PROFILE_ARG = "profile_arg";

		protected ProfileDetailViewModel ViewModel
		{
			get { return _viewModel as ProfileDetailViewModel; }
			set { _viewModel = value; }
		}

		ProfileDetailHeaderHolder _headerHolder;

		protected override CheckInAdapter.Mode CheckInMode
		{
			get { return CheckInAdapter.Mode.ProfileDetail; }
		}

		/// <summary>
		/// Created lazily once and then reused. It is inflated against the list without being
		/// attached to it.
		/// </summary>
		protected override DecorRecyclerViewAdapter.Holder HeaderHolder
		{
			get
			{
				if (_headerHolder == null)
				{
					_headerHolder = new ProfileDetailHeaderHolder(_parentActivity.LayoutInflater.Inflate(Resource.Layout.profile_detail_header, _recyclerView, false), ViewModel); 
				}
				return _headerHolder;
			}
		}

		/// <summary>
		/// The profile is stored serialized, and RestoreViewModel deserializes it when the saved
		/// state has none.
		/// </summary>
		public static ProfileDetailFragment NewInstance(WebProfile profile)
		{
			ProfileDetailFragment fragment = new ProfileDetailFragment();
			Android.OS.Bundle args = new Android.OS.Bundle();
			args.PutString(PROFILE_ARG, profile.Serialize());
			fragment.Arguments = args;
			return fragment;
		}

		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			HasOptionsMenu = true;
			// Subscribed for the fragment's whole life and removed in OnDestroy.
			_parentActivity.OnChatReturn += OnChatReturn;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.profile_detail_menu, menu);
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);

			// Break up shows for a mutual like and unlike for a one-sided like. Both are hidden
			// when there is no rating or the rating is a dislike, so at most one of them is
			// visible.
			var breakUpMatchButton = menu.FindItem(Resource.Id.action_break_up_match);
			if (breakUpMatchButton != null)
			{
				breakUpMatchButton.SetVisible(
					ViewModel.Profile.UserRating != null &&
					ViewModel.Profile.UserRating.Rating &&
					ViewModel.Profile.UserRating.IsMutual);
			}
			var unlikeButton = menu.FindItem(Resource.Id.action_unlike);
			if (unlikeButton != null)
			{
				unlikeButton.SetVisible(
					ViewModel.Profile.UserRating != null &&
					ViewModel.Profile.UserRating.Rating &&
					!ViewModel.Profile.UserRating.IsMutual);
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			var itemId = item.ItemId;
			switch (itemId)
			{
				// Unlike and break up both dislike through RateProfile. Only break up first writes
				// unmatched_profile as false, which OnUserRated later turns into true.
				case Resource.Id.action_unlike:
					ViewUtils.ShowAlert(_parentActivity, Strings.ProfileUnlikeAction, Strings.ProfileUnlikeConfirmationTitle, Strings.ProfileUnlikeConfirmationConfirm, (dialog, which) =>
					{
						dialog.Dismiss();
						TransactionUIUtils.RateProfile(Activity as BaseActivity, Rating.Dislike, ViewModel, ViewModel.Profile);
					}, Strings.ProfileUnlikeConfirmationCancel, (dialog, which) => dialog.Dismiss());
					return true;
				case Resource.Id.action_break_up_match:
					ViewUtils.ShowAlert(_parentActivity, Strings.ProfileBreakUpMatchAction, Strings.ProfileBreakUpMatchConfirmationTitle, Strings.ProfileBreakUpMatchConfirmationConfirm, (dialog, which) =>
					{
						dialog.Dismiss();
						_parentActivity.ResultIntent.PutExtra("unmatched_profile", false);
						TransactionUIUtils.RateProfile(Activity as BaseActivity, Rating.Dislike, ViewModel, ViewModel.Profile);
					}, Strings.ProfileBreakUpMatchConfirmationCancel, (dialog, which) => dialog.Dismiss());
					return true;
				// The chosen reason is taken from the array by the dialog's which index. The menu
				// is hidden while the report dialog is open.
				case Resource.Id.action_report:
					string[] reasons = {Strings.ProfileReportReasonPhotos, Strings.ProfileReportReasonSpam, Strings.ProfileReportReasonOther};
					ViewUtils.ShowAlert(_parentActivity, Strings.ProfileReportMessage, Strings.ProfileReportReasonCancel, (dialog, which) =>
					{
						dialog.Dismiss();
					}, reasons, (dialog, which) =>
					{
						var reportViewModel = new ReportViewModel(ViewModel.Profile, reasons[which]);
						var reportFragment = ReportDialogFragment.NewInstance(reportViewModel);
						reportFragment.Show(ChildFragmentManager, "reportDialogFragment");
						SetMenuVisibility(false);
						reportFragment.IsDismissed += () =>
						{
							SetMenuVisibility(true);
							if (IsActive && _actionBar != null)
							{
								_actionBar.InvalidateOptionsMenu();
							}
						};
						dialog.Dismiss();
					});
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		public override void OnDestroy()
		{
			_parentActivity.OnChatReturn -= OnChatReturn;
			base.OnDestroy();
		}

		/// <summary>
		/// A profile from the saved state wins over the argument, which is only a fallback.
		/// </summary>
		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			ViewModel = GetViewModelFromSavedState<ProfileDetailViewModel>(savedInstanceState);
			ViewModel.Profile = ViewModel.Profile ?? WebProfile.Deserialize(Arguments.GetString(PROFILE_ARG));
		}

		/// <summary>
		/// Records the reported profile and an Ok result, then dislikes it through RateProfile.
		/// </summary>
		public void OnReportDone()
		{
			_parentActivity.ResultIntent.PutExtra("reported_profile", ViewModel.Profile.Serialize());
			_parentActivity.FinishResult = Android.App.Result.Ok;
			TransactionUIUtils.RateProfile(Activity as BaseActivity, Rating.Dislike, ViewModel, ViewModel.Profile);			
		}

		/// <summary>
		/// Ignored when the fragment is not active. A super-like notification appears only while
		/// the fragment is visible to the user. A mutual like shows the match dialog and keeps the
		/// screen open. Any other outcome finishes the activity, including a one-sided like or a
		/// mutual like while the fragment is hidden.
		/// </summary>
		protected override void OnUserRated(WebProfile webProfile, WebRatingAction action)
		{
			if (!IsActive)
			{
				return;
			}
			_parentActivity.ResultIntent.PutExtra("user_rating", action.Rating.Serialize());
			_parentActivity.FinishResult = Android.App.Result.Ok;

			_actionBar.InvalidateOptionsMenu();

			if (action.Rating.SuperLiked && UserVisibleHint)
			{
				var message = string.Format(Strings.Culture, Strings.SuperLikeInAppNotificationFormat, webProfile.FirstName);
				var notification = new InAppNotification(InAppNotificationStyle.Normal, message);
				ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
			}

			if (action.Rating.Rating && action.Rating.IsMutual && UserVisibleHint)
			{
				var viewModel = new MatchViewModel(webProfile);
				ViewUtils.ShowMatchDialog(_parentActivity, viewModel);
			}
			else
			{
				// Only a false value written by break up is changed to true. When the extra is
				// absent, the default of true leaves it unset.
				if (!_parentActivity.ResultIntent.GetBooleanExtra("unmatched_profile", true))
				{
					_parentActivity.ResultIntent.PutExtra("unmatched_profile", true);
				}
				_parentActivity.Finish();
			}
		}

		/// <summary>
		/// A dislike made from the chat screen is passed up by copying all of its result extras and
		/// finishing this activity.
		/// </summary>
		private void OnChatReturn(Result resultCode, Intent data)
		{
			if (resultCode == Result.Ok && data != null)
			{
				var rating = WebUserRating.Deserialize(data.GetStringExtra("user_rating"));

				if (!rating.Rating)
				{
					_parentActivity.ResultIntent.PutExtras(data.Extras);
					_parentActivity.FinishResult = Result.Ok;
					_parentActivity.Finish();				
				}
			}
		}

	}
}
