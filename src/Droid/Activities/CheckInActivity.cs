/*
 * Runs the check-in flow. It creates a Google API client with the Places geo data and place
 * detection APIs, auto-managed by the activity's lifecycle, which the fragments can reach through
 * the GoogleApiClient property. It starts with CheckInPlacesFragment. When a place is picked, an
 * ordinary place goes straight to CheckInMessageFragment. A custom place first shows a dialog with
 * its icon, name and description, and its button then opens the message fragment. Either way the
 * message fragment goes on the back stack, so back returns to the place list.
 */
using Android.Gms.Location.Places;
using Android.OS;
using Android.App;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.Model;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Views;
using Zalvidor.WebApi;
using Square.Picasso;

namespace Zalvidor.Droid.Activities
{
	[Activity(Label = "Zalvidor", MainLauncher = false, Theme = "@style/Theme.Zalvidor", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CheckInActivity : BaseActivity, GoogleApiClient.IOnConnectionFailedListener
    {
        private GoogleApiClient _googleApiClient;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

			// EnableAutoManage connects and disconnects the client with this activity's lifecycle
			// and reports connection failures to this activity's listener.
			_googleApiClient = new GoogleApiClient.Builder (this)
			.AddApi (PlacesClass.GEO_DATA_API)
			.AddApi (PlacesClass.PLACE_DETECTION_API)
			.EnableAutoManage (this, this)
			.Build ();

            this.SetContentView(Resource.Layout.Activity);

			if (savedInstanceState == null) 
			{
				ShowFragment (new CheckInPlacesFragment ());
			}
        }

        public GoogleApiClient GoogleApiClient => _googleApiClient;

        public void OnPlaceSelected(WebPlace place, bool isCustomPlace, bool isSearchedPlace)
		{
			if (isCustomPlace) 
			{
				string topIconUrl = place.ThumbnailUrl;

				AlertDialog alert = null;

				AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.AppCompatAlertDialogStyle);

				var view = LayoutInflater.Inflate(Resource.Layout.CheckInCustomLocation, null);

				bool isEvent = place is WebEventPlace;
				// Picks between two sets of four icon views depending on whether the place is a
				// WebEventPlace: one gets the loaded image, one arrow is shown, and the other two
				// are hidden.
				int iconArrowId = isEvent ? Resource.Id.ConditionsIconArrow : Resource.Id.EventIconArrow;
				int iconTopIconId = isEvent ? Resource.Id.ConditionsIconStar : Resource.Id.EventIconStar;
				int iconStarId = isEvent ? Resource.Id.EventIconArrow : Resource.Id.ConditionsIconArrow;
				int iconPlusId = isEvent ? Resource.Id.EventIconStar : Resource.Id.ConditionsIconStar;

				var icon = view.FindViewById<ImageView>(iconTopIconId);
				icon.Visibility = ViewStates.Visible;

				var picasso = Picasso.With(this);
				// Cancels any pending load into this view before starting a new one; the same logo
				// drawable is used both while loading and on error.
				picasso.CancelRequest(icon);

				picasso.Load(topIconUrl).Placeholder(Resource.Drawable.logo_branding_small_trans).Error(Resource.Drawable.logo_branding_small_trans).Into(icon);
				view.FindViewById<ImageView>(iconPlusId).Visibility = ViewStates.Gone;
				view.FindViewById<ImageView>(iconStarId).Visibility = ViewStates.Gone;
				view.FindViewById<ImageView>(iconArrowId).Visibility = ViewStates.Visible;

				var name = view.FindViewById<TextView>(Resource.Id.CustomPlaceName);
				var desc = view.FindViewById<TextView>(Resource.Id.CustomPlaceDescription);
				var btn = view.FindViewById<TextView>(Resource.Id.CustomPlaceButton);
				var linearLayout = view.FindViewById<PressedOffsetLinearLayout>(Resource.Id.CustomPlaceButtonLayout);

				name.Text = place.Name;
				desc.Text = place.Description;
				// The description view is hidden when the description is null or empty, so no
				// blank line shows.
				desc.Visibility = string.IsNullOrEmpty(place.Description) ? ViewStates.Gone : ViewStates.Visible;
				btn.Text = Zalvidor.Resources.Strings.CheckInSpecialLocationProceedButton;
				linearLayout.SetOffsetsDp(0, 2);

				// The click handler uses alert through the closure; it is assigned by builder.Show
				// before the dialog can be clicked.
				linearLayout.Click += (sender, e) =>
				{
					ShowFragment(CheckInMessageFragment.NewInstance(place, true, isSearchedPlace), false, true);
					alert.Dismiss();
				};

				builder.SetView(view);

				builder.SetCancelable(true);
				alert = builder.Show();
				return;
			}

			ShowFragment (CheckInMessageFragment.NewInstance(place, false, isSearchedPlace), false, true);
        }

        void GoogleApiClient.IOnConnectionFailedListener.OnConnectionFailed(ConnectionResult result)
        {
        }
    }
}
