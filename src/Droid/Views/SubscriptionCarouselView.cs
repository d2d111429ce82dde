/*
 * Shows a paged carousel of four subscription features, each page with a title and description
 * from the premium features view model, plus a circle indicator and a cross-fading background
 * image. After inflation, the pager, its adapter and the indicator are wired up, and the
 * background is drawn for the current page. From then on, each scroll callback passes the
 * fractional position to UpdateBackground. That method keeps two stacked image views: one shows
 * the page being left, and the other shows the next page, faded in by the scroll fraction. The
 * view's height is always derived from its width by a fixed aspect ratio.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using ViewPagerIndicator;
using Math = System.Math;

namespace Zalvidor.Droid.Views
{
    public static class SubscriptionCarouselViewPageExtensions
    {
        /// <summary>
        /// Wraps the position around the four page values in declaration order, so position 5 gives
        /// 5 % 4 = 1, which is Superlikes; it expects a non-negative position.
        /// </summary>
        public static SubscriptionCarouselView.Page GetPageForPosition(int position)
        {
            var pages = Enum.GetValues(typeof(SubscriptionCarouselView.Page));
            return (SubscriptionCarouselView.Page)pages.GetValue(position % pages.Length);
        }

        public static int GetBackgroundResource(this SubscriptionCarouselView.Page page)
        {
            switch (page)
            {
                case SubscriptionCarouselView.Page.Likes: return Resource.Drawable.subscription_carousel_image_scrolls;
                case SubscriptionCarouselView.Page.Superlikes: return Resource.Drawable.subscription_carousel_image_table;
                case SubscriptionCarouselView.Page.HeroFilter: return Resource.Drawable.subscription_carousel_image_gift;
                case SubscriptionCarouselView.Page.LikedFilter: return Resource.Drawable.subscription_carousel_image_flower;
                default: throw new Exception("Unexpected page: " + page);
            }
        }
    }

    public class SubscriptionCarouselView : FrameLayout, ViewPager.IOnPageChangeListener
    {
        /// <summary>
        /// Width over height; a 375 px width gives a height of 375 / 1.875 = 200 px.
        /// </summary>
        public const double AspectRatio = 30.0 / 16.0;

        public enum Page
        {
            Likes,
            Superlikes,
            HeroFilter,
            LikedFilter
        }

        class Adapter : PagerAdapter
        {
            SubscriptionCarouselView _parent;
            Page[] _pages;
            private readonly PremiumFeaturesViewModel _featureViewModel = new PremiumFeaturesViewModel();

            public Adapter(SubscriptionCarouselView parent)
            {
                _parent = parent;
                // Copying the enum values keeps declaration order, so position n holds the page
                // whose integer value is n; PositionForPage depends on this.
                var pages = Enum.GetValues(typeof(Page));
                _pages = new Page[pages.Length];
                Array.Copy(pages, _pages, pages.Length);
            }

            public override int Count => _pages.Length;

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                var page = _pages[position];
                // The layout is inflated without attaching so it can be added explicitly below;
                // the returned layout itself serves as the page key, which IsViewFromObject
                // compares by identity.
                var layout = (ViewGroup)(LayoutInflater.From(_parent.Context).Inflate(Resource.Layout.subscription_carousel_item_layout, container, false));
                var titleTextView = layout.FindViewById<TextView>(Resource.Id.textView);
                var descriptionTextView = layout.FindViewById<TextView>(Resource.Id.descriptionTextView);
                // Each page takes the title and description at the index matching its enum value,
                // so the view model must supply at least four of each.
                switch (page)
                {
                    case Page.Likes:
                        titleTextView.Text = _featureViewModel.Titles[0];
                        descriptionTextView.Text = _featureViewModel.Descriptions[0];
                        break;
                    case Page.Superlikes:
                        titleTextView.Text = _featureViewModel.Titles[1];
                        descriptionTextView.Text = _featureViewModel.Descriptions[1];
                        break;
                    case Page.HeroFilter:
                        titleTextView.Text = _featureViewModel.Titles[2];
                        descriptionTextView.Text = _featureViewModel.Descriptions[2];
                        break;
                    case Page.LikedFilter:
                        titleTextView.Text = _featureViewModel.Titles[3];
                        descriptionTextView.Text = _featureViewModel.Descriptions[3];
                        break;
                    default: throw new Exception("Unexpected page: " + page);
                }

                container.AddView(layout);

                return layout;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
            {
                var layout = (ViewGroup)objectValue;
                container.RemoveView(layout);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
            {
                return view == objectValue;
            }

            public Page GetPageAt(int position)
            {
                return _pages[position];
            }

            public int GetBackgroundAt(int position)
            {
                return _pages[position].GetBackgroundResource();
            }

            public int PositionForPage(Page page)
            {
                return (int)page;
            }
        }

        /// <summary>
        /// The inflated layout's root element must be a SubscriptionCarouselView or the cast fails;
        /// it is not attached to root, which only supplies layout parameters.
        /// </summary>
        public static SubscriptionCarouselView Create(Context context, ViewGroup root = null)
        {
            return (SubscriptionCarouselView)(LayoutInflater.From(context).Inflate(Resource.Layout.subscription_carousel_layout, root, false));
        }

        /// <summary>
        /// The image view at the start position is fully opaque, and the other fades in above it.
        /// The initial positions -1 and -2 match no page, so the first update loads both images.
        /// </summary>
        ImageView _backgroundImageView1;
        int _backgroundImageView1Position = -1;

        ImageView _backgroundImageView2;
        int _backgroundImageView2Position = -2;

        ViewPager _viewPager;
        Adapter _adapter;
        CirclePageIndicator _viewPagerIndicator;
        Page? _defaultPage;

        public SubscriptionCarouselView(Context context) : this(context, null, 0) { }

        public SubscriptionCarouselView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public SubscriptionCarouselView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            _backgroundImageView1 = (ImageView)FindViewById(Resource.Id.backgroundImageView1);
            _backgroundImageView2 = (ImageView)FindViewById(Resource.Id.backgroundImageView2);

            _viewPager = (ViewPager)FindViewById(Resource.Id.viewPager);
            _viewPager.AddOnPageChangeListener(this);
            _adapter = new Adapter(this);
            _viewPager.Adapter = _adapter;

            _viewPagerIndicator = (CirclePageIndicator)FindViewById(Resource.Id.viewPagerIndicator);
            _viewPagerIndicator.SetRadius((float)Resources.GetDimensionPixelSize(Resource.Dimension.indicator_radius));
            _viewPagerIndicator.SetPageColor(new Color(ContextCompat.GetColor(Context, Resource.Color.Primary)));
            _viewPagerIndicator.SetStrokeWidth(0);
            _viewPagerIndicator.SetViewPager(_viewPager);

            UpdateBackground();
        }

        public Page? DefaultPage
        {
            get => _defaultPage;
            // Jumps to the page without animation and uses the pager, so it must be set after
            // inflation has finished; setting null only clears the stored value and leaves the
            // pager where it is.
            set
            {
                _defaultPage = value;
                if (_defaultPage.HasValue)
                {
                    _viewPager.SetCurrentItem(_adapter.PositionForPage(_defaultPage.Value), false);
                }
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var usedWidth = Zalvidor.Droid.Utils.ViewUtils.MeasureWithPreferredSize(widthMeasureSpec, 0);
            // Height is rounded half away from zero: 360 px wide gives 360 / 1.875 = 192 px, and
            // every child is measured to exactly that size.
            var usedHeight = (int)Math.Round(usedWidth / AspectRatio, MidpointRounding.AwayFromZero);
            MeasureChildren(MeasureSpec.MakeMeasureSpec(usedWidth, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(usedHeight, MeasureSpecMode.Exactly));
            SetMeasuredDimension(usedWidth, usedHeight);
        }

        void ViewPager.IOnPageChangeListener.OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            // Position plus offset is fractional during a drag, for example 1.25 while a quarter
            // of the way from page 1 to page 2.
            UpdateBackground(position + positionOffset);
        }

        void ViewPager.IOnPageChangeListener.OnPageScrollStateChanged(int state) { }

        void ViewPager.IOnPageChangeListener.OnPageSelected(int position) { }

        void UpdateBackground()
        {
            UpdateBackground(_viewPager.CurrentItem);
        }

        void UpdateBackground(float fPosition)
        {
            int startPosition;
            float progress;
            // Below 0, or at or past the last page, the start is clamped and progress is 0, so
            // only one background shows; otherwise 1.25 splits into start 1 and progress 0.25.
            if (fPosition < 0)
            {
                startPosition = 0;
                progress = 0;
            }
            else if (fPosition >= _adapter.Count - 1)
            {
                startPosition = _adapter.Count - 1;
                progress = 0;
            }
            else
            {
                startPosition = (int)fPosition;
                progress = fPosition - startPosition;
            }

            if (_backgroundImageView1Position != startPosition)
            {
                // When scrolling forward past a page boundary, the top view already shows the new
                // start page, so the two views swap roles. The new bottom view becomes fully
                // opaque, and the old one moves to the front of its parent's drawing order to fade
                // in the following page. Moving backward matches neither view, so the bottom view
                // is reloaded instead.
                if (_backgroundImageView2Position == startPosition)
                {
                    var tempBackgroundImageView = _backgroundImageView1;
                    _backgroundImageView1 = _backgroundImageView2;
                    _backgroundImageView2 = tempBackgroundImageView;
                    _backgroundImageView1.Alpha = 1;
                    _backgroundImageView2.BringToFront();

                    var tempPosition = _backgroundImageView1Position;
                    _backgroundImageView1Position = _backgroundImageView2Position;
                    _backgroundImageView2Position = tempPosition;
                }
                else
                {
                    _backgroundImageView1.SetImageResource(_adapter.GetBackgroundAt(startPosition));
                    _backgroundImageView1Position = startPosition;
                }
            }

            // After a forward swap, the top view still holds the old start position, so it is
            // reloaded with the next page; past the last page it is cleared.
            if (_backgroundImageView2Position != startPosition + 1)
            {
                if (startPosition + 1 < _adapter.Count)
                {
                    _backgroundImageView2.SetImageResource(_adapter.GetBackgroundAt(startPosition + 1));
                }
                else
                {
                    _backgroundImageView2.SetImageDrawable(null);
                }
                _backgroundImageView2Position = startPosition + 1;
            }

            // The top view's opacity equals the fraction scrolled, blending from the start page's
            // image to the next one.
            _backgroundImageView2.Alpha = progress;
        }
    }
}
