/*
 * Profile tab of the main screen: shows the user's check-in timeline under a profile header and
 * handles the actions that the header and entries raise. OnCreateView subscribes to the
 * MainActivity results, the view model's action events and UserController's profile change event.
 * OnDestroyView removes each of these before the base teardown, so handlers do not pile up across
 * recreated views. Actions go to MainActivity methods, alerts or a text editor dialog, and their
 * results refresh the timeline, the profile or the header.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Utils;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using GalviLor.ServiceLocator;
using Strings = Zalvidor.Resources.Strings;

namespace Zalvidor.Droid.Fragments
{
    public class UserProfileDetailFragment : BaseProfileDetailFragment, TabLayoutTab
    {
        #region Properties

        public int SelectedIconRes => Resource.Drawable.tab_profile_selected;
        public int UnSelectedIconRes => Resource.Drawable.tab_profile_unselected;

        protected UserProfileDetailViewModel ViewModel
        {
            get => _viewModel as UserProfileDetailViewModel;
            set
            {
                _viewModel = value;
            }
        }
        protected override CheckInAdapter.Mode CheckInMode => CheckInAdapter.Mode.UserProfileDetail;

        private UserProfileDetailHeaderHolder _headerHolder;
        protected override Zalvidor.Droid.GalviLor.AdapterViews.DecorRecyclerViewAdapter.Holder HeaderHolder
        {
            get
            {

                // The header is created on first use and reused afterwards. Its layout is inflated
                // against the recycler view without being attached, and the holder receives the
                // view model at that point.
                if (_headerHolder == null)
                {
                    _headerHolder = new UserProfileDetailHeaderHolder(_parentActivity.LayoutInflater.Inflate(Resource.Layout.component_user_profile_header, _recyclerView, false), ViewModel);
                }

                return _headerHolder;
            }
        }

        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }
            set
            {
                // Becoming visible with an adapter already present refreshes all timeline content
                // before the base records the new hint.
                if (_adapter != null && value)
                {
                    _adapter.RefreshAll();
                }

                base.UserVisibleHint = value;
            }
        }

        #endregion
        #region Lifecycle methods


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var retval = base.OnCreateView(inflater, container, savedInstanceState);

            (Activity as MainActivity).OnCheckinDone += OnCheckInDone;
            (Activity as MainActivity).OnEditPicturesReturn += OnEditPicturesReturn;

            ViewModel.DeleteCheckInEvent += OnDeleteCheckInAction;
            ViewModel.ShowEditPicturesEvent += OnEditPhotosClickAction;
            ViewModel.ShowEditProfileTextEvent += OnEditProfileTextClickAction;
            ViewModel.ShowCheckInEvent += OnCheckInClickAction;

            ServiceLocator.Locate<UserController>().FacebookProfileChangedEvent += OnFacebookProfileChanged;

            return retval;
        }

        public override void OnDestroyView()
        {
            ServiceLocator.Locate<UserController>().FacebookProfileChangedEvent -= OnFacebookProfileChanged;

            (Activity as MainActivity).OnCheckinDone -= OnCheckInDone;
            (Activity as MainActivity).OnEditPicturesReturn -= OnEditPicturesReturn;

            ViewModel.DeleteCheckInEvent -= OnDeleteCheckInAction;
            ViewModel.ShowEditPicturesEvent -= OnEditPhotosClickAction;
            ViewModel.ShowEditProfileTextEvent -= OnEditProfileTextClickAction;
            ViewModel.ShowCheckInEvent -= OnCheckInClickAction;

            base.OnDestroyView();
        }

        #endregion

        protected override void RestoreViewModel(Bundle savedInstanceState)
        {
            // A failure while restoring is passed to HandleException instead of escaping the
            // lifecycle call.
            try
            {
                ViewModel = GetViewModelFromSavedState<UserProfileDetailViewModel>(savedInstanceState);
            }
            catch(Exception e)
            {
                HandleException(e);
            }
        }

        private void OnFacebookProfileChanged()
        {
            // Only a logged-in user's profile is copied into the view model. The header is rebound
            // only if it already exists, unlike OnEditPicturesReturn, which creates it through
            // HeaderHolder.
            if (ServiceLocator.Locate<UserController>().IsLoggedIn)
            {
                ViewModel.Profile = ProfileUtils.ToWebProfile(ServiceLocator.Locate<UserController>().CurrentProfile, null);

                if (_headerHolder != null)
                {
                    _headerHolder.Bind();
                }
            }
        }

        private void OnDeleteCheckInAction(WebCheckIn checkin)
        {
            var deleteOptions = new string[] { Strings.ProfileDeleteAlertOptionThisCheckIn, Strings.ProfileDeleteAlertOptionAllCheckInsThisPlace };

            ViewUtils.ShowAlert(_parentActivity, Strings.ProfileDeleteAlertMessage, Strings.ProfileDeleteAlertCancel,
                               (dialog, which) => dialog.Dismiss(), deleteOptions, (dialog, which) =>
            {
                // The choice is matched by comparing the selected option's text. Deleting all
                // check-ins uses the place ids when the check-in has a place, otherwise the event
                // ids, and does nothing when it has neither.
                if (deleteOptions[which].Equals(Strings.ProfileDeleteAlertOptionThisCheckIn))
                {
                    OnDeleteSingleCheckIn(checkin);
                }
                else if (deleteOptions[which].Equals(Strings.ProfileDeleteAlertOptionAllCheckInsThisPlace))
                {
                    if (checkin.Place != null)
                    {
                        ViewModel.DeleteAllCheckInsForPlace(checkin.PlaceSource, checkin.PlaceID);
                    }
                    else if (checkin.Event != null)
                    {
                        ViewModel.DeleteAllCheckInsForEvent(checkin.EventSource, checkin.EventID);
                    }
                }

                // The list dialog is dismissed after either option.
                dialog.Dismiss();
            });
        }

        private void OnEditPhotosClickAction()
        {
            (_parentActivity as MainActivity).ShowEditUserPictures();
        }

        private void OnEditProfileTextClickAction()
        {
            var viewModel = TextEditorViewModel.CreateInstanceForProfileText(ViewModel.Profile);

            // On save, the text becomes the biography and is sent with UpdateBiography.
            // OnFacebookProfileChanged then rebuilds the profile from UserController and rebinds
            // the header.
            viewModel.Save += async (canceled, text) =>
            {
                ViewModel.Profile.Biography = text;
                await ViewModel.UpdateBiography();
                OnFacebookProfileChanged();
            };

            var dialog = TextEditorDialogFragment.NewInstance();
            dialog.ViewModel = viewModel;

            dialog.Show(ChildFragmentManager, "biographyDialogFragment");
            // When the editor closes, the options menu is refreshed if the fragment is still
            // active and has an action bar.
            dialog.IsDismissed += () =>
            {
                if (IsActive && _actionBar != null)
                {
                    _actionBar.InvalidateOptionsMenu();
                }
            };
        }

        private void OnCheckInClickAction()
        {
            (_parentActivity as MainActivity).DoCheckin();
        }

        private void OnCheckInDone(Result resultCode, Intent data)
        {
            // Only an OK result refreshes the timeline, as a refresh the user did not start.
            if (resultCode == Result.Ok)
            {
                DoRefresh(false);
            }
        }

        private void OnEditPicturesReturn(Result resultCode, Intent data)
        {
            if (resultCode == Result.Ok)
            {
                ViewModel.RefreshProfile();
                // HeaderHolder creates the header if needed, so the header is always bound here.
                HeaderHolder.Bind();
            }
        }

        private async void OnDeleteSingleCheckIn(WebCheckIn checkin)
        {
            var checkInCount = await ViewModel.GetCheckInCount(checkin);

            // A negative count ends the delete without any action.
            if(checkInCount < 0)
            {
                return;
            }

            // Deleting the only check-in asks for confirmation, with the place name in the title.
            // For example, a count of 3 deletes at once, while a count of 1 waits for the confirm
            // button.
            if(checkInCount == 1)
            {
                ViewUtils.ShowAlert(_parentActivity, null, string.Format(Strings.Culture, Strings.ProfileDeleteLastConfirmationTitleFormat, checkin.GenericPlace.Name),
                                    Strings.ProfileDeleteConfirmationAction, (dialog, button) => ViewModel.DeleteCheckIn(checkin), Strings.ProfileDeleteAlertCancel);
            }
            else
            {
                ViewModel.DeleteCheckIn(checkin);
            }
        }

        protected override void DoRefresh(bool userInitiated)
        {
            base.DoRefresh(userInitiated);

            // A refresh the user started also makes UserController run its profile change
            // handling.
            if(userInitiated)
            {
                ServiceLocator.Locate<UserController>().OnFacebookProfileChanged();
            }
        }
    }
}
