/*
 * Sends a user's rating of another profile to the web API and passes the outcome on to the
 * subscription limits, the chat service, the profile object, UserRated subscribers and analytics.
 * Subclasses call RateUser. It returns the server's WebRatingAction, or null when the server
 * returned nothing or an error was handled. Two flags persist in the IDB key-value store, and both
 * default to false.
 */
using System;
using System.Threading.Tasks;

using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.WebApi;
using Zalvidor.Util;
using Zalvidor.Resources;

using GalviLor;
using GalviLor.ServiceLocator;

namespace Zalvidor.ViewModel
{
	public class BaseRatingViewModel : BaseViewModel
	{
		private const string HasPerformedSuperLikeKey = "HasPerformedSuperLikeKey";
		private const string HasShownSuperLikeExplanationKey = "HasPerformedLikeKey";

		public event Action<WebProfile, WebRatingAction> UserRated;

		public bool HasSuperLikedBefore
		{
			get
			{
				return ServiceLocator.Locate<IDB>().GetBool(HasPerformedSuperLikeKey, false);
			}
		}

		public bool HasShownSuperLikeExplanation
		{
			get
			{
				return ServiceLocator.Locate<IDB>().GetBool(HasShownSuperLikeExplanationKey, false);
			}
			set
			{
				ServiceLocator.Locate<IDB>().PutBool(HasShownSuperLikeExplanationKey, value);
			}
		}

		public BaseRatingViewModel()
		{
		}

		/// <summary>
		/// The limit state is updated before the limit check, so a rejected rating still records
		/// the limit info. When ItemLimitReachedInfo is set, the response returns early with no
		/// profile change, event or analytics. For a server InactiveUserSuperLikeError, subscribers
		/// still get UserRated with a synthesized non-mutual rating, but the method returns null.
		/// </summary>
		protected async Task<WebRatingAction> RateUser(WebProfile profile, Rating rating, string message = null)
        {

			try
			{
	            var response = await ServiceLocator.Locate<IWebApi>().RateUser(rating, profile.UserUUID, message);
				if (response == null)
				{
					return null;
				}

				var premiumAction = PremiumActionFromRating(rating);

				ServiceLocator.Locate<SubscriptionService>().UpdateActionsLimitationState(premiumAction, response.ItemLimitReachedInfo);

				// If items limit reached, we cannot rate any news
				if (response.ItemLimitReachedInfo != null)
				{
					return response;
				}

	            ServiceLocator.Locate<ChatService>().UpdateProfileWithUserRating(response);

				profile.UserRating = response.Rating;
				if (UserRated != null)
				{
					UserRated(profile, response);
				}

				if (rating == Rating.Superlike)
				{
					AppsFlyerUtil.LogEvent ("zalvidor_superlike");
				}
				else
				{
					string eventName = "zalvidor_rate_user";
					string attributeName = "zalvidor_user_rating";
					// Like logs 1. Any other non-superlike rating, such as Dislike, logs 0.
					int attributeValue = rating == Rating.Like ? 1 : 0;
					AppsFlyerUtil.LogEvent (eventName, attributeName, attributeValue);
				}

				return response;
			}
			catch (Exception e)
			{
				if (e is WebApiServerException && (e as WebApiServerException).ErrorCode == ErrorCodes.InactiveUserSuperLikeError)
				{
					if (UserRated != null)
					{
						UserRated(profile, CreateFakeResponseForInactiveUser(profile));
					}
				}
				else
				{
					HandleException (e);
				}
			}
			return null;
        }

		/// <summary>
		/// Builds a rating from the current user to the profile with Rating false and not mutual,
		/// stamped with local time. It requires UserController to have a CurrentUser.
		/// </summary>
		private WebRatingAction CreateFakeResponseForInactiveUser(WebProfile profile)
		{
			return new WebRatingAction()
			{
				Rating = new WebUserRating()
				{
					UserUUID = ServiceLocator.Locate<UserController>().CurrentUser.UUID,
					RatedUserUUID = profile.UserUUID,
					IsMutual = false,
					Rating = false,
					CreatedAt = DateTime.Now
				}
			};
		}

		private SubscriptionService.PremiumAction PremiumActionFromRating(Rating rating)
		{
			switch(rating)
			{
				case Rating.Like: return SubscriptionService.PremiumAction.Like;
				case Rating.Dislike: return SubscriptionService.PremiumAction.Reject;
				case Rating.Superlike: return SubscriptionService.PremiumAction.Superlike;

				// This is thrown inside RateUser's try after the server call has already
				// completed, so it lands in RateUser's catch block.
				default: throw new WebApiServerException("Unknown action type:" + rating);
			}
		}
	}
}
