/*
 * Row holders for the edit-pictures list. One holder shows a picture with delete and drag
 * controls, a header shows instruction text, and a footer shows a message and an add button. The
 * picture holder acts through both the view model and the owning fragment: deletes go to the
 * model, drags go to the fragment, and both are skipped while the fragment is exiting.
 */
using System;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.Fragments;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class ProfilePictureHolder : BaseViewHolder
    {
        [InjectView(Resource.Id.row_profile_picture_delete_button)]
        public ImageView DeletePictureButton { get; set; }

        [InjectView(Resource.Id.row_profile_picture_drag_icon)]
        public ImageView DragItemButton { get; set; }

        [InjectView(Resource.Id.row_profile_picture_image)]
        public ImageView ProfilePictureImageView { get; set; }

        WebImage ProfilePicture { get; set; }
        UserProfileEditPicturesViewModel ViewModel { get; set; }
        EditPicturesFragment EditPicturesFragment { get; set; }
        /// <summary>
        /// Corner size here is stored as a value relative to the image size, not in pixels.
        /// </summary>
        public float ProfileImageCornerSize { get; private set; }
        public float ProfileImageBaseWidth { get; private set; }
        public float ProfileImageBaseHeight { get; private set; }

        public ProfilePictureHolder(View view, UserProfileEditPicturesViewModel viewModel, EditPicturesFragment editPicturesFragment) : base(view)
        {
            this.ViewModel = viewModel;
            this.EditPicturesFragment = editPicturesFragment;

            var resources = view.Context.Resources;

            this.ProfileImageBaseWidth = resources.GetDimension(Resource.Dimension.edit_pictures_image_width);
            this.ProfileImageBaseHeight = resources.GetDimension(Resource.Dimension.edit_pictures_image_height);
            this.ProfileImageCornerSize = resources.GetDimension(Resource.Dimension.edit_pictures_image_corner_radius);
            // Turns the pixel radius into a percentage of the mean image side: radius × 200 /
            // (width + height). For a radius of 10px on a 150×250px image, 10 × 200 / 400 = 5.
            this.ProfileImageCornerSize = this.ProfileImageCornerSize * (float)200 / (this.ProfileImageBaseWidth + this.ProfileImageBaseHeight);
        }

        public void Bind(WebImage profilePicture)
        {
            this.ProfilePicture = profilePicture;

            this.BindProfileImage();

            // if the user only has one picture left, we don't want the user to be able to delete it
            this.DeletePictureButton.Visibility = this.ViewModel.Pictures.Count <= 1 ? ViewStates.Gone : ViewStates.Visible;
        }

        void BindProfileImage()
        {
            string imageUrl = null;
            // A null picture leaves the URL null, so only the placeholder is shown.
            if (this.ProfilePicture != null)
            {
                imageUrl = this.ProfilePicture.ThumbnailUrl;
            }

            var picassoInstance = Square.Picasso.Picasso.With(this.ProfilePictureImageView.Context);

            // Cancels any load still pending for this recycled view so an older picture does not
            // replace the new one.
            picassoInstance.CancelRequest(this.ProfilePictureImageView);

            picassoInstance
            .Load(imageUrl)
            .Placeholder(Resource.Drawable.profile_edit_inactive)
            .Error(Resource.Drawable.profile_edit_inactive)
            .Into(this.ProfilePictureImageView);
        }

        [InjectOnClick(Resource.Id.row_profile_picture_delete_button)]
        protected void OnDeleteClicked(Object sender, EventArgs e)
        {
            // Taps are ignored while the fragment is exiting.
            if (!this.EditPicturesFragment.Exiting)
            {
                this.ViewModel.DeletePicture(this.ProfilePicture);
            }
        }

        /// <summary>
        /// Runs on each touch event the drag icon receives and asks the fragment to start dragging
        /// this row, unless the fragment is exiting.
        /// </summary>
        [InjectOnTouch(Resource.Id.row_profile_picture_drag_icon)]
        protected void OnDragButtonTouch(System.Object sender, View.TouchEventArgs e)
        {
            if (!this.EditPicturesFragment.Exiting)
            {
                this.EditPicturesFragment.OnStartDrag(this);
            }
        }
    }

    /// <summary>
    /// Its text is fixed, so it is set once in the constructor, and Bind has nothing to refresh.
    /// </summary>
    public class ProfilePicturesHeaderHolder : DecorRecyclerViewAdapter.Holder
    {
        [InjectView(Resource.Id.edit_pictures_text)]
        public TextView HeaderText { get; set; }

        public ProfilePicturesHeaderHolder(View view) : base(view)
        {
            this.HeaderText.Text = Zalvidor.Resources.Strings.ProfileEditPicturesInstruction;
        }

        public override void Bind() { }
    }

    /// <summary>
    /// The add button runs the view model's AddPictureAction when one is set. The message text is
    /// fixed at construction.
    /// </summary>
    public class ProfilePicturesFooterHolder : DecorRecyclerViewAdapter.Holder
    {
        UserProfileEditPicturesViewModel ViewModel { get; set; }

        [InjectView(Resource.Id.edit_pictures_text)]
        public TextView FooterText { get; set; }

        [InjectView(Resource.Id.edit_pictures_add_button)]
        public ImageView AddPictureButton { get; set; }

        public ProfilePicturesFooterHolder(View view, UserProfileEditPicturesViewModel viewModel) : base(view)
        {
            this.FooterText.Text = Zalvidor.Resources.Strings.ProfileEditPicturesMessage;
            this.ViewModel = viewModel;
        }

        public override void Bind() { }

        [InjectOnClick(Resource.Id.edit_pictures_add_button)]
        protected void OnAddPictureClicked(Object sender, EventArgs e)
        {
            if (this.ViewModel.AddPictureAction != null)
            {
                this.ViewModel.AddPictureAction();
            }
        }
    }
}
