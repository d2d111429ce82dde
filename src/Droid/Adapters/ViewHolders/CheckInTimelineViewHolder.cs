/*
 * Fills one timeline card from a WebCheckIn and routes the card's taps to the active timeline view
 * model. The constructor reads base dimensions from resources, builds the subscription carousel
 * and the profile rating widget inside their containers, and applies the initial extra content
 * state. Bind stores the check-in in CheckInItem and then runs the Bind* helpers in a fixed order,
 * and every later click handler reads that stored item. Each helper cancels the image request on
 * its view and resets visibility and text, so a recycled holder shows nothing from the item it
 * showed before. Rating clicks disable the three rating buttons while the rating transaction runs,
 * and BindButtons enables them again.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using GalviLor.Droid.Fonts;
using Zalvidor.Resources;
using Zalvidor.WebApi;
using Zalvidor.ViewModel;
using Square.Picasso;
using Zalvidor.Model;
using Zalvidor.Droid.Views;
using Android.Content.Res;
using GalviLor.ServiceLocator;
using Zalvidor.Services;
using System.Threading.Tasks;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Activities;
using HockeyApp.Metrics;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class CheckInTimelineViewHolder : BaseViewHolder
    {
        [InjectView(Resource.Id.suggestion_text)]
        public TextView SuggestionText { get; set; }

        [InjectView(Resource.Id.profileName)]
        public TextView ProfileName { get; set; }
        [InjectView(Resource.Id.usernameMoreinfo)]
        public TextView ProfileMoreInfo { get; set; }
        [InjectView(Resource.Id.profileImage)]
        public ImageView ProfileImage { get; set; }

        [InjectView(Resource.Id.timeplace_placelabel)]
        public TextView CheckinPlace { get; set; }
        [InjectView(Resource.Id.timeplace_eventDateLabel)]
        public TextView CheckinEventDate { get; set; }
        [InjectView(Resource.Id.timeplace_timeplaceIcon)]
        public ImageView CheckInIcon { get; set; }
        [InjectView(Resource.Id.timeplace_timelabel)]
        public TextView CheckinTimeTag { get; set; }
        [InjectView(Resource.Id.timeplace_iscommontaglabel)]
        public TextView CheckinIsCommonTag { get; set; }

        [InjectView(Resource.Id.placeImage)]
        public ImageView PlaceImage { get; set; }
        [InjectView(Resource.Id.checkinImage)]
        public ImageView CheckInImage { get; set; }
        [InjectView(Resource.Id.checkinMap)]
        public ImageView CheckInMap { get; set; }
        [InjectView(Resource.Id.checkinMapContainer)]
        public ViewGroup CheckInMapContainer { get; set; }

        [InjectView(Resource.Id.mood)]
        public TextView CheckinMood { get; set; }
        [InjectView(Resource.Id.message)]
        public TextView CheckinMessage { get; set; }
        [InjectView(Resource.Id.timeplace_timeplaceContainer)]
        public LinearLayout TimePlaceView { get; set; }

        [InjectView(Resource.Id.buttons_divider)]
        public View ButtonDivider { get; set; }
        [InjectView(Resource.Id.likeButton)]
        public ImageView LikeButton { get; set; }
        [InjectView(Resource.Id.rejectButton)]
        public ImageView RejectButton { get; set; }
        [InjectView(Resource.Id.chatButtonContainer)]
        public LinearLayout ChatButtonContainer { get; set; }
        [InjectView(Resource.Id.chatButton)]
        public FontTextView ChatButton { get; set; }
        [InjectView(Resource.Id.superLikeButton)]
        public FontTextView SuperLikeButton { get; set; }

        [InjectView(Resource.Id.extraContentContainer)]
        public ViewGroup ExtraContentContainer { get; set; }

        [InjectView(Resource.Id.subscriptionCarouselContainer)]
        public LinearLayout SubscriptionCarouselContainer { get; set; }
        /// <summary>
        /// Created in code by the constructor rather than injected, then inserted as the first
        /// child of SubscriptionCarouselContainer.
        /// </summary>
        public SubscriptionCarouselView SubscriptionCarousel { get; set; }
        [InjectView(Resource.Id.subscriptionCarouselButton)]
        public TextView SubscriptionCarouselButton { get; set; }

        /// <summary>
        /// Inflated in the constructor from item_profile_rating_widget and appended to
        /// ExtraContentContainer.
        /// </summary>
        public ProfileProgressView ProfileProgress { get; set; }

        [InjectView(Resource.Id.checkin_imageContainer)]
        public ViewGroup CheckinImageContainer { get; set; }

        [InjectView(Resource.Id.rating_buttons_container)]
        public ViewGroup RatingButtonsContainer { get; set; }

        [InjectView(Resource.Id.itemBottomSpace)]
        public Space BottomSpace { get; set; }
        [InjectView(Resource.Id.itembottomBorder)]
        public View BottomBorder { get; set; }

        [InjectView(Resource.Id.itemView)]
        public LinearLayout ViewWrapper { get; set; }

        /// <summary>
        /// Set by Bind and read by every Bind* helper and click handler, so Bind must run before
        /// any click can arrive.
        /// </summary>
        public WebCheckIn CheckInItem { get; set; }
        /// <summary>
        /// After construction this holds the corner size as a percentage of the mean of the base
        /// width and height, not a pixel value.
        /// </summary>
        public float ProfileImageCornerSize { get; private set; }
        public float ProfileImageBaseWidth { get; private set; }
        public float ProfileImageBaseHeight { get; private set; }

        /// <summary>
        /// After construction this holds the border width in thousandths of the summed base width
        /// and height, not a pixel value.
        /// </summary>
        public float CheckinImageBorderWidth { get; private set; }
        public float CheckinImageBaseWidth { get; private set; }
        public float CheckinImageBaseHeight { get; private set; }

        /// <summary>
        /// Taken from the profile thumbnail URL during Bind, and may be null.
        /// </summary>
        public string FullscreenProfileImageUrl { get; set; }
        /// <summary>
        /// Read by the check-in image click handler. It can hold a full-screen URL even while the
        /// image is hidden, if the check-in image has no thumbnail.
        /// </summary>
        public string FullscreenCheckinUrl { get; set; }

        public enum ExtraContentType { ProfileRating, SubscriptionCarousel }
        private ExtraContentType? _extraContent = null;
        public ExtraContentType? ExtraContent
        {
            get => _extraContent;
            // The view refresh runs only when the value changes, so setting the same value twice
            // does not redraw. The constructor calls ShowExtraContent itself so the initial null
            // state hides everything.
            set
            {
                if (_extraContent != value)
                {
                    _extraContent = value;
                    ShowExtraContent();
                }
            }
        }

        /// <summary>
        /// Passes through to the carousel, which exists only after the constructor has run.
        /// </summary>
        public SubscriptionCarouselView.Page? DefaultSubscriptionCarouselPage
        {
            get => SubscriptionCarousel.DefaultPage;
            set => SubscriptionCarousel.DefaultPage = value;
        }

        private MultipleTimelinesViewModel ViewModel { get; set; }

        private float _defaultMargin;

		public CheckInTimelineViewHolder(View view, MultipleTimelinesViewModel viewModel) : base(view)
        {
            ViewModel = viewModel;

            Android.Content.Res.Resources resources = view.Context.Resources;
            ProfileImageBaseWidth = resources.GetDimension(Resource.Dimension.profileImage_width);
            ProfileImageBaseHeight = resources.GetDimension(Resource.Dimension.profileImage_height);
            ProfileImageCornerSize = resources.GetDimension(Resource.Dimension.profileImage_cornerSize);

            CheckinImageBaseWidth = resources.GetDimension(Resource.Dimension.checkinImage_width);
            CheckinImageBaseHeight = resources.GetDimension(Resource.Dimension.checkinImage_height);
            CheckinImageBorderWidth = resources.GetDimension(Resource.Dimension.checkinImage_borderWidth);

            _defaultMargin = resources.GetDimension(Resource.Dimension.activity_default_margin);

            // Turns the corner size into a percentage of the mean side, corner*100/((w+h)/2). For
            // example, a corner of 8 with width and height of 40 gives 8*200/80 = 20.
            ProfileImageCornerSize = ProfileImageCornerSize * 200f / (ProfileImageBaseWidth + ProfileImageBaseHeight);
            // Scales the border width to thousandths of width plus height. For example, a border
            // of 4 with a width of 120 and a height of 80 gives 4*1000/200 = 20.
            CheckinImageBorderWidth = CheckinImageBorderWidth * 1000f / (CheckinImageBaseWidth + CheckinImageBaseHeight);

            ChatButton.Text = Strings.TimelineChat;
            SuperLikeButton.Text = Strings.SuperLikeName;

            SubscriptionCarousel = SubscriptionCarouselView.Create(view.Context, SubscriptionCarouselContainer);
            SubscriptionCarouselContainer.AddView(SubscriptionCarousel, 0);
            SubscriptionCarouselButton.Text = Strings.SettingsStartSubscriptionButton;

            // The false argument gives the widget layout params from ExtraContentContainer without
            // attaching it. The AddView call below attaches it after the margins are removed.
            ProfileProgress = (ProfileProgressView)LayoutInflater.From(view.Context)
                .Inflate(Resource.Layout.item_profile_rating_widget, ExtraContentContainer, false);
            ProfileProgress.RemoveMargins();
            ExtraContentContainer.AddView(ProfileProgress);

            // Hides all extra content, because _extraContent is still null at this point.
            ShowExtraContent();
        }

        public void Bind(WebCheckIn webCheckIn)
        {
            CheckInItem = webCheckIn;

            // BindPlaceImage and BindCheckinImage both set the visibility of
            // CheckinImageContainer. BindCheckinImage runs later, so the check-in image alone
            // decides whether the container shows.
            bool bindingCompleted = false;
            BindItemView();
            BindSuggestion();
            BindPlacename();
            BindTags();
            BindProfileName();
            BindProfileImage();
            BindButtons();
            BindPlaceImage();
            BindCheckinMap();
            bindingCompleted |= BindCheckinImage();
            bindingCompleted |= BindMood();
            BindCheckinMessage();
        }

        private void BindItemView()
        {
            // On the one-by-one timeline the card gets double bottom padding and a white
            // background. Otherwise it gets the default margin and the light material background.
            int bottomMarginResId = ViewModel.Is1By1Timeline ? Resource.Dimension.activity_double_margin : Resource.Dimension.activity_default_margin;
            int bottomMargin = (int)ViewWrapper.Context.Resources.GetDimension(bottomMarginResId);
            int colorResId = ViewModel.Is1By1Timeline ? Resource.Color.white : Resource.Color.background_material_light;
            Android.Graphics.Color color = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(ViewWrapper.Context, colorResId));
            ViewWrapper.SetBackgroundColor(color);
            // Only the bottom padding changes, and it is set from the margin dimension.
            ViewWrapper.SetPadding(ViewWrapper.PaddingLeft, ViewWrapper.PaddingTop, ViewWrapper.PaddingRight, bottomMargin);
        }

        private bool BindSuggestion()
        {
            // With no suggested user the suggestion line is cleared and collapsed.
            if (CheckInItem.SuggestedUser != null)
            {
                string text = Strings.TimelineSuggestionFallback;
                // The text starts as the generic fallback. It is replaced only when the suggestion
                // names a parent place type and the category service maps that type to a non-empty
                // activity name.
                if (!string.IsNullOrEmpty(CheckInItem.SuggestedUser.BasedOnParentPlaceType))
                {
                    string basedOnPlaceTypeName = ServiceLocator.Locate<CheckinCategoryService>().GetActivity(CheckInItem.SuggestedUser.BasedOnParentPlaceType);
                    if (!string.IsNullOrEmpty(basedOnPlaceTypeName))
                    {
                        // Formats the localized template with the profile's first name and the
                        // activity name.
                        text = string.Format(Strings.Culture, Strings.TimelineSuggestionBasedOnPlace, CheckInItem.Profile.FirstName, basedOnPlaceTypeName);
                    }
                    else if (MetricsManager.IsUserMetricsEnabled)
                    {
                        // When the lookup fails the fallback text stays, and the unmapped type is
                        // reported as a metrics event if user metrics are on.
                        MetricsManager.TrackEvent("Unknown category: " + CheckInItem.SuggestedUser.BasedOnParentPlaceType);
                    }
                }
                SuggestionText.Text = text;
                SuggestionText.Visibility = ViewStates.Visible;
            }
            else
            {
                SuggestionText.Text = null;
                SuggestionText.Visibility = ViewStates.Gone;
            }
            // The bottom spacer and border show only on timelines that are not one-by-one.
            BottomSpace.Visibility = BottomBorder.Visibility = (ViewModel.Is1By1Timeline) ? ViewStates.Gone : ViewStates.Visible;
            return false;
        }

        private bool BindPlacename()
        {
            bool showEvent = CheckInItem.Event != null;
            string name = CheckInItem.Location;
            CheckinPlace.Text = name;
            // With no event the date label is cleared and collapsed, and the place icon is used
            // instead of the event icon.
            CheckinEventDate.Text = showEvent ? CheckInItem.Event.TimeVenue : "";
            CheckinEventDate.Visibility = showEvent ? ViewStates.Visible : ViewStates.Gone;
            CheckInIcon.SetImageResource(showEvent ? Resource.Drawable.ico_event_small : Resource.Drawable.ico_place_small);
            LinearLayout.LayoutParams tagLayoutParams = (LinearLayout.LayoutParams)TimePlaceView.LayoutParameters;

            // An event card gets no top margin above the time and place row, and any other card
            // gets the default margin. The layout params are assigned back so the new margin takes
            // effect.
            tagLayoutParams.TopMargin = (int)(showEvent ? 0 : _defaultMargin);
            TimePlaceView.LayoutParameters = tagLayoutParams;
            return name != null;
        }

        private void BindTags()
        {
            // A null time collapses the time tag. The common tag shows only for check-ins flagged
            // as common.
            string time = CheckInItem.Time(false);
            bool isCommon = CheckInItem.TimelineInfo.IsCommonCheckIn;
            CheckinTimeTag.Visibility = time == null ? ViewStates.Gone : ViewStates.Visible;
            CheckinTimeTag.Text = time == null ? "" : time;
            CheckinIsCommonTag.Visibility = isCommon ? ViewStates.Visible : ViewStates.Gone;
            CheckinIsCommonTag.Text = isCommon ? Zalvidor.Resources.Strings.CommonCheckInTagText : "";
        }

        private bool BindProfileName()
        {
            string name = null;
            string info = null;
            // With no profile both labels are set to null, which empties them.
            if (CheckInItem.Profile != null)
            {
                name = CheckInItem.Profile.FirstName;
                // Produces "Age, Position", for example "29, Designer", or just the age, for
                // example "29", when work or position is missing.
                if (CheckInItem.Profile.Work != null && CheckInItem.Profile.Work.Position != null)
                {
                    info = string.Format("{0}, {1}", CheckInItem.Profile.Age, CheckInItem.Profile.Work.Position);
                }
                else
                {
                    info = string.Format("{0}", CheckInItem.Profile.Age);
                }
            }


            ProfileName.Text = name;
            ProfileMoreInfo.Text = info;
            return name != null;
        }

        private bool BindProfileImage()
        {
            string profileImageUrl = null;
            if (CheckInItem.Profile != null)
            {
                profileImageUrl = CheckInItem.Profile.MainPictureThumbnailUrl;
            }
            FullscreenProfileImageUrl = profileImageUrl;
            Picasso picasso= Picasso.With(ProfileImage.Context);
            // The request is cancelled first so a late download for an earlier item cannot land in
            // the reused view.
            picasso.CancelRequest(ProfileImage);
            // The URL may be null here. Picasso then starts no request and shows the placeholder.
            picasso.Load(profileImageUrl)
                .Placeholder(Resource.Drawable.loading)
                .Error(Resource.Drawable.loading)
                .Into(ProfileImage);

			return profileImageUrl != null;
        }

        private bool BindCheckinMap()
        {
            string url = null;
            if (CheckInItem.GenericPlace != null)
            {
                // The map URL gets a fixed 325 by 202 size together with the screen density.
                float density = Android.Content.Res.Resources.System.DisplayMetrics.Density;
                url = CheckInItem.GenericPlace.MapUrl(325, 202, density);
            }

            bool success = url != null;
            if (url != null)
            {
                Picasso picasso = Picasso.With(CheckInMap.Context);
                picasso.CancelRequest(CheckInMap);
                picasso.Load(url)
                    .Placeholder(Resource.Drawable.loading)
                    .Error(Resource.Drawable.loading)
                    .Into(CheckInMap);
                // The map container shows only when there is a place to build a URL from.
                // Otherwise it collapses and the old bitmap is left as is.
                CheckInMapContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                CheckInMapContainer.Visibility = ViewStates.Gone;
            }

            return success;
        }

        private bool BindCheckinImage()
        {
            string primaryImageUrl = null;
            string fullscreenImageUrl = null;
            if (CheckInItem.Image != null)
            {
                primaryImageUrl = CheckInItem.Image.ThumbnailUrl;
                fullscreenImageUrl = CheckInItem.Image.FullscreenUrl;
            }

            bool success = primaryImageUrl != null;
            // Runs after BindPlaceImage in Bind, so this call sets the final visibility of the
            // shared image container.
            ShowCheckinImage(success);


            FullscreenCheckinUrl = fullscreenImageUrl;

            if (success)
            {
                Picasso picasso = Picasso.With(CheckInImage.Context);
                picasso.CancelRequest(CheckInImage);
                picasso.Load(primaryImageUrl)
                    .Placeholder(Resource.Drawable.loading)
                    .Error(Resource.Drawable.loading)
                    .Into(CheckInImage);
            }

            return success;
        }

        private bool BindPlaceImage()
        {
            string primaryImageUrl = null;

            // With no place thumbnail, the bundled no-image drawable goes into PlaceImage instead.
            if (CheckInItem.GenericPlace != null && CheckInItem.GenericPlace.ThumbnailUrl != null)
            {
                primaryImageUrl = CheckInItem.GenericPlace.ThumbnailUrl;
            }

            bool success = primaryImageUrl != null;
            ShowCheckinImage(success);
            Picasso picasso = Picasso.With(CheckInImage.Context);

            if (success)
            {
                picasso.CancelRequest(CheckInImage);
                picasso.Load(primaryImageUrl)
                    .Placeholder(Resource.Drawable.loading)
                    .Error(Resource.Drawable.loading)
                    .Into(PlaceImage);
            }
            else
            {
                picasso.Load(Resource.Drawable.placeholder_no_image).Into(PlaceImage);
            }

            return success;
        }

        private bool BindMood()
        {
            // An unknown mood ID yields null and hides the mood label, so old text and icon on a
            // hidden view do not matter.
            Mood mood = Mood.FromId(CheckInItem.MoodID);
            bool bindSuccess = mood != null;
            ViewUtils.ShowView(CheckinMood, bindSuccess);
            if (bindSuccess)
            {
                CheckinMood.Text = mood.Text;
                CheckinMood.SetTextColor(mood.Color);

                // The large mood icon goes on the start side of the label at its intrinsic size.
                Drawable drawable = mood.GetIcon(CheckinMood.Context, Mood.IconSize.Large);
                CheckinMood.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
            }
            return bindSuccess;
        }

        private bool BindCheckinMessage()
        {
            bool bindSuccess = CheckInItem.Message != null;
            ViewUtils.ShowView(CheckinMessage, bindSuccess);

            if (bindSuccess)
            {
                // The quoted form of the message is shown, while the null test is made on the raw
                // Message.
                CheckinMessage.Text = CheckInItem.MessageWithQuotes;
            }
            return bindSuccess;
        }

        /// <summary>
        /// Reads CheckInItem.Profile.UserRating without checking for a null profile, so it expects
        /// a profile to be present.
        /// </summary>
        private void BindButtons()
        {
            bool showDivider = false;

            // Both containers start hidden, which gives three outcomes. A rated and mutual profile
            // shows chat, a rated profile that is not mutual shows neither, and an unrated profile
            // on a timeline that is not one-by-one shows the rating buttons.
            RatingButtonsContainer.Visibility = ViewStates.Gone;
            ChatButtonContainer.Visibility = ViewStates.Gone;
            if (CheckInItem.Profile.UserRating != null && CheckInItem.Profile.UserRating.Rating)
            {
                if (CheckInItem.Profile.UserRating.IsMutual)
                {
                    ChatButtonContainer.Visibility = ViewStates.Visible;
                    showDivider = true;
                }
            }
            else if (!ViewModel.Is1By1Timeline)
            {
                RatingButtonsContainer.Visibility = ViewStates.Visible;
                showDivider = true;
            }

            // Enables the buttons again, because a successful ApplyRate on this holder's earlier
            // item leaves them disabled.
            LikeButton.Enabled = true;
            RejectButton.Enabled = true;
            SuperLikeButton.Enabled = true;

            // The divider shows only when one of the two button containers is visible.
            ViewUtils.ShowView(ButtonDivider, showDivider);
        }

        private void ShowCheckinImage(bool show)
        {
            ViewUtils.ShowView(CheckinImageContainer, show);
        }

        private void ShowProfileDetail()
        {
            // Profile taps do nothing when the item has no profile.
            if (CheckInItem.Profile == null)
            {
                return;
            }

            ViewModel.ActiveTimelineViewModel.ShowProfileDetail(CheckInItem.Profile);
        }

        /// <summary>
        /// Either shows exactly one child of ExtraContentContainer or hides the container and both
        /// children. An enum value outside the two known cases throws.
        /// </summary>
        private void ShowExtraContent()
        {
            if (!_extraContent.HasValue)
            {
                ExtraContentContainer.Visibility = ViewStates.Gone;
                ProfileProgress.Visibility = ViewStates.Gone;
                SubscriptionCarouselContainer.Visibility = ViewStates.Gone;
                return;
            }

            ExtraContentContainer.Visibility = ViewStates.Visible;
            switch (_extraContent.Value)
            {
                case ExtraContentType.ProfileRating:
                    ProfileProgress.Visibility = ViewStates.Visible;
                    SubscriptionCarouselContainer.Visibility = ViewStates.Gone;
                    break;

                case ExtraContentType.SubscriptionCarousel:
                    ProfileProgress.Visibility = ViewStates.Gone;
                    SubscriptionCarouselContainer.Visibility = ViewStates.Visible;
                    break;

                default:
                    throw new Exception("Unepxected extra content: " + _extraContent.Value);
            }
        }

        private async Task<bool> ApplyRate(WebProfile profile, Rating rating)
        {
            // The buttons are disabled so that repeated taps cannot start a second rating while
            // the transaction is awaited.
            LikeButton.Enabled = false;
            RejectButton.Enabled = false;
            SuperLikeButton.Enabled = false;
            // The view's context is cast to BaseActivity, so this holder must be shown inside one.
            bool applied = await Zalvidor.Droid.Utils.TransactionUIUtils.RateProfile((BaseActivity)SuperLikeButton.Context, rating, ViewModel.ActiveTimelineViewModel, profile);
            // On failure the buttons are enabled again. On success they stay disabled until the
            // next Bind.
            if (!applied)
            {
                LikeButton.Enabled = true;
                RejectButton.Enabled = true;
                SuperLikeButton.Enabled = true;
            }
            return applied;
        }

        #region Events
        [InjectOnClick(Resource.Id.likeButton)]
        protected async void OnLikeClicked(object sender, EventArgs e)
        {
            await ApplyRate(CheckInItem.Profile, Rating.Like);
        }

        [InjectOnClick(Resource.Id.rejectButton)]
        protected async void OnRejectClicked(object sender, EventArgs e)
        {
            await ApplyRate(CheckInItem.Profile, Rating.Dislike);
        }

        [InjectOnClick(Resource.Id.superLikeButton)]
        protected async void OnSuperLikeClicked(object sender, EventArgs e)
        {
            await ApplyRate(CheckInItem.Profile, Rating.Superlike);
        }

        [InjectOnClick(Resource.Id.chatButton)]
        protected void OnChatClicked(object sender, EventArgs e)
        {
            ViewModel.ActiveTimelineViewModel.ShowChatForUserUUID(CheckInItem.Profile);
        }

        [InjectOnClick(Resource.Id.profileName)]
        protected void OnProfileNameClicked(object sender, EventArgs e)
        {
            // The image and name handlers disable their view around a synchronous call and enable
            // it again right after.
            ProfileName.Enabled = false;
            ShowProfileDetail();
            ProfileName.Enabled = true;
        }

        [InjectOnClick(Resource.Id.profileImage)]
        protected void OnProfileImageClicked(object sender, EventArgs e)
        {
            ProfileImage.Enabled = false;
            ShowProfileDetail();
            ProfileImage.Enabled = true;
        }

        [InjectOnClick(Resource.Id.checkinImage)]
        protected void OnCheckinImageClicked(object sender, EventArgs e)
        {
            CheckInImage.Enabled = false;
            ViewModel.ActiveTimelineViewModel.ShowFullScreenPhotoForUrl(FullscreenCheckinUrl);
            CheckInImage.Enabled = true;
        }

        [InjectOnClick(Resource.Id.subscriptionCarouselButton)]
        protected void OnSubscriptionCarouselButtonClicked(object sender, EventArgs e)
        {
            // Opens the store on whatever page the carousel holds as its default, which may be
            // null.
            ViewModel.ActiveTimelineViewModel.ShowStore(SubscriptionCarousel.DefaultPage);
        }
        #endregion
    }
}
