/*
 * Lists places and events the user can check in to. OnCreateView configures the views and starts
 * InitPlacesAdapter, which asks the view model to load all place types while a progress callback
 * updates the status text. It then builds one PlacesAdapter from the loaded lists. Afterwards the
 * tabs switch the view model and the adapter between locations (tab 0) and events (tab 1). If
 * loading fails, a retry button reruns the same load, and OnDestroy asks for any running request
 * to be cancelled.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.ViewModel;
using Strings = Zalvidor.Resources.Strings;
using Zalvidor.Droid.Utils;
using Android.Support.Design.Widget;

namespace Zalvidor.Droid.Fragments
{
	public class CheckInPlacesFragment : BaseToolbarFragment
	{
		PlacesAdapter _placesAdapter;
		RecyclerViewDivider _divider;

		#region Properties

		[InjectView(Resource.Id.placesList)]
		RecyclerView _recyclerView;

		[InjectView(Resource.Id.progressTextView)]
		TextView _progressTextView;

		[InjectView(Resource.Id.retryButton)]
		global::GalviLor.Droid.Fonts.FontTextView _retryButton;

		[InjectView(Resource.Id.listTypeTabLayout)]
		TabLayout _listTypeTabLayout;

		public override int LayoutRes => Resource.Layout.fragment_check_in_places;

		public override string Title => Strings.CheckInPlacesTitle;

		protected CheckInPlacesViewModel ViewModel
		{
			get => _viewModel as CheckInPlacesViewModel;
			set
			{
				_viewModel = value;
			}
		}

		#endregion

		#region Lifecycle methods


		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var retval = base.OnCreateView(inflater, container, savedInstanceState);

			ConfigureElements();

			return retval;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			ViewModel.CancelPlacesRequest();
		}

		#endregion



		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			ViewModel = GetViewModelFromSavedState<CheckInPlacesViewModel>(savedInstanceState);
		}

		private void ConfigureElements()
		{
			_listTypeTabLayout.TabSelected += OnTabSelected;

			_retryButton.Text = Strings.CheckInDeterminingLocationTryAgain;

			//BASE CONFIGURATION

			//Recycler view
			if (_recyclerView.GetLayoutManager() == null)
			{
				// This runs only while the recycler view has no layout manager, so the divider
				// decoration is added once per recycler view and not stacked.
				_recyclerView.SetLayoutManager(new LinearLayoutManager(_parentActivity));

				_divider = new RecyclerViewDivider(Resource.Dimension.divider_height);
				_divider.SkipFirst = _divider.SkipLast = 1;
				_divider.DrawableResource = Resource.Drawable.divider;
				_recyclerView.AddItemDecoration(_divider);
			}

			// The previous list type is captured before the reset below, and its integer value is
			// used as a tab index, so the enum order must match the tab order.
			var previousListType = (int)ViewModel.PlacesType;
			var currentTab = _listTypeTabLayout.SelectedTabPosition;

			ViewModel.ChangeListType(CheckInPlacesType.Locations);

			InitPlacesAdapter();

			// Selecting the tab fires OnTabSelected, which restores the earlier list type, but
			// only once _placesAdapter exists; on a first load that handler returns early.
			if(previousListType != currentTab)
			{
				_listTypeTabLayout.GetTabAt(previousListType).Select();
			}
		}

		private async void InitPlacesAdapter()
		{
			// A fragment that kept its _placesAdapter from an earlier view reuses it and skips
			// loading; only the attach step below runs.
			if (_recyclerView.GetAdapter() == null)
			{
				if (_placesAdapter == null)
				{
					try
					{
						await ViewModel.GetCheckInPlacesAsync(CheckInPlacesType.All, (loadingState) =>
						{
							if (IsActive)
							{
								switch (loadingState)
								{
									case CheckInPlacesViewModel.PlacesLoadingState.GettingPosition:
										_progressTextView.Visibility = ViewStates.Visible;
										_progressTextView.Text = Strings.CheckInDeterminingLocation;
										_progressBar.Visibility = ViewStates.Visible;
										_retryButton.Visibility = ViewStates.Gone;
										_listTypeTabLayout.Visibility = ViewStates.Gone;
										break;
									case CheckInPlacesViewModel.PlacesLoadingState.LoadingPlaces:
										_progressTextView.Visibility = ViewStates.Visible;
										_progressTextView.Text = Strings.CheckInGettingPlaces;
										_progressBar.Visibility = ViewStates.Visible;
										_retryButton.Visibility = ViewStates.Gone;
										_listTypeTabLayout.Visibility = ViewStates.Gone;
										break;
								}
							}
						}, false);

						// The adapter is created while the view model is on All, so it receives
						// that type. The view model then goes back to Locations to match tab 0.
						ViewModel.ChangeListType(CheckInPlacesType.All);

						_placesAdapter = new PlacesAdapter(() =>
						{
							// The adapter's search action opens event search or place search,
							// depending on the list type at tap time. The host must be a
							// CheckInActivity.
							if (ViewModel.PlacesType == CheckInPlacesType.Events)
							{
								((CheckInActivity)_parentActivity).ShowFragment(SearchCheckInEventsFragment.NewInstance(), false, true);
							}
							else
							{
								((CheckInActivity)_parentActivity).ShowFragment(SearchCheckInPlacesFragment.NewInstance(ViewModel.Position), false, true);
							}
						}, ViewModel.PlacesType, ViewModel.EarlierTodaySuggestedPlace, ViewModel.SuggestedPlaces, ViewModel.CustomPlaces, ViewModel.Places, ViewModel.Events, false, (CheckInActivity)_parentActivity);

						if (IsActive)
						{
							_progressBar.Visibility = ViewStates.Gone;
							_retryButton.Visibility = ViewStates.Gone;
							_progressTextView.Visibility = ViewStates.Gone;
							_listTypeTabLayout.Visibility = ViewStates.Visible;
						}

						ViewModel.ChangeListType(CheckInPlacesType.Locations);
					}
					catch (Exception e)
					{
						if (IsActive)
						{
							// The loading stage reached when the call failed picks the message. A
							// position or places failure shows the retry button; any other state
							// shows an alert whose dismissal finishes the activity.
							switch (ViewModel.LoadingState)
							{
								case CheckInPlacesViewModel.PlacesLoadingState.GettingPosition:
									_retryButton.Visibility = ViewStates.Visible;
									_progressTextView.Visibility = ViewStates.Visible;
									_progressTextView.Text = Strings.CheckInDeterminingLocationError;
									ViewUtils.ShowAlert(_parentActivity, e, null, Strings.ErrorAlertOK);
									break;
								case CheckInPlacesViewModel.PlacesLoadingState.LoadingPlaces:
									_retryButton.Visibility = ViewStates.Visible;
									_progressTextView.Visibility = ViewStates.Visible;
									_progressTextView.Text = Strings.CheckInGettingPlacesError;
									ViewUtils.ShowAlert(_parentActivity, e, null, Strings.ErrorAlertOK);
									break;
								default:
									ViewUtils.ShowAlert(_parentActivity, e, null, Strings.ErrorAlertOK, (dialog) => _parentActivity.Finish());
									break;
							}
						}

					}
					finally
					{
						if (IsActive)
						{
							_progressBar.Visibility = ViewStates.Gone;
							// The tabs are shown only when the adapter was built, so a failed load
							// leaves them hidden.
							ViewUtils.ShowView(_listTypeTabLayout, _placesAdapter != null);
						}
					}
				}

				if (IsActive)
				{
					if(_placesAdapter != null)
					{
						_placesAdapter.initDivider(_divider);
					}

					// After a failure this attaches a null adapter, which keeps GetAdapter null,
					// so a retry runs the full load again.
					_recyclerView.SetAdapter(_placesAdapter);
				}
			}
		}

		private void OnTabSelected(object sender, TabLayout.TabSelectedEventArgs e)
		{
			// Tab changes before the adapter exists are ignored. A position other than 0 or 1
			// keeps the current type but still refreshes the list.
			if(_placesAdapter == null)
			{
				return;
			}

			if(e.Tab.Position == 0)
			{
				ViewModel.ChangeListType(CheckInPlacesType.Locations);
			}
			else if (e.Tab.Position == 1)
			{
				ViewModel.ChangeListType(CheckInPlacesType.Events);
			}

			_placesAdapter.ChangeListType(ViewModel.PlacesType);
			_placesAdapter.NotifyDataSetChanged();
		}

		[InjectOnClick(Resource.Id.retryButton)]
		protected void OnRetryButtonClicked(object sender, EventArgs args)
		{
			InitPlacesAdapter();
		}

		[InjectOnClick(Resource.Id.closeButton)]
		protected void OnCloseButtonClicked(object sender, EventArgs args)
		{
			_parentActivity.OnBackPressed();
		}
	}
}
