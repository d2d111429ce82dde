/*
 * Holders for the Facebook picture picker. One shows an album with its cover, name and photo
 * count, and one shows a single photo cell in a grid. Each asks for an image sized to its cell,
 * loads it through Picasso with a placeholder, and passes a tap back to the owning fragment with
 * the bound item.
 */
using System;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Model;
using Zalvidor.Droid.Utils;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class FacebookAlbumHolder : BaseViewHolder
    {
        [InjectView(Resource.Id.fb_picture_list_cell)]
        public RelativeLayout ListItem { get; set; }

        [InjectView(Resource.Id.fb_picture_list_cell_album_name)]
        public TextView NameTextView { get; set; }

        [InjectView(Resource.Id.fb_picture_list_cell_album_amount)]
        public TextView AmountTextView { get; set; }

        [InjectView(Resource.Id.fb_picture_list_cell_image)]
        public ImageView CoverPhotoImageView { get; set; }

        FacebookAlbum Album { get; set; }
        EditPicturesSelectAlbumFragment SelectAlbumFragment { get; set; }

        public FacebookAlbumHolder(View view, EditPicturesSelectAlbumFragment selectAlbumFragment) : base(view)
        {
            SelectAlbumFragment = selectAlbumFragment;
        }

        public void Bind(FacebookAlbum album)
        {
            Album = album;

            BindCoverPhoto();

            this.AmountTextView.Text = Album.PhotoCount.ToString();
            this.NameTextView.Text = Album.Name;
        }

        void BindCoverPhoto()
        {
            string imageUrl = null;

            // The cover is requested at the cell's pixel size in both dimensions, so
            // GetImageForSize can choose a variant that fits a square cell.
            int size = this.CoverPhotoImageView.Resources.GetDimensionPixelSize(Resource.Dimension.fb_picture_list_cell_image_size);

            // An album without a cover photo leaves the URL null, which shows only the
            // placeholder.
            if (Album != null && Album.CoverPhoto != null)
            {
                imageUrl = Album.CoverPhoto.GetImageForSize(size, size).Url;
            }

            var picassoInstance = Square.Picasso.Picasso.With(this.CoverPhotoImageView.Context);

            // Cancels any pending load into this recycled view before loading the new cover.
            picassoInstance.CancelRequest(this.CoverPhotoImageView);

            picassoInstance
            .Load(imageUrl)
            .Placeholder(Resource.Drawable.profile_edit_inactive)
            .Error(Resource.Drawable.profile_edit_inactive)
            .Into(this.CoverPhotoImageView);
        }

        [InjectOnClick(Resource.Id.fb_picture_list_cell)]
        protected void OnAlbumClicked(Object sender, EventArgs e)
        {
            // The album object is passed to the fragment as bound.
            SelectAlbumFragment.SelectAlbum(Album);
        }
    }

    public class FacebookPhotoHolder : BaseViewHolder
    {
        [InjectView(Resource.Id.fb_picture_grid_cell)]
        public ImageView PictureView { get; set; }

        FacebookPhoto Photo { get; set; }
        EditPicturesSelectPhotoFragment SelectPictureFragment { get; set; }

        public FacebookPhotoHolder(View view, EditPicturesSelectPhotoFragment selectPictureFragment) : base(view)
        {
            SelectPictureFragment = selectPictureFragment;
        }

        public void Bind(FacebookPhoto photo)
        {
            Photo = photo;

            BindPhoto();
        }

        void BindPhoto()
        {
            string imageUrl = null;

            // Sizes a cell as a quarter of the screen width minus DpToPx(4). For a 1080px-wide
            // screen where DpToPx(4) yields 12, that is 270 − 12 = 258px, rounded to an int.
            int size = (int)Math.Round((this.PictureView.Resources.DisplayMetrics.WidthPixels / 4d) - ViewUtils.DpToPx(4));

            if (Photo != null)
            {
                // The photo is asked for a square variant of the computed size. A null photo gives
                // a null URL and only the placeholder.
                imageUrl = Photo.GetImageForSize(size, size).Url;
            }

            var picassoInstance = Square.Picasso.Picasso.With(this.PictureView.Context);

            // Stops a pending load so a previous photo does not appear in this reused cell.
            picassoInstance.CancelRequest(this.PictureView);

            picassoInstance
            .Load(imageUrl)
            .Placeholder(Resource.Drawable.profile_edit_inactive)
            .Error(Resource.Drawable.profile_edit_inactive)
            .Into(this.PictureView);
        }

        [InjectOnClick(Resource.Id.fb_picture_grid_cell)]
        protected void OnPictureClicked(Object sender, EventArgs e)
        {
            SelectPictureFragment.SelectPhoto(Photo);
        }
    }
}
