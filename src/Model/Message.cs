using System;
using Zalvidor.Util;

namespace Zalvidor.Model
{
    /// <summary>
    /// Stored chat message. MyUserUUID is the user it was stored for and OtherUserUUID the chat
    /// partner; Type is one of the Type constants.
    /// </summary>
    [global::SQLite.TableAttribute("Message")]
    public class Message : RemoteDBObject
    {

        // The server's message types; "user_deleted" carries the deleted user's UUID as content.
        public const string TypeDirect = "direct";
        public const string TypeMatch = "match";
        public const string TypeUnmatch = "unmatch";
        public const string TypeSuperLike = "super_like";
        public const string TypeSuperLikeIgnored = "super_like_ignored";
        public const string TypeUserDeleted = "user_deleted";

        [global::SQLite.IndexedAttribute]
        public string MyUserUUID { get; set; }
        [global::SQLite.IndexedAttribute]
        public string OtherUserUUID { get; set; }
        public string FromUserUUID { get; set; }
        public string ToUserUUID { get; set; }
        public string Type { get; set; }
        public string Content { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public bool IsRead { get; set; }

        [global::SQLite.Ignore]
        public string DescriptionForTimeAgo => DateTimeUtils.DescriptionForTimeAgo(CreatedAt);

    }
}
