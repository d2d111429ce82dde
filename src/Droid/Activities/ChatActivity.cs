/*
 * Hosts a chat: when started with a profile UUID extra, it shows a ChatFragment for that UUID and
 * the optional first name, and otherwise it finishes immediately. When asked to open a profile
 * while it was itself launched from ProfileDetailActivity, it finishes instead, so the screen
 * returns to the existing profile rather than stacking a new one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Zalvidor.ViewModel;
using Zalvidor.Droid.Fragments;

namespace Zalvidor.Droid.Activities
{
	[Activity(Label = "Zalvidor", MainLauncher = false, Theme = "@style/Theme.Zalvidor", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ChatActivity : BaseActivity
    {
        public const string UUID_EXTRA = "chat_extra";
        public const string FIRST_NAME_EXTRA = "first_name_extra";
        public const string ERROR_NO_CHAT = "error_no_chat";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without a UUID no content view is set, and the activity finishes straight away.
            if (Intent.Extras.GetString(UUID_EXTRA) != null)
            {
                this.SetContentView(Resource.Layout.Activity);

                // On recreation the fragment manager restores the existing ChatFragment, so a new
                // one is added only on first creation.
                if (savedInstanceState == null)
                {
                    ShowFragment(ChatFragment.NewInstance(Intent.Extras.GetString(UUID_EXTRA), Intent.Extras.GetString(FIRST_NAME_EXTRA)));
                }
            } else
            {
                Finish();
            }
        }

        public override void ShowProfileDetail(Zalvidor.WebApi.WebProfile webProfile, TimelineViewModel sourceTimeline, int requestCode = ProfileDetailRequest)
        {
            // Compares the launcher's class name stored by BaseActivity with
            // ProfileDetailActivity's simple name.
            if (Intent.Extras.GetString(BaseActivity.REQUEST_SOURCE_EXTRA) == Class.FromType(typeof(ProfileDetailActivity)).SimpleName)
            {
                Finish();
            }
            else
            {
                base.ShowProfileDetail(webProfile, sourceTimeline, requestCode);
            }
        }
    }
}
