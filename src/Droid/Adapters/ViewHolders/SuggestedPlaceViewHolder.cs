/*
 * Holders for the check-in list. SuggestedPlaceViewHolder shows a place thumbnail, name, optional
 * remote check-in label, the suggesting profile's picture and a potential-match line.
 * PlaceHeaderViewHolder sets a section title. CustomPlaceViewHolder shows a user-entered place.
 * Clicks on suggested and custom rows call CheckInActivity.OnPlaceSelected, each with its own
 * custom and searched flags.
 */
using System;

using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using Zalvidor.Droid.Activities;
using Zalvidor.Resources;
using Zalvidor.WebApi;

using Square.Picasso;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
	public class SuggestedPlaceViewHolder : BaseViewHolder
	{
		readonly CheckInActivity _checkInActivity;

		WebSuggestedPlace _suggestedPlace;
		bool _isSearchedPlace;

		[InjectView(Resource.Id.place_image)]
		public ImageView _checkInImage;
		[InjectView(Resource.Id.place_name)]
		TextView _nameView;
		[InjectView(Resource.Id.place_cost)]
		TextView _costView;
		[InjectView(Resource.Id.profile_image)]
		public ImageView _profileImage;
		[InjectView(Resource.Id.place_subtitle)]
		TextView _subtitleView;

		public SuggestedPlaceViewHolder(View v, CheckInActivity checkInActivity) : base(v)
		{
			_checkInActivity = checkInActivity;
		}

		public void Bind(WebSuggestedPlace suggestedPlace, bool isSearchedPlace)
		{
			_suggestedPlace = suggestedPlace;
			_isSearchedPlace = isSearchedPlace;

			if (_checkInImage != null)
			{
				// A null URL sets the default place drawable directly without a request. While
				// loading, the check-in placeholder shows, and a failed load falls back to the
				// default drawable.
				if (suggestedPlace.Place.ThumbnailUrl != null)
				{
					var picasso = Picasso.With(_checkInImage.Context);
					picasso.CancelRequest(_checkInImage);
					picasso.Load(suggestedPlace.Place.ThumbnailUrl).
						Placeholder(Resource.Drawable.img_checkin_placeholder).
						Error(Resource.Drawable.img_place_default).
						Into(_checkInImage);
				}
				else
				{
					_checkInImage.SetImageResource(Resource.Drawable.img_place_default);
				}
			}
			_nameView.Text = suggestedPlace.Place.Name;
			// The cost label shows only for a place that was not searched and has Costs above 0.
			// In that case _isSearchedPlace becomes true: Bind(place with Costs 5, false) shows
			// the label, and a click then sends (place, false, true).
			if (!_isSearchedPlace && suggestedPlace.Place.Costs > 0)
			{
				_costView.Text = Strings.CheckInPlacesRemoteCheckin;
				_costView.Visibility = ViewStates.Visible;
				_isSearchedPlace = true;
			}
			else
			{
				// Gone removes the label from layout, so a recycled row that showed a cost does
				// not keep it.
				_costView.Visibility = ViewStates.Gone;
			}
			if (_profileImage != null)
			{
				var picasso = Picasso.With(_profileImage.Context);
				picasso.CancelRequest(_profileImage);
				picasso.Load(suggestedPlace.Profile.MainPictureThumbnailUrl).
					Placeholder(Resource.Drawable.img_checkin_placeholder).
					Error(Resource.Drawable.img_checkin_placeholder).
					Into(_profileImage);

			}
			string profilesText;
			// Example: PotentialMatches 3 formats the count string with the first name and 2. A
			// value of 1 or less uses the zero-count string with only the first name.
			if (suggestedPlace.PotentialMatches > 1)
				profilesText = string.Format(Strings.Culture, Strings.CheckInPlacesProfileCount, suggestedPlace.Profile.FirstName, (suggestedPlace.PotentialMatches - 1));
			else
				profilesText = string.Format(Strings.Culture, Strings.CheckInPlacesProfileZeroCount, suggestedPlace.Profile.FirstName);
			_subtitleView.Text = profilesText;
		}

		[InjectOnClick(Resource.Id.check_in_place)]
		protected void OnClickItem(object sender, EventArgs e)
		{
			// Suggested places are never reported as custom; the searched flag may have been
			// switched on by the cost branch in Bind.
			_checkInActivity.OnPlaceSelected(_suggestedPlace.Place, false, _isSearchedPlace);
		}
	}

	public class PlaceHeaderViewHolder : BaseViewHolder
	{
		[InjectView(Resource.Id.place_name)]
		TextView _nameView;

		public PlaceHeaderViewHolder(View v) : base(v)
		{
		}

		public void Bind(string title)
		{
			// Header rows carry only a title; they have no click handling.
			_nameView.Text = title;
		}
	}

	public class CustomPlaceViewHolder : BaseViewHolder
	{
		readonly CheckInActivity _checkInActivity;

		WebPlace _place;

		[InjectView(Resource.Id.place_image)]
		public ImageView _checkInImage;
		[InjectView(Resource.Id.place_name)]
		TextView _nameView;
		[InjectView(Resource.Id.place_subtitle)]
		TextView _subtitleView;

		public CustomPlaceViewHolder(View v, CheckInActivity checkInActivity) : base(v)
		{
			_checkInActivity = checkInActivity;
		}

		public void Bind(WebPlace place)
		{
			_place = place;
			// This follows the same null-URL fallback as the suggested place: the default drawable
			// is set directly.
			if (_checkInImage != null)
			{
				if (place.ThumbnailUrl != null)
				{
					var picasso = Picasso.With(_checkInImage.Context);
					picasso.CancelRequest(_checkInImage);
					picasso.Load(place.ThumbnailUrl).Placeholder(Resource.Drawable.img_checkin_placeholder).Error(Resource.Drawable.img_place_default).Into(_checkInImage);
				}
				else
				{
					_checkInImage.SetImageResource(Resource.Drawable.img_place_default);
				}

			}
			_nameView.Text = place.Name;
			_subtitleView.Text = place.Subtitle;
		}

		[InjectOnClick(Resource.Id.check_in_place)]
		protected void OnClickItem(object sender, EventArgs e)
		{
			// Custom rows always report as custom and not searched.
			_checkInActivity.OnPlaceSelected(_place, true, false);
		}
	}
}
