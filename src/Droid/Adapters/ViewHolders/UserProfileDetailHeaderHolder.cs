/*
 * Header row for the user's own profile. On top of the base photo pager it shows the biography
 * with a hint when empty, a check-ins label, and a tip bubble that appears only when there are no
 * timeline items yet. The edit-pictures, edit-text, description and check-in taps each call the
 * matching view-model method, with the tapped control disabled for the length of that call.
 */
using System;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Views;
using Zalvidor.ViewModel;
using Resource = Zalvidor.Droid.Resource;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class UserProfileDetailHeaderHolder : BaseProfileDetailHeaderHolder
    {
        /// <summary>
        /// Reads the shared base field as the concrete model. The constructor only accepts a
        /// UserProfileDetailViewModel.
        /// </summary>
        UserProfileDetailViewModel ViewModel
        {
            get
            {
                return _viewModel as UserProfileDetailViewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        [InjectView(Resource.Id.deck_card_edit_pictures_container)]
        public ViewGroup EditPicturesButton { get; private set; }

        [InjectView(Resource.Id.deck_card_edit_profile_container)]
        public ViewGroup EditProfileTextButton { get; private set; }

        [InjectView(Resource.Id.deck_card_description_text)]
        public TextView ProfileInfoText { get; private set; }

        [InjectView(Resource.Id.deck_card_checkins_label)]
        public TextView CheckinsTitle { get; set; }

        [InjectView(Resource.Id.deck_card_checkin_button_tip)]
        public TextView CheckInBubbleTip { get; set; }

        [InjectView(Resource.Id.deck_card_checkin_button)]
        public PressedOffsetRelativeLayout CheckInButton { get; set; }

        public UserProfileDetailHeaderHolder(View view, UserProfileDetailViewModel viewModel) : base(view, viewModel)
        {

        }

        public override void Bind()
        {
            base.Bind();

            // The label text is set on every bind, since the layout carries no text of its own
            // here.
            this.CheckinsTitle.Text = Zalvidor.Resources.Strings.ProfileCheckinsSectionTitle;
            this.BindBiography();
            this.BindCheckInTipBubble();
        }

        private void BindCheckInTipBubble()
        {
            // The tip shows only while the timeline is empty, for example with 0 items, and is
            // hidden as soon as there is at least one item.
            if (this._viewModel.TimelineItems.Count > 0)
            {
                this.CheckInBubbleTip.Visibility = ViewStates.Gone;
            }
            else
            {
                this.CheckInBubbleTip.Visibility = ViewStates.Visible;
            }
        }

        private void BindBiography()
        {
            // The hint shows only when the biography is empty, so an empty profile still shows a
            // prompt in this view.
            this.ProfileInfoText.Hint = Zalvidor.Resources.Strings.ProfileMessage;
            this.ProfileInfoText.Text = this._viewModel.Profile.Biography;
        }

        [InjectOnClick(Resource.Id.deck_card_edit_pictures_container)]
        protected void OnEditPicturesClicked(Object sender, EventArgs e)
        {
            // The container is disabled only for the length of the synchronous ShowEditPictures
            // call, then enabled again.
            this.EditPicturesButton.Enabled = false;
            this.ViewModel.ShowEditPictures();
            this.EditPicturesButton.Enabled = true;
        }

        [InjectOnClick(Resource.Id.deck_card_edit_profile_container)]
        protected void OnEditProfileTextClicked(Object sender, EventArgs e)
        {
            this.EditProfileTextButton.Enabled = false;
            this.ViewModel.ShowEditProfileText();
            this.EditProfileTextButton.Enabled = true;
        }

        [InjectOnClick(Resource.Id.deck_card_description_text)]
        protected void OnProfileTextClicked(Object sender, EventArgs e)
        {
            // Tapping the description opens the same profile-text editor, and disables the
            // edit-profile container rather than the text view itself.
            this.EditProfileTextButton.Enabled = false;
            this.ViewModel.ShowEditProfileText();
            this.EditProfileTextButton.Enabled = true;
        }

        [InjectOnClick(Resource.Id.deck_card_checkin_button)]
        protected void OnCheckInClicked(Object sender, EventArgs e)
        {
            // Disabled only around the synchronous ShowCheckIn call, then enabled again.
            this.CheckInButton.Enabled = false;
            this.ViewModel.ShowCheckIn();
            this.CheckInButton.Enabled = true;
        }
    }
}
