/*
 * Shows a profile passed as a serialized PROFILE_EXTRA string in a ProfileDetailFragment,
 * finishing at once if it does not deserialize to a profile. When asked to open a chat while it
 * was itself launched from ChatActivity, it finishes instead, returning to the existing chat
 * rather than starting another one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Zalvidor.Droid.Fragments;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Activities
{
	[Activity(Label = "Zalvidor", MainLauncher = false, Theme = "@style/Theme.Zalvidor", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ProfileDetailActivity : BaseActivity
    {
        public const string PROFILE_EXTRA = "profile_extra";
        public const string TIMELINE_EXTRA = "timeline_extra";

        private Zalvidor.WebApi.WebProfile _profile;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _profile = Zalvidor.WebApi.WebProfile.Deserialize(Intent.Extras.GetString(PROFILE_EXTRA));

            if (Intent.Extras.GetString(TIMELINE_EXTRA) != null)
            {
                var sourceTimeline = TimelineViewModel.Deserialize<TimelineViewModel>(Intent.Extras.GetString(TIMELINE_EXTRA));
            }

            // A null profile means the extra was missing or unreadable; the activity finishes
            // without setting a content view.
            if (_profile != null)
            {
                this.SetContentView(Resource.Layout.Activity);

                // The fragment is created only on first creation, because on recreation the
                // fragment manager restores it.
                if (savedInstanceState == null)
                {
                    ShowFragment(ProfileDetailFragment.NewInstance(_profile));
                }
            } else
            {
                Finish();
            }
        }

        public override void ShowChat(Zalvidor.WebApi.WebProfile webProfile, int requestCode = ChatRequest)
        {
            // Checks the launcher's class name stored by BaseActivity against ChatActivity's
            // simple name; in that case the requested chat screen is already the caller.
            if (Intent.GetStringExtra(BaseActivity.REQUEST_SOURCE_EXTRA) == Class.FromType(typeof(ChatActivity)).SimpleName)
            {
                Finish();
            }
            else
            {
                base.ShowChat(webProfile, requestCode);
            }
        }

    }
}
