/*
 * Runs a whole match through ChatService as one member while a second member acts on the backend
 * directly: mutual likes raise the match event, messages arrive and are marked read, a sent
 * message reaches the other side, and a dislike ends the match and removes the chat. Handlers are
 * attached on the phone's thread and write every event to one list that the asserts search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xunit;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// ChatService, the app's messaging layer, through DefaultWebApi against the backend replacement.
	/// </summary>
	[Collection("app")]
	public class ChatServiceTests
	{
		readonly AppFixture _app;

		public ChatServiceTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void MatchMessagesAndUnmatchReachBothMembers()
		{
			_app.LoginAs("fb-token-eva");
			var gijs = _app.Other("fb-token-gijs");
			var chats = _app.Locate<ChatService>();
			var events = new List<string>();
			_app.Phone.Invoke(() =>
			{
				chats.ReceivedMatchEvent += (m, p) => events.Add("match " + p.FirstName);
				chats.ReceivedUnMatchEvent += (m, p) => events.Add("unmatch " + p.FirstName);
				chats.ChatMessageAddedEvent += (c, m) => events.Add("message " + m.Content);
				return 0;
			});

			gijs.Rate(_app.Locate<UserController>().CurrentUser.UUID, "like");
			var rating = _app.Await(() => _app.Locate<IWebApi>().RateUser(Rating.Like, gijs.UserUUID, null));
			// The rating answer is handed to ChatService before Refresh, and the refresh then
			// reports the match.
			_app.Phone.Invoke(() => { chats.UpdateProfileWithUserRating(rating); return 0; });
			_app.Await(() => chats.Refresh());
			Assert.Contains("match Gijs", events);
			Assert.Contains(gijs.Send(HttpMethod.Get, "messages").GetProperty("results").EnumerateArray(), m => m.GetProperty("type").GetString() == Message.TypeMatch);
			var chat = _app.Phone.Invoke(() => chats.GetChat(gijs.UserUUID));
			Assert.True(chat.OtherProfile.RatingIsMutual);

			gijs.Send(HttpMethod.Post, "users/" + _app.Locate<UserController>().CurrentUser.UUID + "/messages", new { content = "Hoi Eva" });
			_app.Await(() => chats.Refresh());
			Assert.Contains("message Hoi Eva", events);
			// The chat fetched earlier is the one updated, so its unread count reaches 1 without
			// fetching it again.
			Assert.Equal(1, chat.UnreadMessageCount);
			Assert.True(_app.Phone.Invoke(() => chats.HasUnreadMessages));
			_app.Phone.Invoke(() => { chats.MarkChatAsRead(chat); return 0; });
			Assert.Equal(0, chat.UnreadMessageCount);

			_app.Await(() => chats.SendChatMessage(chat, "Hoi Gijs"));
			Assert.Equal("Hoi Gijs", chat.LastMessage.Content);
			Assert.Contains(gijs.Send(HttpMethod.Get, "messages").GetProperty("results").EnumerateArray(), m => m.GetProperty("content").GetString() == "Hoi Gijs");

			// A dislike from the other member after the match unmatches them; after the refresh
			// the chat is gone.
			gijs.Rate(_app.Locate<UserController>().CurrentUser.UUID, "dislike");
			_app.Await(() => chats.Refresh());
			Assert.Contains("unmatch Gijs", events);
			Assert.Null(_app.Phone.Invoke(() => chats.GetChat(gijs.UserUUID)));
		}
	}
}
