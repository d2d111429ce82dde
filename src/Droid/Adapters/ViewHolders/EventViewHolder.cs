/*
 * Binds a WebPlace to a list row, showing its thumbnail, name and subtitle, and hands a tap on the
 * row back to the owning CheckInActivity. Bind must run before a tap, because the click handler
 * reads the place that Bind stored.
 */
using System;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.WebApi;
using Square.Picasso;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class EventViewHolder : BaseViewHolder
    {
        private CheckInActivity _checkInActivity;
        private WebPlace _place;

        [InjectView(Resource.Id.checkinImage)]
        public ImageView _checkInImage;

        [InjectView(Resource.Id.nameLabel)]
        TextView _nameView;

        [InjectView(Resource.Id.subtitleLabel)]
        TextView _subtitleView;

		public EventViewHolder (View v, CheckInActivity checkInActivity) : base (v)
        {
            _checkInActivity = checkInActivity;
		}

        public void Bind(WebPlace place)
        {
            _place = place;
            // The image view may be absent from the layout, and then only the text labels are
            // bound.
            if (_checkInImage != null)
            {
                if (place.ThumbnailUrl != null)
                {
                    Picasso picasso = Picasso.With(_checkInImage.Context);
                    picasso.CancelRequest(_checkInImage);
                    // A failed download shows the no-image drawable, and a missing URL sets the
                    // same drawable directly without Picasso.
                    picasso.Load(place.ThumbnailUrl)
                        .Placeholder(Resource.Drawable.loading)
                        .Error(Resource.Drawable.placeholder_no_image)
                        .Into(_checkInImage);
                }
                else
                {
                    _checkInImage.SetImageResource(Resource.Drawable.placeholder_no_image);
                }
            }
            _nameView.Text = place.Name;
            _subtitleView.Text = place.Subtitle;
        }

        [InjectOnClick(Resource.Id.relativeLayoutContainer)]
        protected void OnClickItem(object sender, EventArgs e)
        {
            // Forwards the stored place to the activity with fixed flags true and false.
            _checkInActivity.OnPlaceSelected(_place, true, false);
        }
    }
}
