using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalviLor.Logging;
using GalviLor.ServiceLocator;
using global::SQLite;
using Zalvidor.Model;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.Services
{
    /// <summary>
    /// The current user's chats: one per other user with a match, a super like or direct messages,
    /// built from the messages stored in the local database. An unmatch, an ignored super like or
    /// a deleted account ends the chat. New messages are applied oldest first, raising the events.
    /// </summary>
    public class ChatService
    {
        static readonly TimeSpan RefreshInterval = TimeSpan.FromSeconds(30);

        public event Action<Message, Profile> ReceivedMatchEvent;
        public event Action<Message, Profile> ReceivedUnMatchEvent;
        public event Action<Message, Profile> ReceivedSuperLikeEvent;
        public event Action<Message, Profile> ReceivedSuperLikeIgnoredEvent;
        public event Action<Chat, Message> ChatMessageAddedEvent;
        public event ListChangeDelegate<Chat> ActiveChatsChangedEvent;
        public event Action<Chat, int, int> UnreadMessageCountChangedEvent;

        string _userUUID;
        List<Chat> _activeChats = new List<Chat>();
        Task _refreshTask;
        DateTime _lastRefresh;

        /// <summary>
        /// Latest activity first. Replaced by a new list when another user logs in.
        /// </summary>
        public IList<Chat> ActiveChats
        {
            get
            {
                Load();
                return _activeChats;
            }
        }

        public bool HasUnreadMessages => ActiveChats.Any(chat => chat.HasUnreadMessages);

        /// <summary>
        /// Null when there is no active chat with that user.
        /// </summary>
        public Chat GetChat(string otherUserUUID)
        {
            Load();
            return Find(otherUserUUID);
        }

        /// <summary>
        /// The chat's direct and super like messages, oldest first, in a new list.
        /// </summary>
        public List<Message> GetAllChatMessages(Chat chat)
        {
            Load();
            List<Message> messages = null;
            ServiceLocator.Locate<IDB>().Execute(conn =>
            {
                messages = conn.Table<Message>()
                    .Where(m => m.MyUserUUID == _userUUID && m.OtherUserUUID == chat.OtherUserUUID && (m.Type == Message.TypeDirect || m.Type == Message.TypeSuperLike))
                    .OrderBy(m => m.CreatedAt)
                    .ToList();
            });
            return messages;
        }

        public void MarkChatAsRead(Chat chat)
        {
            ServiceLocator.Locate<IDB>().Execute(conn =>
            {
                conn.Execute("UPDATE Message SET IsRead = 1 WHERE MyUserUUID = ? AND OtherUserUUID = ?", _userUUID, chat.OtherUserUUID);
            });
            SetUnreadMessageCount(chat, 0, true);
        }

        /// <summary>
        /// The sent message is stored and raised like a received one.
        /// </summary>
        public async Task SendChatMessage(Chat chat, string text)
        {
            var webMessage = await ServiceLocator.Locate<IWebApi>().SendMessage(chat.OtherUserUUID, text);
            Add(new[] { webMessage });
        }

        /// <summary>
        /// Puts the current user's rating of another user into that user's stored profile, if any.
        /// A rating that ends a match ends that user's chat.
        /// </summary>
        public void UpdateProfileWithUserRating(WebRatingAction action)
        {
            var rating = action.Rating;
            var endsMatch = false;
            Load();
            var chat = Find(rating.RatedUserUUID);
            ServiceLocator.Locate<IDB>().Execute(conn =>
            {
                var profile = chat?.OtherProfile ?? conn.Table<Profile>().Where(p => p.UserUUID == rating.RatedUserUUID).FirstOrDefault();
                if (profile != null)
                {
                    endsMatch = profile.RatingIsMutual == true && !rating.IsMutual;
                    profile.Rating = rating.Rating;
                    profile.RatingIsMutual = rating.IsMutual;
                    conn.UpdateOrInsert(profile);
                }
            });

            if (endsMatch && chat != null)
                End(chat, true);
        }

        /// <summary>
        /// Fetches the messages newer than the stored ones, page by page. Calls made while a refresh
        /// runs wait for that one.
        /// </summary>
        public async Task Refresh()
        {
            if (_refreshTask == null)
                _refreshTask = FetchNewMessages();

            var task = _refreshTask;
            try
            {
                await task;
            }
            finally
            {
                if (_refreshTask == task)
                    _refreshTask = null;
            }
        }

        public async void RefreshInBackgroundIfNecessary()
        {
            if (_refreshTask != null || DateTime.UtcNow - _lastRefresh < RefreshInterval)
                return;

            try
            {
                await Refresh();
            }
            catch (Exception e)
            {
                XLog.W("Refreshing the chats failed", e);
            }
        }

        async Task FetchNewMessages()
        {
            Load();
            if (_userUUID == null)
                return;

            var webApi = ServiceLocator.Locate<IWebApi>();
            var newMessages = new List<WebMessage>();
            string pageToken = null;
            do
            {
                // Pages go from the newest messages back; a stored message means the rest is known.
                var page = await webApi.Messages(pageToken);
                var reachedStored = false;
                ServiceLocator.Locate<IDB>().Execute(conn =>
                {
                    foreach (var webMessage in page.Results ?? new WebMessage[0])
                    {
                        if (IsStored(conn, webMessage.UUID))
                            reachedStored = true;
                        else
                            newMessages.Add(webMessage);
                    }
                });
                pageToken = reachedStored ? null : page.BeforePageToken;
            }
            while (pageToken != null);

            _lastRefresh = DateTime.UtcNow;
            Add(newMessages);
        }

        /// <summary>
        /// Stores the messages not stored yet with the other user's profile and applies them.
        /// </summary>
        void Add(IEnumerable<WebMessage> webMessages)
        {
            Load();
            foreach (var webMessage in webMessages.OrderBy(m => m.CreatedAt))
            {
                Message message = null;
                Profile profile = null;
                ServiceLocator.Locate<IDB>().Execute(conn =>
                {
                    if (IsStored(conn, webMessage.UUID))
                        return;

                    var sentByMe = webMessage.UserUUID == _userUUID;
                    message = webMessage.ToMessage(_userUUID, sentByMe);
                    conn.Insert(message);

                    profile = Find(message.OtherUserUUID)?.OtherProfile ?? conn.Table<Profile>().Where(p => p.UserUUID == message.OtherUserUUID).FirstOrDefault();
                    var webProfile = sentByMe ? webMessage.ToProfile : webMessage.Profile;
                    if (webProfile != null)
                    {
                        profile = webProfile.ToLocalProfile(profile);
                        conn.UpdateOrInsert(profile);
                    }
                });

                if (message != null)
                    Apply(message, profile, true);
            }
        }

        bool IsStored(SQLiteConnection conn, string uuid)
        {
            return conn.Table<Message>().Where(m => m.UUID == uuid && m.MyUserUUID == _userUUID).FirstOrDefault() != null;
        }

        Chat Find(string otherUserUUID)
        {
            return _activeChats.Find(chat => chat.OtherUserUUID == otherUserUUID);
        }

        /// <summary>
        /// Builds the chats of the logged in user from the stored messages when that user changed.
        /// </summary>
        void Load()
        {
            var userUUID = ServiceLocator.Locate<UserController>().CurrentUser?.UUID;
            if (userUUID == _userUUID)
                return;

            _userUUID = userUUID;
            _activeChats = new List<Chat>();
            _lastRefresh = DateTime.MinValue;
            if (userUUID == null)
                return;

            ServiceLocator.Locate<IDB>().Execute(conn =>
            {
                var profiles = conn.Table<Profile>().ToList();
                foreach (var message in conn.Table<Message>().Where(m => m.MyUserUUID == userUUID).OrderBy(m => m.CreatedAt).ToList())
                {
                    Apply(message, profiles.Find(p => p.UserUUID == message.OtherUserUUID), false);
                }
            });
        }

        /// <summary>
        /// Applies one message to the chats; the chat it touches moves to the top.
        /// </summary>
        void Apply(Message message, Profile profile, bool raise)
        {
            var chat = Find(message.OtherUserUUID);
            var index = _activeChats.IndexOf(chat);

            switch (message.Type)
            {
                case Message.TypeMatch:
                case Message.TypeSuperLike:
                case Message.TypeDirect:
                    if (chat == null)
                    {
                        chat = new Chat { OtherUserUUID = message.OtherUserUUID };
                        _activeChats.Insert(0, chat);
                        if (raise)
                            ActiveChatsChangedEvent?.Invoke(_activeChats, ListChange.Insert, -1, 0);
                    }
                    else if (index > 0)
                    {
                        _activeChats.RemoveAt(index);
                        _activeChats.Insert(0, chat);
                        if (raise)
                            ActiveChatsChangedEvent?.Invoke(_activeChats, ListChange.Move, index, 0);
                    }

                    chat.OtherProfile = profile ?? chat.OtherProfile;
                    if (message.Type != Message.TypeMatch)
                    {
                        chat.LastMessage = message;
                        if (!message.IsRead)
                            SetUnreadMessageCount(chat, chat.UnreadMessageCount + 1, raise);
                    }

                    if (raise && index >= 0)
                        ActiveChatsChangedEvent?.Invoke(_activeChats, ListChange.Update, 0, 0);
                    break;

                case Message.TypeUnmatch:
                case Message.TypeSuperLikeIgnored:
                case Message.TypeUserDeleted:
                    if (chat != null)
                        End(chat, raise);
                    break;
            }

            if (!raise)
                return;

            switch (message.Type)
            {
                case Message.TypeMatch:
                    ReceivedMatchEvent?.Invoke(message, profile);
                    break;
                case Message.TypeUnmatch:
                    ReceivedUnMatchEvent?.Invoke(message, profile);
                    break;
                case Message.TypeSuperLike:
                    ReceivedSuperLikeEvent?.Invoke(message, profile);
                    break;
                case Message.TypeSuperLikeIgnored:
                    ReceivedSuperLikeIgnoredEvent?.Invoke(message, profile);
                    break;
                case Message.TypeDirect:
                    ChatMessageAddedEvent?.Invoke(chat, message);
                    break;
            }
        }

        /// <summary>
        /// The chat leaves the active chats.
        /// </summary>
        void End(Chat chat, bool raise)
        {
            var index = _activeChats.IndexOf(chat);
            _activeChats.RemoveAt(index);
            if (raise)
                ActiveChatsChangedEvent?.Invoke(_activeChats, ListChange.Remove, index, -1);
        }

        void SetUnreadMessageCount(Chat chat, int count, bool raise)
        {
            var oldCount = chat.UnreadMessageCount;
            if (oldCount == count)
                return;

            chat.UnreadMessageCount = count;
            if (raise)
                UnreadMessageCountChangedEvent?.Invoke(chat, oldCount, count);
        }
    }
}
