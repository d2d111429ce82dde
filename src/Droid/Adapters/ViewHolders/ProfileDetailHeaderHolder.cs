/*
 * Header row for another person's profile. On top of the base photo pager it shows the biography,
 * mutual interests, a check-ins label, and either rating buttons or a chat button, depending on
 * the current rating. The constructor sets fixed labels and subscribes to the view model's
 * UserRated event, which re-runs the button logic. Rating taps go through ApplyRate, which hides
 * the rating buttons while the rate call is awaited and shows them again only if it fails.
 */
using System;
using System.Threading.Tasks;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Utils;
using Zalvidor.ViewModel;
using Zalvidor.Resources;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class ProfileDetailHeaderHolder : BaseProfileDetailHeaderHolder
    {
        /// <summary>
        /// Reads the shared base field as the concrete model. The constructor only ever stores a
        /// ProfileDetailViewModel there.
        /// </summary>
        ProfileDetailViewModel ViewModel
        {
            get
            {
                return _viewModel as ProfileDetailViewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        [InjectView(Resource.Id.deck_card_rating_buttons)]
        public Android.Widget.LinearLayout RatingButtonContainer { get; set; }

        [InjectView(Resource.Id.deck_card_like_button)]
        public Android.Widget.ImageView LikeButton { get; set; }

        [InjectView(Resource.Id.deck_card_dislike_button)]
        public Android.Widget.ImageView RejectButton { get; set; }

        [InjectView(Resource.Id.deck_card_chat_button)]
        public Android.Widget.LinearLayout ChatButtonContainer { get; set; }

        [InjectView(Resource.Id.deck_card_chat_text)]
        public global::GalviLor.Droid.Fonts.FontTextView ChatButton { get; set; }

        [InjectView(Resource.Id.deck_card_superlike_button)]
        public global::GalviLor.Droid.Fonts.FontTextView SuperLikeButton { get; set; }

        [InjectView(Resource.Id.deck_card_mutual_interests_label)]
        public Android.Widget.TextView CommonInterestsTitle { get; set; }

        [InjectView(Resource.Id.deck_card_mutual_interests_text)]
        public Android.Widget.TextView CommonInterests { get; set; }

        [InjectView(Resource.Id.deck_card_description_text)]
        public Android.Widget.TextView Biography { get; set; }

        [InjectView(Resource.Id.deck_card_checkins_label)]
        public Android.Widget.TextView CheckinsTitle { get; set; }

        public ProfileDetailHeaderHolder(Android.Views.View view, ProfileDetailViewModel viewModel) : base(view, viewModel)
        {
            this.ChatButton.Text = Strings.TimelineChat;
            this.SuperLikeButton.Text = Strings.SuperLikeName;

            // Subscribed once per holder, so after a rating the buttons are rebound without a full
            // Bind.
            this.ViewModel.UserRated += this.OnUserRated;
        }

        public override void Bind()
        {
            // The base bind runs first so that description and photos are set before the
            // profile-specific sections.
            base.Bind();

            this.BindBio();
            this.BindMutualInterests();
            this.SetFavoriteLocationsLabel();
            this.BindButtons();
        }

        private void OnUserRated(WebProfile profile, WebRatingAction action)
        {
            this.BindButtons();
        }

        private void BindBio()
        {
            // Blank or whitespace-only biographies hide the view entirely instead of showing an
            // empty block.
            if (!String.IsNullOrWhiteSpace(this.ViewModel.Profile.Biography))
            {
                this.Biography.Visibility = Android.Views.ViewStates.Visible;
                this.Biography.Text = this.ViewModel.Profile.Biography;
            }
            else
            {
                this.Biography.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private void BindMutualInterests()
        {
            // The title and the text are shown or hidden together, so the title never appears
            // without interests under it.
            if (!String.IsNullOrWhiteSpace(this.ViewModel.CommonInterests))
            {
                this.CommonInterestsTitle.Visibility = Android.Views.ViewStates.Visible;
                this.CommonInterests.Visibility = Android.Views.ViewStates.Visible;
                this.CommonInterests.Text = this.ViewModel.CommonInterests;
                this.CommonInterestsTitle.Text = Strings.ProfileMutualInterestsSectionTitle;
            }
            else
            {
                this.CommonInterestsTitle.Visibility = Android.Views.ViewStates.Gone;
                this.CommonInterests.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private void SetFavoriteLocationsLabel()
        {
            this.CheckinsTitle.Text = Strings.ProfileCheckinsSectionTitle;
        }

        private void BindButtons()
        {
            // Both containers start hidden so each call fully resets the state of a reused holder.
            this.RatingButtonContainer.Visibility = Android.Views.ViewStates.Gone;
            this.ChatButtonContainer.Visibility = Android.Views.ViewStates.Gone;

            // A rating that exists with Rating set shows the chat button only when the rating is
            // mutual, and otherwise shows neither container. No rating, or one whose Rating is
            // false, shows the rating buttons.
            if (this.ViewModel.Profile.UserRating != null && this.ViewModel.Profile.UserRating.Rating)
            {
                if (this.ViewModel.Profile.UserRating.IsMutual)
                {
                    this.ChatButtonContainer.Visibility = Android.Views.ViewStates.Visible;
                }
            }
            else
            {
                this.RatingButtonContainer.Visibility = Android.Views.ViewStates.Visible;
            }

            // Re-enables the buttons on every rebind, whatever state a previous rating left them
            // in.
            this.LikeButton.Enabled = true;
            this.RejectButton.Enabled = true;
            this.SuperLikeButton.Enabled = true;
        }

        private async Task<bool> ApplyRate(WebProfile profile, ViewModel.Rating rating)
        {
            // Hiding the container while the call is pending keeps the user from sending a second
            // rating from this row.
            this.RatingButtonContainer.Visibility = Android.Views.ViewStates.Gone;

            // The view's Context is cast to BaseActivity, so this row must live inside a
            // BaseActivity or the cast throws.
            bool ok = await TransactionUIUtils.RateProfile((BaseActivity)this.SuperLikeButton.Context, rating, this.ViewModel, profile);

            // On failure the buttons come back so the user can retry. On success they stay hidden
            // until a rebind decides what to show.
            if (!ok)
            {
                this.RatingButtonContainer.Visibility = Android.Views.ViewStates.Visible;
            }

            return ok;
        }

        [InjectOnClick(Resource.Id.deck_card_like_button)]
        protected async void OnLikeClicked(Object sender, EventArgs e)
        {
            // All three rating handlers rate the profile currently bound in the view model.
            await ApplyRate(this.ViewModel.Profile, Rating.Like);
        }

        [InjectOnClick(Resource.Id.deck_card_dislike_button)]
        protected async void OnRejectClicked(Object sender, EventArgs e)
        {
            await ApplyRate(this.ViewModel.Profile, Rating.Dislike);
        }

        [InjectOnClick(Resource.Id.deck_card_superlike_button)]
        protected async void OnSuperLikeClicked(Object sender, EventArgs e)
        {
            await ApplyRate(this.ViewModel.Profile, Zalvidor.ViewModel.Rating.Superlike);
        }

        [InjectOnClick(Resource.Id.deck_card_chat_text)]
        protected void OnChatClicked(Object sender, EventArgs e)
        {
            // Passes the whole bound profile to the view model to open its chat.
            this.ViewModel.ShowChatForUserUUID(this.ViewModel.Profile);
        }
    }
}
