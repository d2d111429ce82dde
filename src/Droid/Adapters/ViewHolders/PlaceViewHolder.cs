/*
 * Holders for the check-in place list. PlaceViewHolder shows a place's image, name and subtitle
 * and keeps the two flags from its last bind. Its row click hands the place and those flags to
 * CheckInActivity.OnPlaceSelected. PoweredByViewHolder binds nothing. SearchButtonViewHolder shows
 * a placeholder label and runs a stored action on click.
 */
using System;

using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using Zalvidor.Droid.Activities;
using Zalvidor.WebApi;

using Square.Picasso;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
	public class PlaceViewHolder : BaseViewHolder
	{
		readonly CheckInActivity _checkInActivity;

		WebPlace _place;
		bool _isCustomPlace;
		bool _isSearchedPlace;

		[InjectView(Resource.Id.place_image)]
		public ImageView _checkInImage;
		[InjectView(Resource.Id.place_name)]
		TextView _nameView;
		[InjectView(Resource.Id.place_address)]
		TextView _addressView;

		public PlaceViewHolder(View v, CheckInActivity checkInActivity) : base(v)
		{
			_checkInActivity = checkInActivity;
		}

		public void BindPlace(WebPlace place, bool isCustomPlace, bool isSearchedPlace)
		{
			_place = place;
			_isCustomPlace = isCustomPlace;
			_isSearchedPlace = isSearchedPlace;

			// The image view may be absent from the inflated layout. In that case image loading is
			// skipped, but the name and address are still set.
			if (_checkInImage != null)
			{
				var thumbnailUrl = place.ThumbnailUrl;
				var picasso = Picasso.With(_checkInImage.Context);
				picasso.CancelRequest(_checkInImage);
				// Cancelling first keeps a stale load from a recycled row out of this view. The
				// same placeholder shows while loading and on error.
				picasso.Load(thumbnailUrl)
					.Placeholder(Resource.Drawable.img_checkin_placeholder)
					.Error(Resource.Drawable.img_checkin_placeholder)
					.Into(_checkInImage);
			}
			_nameView.Text = _place.Name;
			_addressView.Text = _place.Subtitle;
		}

		[InjectOnClick(Resource.Id.check_in_place)]
		protected void OnClickItem(object sender, EventArgs e)
		{
			// Passes the flags captured by the most recent BindPlace.
			_checkInActivity.OnPlaceSelected(_place, _isCustomPlace, _isSearchedPlace);
		}
	}

	public class PoweredByViewHolder : BaseViewHolder
	{
		public PoweredByViewHolder(View v) : base(v)
		{
		}
	}

	public class SearchButtonViewHolder : BaseViewHolder
	{
		Action _onClickAction;
		[InjectView(Resource.Id.placeholder_label)]
		public TextView _searchTextView;

		public SearchButtonViewHolder(View v) : base(v)
		{
		}

		public void Bind(Action onClickAction, string placeholder)
		{
			_onClickAction = onClickAction;
			_searchTextView.Text = placeholder;
		}

		[InjectOnClick(Resource.Id.search_place)]
		void OnClick(object sender, EventArgs e)
		{
			// A click before Bind has stored an action is ignored.
			if (_onClickAction != null)
			{
				_onClickAction();
			}
		}
	}
}
