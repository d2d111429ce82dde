/*
 * Drives the timeline tab through the app fixture as one member near a fixed Amsterdam location.
 * It covers browsing, premium filters, rating and the profile menu, reports, check-in photos and
 * places, and the premium gate with its daily limits. Start logs in, backs out to the main screen,
 * resets the location, selects the timeline tab and refreshes, so every test begins from the same
 * list. Profile fetches a member through the web API, Rate rates through a ProfileDetailViewModel,
 * and OpenProfile opens the detail screen the way the timeline does and returns its dump. Tests
 * that move the location or change the pager, a subscription or the page size restore it in
 * finally, since the fixture is shared.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Android;
using Xunit;
using Zalvidor.Droid;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Utils;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using static Zalvidor.Services.SubscriptionService;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The timeline tab on the phone as Anna: browsing, filters, rating, other members' profiles,
	/// unlike and break up, reports, photos and maps; then the premium gate, the daily limits and
	/// ratings reaching the timeline lists.
	/// </summary>
	[Collection("app")]
	public class TimelineTests
	{
		/// <summary>
		/// Location command for the Amsterdam area; Start and the tests that move away use it to
		/// come back.
		/// </summary>
		const string Amsterdam = "location 52.3731 4.8926";

		readonly AppFixture _app;

		public TimelineTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void BrowsingShowsOneMemberAtATimeThenTheEndOfTheList()
		{
			Start();
			var screen = _app.Run("screen");
			// The first card's name is read from the dump; it must appear again as the single
			// profileName on screen.
			var name = Regex.Match(screen, "\\[profile_name_textview\\] TextView \"(.+)\"").Groups[1].Value;
			Assert.NotEmpty(name);
			Assert.Contains("[profileName] TextView \"" + name + "\"", screen);
			Assert.Single(Regex.Matches(screen, "\\[profileName\\]"));
			Assert.Contains("[rating_like_button]", screen);

			try
			{
				// Nobody checked in near the Atlantic: the server's 404 is an empty list.
				_app.Run("location 45 -30");
				_app.Run("refresh");
				screen = _app.Run("screen");
				// The footer for an empty list, formatted with the member's first name.
				Assert.Contains(string.Format(Strings.Culture, Strings.TimelineFilteredForAllFooterTitle, "Anna"), screen);
				Assert.DoesNotContain("[profileName]", screen);
				Assert.DoesNotContain("[rating_like_button]", screen);
			}
			finally
			{
				// Back to the usual location and list, so later tests see members again.
				_app.Run(Amsterdam);
				_app.Run("refresh");
			}
		}

		[Fact]
		public void TabsRebuiltAfterBeingFarAwayShowTheirListHeaderOnce()
		{
			Start();
			// The main screen's view pager is read so its offscreen limit can be lowered here and
			// restored in finally.
			var pager = _app.Phone.Invoke(() => DeviceRuntime.TopActivity.FindViewById<Android.Support.V4.View.ViewPager>(Zalvidor.Droid.Resource.Id.view_pager));
			var limit = pager.OffscreenPageLimit;
			try
			{
				// One page kept each side, so the settings tab takes the timeline's view away and
				// the timeline the own profile's.
				_app.Phone.Invoke(() => pager.OffscreenPageLimit = 1);
				// Going to the settings tab and back makes the timeline build its view again.
				_app.Run("tap tab_layout 4");
				var timeline = _app.Run("tap tab_layout 1") + _app.Run("wait 1") + _app.Run("screen");
				Assert.DoesNotContain("!! crash", timeline);
				// After the rebuild, the filter header appears once, not once per build.
				Assert.Single(Regex.Matches(timeline, "\\[ButtonFilterHero\\]"));
				Assert.Contains("[profileName]", timeline);

				var profile = _app.Run("tap tab_layout 3") + _app.Run("wait 1") + _app.Run("screen");
				Assert.DoesNotContain("!! crash", profile);
				Assert.Single(Regex.Matches(profile, "\\[deck_card_edit_profile_container\\]"));
			}
			finally
			{
				// Restores the limit read before the test.
				_app.Phone.Invoke(() => pager.OffscreenPageLimit = limit);
			}
		}

		[Fact]
		public void PremiumFiltersOpenTheStoreAtTheirPage()
		{
			Start();
			// The hero filter opens the store on page 3 of 4, and the liked filter on page 4.
			_app.Run("tap ButtonFilterHero");
			var store = _app.Run("screen");
			Assert.Contains("== StoreActivity", store);
			Assert.Contains("[viewPager] page 3 of 4", store);
			_app.Run("back");

			_app.Run("tap ButtonFilterLiked");
			store = _app.Run("screen");
			Assert.Contains("[viewPager] page 4 of 4", store);
			_app.Run("back");

			var timeline = _app.Run("screen");
			Assert.Contains("== MainActivity", timeline);
			// Back on the timeline the hero button is dimmed and its explanation is hidden, so the
			// refused filter did not apply.
			Assert.Contains("[ButtonFilterHero] LinearLayout (alpha 0.4)", timeline);
			Assert.DoesNotContain(Strings.TimelineFilterHeroExplanation, timeline);

			// The timeline started again after each store: a failed filter still opens the store once.
			Assert.Single(_app.Phone.Invoke(() =>
			{
				// Finds the timeline fragment's list on the phone thread; the header holder is its
				// first child.
				var list = ((MainActivity)DeviceRuntime.TopActivity).SupportFragmentManager.Fragments.OfType<Zalvidor.Droid.Fragments.TimelineFragment>().Single()
					.View.FindViewById<Android.Support.V7.Widget.RecyclerView>(Zalvidor.Droid.Resource.Id.recyclerView);
				// The header's TimelineFilterFailedToChange must carry exactly one handler, so
				// starting the timeline again added no second one.
				return ((TimelineHeaderHolder)list.GetChildViewHolder(list.GetChildAt(0))).TimelineFilterFailedToChange.GetInvocationList();
			}));
		}

		[Fact]
		public void LikingSomeoneWhoLikedYouShowsTheMatchAndItsChatButtonOpensTheChat()
		{
			Start();
			// Liking this member, who already liked the current one, completes a match.
			OpenProfile("u-bram");
			_app.Run("tap deck_card_like_button");
			var match = _app.Run("screen");
			Assert.Contains(Strings.MatchTitle, match);
			Assert.Contains("[button_chat]", match);
			// The server now reports the rating as mutual.
			Assert.True(Profile("u-bram").UserRating.IsMutual);

			_app.Run("tap button_chat");
			var chat = _app.Run("screen");
			Assert.Contains("== ChatActivity", chat);
			Assert.Contains("\"Bram\"", chat);
			// Backs out to the main screen for the next test.
			BackToTimeline();
		}

		[Fact]
		public void SuperLikeMessageEditorRefusesOver140CharactersAndCancelSendsNothing()
		{
			Start();
			var thomas = Profile("u-thomas");
			// The editor is shown on the phone thread and returns a task that completes with the
			// typed message, or null when cancelled.
			var message = _app.Phone.Invoke(() => ViewUtils.ShowSuperlikeMessageEditor((BaseActivity)DeviceRuntime.TopActivity, thomas));
			_app.Run("");
			// 141 characters, one over the limit, disable the save button.
			_app.Run("type edittext " + new string('x', 141));
			Assert.Contains("[edittext_save_btn_container] PressedOffsetRelativeLayout (disabled)", _app.Run("screen"));
			_app.Run("type edittext Zin in koffie?");
			Assert.DoesNotContain("(disabled)", _app.Run("screen"));
			// Closing and confirming cancels: the task completes within five seconds with null.
			_app.Run("tap close_button");
			_app.Run("tap " + Strings.GenericYes);
			Assert.True(message.Wait(TimeSpan.FromSeconds(5)));
			Assert.Null(message.Result);

			message = _app.Phone.Invoke(() => ViewUtils.ShowSuperlikeMessageEditor((BaseActivity)DeviceRuntime.TopActivity, thomas));
			_app.Run("");
			_app.Run("type edittext Zin in koffie?");
			// Saving completes the task with the text and leaves no dialog open.
			_app.Run("tap edittext_save_btn_container");
			Assert.True(message.Wait(TimeSpan.FromSeconds(5)));
			Assert.Equal("Zin in koffie?", message.Result);
			Assert.DoesNotContain("-- dialog", _app.Run("screen"));

			// A main picture without an address: the header shows the empty picture.
			thomas.Pictures = new[] { WebImage.FromURLs("p", "", "", "") };
			message = _app.Phone.Invoke(() => ViewUtils.ShowSuperlikeMessageEditor((BaseActivity)DeviceRuntime.TopActivity, thomas));
			// The empty command lets the editor open before the dump is read.
			var editor = _app.Run("") + _app.Run("screen");
			Assert.Contains("[edittext_text_field_image_title] OvalImageView <@drawable/picture_empty_state_repeated>", editor);
			_app.Run("tap close_button");
			_app.Run("tap " + Strings.GenericYes);
			// Only completion is checked; the cancel result was covered above.
			Assert.True(message.Wait(TimeSpan.FromSeconds(5)));
		}

		[Fact]
		public void AnotherMembersProfileShowsTheirCardAndItsRatingReachesTheTimeline()
		{
			Start();
			// Daan super-liked Anna, so he comes first.
			Assert.Contains("[profile_name_textview] TextView \"Daan\"", _app.Run("screen"));
			// The header's right button opens the first card's profile.
			_app.Run("tap header_right_button");
			var profile = _app.Run("screen");
			Assert.Contains("== ProfileDetailActivity", profile);
			Assert.Contains("[deck_card_pager] page 1 of", profile);
			Assert.Contains("Rondleider", profile);
			Assert.Contains("Vraag me alles over Rembrandt.", profile);
			Assert.Contains("[check_in_place] TextView \"Rijksmuseum", profile);

			// Disliking on the detail screen closes it, drops the member from the timeline and
			// makes the server record the rating as false.
			_app.Run("tap deck_card_dislike_button");
			var timeline = _app.Run("screen");
			Assert.Contains("== MainActivity", timeline);
			Assert.DoesNotContain("TextView \"Daan\"", timeline);
			Assert.False(Profile("u-daan").UserRating.Rating);
		}

		[Fact]
		public void RatingAnotherMemberLeavesTheShownProfilesRating()
		{
			Start();
			var thomas = Profile("u-thomas");
			var shown = thomas.UserRating;
			// The view model is built for one profile but rates another; the shown profile must
			// keep the very same rating object.
			var detail = _app.Phone.Invoke(() => new ProfileDetailViewModel(thomas));
			var noah = Profile("u-noah");
			_app.Await(() => detail.RateUser(noah, Rating.Dislike));
			Assert.Same(shown, thomas.UserRating);
		}

		[Fact]
		public void UnlikeAndBreakUpFromTheProfileMenuAfterConfirming()
		{
			Start();
			var anna = _app.Locate<UserController>().CurrentUser.UUID;
			var bram = _app.Other("fb-token-bram");

			// The other member rates first: a one-sided like offers unlike in the menu, and a
			// mutual one offers break up.
			bram.Rate(anna, "dislike");
			Rate("u-bram", Rating.Like);
			var menu = OpenProfile("u-bram");
			Assert.Contains("[action_unlike]", menu);
			Assert.DoesNotContain("[action_break_up_match]", menu);
			_app.Run("menu action_unlike");
			_app.Run("tap " + Strings.ProfileUnlikeConfirmationConfirm);
			Assert.Contains("== MainActivity", _app.Run("screen"));
			Assert.False(Profile("u-bram").UserRating.Rating);

			// Now mutual: after breaking up, both the rating and the mutual flag are false.
			bram.Rate(anna, "like");
			Rate("u-bram", Rating.Like);
			menu = OpenProfile("u-bram");
			Assert.Contains("[action_break_up_match]", menu);
			Assert.DoesNotContain("[action_unlike]", menu);
			_app.Run("menu action_break_up_match");
			_app.Run("tap " + Strings.ProfileBreakUpMatchConfirmationConfirm);
			Assert.Contains("== MainActivity", _app.Run("screen"));
			var rating = Profile("u-bram").UserRating;
			Assert.False(rating.Rating);
			Assert.False(rating.IsMutual);
		}

		[Fact]
		public void ReportingAMemberDislikesAndClosesTheProfile()
		{
			Start();
			OpenProfile("u-noah");
			_app.Run("menu action_report");
			var reasons = _app.Run("screen");
			// Reasons are numbered in this order, so dialog item 2 picks spam.
			Assert.Contains("1. " + Strings.ProfileReportReasonPhotos, reasons);
			Assert.Contains("2. " + Strings.ProfileReportReasonSpam, reasons);
			Assert.Contains("3. " + Strings.ProfileReportReasonOther, reasons);

			_app.Run("tap dialog 2");
			// That reason asks for a message before the report can be sent.
			Assert.Contains("[reportMessage]", _app.Run("screen"));
			_app.Run("type reportMessage Stuurt alleen reclame");
			_app.Run("tap reportButton");
			Assert.Contains("== MainActivity", _app.Run("screen"));
			// Reporting also dislikes the member.
			Assert.False(Profile("u-noah").UserRating.Rating);
		}

		[Fact]
		public void CheckInPhotoOpensFullScreen()
		{
			Start();
			var noah = _app.Other("fb-token-noah");
			// The other member creates an image on the server; each size has its own upload URL
			// and id.
			var image = noah.Send(HttpMethod.Post, "images");
			using (var http = new HttpClient())
			{
				foreach (var size in new[] { "thumbnail", "fullscreen", "original" })
				{
					// The same bytes go up for every size as image/jpeg; EnsureSuccessStatusCode
					// fails the test on any unsuccessful upload.
					var bytes = new ByteArrayContent(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
					bytes.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
					http.PutAsync(image.GetProperty(size).GetProperty("uploadUrl").GetString(), bytes).Result.EnsureSuccessStatusCode();
				}
			}
			// Builds the { id } object that the check-in expects for one size.
			Func<string, object> id = size => new { id = image.GetProperty(size).GetProperty("id").GetString() };
			// The check-in references all three uploaded sizes.
			noah.Send(HttpMethod.Post, "check_ins?location=52.3858,4.8753", new { placeSource = "google", placeId = "westergas", mood = "happy", message = "Markt", image = new { thumbnail = id("thumbnail"), fullscreen = id("fullscreen"), original = id("original") } });

			OpenProfile("u-noah");
			// The full-screen viewer must show the fullscreen size's URL.
			_app.Run("tap check_in_image 2");
			Assert.Contains("[userImage] ImageView <" + image.GetProperty("fullscreen").GetProperty("url").GetString() + ">", _app.Run("screen"));
			BackToTimeline();
		}

		[Fact]
		public void CheckInPlaceOpensInAMapsApp()
		{
			Start();
			OpenProfile("u-lars");
			_app.Run("tap check_in_place 2");
			// The intent is a geo: URI with coordinates and the place name in the query; the
			// pattern fixes only the integer parts 52 and 4.
			Assert.Matches("== other app: Intent \\{ act=android.intent.action.VIEW dat=geo:52\\.\\d+,4\\.\\d+\\?q=52\\.\\d+,4\\.\\d+\\(.+\\) \\}", _app.Run("screen"));
			BackToTimeline();
		}

		[Fact]
		public void PremiumGatePerActionDecidesBetweenTheStoreAndTheLimitDialog()
		{
			Start();
			var subscriptions = _app.Locate<SubscriptionService>();
			var thomas = Profile("u-thomas");
			// Both helpers run on the phone thread; like blocks on RateProfile's task and returns
			// whether the rating went ahead.
			Func<PremiumAction, CanDoPremiumActionResult> can = action => _app.Phone.Invoke(() => subscriptions.CanDoPremiumAction(action));
			Func<bool> like = () => _app.Phone.Invoke(() => TransactionUIUtils.RateProfile((BaseActivity)DeviceRuntime.TopActivity, Rating.Like, new ProfileDetailViewModel(thomas), thomas)).Result;

			// Without a subscription the filters and the super-like message are premium, while
			// plain likes are allowed.
			Assert.Equal(CanDoPremiumActionResult.NoBecauseItIsPremium, can(PremiumAction.HeroFilter));
			Assert.Equal(CanDoPremiumActionResult.NoBecauseItIsPremium, can(PremiumAction.LikedFilter));
			Assert.Equal(CanDoPremiumActionResult.NoBecauseItIsPremium, can(PremiumAction.SuperlikeMessage));
			Assert.Equal(CanDoPremiumActionResult.Yes, can(PremiumAction.Like));
			// Stores a like limit with a reset an hour ahead, as the server reports it.
			Func<int> limitReached = () => _app.Phone.Invoke(() => { subscriptions.UpdateActionsLimitationState(PremiumAction.Like, new WebLimitReachedInfo { ResetAt = DateTime.UtcNow.AddHours(1) }); return 0; });
			try
			{
				limitReached();
				// Only likes are blocked; reject still works.
				Assert.Equal(CanDoPremiumActionResult.NoBecauseOfFreeUserLimitation, can(PremiumAction.Like));
				Assert.Equal(CanDoPremiumActionResult.Yes, can(PremiumAction.Reject));
				// A free member over the limit is refused and sent to the store's first page.
				Assert.False(like());
				_app.Run("");
				Assert.Contains("[viewPager] page 1 of 4", _app.Run("screen"));
				_app.Run("back");

				// Set by this test only: becoming a subscriber drops the cached reset times, and a
				// subscriber who reaches the limit gets the limit dialog.
				_app.Phone.Invoke(() => subscriptions.SubscriptionExpirationTime = DateTime.UtcNow.AddDays(1));
				// An expiry makes premium actions allowed and drops the cached like reset.
				Assert.Equal(CanDoPremiumActionResult.Yes, can(PremiumAction.HeroFilter));
				Assert.Equal(CanDoPremiumActionResult.Yes, can(PremiumAction.Like));
				limitReached();
				// The same limit for a subscriber gives a different result: an alert with OK
				// instead of the store.
				Assert.Equal(CanDoPremiumActionResult.NoBecauseOfPaidUserLimitation, can(PremiumAction.Like));
				Assert.False(like());
				_app.Run("");
				var dialog = _app.Run("screen");
				Assert.Contains("== MainActivity", dialog);
				Assert.Contains("[alert_button_text] TextView \"" + Strings.GenericOK + "\"", dialog);
				_app.Run("tap alert_button");
				Assert.DoesNotContain("-- dialog", _app.Run("screen"));
			}
			finally
			{
				// Removes the subscription and the like limit, so later tests start free.
				_app.Phone.Invoke(() => subscriptions.SubscriptionExpirationTime = null);
				_app.Phone.Invoke(() => { subscriptions.UpdateActionsLimitationState(PremiumAction.Like, null); return 0; });
			}
		}

		[Fact]
		public void DailySuperLikeLimitKeepsTheServersResetTimeUntilItPasses()
		{
			Start();
			var subscriptions = _app.Locate<SubscriptionService>();
			OpenProfile("u-noah");
			_app.Run("tap deck_card_superlike_button");
			Assert.Contains("== MainActivity", _app.Run("screen"));
			// The first super-like of the day goes through.
			Assert.True(Profile("u-noah").UserRating.SuperLiked);

			// A free member has one super-like a day.
			OpenProfile("u-lars");
			// The second one opens the store on page 2 of 4.
			_app.Run("tap deck_card_superlike_button");
			var store = _app.Run("screen");
			Assert.Contains("== StoreActivity", store);
			Assert.Contains("[viewPager] page 2 of 4", store);
			BackToTimeline();
			Assert.Equal(CanDoPremiumActionResult.NoBecauseOfFreeUserLimitation, _app.Phone.Invoke(() => subscriptions.CanDoPremiumAction(PremiumAction.Superlike)));
			// The reset time is midnight after the fixture clock's current date, compared in UTC.
			Assert.Equal(_app.State.Now.Date.AddDays(1), _app.Phone.Invoke(() => subscriptions.ResetTime(PremiumAction.Superlike)).ToUniversalTime());
			// Likes are not affected.
			Assert.Equal(CanDoPremiumActionResult.Yes, _app.Phone.Invoke(() => subscriptions.CanDoPremiumAction(PremiumAction.Like)));

			var passed = _app.Phone.Invoke(() =>
			{
				// A reset time already past allows the action again and removes the stored reset.
				subscriptions.UpdateActionsLimitationState(PremiumAction.Superlike, new WebLimitReachedInfo { ResetAt = DateTime.UtcNow.AddMinutes(-1) });
				return subscriptions.CanDoPremiumAction(PremiumAction.Superlike);
			});
			Assert.Equal(CanDoPremiumActionResult.Yes, passed);
			Assert.False(_app.Phone.Invoke(() => subscriptions.HasResetTime(PremiumAction.Superlike)));
		}

		[Fact]
		public void RatingResultReachesTheTimelineLists()
		{
			Start();
			try
			{
				// Rotterdam: only Thomas checked in near.
				_app.Run("location 51.92 4.4866");
				// Built directly so the test can await the first page itself.
				var timelines = _app.Phone.Invoke(() => new MultipleTimelinesViewModel());
				_app.Await(() => timelines.GetMoreItems());
				// Exactly one item, which must be that member.
				var thomas = Assert.Single(timelines.TimelineItems).Profile;
				Assert.Equal("Thomas", thomas.FirstName);

				WebRatingAction heard = null;
				// The listener is added on the phone thread.
				_app.Phone.Invoke(() => { timelines.UserRated += (profile, action) => heard = action; return 0; });
				// Disliking through the active timeline raises UserRated with the rated uuid and
				// removes the item; with nobody else near, no more items remain.
				_app.Await(() => timelines.ActiveTimelineViewModel.RateUser(thomas, Rating.Dislike));
				_app.Run("");
				Assert.Equal("u-thomas", heard.Rating.RatedUserUUID);
				Assert.Empty(timelines.TimelineItems);
				Assert.False(timelines.HasMoreItems);
			}
			finally
			{
				_app.Run(Amsterdam);
			}
		}

		[Fact]
		public void ALeftMainScreenLeavesNoTimelineListeningForMatches()
		{
			Start();
			var chats = _app.Locate<ChatService>();
			// The event's backing delegate field is read by reflection to count its subscribers.
			var field = typeof(ChatService).GetField(nameof(ChatService.ReceivedMatchEvent), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// Counts only handlers whose target is a MultipleTimelinesViewModel.
			Func<int> listening = () => _app.Phone.Invoke(() => ((Delegate)field.GetValue(chats)).GetInvocationList().Count(d => d.Target is MultipleTimelinesViewModel));
			var before = listening();
			// Leaving and relaunching the main screen must not add a subscriber: the count after a
			// fresh Start equals the one before.
			_app.Run("back");
			_app.Run("launch");
			Start();
			Assert.Equal(before, listening());
		}

		[Fact]
		public void AServerErrorOtherThanNoneNearbyReachesTheTimelinesErrorHandler()
		{
			Start();
			// A hero-filter timeline for a member without a subscription.
			var hero = _app.Phone.Invoke(() => new TimelineViewModel { Filter = TimelineFilterViewModel.TimelineFilterMode.Hero });
			Exception error = null;
			hero.ExceptionHandler += e => error = e;
			// GetMoreItems returns false and the handler receives a server exception whose code
			// requires a subscription; the nobody-nearby 404 becomes an empty list instead.
			Assert.False(_app.Await(() => hero.GetMoreItems()));
			Assert.Equal(ErrorCodes.ActiveSubscriptionRequired, Assert.IsType<WebApiServerException>(error).ErrorCode);
		}

		[Fact]
		public void TheLikedListPagesOnWithNoCheckInTwice()
		{
			_app.LoginAs("fb-token-thomas");
			var thomas = _app.Locate<UserController>().CurrentUser.UUID;
			var subscriptions = (AndroidSubscriptionService)_app.Locate<SubscriptionService>();
			var token = Guid.NewGuid().ToString("N");
			// A subscription for the liked filter, and a page size of 1 so each GetMoreItems loads
			// one member.
			_app.State.MarkPurchasePaid("premium_1_month", token, DateTime.UtcNow.AddDays(30));
			var pageSize = _app.State.PageSize;
			_app.State.PageSize = 1;
			try
			{
				Assert.True(_app.Await(() => subscriptions.VerifyPurchase("premium_1_month", token)));
				// Two members like this one, which gives two pages.
				_app.Other("fb-token-bram").Rate(thomas, "like");
				_app.Other("fb-token-julia").Rate(thomas, "like");
				var liked = _app.Phone.Invoke(() => new TimelineViewModel { Filter = TimelineFilterViewModel.TimelineFilterMode.Liked });
				// The first call loads one item and the second a different one: two distinct
				// members, with no duplicate across pages.
				_app.Await(() => liked.GetMoreItems());
				Assert.Single(liked.TimelineItems);
				_app.Await(() => liked.GetMoreItems());
				Assert.Equal(2, liked.TimelineItems.Select(c => c.Profile.UserUUID).Distinct().Count());
				Assert.Equal(2, liked.TimelineItems.Count);
			}
			finally
			{
				// Restores the fixture's page size.
				_app.State.PageSize = pageSize;
				_app.EndSubscription();
			}
		}

		/// <summary>Anna on the timeline tab near the Dam, nothing open over it.</summary>
		void Start()
		{
			// Logs in, clears anything open, sets the Amsterdam location, picks the timeline tab
			// (index 1) and refreshes.
			_app.LoginAs("fb-token-anna");
			BackToTimeline();
			_app.Run(Amsterdam);
			_app.Run("tap tab_layout 1");
			_app.Run("refresh");
		}

		void BackToTimeline()
		{
			// At most six backs; stops at the main screen once no dialog is open.
			for (int i = 0; i < 6; i++)
			{
				var screen = _app.Run("screen");
				if (screen.Contains("== MainActivity") && !screen.Contains("-- dialog"))
				{
					return;
				}
				_app.Run("back");
			}
		}

		WebProfile Profile(string userUUID)
		{
			// Fetched from the web API and awaited, so it carries the server's current rating.
			return _app.Await(() => _app.Locate<IWebApi>().GetUserInformation(userUUID));
		}

		void Rate(string userUUID, Rating rating)
		{
			var profile = Profile(userUUID);
			// Rates through a detail view model made only for this call.
			_app.Await(() => new ProfileDetailViewModel(profile).RateUser(profile, rating));
		}

		/// <summary>The member's profile as the timeline opens it; what it shows.</summary>
		string OpenProfile(string userUUID)
		{
			var profile = Profile(userUUID);
			// Opens the detail screen with the profile-detail request code; the empty command that
			// follows lets it open before the dump is read.
			_app.Phone.Invoke(() => { ((BaseActivity)DeviceRuntime.TopActivity).ShowProfileDetail(profile, null, BaseActivity.ProfileDetailRequest); return 0; });
			_app.Run("");
			return _app.Run("screen");
		}
	}
}
