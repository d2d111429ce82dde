namespace Zalvidor.Model
{
    /// <summary>
    /// Conversation with one other user, built by ChatService from the stored messages.
    /// </summary>
    public class Chat
    {

        public string OtherUserUUID { get; set; }
        public Profile OtherProfile { get; set; }

        /// <summary>
        /// Null for a fresh match without messages.
        /// </summary>
        public Message LastMessage { get; set; }
        public int UnreadMessageCount { get; set; }
        public bool HasUnreadMessages => UnreadMessageCount > 0;

    }
}
