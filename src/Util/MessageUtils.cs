/*
 * Copies message fields between the local Message model and the WebMessage API type in either
 * direction, filling the given target or a new one. The sender is FromUserUUID locally and
 * UserUUID on the web side. ToMessage also turns user_deleted messages into their local form,
 * which ToWebMessage does not reverse.
 */
using System;
using Zalvidor.Model;
using Zalvidor.WebApi;

namespace Zalvidor.Util
{
	public static class MessageUtils
	{

		public static WebMessage ToWebMessage(this Message message, WebMessage target = null)
		{
			if (message == null)
				throw new ArgumentNullException(nameof(message));

			if (target == null)
				target = new WebMessage();

			target.UUID = message.UUID;
			target.UserUUID = message.FromUserUUID;
			target.ToUserUUID = message.ToUserUUID;
			target.Type = message.Type;
			target.Content = message.Content;
			target.CreatedAt = message.CreatedAt;
			target.UpdatedAt = message.UpdatedAt;
			return target;
		}

		public static Message ToMessage(this WebMessage webMessage, string myUserUUID = null, bool? isRead = null, Message target = null)
		{
			if (webMessage == null)
				throw new ArgumentNullException(nameof(webMessage));

			if (target == null)
				target = new Message();

			target.UUID = webMessage.UUID;
			if (myUserUUID != null)
			{
				target.MyUserUUID = myUserUUID;
				target.OtherUserUUID = webMessage.UserUUID == myUserUUID ? webMessage.ToUserUUID : webMessage.UserUUID;
			}
			target.FromUserUUID = webMessage.UserUUID;
			target.ToUserUUID = webMessage.ToUserUUID;
			target.Type = webMessage.Type;
			target.Content = webMessage.Content;
			target.CreatedAt = webMessage.CreatedAt;
			target.UpdatedAt = webMessage.UpdatedAt;
			// With no isRead argument, the target keeps its current read flag.
			if (isRead != null)
				target.IsRead = isRead.Value;

			// In a user_deleted message, Content holds a user UUID. It is moved into both
			// OtherUserUUID and FromUserUUID, overriding the values set above, and Content is
			// cleared.
			if (target.Type == "user_deleted")
			{
				// convert user_deleted message to local representation
				target.OtherUserUUID = target.Content;
				target.FromUserUUID = target.Content;
				target.Content = null;
			}

			return target;
		}

	}
}
