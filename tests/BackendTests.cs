/*
 * Calls the app's own client against the backend replacement: the timeline and a mutual like,
 * access-token refresh when the backend clock runs ahead, server errors on calls without a body,
 * and SubscriptionService's free limits and premium gate. The fixture is shared, so any backend
 * setting a test changes is restored in a finally block.
 */
using System;
using Plugin.Geolocator.Abstractions;
using Xunit;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using static Zalvidor.Services.SubscriptionService;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The app's own client (UserController, DefaultWebApi, SubscriptionService) against the backend
	/// replacement: sessions, timeline, ratings, token refresh and the premium gate.
	/// </summary>
	[Collection("app")]
	public class BackendTests
	{
		readonly AppFixture _app;
		/// <summary>
		/// Fixed position passed to the timeline and location calls.
		/// </summary>
		readonly Position _dam = new Position { Latitude = 52.3731, Longitude = 4.8926 };

		public BackendTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void TimelineOffersAnotherMemberAndLikingBackMakesAMatch()
		{
			_app.LoginAs("fb-token-eva");
			var me = _app.Locate<UserController>().CurrentUser.UUID;
			var api = _app.Locate<IWebApi>();

			var timeline = _app.Await(() => api.AllTimeline(_dam));
			Assert.NotNull(timeline.CheckIn);
			Assert.NotEqual(me, timeline.CheckIn.Profile.UserUUID);

			var finn = _app.Other("fb-token-finn");
			finn.Rate(me, "like");
			var rating = _app.Await(() => api.RateUser(Rating.Like, finn.UserUUID, null));
			Assert.Null(rating.ItemLimitReachedInfo);
			// The other member liked first, so this like comes back mutual, a match; no limit info
			// means the like stayed under the free limit.
			Assert.True(rating.Rating.Rating);
			Assert.True(rating.Rating.IsMutual);
		}

		[Fact]
		public void ExpiredAccessTokenIsRefreshedAndTheCallRetried()
		{
			_app.LoginAs("fb-token-eva");
			var db = _app.Locate<IDB>();
			var before = db.GetString("DefaultWebApi.AccessToken");
			// Moves the backend replacement's clock ahead so the stored access token counts as
			// expired; the call must refresh it and still return the current user.
			_app.State.ClockOffset = TimeSpan.FromHours(2);
			try
			{
				var user = _app.Await(() => _app.Locate<IWebApi>().GetCurrentUser());
				Assert.Equal(_app.Locate<UserController>().CurrentUser.UUID, user.UUID);
				Assert.NotEqual(before, db.GetString("DefaultWebApi.AccessToken"));

				// A call answered without a body refreshes an expired token too.
				before = db.GetString("DefaultWebApi.AccessToken");
				// A larger offset than before, so the token issued under the two-hour offset also
				// counts as expired.
				_app.State.ClockOffset = TimeSpan.FromHours(4);
				_app.Await(() => _app.Locate<IWebApi>().UpdateUserLocation(_dam));
				Assert.NotEqual(before, db.GetString("DefaultWebApi.AccessToken"));
			}
			finally
			{
				_app.State.ClockOffset = TimeSpan.Zero;
			}
		}

		[Fact]
		public void ServerErrorOfACallWithoutAnAnswerIsThrown()
		{
			_app.LoginAs("fb-token-eva");
			// The call has no answer body, yet a server error status must still surface as an
			// exception carrying that status.
			var error = Assert.Throws<WebApiServerException>(() => _app.Await(() => _app.Locate<IWebApi>().DeleteCheckIn("bestaat-niet", _dam)));
			Assert.Equal(404, error.Status);
		}

		[Fact]
		public void ReachedLikeLimitBlocksLikesUntilItsResetTime()
		{
			_app.LoginAs("fb-token-eva");
			var subscriptions = _app.Locate<SubscriptionService>();
			var limit = _app.State.Limits.NonSubscribers.Like;
			// With the free like limit at zero the first like already hits it: the answer has no
			// rating, only limit info with a reset time in the future.
			_app.State.Limits.NonSubscribers.Like = 0;
			try
			{
				var rating = _app.Await(() => _app.Locate<IWebApi>().RateUser(Rating.Like, "u-noah", null));
				Assert.Null(rating.Rating);
				Assert.True(rating.ItemLimitReachedInfo.ResetAt > DateTime.UtcNow);
				_app.Phone.Invoke(() => { subscriptions.UpdateActionsLimitationState(PremiumAction.Like, rating.ItemLimitReachedInfo); return 0; });
				Assert.Equal(CanDoPremiumActionResult.NoBecauseOfFreeUserLimitation, subscriptions.CanDoPremiumAction(PremiumAction.Like));
				// The limit is kept per action, so a reject is still allowed, while an unlimited
				// like is refused as premium.
				Assert.Equal(CanDoPremiumActionResult.Yes, subscriptions.CanDoPremiumAction(PremiumAction.Reject));
				Assert.Equal(CanDoPremiumActionResult.NoBecauseItIsPremium, subscriptions.CanDoPremiumAction(PremiumAction.Like, unlimited: true));

				// A reset time that has passed clears the limit.
				subscriptions.UpdateActionsLimitationState(PremiumAction.Like, new WebLimitReachedInfo { ResetAt = DateTime.UtcNow.AddMinutes(-1) });
				Assert.Equal(CanDoPremiumActionResult.Yes, subscriptions.CanDoPremiumAction(PremiumAction.Like));
				Assert.False(subscriptions.HasResetTime(PremiumAction.Like));
			}
			finally
			{
				_app.State.Limits.NonSubscribers.Like = limit;
			}
		}

		[Fact]
		public void PremiumFiltersNeedASubscriptionOnlyAfterTheEnforcementDate()
		{
			_app.LoginAs("fb-token-eva");
			var subscriptions = _app.Locate<SubscriptionService>();
			var db = _app.Locate<IDB>();
			// Subscriptions are active and this member has none, so these premium actions are
			// refused.
			Assert.True(subscriptions.IsServiceActive);
			Assert.False(subscriptions.HasActiveSubscription);
			Assert.Equal(CanDoPremiumActionResult.NoBecauseItIsPremium, subscriptions.CanDoPremiumAction(PremiumAction.HeroFilter));
			Assert.Equal(CanDoPremiumActionResult.NoBecauseItIsPremium, subscriptions.CanDoPremiumAction(PremiumAction.SuperlikeMessage));

			var activation = subscriptions.ActivationTime;
			// An activation time a day ahead means enforcement has not begun, so a premium filter
			// is allowed; the old value goes back in finally.
			db.PutDateTime("SubscriptionsActivationTime", DateTime.UtcNow.AddDays(1));
			try
			{
				Assert.Equal(CanDoPremiumActionResult.Yes, subscriptions.CanDoPremiumAction(PremiumAction.LikedFilter));
			}
			finally
			{
				db.PutDateTime("SubscriptionsActivationTime", activation);
			}
		}
	}
}
