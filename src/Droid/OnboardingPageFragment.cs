/*
 * One onboarding page, chosen by its index. The index is stored in the fragment arguments, and the
 * view holder reads it in OnCreateView. Every page uses one layout. Each page index hides the
 * parts of that layout it does not use and fills in its own texts and images. Only the last page
 * wires its button, and tapping it opens MainActivity with the request to open location settings
 * and closes the onboarding.
 */
using System;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using Zalvidor.Droid.Activities;
using Zalvidor.Model;
using Zalvidor.Util;
using Zalvidor.Resources;
using Zalvidor.Services;

namespace Zalvidor.Droid
{
    public class OnboardingPageFragment : Fragment
    {
        private const string PARAM_PAGE = "page";

        /// <summary>
        /// Keeping the page in Arguments lets Android rebuild the fragment with the same page after
        /// recreation.
        /// </summary>
        public static OnboardingPageFragment newInstance(int page)
        {
            var fragment = new OnboardingPageFragment();
            var args = new Bundle();
            args.PutInt(PARAM_PAGE, page);
            fragment.Arguments = args;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var layout = (ViewGroup)inflater.Inflate(Resource.Layout.v_onboarding_page, container, false);

            var viewHolder = new ViewHolder(layout);
            // The handler must be attached before Page is set, because page 2 copies the delegate
            // held at that moment onto the button.
            viewHolder.ButtonClick += (sender, e) =>
            {
                var intent = new Android.Content.Intent(Context, typeof(MainActivity));
                intent.PutExtra(MainActivity.ACTION, (int)SystemNotificationAction.OpenLocationSetting);
				Activity.StartActivity(intent);
                // Finishing removes onboarding from the back stack, so Back from MainActivity does
                // not return to it.
                Activity.Finish();
            };
            // Setting the page fills the layout straight away; only the setter exists.
            viewHolder.Page = Arguments.GetInt(PARAM_PAGE);

            return layout;
        }

        private class ViewHolder
        {
            private ImageView _profileImageView;
            private ViewGroup _maskedImage;
            private ViewGroup _composedImage;
            private ImageView _marker1ImageView;
            private ImageView _marker2ImageView;
            private ImageView _marker3ImageView;
            private TextView _titleView;
            private TextView _descriptionView;
            private ViewGroup _button;
            private TextView _buttonText;

            public ViewHolder(View view)
            {
                _profileImageView = view.FindViewById<ImageView>(Resource.Id.ImageView_Profile);
                _maskedImage = view.FindViewById<RelativeLayout>(Resource.Id.ViewGroup_MaskedImage);
                _composedImage = view.FindViewById<ViewGroup>(Resource.Id.ViewGroup_ComposedImage);
                _marker1ImageView = view.FindViewById<ImageView>(Resource.Id.ImageView_Marker1);
                _marker2ImageView = view.FindViewById<ImageView>(Resource.Id.ImageView_Marker2);
                _marker3ImageView = view.FindViewById<ImageView>(Resource.Id.ImageView_Marker3);
                _titleView = view.FindViewById<TextView>(Resource.Id.TextView_Title);
                _descriptionView = view.FindViewById<TextView>(Resource.Id.TextView_Description);
                _button = view.FindViewById<ViewGroup>(Resource.Id.Button);
                _buttonText = view.FindViewById<TextView>(Resource.Id.Button_Text);
            }

            public event EventHandler ButtonClick;

            public int Page
            {
                set
                {
                    // Page 0 shows the masked profile picture, while pages 1 and 2 show the
                    // composed marker image. Values outside 0 to 2 change nothing in the layout.
                    switch (value)
                    {
                        case 0:
                            // With no current profile, page 0 keeps the layout's own title and
                            // picture.
                            var profile = global::GalviLor.ServiceLocator.ServiceLocator.Locate<UserController>().CurrentProfile;
                            if (profile != null)
                            {
                                var webProfile = ProfileUtils.ToWebProfile(profile);
                                var picasso = Picasso.With(_profileImageView.Context);
                                // Cancelling first stops an earlier request for this view from
                                // overwriting the new picture.
                                picasso.CancelRequest(_profileImageView);
                                picasso.Load(webProfile.MainPictureThumbnailUrl)
                                       .Placeholder(Resource.Drawable.ic_placeholder)
                                       .Error(Resource.Drawable.ic_placeholder)
                                       .Into(_profileImageView);

                                // The first name is put into the localized title format.
                                _titleView.Text = String.Format(Strings.Culture, Strings.Onboarding1Title, profile.FirstName);
                            }
                            _composedImage.Visibility = Android.Views.ViewStates.Gone;
                            _descriptionView.Text = Strings.Onboarding1Description;
                            // Pages 0 and 1 hide the button; page 2 leaves it as the layout has
                            // it.
                            _button.Visibility = Android.Views.ViewStates.Gone;
                            break;

                        case 1:
                            _maskedImage.Visibility = Android.Views.ViewStates.Gone;
                            _marker1ImageView.SetImageResource(Resource.Drawable.SampleNetworkIcon);
                            _marker2ImageView.SetImageResource(Resource.Drawable.SampleBarIcon);
                            _marker3ImageView.SetImageResource(Resource.Drawable.SampleGymIcon);
                            _titleView.Text = Strings.Onboarding2Title;
                            _descriptionView.Text = Strings.Onboarding2Description;
                            _button.Visibility = Android.Views.ViewStates.Gone;
                            break;

                        case 2:
                            _maskedImage.Visibility = Android.Views.ViewStates.Gone;
                            _marker1ImageView.SetImageResource(Resource.Drawable.SampleBazaarIcon);
                            _marker2ImageView.SetImageResource(Resource.Drawable.SampleChurchIcon);
                            _marker3ImageView.SetImageResource(Resource.Drawable.SampleCityIcon);
                            _titleView.Text = Strings.Onboarding3Title;
                            _descriptionView.Text = Strings.Onboarding3Description;
                            _buttonText.Text = Strings.Onboarding3Button;
                            // Adds whatever handlers ButtonClick holds now; handlers added later
                            // do not reach the button.
                            _button.Click += ButtonClick;
                            break;
                    }
                }
            }
        }
    }
}
