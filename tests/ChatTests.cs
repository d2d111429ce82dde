/*
 * Drives the chat tab with text commands run on the phone through `_app.Run`, and checks the
 * printed screen dump, while the other member (`_fleur`) acts directly against the server with
 * `Send` and `Rate`. Most tests begin with `Matched`, which restores a mutual match and a stored,
 * read chat whatever state earlier tests left behind. `Say` then has the other member write, and a
 * "push type=message" delivers it to the phone. Service and view-model calls are wrapped in
 * `_app.Phone.Invoke`, and tasks are waited for with `_app.Await`.
 */
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Android;
using Xunit;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Fragments;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The chat tab on the phone as Lars, matched with Fleur, who acts through the backend
	/// replacement: the chat list, a chat, breaking up and reporting, and the rules they rest on.
	/// </summary>
	[Collection("app")]
	public class ChatTests
	{
		/// <summary>
		/// The fixture is shared by every class in the "app" collection, so the phone's login,
		/// screens and server data carry over from one test to the next.
		/// </summary>
		readonly AppFixture _app;
		/// <summary>
		/// A second account that talks to the server with its own token and never goes through the
		/// phone.
		/// </summary>
		readonly AppFixture.Member _fleur;

		public ChatTests(AppFixture app)
		{
			_app = app;
			// xUnit builds a new instance for every test, so this login runs before each test.
			_app.LoginAs("fb-token-lars");
			_fleur = _app.Other("fb-token-fleur");
		}

		/// <summary>
		/// Read from the current user on every use, so it follows whichever account is logged in at
		/// that moment.
		/// </summary>
		string Lars => _app.Locate<UserController>().CurrentUser.UUID;

		ChatService Chats => _app.Locate<ChatService>();

		/// <summary>
		/// Lars and Fleur matched again if an earlier test ended it, with the chat stored and read.
		/// </summary>
		Chat Matched()
		{
			// A null chat means nothing is stored, and the null-conditional below counts that the
			// same as a match that is not mutual.
			var chat = _app.Phone.Invoke(() => Chats.GetChat(_fleur.UserUUID));
			// `!= true` treats a missing chat, a null flag and false alike, so all three lead to
			// liking again.
			if (chat?.OtherProfile.RatingIsMutual != true)
			{
				// The other member likes first, and the phone then sends its own like through the
				// web API. The rating it gets back is handed to the chat service, so the stored
				// profile reflects the new state. The `return 0` is there only so the lambda
				// returns a value for `Invoke`.
				_fleur.Rate(Lars, "like");
				var rating = _app.Await(() => _app.Locate<IWebApi>().RateUser(Rating.Like, _fleur.UserUUID, null));
				_app.Phone.Invoke(() => { Chats.UpdateProfileWithUserRating(rating); return 0; });
			}
			// Runs a message push so the phone takes in the match before the chat is read back.
			_app.Run("push type=message");
			chat = _app.Phone.Invoke(() => Chats.GetChat(_fleur.UserUUID));
			// Marking the chat as read lets unread counts in later tests start from zero. The test
			// that expects 2 after two messages depends on this.
			_app.Phone.Invoke(() => { Chats.MarkChatAsRead(chat); return 0; });
			return chat;
		}

		void Say(string text)
		{
			// The post goes to the logged-in member's messages as the other member. The push that
			// follows brings the message to the phone.
			_fleur.Send(HttpMethod.Post, "users/" + Lars + "/messages", new { content = text });
			_app.Run("push type=message");
		}

		string OpenChat()
		{
			_app.Run("tap tab_layout 2");
			// Finds the numbered list row that holds the "Fleur" profile name. A row is a
			// two-space-indented number and a period, followed by four-space-indented child lines,
			// and the lazy repeat stops at the first row whose children include that name. For
			// example, "\n  3.\n    …\n    [chat_overview_profile_name_text_view] TextView
			// \"Fleur\"" yields "3" in group 1, which is then passed to "tap list_view".
			var row = Regex.Match(_app.Run("screen"), "\\n  (\\d+)\\.(?:\\n    [^\\n]*)*?\\n    \\[chat_overview_profile_name_text_view\\] TextView \"Fleur\"").Groups[1].Value;
			// Returns the tap output together with the screen, so callers can check the "==
			// ChatActivity" header.
			return _app.Run("tap list_view " + row) + _app.Run("screen");
		}

		[Fact]
		public void ChatListShowsTheLastMessageAndUnreadMarksAndOpensTheChat()
		{
			Matched();
			Say("Hoi Lars!");
			_app.Run("tap tab_layout 2");
			var list = _app.Run("screen");
			Assert.Contains("[chat_overview_last_message_text_view] TextView \"Hoi Lars!\"", list);
			Assert.Contains("[chat_overview_unread_indicator]", list);
			// While there is an unread chat, tab 2 shows the notification variant of its icon.
			Assert.Contains("2. <@drawable/icon_chat_notification_selected> (selected)", list);

			Assert.Contains("== ChatActivity", OpenChat());
			_app.Run("back");
			list = _app.Run("screen");
			Assert.DoesNotContain("[chat_overview_unread_indicator]", list);
			// Opening the chat read it, so the unread mark is gone and the tab icon is back to the
			// default variant.
			Assert.Contains("2. <@drawable/icon_chat_default_selected> (selected)", list);
		}

		[Fact]
		public void AChatShowsBothSidesAndSendsOnlyText()
		{
			Matched();
			Say("Zin in een borrel?");
			var chat = OpenChat();
			// A received message cell follows a Button with empty text and carries a time.
			Assert.Matches("Button \"\"\\s+\\[chat_message_cell_message\\] TextView \"Zin in een borrel\\?\"\\s+\\[chat_message_cell_time\\] TextView \"\\S+", chat);

			_app.Run("type chat_input \"   \"");
			// Text made only of spaces does not enable sending, and the tap reports the button as
			// disabled.
			Assert.Contains("! [chat_send_button] is disabled", _app.Run("tap chat_send_button"));

			_app.Run("type chat_input Om acht uur?");
			_app.Run("tap chat_send_button");
			chat = _app.Run("screen");
			Assert.Contains("[chat_input] EditText \"\"", chat);
			// Unlike a received cell, an own message shows its time before the profile image.
			Assert.Matches("TextView \"Om acht uur\\?\"\\s+\\[chat_message_cell_time\\][^\\n]*\\s+\\[chat_message_cell_profile_image\\]", chat);
			// The other member's view of the server proves the message arrived with the logged-in
			// user as sender and with the exact text.
			Assert.Contains(_fleur.Send(HttpMethod.Get, "messages").GetProperty("results").EnumerateArray(),
				m => m.GetProperty("userId").GetString() == Lars && m.GetProperty("content").GetString() == "Om acht uur?");
			_app.Run("back");
		}

		[Fact]
		public void SendingAfterTheOtherBrokeUpShowsAnErrorAndKeepsTheText()
		{
			Matched();
			OpenChat();
			// The break-up happens only on the server, so the phone still shows the chat as open.
			// The send fails with an error dialog, and the typed text stays in the input.
			_fleur.Rate(Lars, "dislike");
			_app.Run("type chat_input Nog even dit");
			_app.Run("tap chat_send_button");
			var chat = _app.Run("screen");
			Assert.Contains("[chat_input] EditText \"Nog even dit\"", chat);
			Assert.Contains("-- dialog \"Er ging iets mis\"", chat);
			_app.Run("tap OK");

			// The unmatch arrives: the open chat is disabled, and it leaves the list.
			_app.Run("push type=message");
			chat = _app.Run("screen");
			Assert.Contains("[chat_input] EditText \"Nog even dit\" hint \"Typ een bericht\" (disabled)", chat);
			Assert.Contains("[chat_send_button] FontTextView \"Verstuur\" (disabled)", chat);
			_app.Run("back");
			// Once back on the list, the ended chat no longer has a row.
			Assert.DoesNotContain("\"Fleur\"", _app.Run("screen"));
		}

		[Fact]
		public void OpeningAChatThatIsNotStoredRefreshesAndClosesWithoutCrashing()
		{
			Matched();
			_fleur.Rate(Lars, "dislike");
			_app.Run("push type=message");
			// After the dislike and the push, the phone has no stored chat.
			Assert.Null(_app.Phone.Invoke(() => Chats.GetChat(_fleur.UserUUID)));

			// Matched again on the server only: the phone has no chat until it refreshes.
			_fleur.Rate(Lars, "like");
			// Opens a chat for a UUID with no stored chat. The test expects no crash, a return to
			// MainActivity, and the chat present afterwards.
			_app.Phone.Invoke(() => { ((BaseActivity)DeviceRuntime.TopActivity).ShowChat(_fleur.UserUUID); return 0; });
			var screen = _app.Run("") + _app.Run("screen");
			Assert.DoesNotContain("!! crash", screen);
			Assert.Contains("== MainActivity", screen);
			Assert.NotNull(_app.Phone.Invoke(() => Chats.GetChat(_fleur.UserUUID)));
		}

		[Fact]
		public void AlertsAboutAMemberWithoutAStoredProfileShowAndTheirTapKeepsTheAppRunning()
		{
			// On the chat tab, once earlier alerts have gone.
			_app.Run("tap tab_layout 2");
			_app.Run("wait 6");
			// Messages come from a UUID with no stored profile, which is the case these alerts
			// must survive.
			Message Of(string type) => new Message { Type = type, FromUserUUID = "u-nobody", MyUserUUID = Lars, OtherUserUUID = "u-nobody" };
			// The chat tab's own handler of each chat event.
			string Alert(string handler, params object[] args)
			{
				// Looks up a non-public instance method on `BaseFragment` by name and invokes it
				// on the chat tab's fragment of the top MainActivity. `Single` throws unless
				// exactly one `ChatOverviewFragment` is attached.
				_app.Phone.Invoke(() => typeof(BaseFragment).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(((MainActivity)DeviceRuntime.TopActivity).SupportFragmentManager.Fragments.OfType<ChatOverviewFragment>().Single(), args));
				var screen = _app.Run("screen");
				// The screen before the tap and the screens after it are joined, so one string
				// shows both the alert and where tapping it leads.
				return screen + _app.Run("tap in_app_notification") + _app.Run("screen");
			}

			var alerts = new[]
			{
				Alert("OnReceivedMatch", Of(Message.TypeMatch), null),
				Alert("OnReceivedSuperLike", Of(Message.TypeSuperLike), null),
				Alert("OnReceivedSuperLikeIgnored", Of(Message.TypeSuperLikeIgnored), null),
				Alert("OnChatMessageAdded", new Chat { OtherUserUUID = "u-nobody" }, Of(Message.TypeDirect)),
			};
			Assert.Contains(Strings.MatchNotificationText, alerts[0]);
			Assert.Contains(string.Format(Strings.Culture, Strings.SuperLikeNotificationTextFormat, ""), alerts[1]);
			Assert.Contains(string.Format(Strings.Culture, Strings.SuperLikeIgnoredNotificationTextFormat, ""), alerts[2]);
			Assert.Contains(Strings.MessageNotificationText, alerts[3]);
			// Each alert, and each tap on it, must leave the app running on MainActivity.
			Assert.All(alerts, screen => Assert.DoesNotContain("!! crash", screen));
			Assert.All(alerts, screen => Assert.Contains("== MainActivity", screen));
		}

		[Fact]
		public void BreakingUpFromTheChatMenuAfterConfirmingEndsTheMatch()
		{
			Matched();
			OpenChat();
			_app.Run("menu action_break_up_match");
			_app.Run("tap Annuleren");
			// Cancelling the confirmation leaves the chat open.
			Assert.Contains("== ChatActivity", _app.Run("screen"));

			_app.Run("menu action_break_up_match");
			_app.Run("tap Verbreken");
			Assert.Contains("== MainActivity", _app.Run("screen"));
			// The last message on the server is an unmatch, which shows the break-up reached it.
			Assert.Equal(Message.TypeUnmatch, _fleur.Send(HttpMethod.Get, "messages").GetProperty("results").EnumerateArray().Last().GetProperty("type").GetString());

			// The chat leaves the list at once, with no push.
			_app.Run("tap tab_layout 2");
			var list = _app.Run("screen");
			Assert.DoesNotContain("\"Fleur\"", list);
			// Other chats may remain from earlier tests, so the empty-state title is expected
			// exactly when the service holds no active chats.
			Assert.Equal(_app.Phone.Invoke(() => Chats.ActiveChats.Count) == 0, list.Contains("[chats_empty_title]"));
		}

		[Fact]
		public void BreakingUpInAChatOpenedFromTheProfileClosesTheProfileToo()
		{
			Matched();
			OpenChat();
			_app.Run("menu action_view");
			// From the profile opened in the chat, its chat button opens a chat again, stacking a
			// second ChatActivity. Breaking up there must close everything back to MainActivity.
			_app.Run("tap deck_card_chat_text");
			Assert.Contains("== ChatActivity", _app.Run("screen"));
			_app.Run("menu action_break_up_match");
			_app.Run("tap Verbreken");
			Assert.Contains("== MainActivity", _app.Run("screen"));
		}

		[Fact]
		public void ReportingFromTheChatMenuReportsAndEndsTheMatch()
		{
			Matched();
			OpenChat();
			_app.Run("menu action_report");
			// Picks the second report option, adds a reason and sends it. The report must also end
			// the match.
			_app.Run("tap dialog 2");
			_app.Run("type reportMessage Vraagt om geld");
			_app.Run("tap reportButton");
			Assert.Contains("== MainActivity", _app.Run("screen"));
			Assert.Equal(Message.TypeUnmatch, _fleur.Send(HttpMethod.Get, "messages").GetProperty("results").EnumerateArray().Last().GetProperty("type").GetString());
		}

		[Fact]
		public void UnreadCountsOnlyTheOthersMessagesAndOpeningTheChatReadsThemAll()
		{
			var chat = Matched();
			Say("Een");
			Say("Twee");
			// The asserts read the `Chat` returned by `Matched`, so they rely on the service
			// updating that stored object in place. The member's own message "Drie" adds nothing
			// to the count.
			Assert.Equal(2, chat.UnreadMessageCount);
			_app.Await(() => Chats.SendChatMessage(chat, "Drie"));
			Assert.Equal(2, chat.UnreadMessageCount);

			// A message that arrives while the chat is open is read when it closes.
			OpenChat();
			Say("Vier");
			_app.Run("back");
			// "Vier" arrived while the chat was open, and closing it brings the count to zero.
			Assert.Equal(0, chat.UnreadMessageCount);
			Assert.False(_app.Phone.Invoke(() => Chats.HasUnreadMessages));
		}

		[Fact]
		public void CanSendMessageNeedsTextAndALikeOrAMutualRating()
		{
			// Builds a view model for a chat with the given own rating and mutual flag, stops it,
			// then asks about the text.
			bool Can(bool? rating, bool? mutual, string text) => _app.Phone.Invoke(() =>
			{
				var viewModel = new ChatViewModel(new Chat { OtherUserUUID = "u-nobody", OtherProfile = new Profile { Rating = rating, RatingIsMutual = mutual } });
				viewModel.OnStop();
				return viewModel.CanSendMessage(text);
			});

			// Each row sets own rating, mutual flag and text. Surrounding spaces still count as
			// text, whitespace alone does not. An own like or a mutual rating is enough on its
			// own; false/false and null/null refuse.
			Assert.True(Can(true, null, " Hoi "));
			Assert.False(Can(true, true, " \n\t"));
			Assert.True(Can(false, true, "Hoi"));
			Assert.True(Can(null, true, "Hoi"));
			Assert.False(Can(false, false, "Hoi"));
			Assert.False(Can(null, null, "Hoi"));
		}
	}
}
