/*
 * Holds which timeline filter is active, plus persisted flags recording whether each premium
 * filter's explanation was shown. Setting ActiveMode records Hero and Liked as premium actions
 * with SubscriptionService. It fires FilterWillChanged before storing the mode and
 * FilterDidChanged after. CanUseFilterMode is for callers to check beforehand, because the setter
 * itself never refuses a mode.
 */
using System;
using Zalvidor.Model;
using Zalvidor.Services;
using GalviLor.ServiceLocator;

namespace Zalvidor.ViewModel
{
	public class TimelineFilterViewModel
	{
		public enum TimelineFilterMode
		{
			All,
			Hero,
			Liked
		}

		private TimelineFilterMode _activeMode;

		public Action FilterDidChanged;
		public Action FilterWillChanged;

		private const string HasShownHeroFilterExplanationKey = "HasPerformedHeroFilterKey";
		private const string HasShownLikedFilterExplanationKey = "HasPerformedLikedFilterKey";

		public TimelineFilterViewModel()
		{
			ActiveMode = TimelineFilterMode.All;
		}

		public TimelineFilterMode ActiveMode
		{
			get
			{
				return _activeMode;
			}
			// Runs on every assignment, even of the current mode, so reselecting Hero records the
			// premium action again. Handlers of FilterWillChanged still read the old mode.
			set
			{
				if(value == TimelineFilterMode.Hero)
				{
					ServiceLocator.Locate<SubscriptionService>().DidPremiumAction(SubscriptionService.PremiumAction.HeroFilter);
				}
				else if(value == TimelineFilterMode.Liked)
				{
					ServiceLocator.Locate<SubscriptionService>().DidPremiumAction(SubscriptionService.PremiumAction.LikedFilter);
				}

				if(FilterWillChanged != null)
				{
					FilterWillChanged();
				}
				_activeMode = value;
				if(FilterDidChanged != null)
				{
					FilterDidChanged();
				}
			}
		}

		public bool HasShownHeroFilterExplanation
		{
			get
			{
				return ServiceLocator.Locate<IDB>().GetBool(HasShownHeroFilterExplanationKey, false);
			}
			set
			{
				ServiceLocator.Locate<IDB>().PutBool(HasShownHeroFilterExplanationKey, value);
			}
		}

		public bool HasShownLikedFilterExplanation
		{
			get
			{
				return ServiceLocator.Locate<IDB>().GetBool(HasShownLikedFilterExplanationKey, false);
			}
			set
			{
				ServiceLocator.Locate<IDB>().PutBool(HasShownLikedFilterExplanationKey, value);
			}
		}

		public bool CanUseFilterMode(TimelineFilterMode mode)
		{
			switch(mode)
			{
				case TimelineFilterMode.All: return true;
				// Passes false as the second argument and accepts only a result of Yes.
				case TimelineFilterMode.Hero: return ServiceLocator.Locate<SubscriptionService>().CanDoPremiumAction(SubscriptionService.PremiumAction.HeroFilter, false) == SubscriptionService.CanDoPremiumActionResult.Yes;
				case TimelineFilterMode.Liked: return ServiceLocator.Locate<SubscriptionService>().CanDoPremiumAction(SubscriptionService.PremiumAction.LikedFilter, false) == SubscriptionService.CanDoPremiumActionResult.Yes;
				default: return false;
			}
		}
	}
}
