using System;
using System.Collections.Generic;
using GalviLor.ServiceLocator;
using Zalvidor.Resources;
using Zalvidor.Services;

namespace Zalvidor
{
	/// <summary>
	/// Texts of the premium features, and of the alerts shown when a daily like or super-like
	/// limit is reached. It sits in the root namespace because the subscription carousel, which
	/// imports no app namespace, uses it too.
	/// </summary>
	public class PremiumFeaturesViewModel
	{
		/// <summary>
		/// In carousel page order: likes, super likes, hero filter, liked filter.
		/// </summary>
		public IList<string> Titles { get; } = new[]
		{
			Strings.SettingsSubscriptionFeatureLikesTitle,
			Strings.SettingsSubscriptionFeatureSuperLikesTitle,
			Strings.SettingsSubscriptionFeatureHeroFilterTitle,
			Strings.SettingsSubscriptionFeatureLikedFilterTitle,
		};

		public IList<string> Descriptions { get; } = new[]
		{
			Strings.SettingsSubscriptionFeatureLikesDescription,
			Strings.SettingsSubscriptionFeatureSuperLikesDescription,
			Strings.SettingsSubscriptionFeatureHeroFilterDescription,
			Strings.SettingsSubscriptionFeatureLikedFilterDescription,
		};

		public string LikeLimitAlertTitle => Titles[0];

		public string SuperLikeLimitAlertTitle => Titles[1];

		/// <summary>
		/// The description with the time left until the limit resets, so reading it again every
		/// second counts down.
		/// </summary>
		public string LikeLimitAlertMessage => Descriptions[0] + TimeUntilReset(SubscriptionService.PremiumAction.Like);

		public string SuperLikeLimitAlertMessage => Descriptions[1] + TimeUntilReset(SubscriptionService.PremiumAction.Superlike);

		/// <summary>
		/// For example "\n02:15:09"; empty when no reset time is stored or it has passed.
		/// </summary>
		static string TimeUntilReset(SubscriptionService.PremiumAction action)
		{
			var subscriptionService = ServiceLocator.Locate<SubscriptionService>();
			if (!subscriptionService.HasResetTime(action))
			{
				return "";
			}

			var left = subscriptionService.ResetTime(action) - DateTime.UtcNow;
			return left > TimeSpan.Zero ? "\n" + ((int)left.TotalHours).ToString("00") + left.ToString(@"\:mm\:ss") : "";
		}
	}
}
