/*
 * View model for one conversation. It loads the chat's messages from the chat service, appends
 * incoming messages that belong to this chat, and sends trimmed text. Whether sending is allowed
 * depends on the other profile's rating. The constructor subscribes to the service's message-added
 * event and OnStop unsubscribes, so each instance should have the two calls paired.
 */
using System;
using System.Collections.Generic;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel {
    public class ChatViewModel : BaseRatingViewModel {
        public Chat Chat { get; set; }
        public List<Message> Messages { get; private set; }

        public event Action<Chat, Message> ChatMessageAddedEvent;

        /// <summary>
        /// Called once a chat message was attempted to be sent; If successful, the boolean will be true
        /// </summary>
        public event Action<bool> ChatMessageSentEvent;

        public string SuperLikeMessageTitle { get { return Strings.SuperLikeName; } }

        public string SuperLikeMessageSubtitle {
            get {
                // Takes the first message of type "super_like". The result is null when there is
                // no such message or its content is empty.
                var message = Messages.Find(msg => msg.Type == "super_like");
                return message == null || string.IsNullOrEmpty(message.Content) ?
                    null :
                    message.Content;
            }
        }

        public string SuperLikeDescription {
            get {
                return string.Format(
                    Strings.Culture,
                    Strings.SuperLikeChatMessageFormat,
                    Chat.OtherProfile.FirstName,
                    ProfileUtils.GetLocalizedPossessiveAdjective(Chat.OtherProfile.Gender));
            }
        }

        public ChatViewModel(Chat chat) {
            Chat = chat;

            if (Chat != null) {
                Messages = ServiceLocator.Locate<ChatService>().GetAllChatMessages(chat);
            } else {
                // A null chat gets an empty list, so Messages is never null.
                Messages = new List<Message>();
            }

            ServiceLocator.Locate<ChatService>().ChatMessageAddedEvent += OnChatMessageAddedEvent;
        }

        public void OnStop() {
            ServiceLocator.Locate<ChatService>().ChatMessageAddedEvent -= OnChatMessageAddedEvent;
        }

        public void MarkChatAsRead() {
            if (Chat != null) {
                ServiceLocator.Locate<ChatService>().MarkChatAsRead(Chat);
            }
        }

        /// <summary>
        /// Because this is async void, failures cannot reach the caller. They are handled here and
        /// reported through ChatMessageSentEvent(false).
        /// </summary>
        public async void SendChatMessage(string text){
            try {
                await ServiceLocator.Locate<ChatService>().SendChatMessage(Chat, TrimMessage(text));
                if (ChatMessageSentEvent != null) {
                    ChatMessageSentEvent(true);
                }
            } catch (Exception e) {
                HandleException(e);

                if (ChatMessageSentEvent != null) {
                    ChatMessageSentEvent(false);
                }
            }
        }

        public bool CanSendMessage(string message) {
            // Whitespace-only input trims to length zero, so "   " cannot be sent.
            return TrimMessage(message).Length > 0 && ShouldStayInChat();
        }

        public void DislikeOtherProfile() {
            var otherUser = ProfileUtils.ToWebProfile(Chat.OtherProfile);
            RateUser(otherUser, Rating.Dislike);
        }

        private void OnChatMessageAddedEvent(Chat chat, Message message) {
            // The service raises this event for every chat, so messages are matched to this chat
            // by the other user's UUID.
            if (chat.OtherUserUUID != Chat.OtherUserUUID) {
                // A message for another chat was received
                return;
            }

            Messages.Add(message);

            if (ChatMessageAddedEvent != null) {
                ChatMessageAddedEvent(chat, message);
            }
        }

        private string TrimMessage(string message) {
            return message.Trim();
        }

        /// <summary>
        /// Returns true when the other profile's Rating is true. Otherwise the result is
        /// RatingIsMutual, and a missing value counts as false. For example, Rating false with
        /// RatingIsMutual true still allows the chat.
        /// </summary>
        private bool ShouldStayInChat() {
            var profile = Chat.OtherProfile;
            if (profile.Rating == null || !profile.Rating.Value) {
                if (profile.RatingIsMutual != null) {
                    return profile.RatingIsMutual.Value;
                } else {
                    return false;
                }
            }

            return true;
        }
    }
}
