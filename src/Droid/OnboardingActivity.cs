/*
 * Shows onboarding as three swipeable pages, each an OnboardingPageFragment, with a circle
 * indicator below them that follows the pager.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Zalvidor.Droid.Activities;
using ViewPagerIndicator;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace Zalvidor.Droid
{
    /// <summary>
    /// SingleTask keeps at most one onboarding instance in the task.
    /// </summary>
    [Activity(Label = "Zalvidor", Theme = "@style/Theme.Zalvidor.Onboarding", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    public class OnboardingActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.a_onboarding);

            var pager = FindViewById<ViewPager>(Resource.Id.ViewPager_Pager);
            var pagerAdapter = new OnboardingPagerAdapter(SupportFragmentManager);
            pager.Adapter = pagerAdapter;

            CirclePageIndicator indicator = FindViewById<CirclePageIndicator>(Resource.Id.Indicator_Circles);
            int indicatorSize = Resources.GetDimensionPixelSize(Resource.Dimension.PageIndicatorSize);
            indicator.SetViewPager(pager);
            // The radius comes from a dimension resource, in pixels.
            indicator.SetRadius(indicatorSize);
            indicator.SetPageColor(new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.ZalvidorSalmon)));
            // A stroke width of 0 draws the circles without an outline.
            indicator.SetStrokeWidth(0);
        }

        /// <summary>
        /// FragmentStatePagerAdapter may destroy pages that are off screen and rebuild them later
        /// from their position.
        /// </summary>
        private class OnboardingPagerAdapter : FragmentStatePagerAdapter
        {
            private const int NUM_PAGES = 3;

            public OnboardingPagerAdapter(FragmentManager fm) : base(fm)
            {
            }

            public override int Count => NUM_PAGES;

            /// <summary>
            /// Position runs from 0 to 2, and the fragment turns it into that page's content.
            /// </summary>
            public override Fragment GetItem(int position)
            {
                return OnboardingPageFragment.newInstance(position);
            }
        }
    }
}
