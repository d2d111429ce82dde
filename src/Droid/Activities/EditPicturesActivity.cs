/*
 * Hosts the picture-editing flow starting with EditPicturesFragment. When a photo is chosen, it
 * pops the back stack down through the album-selection entry and then raises PhotoSelectedAction
 * so subscribers receive the photo.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Java.Lang;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.Model;

namespace Zalvidor.Droid.Activities
{
    [Activity(Theme = "@style/Theme.Zalvidor.PopupFlow", Label = "Zalvidor", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class EditPicturesActivity : BaseActivity
    {
        public event System.Action<FacebookPhoto> PhotoSelectedAction;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.Activity);

            if (savedInstanceState == null)
            {
                ShowFragment(EditPicturesFragment.NewInstance());
            }
        }

        public void OnPhotoSelected(FacebookPhoto facebookPhoto)
        {
            // Pops inclusively to the entry named after EditPicturesSelectAlbumFragment, matching
            // the name ShowFragment gives back stack entries, and notifies each popped fragment
            // first.
            PopBackStack(Class.FromType(typeof(EditPicturesSelectAlbumFragment)).SimpleName, true);

            if (PhotoSelectedAction != null)
            {
                PhotoSelectedAction(facebookPhoto);
            }
        }

    }
}
