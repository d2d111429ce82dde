/*
 * Fills one check-in row from a WebCheckIn: place name with an optional arrow image, event time,
 * divider, place thumbnail, photo, mood and message, plus top padding for the first row. Bind
 * stores the check-in and position type, then runs the separate Bind steps, all of which read
 * those properties. The holder also serves as the Html.IImageGetter for the place text, turning
 * the arrow names in the generated img tags into drawables. Tapping the photo opens it full screen
 * through the view model; tapping the place opens a map app.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Utils;
using Zalvidor.Model;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class CheckInProfileDetailViewHolder : BaseViewHolder, Html.IImageGetter
    {
        /// <summary>
        /// Used as img src in the place text and matched again in GetDrawable.
        /// </summary>
        public const string ArrowNameNormal = "arrow_normal";
        public const string ArrowNameFaded = "arrow_faded";

        protected BaseTimelineViewModel _viewModel;
        protected bool _largeTopPadding;

        #region Injected properties
        [InjectView(Resource.Id.itemRoot)]
        public LinearLayout ItemRoot { get; set; }
        [InjectView(Resource.Id.check_in_place)]
        public TextView CheckInPlace { get; set; }
        [InjectView(Resource.Id.check_in_date)]
        public TextView CheckInDate { get; set; }
        [InjectView(Resource.Id.check_in_image_container)]
        public RelativeLayout CheckInImageContainer { get; set; }
        [InjectView(Resource.Id.check_in_image)]
        public ImageView CheckInImage { get; set; }
        [InjectView(Resource.Id.check_in_mood)]
        public TextView CheckInMood { get; set; }
        [InjectView(Resource.Id.check_in_message)]
        public TextView CheckInMessage { get; set; }

        [InjectView(Resource.Id.place_thumbnail)]
        public ImageView PlaceThumbnail { get; set; }

        [InjectView(Resource.Id.divider)]
        public View HorizontalDivider;
        #endregion injected properties

        protected WebCheckIn CheckInItem { get; set; }
        CheckInAdapter.CheckInItemPositionType CheckInItemPositionType { get; set; }
        /// <summary>
        /// Virtual getter so subclasses can supply their own view model; the setter is private and
        /// used by the constructor.
        /// </summary>
        protected virtual BaseTimelineViewModel ViewModel
        {
            get { return _viewModel; }
            private set { _viewModel = value; }
        }

        /// <summary>
        /// The public constructor passes true for the padding flag; subclasses choose it through
        /// the protected constructor.
        /// </summary>
        public CheckInProfileDetailViewHolder(View view, BaseTimelineViewModel viewModel) : this(view, viewModel, true)
        {       }

        protected CheckInProfileDetailViewHolder(View view, BaseTimelineViewModel viewModel, bool largeTopPadding) : base(view)
        {
            ViewModel = viewModel;
            _largeTopPadding = largeTopPadding;
        }

        public virtual void Bind(WebCheckIn webCheckIn, CheckInAdapter.CheckInItemPositionType type)
        {
            CheckInItem = webCheckIn;
            CheckInItemPositionType = type;

            BindText();
            BindLine();
            BindLocationThumbnail();
            BindCheckinImage();
            BindMood();
            BindCheckinMessage();

            // First and Only rows get 20 dp of top padding, rounded to whole pixels; every other
            // row gets 0, which also resets a recycled holder.
            var positionTypesNeedToAdjustTopPadding = new[] { CheckInAdapter.CheckInItemPositionType.First, CheckInAdapter.CheckInItemPositionType.Only };
            ItemRoot.SetPadding(ItemRoot.PaddingLeft,
                positionTypesNeedToAdjustTopPadding.Contains(CheckInItemPositionType) ? (int)Math.Round(ViewUtils.DpToPx(20)) : 0,
                ItemRoot.PaddingRight,
                ItemRoot.PaddingBottom);
        }

        protected virtual void BindText()
        {
            var location = CheckInItem.Name;
            // Names longer than 15 characters are cut to 15 and followed by an ellipsis entity: a
            // 20-character name shows 15 characters and the ellipsis. The name itself is escaped,
            // so it shows as plain text.
            if (location.Length > 15)
                location = HttpUtility.HtmlEncode(location.Substring(0, 15)) + "&hellip;";
            else
                location = HttpUtility.HtmlEncode(location);

            // The arrow appears only when the place has a coordinate, the same condition under
            // which tapping the place opens a map; its src is resolved by GetDrawable.
            var arrow = CheckInItem.GenericPlace?.Coordinate != null ? string.Format("&nbsp;<img src=\"{0}\"/>", GetArrowName()) : "";

            CheckInPlace.SetText(Html.FromHtml(location + arrow, this, null),
                TextView.BufferType.Spannable);

            // Only event places show a time; other rows clear it so a recycled holder shows no
            // stale text.
            if (CheckInItem.GenericPlace is WebEventPlace)
                CheckInDate.Text = CheckInItem.Event.TimeVenue;
            else
                CheckInDate.Text = "";
        }

        /// <summary>
        /// Subclasses can return ArrowNameFaded to swap the arrow drawable.
        /// </summary>
        protected virtual string GetArrowName()
        {
            return ArrowNameNormal;
        }

        private void BindLine()
        {
            // Only and Last rows hide the divider; a value outside the five handled ones throws
            // NotSupportedException.
            switch (CheckInItemPositionType)
            {
                case CheckInAdapter.CheckInItemPositionType.Only:
                case CheckInAdapter.CheckInItemPositionType.Last:
                    HorizontalDivider.Visibility = ViewStates.Gone;
                    break;

                case CheckInAdapter.CheckInItemPositionType.First:
                case CheckInAdapter.CheckInItemPositionType.Middle:
                case CheckInAdapter.CheckInItemPositionType.LastWithMore:
                    HorizontalDivider.Visibility = ViewStates.Visible;
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The thumbnail is always visible: it loads the place's thumbnail URL with a placeholder
        /// for loading and errors, or a fixed check-in drawable when the place or URL is missing.
        /// </summary>
        private void BindLocationThumbnail()
        {
            PlaceThumbnail.Visibility = ViewStates.Visible;
            bool hasThumbnail = CheckInItem.GenericPlace != null && CheckInItem.GenericPlace.ThumbnailUrl != null;

            var picasso = Square.Picasso.Picasso.With(CheckInImage.Context);
            if (hasThumbnail)
            {
                picasso.CancelRequest(CheckInImage);
                picasso.Load(CheckInItem.GenericPlace.ThumbnailUrl)
                       .Placeholder(Resource.Drawable.no_image_placeholder)
                       .Error(Resource.Drawable.no_image_placeholder)
                       .Into(PlaceThumbnail);
            }
            else
            {
                picasso.Load(Resource.Drawable.check_in_thumbnail_zalvidor).Into(PlaceThumbnail);
            }
        }

        /// <summary>
        /// The photo container shows only when the check-in has an image thumbnail URL; a pending
        /// load on the image view is cancelled before the new one starts.
        /// </summary>
        private bool BindCheckinImage()
        {
            bool hasThumbnail = CheckInItem.Image != null && CheckInItem.Image.ThumbnailUrl != null;

            ShowCheckinImage(hasThumbnail);
            if (hasThumbnail)
            {
                var picasso = Square.Picasso.Picasso.With(CheckInImage.Context);
                picasso.CancelRequest(CheckInImage);
                picasso.Load(CheckInItem.Image.ThumbnailUrl)
                    .Placeholder(Resource.Drawable.no_image_placeholder)
                    .Error(Resource.Drawable.no_image_placeholder)
                    .Into(CheckInImage);
            }

            return hasThumbnail;
        }

        private bool BindMood()
        {
            // A mood ID that Mood.FromId does not resolve hides the mood view.
            var checkInMood = Mood.FromId(CheckInItem.MoodID);
            var hasMood = checkInMood != null;

            ViewUtils.ShowView(CheckInMood, hasMood);
            if (hasMood)
            {
                CheckInMood.Text = checkInMood.Text;
                CheckInMood.SetTextColor(checkInMood.Color);

                var drawable = checkInMood.GetIcon(CheckInMood.Context, Mood.IconSize.Large);
                CheckInMood.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
            }

            return hasMood;
        }

        private bool BindCheckinMessage()
        {
            // A null message hides the view; otherwise the quoted form is shown.
            bool hasMessage = CheckInItem.Message != null;

            ViewUtils.ShowView(CheckInMessage, hasMessage);
            if (hasMessage)
            {
                CheckInMessage.Text = CheckInItem.MessageWithQuotes;
            }
            return hasMessage;
        }

        private void ShowCheckinImage(bool show)
        {
            ViewUtils.ShowView(CheckInImageContainer, show);
        }

        [InjectOnClick(Resource.Id.check_in_image)]
        protected void OnCheckInImageClicked(object sender, EventArgs e)
        {
            CheckInImage.Enabled = false;//to avoid double-click while the image is still loading, will be activated on show full image
            // Image is non-null here because the image view sits inside the container that
            // BindCheckinImage hides when there is no image.
            ViewModel.ShowFullScreenPhotoForUrl(CheckInItem.Image.FullscreenUrl);
            CheckInImage.Enabled = true;
        }

        [InjectOnClick(Resource.Id.check_in_place)]
        protected void OnCheckInPlaceClicked(object sender, EventArgs e)
        {
            if (CheckInItem != null
                && CheckInItem.GenericPlace != null
                && CheckInItem.GenericPlace.Coordinate != null)
            {
                var context = CheckInPlace.Context;
                // Invariant culture keeps '.' as the decimal separator; e.g. latitude 52.5,
                // longitude 13.4 and name "A B" give geo:52.5,13.4?q=52.5,13.4(A%20B).
                var uri = Android.Net.Uri.Parse(string.Format(CultureInfo.InvariantCulture, "geo:{0},{1}?q={0},{1}({2})", CheckInItem.GenericPlace.Coordinate.Latitude, CheckInItem.GenericPlace.Coordinate.Longitude, Uri.EscapeDataString(CheckInItem.GenericPlace.Name)));
                var intent = new Intent(Intent.ActionView, uri);

                // Starts the intent only if some app can handle it, since StartActivity would
                // otherwise throw.
                if (intent.ResolveActivity(context.PackageManager) != null)
                    context.StartActivity(intent);
            }
        }

        /// <summary>
        /// Called by Html.FromHtml for each img tag: the two arrow names map to arrow drawables;
        /// any other source, or a missing place view, returns null.
        /// </summary>
        public Drawable GetDrawable(string source)
        {
            Drawable drawable = null;
            if (CheckInPlace != null)
            {
                if (source == CheckInProfileDetailViewHolder.ArrowNameNormal)
                {
                    drawable = ContextCompat.GetDrawable(CheckInPlace.Context, Resource.Drawable.gray_arrow);
                }
                else if (source == CheckInProfileDetailViewHolder.ArrowNameFaded)
                {
                    drawable = ContextCompat.GetDrawable(CheckInPlace.Context, Resource.Drawable.faded_gray_arrow);
                }
            }

            // A drawable's bounds start empty, so without the intrinsic size the arrow would take
            // no space in the text.
            if (drawable != null)
                drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            return drawable;
        }
    }
}
