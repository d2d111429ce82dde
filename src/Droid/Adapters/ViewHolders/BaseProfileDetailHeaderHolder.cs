/*
 * Shared base for the profile-detail header rows: it shows the description text, a swipeable photo
 * pager and a row of indicator dots that tracks the current page. The constructor hooks the
 * pager's page-change event once, and each Bind rebuilds the pager adapter and the dots from the
 * view model's ProfileImages. The protected _viewModel field holds the model, and subclasses read
 * it through their own typed ViewModel properties. _selectedPhoto links the two paths: BindImages
 * sets it when it builds the dots, and OnPhotoSelected reads and moves it on each swipe.
 */
using System;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Utils;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public abstract class BaseProfileDetailHeaderHolder : DecorRecyclerViewAdapter.Holder
    {
        /// <summary>
        /// Kept protected and untyped so each subclass can expose it through its own ViewModel
        /// property, cast to the concrete model it was built with.
        /// </summary>
        protected BaseProfileDetailViewModel _viewModel;

        BaseProfileDetailViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        [InjectView(Resource.Id.deck_card_job_age_text)]
        public TextView JobAgeText { get; set; }

        [InjectView(Resource.Id.deck_card_pager)]
        public Android.Support.V4.View.ViewPager PhotoPager { get; set; }

        [InjectView(Resource.Id.deck_card_page_indicators_container)]
        public LinearLayout PhotoIndicatorContainer { get; set; }

        /// <summary>
        /// Index of the dot drawn as active. It stays -1 until BindImages builds dots, so
        /// OnPhotoSelected does nothing for profiles with zero or one image.
        /// </summary>
        private int _selectedPhoto = -1;

        protected BaseProfileDetailHeaderHolder(View view, BaseProfileDetailViewModel viewModel) : base(view)
        {
            this.ViewModel = viewModel;
            // Subscribed once per holder in the constructor rather than in Bind, so rebinding a
            // recycled holder does not add more handlers.
            this.PhotoPager.PageSelected += this.OnPhotoSelected;
        }

        public override void Bind()
        {
            this.JobAgeText.Text = this.ViewModel.Description;
            this.BindImages();
        }

        private void BindImages()
        {
            // A fresh adapter on every bind makes the pager show the images of the profile now
            // bound.
            this.PhotoPager.Adapter = new PhotoPagerAdapter(this.PhotoPager.Context, this.ViewModel);

            // Clears the dots left from an earlier bind so they are not duplicated.
            this.PhotoIndicatorContainer.RemoveAllViews();

            // With zero or one image no dots are drawn, so the container stays empty.
            if (this.ViewModel.ProfileImages.Length <= 1)
            {
                return;
            }

            foreach (WebImage image in this.ViewModel.ProfileImages)
            {
                ImageView imageView = new ImageView(this.PhotoIndicatorContainer.Context);
                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                // Gives each dot a 2dp gap on its left and right, so neighbouring dots sit about
                // 4dp apart.
                layoutParams.SetMargins((int)Math.Round(ViewUtils.DpToPx(2)), 0, (int)Math.Round(ViewUtils.DpToPx(2)), 0);
                imageView.LayoutParameters = layoutParams;

                // Only the dot whose image is the first element starts as active, which matches
                // the pager opening on page 0.
                imageView.SetImageResource(image == this.ViewModel.ProfileImages[0] ? Resource.Drawable.personal_page_swipe_detail_picture_visible : Resource.Drawable.personal_page_swipe_detail_picture_not_visible);
                this._selectedPhoto = 0;

                this.PhotoIndicatorContainer.AddView(imageView);

            }
        }

        private void OnPhotoSelected(object sender, Android.Support.V4.View.ViewPager.PageSelectedEventArgs e)
        {
            // Swaps the active and inactive drawables between the old and new dot, then stores the
            // new position. Nothing happens before dots exist or when the page is unchanged.
            if (this._selectedPhoto >= 0 && this._selectedPhoto != e.Position && this.PhotoIndicatorContainer.ChildCount >= this._selectedPhoto && this.PhotoIndicatorContainer.ChildCount >= e.Position)
            {
                ImageView newImage = this.PhotoIndicatorContainer.GetChildAt(e.Position) as ImageView;
                ImageView oldImage = this.PhotoIndicatorContainer.GetChildAt(this._selectedPhoto) as ImageView;

                oldImage.SetImageResource(Resource.Drawable.personal_page_swipe_detail_picture_not_visible);
                newImage.SetImageResource(Resource.Drawable.personal_page_swipe_detail_picture_visible);

                this._selectedPhoto = e.Position;
            }
        }
    }
}
