/*
 * Runs a rating through the subscription quota. It asks SubscriptionService whether the premium
 * action is allowed, may collect a superlike message, sends the rating through the view model, and
 * records the use only when the server reports no limit. When the action is refused, before or
 * after the request, the user is sent to a limitation dialog or to the store instead.
 */
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Views;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Zalvidor.Services;
using static Zalvidor.Services.SubscriptionService;
using static Zalvidor.Droid.Views.SubscriptionCarouselView;
using System.Threading.Tasks;
using System;
using Android.Support.V7.App;

namespace Zalvidor.Droid.Utils
{
	public class TransactionUIUtils
	{
		public static async Task<bool> RateProfile(AppCompatActivity activity, Rating rate, BaseTimelineViewModel viewModel, WebProfile profile)
		{
            var rateAction = rate == Rating.Like ? PremiumAction.Like : rate == Rating.Dislike ? PremiumAction.Reject : PremiumAction.Superlike;
			
            var canPerformAction = ServiceLocator.Locate<SubscriptionService>().CanDoPremiumAction(rateAction);

			if (canPerformAction == CanDoPremiumActionResult.Yes)
			{
				string msg = null;
				if (rate == Rating.Superlike)
				{
					var canSendMsgAction = ServiceLocator.Locate<SubscriptionService>().CanDoPremiumAction(PremiumAction.SuperlikeMessage);
					if (canSendMsgAction == CanDoPremiumActionResult.Yes)
					{
						msg = await ViewUtils.ShowSuperlikeMessageEditor(activity, profile);
						// A null message means the editor was closed without saving, so the rating
						// is dropped and no navigation follows.
						if (msg == null)
						{
							return false;
						}
					}
				}

				WebRatingAction result = await viewModel.RateUser(profile, rate, msg);

				// A limit reported by the server overrides the local Yes, so the status is asked
				// for again and that answer drives the navigation below.
				if (result != null && result.ItemLimitReachedInfo != null)
				{
					canPerformAction = ServiceLocator.Locate<SubscriptionService>().CanDoPremiumAction(rateAction);
				}
				else
				{
					ServiceLocator.Locate<SubscriptionService>().DidPremiumAction(rateAction);
					return true;
				}
			}

			NavigateUserToProperPage(activity, rateAction, canPerformAction);
			return false;
		}

		public static void ShowStore(AppCompatActivity activity, Page? defaultPage = null)
		{
			activity.StartActivity(StoreActivity.CreateIntent(activity, defaultPage));
		}

        private static void NavigateUserToProperPage(AppCompatActivity activity, PremiumAction action, CanDoPremiumActionResult reason)
        {
            if (reason == CanDoPremiumActionResult.NoBecauseOfPaidUserLimitation)
            {
                ViewUtils.ShowFeatureLimitationDialog((BaseActivity)activity, action);
            }
            else
            {
				// Any other refusal opens the store on the superlikes page for superlikes and on
				// the likes page for likes and rejections.
				Page? result = action == PremiumAction.Superlike ? Page.Superlikes : Page.Likes;
                ShowStore(activity, defaultPage: result);
            }
		}
    }
}
