/*
 * Header row of the timeline list. It has three filter buttons (all, hero and liked), count badges
 * on the last two, and a speech bubble that explains the hero and liked filters. Views and click
 * handlers are bound from resource ids through the Cheeseknife attributes. Setting
 * TimelinesViewModel subscribes to its update events so that the badges stay current, and it
 * applies the model's active mode. Each filter change first asks CanUseFilterMode, reports the
 * outcome through one of the two actions, and changes the mode, button alphas and bubble only when
 * it is allowed.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using static Zalvidor.ViewModel.TimelineFilterViewModel;

namespace Zalvidor.Droid
{
    public class TimelineHeaderHolder : DecorRecyclerViewAdapter.Holder
    {
        /// <summary>
        /// Both actions receive the mode that was asked for; DidChange runs before the model's
        /// ActiveMode is changed.
        /// </summary>
        public Action<TimelineFilterMode> TimelineFilterDidChange;
        public Action<TimelineFilterMode> TimelineFilterFailedToChange;

        [InjectView(Resource.Id.ButtonOK)]
        protected Button ButtonOK { get; set; }

        [InjectView(Resource.Id.ButtonFilterAll)]
        protected LinearLayout ButtonFilterAll { get; set; }

        [InjectView(Resource.Id.ButtonFilterHero)]
        protected LinearLayout ButtonFilterHero { get; set; }

        [InjectView(Resource.Id.ButtonFilterLiked)]
        protected LinearLayout ButtonFilterLiked { get; set; }

        [InjectView(Resource.Id.ViewFilter)]
        protected LinearLayout ViewFilter { get; set; }

        [InjectView(Resource.Id.ViewBubbleTip)]
        protected LinearLayout ViewBubbleTip { get; set; }

        [InjectView(Resource.Id.TextViewBubbleTip)]
        protected TextView TextViewBubbleTip { get; set; }

        [InjectView(Resource.Id.TextViewHeroFilterBadge)]
        protected TextView TextViewHeroFilterBadge { get; set; }

        [InjectView(Resource.Id.TextViewLikedFilterBadge)]
        protected TextView TextViewLikedFilterBadge { get; set; }

		[InjectView(Resource.Id.TextViewAllFilterTitle)]
		protected TextView TextViewAllFilterTitle { get; set; }

		[InjectView(Resource.Id.TextViewHeroFilterTitle)]
		protected TextView TextViewHeroFilterTitle { get; set; }

		[InjectView(Resource.Id.TextViewLikedFilterTitle)]
		protected TextView TextViewLikedFilterTitle { get; set; }

		private MultipleTimelinesViewModel _timelinesViewModel;
        public MultipleTimelinesViewModel TimelinesViewModel
        {
            get
            {
                return _timelinesViewModel;
            }

            set
            {
                // Handlers on the previous model are removed first so that it no longer updates
                // this header.
                if (_timelinesViewModel != null)
                {
                    _timelinesViewModel.TimelineInfoDidChange -= OnTimelineInfoDidChange;
                    _timelinesViewModel.DidUpdateItems -= OnDidUpdateItems;
                }

                _timelinesViewModel = value;

                // The value must not be null, because the mode check reads its Filter; applying
                // the mode again also raises one of the two actions.
                UpdateBadges();
                ChangeFilterMode(_timelinesViewModel.Filter.ActiveMode);

                _timelinesViewModel.TimelineInfoDidChange += OnTimelineInfoDidChange;
                _timelinesViewModel.DidUpdateItems += OnDidUpdateItems;
            }
        }

        public TimelineHeaderHolder(View view) : base(view)
        {
        }

        /// <summary>
        /// Detaches from the model's events if the holder is finalized while still attached.
        /// </summary>
        ~TimelineHeaderHolder()
        {
            if (_timelinesViewModel != null)
            {
                _timelinesViewModel.TimelineInfoDidChange -= OnTimelineInfoDidChange;
                _timelinesViewModel.DidUpdateItems -= OnDidUpdateItems;
            }
        }

        /// <summary>
        /// Only sets the localized texts; badges and mode come from the TimelinesViewModel setter.
        /// </summary>
        public override void Bind()
        {
            ButtonOK.Text = Resources.Strings.TimelineFilterExplanationOKButtonTitle;
			TextViewAllFilterTitle.Text = Resources.Strings.TimelineFilterAllButtonTitle;
			TextViewHeroFilterTitle.Text = Resources.Strings.TimelineFilterHeroButtonTitle;
			TextViewLikedFilterTitle.Text = Resources.Strings.TimelineFilterLikedButtonTitle;
		}

		[InjectOnClick(Resource.Id.ButtonOK)]
        protected void OnBubbleTipOKClicked(object sender, EventArgs e)
        {
            // In All mode nothing is marked, since no explanation is shown there.
            if (_timelinesViewModel.Filter.ActiveMode == TimelineFilterMode.Hero)
            {
                _timelinesViewModel.Filter.HasShownHeroFilterExplanation = true;
            }
            else if (_timelinesViewModel.Filter.ActiveMode == TimelineFilterMode.Liked)
            {
                _timelinesViewModel.Filter.HasShownLikedFilterExplanation = true;
            }

            RefreshSpeechBubbleVisibility();
        }

        [InjectOnClick(Resource.Id.ButtonFilterAll)]
        protected void OnFilterAllClicked(object sender, EventArgs e)
        {
            ChangeFilterMode(TimelineFilterViewModel.TimelineFilterMode.All);
        }

        [InjectOnClick(Resource.Id.ButtonFilterHero)]
        protected void OnFilterHeroClicked(object sender, EventArgs e)
        {
            ChangeFilterMode(TimelineFilterViewModel.TimelineFilterMode.Hero);
        }

        [InjectOnClick(Resource.Id.ButtonFilterLiked)]
        protected void OnFilterLikesClicked(object sender, EventArgs e)
        {
            ChangeFilterMode(TimelineFilterViewModel.TimelineFilterMode.Liked);
        }

        /// <summary>
        /// The flag is not used; any item update refreshes both badges.
        /// </summary>
        private void OnDidUpdateItems(bool onActiveTimeline)
        {
            UpdateBadges();
        }
        private void OnTimelineInfoDidChange()
        {
            UpdateBadges();
        }

        private void ChangeFilterMode(TimelineFilterMode newMode)
        {
            // A mode that may not be used raises only the failure action and leaves mode, alphas
            // and bubble as they were.
            if (_timelinesViewModel.Filter.CanUseFilterMode(newMode))
            {
                BroadcastFilterUIDidChangeEvent(true, newMode);
            }
            else
            {
                BroadcastFilterUIDidChangeEvent(false, newMode);
                return;
            }

            _timelinesViewModel.Filter.ActiveMode = newMode;

            RefreshSpeechBubbleVisibility();

            // All three buttons are dimmed to 0.4, then only the chosen one is set back to 1.
            ButtonFilterAll.Alpha = ButtonFilterHero.Alpha = ButtonFilterLiked.Alpha = 0.4f;

            switch (newMode)
            {
                case TimelineFilterMode.All:
                    ButtonFilterAll.Alpha = 1;
                    break;
                case TimelineFilterMode.Hero:
                    ButtonFilterHero.Alpha = 1;
                    break;
                case TimelineFilterMode.Liked:
                    ButtonFilterLiked.Alpha = 1;
                    break;
            }
        }

        private void RefreshSpeechBubbleVisibility()
        {
            // A mode's explanation shows until its OK has been tapped; hero and liked use
            // differently placed bubble backgrounds.
            if (_timelinesViewModel.Filter.ActiveMode == TimelineFilterMode.Hero && !_timelinesViewModel.Filter.HasShownHeroFilterExplanation)
            {
                ViewBubbleTip.Visibility = ViewStates.Visible;
                ViewBubbleTip.SetBackgroundResource(Resource.Drawable.he_side_bubble);
                TextViewBubbleTip.SetText(Resources.Strings.TimelineFilterHeroExplanation, TextView.BufferType.Spannable);
            }
            else if (_timelinesViewModel.Filter.ActiveMode == TimelineFilterMode.Liked && !_timelinesViewModel.Filter.HasShownLikedFilterExplanation)
            {
                ViewBubbleTip.Visibility = ViewStates.Visible;
                ViewBubbleTip.SetBackgroundResource(Resource.Drawable.he_right_bubble);
                TextViewBubbleTip.SetText(Resources.Strings.TimelineFilterLikedExplanation, TextView.BufferType.Spannable);
            }
            else
            {
                ViewBubbleTip.Visibility = ViewStates.Gone;
            }
        }

        private void BroadcastFilterUIDidChangeEvent(bool filterModeDidChangedSuccessfully, TimelineFilterMode intendedMode)
        {
            if (filterModeDidChangedSuccessfully)
            {
                if (TimelineFilterDidChange != null)
                    TimelineFilterDidChange(intendedMode);
            }
            else
            {
                if (TimelineFilterFailedToChange != null)
                    TimelineFilterFailedToChange(intendedMode);
            }
        }

        private int DP2PX(int dp)
        {
            // Example: 10 dp at a density of 3 gives 30 px; the cast drops any fraction.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Application.Context.Resources.DisplayMetrics);
        }

        public void Hide()
        {
            // Hides only the filter row; the bubble keeps its own visibility.
            ViewFilter.Visibility = ViewStates.Gone;
        }

        public void Show()
        {
            ViewFilter.Visibility = ViewStates.Visible;
            // Badges are refreshed as the row becomes visible.
            UpdateBadges();
        }

        public void UpdateBadges()
        {
            // This may be called before a model is set, and then it does nothing.
            if (_timelinesViewModel == null)
                return;

            // A count of zero hides the badge; any other count is shown as its number.
            if (_timelinesViewModel.LikedItemIndicator == 0)
            {
                TextViewLikedFilterBadge.Visibility = ViewStates.Gone;
            }
            else
            {
                TextViewLikedFilterBadge.Visibility = ViewStates.Visible;
                TextViewLikedFilterBadge.Text = _timelinesViewModel.LikedItemIndicator.ToString();
            }

            if (_timelinesViewModel.HeroItemIndicator == 0)
            {
                TextViewHeroFilterBadge.Visibility = ViewStates.Gone;
            }
            else
            {
                TextViewHeroFilterBadge.Visibility = ViewStates.Visible;
                TextViewHeroFilterBadge.Text = _timelinesViewModel.HeroItemIndicator.ToString();
            }
        }
    }
}
