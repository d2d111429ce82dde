/*
 * Timeline footer that adds end-of-list texts to the base progress footer. Bind first updates the
 * progress bar and then the footer views. Because setting ShowProgressBar calls Bind, toggling it
 * refreshes these texts too. The bottom spacer height depends on whether the timeline is
 * one-by-one. The title, message and image show only when loading has stopped and nothing more
 * remains, with text chosen by the filter mode.
 */
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using GalviLor;

using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
	public class TimelineFooterHolder : BaseProfileDetailFooterHolder
	{
		[InjectView( Resource.Id.profile_list_footer_title )]
		protected TextView FooterTitle { get; set; }

		[InjectView( Resource.Id.profile_list_footer_message )]
		protected TextView FooterMessage { get; set; }

		[InjectView( Resource.Id.profile_list_footer_image)]
		protected ImageView FooterImage { get; set; }

		[InjectView( Resource.Id.footer_bottom_space )]
		protected View FooterBottomSpace { get; set; }

		public MultipleTimelinesViewModel ViewModel { get; set; }

		/// <summary>
		/// The base holder receives the active timeline's view model; the multi-timeline model is
		/// kept here for the footer logic.
		/// </summary>
		public TimelineFooterHolder( View view , MultipleTimelinesViewModel viewModel ) : base( view, viewModel.ActiveTimelineViewModel )
		{
			ViewModel = viewModel;
		}

		public override void Bind()
		{
			// The base runs first so the progress bar is updated before the texts, which read
			// ShowProgressBar.
			base.Bind();
			UpdateFooterTexts();
		}

		public void UpdateFooterTexts()
		{
            if (ViewModel.Is1By1Timeline)
            {
                // The height is written into the existing layout params. GetDimension returns
                // float pixels, and the cast truncates them.
                FooterBottomSpace.LayoutParameters.Height = (int)FooterBottomSpace.Context.Resources.GetDimension(Resource.Dimension.height_posts_list_bottom_space_one_profile_ios);
            }
            else
            {
                FooterBottomSpace.LayoutParameters.Height = (int)FooterBottomSpace.Context.Resources.GetDimension(Resource.Dimension.height_posts_list_bottom_space_posts_ios);
            }

			// Any one of these conditions hides all three views, so the message appears only after
			// loading finishes, a filter exists and no items remain.
			if ( ShowProgressBar || ViewModel == null || ViewModel.Filter == null || ViewModel.HasMoreItems )
			{
				FooterTitle.Visibility = FooterMessage.Visibility = FooterImage.Visibility = ViewStates.Gone;
			}
			else
			{
				FooterTitle.Visibility = FooterMessage.Visibility = FooterImage.Visibility = ViewStates.Visible;
				// Modes other than All, Hero and Liked make the views visible without changing
				// their text, so they keep whatever text they last had.
				if ( ViewModel.Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.All )
				{
					// "?" is shown as the name when no current profile is available.
					var profileFirstName = "?";
					var currentProfile = global::GalviLor.ServiceLocator.ServiceLocator.Locate<UserController>().CurrentProfile;
					if (currentProfile != null)
							profileFirstName = currentProfile.FirstName;
					FooterTitle.Text   = string.Format( Strings.Culture, Strings.TimelineFilteredForAllFooterTitle, profileFirstName );
					FooterMessage.Text = Strings.TimelineFilteredForAllFooterMessage;
				}
				else if ( ViewModel.Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Hero )
				{
					FooterTitle.Text   = Strings.TimelineFilteredForHeroFooterTitle;
					FooterMessage.Text = Strings.TimelineFilteredForHeroFooterMessage;
				}
				else if ( ViewModel.Filter.ActiveMode == TimelineFilterViewModel.TimelineFilterMode.Liked )
				{
				    FooterTitle.Text   = Strings.TimelineFilteredForLikedFooterTitle;
				    FooterMessage.Text = Strings.TimelineFilteredForLikedFooterMessage;
				}
			}
		}
	}
}
